/*
 * Handles return documents through ReturnDocumentDataService, created from the supplied DBManager.
 * Single documents come back as ReturnDocument objects. The list results come back as DataTable
 * objects: either every document, or only those belonging to one return.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Data;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ReturnDocumentService
    {
        private readonly ReturnDocumentDataService _returnDocumentDataService;
        private DBManager _dBManager;

        public ReturnDocumentService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _returnDocumentDataService = new ReturnDocumentDataService(dbManager);
        }

        public ReturnDocument GetReturnDocumentById(int documentId)
        {
            return _returnDocumentDataService.GetReturnDocumentById(documentId);
        }

        public DataTable GetAllReturnDocuments()
        {
            return _returnDocumentDataService.GetAllReturnDocuments();
        }
        /// <summary>
        /// Filters the documents by return id, which is a different key from the document id used
        /// by GetReturnDocumentById and DeleteReturnDocument.
        /// </summary>
        public DataTable GetAllReturnDocumentsByReturnId(int returnId)
        {
            return _returnDocumentDataService.GetAllReturnDocumentsByReturnId(returnId);
        }

        public void AddReturnDocument(ReturnDocument returnDocument)
        {
            _returnDocumentDataService.CreateReturnDocument(returnDocument);
        }

        public void UpdateReturnDocument(ReturnDocument returnDocument)
        {
            _returnDocumentDataService.UpdateReturnDocument(returnDocument);
        }

        /// <summary>
        /// Deletes a single document by its document id, not every document of a return.
        /// </summary>
        public void DeleteReturnDocument(int documentId)
        {
            _returnDocumentDataService.DeleteReturnDocument(documentId);
        }
    }
}
