/*
 * Lets the user pick a buyback export spreadsheet and passes its path to
 * ReadCSVExportBuyback.ReadExcelFile, which returns a list of ExportObject records. It then writes
 * two CSV files with the same header and column order to the desktop from that one list. The
 * offline file is written first and sets every price to 0. The online file is written second and
 * keeps each record's current price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace EigenbelegToolAlpha.Services.Cashflow
{
    /// <summary>
    /// Generates import files for buyback listings
    /// </summary>
    public class GenerateImportFileForBuyBack
    {
        /// <summary>
        /// The trailing backslash is needed because GenerateOfflineFile appends the file name
        /// directly; Path.Combine in GenerateFileCurrentOnlineState also accepts the trailing
        /// separator.
        /// </summary>
        private static string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\";

        /// <summary>
        /// Reads the buyback export file and creates the offline and online import files
        /// </summary>
        public void Main()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Bitte wählen Sie die Excel Datei!!! für den Buyback-Export aus";
            // The dialog result is not checked; on cancel FileName stays empty, File.Exists
            // returns false and the method stops at the message below.
            openFileDialog.ShowDialog();

            if (!File.Exists(openFileDialog.FileName))
            {
                MessageBox.Show("Datei existiert nicht.");
                return;
            }

            
            ReadCSVExportBuyback readCSV = new ReadCSVExportBuyback();
            var list = readCSV.ReadExcelFile(openFileDialog.FileName);
            // Both files are built from the same list in this order, so they hold the same rows.
            GenerateOfflineFile(list);
            GenerateFileCurrentOnlineState(list);
        }

        public void GenerateOfflineFile(List<ExportObject> data)
        {
            string filePath = $"{desktopPath}BuyBackListings_offline.csv";

            StringBuilder csvContent = new StringBuilder();
            csvContent.AppendLine("product_id,listing_id,sku,grade_code,market,price");

            foreach (var item in data)
            {
                // The price column is the literal 0 whatever item.Price holds; the other five
                // columns match the online file.
                csvContent.AppendLine($"{item.ProductId},{item.ListingId},{item.Sku},{item.GradeCode},{item.Market},0");
            }

            // WriteAllText replaces any existing file of this name on each run.
            System.IO.File.WriteAllText(filePath, csvContent.ToString());

            MessageBox.Show("CSV-Datei erfolgreich erstellt unter: " + filePath);
        }

        public void GenerateFileCurrentOnlineState(List<ExportObject> data)
        {
            string filePath = Path.Combine(desktopPath, $"BuyBackListings_online.csv");

            StringBuilder csvContent = new StringBuilder();
            csvContent.AppendLine("product_id,listing_id,sku,grade_code,market,price");

            foreach (var item in data)
            {
                // A null Price yields an empty price cell, and the invariant culture keeps
                // a decimal point so the value stays in one column.
                csvContent.AppendLine($"{item.ProductId},{item.ListingId},{item.Sku},{item.GradeCode},{item.Market},{item.Price?.ToString(CultureInfo.InvariantCulture)}");
            }

            File.WriteAllText(filePath, csvContent.ToString());

            // Unlike the offline file, this confirmation goes to the console rather than a message
            // box.
            Console.WriteLine("CSV-Datei erfolgreich erstellt unter: " + filePath);
        }


    }

    /// <summary>
    /// Only ProductId, ListingId, Sku, GradeCode, Market and Price are written to the CSV files
    /// here; the remaining properties are carried but not output.
    /// </summary>
    public class ExportObject
    {

 
        public string ProductId { get; set; }
 
        public string ProductUuid { get; set; }
 
        public string ListingId { get; set; }
 
        public string Market { get; set; }
 
        public decimal? Price { get; set; }
 
        public string Sku { get; set; }
 
        public string GradeCode { get; set; }
 
        public string Grade { get; set; }
 
        public string Category { get; set; }
 
        public string Brand { get; set; }
 
        public string Model { get; set; }
 
        public string Storage { get; set; }
 
        public decimal? BuyboxPrice { get; set; }
 
        public bool IsBuybox { get; set; }
 
        public string Status { get; set; }
    }

}
