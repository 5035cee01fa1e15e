/*
 * Forwards adding transactions and looking them up by id, by reference, by type or as the last id
 * to a TransactionDataService built over the constructor's DBManager, and returns its results
 * unchanged.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to TransactionDataService; no checks of its own.
    /// </summary>
    public class TransactionService
    {
        private readonly TransactionDataService _dataService;
        private DBManager _dbManager;

        public TransactionService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new TransactionDataService(dbManager);
        }

        /// <summary>
        /// Maps onto CreateTransaction, and the transaction object is passed on as given.
        /// </summary>
        public void AddTransaction(Transaction transaction)
        {
            _dataService.CreateTransaction(transaction);
        }

        public int GetLastTransactionId()
        {
            return _dataService.GetLastTransactionId();
        }

        public Transaction GetTransactionById(int id)
        {
            return _dataService.GetTransactionById(id);
        }

        /// <summary>
        /// Returns the data service's result as is, so its handling of a reference that matches
        /// nothing also applies here.
        /// </summary>
        public Transaction GetTransactionByReference(string reference)
        {
            return _dataService.GetTransactionByReference(reference);
        }

        public List<Transaction> GetAllTransactions(string type)
        {
            return _dataService.GetAllTransactions(type);
        }
    }
}
