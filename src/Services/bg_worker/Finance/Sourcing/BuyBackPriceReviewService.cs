/*
 * Compares own buyback listings with a market listings export, both read by
 * BuyBackListingExcelReader, and reports own buybox listings priced above the market's buybox
 * price along with a suggested lower price. ExportReviewResult writes those results as CSV, and
 * GenerateOnlineSnapshotFile writes a desktop CSV of own listings that are online with a positive
 * price.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EigenbelegToolAlpha.Services.bg_worker.Finance.Sourcing
{
    public class BuyBackPriceReviewService
    {
        private readonly BuyBackListingExcelReader _reader;
        private readonly string _desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";

        public BuyBackPriceReviewService()
        {
            _reader = new BuyBackListingExcelReader();
        }

        /// <summary>
        /// Matches each own buybox listing that has a price to the first market entry with the same
        /// ProductId and, ignoring case, the same GradeCode and Market; only listings priced above
        /// that entry's BuyboxPrice are returned.
        /// </summary>
        public List<PriceReviewResult> GenerateReview(string ownListingsPath, string marketListingsPath)
        {
            var ownListings = _reader.ReadExcelFile(ownListingsPath);
            var marketListings = _reader.ReadExcelFile(marketListingsPath);

            var resultList = new List<PriceReviewResult>();

            // Nur eigene Listings, die gerade buybox sind
            var buyBoxListings = ownListings
                .Where(x => x.IsBuybox && x.Price.HasValue)
                .ToList();

            foreach (var ownEntry in buyBoxListings)
            {
                // Passende Liste im Marktplatzscreenshot suchen (gleiche product_id, grade_code und market)
                var marketEntry = marketListings.FirstOrDefault(m =>
                    m.ProductId == ownEntry.ProductId &&
                    string.Equals(m.GradeCode, ownEntry.GradeCode, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(m.Market, ownEntry.Market, StringComparison.OrdinalIgnoreCase));

                if (marketEntry != null && marketEntry.BuyboxPrice.HasValue &&
                    ownEntry.Price.Value > marketEntry.BuyboxPrice.Value)
                {
                    decimal delta = ownEntry.Price.Value - marketEntry.BuyboxPrice.Value;
                    // Own price 105 against buybox 100 gives delta 5 and a suggestion of 99; a
                    // buybox of 0.50 gives 0, as the suggestion never goes below zero.
                    decimal suggestedPrice = Math.Max(0, marketEntry.BuyboxPrice.Value - 1.0m); // einfache Logik

                    resultList.Add(new PriceReviewResult
                    {
                        ListingId = ownEntry.ListingId,
                        Sku = ownEntry.Sku,
                        Title = ownEntry.Title,
                        CurrentPrice = ownEntry.Price.Value,
                        PriceToWin = marketEntry.BuyboxPrice.Value,
                        Delta = delta,
                        SuggestedPrice = suggestedPrice
                    });
                }
            }

            return resultList;
        }

        /// <summary>
        /// Overwrites outputPath with a UTF-8 CSV; text fields pass through Wrap and decimals use
        /// invariant culture, so the decimal separator is a dot.
        /// </summary>
        public void ExportReviewResult(string outputPath, List<PriceReviewResult> results)
        {
            using (var sw = new StreamWriter(outputPath, false, System.Text.Encoding.UTF8))
            {
                sw.WriteLine("ListingId,SKU,Title,CurrentPrice,PriceToWin,Delta,SuggestedPrice");

                foreach (var item in results)
                {
                    sw.WriteLine($"{Wrap(item.ListingId)}," +
                                 $"{Wrap(item.Sku)}," +
                                 $"{Wrap(item.Title)}," +
                                 $"{item.CurrentPrice.ToString(CultureInfo.InvariantCulture)}," +
                                 $"{item.PriceToWin.ToString(CultureInfo.InvariantCulture)}," +
                                 $"{item.Delta.ToString(CultureInfo.InvariantCulture)}," +
                                 $"{item.SuggestedPrice.ToString(CultureInfo.InvariantCulture)}");
                }
            }
        }

        /// <summary>
        /// Quotes a CSV field and doubles inner quotes, so Ab"c becomes "Ab""c"; null or empty
        /// gives an empty unquoted field.
        /// </summary>
        private string Wrap(string input)
        {
            if (string.IsNullOrEmpty(input)) return "";
            return $"\"{input.Replace("\"", "\"\"")}\"";
        }

        /// <summary>
        /// Keeps listings not marked Offline with a price above 0; a missing price fails that
        /// comparison, so Price.Value below always has a value.
        /// </summary>
        public void GenerateOnlineSnapshotFile(string ownListingsPath)
        {
            var ownListings = _reader.ReadExcelFile(ownListingsPath)
                .Where(x => x.Status != "Offline" && x.Price > 0)
                .ToList();

            // Written to the desktop and overwritten on each call.
            string exportPath = Path.Combine(_desktopPath, $"BuyBackPriceView_Import.csv");

            var sb = new System.Text.StringBuilder();
            sb.AppendLine("product_id,listing_id,sku,grade_code,market,price");

            foreach (var entry in ownListings)
            {
                sb.AppendLine($"{entry.ProductId}," +
                              $"{entry.ListingId}," +
                              $"{entry.Sku}," +
                              $"{entry.GradeCode}," +
                              $"{entry.Market}," +
                              $"{entry.Price.Value.ToString(CultureInfo.InvariantCulture)}");
            }

            File.WriteAllText(exportPath, sb.ToString());
        }

        public void DownloadBuyBackListingExcelViaSelenium()
        {

        }
    }
}
