using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    /// <summary>
    /// Service für die Verwaltung von PurchaseOrder-Objekten, bietet eine Schnittstelle für CRUD-Operationen.
    /// </summary>
    public class PurchaseOrderService
    {
        private readonly PurchaseOrderDataService _purchaseOrderDataService;
        private DBManager _dbManager;

        public PurchaseOrderService(DBManager dbManager)
        {
            // Kept because GetLastId below queries DBManager directly instead of the data service.
            _dbManager = dbManager;
            _purchaseOrderDataService = new PurchaseOrderDataService(dbManager);
        }

        /// <summary>
        /// Holt ein spezifisches PurchaseOrder-Objekt anhand seiner ID.
        /// </summary>
        /// <param name="id">Die ID des PurchaseOrder-Objekts.</param>
        /// <returns>Ein PurchaseOrder-Objekt oder null, wenn es nicht gefunden wird.</returns>
        public PurchaseOrder GetPurchaseOrderById(int id)
        {
            return _purchaseOrderDataService.GetPurchaseOrderById(id);
        }

        /// <summary>
        /// Holt alle PurchaseOrder-Objekte als DataTable.
        /// </summary>
        /// <returns>Eine DataTable mit allen PurchaseOrder-Objekten.</returns>
        public DataTable GetAllPurchaseOrders()
        {
            return _purchaseOrderDataService.GetAllPurchaseOrders();
        }

        /// <summary>
        /// Holt eine Liste aller PurchaseOrder-Objekte.
        /// </summary>
        /// <returns>Eine Liste von PurchaseOrder-Objekten.</returns>
        public List<PurchaseOrder> GetAllPurchaseOrdersAsList()
        {
            return _purchaseOrderDataService.GetAllPurchaseOrdersAsList();
        }

        /// <summary>
        /// Fügt ein neues PurchaseOrder-Objekt hinzu.
        /// </summary>
        /// <param name="purchaseOrder">Das hinzuzufügende PurchaseOrder-Objekt.</param>
        public void AddPurchaseOrder(PurchaseOrder purchaseOrder)
        {
            // Creates the order as given; to get its new id call GetLastId afterwards.
            _purchaseOrderDataService.CreatePurchaseOrder(purchaseOrder);
        }

        /// <summary>
        /// Aktualisiert ein bestehendes PurchaseOrder-Objekt.
        /// </summary>
        /// <param name="purchaseOrder">Das zu aktualisierende PurchaseOrder-Objekt.</param>
        public void UpdatePurchaseOrder(PurchaseOrder purchaseOrder)
        {
            // Update uses the id stored in the purchase order object.
            _purchaseOrderDataService.UpdatePurchaseOrder(purchaseOrder);
        }

        /// <summary>
        /// Löscht ein PurchaseOrder-Objekt anhand seiner ID.
        /// </summary>
        /// <param name="id">Die ID des zu löschenden PurchaseOrder-Objekts.</param>
        public void DeletePurchaseOrder(int id)
        {
            _purchaseOrderDataService.DeletePurchaseOrder(id);
        }
        /// <summary>
        /// Unlike the other methods this bypasses the data service and asks DBManager for the last
        /// id of the "PurchaseOrder" table.
        /// </summary>
        public int GetLastId()
        {
            return _dbManager.GetLastInsertedId("PurchaseOrder");
        }

    }

}
