/*
 * Forwards purchase order image operations to PurchaseOrderImageDataService, built on the given
 * DBManager. Each method is one pass-through call, and GetLastId is the way to learn an id after
 * Add, which returns none.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class PurchaseOrderImageService
    {
        private readonly PurchaseOrderImageDataService _dataService;
        private DBManager _dbManager;

        public PurchaseOrderImageService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new PurchaseOrderImageDataService(dbManager);
        }

        public PurchaseOrderImage GetById(int id)
        {
            return _dataService.GetById(id);
        }

        /// <summary>
        /// All records as a DataTable; GetAllAsList reads the same records as typed objects in a
        /// separate call.
        /// </summary>
        public DataTable GetAll()
        {
            return _dataService.GetAll();
        }

        public List<PurchaseOrderImage> GetAllAsList()
        {
            return _dataService.GetAllAsList();
        }

        /// <summary>
        /// Corresponds to Create in the data service.
        /// </summary>
        public void Add(PurchaseOrderImage image)
        {
            _dataService.Create(image);
        }

        public void Update(PurchaseOrderImage image)
        {
            _dataService.Update(image);
        }

        public void Delete(int id)
        {
            _dataService.Delete(id);
        }

        public int GetLastId()
        {
            return _dataService.GetLastId();
        }
    }
}
