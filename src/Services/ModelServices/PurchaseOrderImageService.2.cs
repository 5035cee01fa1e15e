using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    /// <summary>
    /// Service für die Verwaltung von PurchaseOrderImage-Objekten, bietet eine Schnittstelle für CRUD-Operationen.
    /// </summary>
    public class PurchaseOrderImageService
    {
        private readonly PurchaseOrderImageDataService _dataService;
        private DBManager _dbManager;

        public PurchaseOrderImageService(DBManager dbManager)
        {
            // Kept alongside the data service; only the data service is used by the methods below.
            _dbManager = dbManager;
            _dataService = new PurchaseOrderImageDataService(dbManager);
        }

        /// <summary>
        /// Holt ein spezifisches PurchaseOrderImage-Objekt anhand seiner ID.
        /// </summary>
        /// <param name="id">Die ID des PurchaseOrderImage-Objekts.</param>
        /// <returns>Ein PurchaseOrderImage-Objekt oder null, wenn es nicht gefunden wird.</returns>
        public PurchaseOrderImage GetById(int id)
        {
            return _dataService.GetById(id);
        }

        /// <summary>
        /// Holt alle PurchaseOrderImage-Objekte als DataTable.
        /// </summary>
        /// <returns>Eine DataTable mit allen PurchaseOrderImage-Objekten.</returns>
        public DataTable GetAll()
        {
            return _dataService.GetAll();
        }

        /// <summary>
        /// Holt eine Liste aller PurchaseOrderImage-Objekte.
        /// </summary>
        /// <returns>Eine Liste von PurchaseOrderImage-Objekten.</returns>
        public List<PurchaseOrderImage> GetAllAsList()
        {
            return _dataService.GetAllAsList();
        }

        /// <summary>
        /// Fügt ein neues PurchaseOrderImage-Objekt hinzu.
        /// </summary>
        /// <param name="image">Das hinzuzufügende PurchaseOrderImage-Objekt.</param>
        public void Add(PurchaseOrderImage image)
        {
            // The image is written as given; linking it to a purchase order relies on the fields
            // the caller set.
            _dataService.Create(image);
        }

        /// <summary>
        /// Aktualisiert ein bestehendes PurchaseOrderImage-Objekt.
        /// </summary>
        /// <param name="image">Das zu aktualisierende PurchaseOrderImage-Objekt.</param>
        public void Update(PurchaseOrderImage image)
        {
            // Update matches by the id held in the image object.
            _dataService.Update(image);
        }

        /// <summary>
        /// Löscht ein PurchaseOrderImage-Objekt anhand seiner ID.
        /// </summary>
        /// <param name="id">Die ID des zu löschenden PurchaseOrderImage-Objekts.</param>
        public void Delete(int id)
        {
            _dataService.Delete(id);
        }

        /// <summary>
        /// Holt die letzte eingefügte ID.
        /// </summary>
        /// <returns>Die letzte eingefügte ID als Integer.</returns>
        public int GetLastId()
        {
            // Read right after Add to learn the new row's id; another insert in between would
            // change the value returned.
            return _dataService.GetLastId();
        }
    }
}
