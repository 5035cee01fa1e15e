/*
 * Forwards purchase order operations to PurchaseOrderDataService, which is built on the caller's
 * DBManager, and keeps that DBManager for GetLastId. All methods except GetLastId are single
 * pass-through calls with no checks or caching.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class PurchaseOrderService
    {
        private readonly PurchaseOrderDataService _purchaseOrderDataService;
        private DBManager _dbManager;

        public PurchaseOrderService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _purchaseOrderDataService = new PurchaseOrderDataService(dbManager);
        }

        public PurchaseOrder GetPurchaseOrderById(int id)
        {
            return _purchaseOrderDataService.GetPurchaseOrderById(id);
        }

        public DataTable GetAllPurchaseOrders()
        {
            return _purchaseOrderDataService.GetAllPurchaseOrders();
        }

        public List<PurchaseOrder> GetAllPurchaseOrdersAsList()
        {
            return _purchaseOrderDataService.GetAllPurchaseOrdersAsList();
        }

        /// <summary>
        /// Corresponds to CreatePurchaseOrder and returns nothing.
        /// </summary>
        public void AddPurchaseOrder(PurchaseOrder purchaseOrder)
        {
            _purchaseOrderDataService.CreatePurchaseOrder(purchaseOrder);
        }

        public void UpdatePurchaseOrder(PurchaseOrder purchaseOrder)
        {
            _purchaseOrderDataService.UpdatePurchaseOrder(purchaseOrder);
        }

        public void DeletePurchaseOrder(int id)
        {
            _purchaseOrderDataService.DeletePurchaseOrder(id);
        }

        /// <summary>
        /// Unlike the other methods, this goes to the DBManager directly and asks for the last
        /// inserted id of the PurchaseOrder table by name, not through the data service.
        /// </summary>
        public int GetLastId()
        {
            return _dbManager.GetLastInsertedId("PurchaseOrder");
        }
    }
}
