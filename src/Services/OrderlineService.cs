using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to OrderlineDataService; no checks of its own.
    /// </summary>
    public class OrderlineService
    {
        private readonly OrderlineDataService _dataService;
        private DBManager _dbManager;

        public OrderlineService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new OrderlineDataService(dbManager);
        }

        public void AddOrderline(Orderline orderline)
        {
            _dataService.CreateOrderline(orderline);
        }

        public List<Orderline> GetAllOrderlinesByOrderId(int orderId)
        {
            return _dataService.GetAllOrderlinesByOrderId(orderId);
        }

        /// <summary>
        /// Order lines of the orders shipped in the range, for the sales report.
        /// </summary>
        public List<Orderline> OnlyReportingGetOrderlinesByDateRange(DateTime from, DateTime to)
        {
            return _dataService.GetOrderlinesByDateRange(from, to);
        }
    }
}
