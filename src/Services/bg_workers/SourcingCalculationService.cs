/*
 * Builds a profit assessment for buy-back listings from two price files that the user chooses.
 * Execute asks for the purchase and sale price paths and reads both files. It keeps only purchase
 * prices for the de-de market with grade A or B, then runs the calculation for each distinct model
 * against that model's sale prices. The assessments for every model collect in one shared list,
 * which is then written out. The import-file builder reads that list together with the purchase
 * prices, so it needs a completed run first. Any exception ends the run and shows its message in a
 * message box.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects.Calculation;
using EigenbelegToolAlpha.Services.Cashflow;
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static EigenbelegToolAlpha.Calculation.ProcurementCalculator;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;
using static EigenbelegToolAlpha.Services.bg_workers.NewManualProcurementCalculation;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public partial class SourcingCalculationService
    {
        private DBManager _dBManager;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private AnkaufbewertungService _ankaufbewertungService;
        /// <summary>
        /// Execute fills the purchase and sale price lists. The per-model calculation reads them as
        /// fields, so they must be loaded before it runs.
        /// </summary>
        List<Einkaufspreis> _einkaufspreise;
        List<Verkaufspreis> _verkaufspreise;
        /// <summary>
        /// Holds the collected results. Execute never clears this list, so a second run on the same
        /// instance adds to the results of the first.
        /// </summary>
        List<Ankaufbewertung> _ankaufBewertungen;

        private string _outputPath;
        public SourcingCalculationService()
        {
            // The target file is Gewinnberechnung.xlsx on the current user's desktop.
            _outputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Gewinnberechnung.xlsx");
            _ankaufBewertungen = new List<Ankaufbewertung>();
            _dBManager = new DBManager();
            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _ankaufbewertungService = new AnkaufbewertungService(_dBManager);
        }

        public void Execute()
        {
            try
            {
                var pathEkp = OpenFileDialogAndGetPath("Einkaufspreise");
                var pathVkp = OpenFileDialogAndGetPath("Verkaufspreise");
                _verkaufspreise = ReadVerkaufspreise(pathVkp);
                _einkaufspreise = ReadEinkaufspreise(pathEkp);
                // The filter runs before the models are collected, so a model with no de-de entry
                // of grade A or B is never calculated.
                _einkaufspreise = CustomRestrictions(_einkaufspreise);
                var modelle = _einkaufspreise.Select(e => e.Model).Distinct().ToList();
                foreach (var modell in modelle)
                {
                    var result = CalculateEverythingForSpecificModel(modell);
                    if (result.Count > 0) _ankaufBewertungen.AddRange(result);
                }
                WriteToExcel();
                MessageBox.Show("Erfolgreich ausgeführt");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public string OpenFileDialogAndGetPath(string title)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // Filter für alle Dateitypen setzen
                openFileDialog.Filter = "Alle Dateien (*.*)|*.*";
                openFileDialog.Title = title;

                // Dialog anzeigen und prüfen, ob der Benutzer OK klickt
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Der vollständige Pfad der ausgewählten Datei
                    string selectedFilePath = openFileDialog.FileName;
                    return selectedFilePath;
                }
                // Cancelling the dialog gives an empty string instead of a path, and Execute
                // passes it on to the read methods unchanged.
                return string.Empty;
            }
        }

        private List<Ankaufbewertung> CalculateEverythingForSpecificModel(string modell)
        {
            var allProductIdentifizer = _einkaufspreise.Where(e => e.Model == modell).ToList();
            // Sale price models are compared after "6s" is replaced with "6S", so "iPhone 6s"
            // matches a purchase entry "iPhone 6S". Entries with a price of zero or below are
            // dropped.
            var allEVP = _verkaufspreise.Where(v => v.Model.Replace("6s", "6S") == modell && v.Preis > 0).ToList();
            var results = CalculateProfit(allProductIdentifizer, allEVP);
            return results;
        }

        private void GenerateImportFile()
        {
            GenerateImportFileForBuyBack generateImportFileForBuyBack = new GenerateImportFileForBuyBack();
            List<ExportObject> exportObjects = new List<ExportObject>();
            foreach (var bew in _ankaufBewertungen)
            {
                // Takes the first purchase price with the same listing id. Only assessments
                // flagged as a purchase are exported, with the grade code translated to text and
                // the buybox price converted to decimal.
                var ekp = _einkaufspreise.FirstOrDefault(e => e.ListingId == bew.ListingId);
                if (bew.IsPurchase)
                {
                    exportObjects.Add(new ExportObject()
                    {
                        ProductId = ekp.ProductID,
                        ListingId = ekp.ListingId,
                        Sku = ekp.SKU,
                        GradeCode = GradeCodeTranslation.gradeToText[ekp.GradeCode],
                        Market = ekp.Market,
                        Price = Convert.ToDecimal(ekp.BuyboxPrice)
                    });
                }
            }
            generateImportFileForBuyBack.GenerateFileCurrentOnlineState(exportObjects);

        }

        private List<Einkaufspreis> CustomRestrictions(List<Einkaufspreis> einkaufspreise)
        {
            string[] restrictedModels = new string[] { "" };
            var allowedGrades = new[]
            {
        BuyBackGradeDefinition.Grade.A,
        BuyBackGradeDefinition.Grade.B
    };
            // Keeps entries whose market equals de-de in any letter case, whose model is not in
            // the restricted list and whose grade is A or B.
            return einkaufspreise
                .Where(e => e.Market.Equals("de-de", StringComparison.OrdinalIgnoreCase) &&
                            !restrictedModels.Contains(e.Model) &&
                            allowedGrades.Contains(e.GradeCode))
                .ToList();
        }
    }
}
