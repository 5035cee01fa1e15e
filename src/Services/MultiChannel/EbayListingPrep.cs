/*
 * Builds an eBay inventory item and a fixed-price offer for one device and hands both, with the
 * SKU, to EbayApiHandler.CreateListingRun. Both entry points fetch the EAN/MPN record, the product
 * details for the model and the image links through database services that share one DBManager.
 * They then compose a title, an aspects dictionary and an HTML description from a template file
 * whose placeholders are replaced. Execute takes price and quantity from the inventory row for the
 * SKU and maps the optical condition to an eBay condition code. ExecuteSingleListing takes price,
 * battery and defect from the EbaySingleListing, lists one unit as parts-or-not-working and
 * appends extra images.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EigenbelegToolAlpha.Services.MultiChannel
{
    public class EbayListingPrep
    {
        private EbayApiHandler _ebayApiHandler;
        private DBManager _dBManager; // Shared DBManager

        private ProductEANMPNService _productEANMPNService;
        private ProductDetailsService _productDetailsService;
        private ProductImageHostingService _productImageHostingService;
        private InventoryService _inventoryService;

        /// <summary>
        /// Lookup used by GetConditionValue; a device condition that is not a key here makes
        /// Execute return a failed result.
        /// </summary>
        private readonly Dictionary<string, string> _conditionMappings;
        private readonly int _smartphoneCategoryId;
        private readonly string _certifiedRefurbished;
        private readonly string _excellentRefurbished;
        private readonly string _veryGoodRefurbished;
        private readonly string _goodRefurbished;
        private readonly string _used;

        /// <summary>
        /// These two fixed links follow the model/color picture in the image list of both entry
        /// points, and also fill {image2} and {image3} in the description.
        /// </summary>
        private readonly string _linkSmartphoneImage;
        private readonly string _linkSimNeedleImage;

        public EbayListingPrep()
        {
            // Initialize DBManager once
            _dBManager = new DBManager();

            // Initialize other fields
            _ebayApiHandler = new EbayApiHandler();
            // Each service receives the same _dBManager, so it has to be created before these
            // lines.
            _productImageHostingService = new ProductImageHostingService(_dBManager);
            _productEANMPNService = new ProductEANMPNService(_dBManager);
            _productDetailsService = new ProductDetailsService(_dBManager);
            _inventoryService = new InventoryService(_dBManager);

            // Only used as the offer's categoryId, converted to a string in CreateOffer.
            _smartphoneCategoryId = 9355;
            _certifiedRefurbished = "CERTIFIED_REFURBISHED";
            _excellentRefurbished = "EXCELLENT_REFURBISHED";
            _veryGoodRefurbished = "VERY_GOOD_REFURBISHED";
            _goodRefurbished = "GOOD_REFURBISHED";
            _used = "USED";
            _linkSmartphoneImage = "https://i.ibb.co/45ZCVYq/s-l1600.png";
            _linkSimNeedleImage = "https://i.ibb.co/fYXWz1qD/s-l500-1.png";

            _conditionMappings = new Dictionary<string, string>
            {
                { OpticalConditions.a, _excellentRefurbished },
                { OpticalConditions.b, _veryGoodRefurbished },
                { OpticalConditions.c, _goodRefurbished },
                { OpticalConditions.d, _used },
            };
        }

        //methode zum ausführen beim regulären erweiterungsprozess
        public ApiResult<string> Execute(Device device, string sku, string batteryValue)
        {
            // Any exception from the lookups, the condition mapping, title building or the API
            // call becomes a failed ApiResult instead of propagating.
            try
            {
                Product_EAN_MPN product_EAN_MPN = GetProductRelatedIds(device);
                ProductDetails productDetails = GetProductDetails(device);
                // Price and Quantity of this row feed the offer; if the lookup yields null,
                // reading Price below throws and ends in the catch.
                Inventory InventoryItem = _inventoryService.GetInventoryBySKU(sku);

                List<string> imageUrls = GetImageLinks(device);
                // Throws ArgumentOutOfRangeException for a condition outside _conditionMappings,
                // which the catch reports as a failure.
                string condition = GetConditionValue(device);
                string title = GenerateTitle(device, batteryValue);

                // Invariant culture writes the decimal separator as a dot, e.g. 249.90 instead of
                // the 249,90 a German culture would give; this string goes into the offer value
                // and the {price} placeholder.
                string price = InventoryItem.Price.ToString(CultureInfo.InvariantCulture);

                EbayInventoryItem ebayInventoryItem = CreateInventoryItem(
                    device,
                    product_EAN_MPN,
                    productDetails,
                    imageUrls,
                    condition,
                    title);

                EbayOffer ebayOffer = CreateOffer(sku,
                    device,
                    price,
                    InventoryItem.Quantity,
                    productDetails,
                    title);

                return _ebayApiHandler.CreateListingRun(
                    sku,
                    ebayInventoryItem,
                    ebayOffer);
            }
            catch (Exception ex)
            {
                // Only the message is kept; the exception type and stack trace are not passed on.
                return ApiResult<string>.Fail($"Exception: {ex.Message}");
            }
        }

        //methode für die SingleListingservice welche durch den EbayBulkListingService gestartet wird.
        public string ExecuteSingleListing(Device device, EbaySingleListing ebaySingleListing, string sku, string extraProductImages)
        {
            // No try/catch here, so exceptions from the lookups or the API call reach the bulk
            // caller.
            Product_EAN_MPN product_EAN_MPN = GetProductRelatedIds(device);
            ProductDetails productDetails = GetProductDetails(device);

            List<string> imageUrls = GetExtraImages(extraProductImages);
            // Only the exact text "100%" adds the battery note to the title; e.g. "85%" leaves
            // batteryValue empty.
            string batteryValue = ebaySingleListing.BatteryCapacity == "100%" ? $"100% Batterie" : string.Empty;
            string title = GenerateTitle(device, batteryValue, ebaySingleListing);
            string price = ebaySingleListing.Price.ToString(CultureInfo.InvariantCulture);

            // The condition is fixed instead of coming from the mapping, and the images are the
            // three standard links followed by the extra ones in input order.
            EbayInventoryItem ebayInventoryItem = CreateInventoryItem(
                device,
                product_EAN_MPN,
                productDetails,
                (GetImageLinks(device)).Concat(imageUrls).ToList(),
                "FOR_PARTS_OR_NOT_WORKING",
                title);

            // The quantity is fixed at one unit; passing ebaySingleListing switches the
            // description placeholders and adds the bargain store category.
            EbayOffer ebayOffer = CreateOffer(sku,
                device,
                price,
                1,
                productDetails,
                title,
                ebaySingleListing);

            // Only the result's Data is returned, so the caller does not receive the ApiResult's
            // success or failure state.
            return _ebayApiHandler.CreateListingRun(
                sku,
                ebayInventoryItem,
                ebayOffer).Data;
        }

        /// <summary>
        /// Example: brand Apple, model iPhone 12, color Schwarz, storage 128, condition Gut and
        /// battery "100% Batterie" give "Apple iPhone 12 Schwarz 128GB Gut Zustand 100% Batterie
        /// Ohne Simlock". A single listing with Defect "Display" gets " Display defekt" instead of
        /// the battery text. Condition Akzeptabel, in any letter case, omits " Ohne Simlock".
        /// </summary>
        private string GenerateTitle(Device device, string batteryValue, EbaySingleListing singleListing = null)
        {
            string title = $"{device.Brand} {device.Model} {device.Color} {device.Storage}GB {device.Condition} Zustand";
            if (singleListing != null && !string.IsNullOrEmpty(singleListing.Defect))
            {
                title += $" {singleListing.Defect} defekt";
            } 
            else
            {
                title += $" {batteryValue}";
            }
            if (!string.Equals(device.Condition, "Akzeptabel", StringComparison.OrdinalIgnoreCase))
            {
                title += " Ohne Simlock";
            }

            return title;
        }

        // Helper method to create the inventory item
        private EbayInventoryItem CreateInventoryItem(
            Device device,
            Product_EAN_MPN product_EAN_MPN,
            ProductDetails productDetails,
            List<string> imageUrls,
            string condition,
            string title)
        {
            // The ship-to-location quantity here is the constant 20; the offer's availableQuantity
            // is set separately in CreateOffer.
            return new EbayInventoryItem
            {
                product = new EbayProduct
                {
                    title = title,
                    brand = device.Brand,
                    mpn = product_EAN_MPN.MPN,
                    ean = new List<string> { product_EAN_MPN.EAN },
                    aspects = GenerateAspects(device, productDetails, product_EAN_MPN),
                    imageUrls = imageUrls
                },
                condition = condition,
                availability = new Availability
                {
                    shipToLocationAvailability = new ShipToLocationAvailability { quantity = 20 }
                },
                locale = "de-DE"
            };
        }

        // Helper method to generate product aspects
        private Dictionary<string, List<string>> GenerateAspects(Device device, ProductDetails productDetails, Product_EAN_MPN product_EAN_MPN)
        {
            // Keys are German aspect names and each value is a list so an aspect can carry several
            // entries; Dictionary.Add throws on a repeated key, so each name may appear only once.
            var aspects = new Dictionary<string, List<string>>();

            aspects.Add("Marke", new List<string> { device.Brand });
            aspects.Add("Modell", new List<string> { device.Model });
            aspects.Add("Farbe", new List<string> { device.Color });
            aspects.Add("Speicherkapazität", new List<string> { $"{device.Storage} GB" });
            // Connectivity is split on comma plus space, e.g. "5G, WLAN, NFC" becomes three
            // values; a null Connectivity throws here.
            aspects.Add("Konnektivität", productDetails.Connectivity.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).ToList());
            aspects.Add("RAM", new List<string> { productDetails.RAM });
            // Carrier, operating system, lock status, contract and origin are constants, not read
            // from the device or product details.
            aspects.Add("Mobilfunkbetreiber", new List<string> { "Ohne Simlock" });
            aspects.Add("Betriebssystem", new List<string> { "iOS" });
            // Same split as Connectivity; parts separated by a comma without a space, such as
            // "A,B", stay one value.
            aspects.Add("Besonderheiten", productDetails.Features.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).ToList());

            aspects.Add("Bildschirmgröße", new List<string> { productDetails.ScreenSize });
            aspects.Add("SIM-Karten-Steckplatz", new List<string> { productDetails.SIMSlot });
            aspects.Add("Modellnummer", new List<string> { productDetails.ModelNumber });

            aspects.Add("Sperrstatus", new List<string> { "Frei ab Werk" });
            aspects.Add("Speicherkartenformat", new List<string> { productDetails.StorageCardFormat });
            aspects.Add("Frequenzband", new List<string> { productDetails.FrequencyBand });
            aspects.Add("Kameraauflösung", new List<string> { productDetails.CameraResolution });
            aspects.Add("Herstellernummer", new List<string> { product_EAN_MPN.MPN });

            aspects.Add("Vertrag", new List<string> { "Ohne Vertrag" });
            aspects.Add("Stil", new List<string> { productDetails.Style });
            aspects.Add("Herstellungsland und -region", new List<string> { "Unbekannt" });
            aspects.Add("Chipsatz Modell", new List<string> { productDetails.ChipsetModel });

            return aspects;
        }

        // Helper method to create the offer
        private EbayOffer CreateOffer(string sku, Device device, string price, int quantity, ProductDetails productDetails, string title, EbaySingleListing ebaySingleListing = null)
        {
            // Policy IDs, merchant location key, marketplace and currency are fixed values; only
            // SKU, quantity, price, model and description vary per call. LoadHtmlFromFile returns
            // an empty string on any error, so the offer then carries an empty description.
            EbayOffer offer = new EbayOffer
            {
                sku = sku,
                marketplaceId = "EBAY_DE",
                format = "FIXED_PRICE",
                availableQuantity = quantity,
                listingPolicies = new OfferListingPolicy
                {
                    fulfillmentPolicyId = "200705713013",
                    paymentPolicyId = "194628523013",
                    returnPolicyId = "218348173013"
                },
                pricingSummary = new OfferPricingSummary
                {
                    price = new OfferAmount
                    {
                        currency = "EUR",
                        value = price
                    }
                },
                merchantLocationKey = "613429e7-f242-4370-a0a9-72cf049443b3",
                categoryId = _smartphoneCategoryId.ToString(),
                storeCategoryNames = new List<string> { $"/Smartphones/Apple iPhones/{device.Model}" },
                listingDescription = ebaySingleListing == null ? LoadHtmlFromFile("Resources/ProductDescriptions/RecommerceDescription.html", device, price, productDetails, title) : LoadHtmlFromFile("Resources/ProductDescriptions/RecommerceDescription.html", device, price, productDetails, title, ebaySingleListing)
            };

            //hier ist der kleine unterschied: bei den closeouts von shopify sollen die dann in Schnäppchen als Kategorie:
            if (ebaySingleListing != null) offer.storeCategoryNames.Add("/Smartphones/iPhone Schnäppchen");

            return offer;
        }

        /// <summary>
        /// Splits a comma-separated string and trims each part, e.g. "a.png, b.png" gives two
        /// entries; null or empty input yields an empty list.
        /// </summary>
        private List<string> GetExtraImages(string input)
        {
            if (string.IsNullOrEmpty(input))
                return new List<string>();

            // Trenne die Eingabe nach Kommas auf und trimme die Werte
            return input.Split(',')
                        .Select(s => s.Trim()) // Trimmt Leerzeichen um jedes Trennzeichen
                        .ToList()
                        ?? new List<string>(); // Falls ToList() null liefert
        }

        /// <summary>
        /// The order is fixed: the picture stored for the device's model and color first, then the
        /// two shared links.
        /// </summary>
        private List<string> GetImageLinks(Device device)
        {
            var imageUrls = new List<string>();

            // GetPlaceholderReplacements repeats this same lookup, so each listing queries it
            // twice.
            ProductImageHosting productImageHosting = _productImageHostingService.GetByModelAndColor(device.Model, device.Color);

            imageUrls.Add(productImageHosting.Link);
            imageUrls.Add(_linkSmartphoneImage);
            imageUrls.Add(_linkSimNeedleImage);

            return imageUrls;
        }

        private ProductDetails GetProductDetails(Device device)
        {
            // Looked up by model alone, so every color and storage size of a model shares the same
            // RAM, screen size and other details.
            return _productDetailsService.GetProductByModel(device.Model);
        }

        private Product_EAN_MPN GetProductRelatedIds(Device device)
        {
            return _productEANMPNService.GetProductByDevice(device);
        }

        #region stays for the moment
        // Hilfsmethode zur Zuordnung des Zustands
        private string GetConditionValue(Device device)
        {
            // The dictionary uses the default ordinal, case-sensitive string comparison, so the
            // condition must match the OpticalConditions value exactly.
            if (_conditionMappings.TryGetValue(device.Condition, out string conditionValue))
            {
                return conditionValue;
            }
            throw new ArgumentOutOfRangeException(nameof(device.Condition), "Ungültiger Zustand");
        }

        /// <summary>
        /// Returns the template with its placeholders filled, or logs to the console and returns an
        /// empty string if the path is blank, the file is missing, or any later step throws,
        /// including building the replacements. A relative path is resolved against the process's
        /// current directory.
        /// </summary>
        private string LoadHtmlFromFile(string filePath, Device device, string price, ProductDetails productDetails, string title, EbaySingleListing ebaySingleListing = null)
        {
            try
            {
                // Validate the file path
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    throw new ArgumentException("Der Dateipfad darf nicht leer sein.");
                }

                if (!File.Exists(filePath))
                {
                    throw new FileNotFoundException("Die Datei wurde nicht gefunden: " + filePath);
                }

                // Read the HTML content from the file
                string htmlContent = File.ReadAllText(filePath);

                // Get dictionary of placeholder replacements from the dynamic method
                Dictionary<string, string> replacements = GetPlaceholderReplacements(device, price, productDetails, title, ebaySingleListing);

                // Replace placeholders with actual values
                foreach (var placeholder in replacements)
                {
                    // String.Replace swaps every occurrence of the key; keys that do not appear in
                    // the template have no effect.
                    htmlContent = htmlContent.Replace(placeholder.Key, placeholder.Value);
                }

                return htmlContent;
            }
            catch (Exception ex)
            {
                // Log or handle exceptions as needed
                Console.WriteLine($"Fehler beim Laden der HTML-Datei '{filePath}': {ex.Message}");
                return string.Empty;
            }
        }

        /// <summary>
        /// The defaults describe a flawless device with full battery. A single listing always
        /// overrides the battery text and, when it names a defect, also the technical note, e.g.
        /// Defect "Kamera" gives "Einwandfrei bis auf Kamera". The {opticalCondition} entry needs
        /// an OpticalConditions.explanations entry for the device condition.
        /// </summary>
        private Dictionary<string, string> GetPlaceholderReplacements(Device device, string price, ProductDetails productDetails, string title, EbaySingleListing ebaySingleListing = null)
        {
            ProductImageHosting productImageHosting = _productImageHostingService.GetByModelAndColor(device.Model, device.Color);

            string technoAnmerkung = "Einwandfrei";
            string batteryCapacity = "100%";

            if (ebaySingleListing != null)
            {
                if (!string.IsNullOrEmpty(ebaySingleListing.Defect)) technoAnmerkung = $"Einwandfrei bis auf {ebaySingleListing.Defect}";

                batteryCapacity = ebaySingleListing.BatteryCapacity;
            }

            return new Dictionary<string, string>
            {
                { "{title}", title },
                { "{condition}", device.Condition + " (Details siehe unten)"  },
                { "{opticalCondition}", device.Condition + "(" + OpticalConditions.explanations[device.Condition] + ")" },
                { "{color}", device.Color },
                { "{batteryCapacity}", batteryCapacity },
                { "{technical}", technoAnmerkung },
                { "{price}", price + " €" },
                { "{model}", device.Model },
                { "{brand}", device.Brand },
                { "{colorTechnicalDetails}",  device.Color },
                { "{capacity}", $"{device.Storage} GB" },
                { "{inch}", productDetails.ScreenSize },
                { "{image1}", productImageHosting.Link },
                { "{image2}", _linkSmartphoneImage },
                { "{image3}", _linkSimNeedleImage }
            };
        }
        #endregion
    }
}
