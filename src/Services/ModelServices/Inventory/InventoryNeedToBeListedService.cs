/*
 * Passes inventory-to-be-listed records through to InventoryNeedToBeListedDataService, created on
 * the given DBManager. Every method is a single forwarding call with no checks or caching of its
 * own, so empty results, nulls and exceptions are those of the data service.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices.Inventory
{
    public class InventoryNeedToBeListedService
    {
        private readonly InventoryNeedToBeListedDataService _inventoryNeedToBeListedDataService;
        private DBManager _dBManager;

        public InventoryNeedToBeListedService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _inventoryNeedToBeListedDataService = new InventoryNeedToBeListedDataService(dbManager);
        }

        public InventoryNeedToBeListed GetInventoryById(int id)
        {
            return _inventoryNeedToBeListedDataService.GetInventoryById(id);
        }

        /// <summary>
        /// All records as a DataTable; GetInventoryList reads the same records as typed objects in
        /// a separate call.
        /// </summary>
        public DataTable GetAllInventory()
        {
            return _inventoryNeedToBeListedDataService.GetAllInventory();
        }

        public List<InventoryNeedToBeListed> GetInventoryList()
        {
            return _inventoryNeedToBeListedDataService.GetInventoryList();
        }

        /// <summary>
        /// Corresponds to CreateInventory. No id is returned, and this class offers no last-id
        /// lookup.
        /// </summary>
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
