/*
 * Turns a user-chosen buyback listings Excel file into two desktop CSV files with columns
 * product_id, listing_id, sku, grade_code, market and price. BuyBackListingExcelReader parses the
 * file; one export sets every price to 0, the other keeps each current price. Both files are
 * overwritten on each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.bg_worker.Finance.Sourcing
{
    public class BuyBackListingExportService
    {
        private BuyBackListingExcelReader _buybackListingsReader;
        private string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";

        public BuyBackListingExportService()
        {
            _buybackListingsReader = new BuyBackListingExcelReader();
        }

        public void SaveCurrentBuyBackListings()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Bitte wählen Sie die Excel Datei!!! für den Buyback-Export aus";
            // Cancelling leaves FileName empty, which fails the File.Exists check below and shows
            // the message.
            ofd.ShowDialog();
            if (!File.Exists(ofd.FileName))
            {
                MessageBox.Show("Datei existiert nicht.");
                return;
            }
            List<BuyBackListingEntry> entries = _buybackListingsReader.ReadExcelFile(ofd.FileName);
            GenerateOfflineFile(entries);
            GenerateFileCurrentOnlineState(entries);
        }

        /// <summary>
        /// Writes every entry with price 0, giving a file that takes all listings offline, and
        /// shows the path in a message box.
        /// </summary>
        public void GenerateOfflineFile(List<BuyBackListingEntry> data)
        {
            string exportPath = desktopPath + $"BuyBackListings_offline.csv";

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("product_id,listing_id,sku,grade_code,market,price");

            foreach (var entry in data)
            {
                sb.AppendLine($"{entry.ProductId},{entry.ListingId},{entry.Sku},{entry.GradeCode},{entry.Market},0");
            }

            File.WriteAllText(exportPath, sb.ToString());
            MessageBox.Show("CSV-Datei erfolgreich erstellt unter: " + exportPath);
        }

        public void GenerateFileCurrentOnlineState(List<BuyBackListingEntry> data)
        {
            string exportPath = Path.Combine(desktopPath, "BuyBackListings_online.csv");

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("product_id,listing_id,sku,grade_code,market,price");

            foreach (var entry in data)
            {
                // Status "Offline" or a missing price gives 0; a price of 12.5 is written as 12.5
                // with a dot whatever the machine culture.
                decimal price = (entry.Status == "Offline") ? 0m : (entry.Price ?? 0m);
                sb.AppendLine($"{entry.ProductId},{entry.ListingId},{entry.Sku},{entry.GradeCode},{entry.Market},{price.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            }

            File.WriteAllText(exportPath, sb.ToString());
            Console.WriteLine("CSV-Datei erfolgreich erstellt unter: " + exportPath);
        }
    }
}
