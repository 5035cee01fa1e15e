/*
 * Forwards every operation on inventory items to InventoryNeedToBeListedDataService without
 * changing it: each public method passes its argument straight through and returns the data
 * service's result as is. This layer adds no validation, caching or translation, so any rules on
 * ids or missing records come from the data service.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices.Inventory
{
    public class InventoryNeedToBeListedService
    {
        private readonly InventoryNeedToBeListedDataService _inventoryNeedToBeListedDataService;
        private DBManager _dBManager;

        /// <summary>
        /// The data service is created once here around the caller's DBManager and reused by every
        /// method, so all calls on one instance go through that same DBManager.
        /// </summary>
        public InventoryNeedToBeListedService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _inventoryNeedToBeListedDataService = new InventoryNeedToBeListedDataService(dbManager);
        }

        public InventoryNeedToBeListed GetInventoryById(int id)
        {
            return _inventoryNeedToBeListedDataService.GetInventoryById(id);
        }

        public DataTable GetAllInventory()
        {
            return _inventoryNeedToBeListedDataService.GetAllInventory();
        }

        public List<InventoryNeedToBeListed> GetInventoryList()
        {
            return _inventoryNeedToBeListedDataService.GetInventoryList();
        }

        public void AddInventory(InventoryNeedToBeListed inventory)
        {
            _inventoryNeedToBeListedDataService.CreateInventory(inventory);
        }

        public void UpdateInventory(InventoryNeedToBeListed inventory)
        {
            _inventoryNeedToBeListedDataService.UpdateInventory(inventory);
        }

        public void DeleteInventory(int id)
        {
            _inventoryNeedToBeListedDataService.DeleteInventory(id);
        }
    }
}
