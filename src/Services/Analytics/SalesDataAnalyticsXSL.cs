/*
 * Runs one query joining stored order line performances to their devices, filtered to a date
 * range, and turns each row into a SalesDataSet of model, profit and margin.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services.Analytics
{
    /// <summary>
    /// Profit and margin of every device sold in the date range (stored order line performances) with its model.
    /// </summary>
    public class SalesDataAnalyticsXSL
    {
        /// <summary>
        /// Only the date parts of the start and end are used, when GetData builds its query.
        /// </summary>
        private readonly DateTime _startDate;
        private readonly DateTime _endDate;

        public SalesDataAnalyticsXSL(DateTime startDate, DateTime endDate)
        {
            _startDate = startDate;
            _endDate = endDate;
        }

        public List<SalesDataSet> GetData()
        {
            var data = new List<SalesDataSet>();
            // The range is half-open: the start is taken at midnight and the end moved to midnight
            // of the following day, so an end value at any time of day includes that whole day.
            // Each call opens a new DBManager, not a shared one.
            DataTable table = new DBManager().GetDataTable("SELECT d.Model, p.Profit, p.Marge FROM `OrderlinePerformance` p JOIN `Device` d ON d.Id = p.DeviceId WHERE p.OrderDate >= @start AND p.OrderDate < @end",
                new MySqlParameter("@start", _startDate.Date), new MySqlParameter("@end", _endDate.Date.AddDays(1)));
            foreach (DataRow row in table.Rows)
            {
                // The stored column is named Marge; its value lands in Margin unchanged, in the
                // same form it has in the table.
                data.Add(new SalesDataSet { Model = row["Model"].ToString(), Profit = Convert.ToDouble(row["Profit"]), Margin = Convert.ToDouble(row["Marge"]) });
            }
            return data;
        }

        public class SalesDataSet
        {
            public string Model { get; set; }
            public double Profit { get; set; }
            public double Margin { get; set; }
        }
    }
}
