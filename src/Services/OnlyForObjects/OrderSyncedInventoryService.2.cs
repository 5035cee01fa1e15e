/*
 * Records orders as synced against inventory and reports whether an order was processed. Every
 * call is forwarded to an OrderSyncedInventoryDataService built from the given DBManager.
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

		public OrderSyncedInventory GetOrderById( string orderId)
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

		/// <summary>
		/// Returns the data service's bool for the string order id. This class has no update or
		/// delete, so through it a recorded order stays as it was added.
		/// </summary>
		public bool IsOrderProcessed(string orderId)
		{
			return _dataService.IsOrderProcessed(orderId);
		}

	}
}
