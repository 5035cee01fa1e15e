/*
 * Compares the stock recorded in the database with the stock each sales channel reports and
 * collects every mismatch as a StockError. GetStockErrors walks the in-stock inventories and loads
 * their listings. For each listing, GetPossibleStockErrors asks GetMarketplaceQuantity for that
 * channel's quantity. Back Market quantities come from a snapshot taken once in the constructor,
 * while eBay and Kaufland are queried live for each listing. A long-lived instance therefore
 * compares against Back Market data as it stood at construction.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.Services.MultiChannel
{
    /// <summary>
    /// One mismatch between the database quantity of a SKU and the quantity one channel reports;
    /// Channel holds the SalesChannel enum name as text.
    /// </summary>
    public class StockError
    {
        public string SKU { get; set; }
        public int DBStock { get; set; }
        public string Channel { get; set; }
        public int ChannelStock { get; set; }
    }

    public class InventoryErrorController
    {
        private DBManager _dbManager;
        private InventoryService _inventoryService;
        private IxritorListingService _listingService;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private EbayApiHandler _ebayAPIHandler;
        private KauflandAPIHandler _kauflandAPIHandler;
        private List<BackMarketListing> _backMarketListings;

        /// <summary>
        /// The Back Market listings are fetched here, so constructing the controller already makes
        /// that call, and later lookups never refresh the list.
        /// </summary>
        public InventoryErrorController()
        {
            _dbManager = new DBManager();
            _inventoryService = new InventoryService(_dbManager);
            _listingService = new IxritorListingService(_dbManager);
            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _ebayAPIHandler = new EbayApiHandler();
            _kauflandAPIHandler = new KauflandAPIHandler();
            _backMarketListings = _backMarketAPIHandler.GetAllListings(0);
        }

        public List<StockError> GetStockErrors()
        {
            // Only inventories with Quantity above zero are checked, so a channel that still shows
            // stock for an item at zero in the database is never reported.
            var inventories = _inventoryService.GetAllInventories().Where(i => i.Quantity > 0).ToList();
            List<StockError> stockErrors = new List<StockError>();
            foreach (var inventory in inventories)
            {
                var listings = _listingService.GetAllIxritorListingsByInventoryId(inventory.Id);
                stockErrors.AddRange(GetPossibleStockErrors(listings, inventory));
            }

            return stockErrors;
        }

        private List<StockError> GetPossibleStockErrors(List<IxritorListing> listings, Inventory inventory)
        {
            List<StockError> stockErrors = new List<StockError>();
            // Produces one error per mismatching listing. For example, a database quantity of 3
            // with two listings reporting 3 and 0 yields a single StockError with ChannelStock 0.
            foreach (var listing in listings)
            {
                int dbQuantity = inventory.Quantity;
                int channelQuantity = GetMarketplaceQuantity(listing, inventory.SKU);
                if (channelQuantity != dbQuantity)
                {
                    stockErrors.Add(new StockError
                    {
                        SKU = inventory.SKU,
                        DBStock = dbQuantity,
                        Channel = listing.SalesChannel.ToString(),
                        ChannelStock = channelQuantity
                    });
                }
            }
            return stockErrors;
        }

        private int GetMarketplaceQuantity(IxritorListing listing, string sku)
        {
            // Back Market and Kaufland listings are matched by MarketplaceIdentifier, eBay by the
            // inventory SKU. Any other channel returns 0, which here always counts as a mismatch
            // because only positive database quantities reach this method.
            if (listing.SalesChannel == SalesChannel.backMarket)
            {
                var backMarketListing = _backMarketListings.FirstOrDefault(l => l.Id == listing.MarketplaceIdentifier);
                if (backMarketListing == null)
                    return 0;
                return backMarketListing.Quantity;
            }
            else if (listing.SalesChannel == SalesChannel.ebay)
            {
                var ebayOffer = _ebayAPIHandler.GetOfferBySKU(sku);
                // An offer missing on eBay counts as zero stock, like a missing Back Market listing.
                if (ebayOffer == null || ebayOffer.Data == null)
                    return 0;
                return ebayOffer.Data.availableQuantity;
            }
            else if (listing.SalesChannel == SalesChannel.kaufland)
            {
                return _kauflandAPIHandler.GetUnit(listing.MarketplaceIdentifier).Amount;
            }
            return 0;
        }
    }
}
