/*
 * Forwards creating and updating shipping documents, and the query for delivery notes still to be
 * shipped, to a ShippingDocumentDataService built over the constructor's DBManager; nothing is
 * checked or changed on the way.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to ShippingDocumentDataService; no checks of its own.
    /// </summary>
    public class ShippingDocumentService
    {
        private readonly ShippingDocumentDataService _dataService;
        private DBManager _dbManager;

        public ShippingDocumentService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new ShippingDocumentDataService(dbManager);
        }

        /// <summary>
        /// Add maps onto the data service's CreateShippingDocument, and the document is passed
        /// through as given.
        /// </summary>
        public void AddShippingDocument(ShippingDocument document)
        {
            _dataService.CreateShippingDocument(document);
        }

        public void UpdateShippingDocument(ShippingDocument document)
        {
            _dataService.UpdateShippingDocument(document);
        }

        public List<ShippingDocument> GetNeedToBeShippedDeliveryNotes()
        {
            return _dataService.GetNeedToBeShippedDeliveryNotes();
        }
    }
}
