/*
 * Forwards orderline performance records to OrderlinePerformanceDataService, which is created on
 * the DBManager passed in. Single records are fetched by orderline id, while deletion takes an id,
 * and each method is one pass-through call.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class OrderlinePerformanceService
    {
        private readonly OrderlinePerformanceDataService _dataService;

        public OrderlinePerformanceService(DBManager dbManager)
        {
            _dataService = new OrderlinePerformanceDataService(dbManager);
        }

        /// <summary>
        /// Corresponds to CreatePerformance and returns nothing.
        /// </summary>
        public void AddPerformance(OrderlinePerformance perf)
        {
            _dataService.CreatePerformance(perf);
        }

        public void UpdatePerformance(OrderlinePerformance perf)
        {
            _dataService.UpdatePerformance(perf);
        }

        public void DeletePerformance(int id)
        {
            _dataService.DeletePerformance(id);
        }

        /// <summary>
        /// The lookup key is the orderline id, not the id used by DeletePerformance.
        /// </summary>
        public OrderlinePerformance GetPerformanceByOrderlineId(int orderlineId)
        {
            return _dataService.GetPerformanceByOrderlineId(orderlineId);
        }

        public DataTable GetAllAsDataTable()
        {
            return _dataService.GetAllAsDataTable();
        }

        public List<OrderlinePerformance> GetAllAsList()
        {
            return _dataService.GetAllAsList();
        }
    }
}
