/*
 * Writes purchase bookings into the `Transaction` table and reads them back by Id, by Reference or
 * by Type. CreateTransaction builds its values in the order of attributes. Every read goes through
 * ToTransaction, which maps one DataRow and turns NULL columns into defaults. Since
 * CreateTransaction returns nothing, GetLastTransactionId is the way to learn the Id of a row just
 * created.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the `Transaction` table (purchase bookings). IsPricePostProcessed is set by
    /// BankTransactionMatchingService only and is not part of the object.
    /// </summary>
    public class TransactionDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateTransaction.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "Date", "BankTransactionDate", "Reference", "TransactionText", "Amount", "Type", "Taxation", "SourcingChannel", "CustomerId" };

        public TransactionDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateTransaction(Transaction transaction)
        {
            // Both dates are written as year-month-day with 24-hour time, and Amount uses the
            // invariant culture, so -45.5 is written with a point. A CustomerId of 0 is written as
            // the text 0, not as NULL.
            List<string> values = new List<string>() {
                transaction.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                transaction.BankTransactionDate.ToString("yyyy-MM-dd HH:mm:ss"),
                transaction.Reference,
                transaction.TransactionText,
                transaction.Amount.ToString(CultureInfo.InvariantCulture),
                transaction.Type,
                transaction.Taxation,
                transaction.SourcingChannel,
                transaction.CustomerId.ToString()
            };
            _dbManager.CreateEntrySafe("Transaction", attributes.ToArray(), values.ToArray());
        }

        public int GetLastTransactionId()
        {
            // Called after CreateTransaction to learn the new row's Id, the same lookup the
            // DeviceImport job makes to link a device to its new booking.
            return _dbManager.GetLastInsertedId("Transaction");
        }

        public Transaction GetTransactionById(int id)
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `Transaction` WHERE `Id` = @id", new MySqlParameter("@id", id));
            // Returns null when no row has this Id.
            return data.Rows.Count > 0 ? ToTransaction(data.Rows[0]) : null;
        }

        /// <summary>
        /// Null when no transaction has this reference; with several rows the first one is taken.
        /// </summary>
        public Transaction GetTransactionByReference(string reference)
        {
            DataTable data = _dbManager.GetDataTableOneFilter("Transaction", "Reference", reference);
            return data.Rows.Count > 0 ? ToTransaction(data.Rows[0]) : null;
        }

        /// <summary>
        /// All transactions of the given Type ("Einkauf", ...); an empty type returns all.
        /// </summary>
        public List<Transaction> GetAllTransactions(string type)
        {
            // A null or empty type reads the whole table. Otherwise the rows are selected by the
            // one-filter helper on the Type column.
            DataTable data = string.IsNullOrEmpty(type)
                ? _dbManager.GetDataTable("SELECT * FROM `Transaction`")
                : _dbManager.GetDataTableOneFilter("Transaction", "Type", type);
            List<Transaction> transactions = new List<Transaction>();
            foreach (DataRow row in data.Rows)
            {
                transactions.Add(ToTransaction(row));
            }
            return transactions;
        }

        private Transaction ToTransaction(DataRow row)
        {
            // NULL dates become DateTime.MinValue, and a NULL Amount or CustomerId becomes 0, so a
            // booking without a customer looks the same as CustomerId 0. NULL text columns become
            // empty strings, and Id must not be NULL.
            return new Transaction
            {
                Id = Convert.ToInt32(row["Id"]),
                Date = row["Date"] != DBNull.Value ? Convert.ToDateTime(row["Date"]) : DateTime.MinValue,
                BankTransactionDate = row["BankTransactionDate"] != DBNull.Value ? Convert.ToDateTime(row["BankTransactionDate"]) : DateTime.MinValue,
                Reference = row["Reference"].ToString(),
                TransactionText = row["TransactionText"].ToString(),
                Amount = row["Amount"] != DBNull.Value ? Convert.ToDouble(row["Amount"]) : 0,
                Type = row["Type"].ToString(),
                Taxation = row["Taxation"].ToString(),
                SourcingChannel = row["SourcingChannel"].ToString(),
                CustomerId = row["CustomerId"] != DBNull.Value ? Convert.ToInt32(row["CustomerId"]) : 0
            };
        }
    }
}
