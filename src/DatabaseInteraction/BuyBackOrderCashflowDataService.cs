/*
 * Saves, loads and deletes buy-back order cashflow records through DBManager. GetValues writes
 * prices with invariant culture and dates as "yyyy-MM-dd HH:mm:ss", so the text does not depend on
 * the machine's locale. Map turns each row back into a typed object. Create, update and query all
 * share the column order in attributes.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the BuyBackOrderCashflow table, keyed by the text OrderId of the buy-back order.
    /// </summary>
    public class BuyBackOrderCashflowDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// The same order as the array that GetValues returns; the two must change together.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "OrderId", "State", "PriceWithFees", "LastModification", "ShippingDate" };

        public BuyBackOrderCashflowDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateBuyBackOrderCashflow(BuyBackOrderCashflow cashflow)
        {
            _dbManager.CreateEntrySafe("BuyBackOrderCashflow", attributes.ToArray(), GetValues(cashflow));
        }

        public void UpdateBuyBackOrderCashflow(BuyBackOrderCashflow cashflow)
        {
            // Matches on the record's Id and not on OrderId.
            _dbManager.UpdateSpecificEntrySafe("BuyBackOrderCashflow", attributes.ToArray(), GetValues(cashflow), cashflow.Id);
        }

        /// <summary>
        /// An id of 0 is refused by DBManager.deleteEntry and deletes nothing.
        /// </summary>
        public void DeleteBuyBackOrderCashflow(int id)
        {
            _dbManager.deleteEntry(id, "BuyBackOrderCashflow");
        }

        public BuyBackOrderCashflow GetBuyBackOrderCashflowByOrderId(string orderId)
        {
            // When several rows share the OrderId, the first returned wins; when none match, the
            // result is null.
            return Map(_dbManager.GetDataTableOneFilter("BuyBackOrderCashflow", "OrderId", orderId)).FirstOrDefault();
        }

        public List<BuyBackOrderCashflow> GetAllBuyBackOrderCashflows()
        {
            return Map(_dbManager.GetDataTable("SELECT * FROM `BuyBackOrderCashflow`"));
        }

        private string[] GetValues(BuyBackOrderCashflow cashflow)
        {
            return new[]
            {
                cashflow.OrderId,
                cashflow.State,
                cashflow.PriceWithFees.ToString(CultureInfo.InvariantCulture),
                cashflow.LastModification.ToString("yyyy-MM-dd HH:mm:ss"),
                cashflow.ShippingDate.ToString("yyyy-MM-dd HH:mm:ss")
            };
        }

        /// <summary>
        /// A NULL ShippingDate becomes DateTime.MinValue, and any other NULL numeric or date column
        /// makes the conversion throw.
        /// </summary>
        private List<BuyBackOrderCashflow> Map(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => new BuyBackOrderCashflow
            {
                Id = Convert.ToInt32(row["Id"]),
                OrderId = row["OrderId"].ToString(),
                State = row["State"].ToString(),
                PriceWithFees = Convert.ToDecimal(row["PriceWithFees"]),
                LastModification = Convert.ToDateTime(row["LastModification"]),
                ShippingDate = row["ShippingDate"] != DBNull.Value ? Convert.ToDateTime(row["ShippingDate"]) : DateTime.MinValue
            }).ToList();
        }
    }
}
