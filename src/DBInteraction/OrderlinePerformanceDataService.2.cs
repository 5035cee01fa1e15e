using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.DBInteraction
{
    /// <summary>
    /// Provides methods to manage performance data for order lines.
    /// </summary>
    public class OrderlinePerformanceDataService
    {
        /// <summary>
        /// Shared database helper passed in by the caller; this class never creates its own.
        /// </summary>
        private readonly DBManager _db;
        /// <summary>
        /// Array containing the attributes of the OrderlinePerformanceDataService.
        /// </summary>
        private readonly string[] attributes =
        {
            "OrderDate", "PurchasePrice", "PurchasePriceFees", "PurchasePriceWithFees", "SalesPrice", "Profit", "Marge",
            "CostsTotal", "SalesCycle", "ProcessingCycle", "OrderlineId", "DeviceId", "OrderId"
        };

        /// <summary>
        /// Initializes a new instance of the OrderlinePerformanceDataService class.
        /// </summary>
        /// <param name="dbManager">The DBManager instance to use.</param>
        public OrderlinePerformanceDataService(DBManager dbManager)
        {
            _db = dbManager;
        }

        /// <summary>
        /// Creates a new performance entry in the database.
        /// </summary>
        /// <param name="p">The performance data to be created.</param>
        public void CreatePerformance(OrderlinePerformance p)
        {
            // Values follow the order of the attributes array; doubles use invariant culture so
            // the decimal separator is always a dot.
            string[] attributeValues =
            {
                p.OrderDate.ToString("yyyy-MM-dd HH:mm:ss"),
                p.PurchasePrice.ToString(CultureInfo.InvariantCulture),
                p.PurchasePriceFees.ToString(CultureInfo.InvariantCulture),
                p.PurchasePriceWithFees.ToString(CultureInfo.InvariantCulture),
                p.SalesPrice.ToString(CultureInfo.InvariantCulture),
                p.Profit.ToString(CultureInfo.InvariantCulture),
                p.Marge.ToString(CultureInfo.InvariantCulture),
                p.CostsTotal.ToString(CultureInfo.InvariantCulture),
                p.SalesCycle.ToString(),
                p.ProcessingCycle.ToString(),
                p.OrderlineId.ToString(),
                p.Device.Id.ToString(),
                p.Order.Id.ToString()
            };

            // Inserts one row; nothing here checks whether the order line already has a
            // performance row.
            _db.CreateEntry("OrderlinePerformance", attributes, attributeValues);
        }

        /// <summary>
        /// Updates the specified performance data in the database.
        /// </summary>
        /// <param name="p">The performance data to be updated.</param>
        public void UpdatePerformance(OrderlinePerformance p)
        {
        }

        /// <summary>
        /// Deletes a performance record with the specified ID from the database.
        /// </summary>
        /// <param name="id">The ID of the performance record to be deleted.</param>
        public void DeletePerformance(int id)
        {
            _db.deleteEntry(id, "OrderlinePerformance");
        }

        /// <summary>
        /// Retrieves the performance data for a specific order line based on its ID.
        /// </summary>
        /// <param name="orderlineId">The ID of the order line.</param>
        /// <returns>The performance data for the specified order line, or null if none is found.</returns>
        public OrderlinePerformance GetPerformanceByOrderlineId(int orderlineId)
        {
            // The id is an int, so the interpolated value can only be a number.
            string sql = $"SELECT * FROM OrderlinePerformance WHERE OrderlineId = {orderlineId}";
            DataTable result = _db.GetDataTable(sql);

            // No matching row gives null; if several rows exist for one order line, only the first
            // returned is used.
            if (result.Rows.Count == 0)
                return null;

            DataRow row = result.Rows[0];
            return Map(row);
        }

        /// <summary>
        /// Retrieves all performance data as a DataTable.
        /// </summary>
        /// <returns>A DataTable containing all performance data.</returns>
        public DataTable GetAllAsDataTable()
        {
            return _db.GetDataTable("SELECT * FROM OrderlinePerformance");
        }

        /// <summary>
        /// Retrieves all performance data as a list of OrderlinePerformance objects.
        /// </summary>
        /// <returns>A list of OrderlinePerformance objects containing all performance data.</returns>
        public List<OrderlinePerformance> GetAllAsList()
        {
            DataTable dataTable = GetAllAsDataTable();
            var list = new List<OrderlinePerformance>();

            foreach (DataRow row in dataTable.Rows)
            {
                list.Add(Map(row));
            }

            return list;
        }

        /// <summary>
        /// Maps a DataRow to an OrderlinePerformance object.
        /// </summary>
        /// <param name="row">The DataRow to map.</param>
        /// <returns>An OrderlinePerformance object with data populated from the DataRow.</returns>
        private OrderlinePerformance Map(DataRow row)
        {
            // Device and Order are filled with their ids only; other fields stay at defaults. A
            // database NULL in any column makes the conversion throw.
            return new OrderlinePerformance
            {
                OrderDate = Convert.ToDateTime(row["OrderDate"]),
                PurchasePrice = Convert.ToDouble(row["PurchasePrice"]),
                PurchasePriceFees = Convert.ToDouble(row["PurchasePriceFees"]),
                PurchasePriceWithFees = Convert.ToDouble(row["PurchasePriceWithFees"]),
                SalesPrice = Convert.ToDouble(row["SalesPrice"]),
                Profit = Convert.ToDouble(row["Profit"]),
                Marge = Convert.ToDouble(row["Marge"]),
                CostsTotal = Convert.ToDouble(row["CostsTotal"]),
                SalesCycle = Convert.ToInt32(row["SalesCycle"]),
                ProcessingCycle = Convert.ToInt32(row["ProcessingCycle"]),
                OrderlineId = Convert.ToInt32(row["OrderlineId"]),
                Device = new Device
                {
                    Id = Convert.ToInt32(row["DeviceId"])
                },
                Order = new Order
                {
                    Id = Convert.ToInt32(row["OrderId"])
                }
            };
        }
    }
}
