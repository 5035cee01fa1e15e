/*
 * Turns stored sales-price records into one daily price table per model and storage size, and
 * replaces a Google Sheet with each table. UpdateAllData loads all entries once into a shared
 * list, then calls Execute for every storage option of each listed model. Execute filters that
 * list, picks one price per day and condition, builds a DataTable and hands it to the upload
 * helper. Execute reads only the list filled by UpdateAllData, so calling it beforehand uploads a
 * table with headers only.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Analytics
{
    public class SalesPriceWarehouse
    {
        private BackMarketSalesPricesFetchingService _backMarketSalesPricesFetchingService;
        /// <summary>
        /// Both helpers are created per instance, and this same DBManager backs the fetching
        /// service built in the constructor.
        /// </summary>
        private DBManager dbManager = new DBManager();
        private GoogleAPIHandler GoogleAPIHandler = new GoogleAPIHandler();
        private List<BackMarketSalesPricesFetching> _allData = new List<BackMarketSalesPricesFetching> ();
        /// <summary>
        /// Only these model names are processed; each is looked up in
        /// ProductStorage.modelStorageOptions for its storage sizes.
        /// </summary>
        private string[] concernedModels = new string[]
        {
            "iPhone 8",
            "iPhone 8 Plus",
            "iPhone X",
            "iPhone XS",
            "iPhone XR",
            "iPhone XS Max",
            "iPhone 11",
            "iPhone 11 Pro",
            "iPhone 11 Pro Max",
            "iPhone 12",
            "iPhone 12 mini",
            "iPhone 12 Pro"
        };

        public SalesPriceWarehouse()
        {
            _backMarketSalesPricesFetchingService = new BackMarketSalesPricesFetchingService(dbManager);

        }
        public void UpdateAllData()
        {
            _allData = _backMarketSalesPricesFetchingService.GetAllEntries();
            foreach (string model in concernedModels)
            {
                foreach (int storage in ProductStorage.modelStorageOptions[model])
                {
                    Execute(model, storage);
                }
            }
        }

        /// <summary>
        /// Within a day, the earliest entry by Date wins for each condition, because the ordering
        /// happens before grouping and GroupBy keeps that order; a stored price of 0 becomes null
        /// and so an empty cell.
        /// </summary>
        public void Execute(string model, int storage)
        {
            // Filter, Gruppieren und Mapping der Daten
            var result = _allData
                .Where(e => e.Model == model && e.Storage == storage)
                .OrderBy(e => e.Date)
                .ToList() // Sicherstellen, dass es sich um eine LINQ-to-Objects-Abfrage handelt
                .GroupBy(e => e.Date.Date) // Gruppieren, jetzt wieder im Speicher
                .Select(g =>
                new GroupedData
                {
                    Date = g.Key,
                    FunctionalFlawlessPrice = g.Where(e => e.OpticalCondition == "FUNCTIONAL_FLAWLESS")
                                   .Select(e => e.Price == 0 ? (decimal?)null : e.Price)
                                   .FirstOrDefault(),
                    FunctionalGoodPrice = g.Where(e => e.OpticalCondition == "FUNCTIONAL_GOOD")
                                   .Select(e => e.Price == 0 ? (decimal?)null : e.Price)
                                   .FirstOrDefault(),
                    FunctionalUsedPrice = g.Where(e => e.OpticalCondition == "FUNCTIONAL_USED")
                                   .Select(e => e.Price == 0 ? (decimal?)null : e.Price)
                                   .FirstOrDefault()
                })
                .OrderBy(g => g.Date)
                .ToList();

            // DataTable erstellen
            DataTable resultTable = new DataTable();
            // The columns map as follows: Gut holds FUNCTIONAL_USED, Sehr Gut holds
            // FUNCTIONAL_GOOD and Wie Neu holds FUNCTIONAL_FLAWLESS; the values added per row
            // below follow the same order.
            resultTable.Columns.Add("Datum", typeof(string));
            resultTable.Columns.Add("Zustand Gut", typeof(string));
            resultTable.Columns.Add("Zustand Sehr Gut", typeof(string));
            resultTable.Columns.Add("Zustand Wie Neu", typeof(string));

            foreach (var item in result)
            {
                resultTable.Rows.Add(item.Date.ToShortDateString(), (item.FunctionalUsedPrice != null ? item.FunctionalUsedPrice.ToString() : ""), (item.FunctionalGoodPrice != null? item.FunctionalGoodPrice.ToString(): ""), (item.FunctionalFlawlessPrice != null ? item.FunctionalFlawlessPrice.ToString() : ""));
            }


            // The sheet name joins model and storage, e.g. "iPhone 11" with 64 gives "iPhone 11
            // 64"; the tab Tabellenblatt1 in that sheet is replaced.
            UploadToGoogleSheet(resultTable, $"{model} {storage}");
        }


        private void UploadToGoogleSheet(DataTable data, string sheetName)
        {
            GoogleAPIHandler.ReplaceGoogleSheetWithDataTable(sheetName, "Tabellenblatt1", data);
        }
    }
}
