using EigenbelegToolAlpha.Services.Analytics.Reporting;
using EigenbelegToolAlpha.Services.bg_workers;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Reporting
{
    /// <summary>
    /// Month-end report job: sets the month's totals of ReportingProcessor, then collects and uploads
    /// the report records of that month (ReportingDataProcessor). Without a month it reports the
    /// previous one.
    /// </summary>
    public class MonthlyReportingJob
    {
        /// <summary>
        /// Arguments: [Jahr Monat], e.g. "2024 3".
        /// </summary>
        public void Execute(string[] args)
        {
            DateTime month = args.Length >= 2 ? new DateTime(int.Parse(args[0]), int.Parse(args[1]), 1) : DateTime.Today.AddMonths(-1);
            Execute(month.Year, month.Month);
        }

        /// <summary>
        /// The window runs from the first of the month to the first of the next month, because the
        /// assembler compares DATETIME columns with day strings (`&lt;= 'yyyy-MM-dd'`). A month whose
        /// report is stored already (its Margin row) is skipped.
        /// </summary>
        public void Execute(int year, int month)
        {
            DateTime start = new DateTime(year, month, 1);
            var context = new ReportingContext(year, month, start, start.AddMonths(1));
            var dbManager = new DBManager();
            if (dbManager.GetDataTableOneFilter("Margin", "Year", year.ToString()).Rows.Cast<DataRow>().Any(r => Convert.ToInt32(r["Month"]) == month))
            {
                Console.WriteLine($"Monatsauswertung {month:00}/{year} ist bereits gespeichert.");
                return;
            }

            var orderlines = new OrderlineService(dbManager).OnlyReportingGetOrderlinesByDateRange(context.StartDate, context.EndDate);
            var performances = new ReportingProcessor().GetOrderlinePerformances(orderlines);
            ReportingProcessor.RecommerceRevenue = performances.Sum(p => p.SalesPrice);
            ReportingProcessor.RecommerceProfit = performances.Sum(p => p.Profit);
            // Service orders store only their price (ServiceCost), so their profit is their revenue.
            ReportingProcessor.IxritorServicesRevenue = dbManager.SelectSum("SELECT SUM(`ServiceCost`) FROM `ServiceOrder` " +
                "WHERE `DateFinalized` >= @start AND `DateFinalized` <= @end", new MySqlParameter("@start", context.StartDate.Date), new MySqlParameter("@end", context.EndDate.Date));
            ReportingProcessor.IxritorServicesProfit = ReportingProcessor.IxritorServicesRevenue;
            ReportingProcessor.MonthlyCosts = new BankCostCategorizer().GetMonthlyCostEntries(context).Sum(c => c.Amount);

            var processor = new ReportingDataProcessor();
            processor.SetContext(context);
            processor.UploadData(processor.CollectData());
            Console.WriteLine($"Monatsauswertung {month:00}/{year} gespeichert: Umsatz {ReportingProcessor.RecommerceRevenue:N2} €, Gewinn {ReportingProcessor.RecommerceProfit:N2} €, Kosten {ReportingProcessor.MonthlyCosts:N2} €");
        }
    }
}
