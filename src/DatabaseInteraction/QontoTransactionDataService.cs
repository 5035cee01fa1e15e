/*
 * Persists QontoTransaction objects from the Qonto API handler in the QontoTransaction table via
 * DBManager. GetValues flattens the fourteen stored fields to strings in attributes order for both
 * insert and update. Map rebuilds transactions from any result table, putting the row Id into
 * OwnId. Update addresses the row by OwnId, while delete starts from the TransactionId and first
 * looks up the matching row Id. Reads return a single transaction or null, or the full list.
 */
using EigenbelegToolAlpha.APIHandler.Qonto;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the QontoTransaction table. Only the scalar fields of a transaction are
    /// stored; the table's Id is the transaction's OwnId.
    /// </summary>
    public class QontoTransactionDataService
    {
        private readonly DBManager _dbManager;
        private readonly List<string> attributes = new List<string>()
        {
            "TransactionId", "Amount", "AmountCents", "Currency", "Side", "OperationType", "Label",
            "SettledAt", "EmittedAt", "UpdatedAt", "Status", "Note", "Reference", "Category"
        };

        public QontoTransactionDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateQontoTransaction(QontoTransaction transaction)
        {
            _dbManager.CreateEntrySafe("QontoTransaction", attributes.ToArray(), GetValues(transaction));
        }

        public void UpdateQontoTransaction(QontoTransaction transaction)
        {
            // OwnId, the table Id that Map fills in, picks the row; TransactionId is only a stored
            // column here.
            _dbManager.UpdateSpecificEntrySafe("QontoTransaction", attributes.ToArray(), GetValues(transaction), transaction.OwnId);
        }

        public void DeleteQontoTransaction(string transactionId)
        {
            // Works in two steps: ExecuteQueryWithResult finds the Id whose TransactionId column
            // equals transactionId, then deleteEntry removes the row with that Id.
            _dbManager.deleteEntry(_dbManager.ExecuteQueryWithResult("QontoTransaction", "Id", "TransactionId", transactionId), "QontoTransaction");
        }

        public QontoTransaction GetQontoTransactionById(int id)
        {
            return Map(_dbManager.GetDataTable("SELECT * FROM `QontoTransaction` WHERE `Id` = @id", new MySqlParameter("@id", id))).FirstOrDefault();
        }

        public List<QontoTransaction> GetAllQontoTransactions()
        {
            return Map(_dbManager.GetDataTable("SELECT * FROM `QontoTransaction`"));
        }

        private string[] GetValues(QontoTransaction transaction)
        {
            // Amount uses the round-trip format "R" with invariant culture, so 12.5f becomes
            // "12.5". The three timestamps use a fixed pattern that ends at seconds, so fractions
            // of a second are not stored.
            return new[]
            {
                transaction.TransactionId,
                transaction.Amount.ToString("R", CultureInfo.InvariantCulture),
                transaction.AmountCents.ToString(),
                transaction.Currency,
                transaction.Side,
                transaction.OperationType,
                transaction.Label,
                transaction.SettledAt.ToString("yyyy-MM-dd HH:mm:ss"),
                transaction.EmittedAt.ToString("yyyy-MM-dd HH:mm:ss"),
                transaction.UpdatedAt.ToString("yyyy-MM-dd HH:mm:ss"),
                transaction.Status,
                transaction.Note,
                transaction.Reference,
                transaction.Category
            };
        }

        /// <summary>
        /// A NULL text column comes back as an empty string.
        /// </summary>
        private List<QontoTransaction> Map(DataTable table)
        {
            // Amount is read with Convert.ToSingle, matching the float that GetValues writes. The
            // row's Id goes to OwnId, while TransactionId keeps the stored text.
            return table.Rows.Cast<DataRow>().Select(row => new QontoTransaction
            {
                OwnId = Convert.ToInt32(row["Id"]),
                TransactionId = row["TransactionId"].ToString(),
                Amount = Convert.ToSingle(row["Amount"]),
                AmountCents = Convert.ToInt32(row["AmountCents"]),
                Currency = row["Currency"].ToString(),
                Side = row["Side"].ToString(),
                OperationType = row["OperationType"].ToString(),
                Label = row["Label"].ToString(),
                SettledAt = Convert.ToDateTime(row["SettledAt"]),
                EmittedAt = Convert.ToDateTime(row["EmittedAt"]),
                UpdatedAt = Convert.ToDateTime(row["UpdatedAt"]),
                Status = row["Status"].ToString(),
                Note = row["Note"].ToString(),
                Reference = row["Reference"].ToString(),
                Category = row["Category"].ToString()
            }).ToList();
        }
    }
}
