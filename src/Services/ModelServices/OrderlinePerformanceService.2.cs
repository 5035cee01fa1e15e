/*
 * Passes order-line performance calls straight through to an OrderlinePerformanceDataService:
 * create, update, delete by id, lookup by order-line id, and reads of all records as a DataTable
 * or a typed list. The class holds no state beyond that one data service and adds no checks or
 * conversions of its own.
 */
using EigenbelegToolAlpha.Models.Buyback;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.DBInteraction;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class OrderlinePerformanceService
    {
        private readonly OrderlinePerformanceDataService _dataService;

        public OrderlinePerformanceService(DBManager dbManager)
        {
            // The data service is built on the DBManager passed in, so it works on that same
            // manager instance.
            _dataService = new OrderlinePerformanceDataService(dbManager);
        }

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
