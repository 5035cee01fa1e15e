/*
 * Tracks which orders have had their inventory synced, keyed by an OrderId string with the time of
 * the sync. CreateSyncedOrder adds a record and UpdateSyncedOrder moves its DateSynced.
 * GetOrderById backs IsOrderProcessed, which reports whether a record exists for the Id. All
 * database work goes through the DBManager supplied to the constructor.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Data;
using System;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class OrderSyncedInventoryDataService
    {
        private DBManager _dbManager;
        /// <summary>
        /// Positional partner of the values list in CreateSyncedOrder: OrderId first, DateSynced
        /// second.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "OrderId",
            "DateSynced"
        };

        public OrderSyncedInventoryDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateSyncedOrder(OrderSyncedInventory order)
        {
            // DateSynced goes in as text with whole seconds only. UpdateSyncedOrder instead passes
            // the DateTime itself as a MySqlParameter.
            List<string> values = new List<string>
            {
                order.OrderId,
                order.DateSynced.ToString("yyyy-MM-dd HH:mm:ss")
            };
            _dbManager.CreateEntry("OrderSyncedInventory", attributes.ToArray(), values.ToArray());
        }

        public List<OrderSyncedInventory> GetAllSyncedOrders()
        {
            string query = "SELECT * FROM `OrderSyncedInventory`";
            DataTable result = _dbManager.GetDataTable(query);
            List<OrderSyncedInventory> orders = new List<OrderSyncedInventory>();

            foreach (DataRow row in result.Rows)
            {
                // No Id column is read; OrderId is the key these objects carry. A DBNull
                // DateSynced makes Convert.ToDateTime throw.
                OrderSyncedInventory order = new OrderSyncedInventory
                {
                    OrderId = row["OrderId"].ToString(),
                    DateSynced = Convert.ToDateTime(row["DateSynced"])
                };
                orders.Add(order);
            }

            return orders;
        }

        /// <summary>
        /// Sets the DateSynced of the entry with this OrderId.
        /// </summary>
        public void UpdateSyncedOrder(OrderSyncedInventory order)
        {
            // Parameters keep both values out of the SQL text. If no row has this OrderId, nothing
            // changes and no record is created.
            _dbManager.ExecuteQuery("UPDATE `OrderSyncedInventory` SET `DateSynced` = @DateSynced WHERE `OrderId` = @OrderId",
                new MySqlParameter("@DateSynced", order.DateSynced), new MySqlParameter("@OrderId", order.OrderId));
        }

        public OrderSyncedInventory GetOrderById(string orderId)
        {
            // The Id is escaped and quoted, and a null Id is searched as an empty string.
            string query = "SELECT * FROM `OrderSyncedInventory` WHERE `OrderId` = '" + MySqlHelper.EscapeString(orderId ?? string.Empty) + "'";
            DataTable result = _dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                OrderSyncedInventory order = new OrderSyncedInventory
                {
                    OrderId = row["OrderId"].ToString(),
                    DateSynced = Convert.ToDateTime(row["DateSynced"])
                };
                return order;
            }

            return null;
        }

        public bool IsOrderProcessed(string orderId)
        {
            // Any matching record counts as processed, whatever its DateSynced.
            var order = GetOrderById(orderId);
            return order != null;
        }
    }
}
