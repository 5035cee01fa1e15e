/*
 * Gives access to listing records through IxritorListingDataService, which is constructed from the
 * supplied DBManager. Besides plain create, read, update and delete, it can find a listing by SKU
 * together with a marketplace, or collect every listing tied to one inventory id. Each method
 * forwards its arguments unchanged and returns what the data service returns.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class IxritorListingService
    {
        private readonly IxritorListingDataService _ixritorListingDataService;
        private DBManager _dBManager;

        public IxritorListingService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _ixritorListingDataService = new IxritorListingDataService( dbManager);
        }

        public IxritorListing GetIxritorListingById(int ixritorListingId)
        {
            return _ixritorListingDataService.GetIxritorListingById(ixritorListingId);
        }
        /// <summary>
        /// Both the SKU and the marketplace go to the data service, so the same SKU can resolve to
        /// different listings on different marketplaces.
        /// </summary>
        public IxritorListing GetIxritorListingBySKU(string sku, string marketplace)
        {
            return _ixritorListingDataService.GetIxritorListingBySKU(sku, marketplace);
        }

        public List<IxritorListing> GetAllIxritorListings()
        {
            return _ixritorListingDataService.GetAllIxritorListings();
        }

        /// <summary>
        /// Returns every listing that carries the given inventory id, so one inventory item can map
        /// to several listings.
        /// </summary>
        public List<IxritorListing> GetAllIxritorListingsByInventoryId(int inventoryId)
        {
            return _ixritorListingDataService.GetAllIxritorListingsByInventoryId(inventoryId);
        }

        public void AddIxritorListing(IxritorListing ixritorListing)
        {
            _ixritorListingDataService.CreateIxritorListing(ixritorListing);
        }

        public void UpdateIxritorListing(IxritorListing ixritorListing)
        {
            _ixritorListingDataService.UpdateIxritorListing(ixritorListing);
        }

        /// <summary>
        /// Deletion uses the integer listing id, the same key as GetIxritorListingById, and not the
        /// SKU.
        /// </summary>
        public void DeleteIxritorListing(int ixritorListingId)
        {
            _ixritorListingDataService.DeleteIxritorListing(ixritorListingId);
        }
    }
}
