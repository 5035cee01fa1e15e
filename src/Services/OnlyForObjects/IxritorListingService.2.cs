/*
 * Reads and writes IxritorListing records. A listing can be found by numeric id or by SKU together
 * with a marketplace, and all listings can be collected for one inventory id. The service also
 * offers the full list, create, update and delete.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    /// <summary>
    /// Service layer for marketplace listings. Every call is passed straight to a
    /// IxritorListingDataService built on the given DBManager.
    /// </summary>
    public class IxritorListingService
    {

		private readonly IxritorListingDataService _ixritorListingDataService;

		private DBManager _dBManager;

		public IxritorListingService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_ixritorListingDataService = new IxritorListingDataService(dbManager);
		}

		public IxritorListing GetIxritorListingById(int ixritorListingId)
		{
			return _ixritorListingDataService.GetIxritorListingById(ixritorListingId);
		}

		/// <summary>
		/// The marketplace is passed along with the SKU, so a SKU on its own does not select a
		/// listing here.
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
		/// Returns every listing the data service links to the given inventory id, as a list rather
		/// than a single record.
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
		/// Deletion uses the numeric listing id, not the SKU and marketplace.
		/// </summary>
		public void DeleteIxritorListing(int ixritorListingId)
		{
			_ixritorListingDataService.DeleteIxritorListing(ixritorListingId);
		}

		
	}
}
