/*
 * Creates Kaufland offers and links the returned listing ids to the matching IxritorListing
 * records. Accessories are priced from a title keyword table. Phones are generated as every color,
 * storage and condition combination of one Apple model and priced from inventory by generated SKU.
 * Each creator returns a ListingInfo, or null when the API result is empty. LinkIds then writes
 * the listing id of each non-null result into the Kaufland IxritorListing with the same SKU.
 */
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.MultiChannel.ListingCreator
{
    public class KauflandListingCreator
    {
        private DBManager _dBManager;
        private IxritorListingService _ixritorListingService;
        private SKUGeneration _skuGenerator;
        private InventoryService _inventoryService;
        private ProductEANMPNService _productEANMPNService;
        private KauflandAPIHandler _kauflandAPIHandler;
        private ProductService _productService;

        /// <summary>
        /// These dictionaries are static, so each new instance rebuilds them and every instance
        /// shares the latest set.
        /// </summary>
        public static Dictionary<string, string> _conditionMapping;
        public static Dictionary<string, string> _conditionExplanations;
        public static Dictionary<string, decimal> _accessoryPricings;
        private string _batteryMinValue;
        private string _refurbishedExplanation;

        /// <summary>
        /// Builds all services on one DBManager and fills the static tables, while the Kaufland
        /// handler is created on its own.
        /// </summary>
        public KauflandListingCreator()
        {
            this._dBManager = new DBManager();
            this._ixritorListingService = new IxritorListingService(this._dBManager);
            this._inventoryService = new InventoryService(this._dBManager);
            this._skuGenerator = new SKUGeneration();
            this._productEANMPNService = new ProductEANMPNService(this._dBManager);
            this._productService = new ProductService(this._dBManager);

            this._kauflandAPIHandler = new KauflandAPIHandler();

            // The company name is read from UserFileManagement.MasterData at construction. The
            // static explanations below therefore carry the name as it stood when the latest
            // instance was built.
            _refurbishedExplanation = $"Der Artikel wurde vom verifizierten Verkäufer {UserFileManagement.MasterData.CompanyName} geprüft, gereinigt und getestet. Der Artikel unterliegt der Differenzbesteuerung gemäß § 25a UStG";
            _batteryMinValue = "100% Akkukapazität";
            // Keys are the condition names produced by GetAllPossibleDevices.
            // CreateKauflandListing looks up each device's condition here, and the lookup throws
            // KeyNotFoundException for any name not listed.
            _conditionMapping = new Dictionary<string, string>
            {
                { "Wie Neu", "110" },
                { "Sehr Gut", "120" },
                { "Gut", "130" }
            };

            _conditionExplanations = new Dictionary<string, string>
            {
                { "Wie Neu", _batteryMinValue + " | Generalüberholt Wie Neu (minimale Abnutzungsspuren möglich) | " + _refurbishedExplanation},
                { "Sehr Gut", _batteryMinValue + " | Generalüberholt Sehr Gut (leichte - sichtbare Abnutzungsspuren möglich) | " + _refurbishedExplanation},
                { "Gut", _batteryMinValue + " | Generalüberholt Gut(mittlere - sichtbare Abnutzungsspuren) | " + _refurbishedExplanation}
            };

            // Keyed by the exact strings in CreateAccessoryListing's name list, and each list
            // entry must exist here or the lookup there throws.
            _accessoryPricings = new Dictionary<string, decimal>
            {
                { "Hülle", 10.95M },
                { "mag", 12.95M },
                { "kamera", 6.95M },
                { "Premium prio High-Speed Charge & Sync USB C zu USB A Kabel 3A 0.25m weiß", 7.95M },
                { "Premium prio High-Speed Charge & Sync USB C zu USB C Ladekabel / Datenkabel 5A 0,25 m weiß", 7.95M },
                { "Premium prio 3in1 Micro USB & USB C & Lightning zu USB A Kabel 3A 0.6m weiß", 10.95M }

            };
        }

        public void CreateAllAccessories()
        {
            List<Product> products = this._productService.GetProductList();
            List<ListingInfo> listingCreated = new List<ListingInfo>();
            foreach (Product product in products)
            {
                // Skipped or failed products add null entries, which LinkIds skips, so the count
                // below is zero only when there were no products.
                listingCreated.Add(CreateAccessoryListing(product));;
            }

            if (listingCreated.Count == 0)
            {
                return;
            }

            LinkIds(listingCreated);

        }

        /// <summary>
        /// Returns null for screen protector titles containing "schutzglas" and for failed API
        /// adds. Otherwise the EAN serves as both SKU and offer id.
        /// </summary>
        public ListingInfo CreateAccessoryListing(Product product)
        {
            Inventory inventory = this._inventoryService.GetInventoryBySKU(product.EAN);

            // Stays 0 when no name matches, giving a listing price of (0 + 5) * 100 = 500 and a
            // minimum of 0.
            decimal accessoryPrice = 0.0M;
            // This check ignores case, like the name matching below, so any spelling skips the
            // product.
            if (product.Title.IndexOf("schutzglas", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return null;
            }

            List<string> accessoryNameList = new List<string>
            {
                "mag",
                "Hülle",
                "kamera",
                "Premium prio High-Speed Charge & Sync USB C zu USB A Kabel 3A 0.25m weiß",
                "Premium prio High-Speed Charge & Sync USB C zu USB C Ladekabel / Datenkabel 5A 0,25 m weiß",
                "Premium prio 3in1 Micro USB & USB C & Lightning zu USB A Kabel 3A 0.6m weiß"
            };

            // The first match in list order wins, so a title containing both "mag" and "Hülle" is
            // priced at 12.95. The test is a substring search, so any word containing "mag", such
            // as "Magnet", counts.
            foreach (var item in accessoryNameList)
            {
                if (product.Title.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    accessoryPrice = _accessoryPricings[item];
                    break;
                }
            }

            // Erstelle das KauflandUnit-Objekt
            KauflandUnit unit = new KauflandUnit
            {
                Amount = 0,
                Ean = product.EAN,
                Condition = "100",
                ListingPrice = (int)((accessoryPrice + 5) * 100),
                MinimumPrice = (int)(accessoryPrice * 100),
                IdOffer = product.EAN,
                Note = "",
                IdShippingGroup = 103306,
                IdWarehouse = 65236,
                VatIndicator = "standard_rate",
                HandlingTime = 1
            };

            // Prices go in as whole hundredths: for a 10.95 case, ListingPrice is (10.95 + 5) *
            // 100 = 1595 and MinimumPrice is 1095, and the int cast drops any further fraction. An
            // empty string back from AddKauflandUnit counts as failure.
            string addResult = this._kauflandAPIHandler.AddKauflandUnit(unit);

            if (addResult == string.Empty)
            {
                return null;
            }

            ListingInfo listingInfo = new ListingInfo
            {
                SKU = product.EAN,
                ListingId = addResult
            };

            return listingInfo;
        }


        public void CreateListingsForSpecificModel(string model)
        {
            // Geräte generieren basierend auf Model
            List<Device> devices = this.GetAllPossibleDevices(model);
            List<ListingInfo> listingCreated = new List<ListingInfo>();

            foreach (Device device in devices)
            {
                // Null results from failed adds stay in the list, and LinkIds ignores them.
                listingCreated.Add(this.CreateKauflandListing(device));
            }

            if (listingCreated.Count == 0)
            {
                return;
            }

            LinkIds(listingCreated);

        }

        private ListingInfo CreateKauflandListing(Device device)
        {
            // SKU generieren
            string key = this._skuGenerator.GenerateSKU(device).Replace("/", "-");



            // Inventarinformationen abrufen
            Inventory inventory = this._inventoryService.GetInventoryBySKU(key);
            // Inventory for the hyphenated SKU and the EAN record for the device must both exist,
            // since a null from either lookup makes building the unit below throw.
            Product_EAN_MPN product = this._productEANMPNService.GetProductByDevice(device);


            // Kaufland-Einheit erstellen
            KauflandUnit unit = new KauflandUnit
            {
                Amount = 0,
                Ean = product.EAN,
                Condition = _conditionMapping[device.Condition],
                ListingPrice = (int)((inventory.Price + 10) * 100),
                MinimumPrice = (int)(inventory.Price * 100),
                IdOffer = key,
                Note = _conditionExplanations[device.Condition],
                IdShippingGroup = 103306,
                IdWarehouse = 65236,
                VatIndicator = "zero_rate",
                HandlingTime = 1
            };

            // Worked price: an inventory price of 299.99 gives ListingPrice (299.99 + 10) * 100 =
            // 30999 and MinimumPrice 29999. The note carries the condition text from
            // _conditionExplanations.
            string addResult = this._kauflandAPIHandler.AddKauflandUnit(unit);

            if (addResult == string.Empty)
            {
                return null;
            }

            // The SKU here is the hyphenated key, which LinkIds later uses to find the
            // IxritorListing.
            ListingInfo listingInfo = new ListingInfo
            {
                SKU = key,
                ListingId = addResult
            };

            return listingInfo;
        }


        private void LinkIds(List<ListingInfo> listings)   // Kaufland
        {
            if (listings == null || !listings.Any())
            {
                Console.WriteLine("Keine Listings zum Verknüpfen vorhanden.");
                return;
            }
            
            // Uses its own IxritorListingService on a new DBManager rather than the
            // _ixritorListingService field.
            IxritorListingService _ixritorListingService = new IxritorListingService(new DBManager());

            foreach (var listingInfo in listings)
            {
                if (listingInfo == null) continue;

                // Bestehende IxritorListing abrufen
                IxritorListing existingListing = _ixritorListingService.GetIxritorListingBySKU(
                    listingInfo.SKU,
                    SalesChannel.kaufland
                );

                // Only existing Kaufland-channel listings are updated. A SKU without one is
                // reported on the console and left unlinked, since no record is created here.
                if (existingListing != null)
                {
                    // MarketplaceIdentifier setzen
                    existingListing.MarketplaceIdentifier = listingInfo.ListingId;

                    // Aktualisiere das bestehende Listing
                    _ixritorListingService.UpdateIxritorListing(existingListing);
                    Console.WriteLine($"Verknüpfung erfolgreich für SKU {listingInfo.SKU} mit Listing ID {listingInfo.ListingId}");
                }
                else
                {
                    Console.WriteLine($"Keine bestehende IxritorListing für SKU {listingInfo.SKU} gefunden.");
                }

            }

            // Printed once the loop ends, whether or not any SKU was linked.
            Console.WriteLine("Alle verfügbaren Listings wurden aktualisiert.");
        }

        private List<Device> GetAllPossibleDevices(string model)
        {
            // Rejects a blank model, then builds the cross product of the model's colors, storage
            // sizes and every condition except "Akzeptabel". For example, 2 colors, 3 sizes and 3
            // conditions give 18 devices. A model missing from ProductStorage.modelStorageOptions
            // gets no sizes and so no devices.
            if (string.IsNullOrWhiteSpace(model))
            {
                throw new ArgumentException("Model cannot be null or empty", nameof(model));
            }

            // Hole die verfügbaren Farben für das Modell
            List<string> colors = ProductColors.GetColorsForModel(model);

            // Hole die verfügbaren Speicheroptionen für das Modell
            List<int> storages = ProductStorage.modelStorageOptions.ContainsKey(model)
                ? ProductStorage.modelStorageOptions[model]
                : new List<int>();

            // Hole alle Zustände außer "Akzeptabel"
            string[] conditions = OpticalConditions.possibleValues.Where(c => c != "Akzeptabel").ToArray();

            // Generiere alle Kombinationen
            return colors
                .SelectMany(color =>
                    storages.SelectMany(storage =>
                        conditions.Select(condition => new Device
                        {
                            Model = model,
                            Brand = "Apple",
                            Color = color,
                            Storage = storage,
                            Condition = condition,
                            Taxation = "Differenzbesteuerung"
                        })
                    )
                ).ToList();
        }



        /// <summary>
        /// Mirrors LinkIds, but looks listings up under the backMarket channel through the
        /// _ixritorListingService field.
        /// </summary>
        private void LinkToInventory(List<ListingInfo> listings)
        {
            if (listings == null || !listings.Any())
            {
                Console.WriteLine("Keine Listings zum Verknüpfen vorhanden.");
                return;
            }

            foreach (var listingInfo in listings)
            {
                IxritorListing existingListing = this._ixritorListingService.GetIxritorListingBySKU(
                    listingInfo.SKU,
                    SalesChannel.backMarket
                );

                if (existingListing != null)
                {
                    // MarketplaceIdentifier setzen
                    existingListing.MarketplaceIdentifier = listingInfo.ListingId;

                    // Aktualisiere das bestehende Listing
                    this._ixritorListingService.UpdateIxritorListing(existingListing);
                    Console.WriteLine($"Verknüpfung erfolgreich für SKU {listingInfo.SKU} mit Listing ID {listingInfo.ListingId}");
                }
                else
                {
                    Console.WriteLine($"Keine bestehende IxritorListing für SKU {listingInfo.SKU} gefunden.");
                }


            }

            Console.WriteLine("Alle verfügbaren Listings wurden aktualisiert.");
        }

    }
}
