/*
 * Shows the sales behind one model combination, built entirely in the constructor. A heading names
 * model, storage and grade. A summary line gives the number of sales, their average margin and the
 * target margin. A grid holds one formatted row per given OrderlinePerformance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Services.IxritorAutotrade;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;

namespace EigenbelegToolAlpha.UI.ModelAnalysis
{
    /// <summary>
    /// The sold devices behind one row of the model analysis: one line per order line with
    /// purchase, sale, costs, profit, margin and cycles, above them the average against the target.
    /// </summary>
    public partial class ModelAnalysisDetailsForm : Form
    {
        private SfDataGrid _grid;

        public ModelAnalysisDetailsForm(ModelCombination combination, DateTime? fromDate, List<OrderlinePerformance> performances)
        {
            InitializeComponent();
            _grid = Services.UIHelper.SfGridHelper.CreateGrid(this, AutoSizeColumnsMode.AllCellsWithLastColumnFill, 30, 20, 110, 1360, 630, false, 11, 12);

            lblCombination.Text = $"{combination.Model} {combination.Storage} GB - Grade {combination.Grade}";
            // Average throws on an empty sequence, so with no sales the margin shows a dash
            // instead. Margins are fractions, so 0.1834 is shown as 18.34 %.
            string avgMargin = performances.Any() ? $"{Math.Round(performances.Average(p => p.Marge) * 100, 2)} %" : "–";
            // The start date is appended to the summary only when a fromDate was given.
            lblSummary.Text = $"Verkäufe: {performances.Count}   Ø Marge: {avgMargin}   Zielmarge: {Math.Round(combination.TargetMargin * 100, 2)} %"
                + (fromDate.HasValue ? $"   Verkäufe ab {fromDate.Value:dd.MM.yyyy}" : "");

            // Rows are anonymous objects whose property names become the grid columns. Money
            // values are rounded to cents, and a missing order or device leaves its cells empty
            // through the ?. operator.
            _grid.DataSource = performances.Select(p => new
            {
                Verkaufsdatum = p.OrderDate.ToString("dd.MM.yyyy"),
                Bestellnummer = p.Order?.OrderId,
                Verkaufskanal = p.Order?.SalesChannel,
                IMEI = p.Device?.IMEI,
                Einkaufspreis = Math.Round(p.PurchasePriceWithFees, 2),
                Verkaufspreis = Math.Round(p.SalesPrice, 2),
                Kosten = Math.Round(p.CostsTotal, 2),
                Gewinn = Math.Round(p.Profit, 2),
                Marge = $"{Math.Round(p.Marge * 100, 2)} %",
                Verkaufszyklus = p.SalesCycle,
                Bearbeitungszyklus = p.ProcessingCycle
            }).ToList();
        }
    }
}
