/*
 * Gives access to TimeTracking entries through TimeTrackingDataService, built from the given
 * DBManager. Entries can be listed, added and deleted, and there is no update method. The latest
 * refurbishment entry for a repair can also be fetched.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class TimeTrackingService
    {
        private readonly TimeTrackingDataService _timeTrackingDataService;
        private readonly DBManager _dbManager;

        public TimeTrackingService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _timeTrackingDataService = new TimeTrackingDataService(dbManager);
        }

        public List<TimeTracking> GetAllTimeTrackings()
        {
            return _timeTrackingDataService.GetAllTimeTrackings();
        }

        public void AddTimeTracking(TimeTracking timeTracking)
        {
            _timeTrackingDataService.CreateTimeTracking(timeTracking);
        }

        public void DeleteTimeTracking(int id)
        {
            _timeTrackingDataService.DeleteTimeTracking(id);
        }

        /// <summary>
        /// Returns one entry for the repair id; which entry counts as the latest, and what comes
        /// back when none exists, is decided by the data service.
        /// </summary>
        public TimeTracking GetLatestRefurbishmentByRepairId(int repairId)
        {
            return _timeTrackingDataService.GetLatestRefurbishmentByRepairId(repairId);
        }
    }
}
