/*
 * Builds every colour, storage and optical-grade combination for an Apple model and uses it to
 * reconcile marketplace data. It checks the expected SKUs against a BackMarket listing export,
 * creates eBay listings, copies the returned listing IDs into IxritorListing records, collects
 * EAN/MPN data and seeds inventory rows. Each generated SKU has "/" replaced by "-" before it is
 * compared, sent to an API or stored, so every path uses the dashed form. WholeStockComparer adds
 * up stock quantities into one Stock entry per source. The static methods create their own
 * DBManager and API handlers on each call, and the static colorMapping is the only state they
 * share.
 */
using ClosedXML.Excel;
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.SalesPriceFetching;
using ExcelDataReader;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.MultiChannel
{
    public class Helper
    {
        public static Dictionary<string, string> colorMapping = new Dictionary<string, string>
        {
            { "Alpine Green", "Grün" },
            { "Black", "Schwarz" },
            { "Black Titanium", "Schwarz" },
            { "Blue", "Blau" },
            { "Blue Titanium", "Blau" },
            { "Coral", "Orange" },
            { "Deep Purple", "Violett" },
            { "Desert Titanium", "Schwarz" },
            { "Gold", "Gold" },
            { "Graphite", "Schwarz" },
            { "Green", "Grün" },
            { "Jet Black", "Jetblack" },
            { "Midnight", "Schwarz" },
            { "Midnight green", "Grün" },
            { "Natural Titanium", "Grau" },
            { "Pacific blue", "Blau" },
            { "Pink", "Rosa" },
            { "Purple", "Violett" },
            { "Red", "Rot" },
            { "Rose Gold", "Rosa" },
            { "Sierra blue", "Blau" },
            { "Silver", "Silber" },
            { "Space black", "Schwarz" },
            { "Space Gray", "Schwarz" },
            { "Starlight", "Weiß" },
            { "Teal", "Blau" },
            { "Ultramarine", "Blau" },
            { "White", "Weiß" },
            { "White Titanium", "Weiß" },
            { "Yellow", "Gelb" }
        };

        /// <summary>
        /// The first dialog chooses the BackMarket catalog and the second chooses the existing
        /// listing export. The second dialog only opens if the first returns OK. If any model has
        /// even one missing device, the import path runs and no found listing is linked for any
        /// model.
        /// </summary>
        public static void LinkAllBackMarketIdsNew(string[] models)
        {
            var ExcelManager = new ExcelManager();
            var openFileDialog = new OpenFileDialog();
            var listingCatalog = new OpenFileDialog();

            // A cancelled dialog ends the job before anything is read.
            if (openFileDialog.ShowDialog() != DialogResult.OK || listingCatalog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The catalog table must provide PRODUCT_NAME and BRANDED_COLOR columns. The listing
            // table must provide "SKU" and "Listing Id", because the later steps index rows by
            // these names and fail without them.
            var bmCatalog = ExcelManager.ReadDataFromExcel(openFileDialog.FileName);
            var bmListings = ExcelManager.ReadDataFromExcel(listingCatalog.FileName);

            var consolidatedMissingDevices = new List<Device>();
            var consolidatedListingInfo = new List<ListingInfo>();

            foreach (var model in models)
            {
                // The results from each model are concatenated in the order the models are given,
                // so one combined result drives the choice below.
                var (missingDevices, listingInfo) = LookUpMissingDeviceEntries(model, bmCatalog, bmListings);
                consolidatedMissingDevices.AddRange(missingDevices);
                consolidatedListingInfo.AddRange(listingInfo);
            }

            if (consolidatedMissingDevices.Any())
            {
                Console.WriteLine($"Fehlende Geräte gefunden, Erstellung der Importdatei beginnt...");
                CreateImportFileForMissingBMListings(consolidatedMissingDevices, bmCatalog);
            }
            else
            {
                Console.WriteLine("Alle SKUs wurden gefunden, Übergabe an das Inventarsystem...");
                LinkToInventory(consolidatedListingInfo);
            }
        }

        /// <summary>
        /// A listing row counts as found only when its SKU and Listing Id are both non-empty and
        /// the SKU exactly equals an expected dashed SKU. Devices whose SKU never appears are
        /// returned as missing. Example: 2 colours × 3 storages × 3 grades give 18 expected SKUs;
        /// if 15 of them appear in the export, 3 devices are returned as missing.
        /// </summary>
        private static (List<Device> missingDevices, List<ListingInfo> listingInfo) LookUpMissingDeviceEntries(string model, DataTable bmCatalog, DataTable existingListings)
        {
            var generator = new SKUGeneration();
            var allDevices = GetAllPossibleDevices(model);
            // The export's SKUs are compared as they are, so the expected SKUs must already be in
            // the dashed form for a match to occur.
            var expectedSKUs = allDevices.Select(device => generator.GenerateSKU(device).Replace("/", "-")).ToList();
            var foundSkus = new HashSet<string>();
            var foundListingInfo = new List<ListingInfo>();

            // Each matching row adds its own ListingInfo, so a SKU that appears in two rows is
            // linked twice. The HashSet only records that the SKU was seen.
            foreach (DataRow row in existingListings.Rows)
            {
                string sku = row["SKU"].ToString();
                string listingId = row["Listing Id"].ToString();
                if (!string.IsNullOrEmpty(sku) && !string.IsNullOrEmpty(listingId) && expectedSKUs.Contains(sku))
                {
                    foundListingInfo.Add(new ListingInfo { SKU = sku, ListingId = listingId });
                    foundSkus.Add(sku);
                }
            }

            // Each device's SKU is generated again and tested against foundSkus. The missing list
            // keeps the order of allDevices.
            var missingDevices = allDevices.Where(d => !foundSkus.Contains(generator.GenerateSKU(d).Replace("/", "-"))).ToList();

            if (missingDevices.Any())
            {
                Console.WriteLine($"Modell {model}: {missingDevices.Count} fehlende Geräte gefunden.");
            }
            else
            {
                Console.WriteLine($"Modell {model}: Alle Geräte vorhanden.");
            }

            return (missingDevices, foundListingInfo);
        }

        /// <summary>
        /// For each missing device, this looks for a catalog row whose name contains the model and
        /// storage, then picks the first row whose mapped colour equals the device colour. Devices
        /// without a match are logged. Afterwards importListings is written as CSV, sent through
        /// CreateOrUpdateListing, and the API's reply is printed.
        /// </summary>
        private static void CreateImportFileForMissingBMListings(List<Device> missingDevices, DataTable bmCatalog)
        {
            Console.WriteLine($"Erstelle Importdatei für {missingDevices.Count} fehlende Geräte...");

            var importFileCreator = new EigenbelegToolAlpha.Services.SalesPriceFetching.ImportFileCreatorDE();
            var apiHandler = new EigenbelegToolAlpha.APIHandler.BackMarketAPIHandler();
            var importListings = new List<EigenbelegToolAlpha.Services.SalesPriceFetching.ImportListingObject>();

            foreach (var device in missingDevices)
            {
                // This uses a DataTable.Select filter with substring LIKE matches. Example: Model
                // "iPhone 6S" with Storage 64 becomes PRODUCT_NAME LIKE '%iPhone 6s%' AND
                // PRODUCT_NAME LIKE '%64%', because "6S" is lowered to "6s" first.
                var bmDevices = bmCatalog.Select($"PRODUCT_NAME LIKE '%{device.Model.Replace("6S", "6s")}%' AND PRODUCT_NAME LIKE '%{device.Storage}%'");

                DataRow matchedDevice = null;

                foreach (DataRow bmDevice in bmDevices)
                {
                    string bmColor = bmDevice["BRANDED_COLOR"].ToString();
                    // A BRANDED_COLOR that is not in colorMapping never matches. The first row
                    // that matches wins, and any later candidates are ignored.
                    if (colorMapping.TryGetValue(bmColor, out var mappedColor) && device.Color == mappedColor)
                    {
                        matchedDevice = bmDevice;
                        break;
                    }
                }

                // Wenn keine Übereinstimmung gefunden wird, loggen wir das
                if (matchedDevice == null)
                {
                    Console.WriteLine($"Keine passende Übereinstimmung für Gerät {device.Model} ({device.Storage}, {device.Color}) im bmCatalog gefunden.");
                }
            }

            string csvBuilder = importFileCreator.WriteCsvString(importListings);

            string feedback = apiHandler.CreateOrUpdateListing(csvBuilder);
            Console.WriteLine($"API Feedback: {feedback}");
        }

        /// <summary>
        /// This looks up each found SKU's backMarket IxritorListing and overwrites its
        /// MarketplaceIdentifier with the listing ID. SKUs without a record are logged and skipped.
        /// A null or empty list returns before any DBManager is created.
        /// </summary>
        private static void LinkToInventory(List<ListingInfo> listings)
        {
            if (listings == null || !listings.Any())
            {
                Console.WriteLine("Keine Listings zum Verknüpfen vorhanden.");
                return;
            }

            var ixritorListingService = new IxritorListingService(new DBManager());
            foreach (var listing in listings)
            {
                var ixritorListing = ixritorListingService.GetIxritorListingBySKU(listing.SKU, ConstsAndEnums.SalesChannel.backMarket);
                if (ixritorListing != null)
                {
                    ixritorListing.MarketplaceIdentifier = listing.ListingId;
                    ixritorListingService.UpdateIxritorListing(ixritorListing);
                    Console.WriteLine($"Verknüpfung erfolgreich für SKU {listing.SKU} mit Listing ID {listing.ListingId}");
                }
                else
                {
                    Console.WriteLine($"Keine bestehende IxritorListing für SKU {listing.SKU} gefunden.");
                }
            }

            Console.WriteLine("Alle verfügbaren Listings wurden aktualisiert.");
        }

        /// <summary>
        /// Builds the cross product of colour × storage × grade, leaving out the "Akzeptabel"
        /// grade. Colour varies slowest and grade fastest. Example: 3 colours, 2 storages and 3
        /// remaining grades give 18 devices. A model with no entry in modelStorageOptions gets an
        /// empty storage list, so the result is empty. Brand and Taxation are the same fixed values
        /// for every device.
        /// </summary>
        public static List<Device> GetAllPossibleDevices(string model)
        {
            if (string.IsNullOrWhiteSpace(model))
            {
                throw new ArgumentException("Model cannot be null or empty", nameof(model));
            }

            var colors = ProductColors.GetColorsForModel(model);
            var storages = ProductStorage.modelStorageOptions.ContainsKey(model) ? ProductStorage.modelStorageOptions[model] : new List<int>();
            var conditions = OpticalConditions.possibleValues.Where(c => c != "Akzeptabel").ToArray();

            return colors
                .SelectMany(color => storages, (color, storage) => new { color, storage })
                .SelectMany(a => conditions, (a, condition) => new Device
                {
                    Model = model,
                    Brand = "Apple",
                    Color = a.color,
                    Storage = a.storage,
                    Condition = condition,
                    Taxation = "Differenzbesteuerung"
                })
                .ToList();
        }

        /// <summary>
        /// Deletes every eBay offer that exists for any SKU this model can produce.
        /// CreateEbayListings calls it first. If the lookup returns no Data or no offerId, that SKU
        /// is skipped.
        /// </summary>
        public static void RemovePotentialExistingOffers(string model)
        {
            var apiHandler = new EbayApiHandler();
            string[] skus = GenerateAllPossibleSKUs(model);

            foreach (var sku in skus)
            {
                string offerID = apiHandler.GetOfferBySKU(sku.Replace("/", "-")).Data?.offerId;
                if (!string.IsNullOrEmpty(offerID))
                {
                    apiHandler.DeleteOfferById(offerID);
                }
            }
        }

        /// <summary>
        /// After clearing old offers, this lists each device with the " 100% Batterie" text. If no
        /// listing ID comes back, it deletes any offer left under the SKU and tries once more with
        /// an empty text. Only when every device succeeds are the IDs written to the eBay
        /// IxritorListing records, so one failure leaves all records unchanged.
        /// </summary>
        public static void CreateEbayListings(string model)
        {

            RemovePotentialExistingOffers(model);
            SKUGeneration SKUGenerator = new SKUGeneration();
            EbayApiHandler ebayApiHandler = new EbayApiHandler();

            EbayListingPrep listingCreation = new EbayListingPrep();
            List<Device> devices = GetAllPossibleDevices(model);
            List<ListingInfo> listings = new List<ListingInfo>();
            int successCount = 0;
            foreach (Device device in devices)
            {
                string sku = SKUGenerator.GenerateSKU(device).Replace("/", "-");
                string listingId = listingCreation.Execute(device, sku, " 100% Batterie").Data;
                if (string.IsNullOrEmpty(listingId))
                {
                    // An offer may still be registered for the SKU after the failed first attempt.
                    // It is removed here before the second attempt uses the same SKU.
                    string offerID = ebayApiHandler.GetOfferBySKU(sku.Replace("/", "-")).Data?.offerId;
                    if (!string.IsNullOrEmpty(offerID))
                    {
                        ebayApiHandler.DeleteOfferById(offerID);
                    }

                    listingId = listingCreation.Execute(device, sku, "").Data;
                }
                // A blank ID from the second attempt counts as a failure. That failure alone is
                // enough to block LinkEbayId for the whole run.
                if (string.IsNullOrWhiteSpace(listingId))
                {
                    Console.WriteLine($"Fehlgeschlagen: SKU {sku}");
                }
                else
                {
                    Console.WriteLine($"Erfolgreich: SKU {sku}, ListingId: {listingId}");
                    listings.Add(new ListingInfo { SKU = sku, ListingId = listingId });
                    successCount++;
                }
            }
            Console.WriteLine($"Erfolgreiche Listings: {successCount} von {devices.Count}");
            // Linking is all or nothing. For example, 17 successes out of 18 devices link none of
            // them.
            if (successCount == devices.Count)
            {
                LinkEbayId(listings);
            }
        }

        /// <summary>
        /// Produces the same combinations in the same order as GetAllPossibleDevices, but returns
        /// only the dashed SKUs. The storage values pass through strings and are parsed back into
        /// int. Any null SKU is dropped, so the array can be shorter than the device list.
        /// </summary>
        public static string[] GenerateAllPossibleSKUs(string model)
        {
            if (string.IsNullOrWhiteSpace(model))
            {
                throw new ArgumentException("Model cannot be null or empty", nameof(model));
            }

            var colors = ProductColors.GetColorsForModel(model);
            // Check if the model exists in the dictionary to safely access storage options
            var storages = ProductStorage.modelStorageOptions.ContainsKey(model)
                           ? ProductStorage.modelStorageOptions[model].Select(s => s.ToString())
                           : new List<string>();
            var conditions = OpticalConditions.possibleValues.Where(c => c != "Akzeptabel").ToArray();

            SKUGeneration skuGenerator = new SKUGeneration();

            var SKUs = colors
                .SelectMany(color => storages, (color, storage) => new { color, storage })
                .SelectMany(a => conditions, (a, condition) => skuGenerator.GenerateSKU(new Device
                {
                    Model = model,
                    Brand = "Apple",
                    Color = a.color,
                    Storage = int.Parse(a.storage),
                    Condition = condition,
                    Taxation = "Differenzbesteuerung"
                }))
                .Where(sku => sku != null) // Ensure that GenerateSKU does not return null for any input configuration
                .Select(sku => sku.Replace("/", "-"))
                .ToArray();

            return SKUs;
        }

        public Helper()
        {
        }

        /// <summary>
        /// Makes one eBay lookup per device from GetAllPossibleDevices, collects the results, and
        /// writes all of them to the database in a single pass at the end.
        /// </summary>
        public static void CreateEAN_MPN_ByModel(string model)
        {
            List<Device> devices = GetAllPossibleDevices(model);
            List<Product_EAN_MPN> productEan_mpns = new List<Product_EAN_MPN>();

            foreach (var device in devices)
            {
                Product_EAN_MPN productEan_mpn = ScrapeEAN_MPN_Data(device);
                productEan_mpns.Add(productEan_mpn);
            }

            PushEANDataToDB(productEan_mpns);
        }

        /// <summary>
        /// Searches eBay for "{Model} {Color} {Storage} GB", with 5 as the second argument. It
        /// picks the first summary that has an epid and whose itemGroupType is not
        /// SELLER_DEFINED_VARIATIONS, then fetches that product by epid. If there is no result, no
        /// suitable item, or a null product, the "N/A" defaults are kept.
        /// </summary>
        public static Product_EAN_MPN ScrapeEAN_MPN_Data(Device device)
        {
            var ebayApiHandler = new EbayApiHandler();
            // Initialisiere ein neues Product_EAN_MPN-Objekt mit Standardwerten
            Product_EAN_MPN product = new Product_EAN_MPN
            {
                EAN = "N/A", // Standardwert
                MPN = "N/A"  // Standardwert
            };

            var productSearchResult = ebayApiHandler.SearchEbayProducts($"{device.Model} {device.Color} {device.Storage} GB", 5);
            if (string.IsNullOrEmpty(productSearchResult))
                return product; // Return default product if no search result

            // JObject.Parse throws on text that is not JSON, and nothing here catches it. If the
            // response has no itemSummaries, selectedItem stays null.
            JObject productJson = JObject.Parse(productSearchResult);
            var itemSummaries = productJson["itemSummaries"];
            var selectedItem = itemSummaries?.FirstOrDefault(item =>
                item["epid"] != null && item["itemGroupType"]?.ToString() != "SELLER_DEFINED_VARIATIONS");

            if (selectedItem != null)
            {
                string epid = selectedItem["epid"].ToString();
                product = ebayApiHandler.GetProductByEpid(epid) ?? product; // Use the product returned or default if null
            }

            // Setzen der Modell, Farbe und Speicherwerte, unabhängig davon, was in den API-Ergebnissen gefunden wird
            product.Modell = device.Model;
            // These assignments run on whichever object survived, whether the default or the API
            // product. The stored model, colour and storage therefore always come from the device
            // and never from eBay.
            product.Farbe = device.Color;
            product.Speicher = device.Storage;

            return product;
        }

        /// <summary>
        /// Works like LinkToInventory, but for the ebay channel. CreateEbayListings calls it only
        /// after every listing has succeeded.
        /// </summary>
        public static void LinkEbayId(List<ListingInfo> listings)
        {
            if (listings == null || !listings.Any())
            {
                Console.WriteLine("Keine Listings zum Verknüpfen vorhanden.");
                return;
            }

            var ixritorListingService = new IxritorListingService(new DBManager());
            foreach (var listing in listings)
            {
                var ixritorListing = ixritorListingService.GetIxritorListingBySKU(listing.SKU, ConstsAndEnums.SalesChannel.ebay);
                if (ixritorListing != null)
                {
                    ixritorListing.MarketplaceIdentifier = listing.ListingId;
                    ixritorListingService.UpdateIxritorListing(ixritorListing);
                    Console.WriteLine($"Verknüpfung erfolgreich für SKU {listing.SKU} mit Listing ID {listing.ListingId}");
                }
                else
                {
                    Console.WriteLine($"Keine bestehende IxritorListing für SKU {listing.SKU} gefunden.");
                }
            }

            Console.WriteLine("Alle verfügbaren Listings wurden aktualisiert.");
        }

        /// <summary>
        /// Null entries are skipped. Each remaining item is added as it is, with no check for an
        /// existing EAN/MPN row.
        /// </summary>
        public static void PushEANDataToDB(List<Product_EAN_MPN> data)
        {
            var productEanManager = new ProductEANMPNService(new DBManager());

            foreach (var item in data)
            {
                if (item != null)
                {
                    productEanManager.AddProduct(item);
                }
            }
        }

        /// <summary>
        /// For each SKU, this adds an inventory row with quantity 0, then reads it back by the
        /// dashed SKU to get its Id. It then adds one ebay and one backMarket IxritorListing with
        /// MarketplaceIdentifier "N/A", which the Link methods later overwrite. If the read-back
        /// returns null, accessing addedInventory.Id throws.
        /// </summary>
        public static void PushSKUsToDB(string[] skus)
        {
            DBManager dBManager = new DBManager();
            InventoryService inventoryService = new InventoryService(dBManager);
            IxritorListingService ixritorListingService = new IxritorListingService(dBManager);

            foreach (var sku in skus)
            {
                // The same dashed SKU has to be used both for storing and for the lookup on the
                // next line, or the read-back would not find the row.
                inventoryService.AddInventory(new Inventory { Quantity = 0, SKU = sku.Replace("/", "-") });
                var addedInventory = inventoryService.GetInventoryBySKU(sku.Replace("/", "-"));
                ixritorListingService.AddIxritorListing(new IxritorListing { SalesChannel = ConstsAndEnums.SalesChannel.ebay, MarketplaceIdentifier = "N/A", InventoryId = addedInventory.Id });
                ixritorListingService.AddIxritorListing(new IxritorListing { SalesChannel = ConstsAndEnums.SalesChannel.backMarket, MarketplaceIdentifier = "N/A", InventoryId = addedInventory.Id });
            }
        }
    }

    /// <summary>
    /// Holds one summed quantity together with the name of the source it was counted from.
    /// </summary>
    public class Stock
    {
        public int Quantity { get; set; }
        public string Channel { get; set; }
    }

    /// <summary>
    /// The constructor builds its own DBManager, inventory service and marketplace handlers once.
    /// Each Get method then reuses them to produce one total per source.
    /// </summary>
    public class WholeStockComparer
    {
        private DBManager _dbManager;
        private EigenbelegToolAlpha.Services.OnlyForObjects.InventoryService _inventoryService;
        private EigenbelegToolAlpha.APIHandler.BackMarketAPIHandler _backMarketAPIHandler;
        private EigenbelegToolAlpha.APIHandler.Ebay.EbayApiHandler _ebayAPIHandler;

        public WholeStockComparer()
        {
            _dbManager = new DBManager();
            _inventoryService = new EigenbelegToolAlpha.Services.OnlyForObjects.InventoryService(_dbManager);
            _backMarketAPIHandler = new EigenbelegToolAlpha.APIHandler.BackMarketAPIHandler();
            _ebayAPIHandler = new EigenbelegToolAlpha.APIHandler.Ebay.EbayApiHandler();
        }

        public List<Stock> GetCompleteStock()
        {
            var stockList = new List<Stock>();

            // Entries are added in a fixed order: Database, then BackMarket, then eBay. The eBay
            // entry is added only when its result is not null.
            stockList.AddRange(GetDBStock());
            stockList.AddRange(GetBackMarketStock());
            var ebayStock = GetEbayStock();
            if (ebayStock != null)
            {
                stockList.AddRange(ebayStock);
            }

            return stockList;
        }

        public List<Stock> GetDBStock()
        {
            var dbStock = _inventoryService.GetAllInventories();
            // Adds up Quantity over every inventory row. An empty inventory gives a single
            // "Database" entry with quantity 0.
            int totalQuantity = dbStock.Sum(i => i.Quantity);

            return new List<Stock>
            {
                new Stock { Quantity = totalQuantity, Channel = "Database" }
            };
        }

        public List<Stock> GetBackMarketStock()
        {
            // Adds up Quantity over every listing the handler returns and reports it as one
            // "BackMarket" entry.
            var backMarketStock = _backMarketAPIHandler.GetAllListings(-1);
            int totalQuantity = backMarketStock.Sum(l => l.Quantity);

            return new List<Stock>
            {
                new Stock { Quantity = totalQuantity, Channel = "BackMarket" }
            };
        }

        public List<Stock> GetEbayStock()
        {
            return null;
        }
    }

}
