/*
 * Tracks orders that have been synced with inventory through OrderSyncedInventoryDataService,
 * created from the supplied DBManager. Records are keyed by a string order id. There is no delete;
 * callers can read, add, update and ask whether an order has already been processed.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class OrderSyncedInventoryService
    {
        private readonly OrderSyncedInventoryDataService _dataService;
        private DBManager _dBManager;

        public OrderSyncedInventoryService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _dataService = new OrderSyncedInventoryDataService(dbManager);
        }

        public OrderSyncedInventory GetOrderById(string orderId)
        {
            return _dataService.GetOrderById(orderId);
        }

        public List<OrderSyncedInventory> GetAllSyncedOrders()
        {
            return _dataService.GetAllSyncedOrders();
        }

        public void AddSyncedOrder(OrderSyncedInventory order)
        {
            _dataService.CreateSyncedOrder(order);
        }

        public void UpdateSyncedOrder(OrderSyncedInventory order)
        {
            _dataService.UpdateSyncedOrder(order);
        }

      
        /// <summary>
        /// Forwards the processed check for one order id to the data service; callers can use it
        /// before AddSyncedOrder so that the same order is not synced twice.
        /// </summary>
        public bool IsOrderProcessed(string orderId)
        {
            return _dataService.IsOrderProcessed(orderId);
        }
    }
}
