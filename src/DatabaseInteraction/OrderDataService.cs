/*
 * Reads and writes rows of the `Order` table through DBManager and maps them to Order objects.
 * GetValues serialises an order into attributes order for both CreateOrder and UpdateOrder,
 * writing prices in invariant culture and dates in a fixed text pattern. Every read path ends in
 * ToOrder, so NULL handling is the same for lookups by Id, by marketplace number, the full list
 * and today's shipments. Only GetAllOrders joins Customer, and only then is CustomerName filled.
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
    /// Data access for the `Order` table; OrderId is the marketplace order number, Id the own key.
    /// </summary>
    public class OrderDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value lists in CreateOrder and UpdateOrder.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "OrderId", "SalesChannel", "DateShipped", "CustomerId", "Price", "ShippingCost", "TrackingNumber", "State" };

        public OrderDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        private string[] GetValues(Order order)
        {
            // Invariant culture keeps the decimal point a dot: a Price of 12.5 becomes "12.5" even
            // where the local culture writes "12,5".
            return new string[] {
                order.OrderId,
                order.SalesChannel,
                order.DateShipped.ToString("yyyy-MM-dd HH:mm:ss"),
                order.CustomerId.ToString(),
                order.Price.ToString(CultureInfo.InvariantCulture),
                order.ShippingCost.ToString(CultureInfo.InvariantCulture),
                order.TrackingNumber,
                order.State
            };
        }

        public void CreateOrder(Order order)
        {
            _dbManager.CreateEntrySafe("Order", attributes.ToArray(), GetValues(order));
        }

        public void UpdateOrder(Order order)
        {
            // order.Id picks the row, and all eight columns are rewritten. Any field left at its
            // default on the passed Order overwrites the stored value.
            _dbManager.UpdateSpecificEntrySafe("Order", attributes.ToArray(), GetValues(order), order.Id);
        }

        public int GetLastOrderId()
        {
            return _dbManager.GetLastInsertedId("Order");
        }

        public Order GetOrderById(int id)
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `Order` WHERE `Id` = @id", new MySqlParameter("@id", id));
            return data.Rows.Count > 0 ? ToOrder(data.Rows[0]) : null;
        }

        /// <summary>
        /// Null when no order has this marketplace order number; with several rows the first one is taken.
        /// </summary>
        public Order GetOrderByOrderId(string orderId)
        {
            // The marketplace number is matched through GetDataTableOneFilter, not the
            // parameterised SELECT used for the Id lookup.
            DataTable data = _dbManager.GetDataTableOneFilter("Order", "OrderId", orderId);
            return data.Rows.Count > 0 ? ToOrder(data.Rows[0]) : null;
        }

        /// <summary>
        /// All orders, each with the name of its customer.
        /// </summary>
        public List<Order> GetAllOrders()
        {
            // The LEFT JOIN keeps orders whose customer row is missing. Their CustomerName is then
            // an empty string, since DBNull's ToString gives "".
            return ToOrders(_dbManager.GetDataTable("SELECT o.*, c.`Name` AS CustomerName FROM `Order` o LEFT JOIN `Customer` c ON o.`CustomerId` = c.`Id`"));
        }

        /// <summary>
        /// Orders whose DateShipped lies on today's date.
        /// </summary>
        public List<Order> GetShippedOrdersToday()
        {
            // DATE() strips the time from DateShipped, so any shipping time on the current day
            // matches DateTime.Today, whose time part is midnight.
            return ToOrders(_dbManager.GetDataTable("SELECT * FROM `Order` WHERE DATE(`DateShipped`) = @today", new MySqlParameter("@today", DateTime.Today)));
        }

        private List<Order> ToOrders(DataTable data)
        {
            List<Order> orders = new List<Order>();
            foreach (DataRow row in data.Rows)
            {
                orders.Add(ToOrder(row));
            }
            return orders;
        }

        private Order ToOrder(DataRow row)
        {
            // A NULL DateShipped becomes DateTime.MinValue and NULL numbers become 0. CustomerName
            // is set only when the result has that column, which only the join in GetAllOrders
            // provides; other reads leave it null.
            return new Order
            {
                Id = Convert.ToInt32(row["Id"]),
                OrderId = row["OrderId"].ToString(),
                SalesChannel = row["SalesChannel"].ToString(),
                DateShipped = row["DateShipped"] != DBNull.Value ? Convert.ToDateTime(row["DateShipped"]) : DateTime.MinValue,
                CustomerId = row["CustomerId"] != DBNull.Value ? Convert.ToInt32(row["CustomerId"]) : 0,
                Price = row["Price"] != DBNull.Value ? Convert.ToDouble(row["Price"]) : 0,
                ShippingCost = row["ShippingCost"] != DBNull.Value ? Convert.ToDouble(row["ShippingCost"]) : 0,
                TrackingNumber = row["TrackingNumber"].ToString(),
                State = row["State"].ToString(),
                CustomerName = row.Table.Columns.Contains("CustomerName") ? row["CustomerName"].ToString() : null
            };
        }
    }
}
