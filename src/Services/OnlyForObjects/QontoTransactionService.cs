/*
 * Reads and writes stored QontoTransaction records through QontoTransactionDataService, which is
 * created from the supplied DBManager. Every method passes its arguments through unchanged. Reads
 * and deletes use different kinds of key, so callers need to know which identifier each method
 * expects.
 */
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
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
        /// The lookup takes an integer id.
        /// </summary>
        public QontoTransaction GetQontoTransactionById(int id)
        {
            return _qontoTransactionDataService.GetQontoTransactionById(id);
        }

        public List<QontoTransaction> GetAllQontoTransactions()
        {
            return _qontoTransactionDataService.GetAllQontoTransactions();
        }

        public void AddQontoTransaction(QontoTransaction transaction)
        {
            _qontoTransactionDataService.CreateQontoTransaction(transaction);
        }

        public void UpdateQontoTransaction(QontoTransaction transaction)
        {
            _qontoTransactionDataService.UpdateQontoTransaction(transaction);
        }

        /// <summary>
        /// Deletion takes a string transaction id rather than the integer id used by
        /// GetQontoTransactionById, so a caller that has only the integer id must read the record
        /// first.
        /// </summary>
        public void DeleteQontoTransaction(string transactionId)
        {
            _qontoTransactionDataService.DeleteQontoTransaction(transactionId);
        }
    }
}
