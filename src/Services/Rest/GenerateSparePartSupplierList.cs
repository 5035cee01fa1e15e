/*
 * Builds a reorder list for spare parts. Main asks the user for a file, and ReadSparePartsFromFile
 * turns it into SparePartInput rows using either the delimited reader or the Excel reader. Each
 * row is looked up in the MatchingTableSparePartSupplierLink table to get a minimum quantity and a
 * supplier link. The shortfall below that minimum becomes the order quantity, and each result is
 * collected in sparePartOutputList. CreateOutputFile then writes the list to a new workbook on the
 * desktop through Excel interop, so it has to run after the list is filled.
 */
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class GenerateSparePartSupplierList
    {
        /// <summary>
        /// Main appends one entry per input row, and CreateOutputFile writes every entry in the
        /// order it was added.
        /// </summary>
        private List<SparePartOutput> sparePartOutputList = new List<SparePartOutput>();

        private DBManager dB = new DBManager();
        public void Main()
        {
            OpenFileDialog of = new OpenFileDialog();
            if (of.ShowDialog() != DialogResult.OK)
            {
                return;
            }
			if (!of.CheckFileExists)
			{
				MessageBox.Show("Datei existiert nicht");
				return;
			}
            // The reader is chosen from the file's content, not its extension.
            var sparePartsInput = ReadSparePartsFromFile(of.FileName);


            foreach (var sparePartInput in sparePartsInput)
            {
                MatchingTableSparePartSupplierLink matchingData = GetMatchingData(sparePartInput);

                // A count that is not an integer, such as an empty cell, is treated as zero stock.
                int currentStock = int.TryParse(sparePartInput.Anzahl, out var a) ? a : 0;
                // With no matching supplier row the minimum is 0, so the order quantity comes out
                // as 0 and the link is written as "N/A".
                int minStock = matchingData?.MinQuantity ?? 0;

                int quantityToOrder = GetQuantityToOrder(currentStock, minStock);

                var output = new SparePartOutput
                {
                    Anzahl = quantityToOrder.ToString(),
                    Modell = sparePartInput.Modell,
                    Part = sparePartInput.Part,
                    Link = matchingData?.Link ?? "N/A"
                };

                sparePartOutputList.Add(output);
            }

            CreateOutputFile();

            MessageBox.Show("Erfolgreich erstellt.");
        }

        /// <summary>
        /// Returns how many units bring stock up to the minimum: stock 3 with minimum 5 gives 2,
        /// while stock 7 with minimum 5 gives 0, so the result is never negative.
        /// </summary>
        private int GetQuantityToOrder(int currentStock, int minStock)
        {
            if (currentStock >= minStock)
            {
                return 0;
            }

            return minStock - currentStock;
        }

        /// <summary>
        /// Row 1 holds the headers and the data starts at row 2, because Excel interop cell indices
        /// start at 1.
        /// </summary>
        public void CreateOutputFile()
        {
            string outputPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                "SparePartsOutput.xlsx");

            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook wb = excelApp.Workbooks.Add();

            Excel.Worksheet orderWorksheet = (Excel.Worksheet)wb.Worksheets[1];

            // Header Row
            orderWorksheet.Cells[1, 1] = "Menge";
            orderWorksheet.Cells[1, 2] = "Modell";
            orderWorksheet.Cells[1, 3] = "Artikel";
            orderWorksheet.Cells[1, 4] = "Link";

            // Fill Data
            for (int i = 0; i < sparePartOutputList.Count; i++)
            {
                // List index i maps to sheet row i + 2, which skips the header row.
                orderWorksheet.Cells[i + 2, 1] = sparePartOutputList[i].Anzahl;
                orderWorksheet.Cells[i + 2, 2] = sparePartOutputList[i].Modell;
                orderWorksheet.Cells[i + 2, 3] = sparePartOutputList[i].Part;
                orderWorksheet.Cells[i + 2, 4] = sparePartOutputList[i].Link;
            }

            // Saving comes before Close, then Quit ends the Excel instance that was started above.
            wb.SaveAs(outputPath);
            wb.Close();
            excelApp.Quit();
        }

        /// <summary>
        /// Builds the SQL text with both values escaped, then maps the first returned row to an
        /// entry, or returns null when no row matches.
        /// </summary>
        private MatchingTableSparePartSupplierLink GetMatchingData(SparePartInput sparePartInput)
        {
            string queryDetails =
                "SELECT * " +
                "FROM `MatchingTableSparePartSupplierLink` " +
                $"WHERE `Modell` = '{EscapeSqlValue(sparePartInput.Modell)}' " +
                $"AND `Part` = '{EscapeSqlValue(sparePartInput.Part)}'";

            var data = dB.GetDataTable(queryDetails);

            // When several rows match, only the first is used. A MinQuantity that does not parse
            // as an integer becomes 1.
            if (data.Rows.Count > 0)
            {
                var entry = new MatchingTableSparePartSupplierLink
                {
                    Modell = data.Rows[0]["Modell"].ToString(),
                    Part = data.Rows[0]["Part"].ToString(),
                    Link = data.Rows[0]["Link"].ToString(),
                    MinQuantity = int.TryParse(data.Rows[0]["MinQuantity"].ToString(), out var a) ? a : 1
                };

                return entry;
            }

            return null;
        }

        /// <summary>
        /// Doubles backslashes and single quotes so a value stays inside its quoted SQL literal:
        /// O'Brien becomes O''Brien. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Recognises a workbook by its leading bytes: a ZIP container (xlsx) or an OLE compound
        /// document (xls).
        /// </summary>
        private static bool IsExcelWorkbook(string filePath)
        {
            var header = new byte[4];
            using (var stream = System.IO.File.OpenRead(filePath))
            {
                stream.Read(header, 0, header.Length);
            }

            return (header[0] == 0x50 && header[1] == 0x4B && header[2] == 0x03 && header[3] == 0x04)
                || (header[0] == 0xD0 && header[1] == 0xCF && header[2] == 0x11 && header[3] == 0xE0);
        }

        /// <summary>
        /// Files with a workbook header go straight to the Excel reader. Otherwise, an empty file
        /// or an empty first line yields an empty list. A first line containing a comma or a
        /// semicolon sends the file to the delimited reader, and any other text file goes to the
        /// Excel reader.
        /// </summary>
        public List<SparePartInput> ReadSparePartsFromFile(string filePath)
        {
            var spareParts = new List<SparePartInput>();
            if (IsExcelWorkbook(filePath))
            {
                return ReadExcelFile(filePath);
            }

            var firstLine = System.IO.File.ReadLines(filePath).FirstOrDefault();

            if (string.IsNullOrEmpty(firstLine))
            {
                return spareParts;
            }

            // Determine whether the file is CSV or Excel by checking for delimiters in the first line
            if (firstLine.Contains(",") || firstLine.Contains(";"))
            {
                // Read as a CSV file
                spareParts = ReadDelimitedFile(filePath);
            }
            else
            {
                // Assume it's an Excel file, as the first row did not contain CSV delimiters
                spareParts = ReadExcelFile(filePath);
            }

            return spareParts;
        }

        private List<SparePartInput> ReadDelimitedFile(string filePath)
        {
            var spareParts = new List<SparePartInput>();
            // The comma wins whenever the first line contains one. A header with both a comma and
            // a semicolon is therefore split on commas.
            char delimiter = System.IO.File.ReadLines(filePath).First().Contains(",") ? ',' : ';';

            using (var reader = new System.IO.StreamReader(filePath))
            using (var parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(reader))
            {
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                parser.SetDelimiters(delimiter.ToString());
                // Quoted fields may contain the delimiter. Any quote characters left at the edges
                // are trimmed again below.
                parser.HasFieldsEnclosedInQuotes = true;

                // Skip header row if present
                if (!parser.EndOfData) parser.ReadFields();

                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    // Rows with fewer than six fields are skipped silently. Columns beyond the
                    // sixth are ignored.
                    if (fields != null && fields.Length >= 6) // Ensure we have enough columns
                    {
                        spareParts.Add(new SparePartInput
                        {
                            Anzahl = fields[0].Trim('\"'),
                            Modell = fields[1].Trim('\"'),
                            Part = fields[2].Trim('\"'),
                            Status = fields[3].Trim('\"'),
                            LastEditedTime = fields[4].Trim('\"'),
                            Note = fields[5].Trim('\"')
                        });
                    }
                }
            }

            return spareParts;
        }

        /// <summary>
        /// Relies on ExcelManager returning a table whose columns are named Anzahl, Modell, Part,
        /// Status, Last edited time and Note. Looking up a column name the table lacks throws.
        /// </summary>
        private List<SparePartInput> ReadExcelFile(string filePath)
        {
            var spareParts = new List<SparePartInput>();

            ExcelManager excelManager = new ExcelManager();
            var tableContent = excelManager.ReadDataFromExcel(filePath);

            // An empty table returns an empty list, so Main writes a workbook with only the header
            // row.
            if (tableContent.Rows.Count > 0)
            {
                foreach (System.Data.DataRow row in tableContent.Rows)
                {
                    var entry = new SparePartInput
                    {
                        Anzahl = row["Anzahl"].ToString(),
                        Modell = row["Modell"].ToString(),
                        Part = row["Part"].ToString(),
                        Status = row["Status"].ToString(),
                        LastEditedTime = row["Last edited time"].ToString(),
                        Note = row["Note"].ToString()
                    };

                    spareParts.Add(entry);
                }
            }

            return spareParts;
        }
    }
}
