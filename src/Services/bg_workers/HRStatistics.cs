/*
 * Computes time-tracking averages per day and per month and writes each result to its own database
 * table when Execute is called.
 */
using EigenbelegToolAlpha.Services.Analytics;
using System.Data;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class HRStatistics
    {
        TimeTrackingAnalyzer _analyzer;
        DBManager _dbManager;

        public HRStatistics()
        {
            _analyzer = new TimeTrackingAnalyzer();
            _dbManager = new DBManager();
        }

        public void Execute()
        {
            // Both analyses run before either write, so an exception in either analysis leaves
            // both tables untouched by this call.
            DataTable dataTable = _analyzer.GetDailyAvgPerDay(3);
            DataTable dataTable2 = _analyzer.GetDailyAvgPerMonth();

            _dbManager.FillTableWithDataTable("TimeTracking_AnalysisPerDay", dataTable);
            _dbManager.FillTableWithDataTable("TimeTracking_AnalysisPerMonth", dataTable2);
        }
    }
}
