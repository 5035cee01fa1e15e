/*
 * Forwards repair writes and lookups to a RepairDataService that shares the caller's DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to RepairDataService; no checks of its own.
    /// </summary>
    public class RepairService
    {
        private readonly RepairDataService _dataService;
        private DBManager _dbManager;

        public RepairService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new RepairDataService(dbManager);
        }

        public void AddRepair(Repair repair)
        {
            // The public name AddRepair maps to the data layer's CreateRepair.
            _dataService.CreateRepair(repair);
        }

        /// <summary>
        /// Returns the data layer's last repair id; nothing here links it to the repair just added.
        /// </summary>
        public int GetLastRepairId()
        {
            return _dataService.GetLastRepairId();
        }

        public Repair GetRepairById(int repairId)
        {
            return _dataService.GetRepairById(repairId);
        }
    }
}
