/*
 * Builds an eBay inventory item and a fixed-price offer for a stored accessory product and
 * publishes them through EbayApiHandler. CreateSpecificAccessory loads the product's inventory
 * first. CreateInventoryItem then gathers images and aspects, and CreateOffer renders the listing
 * description and picks the category, shop category and price. After a successful listing run, the
 * description is rewritten with the string the run returns for the direct-purchase button and sent
 * again through UpdateOffer. Product, inventory and description live in fields, so one instance
 * handles one listing at a time and the call order matters.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.MultiChannel.ListingCreator.Accessoires;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using ProductDetails = EigenbelegToolAlpha.ConstsAndEnums.ProductDetails;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.MultiChannel.ListingCreator
{
    public class EbayListingCreator
    {
        DBManager _dbManager;
        ProductImageService _productImageService;
        InventoryService _inventoryService;
        ProductService _productService;
        ProductAttributeService _productAttributeService;
        EbayListingDescription _ebayListingDescription;
        EbayApiHandler _ebayApiHandler;

        Product _product;
        Inventory _inventory;
        string _listingDescription;

        public EbayListingCreator()
        {
            _dbManager = new DBManager();
            _inventoryService = new InventoryService(_dbManager);
            _productImageService = new ProductImageService(_dbManager);
            _productService = new ProductService(_dbManager);
            _productAttributeService = new ProductAttributeService(_dbManager);
            _ebayListingDescription = new EbayListingDescription();
            _ebayApiHandler = new EbayApiHandler();
        }

        /// <summary>
        /// Fails early when product.InventoryId matches no inventory, because both the price and
        /// the description read _inventory. The product EAN serves as the eBay SKU for both
        /// creating and updating.
        /// </summary>
        public ApiResult<string> CreateSpecificAccessory(Product product)
        {
            _product = product;
            _inventory = _inventoryService.GetInventoryById(product.InventoryId);
            if(_inventory == null)
            {
                return ApiResult<string>.Fail("Kein zugeordnetes Lagerinventar gefunden.");
            }
            EbayInventoryItem inventoryItem = CreateInventoryItem();
            // CreateOffer must run before the description is adapted below, because it is the step
            // that fills _listingDescription.
            EbayOffer ebayOffer = CreateOffer();
            var result = _ebayApiHandler.CreateListingRun(_product.EAN, inventoryItem, ebayOffer);
            if (!result.Success)
            {
                return ApiResult<string>.Fail(result.ErrorMessage);
            }
            // The result of UpdateOffer is not inspected; Ok is returned with the listing run's
            // data either way.
            _listingDescription = _ebayListingDescription.AdaptDirectPurchaseButton(_listingDescription, result.Data);
            _ebayApiHandler.UpdateOffer(_product.EAN, _listingDescription);
            return ApiResult<string>.Ok(result.Data);
        }

        private EbayOffer CreateOffer()
        {
            _listingDescription = _ebayListingDescription.GetListingDescription(_product, _inventory);
            // Quantity starts at 0 on both the offer and the inventory item. The price is
            // formatted with the invariant culture, so a price of 12.5 is sent as "12.5" and not
            // as the German "12,5".
            EbayOffer offer = new EbayOffer
            {
                sku = _product.EAN,
                marketplaceId = "EBAY_DE",
                format = "FIXED_PRICE",
                availableQuantity = 0,
                listingPolicies = new OfferListingPolicy
                {
                    fulfillmentPolicyId = "244669705013",
                    paymentPolicyId = "194628523013",
                    returnPolicyId = "244669456013"
                },
                pricingSummary = new OfferPricingSummary
                {
                    price = new OfferAmount
                    {
                        currency = "EUR",
                        value = _inventory.Price.ToString(System.Globalization.CultureInfo.InvariantCulture)
                    }
                },
                merchantLocationKey = "613429e7-f242-4370-a0a9-72cf049443b3",
                categoryId = GetCategoryId(),
                storeCategoryNames = new List<string> { GetShopCategory() },
                listingDescription = _listingDescription
            };
            return offer;
        }

        private EbayInventoryItem CreateInventoryItem()
        {
            // Images are ordered by Position, and those without a hosting link are dropped, so
            // eBay receives only already hosted URLs in display order.
            List<string> imageUrls = _productImageService
                .GetImagesByProductId(_product.Id)
                .OrderBy(p => p.Position)
                .ToList()
                .Where(p => !string.IsNullOrWhiteSpace(p.HostingLink))
                .Select(p => p.HostingLink)
                .ToList();
            return new EbayInventoryItem
            {
                product = new EbayProduct
                {
                    title = _product.Title,
                    aspects = GetAspects(),
                    imageUrls = imageUrls
                },
                condition = "NEW",
                availability = new Availability
                {
                    shipToLocationAvailability = new ShipToLocationAvailability
                    {
                        quantity = 0
                    }
                },
                locale = "de-DE"
            };
        }

        private Dictionary<string, List<string>> GetAspects()
        {
            // The four base aspects come from product fields. ModelCompatibility is split on
            // commas and prefixed, so "iPhone 12, iPhone 13" becomes "Für Apple iPhone 12" and
            // "Für Apple iPhone 13"; a null ModelCompatibility makes Split throw.
            var aspects = new Dictionary<string, List<string>>
            {
                { "Marke", new List<string> { _product.Brand } },
                { "EAN", new List<string> { _product.EAN } },
                { "Produktart", new List<string> { _product.Category } },
                { "Modellkompatibilität", _product.ModelCompatibility.Split(',').Select(s => "Für Apple " + s.Trim()).ToList() }
            };
            // Stored attribute values are split on commas, trimmed and stripped of blanks. An
            // Identifier matching an existing key extends that list, so an extra "Marke" attribute
            // with "X, Y" adds X and Y after the product's own brand. A new identifier gets its
            // own list.
            var productAttributes = _productAttributeService.GetProductAttributesByProductId(_product.Id);
            foreach (var attr in productAttributes)
            {
                if (aspects.ContainsKey(attr.Identifier))
                {
                    aspects[attr.Identifier].AddRange(attr.Value.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrWhiteSpace(s)));
                }
                else
                {
                    aspects[attr.Identifier] = attr.Value.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
                }
            }
            return aspects;
        }

        /// <summary>
        /// Only the protective case and protective glass subcategories get their own eBay category.
        /// Every other value, cables and power supplies included, falls back to KabelUndAdapter.
        /// </summary>
        private string GetCategoryId()
        {
            if (_product.Category == ProductDetails.ProductSubCategory.ProtectiveCase)
            {
                return EbayCategoryIds.Schutzhüllen;
            }
            else if (_product.Category == ProductDetails.ProductSubCategory.ProtectiveGlass)
            {
                return EbayCategoryIds.Schutzgläser;
            }
            else
            {
                return EbayCategoryIds.KabelUndAdapter;
            }
        }

        /// <summary>
        /// Unlike GetCategoryId, cables and power supplies get their own shop category here; any
        /// unmatched category lands in Sonstiges.
        /// </summary>
        private string GetShopCategory()
        {
            if (_product.Category == ProductDetails.ProductSubCategory.ProtectiveCase)
            {
                return "/Zubehör/Schutzhüllen";
            }
            else if (_product.Category == ProductDetails.ProductSubCategory.ProtectiveGlass)
            {
                return "/Zubehör/Schutzgläser";
            }
            else if (_product.Category == ProductDetails.ProductSubCategory.CablesAndPowerSupply)
            {
                return "/Zubehör/Ladekabel & Netzteile";
            }
            else
            {
                return "/Zubehör/Sonstiges";
            }
        }
    }
}
