/*
 * Computes time-tracking averages and stores them in the database. Execute gets a per-day table
 * from the analyzer, passing 3, and then a per-month table. It hands each table to the database
 * manager, and both helpers are created once in the constructor.
 */
using System.Data;


using EigenbelegToolAlpha.Services.Analytics;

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
            DataTable analysisPerDay = _analyzer.GetDailyAvgPerDay(3);
            DataTable analysisPerMonth = _analyzer.GetDailyAvgPerMonth();

            // Each result goes to its own named target table, so the two calls do not depend on
            // each other.
            _dbManager.FillTableWithDataTable("TimeTracking_AnalysisPerDay", analysisPerDay);
            _dbManager.FillTableWithDataTable("TimeTracking_AnalysisPerMonth", analysisPerMonth);
        }
    }
}
