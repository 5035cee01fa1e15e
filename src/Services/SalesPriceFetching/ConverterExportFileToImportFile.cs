using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace EigenbelegToolAlpha.Services.SalesPriceFetching
{
    public class ConverterExportFileToImportFile
    {
        public void ProcessEntries()
        {
            // Specify the output path and name
            string outputPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Listingsimport.csv");

            // Show the Choose File Dialog
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // On cancel nothing is read or written.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Read data from Excel file
            var importObjects = ReadExcelFile(openFileDialog.FileName);

            // Write data to CSV file
            WriteToExcel(outputPath, importObjects);
        }

        private void WriteToExcel(string path, List<ImportListingObject> importObjects)
        {
            // Starts a separate spreadsheet application instance that the file is written with.
            dynamic excelApp = new Microsoft.Office.Interop.Excel.Application();

            var wbs = excelApp.Workbooks;

            dynamic wb = wbs.Add();

            dynamic ws1 = wb.Sheets[1];

            ws1.Cells[1, 1] = "ean";
            ws1.Cells[1, 2] = "product_id";
            ws1.Cells[1, 3] = "sku";
            ws1.Cells[1, 4] = "quantity";
            ws1.Cells[1, 5] = "price";
            ws1.Cells[1, 6] = "state";
            ws1.Cells[1, 7] = "currency";
            // Column 1 holds the EAN; text format keeps leading zeros and stops long codes turning
            // into scientific notation.
            ws1.Columns[1].NumberFormat = "@";

            int counter = 2;
            foreach (var importObject in importObjects)
            {
                ws1.Cells[counter, 1] = importObject.EAN;
                ws1.Cells[counter, 2] = importObject.ProductId;
                ws1.Cells[counter, 3] = importObject.SKU;
                ws1.Cells[counter, 4] = importObject.Quantity;
                ws1.Cells[counter, 5] = importObject.Price;
                ws1.Cells[counter, 6] = importObject.State;
                ws1.Cells[counter, 7] = importObject.Currency;
                counter++;
            }

            // The workbook is saved in CSV format to match the .csv file name.
            wb.SaveAs(path, Microsoft.Office.Interop.Excel.XlFileFormat.xlCSV);
            wb.Close();
            // Quit ends the hidden instance; if an earlier call throws, that instance is left
            // running.
            excelApp.Quit();
        }

        public List<ImportListingObject> ReadExcelFile(string filePath)
        {
            dynamic excelApp = new Microsoft.Office.Interop.Excel.Application();
            dynamic wbs = excelApp.Workbooks.Open(filePath);
            dynamic ws1 = wbs.Sheets[1];

            //DEFINE YOU RANGE 
            Microsoft.Office.Interop.Excel.Range usedrange = ws1.UsedRange;

            //LOOP THROUGH EACH ROW OF THE WORKSHEET
            var RowCount = usedrange.Rows.Count;

            var resultList = new List<ImportListingObject>();

            //LOOP THROUGH EACH ROW OF THE SELECTED RANGE
            for (int i = 2; i <= RowCount; i++)
            {
                string language = usedrange.Cells[i, 10].Value?.ToString();
                // An empty quantity cell gives null, and Convert.ToInt32 turns null into 0, so
                // such rows are skipped; non-numeric text throws instead.
                int rowUsed = Convert.ToInt32(usedrange.Cells[i, 17].Value?.ToString());
                string condition = usedrange.Cells[i, 27].Value?.ToString();
                // Only rows whose language is exactly "de-de" with a non-zero quantity and a grade
                // that translationCondition maps are kept; the match is case-sensitive.
                if (language == "de-de" && rowUsed != 0 && condition != null && translationCondition.ContainsKey(condition))
                {
                    string title = (usedrange.Cells[i, 23].Value?.ToString());

                    // Both results are discarded here, so the title has no effect on the imported
                    // values.
                    ExtractModelFromTitle(title);
                    ExtractStorageFromTitle(title);

                    ImportListingObject importListingObject = new ImportListingObject()
                    {
                        EAN = usedrange.Cells[i, 8].Value?.ToString(), //Column 8 = EAN
                        ProductId = usedrange.Cells[i, 1].Value?.ToString(), //Column 1 = Product ID
                        SKU = usedrange.Cells[i, 18].Value?.ToString(), //Column 18 = SKU
                        Quantity = Convert.ToInt32(usedrange.Cells[i, 17].Value?.ToString()), //Column 17 = Quantity
                        Price = "2000.00",
                        State = translationCondition[condition],
                        Currency = "EUR",
                    };

                    resultList.Add(importListingObject);
                }

            }

            //Cleanup
            wbs.Close(false); // Ensure changes are discarded
            excelApp.Quit();


            return resultList;
        }

        /// <summary>
        /// Returns the part of the title before the word that precedes the first "GB", e.g. "Phone
        /// 12 128GB Black" becomes "Phone 12".
        /// </summary>
        private string ExtractModelFromTitle(string title)
        {
            if (title == null)
            {
                return null;
            }

            // Find the position of "GB" in the string
            int gbIndex = title.IndexOf("GB", StringComparison.OrdinalIgnoreCase);

            // If "GB" is not found, return the trimmed title
            if (gbIndex == -1)
            {
                return title?.Trim();
            }

            // Find the space before the number preceding "GB"
            int spaceBeforeNumber = title.LastIndexOf(' ', gbIndex - 1);

            // If no space is found, return the trimmed title
            if (spaceBeforeNumber == -1)
            {
                return title?.Trim();
            }

            // Extract the substring from the start of the title to the space before the number
            string model = title.Substring(0, spaceBeforeNumber).Trim();

            return model;
        }

        /// <summary>
        /// Returns the digits of the first whole-word number followed by GB, e.g. "256 GB" gives
        /// "256", or an empty string.
        /// </summary>
        private string ExtractStorageFromTitle(string title)
        {
            if (title == null)
            {
                return "";
            }

            // Regular expression to match a number followed by "GB"
            Match match = Regex.Match(title, @"\b(\d+)\s*GB\b", RegexOptions.IgnoreCase);

            if (match.Success)
            {
                // Return the numeric part of the match
                return match.Groups[1].Value.Trim();
            }

            // If no match found, return empty string
            return "";
        }

        /// <summary>
        /// Maps export condition grades to import state codes; keys are matched exactly, case
        /// included.
        /// </summary>
        public Dictionary<string, string> translationCondition = new Dictionary<string, string>()
    {
        {"SHINY", "0"},
        {"GOLD", "2"},
        {"BRONZE", "3"},
        {"SILVER", "3"},
        {"STALLONE", "3"},
    };
    }
}
