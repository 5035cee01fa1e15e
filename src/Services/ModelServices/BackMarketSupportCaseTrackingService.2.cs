/*
 * Exposes create, read, update and delete calls for BackMarket support case tracking records. Each
 * call goes unchanged to a BackMarketSupportCaseTrackingDataService built over the caller's
 * DBManager. No method adds checks, caching or mapping, so the data service decides what happens
 * on missing ids or failed queries.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DBInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class BackMarketSupportCaseTrackingService
    {
        private readonly BackMarketSupportCaseTrackingDataService _dataService;
        private DBManager _dbManager;

        public BackMarketSupportCaseTrackingService(DBManager dbManager)
        {
            this._dbManager = dbManager;
            this._dataService = new BackMarketSupportCaseTrackingDataService(dbManager);
        }

        /// <summary>
        /// The key here is an orderline id, passed straight through to the data service's lookup of
        /// the same name.
        /// </summary>
        public BackMarketSupportCaseTracking GetTrackingByOrderlineId(int id)
        {
            return _dataService.GetTrackingByOrderlineId(id);
        }

        /// <summary>
        /// All records come in two read shapes: a DataTable here, and typed objects from
        /// GetAllTrackingsList.
        /// </summary>
        public DataTable GetAllTrackings()
        {
            return _dataService.GetAllTrackings();
        }

        public List<BackMarketSupportCaseTracking> GetAllTrackingsList()
        {
            return _dataService.GetAllTrackingsList();
        }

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

        public int GetLastTrackingId()
        {
            return _dataService.GetLastTrackingId();
        }
    }
}
