/*
 * Forwards order writes and lookups to an OrderDataService on the caller's DBManager, finding
 * orders by numeric id or by their OrderId string.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to OrderDataService; no checks of its own.
    /// </summary>
    public class OrderService
    {
        private readonly OrderDataService _dataService;
        private DBManager _dbManager;

        public OrderService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new OrderDataService(dbManager);
        }

        public void AddOrder(Order order)
        {
            // The public name AddOrder maps to the data layer's CreateOrder.
            _dataService.CreateOrder(order);
        }

        public void UpdateOrder(Order order)
        {
            _dataService.UpdateOrder(order);
        }

        public int GetLastOrderId()
        {
            return _dataService.GetLastOrderId();
        }

        /// <summary>
        /// Takes the numeric key, which order lines and returns store as OrderId.
        /// </summary>
        public Order GetOrderById(int id)
        {
            return _dataService.GetOrderById(id);
        }

        /// <summary>
        /// Takes the string OrderId of the order; ReportingProcessor stores that same string as
        /// ExternalOrderNo.
        /// </summary>
        public Order GetOrderByOrderId(string orderId)
        {
            return _dataService.GetOrderByOrderId(orderId);
        }

        /// <summary>
        /// Despite the suffix, this only forwards to the data layer's GetAllOrders.
        /// </summary>
        public List<Order> GetAllOrdersNew()
        {
            return _dataService.GetAllOrders();
        }

        public List<Order> GetShippedOrdersToday()
        {
            return _dataService.GetShippedOrdersToday();
        }
    }
}
