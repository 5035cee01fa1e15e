/*
 * Passes Inventory operations straight through to an InventoryDataService built on the given
 * DBManager, with no checks or caching of its own.
 */
using System.Collections.Generic;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class InventoryService 
    {

		private readonly InventoryDataService _inventoryDataService;

		private DBManager _dBManager;

		/// <summary>
		/// The data service is created once here and reused by every method.
		/// </summary>
		public InventoryService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_inventoryDataService = new InventoryDataService(dbManager);
		}

		public Inventory GetInventoryById(int inventoryId)
		{
			return _inventoryDataService.GetInventoryById(inventoryId);
		}

		/// <summary>
		/// Looks a record up by SKU string instead of by the numeric inventory id.
		/// </summary>
		public Inventory GetInventoryBySKU(string sku)
		{
			return _inventoryDataService.GetInventoryBySKU(sku);
		}

		public List<Inventory> GetAllInventories()
		{
			return _inventoryDataService.GetAllInventories();
		}

		public void AddInventory(Inventory inventory)
		{
			_inventoryDataService.CreateInventory(inventory);
		}

		public void UpdateInventory(Inventory inventory)
		{
			_inventoryDataService.UpdateInventory(inventory);
		}

		/// <summary>
		/// Deletion is keyed by the numeric id, not by SKU.
		/// </summary>
		public void DeleteInventory(int inventoryId)
		{
			_inventoryDataService.DeleteInventory(inventoryId);
		}
	}
}
