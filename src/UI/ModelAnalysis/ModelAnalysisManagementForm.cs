/*
 * Asks the user how many months back to look, turns that into a start date and passes it to the
 * analyzer. It then lists every model combination in a grid with its average and target margin.
 * Rows whose average is below target get a red tint, and a Details button opens a modal detail
 * form. Performance lists are cached per combination Id in _performanceCache, which the grid build
 * and the detail form share, so each combination is fetched at most once per form instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Calculation;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.IxritorAutotrade;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;

namespace EigenbelegToolAlpha.UI.ModelAnalysis
{
    public partial class ModelAnalysisManagementForm : Form
    {
        private SfDataGrid _grid;

        private ModelAnalyzer _modelAnalyzer;
        private List<ModelCombination> _combinations;
        /// <summary>
        /// Keyed by ModelCombination.Id and never cleared, so later reloads reuse the first fetched
        /// list.
        /// </summary>
        private Dictionary<int, List<OrderlinePerformance>> _performanceCache = new Dictionary<int, List<OrderlinePerformance>>();

        public ModelAnalysisManagementForm()
        {
            new NavBar(this);
            new UIHelper(this);
            InitializeComponent();
            _grid = Services.UIHelper.SfGridHelper.CreateGrid(this, AutoSizeColumnsMode.AllCellsWithLastColumnFill, 60, 260, 250, 1500, 700, false, 13, 14);
            _modelAnalyzer = new ModelAnalyzer();
        }

        private DateTime? _fromDate;

        private void ModelAnalysisManagementForm_Load(object sender, EventArgs e)
        {
            // Null covers cancel, non-numeric, zero or negative input, and a range reaching before
            // the minimum date.
            int? months = PromptForMonths();
            if (months == null)
            {
                Close(); // Abbrechen
                return;
            }

            // The date is recomputed from the current time, so it can differ by a moment from the
            // one checked in PromptForMonths.
            _fromDate = DateTime.Now.AddMonths(-months.Value);

            _modelAnalyzer.SetFromDate(_fromDate);
            SetPossibleCombinations();
            LoadModelCombinations();
        }

        private int? PromptForMonths()
        {
            string input = Microsoft.VisualBasic.Interaction.InputBox(
                "Für wie viele Monate rückwirkend sollen die Modellbewertungen geladen werden?\n\n(Minimum: April 2025)",
                "Zeitraum auswählen",
                "6",
                -1, -1);

            // Cancelling InputBox returns an empty string, which fails TryParse and so ends up as
            // null like any invalid entry.
            if (!int.TryParse(input, out int months) || months <= 0)
                return null;

            DateTime fromDate = DateTime.Now.AddMonths(-months);
            DateTime minDate = new DateTime(2025, 4, 1);

            // The comparison includes the time of day, so a range starting exactly on the minimum
            // day passes.
            if (fromDate < minDate)
            {
                MessageBox.Show("Die Auswertung ist nur für Verkäufe ab April 2025 möglich.", "Zeitraum zu weit zurück", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            return months;
        }

        private void SetPossibleCombinations()
        {
            _combinations = _modelAnalyzer.GetAllCombinations();
        }

        private void LoadModelCombinations()
        {
            // Removes columns from an earlier call, including the Details button column that is
            // added again below.
            _grid.Columns.Clear();


            var source = _combinations.Select(c =>
            {
                List<OrderlinePerformance> performance;
                if (_performanceCache.ContainsKey(c.Id))
                {
                    performance = _performanceCache[c.Id];
                }
                else
                {
                    performance = _modelAnalyzer.GetPerformance(c);
                    _performanceCache[c.Id] = performance;
                }

                // A combination with no performance entries gets a null average, shown as a dash
                // and never flagged.
                double? avgMargin = performance.Any()
                    ? performance.Average(p => p.Marge)
                    : (double?)null;

                double targetMargin = c.TargetMargin;

                // Example: an average of 0.12 against a target of 0.15 sets missesTarget, and the
                // grid shows "12 %" and "15 %".
                bool missesTarget = avgMargin.HasValue && avgMargin.Value < targetMargin;

                // These property names become grid column names and are read by name through
                // dynamic in Grid_QueryRowStyle and Grid_CellButtonClick, so renaming one breaks
                // those handlers.
                return new
                {
                    c.Id,
                    Model = c.Model,
                    Storage = c.Storage,
                    Grade = c.Grade.ToString(),
                    TriggerLowMargin = missesTarget,
                    DurchschnittMarge = avgMargin.HasValue
                        ? $"{Math.Round(avgMargin.Value * 100, 2)} %"
                        : "–", // unbewertet
                    DurchschnittMargeRaw = avgMargin, // zur Berechnung
                    TargetMargin = $"{Math.Round(targetMargin * 100, 2)} %",
                    TargetMarginRaw = targetMargin
                };
            }).ToList();

            _grid.DataSource = source;
            // The raw values stay in the rows only for the colour comparison; the formatted
            // strings are shown instead.
            _grid.Columns["DurchschnittMargeRaw"].Visible = false;
            _grid.Columns["TargetMarginRaw"].Visible = false;

            AddDetailsButton();

            // Removing before adding keeps the handler attached once even when this method runs
            // repeatedly.
            _grid.QueryRowStyle -= Grid_QueryRowStyle;
            _grid.QueryRowStyle += Grid_QueryRowStyle;
        }

        private void Grid_QueryRowStyle(object sender, QueryRowStyleEventArgs e)
        {
            dynamic record = e.RowData;

            if (record == null)
                return;

            // Repeats the TriggerLowMargin test from the raw values rather than reading that flag.
            double? avgMargin = record.DurchschnittMargeRaw as double?;
            double targetMargin = record.TargetMarginRaw;

            if (avgMargin.HasValue && avgMargin.Value < targetMargin)
            {
                e.Style.BackColor = Color.MistyRose; // dezentes Hellrot
                e.Style.TextColor = Color.DarkRed;
            }
        }


        private void AddDetailsButton()
        {
            // No row property is named Details, so each cell shows the default button text.
            var buttonColumn = new GridButtonColumn
            {
                MappingName = "Details",
                HeaderText = "Analyse",
                DefaultButtonText = "Details",
                AllowDefaultButtonText = true
            };

            _grid.Columns.Add(buttonColumn);

            _grid.CellButtonClick -= Grid_CellButtonClick;
            _grid.CellButtonClick += Grid_CellButtonClick;
        }

        private void Grid_CellButtonClick(object sender, CellButtonClickEventArgs e)
        {
            if (e.Column.MappingName == "Details")
            {
                // The clicked record wraps the anonymous row object in RowData, and its Id is
                // looked up in _combinations.
                dynamic rowData = e.Record;
                int id = rowData.RowData.Id;

                var combination = _combinations.FirstOrDefault(x => x.Id == id);

                if (combination != null)
                {
                    OpenDetailForm(combination);
                }
                else
                {
                    MessageBox.Show("ModelCombination nicht gefunden.");
                }
            }
        }

        private void OpenDetailForm(ModelCombination combination)
        {
            List<OrderlinePerformance> performance;
            // Usually a cache hit, because building the grid already fetched every combination.
            if (_performanceCache.TryGetValue(combination.Id, out var cached))
            {
                performance = cached;
            }
            else
            {
                performance = _modelAnalyzer.GetPerformance(combination);
                _performanceCache[combination.Id] = performance;
            }

            // The detail form gets the same start date and cached list, and it is disposed once
            // the modal dialog closes.
            using (var detailForm = new ModelAnalysisDetailsForm(combination, _fromDate, performance))
            {
                detailForm.ShowDialog();
            }
        }
    }
}
