/*
 * Integration tests of stock syncing and listing creation across the sales channels. They seed
 * inventory, listings, products and attributes through the services, then run the stock updater,
 * the error controller, the stock comparer, the product screens or a listing creator. Afterwards
 * they check the database and what the channel API handlers report back. AddInventory and
 * AddProduct are the shared setup: each inserts a row and reads it back by SKU or EAN to learn its
 * generated id, which links listing to inventory and product to inventory. Each test uses its own
 * "lst-" SKUs, because these tests never clear the shared database.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.MultiChannel;
using EigenbelegToolAlpha.Services.MultiChannel.ListingCreator;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Products;
using MySql.Data.MySqlClient;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class ListingAndStockTests
    {
        private readonly DBManager _db = new DBManager();

        /// <summary>
        /// Inserts an inventory entry, reads it back by SKU to get its generated Id, and attaches
        /// one listing on the given channel; returns the read-back entry so callers have the Id.
        /// </summary>
        private Inventory AddInventory(string sku, int quantity, decimal price, string channel, string marketplaceId)
        {
            var inventoryService = new InventoryService(_db);
            inventoryService.AddInventory(new Inventory { SKU = sku, Quantity = quantity, Price = price });
            Inventory inventory = inventoryService.GetInventoryBySKU(sku);
            new IxritorListingService(_db).AddIxritorListing(new IxritorListing { SalesChannel = channel, MarketplaceIdentifier = marketplaceId, InventoryId = inventory.Id });
            return inventory;
        }

        /// <summary>
        /// Adds a product tied to the inventory entry, with a fixed brand, model compatibility and
        /// empty descriptions, and returns it read back by EAN, so each test must pass an EAN of
        /// its own.
        /// </summary>
        private Product AddProduct(string title, string ean, string category, int inventoryId)
        {
            var productService = new ProductService(_db);
            productService.AddProduct(new Product { Title = title, EAN = ean, Brand = "Apple", Category = category, ModelCompatibility = "iPhone 13, iPhone 14", InventoryId = inventoryId, ProductDescription = "", ProductDescriptionShort = "" });
            return productService.GetProductByEAN(ean);
        }

        [Fact]
        public void StockUpdaterRaisesStockLogsMovementAndPushesQuantityToEbay()
        {
            Inventory inventory = AddInventory("lst-case-1", 2, 9.95m, SalesChannel.ebay, "110000000900");
            // Marks the SKU as waiting to be listed (IsListed 0), the state that ExecuteNewStock
            // works on.
            _db.ExecuteQuery("INSERT INTO `InventoryNeedToBeListed` (`SKU`, `IsListed`) VALUES ('lst-case-1', 0)");

            new MarketplaceStockUpdater().ExecuteNewStock();

            // Quantity 2 becomes 3: the run adds one unit, logs one movement of +1 with trigger
            // Listing and flags the SKU as listed, and the eBay offer then reports the same 3.
            Assert.Equal(3, new InventoryService(_db).GetInventoryById(inventory.Id).Quantity);
            Assert.Equal(1, _db.CountQuery("SELECT COUNT(*) FROM `InventoryMovement` WHERE `InventoryId` = @id AND `Change` = 1 AND `Trigger` = 'Listing'", new MySqlParameter("@id", inventory.Id)));
            Assert.Equal(1, _db.CountQuery("SELECT COUNT(*) FROM `InventoryNeedToBeListed` WHERE `SKU` = 'lst-case-1' AND `IsListed` = 1"));
            Assert.Equal(3, new EbayApiHandler().GetOfferBySKU("lst-case-1").Data.availableQuantity);
        }

        [Fact]
        public void StockUpdaterLeavesStockOfAnEntryWithoutListingsAsItIs()
        {
            var inventoryService = new InventoryService(_db);
            // Unlike the AddInventory helper, this adds no listing for the SKU.
            inventoryService.AddInventory(new Inventory { SKU = "lst-case-3", Quantity = 2, Price = 9.95m });
            _db.ExecuteQuery("INSERT INTO `InventoryNeedToBeListed` (`SKU`, `IsListed`) VALUES ('lst-case-3', 0)");

            // Run twice: neither run may change the quantity or flag the entry, and the pending
            // row stays single with IsListed 0.
            new MarketplaceStockUpdater().ExecuteNewStock();
            new MarketplaceStockUpdater().ExecuteNewStock();

            Assert.Equal(2, inventoryService.GetInventoryBySKU("lst-case-3").Quantity);
            Assert.Equal(1, _db.CountQuery("SELECT COUNT(*) FROM `InventoryNeedToBeListed` WHERE `SKU` = 'lst-case-3' AND `IsListed` = 0"));
        }

        [Fact]
        public void StockErrorsReportChannelStockThatDiffersFromWarehouse()
        {
            // Warehouse stock is 4 and the test expects the Kaufland unit to report 3, so the
            // mismatch must yield exactly one error for this SKU carrying both numbers.
            AddInventory("lst-unit-1", 4, 10m, SalesChannel.kaufland, "300000900");

            StockError error = new InventoryErrorController().GetStockErrors().Single(e => e.SKU == "lst-unit-1");

            Assert.Equal(SalesChannel.kaufland, error.Channel);
            Assert.Equal(4, error.DBStock);
            Assert.Equal(3, error.ChannelStock);
        }

        [Fact]
        public void WholeStockSumsDatabaseAndBackMarket()
        {
            List<Stock> stock = new WholeStockComparer().GetCompleteStock();

            // Exactly two entries, the database one first; its quantity equals the summed
            // Inventory quantities, where COALESCE gives 0 on an empty table.
            Assert.Equal(new[] { "Database", "BackMarket" }, stock.Select(s => s.Channel));
            Assert.Equal((int)_db.SelectSum("SELECT COALESCE(SUM(`Quantity`), 0) FROM `Inventory`"), stock[0].Quantity);
        }

        [Fact]
        public void ProductScreenOpensBulkEditorThatReplacesAttributes()
        {
            // "N/A" as the marketplace identifier; this test only needs the link from product to
            // inventory.
            Inventory inventory = AddInventory("lst-case-2", 1, 9.95m, SalesChannel.ebay, "N/A");
            Product product = AddProduct("Silikonhülle iPhone 13", "lst-case-2", ConstsAndEnums.ProductDetails.ProductSubCategory.ProtectiveCase, inventory.Id);
            new ProductAttributeService(_db).Add(new ProductAttribute { ProductId = product.Id, Identifier = "Farbe", Value = "Schwarz" });

            var screen = new ProductManagement();
            screen.Show();
            var grid = FormDriver.Field<DataGridView>(screen, "dgvProducts");
            // Clearing the selection first makes the new product the only selected row, so the
            // bulk editor receives just that product.
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Single(r => ((Product)r.DataBoundItem).Id == product.Id).Selected = true;
            // Snapshot of the open forms, so the editor opened by the click can be told apart from
            // the forms already open.
            var known = Application.OpenForms.Cast<Form>().ToList();
            // FormDriver closes only new modal forms, so the editor, still open after the click
            // returns, stays for the test to fill in.
            FormDriver.Click(FormDriver.Field<Button>(screen, "btn_BulkEdit"));
            var editor = Application.OpenForms.OfType<ProductBulkEditor>().Single(f => !known.Contains(f));
            // Adds Material=Silikon; the Farbe=Schwarz attribute added above is not part of the
            // expected result.
            FormDriver.Field<DataGridView>(editor, "dgvProductAttributes").Rows.Add("Material", "Silikon");
            FormDriver.Click(FormDriver.Field<Button>(editor, "btn_Execute"));
            editor.Close();

            // Single shows that Execute replaced the product's attributes: Farbe is gone and only
            // Material remains.
            var attribute = new ProductAttributeService(_db).GetProductAttributesByProductId(product.Id).Single();
            Assert.Equal("Material=Silikon", attribute.Identifier + "=" + attribute.Value);
        }

        [Fact]
        public void RelistingPublishesAccessoryOnEbayUnderItsEan()
        {
            // Quantity 0 and price 12.95; the offer is expected to carry the price as the text
            // "12.95".
            Inventory inventory = AddInventory("lst-acc-1", 0, 12.95m, SalesChannel.ebay, "N/A");
            Product product = AddProduct("Schutzhülle iPhone 13", "lst-acc-1", ConstsAndEnums.ProductDetails.ProductSubCategory.ProtectiveCase, inventory.Id);

            var editor = new ProductBulkEditor(new List<Product> { product });
            editor.Show();
            // Every message box the relisting opens is collected, and Assert.Empty below fails if
            // there is one.
            List<string> messages = FormDriver.Click(FormDriver.Field<Button>(editor, "btn_ebayRelisting"));
            editor.Close();

            Assert.Empty(messages);
            EbayOffer offer = new EbayApiHandler().GetOfferBySKU("lst-acc-1").Data;
            // The ProtectiveCase subcategory must map to the eBay category Schutzhüllen, and the
            // offer must carry a listing id.
            Assert.Equal(EbayCategoryIds.Schutzhüllen, offer.categoryId);
            Assert.Equal("12.95", offer.pricingSummary.price.value);
            Assert.False(string.IsNullOrEmpty(offer.Listing.listingId));
        }

        [Fact]
        public void KauflandAccessoryListingIsPricedByTitleAndLinked()
        {
            // The inventory price is 0, so the 1595 asserted below cannot come from the inventory
            // entry; per the test name it follows from the title.
            Inventory inventory = AddInventory("lst-k-1", 0, 0m, SalesChannel.kaufland, "N/A");
            Product product = AddProduct("Premium Hülle iPhone 13", "lst-k-1", "Hülle", inventory.Id);
            // The listing creator reads the master data held in UserFileManagement, so it is
            // loaded before the call.
            UserFileManagement.MasterData = new MasterDataService(_db).GetMasterDataById(1);

            ListingInfo listing = new KauflandListingCreator().CreateAccessoryListing(product);

            Assert.Equal(1595m, new KauflandAPIHandler().GetUnit(listing.ListingId).ListingPrice);
            // A title containing "schutzglas" yields null, meaning no listing is created.
            Assert.Null(new KauflandListingCreator().CreateAccessoryListing(new Product { Title = "Panzer schutzglas", EAN = "lst-k-2" }));
        }

        [Fact]
        public void KauflandAccessoryListingSkipsScreenProtectorWithCapitalisedTitle()
        {
            UserFileManagement.MasterData = new MasterDataService(_db).GetMasterDataById(1);

            // Same case with a capital S, so the title check must also catch "Schutzglas".
            Assert.Null(new KauflandListingCreator().CreateAccessoryListing(new Product { Title = "Schutzglas iPhone 13", EAN = "lst-k-3" }));
        }
    }
}
