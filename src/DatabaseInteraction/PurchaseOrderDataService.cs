/*
 * Maps purchase orders to and from the PurchaseOrder table through DBManager. Create and update
 * build ten text values in the column order of attributes, writing prices and dates in fixed
 * formats. Every read goes through MapRowToOrder, so all lookups convert rows the same way.
 * GetPurchaseOrderById returns null when no row matches.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class PurchaseOrderDataService
    {
        private DBManager dbManager;

        /// <summary>
        /// Must stay in the same order as the ten values built in CreatePurchaseOrder and
        /// UpdatePurchaseOrder. Id is not written.
        /// </summary>
        private List<string> attributes = new List<string>
            {
                "CustomerName", "TrackingNumber", "PaymentMethod", "Price",
                "PriceWithoutCommission", "LinkChat", "LinkListing", "Comment", "Status", "DateCreated"
            };

        public PurchaseOrderDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreatePurchaseOrder(PurchaseOrder order)
        {
            // An unset date (DateTime.MinValue) is replaced with the current local time, and the
            // caller's order object keeps that change.
            if (order.DateCreated == default) order.DateCreated = DateTime.Now;

            // ToString uses the current culture, so under a German culture 12.5 becomes "12,5",
            // and replacing the comma gives "12.5". The date is written as year-month-day and
            // hours:minutes:seconds on a 24-hour clock.
            var values = new List<string>
            {
                order.CustomerName,
                order.TrackingNumber,
                order.PaymentMethod,
                order.Price.ToString().Replace(",", "."),
                order.PriceWithoutCommission.ToString().Replace(",", "."),
                order.LinkChat,
                order.LinkListing,
                order.Comment,
                order.Status,
                order.DateCreated.ToString("yyyy-MM-dd HH:mm:ss")
            };

            dbManager.CreateEntry("PurchaseOrder", attributes.ToArray(), values.ToArray());
        }

        /// <summary>
        /// Unlike create, no default date is filled in, so DateCreated is written as it stands;
        /// order.Id selects the row.
        /// </summary>
        public void UpdatePurchaseOrder(PurchaseOrder order)
        {
            var values = new List<string>
            {
                order.CustomerName,
                order.TrackingNumber,
                order.PaymentMethod,
                order.Price.ToString().Replace(",", "."),
                order.PriceWithoutCommission.ToString().Replace(",", "."),
                order.LinkChat,
                order.LinkListing,
                order.Comment,
                order.Status,
                order.DateCreated.ToString("yyyy-MM-dd HH:mm:ss")
            };

            dbManager.UpdateSpecificEntry("PurchaseOrder", attributes.ToArray(), values.ToArray(), order.Id);
        }

        public void DeletePurchaseOrder(int id)
        {
            dbManager.deleteEntry(id, "PurchaseOrder");
        }

        public DataTable GetAllPurchaseOrders()
        {
            string query = "SELECT * FROM `PurchaseOrder`";
            return dbManager.GetDataTable(query);
        }

        /// <summary>
        /// Returns an empty list when the table has no rows.
        /// </summary>
        public List<PurchaseOrder> GetAllPurchaseOrdersAsList()
        {
            var orders = new List<PurchaseOrder>();
            var dataTable = GetAllPurchaseOrders();

            foreach (DataRow row in dataTable.Rows)
            {
                orders.Add(MapRowToOrder(row));
            }

            return orders;
        }

        public PurchaseOrder GetPurchaseOrderById(int id)
        {
            // id is an int, so only digits reach the query.
            string query = $"SELECT * FROM `PurchaseOrder` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            
            if (dt.Rows.Count > 0)
            {
                return MapRowToOrder(dt.Rows[0]);
            }
            return null;
        }

        public int GetLastPurchaseOrderId()
        {
            return dbManager.GetLastInsertedId("PurchaseOrder");
        }

        private PurchaseOrder MapRowToOrder(DataRow row)
        {
            return new PurchaseOrder
            {
                Id = Convert.ToInt32(row["Id"]),
                CustomerName = row["CustomerName"].ToString(),
                TrackingNumber = row["TrackingNumber"].ToString(),
                PaymentMethod = row["PaymentMethod"].ToString(),
                Price = Convert.ToDouble(row["Price"]),
                PriceWithoutCommission = Convert.ToDouble(row["PriceWithoutCommission"]),
                LinkChat = row["LinkChat"].ToString(),
                LinkListing = row["LinkListing"].ToString(),
                Comment = row["Comment"].ToString(),
                Status = row["Status"].ToString(),
                DateCreated = Convert.ToDateTime(row["DateCreated"])
            };
        }
    }
}
