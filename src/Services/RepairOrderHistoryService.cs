/*
 * Hands new repair order history entries to a RepairOrderHistoryDataService built on the caller's
 * DBManager; there is no read method here.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to RepairOrderHistoryDataService; no checks of its own.
    /// </summary>
    public class RepairOrderHistoryService
    {
        private readonly RepairOrderHistoryDataService _dataService;
        private DBManager _dbManager;

        public RepairOrderHistoryService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // Shares the DBManager passed in with the data service.
            _dataService = new RepairOrderHistoryDataService(dbManager);
        }

        public void CreateRepairOrderHistory(RepairOrderHistory repairOrderHistory)
        {
            _dataService.CreateRepairOrderHistory(repairOrderHistory);
        }
    }
}
