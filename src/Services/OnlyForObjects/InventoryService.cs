/*
 * Forwards every inventory operation unchanged to an InventoryDataService built over the given
 * DBManager, covering lookups by id or SKU, the full list, and create, update and delete. No
 * method validates input or alters results, so values and exceptions reach the caller exactly as
 * the data service produces them.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class InventoryService
    {
        private readonly InventoryDataService _inventoryDataService;
        DBManager _dBManager;

        public InventoryService(DBManager dbManager)
        {
            _dBManager = dbManager;
            // Constructed once per service instance and kept for its lifetime.
            _inventoryDataService = new InventoryDataService(dbManager);
        }

        public Inventory GetInventoryById(int inventoryId)
        {
            return _inventoryDataService.GetInventoryById(inventoryId);
        }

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

        public void DeleteInventory(int inventoryId)
        {
            _inventoryDataService.DeleteInventory(inventoryId);
        }

        /// <summary>
        /// Returns the data service's value as is; no id counter is kept here.
        /// </summary>
        public int GetLastInventoryId()
        {
            return _inventoryDataService.GetLastInventoryId();
        }
    }
}
