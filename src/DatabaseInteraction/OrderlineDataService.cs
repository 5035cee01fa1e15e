/*
 * Inserts Orderline rows and reads them back, either for one order or for all orders shipped in a
 * time span. Only the span filter joins `Order`. Both reads share ToOrderlines, which maps each
 * row and replaces NULL numbers with 0. Price is written with invariant culture, so the decimal
 * separator stays a dot.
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
    /// Data access for the Orderline table; OrderId points to `Order`.Id, DeviceId to Device.Id.
    /// </summary>
    public class OrderlineDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateOrderline.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "Price", "Quantity", "ProductName", "SKU", "OrderId", "DeviceId" };

        public OrderlineDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateOrderline(Orderline orderline)
        {
            // Positions must match attributes. OrderId is the internal `Order`.Id, as the join in
            // GetOrderlinesByDateRange shows, not the marketplace order number.
            List<string> values = new List<string>() {
                orderline.Price.ToString(CultureInfo.InvariantCulture),
                orderline.Quantity.ToString(),
                orderline.ProductName,
                orderline.SKU,
                orderline.OrderId.ToString(),
                orderline.DeviceId.ToString()
            };
            _dbManager.CreateEntrySafe("Orderline", attributes.ToArray(), values.ToArray());
        }

        public List<Orderline> GetAllOrderlinesByOrderId(int orderId)
        {
            return ToOrderlines(_dbManager.GetDataTable("SELECT * FROM `Orderline` WHERE `OrderId` = @orderId", new MySqlParameter("@orderId", orderId)));
        }

        /// <summary>
        /// Order lines of the orders shipped between from and to (both inclusive).
        /// </summary>
        public List<Orderline> GetOrderlinesByDateRange(DateTime from, DateTime to)
        {
            // Selects only ol.*, so the rows carry exactly the Orderline columns ToOrderlines
            // reads. The bounds compare full date-times: if to has the time 00:00, lines of orders
            // shipped later that day are left out. Orders with a NULL DateShipped never match.
            string query = "SELECT ol.* FROM `Orderline` ol INNER JOIN `Order` o ON ol.`OrderId` = o.`Id` " +
                           "WHERE o.`DateShipped` >= @from AND o.`DateShipped` <= @to";
            return ToOrderlines(_dbManager.GetDataTable(query, new MySqlParameter("@from", from), new MySqlParameter("@to", to)));
        }

        private List<Orderline> ToOrderlines(DataTable data)
        {
            List<Orderline> orderlines = new List<Orderline>();
            foreach (DataRow row in data.Rows)
            {
                // NULL Price, Quantity, OrderId or DeviceId become 0, so a line stored without a
                // device reads back with DeviceId 0.
                orderlines.Add(new Orderline
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Price = row["Price"] != DBNull.Value ? Convert.ToDouble(row["Price"]) : 0,
                    Quantity = row["Quantity"] != DBNull.Value ? Convert.ToInt32(row["Quantity"]) : 0,
                    ProductName = row["ProductName"].ToString(),
                    SKU = row["SKU"].ToString(),
                    OrderId = row["OrderId"] != DBNull.Value ? Convert.ToInt32(row["OrderId"]) : 0,
                    DeviceId = row["DeviceId"] != DBNull.Value ? Convert.ToInt32(row["DeviceId"]) : 0
                });
            }
            return orderlines;
        }
    }
}
