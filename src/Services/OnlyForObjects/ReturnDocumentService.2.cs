/*
 * Handles ReturnDocument records through a ReturnDocumentDataService created from the given
 * DBManager. Single documents come back as objects, while listings come back as DataTables.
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

		/// <summary>
		/// Returns a DataTable of all documents rather than ReturnDocument objects.
		/// </summary>
		public DataTable GetAllReturnDocuments()
		{
			return _returnDocumentDataService.GetAllReturnDocuments();
		}

		/// <summary>
		/// Narrows the table to one return id. This is a different key from the document id taken
		/// by GetReturnDocumentById and DeleteReturnDocument.
		/// </summary>
		public DataTable GetAllReturnDocumentsByReturnId(int returnId)
		{
			return _returnDocumentDataService.GetAllReturnDocumentsByReturnId(returnId);
		}

		/// <summary>
		/// Add maps to the data service's CreateReturnDocument method.
		/// </summary>
		public void AddReturnDocument(ReturnDocument returnDocument)
		{
			_returnDocumentDataService.CreateReturnDocument(returnDocument);
		}

		public void UpdateReturnDocument(ReturnDocument returnDocument)
		{
			_returnDocumentDataService.UpdateReturnDocument(returnDocument);
		}

		public void DeleteReturnDocument(int documentId)
		{
			_returnDocumentDataService.DeleteReturnDocument(documentId);
		}

		
	}
}
