/*
 * Builds SQL queries for the report charts, runs them through a DBManager and passes each raw
 * DataTable to the FormatDataTable method that matches the chart. Most public methods follow one
 * pattern. A date range becomes a WHERE clause, by month through GetDateFilterQuery or by quarter
 * through GetQuarterFilterQuery. That clause is appended to a SELECT * on a fixed table, and the
 * result is formatted before it is returned. The cost methods work differently: they take the
 * period from DataProcessor, or they pivot grouped sums into one column per cost category
 * themselves. One DBManager and one FormatDataTable are shared by all methods of a DataFetcher
 * instance.
 */
using EigenbelegToolAlpha.ConstsAndEnums.Reporting;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services.Reporting
{

    /// <summary>
    /// Klasse für die Reports
    /// Es gibt eine Methode pro Diagramm und diese Methode ruft Daten von der Datenbank ab und formatiert diese
    /// </summary>
    public class DataFetcher
    {
        /// <summary>
        /// Created with each DataFetcher; every query in this class is executed through its
        /// GetDataTable.
        /// </summary>
        private DBManager dBManager = new DBManager();
        /// <summary>
        /// Shapes raw query results into chart tables; each fetch method calls exactly one of its
        /// formatters.
        /// </summary>
        private FormatDataTable formatDataTable = new FormatDataTable();

        public DataFetcher() { }

        /// <summary>
        /// Builds a filter over whole months by comparing the Year and Month columns; the day and
        /// time of both dates are ignored. Example: 15 Nov 2023 to 3 Feb 2024 gives (Year &gt; 2023
        /// OR (Year = 2023 AND Month &gt;= 11)) AND (Year &lt; 2024 OR (Year = 2024 AND Month &lt;=
        /// 2)), which keeps Nov 2023 through Feb 2024. The leading space lets it be appended
        /// straight after the table name.
        /// </summary>
        private string GetDateFilterQuery(DateTime startDate, DateTime endDate)
        {
            string query = $" WHERE (`Year` > {startDate.Year} OR (`Year` = {startDate.Year} AND `Month` >= {startDate.Month})) ";
            query += $"AND (`Year` < {endDate.Year} OR (`Year` = {endDate.Year} AND `Month` <= {endDate.Month}))";
            return query;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling backslashes and single
        /// quotes, so O'Neil becomes O''Neil; a null input yields null through the null-conditional
        /// call.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Builds a filter over quarters, mapping months with (Month - 1) / 3 + 1, so months 1-3
        /// become quarter 1 and months 10-12 quarter 4; days are ignored. Unlike the monthly
        /// filter, the string has no leading space.
        /// </summary>
        public static string GetQuarterFilterQuery(DateTime startDate, DateTime endDate)
        {
            // Monate in Quartale umrechnen
            int startQuarter = (startDate.Month - 1) / 3 + 1;
            int endQuarter = (endDate.Month - 1) / 3 + 1;

            // Jahre der Abfrage
            int startYear = startDate.Year;
            int endYear = endDate.Year;

            // Within a single year one range of quarters suffices, e.g. Feb to Aug 2024 gives Year
            // = 2024 AND Quarter >= 1 AND Quarter <= 3.
            if (startYear == endYear)
                return $"WHERE (Year = {startYear} AND Quarter >= {startQuarter} AND Quarter <= {endQuarter})";

            // Erstelle die WHERE-Bedingung für das Zeitintervall
            string query = $"WHERE (Year = {startYear} AND Quarter >= {startQuarter}) ";
            // Across years the terms are OR-joined: the tail of the start year, the head of the
            // end year, then each full year between. Example: Nov 2022 to Feb 2024 yields (Year =
            // 2022 AND Quarter >= 4) OR (Year = 2024 AND Quarter <= 1) OR (Year = 2023).
            query += $"OR (Year = {endYear} AND Quarter <= {endQuarter})";

            // Füge alle vollständigen Jahre zwischen den beiden Grenzen hinzu
            if (startYear != endYear)
            {
                // Adds terms only when the years are at least two apart; adjacent years produce no
                // full-year term.
                for (int year = startYear + 1; year < endYear; year++)
                {
                    query += $" OR (Year = {year})";
                }
            }

            return query;
        }

        /// <summary>
        /// Sold-device figures for the month range. This and each monthly method down to
        /// GetSourcingChannel append the month filter to a SELECT * on one table and hand all
        /// columns to the formatter, so the formatter must match that table's columns.
        /// </summary>
        public DataTable GetDeviceSoldData(DateTime startDate, DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `DeviceSoldProfitCost`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatSoldDevices(rawData);
        }

        /// <summary>
        /// Revenue stream per month, shaped by FormatRevenueStreamDT.
        /// </summary>
        public System.Data.DataTable GetRevenueStreamData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `RevenueStream`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatRevenueStreamDT(rawData);
        }

        public System.Data.DataTable GetProfitGrossSalesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `RelationProfitRevenue`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatProfitGrossSales(rawData);
        }

        /// <summary>
        /// Margin rows in the month range, shaped by FormatMargin.
        /// </summary>
        public System.Data.DataTable GetMarginData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `Margin`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatMargin(rawData);
        }

        public System.Data.DataTable GetDebtCapitalData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `DebtCapital`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatDebtCapital(rawData);
        }

        public System.Data.DataTable GetProfitStreamData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `ProfitStream`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatProfitStream(rawData);
        }

        /// <summary>
        /// Stored-device rows in the month range; the finished-repair method below reuses this
        /// formatter.
        /// </summary>
        public System.Data.DataTable GetStoragedDevicesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `StoragedDevices`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatStoragedDevices(rawData);
        }

        public System.Data.DataTable GetRepairFinishedDevicesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `RepairFinishedDevice`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            // Because finished repairs share the stored-device formatter, a change to that
            // formatter or to either table's columns affects both charts.
            return formatDataTable.FormatStoragedDevices(rawData); //Same table format
        }

        public System.Data.DataTable GetReimbursementRateData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `RelationReimbursementsRevenue`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            // Reimbursement rows come from the reimbursement-to-revenue relation table and are
            // shaped by FormatReimbursementRate.
            return formatDataTable.FormatReimbursementRate(rawData);
        }

        public System.Data.DataTable GetSourcingChannel(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetDateFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `Sourcing`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatSourcingData(rawData);
        }

        /// <summary>
        /// Lists the cost entries of one category for a single month. The year and month are
        /// whatever DataProcessor.Year and DataProcessor.Month hold at call time, not parameters,
        /// and the category is escaped before it is placed in the quoted literal.
        /// </summary>
        public DataTable GetCostsDigitalTools(string category)
        {
            string query = $"SELECT * FROM `CostEntry` WHERE Category = '{EscapeSqlValue(category)}' AND Year = {DataProcessor.Year} AND Month = {DataProcessor.Month}";
            DataTable rawData = dBManager.GetDataTable(query);
            return formatDataTable.FormatDigitalToolCosts(rawData);
        }

        /// <summary>
        /// Ruft für jede Kostenkategorie die Summe der Kosten aus der Datenbank ab und erstellt eine DataTable mit den Ergebnissen.
        /// </summary>
        /// <returns>DataTable mit den Summen der Kosten für jede Kategorie.</returns>
        public DataTable GetAllCostsByCategory()
        {
            // One row per category that has a total, in the order of CostCategories.allValues.
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("Kategorie", typeof(string));
            resultTable.Columns.Add("Wert", typeof(double));

            // Durchlaufe alle Kategorien
            foreach (string category in CostCategories.allValues)
            {
                // SQL-Abfrage für die Kategorie
                string query = $"SELECT SUM(Amount) as Wert FROM `CostEntry` WHERE Category = '{category}'" +
                               $" AND Year = {DataProcessor.Year}" +
                               $" AND Month = {DataProcessor.Month}";

                // Ergebnis abrufen
                DataTable rawData = dBManager.GetDataTable(query);

                // Prüfen, ob die Abfrage ein gültiges Ergebnis zurückgibt
                if (rawData.Rows.Count > 0 && rawData.Rows[0]["Wert"] != DBNull.Value)
                {
                    // Neue Zeile für die Kategorie hinzufügen
                    DataRow row = resultTable.NewRow();
                    // A category is added only when its query returns a row with a non-null sum.
                    // SUM over no matching entries gives NULL, so categories with no costs in the
                    // DataProcessor month are left out rather than shown as zero.
                    row["Kategorie"] = category;
                    row["Wert"] = Convert.ToDouble(rawData.Rows[0]["Wert"]);
                    resultTable.Rows.Add(row);
                }
            }
            // Each category costs one database round trip; if no category has entries, the table
            // has its two columns and no rows.
            return resultTable;
        }

        /// <summary>
        /// Liefert die Entwicklung der Kosten pro Kategorie im angegebenen Zeitraum.
        /// </summary>
        /// <param name="startDate">Beginn des Zeitraums</param>
        /// <param name="endDate">Ende des Zeitraums</param>
        /// <returns>DataTable mit Jahr, Monat und einer Spalte pro Kategorie.</returns>
        public DataTable GetAllCostsByCategoryHistory(DateTime startDate, DateTime endDate)
        {
            // Pivots grouped sums so that each row is one month and each cost category is a double
            // column named after the category.
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("Monat", typeof(string));
            foreach (string category in EigenbelegToolAlpha.ConstsAndEnums.Reporting.CostCategories.allValues)
            {
                resultTable.Columns.Add(category, typeof(double));
            }

            // Same whole-month filter as the chart methods.
            string dateFilter = GetDateFilterQuery(startDate, endDate);

            // GROUP BY yields at most one sum per year, month and category, and the pivot below
            // relies on that; ORDER BY returns the rows chronologically.
            string query = $"SELECT Year, Month, Category, SUM(Amount) as Wert FROM `CostEntry` {dateFilter} GROUP BY Year, Month, Category ORDER BY Year, Month";
            DataTable rawData = dBManager.GetDataTable(query);

            // Gruppiere die Ergebnisse nach Jahr/Monat
            var grouped = new Dictionary<string, Dictionary<string, double>>();
            // Bestimme alle vorkommenden Monate und Kategorien
            foreach (DataRow row in rawData.Rows)
            {
                // The key joins year and month with a space and no padding, e.g. "2024 3", and it
                // is also the text written to the Monat column.
                string monthKey = $"{row["Year"]} {row["Month"]}";
                string category = row["Category"].ToString();
                double value = Convert.ToDouble(row["Wert"]);

                // The first row for a month creates its inner map; later categories of that month
                // are added to the same map.
                if (!grouped.ContainsKey(monthKey))
                    grouped[monthKey] = new Dictionary<string, double>();

                grouped[monthKey][category] = value;
            }

            // Fülle die Tabelle
            foreach (string monthKey in grouped.Keys)
            {
                // Only months with at least one cost entry get a row, so a month inside the range
                // with no costs is absent rather than filled with zeros.
                DataRow row = resultTable.NewRow();
                row["Monat"] = monthKey;

                foreach (string category in EigenbelegToolAlpha.ConstsAndEnums.Reporting.CostCategories.allValues)
                {
                    // Categories missing for a month are written as 0.0, so every cell holds a
                    // number. Categories returned by the database but not listed in
                    // CostCategories.allValues have no column and are dropped here.
                    if (grouped[monthKey].ContainsKey(category))
                        row[category] = grouped[monthKey][category];
                    else
                        row[category] = 0.0;
                }

                resultTable.Rows.Add(row);
            }

            return resultTable;
        }

        /// <summary>
        /// Quarterly counterpart of GetDeviceSoldData. It and each method below apply the quarter
        /// filter to a Quarter-prefixed table and use the matching quarterly formatter.
        /// </summary>
        public System.Data.DataTable GetQuarterlyDeviceSoldData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterDeviceSoldProfitCost`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatSoldDevicesQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyRevenueStreamData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterRevenueStream`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatRevenueStreamDTQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyProfitGrossSalesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterRelationProfitRevenue`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatProfitGrossSalesQuarterly(rawData);
        }

        /// <summary>
        /// Quarterly margin rows, shaped by FormatMarginQuarterly.
        /// </summary>
        public System.Data.DataTable GetQuarterlyMarginData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterMargin`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatMarginQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyDebtCapitalData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterDebtCapital`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatDebtCapitalQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyProfitStreamData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterProfitStream`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatProfitStreamQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyStoragedDevicesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterStoragedDevices`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatStoragedDevicesQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlyRepairFinishedDevicesData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterRepairFinishedDevice`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            // As in the monthly version, finished repairs share the stored-device quarterly
            // formatter, so both quarterly tables must keep matching columns.
            return formatDataTable.FormatStoragedDevicesQuarterly(rawData); //Same table format
        }

        public System.Data.DataTable GetQuarterlyReimbursementRateData(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterRelationReimbursementsRevenue`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            return formatDataTable.FormatReimbursementRateQuarterly(rawData);
        }

        public System.Data.DataTable GetQuarterlySourcingChannel(System.DateTime startDate, System.DateTime endDate)
        {
            string dateFilter = GetQuarterFilterQuery(startDate, endDate);
            string query = "SELECT * FROM `QuarterSourcing`" + dateFilter;

            DataTable rawData = dBManager.GetDataTable(query);

            // Quarterly sourcing rows, shaped by FormatSourcingDataQuarterly.
            return formatDataTable.FormatSourcingDataQuarterly(rawData);
        }
    }
}
