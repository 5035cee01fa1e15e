/*
 * Persists QontoTransaction objects from the Qonto API handler namespace by forwarding each call
 * to a QontoTransactionDataService made from the given DBManager.
 */
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.DatabaseInteraction;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class QontoTransactionService
    {
		private readonly QontoTransactionDataService _qontoTransactionDataService;
		private readonly DBManager _dbManager;

		public QontoTransactionService(DBManager dbManager)
		{
			_dbManager = dbManager;
			_qontoTransactionDataService = new QontoTransactionDataService(dbManager);
		}

		/// <summary>
		/// Lookup takes the numeric id, but DeleteQontoTransaction takes a string transaction id,
		/// so callers need both keys at hand.
		/// </summary>
		public QontoTransaction GetQontoTransactionById(int id)
		{
			return _qontoTransactionDataService.GetQontoTransactionById(id);
		}

		public List<QontoTransaction> GetAllQontoTransactions()
		{
			return _qontoTransactionDataService.GetAllQontoTransactions();
		}

		/// <summary>
		/// Add maps to the data service's CreateQontoTransaction; update and delete pass through
		/// unchanged.
		/// </summary>
		public void AddQontoTransaction(QontoTransaction transaction)
		{
			_qontoTransactionDataService.CreateQontoTransaction(transaction);
		}

		public void UpdateQontoTransaction(QontoTransaction transaction)
		{
			_qontoTransactionDataService.UpdateQontoTransaction(transaction);
		}

		public void DeleteQontoTransaction(string transactionId)
		{
			_qontoTransactionDataService.DeleteQontoTransaction(transactionId);
		}
	}
}
