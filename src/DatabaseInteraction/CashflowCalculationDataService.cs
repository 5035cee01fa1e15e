/*
 * Stores and reads one cashflow budget calculation per period through DBManager. A period is
 * identified by its start and end date, and the row Id is never exposed. Updates and lookups
 * therefore load every row and compare both dates in memory. GetValues and Map turn numbers with
 * invariant culture and dates as "yyyy-MM-dd HH:mm:ss".
 */
using EigenbelegToolAlpha.Services.CashflowNewApproach;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the CashflowCalculation table, one row per period. A calculation has no Id
    /// of its own: its period (StartDate and EndDate) identifies it.
    /// </summary>
    public class CashflowCalculationDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// The same order as the array that GetValues returns; the two must change together.
        /// </summary>
        private readonly List<string> attributes = new List<string>()
        {
            "StartDate", "EndDate", "BudgetPurchaseDevices", "BudgetPurchaseSpareParts", "MonthlyCosts", "Puffer",
            "AveragePayout", "SparePartRate", "ActualPurchaseDevices", "ActualPurchaseSpareParts", "Comment"
        };

        public CashflowCalculationDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateCashflowCalculation(CashflowCalculation calculation)
        {
            // Inserts without checking for an existing row, so creating a calculation twice for a
            // period gives two rows, and lookups then use the first.
            _dbManager.CreateEntrySafe("CashflowCalculation", attributes.ToArray(), GetValues(calculation));
        }

        /// <summary>
        /// Overwrites the stored calculation of the same period; without one nothing changes.
        /// </summary>
        public void UpdateCashflowCalculation(CashflowCalculation calculation)
        {
            DataRow row = GetRowByDateRange(calculation.StartDate, calculation.EndDate);
            if (row != null)
            {
                // The Id from the matching row is the only place where the row key is used.
                _dbManager.UpdateSpecificEntrySafe("CashflowCalculation", attributes.ToArray(), GetValues(calculation), Convert.ToInt32(row["Id"]));
            }
        }

        /// <summary>
        /// The calculation whose period is exactly startDate to endDate, or null.
        /// </summary>
        public CashflowCalculation GetCashflowCalculationByDateRange(DateTime startDate, DateTime endDate)
        {
            DataRow row = GetRowByDateRange(startDate, endDate);
            return row == null ? null : Map(row);
        }

        public List<CashflowCalculation> GetAllCashflowCalculations()
        {
            // Returns an empty list when the query fails, because GetDataTable then gives an empty
            // table.
            return GetAllRows().Select(Map).ToList();
        }

        private IEnumerable<DataRow> GetAllRows()
        {
            // Reads the whole table on every call; the period lookups below filter it in memory.
            return _dbManager.GetDataTable("SELECT * FROM `CashflowCalculation`").Rows.Cast<DataRow>();
        }

        private DataRow GetRowByDateRange(DateTime startDate, DateTime endDate)
        {
            // Both dates must match exactly, time of day included. A row stored with 00:00:00
            // doesn't match a StartDate that carries a time.
            return GetAllRows().FirstOrDefault(row => Convert.ToDateTime(row["StartDate"]) == startDate && Convert.ToDateTime(row["EndDate"]) == endDate);
        }

        private string[] GetValues(CashflowCalculation c)
        {
            return new[]
            {
                c.StartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                c.EndDate.ToString("yyyy-MM-dd HH:mm:ss"),
                c.BudgetPurchaseDevices.ToString(CultureInfo.InvariantCulture),
                c.BudgetPurchaseSpareParts.ToString(CultureInfo.InvariantCulture),
                c.MonthlyCosts.ToString(CultureInfo.InvariantCulture),
                c.Puffer.ToString(CultureInfo.InvariantCulture),
                c.AveragePayout.ToString(CultureInfo.InvariantCulture),
                c.SparePartRate.ToString(CultureInfo.InvariantCulture),
                c.ActualPurchaseDevices.ToString(CultureInfo.InvariantCulture),
                c.ActualPurchaseSpareParts.ToString(CultureInfo.InvariantCulture),
                c.Comment
            };
        }

        /// <summary>
        /// Id is not read, so a calculation carries only its period as its key.
        /// </summary>
        private CashflowCalculation Map(DataRow row)
        {
            return new CashflowCalculation
            {
                StartDate = Convert.ToDateTime(row["StartDate"]),
                EndDate = Convert.ToDateTime(row["EndDate"]),
                BudgetPurchaseDevices = Convert.ToDouble(row["BudgetPurchaseDevices"]),
                BudgetPurchaseSpareParts = Convert.ToDouble(row["BudgetPurchaseSpareParts"]),
                MonthlyCosts = Convert.ToDouble(row["MonthlyCosts"]),
                Puffer = Convert.ToDouble(row["Puffer"]),
                AveragePayout = Convert.ToDouble(row["AveragePayout"]),
                SparePartRate = Convert.ToDouble(row["SparePartRate"]),
                ActualPurchaseDevices = Convert.ToDouble(row["ActualPurchaseDevices"]),
                ActualPurchaseSpareParts = Convert.ToDouble(row["ActualPurchaseSpareParts"]),
                Comment = row["Comment"].ToString()
            };
        }
    }
}
