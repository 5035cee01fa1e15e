/*
 * Wraps SalesCycleDataService, created from the given DBManager, to read, add, update and delete
 * SalesCycle records by integer id. It also exposes the last inserted id. Every call is forwarded
 * unchanged.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class SalesCycleService
    {
        private readonly SalesCycleDataService _salesCycleDataService;
        private DBManager _dBManager;

        public SalesCycleService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _salesCycleDataService = new SalesCycleDataService(dbManager);
        }

        public SalesCycle GetSalesCycleById(int salesCycleId)
        {
            return _salesCycleDataService.GetSalesCycleById(salesCycleId);
        }

        public List<SalesCycle> GetAllSalesCycles()
        {
            return _salesCycleDataService.GetAllSalesCycles();
        }

        /// <summary>
        /// Inserts through CreateSalesCycle; this call returns nothing, so GetLastInsetedId is how
        /// a caller can find the id of a cycle it has just added.
        /// </summary>
        public void AddSalesCycle(SalesCycle salesCycle)
        {
            _salesCycleDataService.CreateSalesCycle(salesCycle);
        }

        public void UpdateSalesCycle(SalesCycle salesCycle)
        {
            _salesCycleDataService.UpdateSalesCycle(salesCycle);
        }

        public void DeleteSalesCycle(int salesCycleId)
        {
            _salesCycleDataService.DeleteSalesCycle(salesCycleId);
        }

        /// <summary>
        /// The value comes straight from the data service; if it is read right after AddSalesCycle,
        /// another insert made in between could change the result.
        /// </summary>
        public int GetLastInsetedId()
        {
            return _salesCycleDataService.GetLastInsetedId();
        }
    }
}
