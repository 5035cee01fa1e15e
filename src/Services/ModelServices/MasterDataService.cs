/*
 * Forwards master data reads and writes to MasterDataDataService, which is built on the DBManager
 * handed in. No validation, caching or mapping happens here; each method makes exactly one
 * data-service call.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class MasterDataService
    {
        private readonly MasterDataDataService _dataService;
        private readonly DBManager _dBManager;

        public MasterDataService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _dataService = new MasterDataDataService(dbManager);
        }

        public MasterData GetMasterDataById(int id)
        {
            return _dataService.GetMasterDataById(id);
        }

        /// <summary>
        /// The DataTable form and the list form below read the same records in separate calls.
        /// </summary>
        public DataTable GetAllMasterData()
        {
            return _dataService.GetAllMasterData();
        }

        public List<MasterData> GetAllMasterDataAsList()
        {
            return _dataService.GetAllMasterDataAsList();
        }

        /// <summary>
        /// Corresponds to CreateMasterData and returns nothing.
        /// </summary>
        public void AddMasterData(MasterData data)
        {
            _dataService.CreateMasterData(data);
        }

        public void UpdateMasterData(MasterData data)
        {
            _dataService.UpdateMasterData(data);
        }

        public void DeleteMasterData(int id)
        {
            _dataService.DeleteMasterData(id);
        }
    }
}
