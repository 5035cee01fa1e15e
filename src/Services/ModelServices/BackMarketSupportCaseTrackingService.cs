using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    /// <summary>
    /// Passes BackMarket support case tracking reads and writes straight through to
    /// BackMarketSupportCaseTrackingDataService, which the constructor builds on the DBManager it
    /// is given. Nothing is checked, cached or mapped here, so results and exceptions are exactly
    /// those of the data service.
    /// </summary>
    public class BackMarketSupportCaseTrackingService
    {
        private readonly BackMarketSupportCaseTrackingDataService _dataService;
        private DBManager _dbManager;

        public BackMarketSupportCaseTrackingService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new BackMarketSupportCaseTrackingDataService(dbManager);
        }

        public BackMarketSupportCaseTracking GetTrackingByOrderlineId(int id)
        {
            return _dataService.GetTrackingByOrderlineId(id);
        }

        /// <summary>
        /// The DataTable and list forms each make their own data-service call, so two calls read
        /// the records twice.
        /// </summary>
        public DataTable GetAllTrackings()
        {
            return _dataService.GetAllTrackings();
        }

        public List<BackMarketSupportCaseTracking> GetAllTrackingsList()
        {
            return _dataService.GetAllTrackingsList();
        }

        /// <summary>
        /// Corresponds to CreateTracking in the data service and returns nothing.
        /// </summary>
        public void AddTracking(BackMarketSupportCaseTracking tracking)
        {
            _dataService.CreateTracking(tracking);
        }

        public void UpdateTracking(BackMarketSupportCaseTracking tracking)
        {
            _dataService.UpdateTracking(tracking);
        }

        public void DeleteTracking(int id)
        {
            _dataService.DeleteTracking(id);
        }

        /// <summary>
        /// AddTracking gives back no id, so callers that need one read it through this method.
        /// </summary>
        public int GetLastTrackingId()
        {
            return _dataService.GetLastTrackingId();
        }
    }
}
