/*
 * Looks up an eBay catalogue product for a search query and turns it into a Product, its
 * attributes and a downloaded image. ScrapeAndAssignProductData drives the flow: a search returns
 * item summaries, ExtractEpid picks an epid from them, and the product data for that epid is
 * fetched once. The three mapping methods each read that same JObject. Results land in the three
 * public properties. When no epid is found they are left untouched, so they still hold the
 * previous call's results, or null on a fresh instance.
 */
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace EigenbelegToolAlpha.Services.MultiChannel
{
    public class EbayProductScraper
    {
        EbayApiHandler _ebayApiHandler;
        string _searchQuery;

        public List<ProductAttribute> ProductAttributes { get; set; }
        public List<ProductImage> ProductImages { get; set; }
        public Product Product { get; set; }

        public EbayProductScraper()
        {
            _ebayApiHandler = new EbayApiHandler();
        }

        /// <summary>
        /// Sets _searchQuery first because FetchProductData reads the query from that field rather
        /// than from a parameter.
        /// </summary>
        public void ScrapeAndAssignProductData(string searchQuery)
        {
            _searchQuery = searchQuery;
            var productData = FetchProductData();
            if (productData == null)
            {
                return;
            }
            Product = MapJsonToProduct(productData);
            ProductAttributes = MapJsonToProductAttributes(productData);
            ProductImages = MapJsonToProductImages(productData);
        }

        private JObject FetchProductData()
        {
            var data = _ebayApiHandler.SearchEbayProducts(_searchQuery, 5);
            string epid = ExtractEpid(data);
            if(string.IsNullOrEmpty(epid))
            {
                return null;
            }
            return _ebayApiHandler.GetProductDataByEpid(epid);
        }

        /// <summary>
        /// Only the title, the description and the first entry of the ean array come from the JSON.
        /// Every other field gets a "/" or zero placeholder, and the shipping product is fixed to
        /// the Großbrief constant.
        /// </summary>
        private Product MapJsonToProduct(JObject jsonData)
        {
            Product product = new Product
            {
                Title = jsonData["title"]?.ToString(),
                ProductDescription = jsonData["description"]?.ToString(),
                ModelCompatibility = "/",
                Brand = "/",
                EAN = jsonData["ean"]?.FirstOrDefault()?.ToString()
            };
            product.Category = "/";
            product.Supplier = "/";
            product.ShippingProduct = APIHandler.DHL.ShippingProductConsts.productNameGroßbrief;
            product.PurchasePrice = 0.0m;
            product.InventoryId = 0;
            return product;
        }

        private List<ProductAttribute> MapJsonToProductAttributes(JObject jsonData)
        {
            var aspects = jsonData["aspects"]?.ToObject<List<JObject>>();
            if (aspects == null)
                return new List<ProductAttribute>();
            // Drops the EAN aspect because the EAN already goes on Product. Each remaining aspect
            // keeps only its first localized value, so an aspect with values ["Black","Blue"]
            // becomes Value "Black".
            return aspects.Where(a => a["localizedName"]?.ToString() != "EAN").Select(a => new ProductAttribute
            {
                Identifier = a["localizedName"]?.ToString(),
                Value = a["localizedValues"]?.FirstOrDefault()?.ToString()
            }).ToList();
        }

        private List<ProductImage> MapJsonToProductImages(JObject jsonData)
        {
            // At most one image is produced, at position 0, taken from the main image URL; a
            // missing or empty URL yields an empty list.
            string imageUrl = jsonData["image"]?["imageUrl"]?.ToString();
            if (string.IsNullOrEmpty(imageUrl))
                return new List<ProductImage>();
            return new List<ProductImage>
            {
                new ProductImage
                {
                    Data = DownloadImageData(imageUrl),
                    Position = 0
                }
            };
        }

        /// <summary>
        /// Downloads synchronously. A failed download throws out of ScrapeAndAssignProductData
        /// after Product and ProductAttributes have already been assigned, leaving ProductImages
        /// from the previous call.
        /// </summary>
        private byte[] DownloadImageData(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }

        /// <summary>
        /// Returns null for blank input or when itemSummaries is absent, and JObject.Parse throws
        /// on malformed JSON. Items without an epid, and items whose itemGroupType is
        /// SELLER_DEFINED_VARIATIONS, are skipped. The first remaining item wins.
        /// </summary>
        private string ExtractEpid(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;

            var root = JObject.Parse(json);
            var itemSummaries = root["itemSummaries"];
            if (itemSummaries == null)
                return null;

            var firstItem = itemSummaries.FirstOrDefault(item =>
                item["epid"] != null &&
                item["itemGroupType"]?.ToString() != "SELLER_DEFINED_VARIATIONS"
            );

            return firstItem?["epid"]?.ToString();
        }
    }
}
