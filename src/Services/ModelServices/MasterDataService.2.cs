/*
 * Delegates master data reads and writes to a MasterDataDataService created over the caller's
 * DBManager, with no checks or transformation. All records can be read as a DataTable or as a List
 * of MasterData objects.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class MasterDataService
    {
        private readonly MasterDataDataService _dataService;
        private readonly DBManager _dBManager;

        public MasterDataService(DBManager dbManager)
        {
            this._dBManager = dbManager;
            this._dataService = new MasterDataDataService(dbManager);
        }

        public MasterData GetMasterDataById(int id)
        {
            return _dataService.GetMasterDataById(id);
        }

        public DataTable GetAllMasterData()
        {
            return _dataService.GetAllMasterData();
        }

        public List<MasterData> GetAllMasterDataAsList()
        {
            return _dataService.GetAllMasterDataAsList();
        }

        /// <summary>
        /// Forwards to CreateMasterData, and the object goes through unchanged.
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
