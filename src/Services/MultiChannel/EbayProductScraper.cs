using EigenbelegToolAlpha.APIHandler.DHL;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace EigenbelegToolAlpha.Services.MultiChannel
{
    /// <summary>
    /// Searches eBay by term, takes the first usable EPID, loads its catalog data, and maps title,
    /// attributes and main image into local records.
    /// </summary>
    public class EbayProductScraper
    {
        public List<ProductAttribute> ProductAttributes { get; set; }
        public List<ProductImage> ProductImages { get; set; }
        public Product Product { get; set; }
        private EbayApiHandler _ebayApiHandler;
        private string _searchQuery;

        public EbayProductScraper()
        {
            _ebayApiHandler = new EbayApiHandler();
        }

        // Hauptmethode zum Suchen, Extrahieren und Zuweisen der Produktdaten
        public void ScrapeAndAssignProductData(string searchQuery)
        {
            // On a miss, the three public properties are not reset. They keep the values of an
            // earlier call, or null.
            _searchQuery = searchQuery;

            // Produktdaten von Ebay holen
            JObject productData = FetchProductData();
            if (productData == null)
            {
                return;
            }

            // Über Modellnamen ein neues Produkt vorbereiten und zurückgeben
            Product = MapJsonToProduct(productData);

            // ProductAttributes aus dem JSON extrahieren
            ProductAttributes = MapJsonToProductAttributes(productData);

            // ProductImages aus dem JSON extrahieren
            ProductImages = MapJsonToProductImages(productData);
        }

        // Methode zum Abrufen der Produktdaten anhand des Suchbegriffs
        private JObject FetchProductData()
        {
            // Produkte von eBay suchen
            string searchResult = _ebayApiHandler.SearchEbayProducts(_searchQuery, 5);

            // EPID extrahieren
            string epid = ExtractEpid(searchResult);
            if (string.IsNullOrEmpty(epid))
            {
                return null;
            }

            return _ebayApiHandler.GetProductDataByEpid(epid);
        }

        // Methode zum Zuordnen unserer Datenbankvariablen aus den von EBAY herausgezogenen JSON-Daten
        private Product MapJsonToProduct(JObject jsonData)
        {
            // Fields the catalog JSON lacks get "/" or zero. Only the first EAN is kept.
            return new Product
            {
                Title = jsonData["title"]?.ToString(),
                ProductDescription = jsonData["description"]?.ToString(),
                EAN = jsonData["ean"]?.FirstOrDefault()?.ToString(),
                ModelCompatibility = "/", // keine weiteren Infos in JSON
                Brand = "/", // keine weiteren Infos in JSON
                Category = "/", // keine weiteren Infos in JSON
                Supplier = "/", // keine weiteren Infos in JSON
                ShippingProduct = ShippingProductConsts.productNameGroßbrief,
                PurchasePrice = 0.00M, // Platzhalterwert da hier noch kein Preis gefunden wurde.
                InventoryId = 0 // Platzhalterwert da kein Inventory noch vorhanden
            };
        }

        // Methode zum mappen der produktcharakteristika mit namen  (attributen) von ebay
        private List<ProductAttribute> MapJsonToProductAttributes(JObject jsonData)
        {
            // Holen der aspects aus dem json objekt als liste
            var aspects = jsonData["aspects"]?.ToObject<List<JObject>>();  // Typumwandlung für .ToObject()

            // prüfen ob aspects nicht leer sind wenn schon wird diej liste zurückgegeben
            if (aspects == null)
            {
                return new List<ProductAttribute>();
            }

            // EAN is filtered out because it is stored on the Product. Each attribute keeps only
            // its first localized value.
            return aspects
                .Where(a => a?["localizedName"]?.ToString() != "EAN") //EAN ist herausgehalten, da sie wo anders gespeichert wird.
                .Select(a => new ProductAttribute
                {
                    Identifier = a?["localizedName"]?.ToString(),  // Holt den 'localizedName'
                    Value = a?["localizedValues"]?.FirstOrDefault()?.ToString()  // Holt den ersten Wert aus 'localizedValues'
                }).ToList();
        }

        // Methode zum mappen der bilder
        private List<ProductImage> MapJsonToProductImages(JObject jsonData)
        {
            // Only the primary image is taken. It is downloaded synchronously, and download errors
            // propagate to the caller.
            var imageUrl = jsonData["image"]?["imageUrl"]?.ToString();

            if (string.IsNullOrEmpty(imageUrl))
            {
                return new List<ProductImage>();
            }

            // Bild herunterladen und als byte[] speichern
            byte[] imageData = DownloadImageData(imageUrl);

            return new List<ProductImage>
        {
            new ProductImage
            {
                Data = imageData, // Jetzt ist es ein byte[]
                Position = 0 // Default-Position oder ggf. anpassen
            }
        };
        }

        private byte[] DownloadImageData(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadData(url); // Bild als byte[] herunterladen
            }
        }

        // Hilfsmethode zum Extrahieren der EPID aus der JSON-Antwort von ebay
        private string ExtractEpid(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;

            // Skips results without an EPID and seller-defined variation groups. JObject.Parse
            // throws if the response is not a JSON object.
            var jToken = JObject.Parse(json)["itemSummaries"]?
                .FirstOrDefault(item => item["epid"] != null && item["itemGroupType"]?.ToString() != "SELLER_DEFINED_VARIATIONS");

            // Null means no usable result, and the caller then stops without mapping anything.
            return jToken == null ? null : jToken["epid"]?.ToString();
        }
    }

}
