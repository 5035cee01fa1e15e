/*
 * Runs each job of the command-line job table through Program.RunJob and checks what it leaves
 * behind: database rows, PDF files on the desktop, marketplace offers or console output. Jobs that
 * show a dialog are driven by FormDriver, which answers the date range dialog and collects shown
 * messages. Several tests chain jobs, for example PushSKUsToDB before CreateEbayListings, because
 * later jobs read the inventory and placeholder listings that earlier ones write. Exit code 0
 * means success, and 1 is returned for an unknown job name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.MultiChannel;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// The jobs of the `--job` table that no other test starts, each run through Program.RunJob as
    /// `--job Name args` runs it, after what Program.Main loads first.
    /// </summary>
    [Collection("Database")]
    public class JobTableTests
    {
        private readonly DBManager db = new DBManager();
        /// <summary>
        /// Creates the desktop folder if it is absent and keeps its full path, since jobs write
        /// their PDFs there.
        /// </summary>
        private static readonly string Desktop = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)).FullName;

        public JobTableTests()
        {
            Program.LoadUserFileManagement();
        }

        [Fact]
        public void UnknownJobReturnsOne()
        {
            // An unknown job name returns exit code 1.
            Assert.Equal(1, Program.RunJob("KeinJob", new string[0]));
        }

        // ---------- returns ----------

        [Fact]
        public void BuyBackAbgelehntStoresCancelNoteForNextPrintRun()
        {
            // Minimal raw rows: a customer with only a name and a device with repair number,
            // model, brand and storage.
            db.ExecuteQuery("INSERT INTO `Customer` (`Name`) VALUES ('Jonas Becker')");
            int customer = db.GetLastInsertedId("Customer");
            db.ExecuteQuery("INSERT INTO `Device` (`RepairId`, `Model`, `Brand`, `Storage`) VALUES (4712, 'iPhone 13', 'Apple', 128)");
            int device = db.GetLastInsertedId("Device");

            // The job takes customer id and device id as strings.
            Assert.Equal(0, Program.RunJob("BuyBackAbgelehnt", new[] { customer.ToString(), device.ToString() }));

            // The note is stored as "BC-{device id}.pdf" in the "BuyBack Abgelehnt" category with
            // its handled flag still 0.
            var note = db.GetDataTable("SELECT * FROM `ShippingDocument` WHERE `FileName` = @file AND `Category` = 'BuyBack Abgelehnt' AND `AlreadyHandledShippingCreation` = 0", new MySqlParameter("@file", $"BC-{device}.pdf"));
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(note.Rows.Cast<System.Data.DataRow>().Single()["Base64EncodedString"].ToString())));
        }

        [Fact]
        public void BMFormularNichtErhaltenWritesCertificateToDesktop()
        {
            // Deleted first so a file from an earlier run cannot satisfy the assert.
            string file = Path.Combine(Desktop, DateTime.Now.ToString("yyyy-MM-dd") + "-BB-2026-000301-Certificat_De_Non_Reception.pdf");
            File.Delete(file);

            Assert.Equal(0, Program.RunJob("BMFormularNichtErhalten", new[] { "BB-2026-000301", "DHL", "David Fischer", "Elbchaussee 10", "22763", "Hamburg", "00340434161094042001", "iPhone 12 64GB", "true", "false", "false", "true" }));

            // The PDF is read as text only to check its header.
            Assert.StartsWith("%PDF", File.ReadAllText(file));
        }

        // ---------- PayLater ----------

        [Fact]
        public void PayLaterFinalInvoiceBillsIxritorBuyBacksLessTheAdvance()
        {
            // Clears earlier invoices so only the 200 € advance below is deducted.
            db.ExecuteQuery("DELETE FROM `PayLaterInvoice`");
            // Claims buy-back BB-2026-000301 for the period, which the final invoice bills at 250.
            db.ExecuteQuery("INSERT INTO `PayLaterIxritorClaimed` (`OrderId`) VALUES ('BB-2026-000301')");
            new PayLaterInvoiceService(db).AddPayLaterInvoice(new PayLaterInvoice { InvoiceAmount = 200m, PeriodStartDate = new DateTime(2026, 12, 1), Type = "Abschlagsrechnung", LexofficeInvoiceId = "abschlag-1" });
            string file = Path.Combine(Desktop, "Schlussrechnung 2026-12-01.pdf");
            File.Delete(file);

            int result = -1;
            // The handler returns false for dialogs it does not handle; for the date range
            // selector it sets December 2026 and clicks OK.
            var messages = FormDriver.Click(() => result = Program.RunJob("PayLaterFinalInvoice", new string[0]), dialog =>
            {
                if (!(dialog is UI.HelperForms.DateRangeSelectorForm))
                    return false;
                FormDriver.Field<DateTimePicker>(dialog, "dtpStart").Value = new DateTime(2026, 12, 1);
                FormDriver.Field<DateTimePicker>(dialog, "dtpEnd").Value = new DateTime(2026, 12, 31);
                FormDriver.Field<Button>(dialog, "btnOk").PerformClick();
                return true;
            });

            // Exit code 0 and no message shown.
            Assert.Equal((0, 0), (result, messages.Count));
            string invoice = File.ReadAllText(file);
            Assert.Contains("1 x iPhone 12 64GB 250", invoice);
            // The advance appears as its own line with a negative amount.
            Assert.Contains("1 x Geleisteter Abschlag -200", invoice);
        }

        // ---------- listing tools ----------

        [Fact]
        public void PushSKUsToDBStoresEveryVariantWithPlaceholderListings()
        {
            Assert.Equal(0, Program.RunJob("PushSKUsToDB", new[] { "iPhone XS" }));

            // All 27 generated "dev-iPhoneXS-" variants are stored with quantity 0.
            Assert.Equal(27, db.CountQuery("SELECT COUNT(*) FROM `Inventory` WHERE `SKU` LIKE 'dev-iPhoneXS-%' AND `Quantity` = 0"));
            int inventory = new InventoryService(db).GetInventoryBySKU("dev-iPhoneXS-256-Gold-SehrGut-D").Id;
            // Each inventory gets one eBay and one Back Market listing, both with the placeholder
            // "N/A".
            Assert.Equal(new[] { SalesChannel.ebay + " N/A", SalesChannel.backMarket + " N/A" },
                new IxritorListingService(db).GetAllIxritorListingsByInventoryId(inventory).Select(l => l.SalesChannel + " " + l.MarketplaceIdentifier));
        }

        [Fact]
        public void CreateEanMpnByModelStoresIdsOfTheEbayCatalogProduct()
        {
            Assert.Equal(0, Program.RunJob("CreateEAN_MPN_ByModel", new[] { "iPhone SE (2020)" }));

            // One row for each of the 27 variants, whether or not a catalog product was found.
            Assert.Equal(27, db.CountQuery("SELECT COUNT(*) FROM `Product_EAN_MPN` WHERE `Modell` = 'iPhone SE (2020)'"));
            Assert.Equal(3, db.CountQuery("SELECT COUNT(*) FROM `Product_EAN_MPN` WHERE `Modell` = 'iPhone SE (2020)' AND `EAN` <> 'N/A'"));
            // The three rows with an EAN are all black 64 GB and carry the catalog product's EAN
            // and MPN.
            Assert.Equal(3, db.CountQuery("SELECT COUNT(*) FROM `Product_EAN_MPN` WHERE `Modell` = 'iPhone SE (2020)' AND `Farbe` = 'Schwarz' AND `Speicher` = 64 AND `EAN` = '0190199534568' AND `MPN` = 'MX9R2ZD/A'"));
        }

        [Fact]
        public void CreateEbayListingsPublishesEveryVariantAndLinksItsListing()
        {
            // Product details for iPhone X must exist before listings can be built.
            db.ExecuteQuery("INSERT INTO `ProductDetails` (`Model`, `Connectivity`, `RAM`, `Features`, `ScreenSize`, `SIMSlot`, `ModelNumber`, `StorageCardFormat`, `FrequencyBand`, `CameraResolution`, `Style`, `ChipsetModel`) "
                + "VALUES ('iPhone X', '4G, WLAN', '3 GB', 'Face ID', '5,8 Zoll', 'Nano-SIM', 'A1901', 'Ohne', 'LTE', '12 MP', 'Barren', 'A11')");
            foreach (string color in new[] { "Schwarz", "Silber" })
            {
                db.ExecuteQuery("INSERT INTO `ProductImageHosting` (`Model`, `Color`, `Link`) VALUES ('iPhone X', @color, 'https://i.ibb.co/iphonex.png')", new MySqlParameter("@color", color));
                // Two colors times two storage sizes give four EAN/MPN rows, each EAN being
                // "0190198" followed by the storage.
                foreach (int storage in new[] { 64, 256 })
                    db.ExecuteQuery("INSERT INTO `Product_EAN_MPN` (`Modell`, `Farbe`, `Speicher`, `MPN`, `EAN`) VALUES ('iPhone X', @color, @storage, 'MQAC2ZD/A', @ean)", new MySqlParameter("@color", color), new MySqlParameter("@storage", storage), new MySqlParameter("@ean", "0190198" + storage));
            }
            // Creates the inventories and placeholder listings that CreateEbayListings then
            // publishes.
            Program.RunJob("PushSKUsToDB", new[] { "iPhone X" });
            string stocked = Helper.GenerateAllPossibleSKUs("iPhone X").First();
            // Only the first generated SKU gets stock and a price, and its offer is checked in
            // detail below.
            db.ExecuteQuery("UPDATE `Inventory` SET `Price` = @price, `Quantity` = 2 WHERE `SKU` = @sku", new MySqlParameter("@price", 299.5m), new MySqlParameter("@sku", stocked));

            Assert.Equal(0, Program.RunJob("CreateEbayListings", new[] { "iPhone X" }));

            var ebay = new EbayApiHandler();
            var listings = new IxritorListingService(db);
            // Every variant's eBay listing id must be stored as the identifier of its eBay listing
            // row.
            Assert.All(Helper.GenerateAllPossibleSKUs("iPhone X"), sku =>
                Assert.Equal(ebay.GetOfferBySKU(sku).Data.Listing.listingId, listings.GetIxritorListingBySKU(sku, SalesChannel.ebay).MarketplaceIdentifier));
            var offer = ebay.GetOfferBySKU(stocked).Data;
            // 299.5 is published as "299.50", with the quantity 2 and the iPhone X store category.
            Assert.Equal(("299.50", 2, "/Smartphones/Apple iPhones/iPhone X"), (offer.pricingSummary.price.value, offer.availableQuantity, offer.storeCategoryNames.Single()));
        }

        [Fact]
        public void KauflandListingsOfferEveryVariantAndLinkTheKauflandListing()
        {
            Program.RunJob("PushSKUsToDB", new[] { "iPhone 8" });
            Program.RunJob("CreateEAN_MPN_ByModel", new[] { "iPhone 8" });
            // The inventory SKU is the generated one with slashes replaced by dashes.
            string sku = Helper.GenerateAllPossibleSKUs("iPhone 8").First().Replace("/", "-");
            var inventories = new InventoryService(db);
            Inventory inventory = inventories.GetInventoryBySKU(sku);
            db.ExecuteQuery("UPDATE `Inventory` SET `Price` = @price WHERE `Id` = @id", new MySqlParameter("@price", 189.5m), new MySqlParameter("@id", inventory.Id));
            var listings = new IxritorListingService(db);
            // Placeholder Kaufland listing that the job replaces with the real unit id.
            listings.AddIxritorListing(new IxritorListing { SalesChannel = SalesChannel.kaufland, MarketplaceIdentifier = "N/A", InventoryId = inventory.Id });

            Assert.Equal(0, Program.RunJob("KauflandListings", new[] { "iPhone 8" }));

            var unit = new KauflandAPIHandler().GetUnit(listings.GetIxritorListingBySKU(sku, SalesChannel.kaufland).MarketplaceIdentifier);
            // Prices are in cents: minimum 18950 is the 189,50 inventory price, and the listing
            // price is 10 € above it.
            Assert.Equal((19950m, 18950m), (unit.ListingPrice, unit.MinimumPrice));
        }

        [Fact]
        public void EbayProductScraperPrintsTitleEanAndAttributesOfTheCatalogProduct()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Redirects console output so the scraper's printed lines can be checked; the finally
            // block restores it even if the job throws.
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.RunJob("EbayProductScraper", new[] { "iPhone", "13", "Silikon", "Hülle" }));
            }
            finally
            {
                Console.SetOut(console);
            }

            // The output line starts with title and EAN, separated by semicolons.
            Assert.Contains("Apple Silikon Case mit MagSafe für iPhone 13 Schwarz;0194252780671;", output.ToString());
            Assert.Contains("Farbe=Schwarz", output.ToString());
        }

        [Fact]
        public void EbayBestsellerAdaptionsFillsDescriptionWithListedProductOfSameCategory()
        {
            // Clears products so only the two below share the "Hülle" category for iPhone 13.
            db.ExecuteQuery("DELETE FROM `Product`");
            var inventories = new InventoryService(db);
            inventories.AddInventory(new Inventory { SKU = "tbl-acc-2", Quantity = 1, Price = 14.95m });
            var products = new ProductService(db);
            // The first product has no inventory (0) and the second is linked to stocked inventory
            // "tbl-acc-2".
            foreach (var (title, ean, inventory) in new[] { ("Silikon Hülle iPhone 13 Schwarz", "lst-case-1", 0), ("Leder Hülle iPhone 13 Braun", "tbl-acc-2", inventories.GetInventoryBySKU("tbl-acc-2").Id) })
                products.AddProduct(new Product { Title = title, EAN = ean, Brand = "Apple", Category = "Hülle", ModelCompatibility = "iPhone 13", InventoryId = inventory, ProductDescription = "", ProductDescriptionShort = "" });

            Assert.Equal(0, Program.RunJob("EbayBestsellerAdaptions", new string[0]));

            string description = new EbayApiHandler().GetOfferBySKU("lst-case-1").Data.listingDescription;
            // The description of the first product gets the title and the eBay item link of the
            // listed product of the same category.
            Assert.Contains("Leder Hülle iPhone 13 Braun", description);
            Assert.Contains("https://www.ebay.de/itm/110000000902", description);
            // The bestseller placeholder must be fully replaced.
            Assert.DoesNotContain("DYNAMISCHE_BESTSELLER", description);
        }
    }
}
