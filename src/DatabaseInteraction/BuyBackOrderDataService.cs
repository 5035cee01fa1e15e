/*
 * Saves, loads and deletes buy-back orders through DBManager. GetValues turns an order into text
 * values in the column order of attributes, and Map does the reverse for every row of a result
 * table. Lookups go by OrderId (text) or TransactionId (int) and return the first match or null.
 * GetAllBuyBackOrders, unlike the lookups, returns the raw DataTable.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the BuyBackOrderOwnSystem table. The grade is stored as its enum name (A..F).
    /// </summary>
    public class BuyBackOrderDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// The same order as the array that GetValues returns; the two must change together.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "TransactionId", "BuyBackGrade", "OriginalPrice", "CounterOfferPrice", "OrderId", "CounterOfferReasons" };

        public BuyBackOrderDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateBuyBackOrder(BuyBackOrderOwnSystem buyBackOrder)
        {
            _dbManager.CreateEntrySafe("BuyBackOrderOwnSystem", attributes.ToArray(), GetValues(buyBackOrder));
        }

        public void UpdateBuyBackOrder(BuyBackOrderOwnSystem buyBackOrder)
        {
            _dbManager.UpdateSpecificEntrySafe("BuyBackOrderOwnSystem", attributes.ToArray(), GetValues(buyBackOrder), buyBackOrder.Id);
        }

        public void DeleteBuyBackOrder(int id)
        {
            // Deletion goes by the row Id, and an id of 0 deletes nothing.
            _dbManager.deleteEntry(id, "BuyBackOrderOwnSystem");
        }

        public DataTable GetAllBuyBackOrders()
        {
            return _dbManager.GetDataTable("SELECT * FROM `BuyBackOrderOwnSystem`");
        }

        public BuyBackOrderOwnSystem GetBuyBackOrderByOrderId(string orderId)
        {
            return Map(_dbManager.GetDataTableOneFilter("BuyBackOrderOwnSystem", "OrderId", orderId)).FirstOrDefault();
        }

        public BuyBackOrderOwnSystem GetBuyBackOrderByTransactionId(int transactionId)
        {
            // The int is bound directly, so no string conversion takes place.
            return Map(_dbManager.GetDataTable("SELECT * FROM `BuyBackOrderOwnSystem` WHERE `TransactionId` = @transactionId", new MySqlParameter("@transactionId", transactionId))).FirstOrDefault();
        }

        private string[] GetValues(BuyBackOrderOwnSystem buyBackOrder)
        {
            return new[]
            {
                buyBackOrder.TransactionId.ToString(),
                buyBackOrder.BuyBackGrade.ToString(),
                buyBackOrder.OriginalPrice.ToString(CultureInfo.InvariantCulture),
                buyBackOrder.CounterOfferPrice.ToString(CultureInfo.InvariantCulture),
                buyBackOrder.OrderId,
                buyBackOrder.CounterOfferReasons
            };
        }

        private List<BuyBackOrderOwnSystem> Map(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => new BuyBackOrderOwnSystem
            {
                Id = Convert.ToInt32(row["Id"]),
                TransactionId = Convert.ToInt32(row["TransactionId"]),
                BuyBackGrade = (BuyBackGradeDefinition.Grade)Enum.Parse(typeof(BuyBackGradeDefinition.Grade), row["BuyBackGrade"].ToString()),
                OriginalPrice = Convert.ToDouble(row["OriginalPrice"]),
                CounterOfferPrice = Convert.ToDouble(row["CounterOfferPrice"]),
                OrderId = row["OrderId"].ToString(),
                CounterOfferReasons = row["CounterOfferReasons"].ToString()
            }).ToList();
        }
    }
}
