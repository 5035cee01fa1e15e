/*
 * Persists profitability figures per orderline: purchase price with fees, sales price, profit,
 * margin, total costs and two cycle counts, linked to an orderline, a device and an order.
 * CreatePerformance flattens an OrderlinePerformance into strings in the attributes order,
 * formatting doubles with the invariant culture. Reads select rows and rebuild objects through
 * Map, which fills Device and Order with nothing but their Id. GetPerformanceByOrderlineId returns
 * only the first matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models.Calculation;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class OrderlinePerformanceDataService
    {
        private readonly DBManager _db;

        /// <summary>
        /// There are thirteen columns, and the values array in CreatePerformance must follow them
        /// in order: the eleventh is OrderlineId, the twelfth DeviceId and the thirteenth OrderId.
        /// </summary>
        private readonly string[] attributes = {
            "OrderDate", "PurchasePrice", "PurchasePriceFees", "PurchasePriceWithFees",
            "SalesPrice", "Profit", "Marge", "CostsTotal",
            "SalesCycle", "ProcessingCycle", "OrderlineId", "DeviceId", "OrderId"
        };

        public OrderlinePerformanceDataService(DBManager dbManager)
        {
            _db = dbManager;
        }

        // CREATE
        public void CreatePerformance(OrderlinePerformance p)
        {
            // InvariantCulture keeps a point as the decimal separator whatever the machine
            // culture, so 12.5 is written as "12.5" and not "12,5". p.Device and p.Order must not
            // be null, because their Id is read directly.
            string[] values = {
                p.OrderDate.ToString("yyyy-MM-dd HH:mm:ss"),
                p.PurchasePrice.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.PurchasePriceFees.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.PurchasePriceWithFees.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.SalesPrice.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.Profit.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.Marge.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.CostsTotal.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.SalesCycle.ToString(),
                p.ProcessingCycle.ToString(),
                p.OrderlineId.ToString(),
                p.Device.Id.ToString(),
                p.Order.Id.ToString()
            };

            _db.CreateEntry("OrderlinePerformance", attributes, values);
        }

        // UPDATE
        public void UpdatePerformance(OrderlinePerformance p)
        {
        }

        // DELETE
        public void DeletePerformance(int id)
        {
            _db.deleteEntry(id, "OrderlinePerformance");
        }

        // READ: nach OrderlineId
        public OrderlinePerformance GetPerformanceByOrderlineId(int orderlineId)
        {
            // With no ORDER BY, which row comes first depends on the database when several share
            // the orderline.
            var query = $"SELECT * FROM OrderlinePerformance WHERE OrderlineId = {orderlineId}";
            DataTable dt = _db.GetDataTable(query);

            if (dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                var row = dt.Rows[0];

                return Map(row);
            }
        }

        // READ: Alle als DataTable
        public DataTable GetAllAsDataTable()
        {
            return _db.GetDataTable("SELECT * FROM OrderlinePerformance");
        }

        // READ: Alle als Liste
        public List<OrderlinePerformance> GetAllAsList()
        {
            var dt = GetAllAsDataTable();
            var list = new List<OrderlinePerformance>();

            foreach (DataRow row in dt.Rows)
            {
                list.Add(Map(row));
            }

            return list;
        }

        
        /// <summary>
        /// Device and Order come back as bare objects carrying only their Id, so any other fields
        /// on them keep their defaults. A DBNull in any mapped column makes the Convert calls
        /// throw.
        /// </summary>
        private OrderlinePerformance Map(DataRow row)
        {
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
                Device = new Objects.Device { Id = Convert.ToInt32(row["DeviceId"]) },
                Order = new Objects.Order { Id = Convert.ToInt32(row["OrderId"]) },
            };
        }
    }
}
