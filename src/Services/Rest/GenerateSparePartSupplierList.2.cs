/*
 * Reads a delimited text file of spare parts that the user picks, looks up a supplier link for
 * each model and part pair in a MySQL table, and writes the results to an Excel workbook on the
 * desktop. Main drives the flow: ReadSparePartsFromFile parses the rows, GetLink queries the
 * database once per row, and the results build up in sparePartOutputList, which CreateOutputFile
 * then writes out. The list is an instance field, so entries from an earlier Main call on the same
 * object stay in it.
 */
using ClosedXML.Excel;
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.Services.Windows;
using MySql.Data.MySqlClient;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using static EigenbelegToolAlpha.SparePartAPIService;
using Excel = Microsoft.Office.Interop.Excel;
namespace EigenbelegToolAlpha.Services.Rest
{
    public class GenerateSparePartSupplierList
    {
        public void Main()
        {
            // Erstellen Sie ein OpenFileDialog-Objekt
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Zeigen Sie das Dialogfenster an
            openFileDialog.ShowDialog();

            // Überprüfen Sie, ob eine Datei ausgewählt wurde
            if (!openFileDialog.CheckFileExists || !File.Exists(openFileDialog.FileName))
            {
                // A cancelled dialog leaves no existing file name, so it also ends here.
                MessageBox.Show("Datei existiert nicht");
                return;
            }
            var sparePartInputList = ReadSparePartsFromFile(openFileDialog.FileName);
            foreach (var sparePartInput in sparePartInputList)
            {
                SparePartOutput sparePartOutput = new SparePartOutput()
                {
                    Anzahl = sparePartInput.Anzahl,
                    Modell = sparePartInput.Modell,
                    Part = sparePartInput.Part,
                    Link = GetLink(sparePartInput),
                };
                // Output rows keep the order of the input rows.
                sparePartOutputList.Add(sparePartOutput);
            }
            CreateOutputFile();
            MessageBox.Show("Erfolgreich erstellt.");
        }
        public void CreateOutputFile()
        {
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "SparePartsOutput.xlsx");

            // The workbook is built late-bound through Excel COM interop, so Excel must be
            // installed.
            dynamic excelApplication = new Excel.Application();
            var excelWorkbook = excelApplication.Workbooks.Add();
            var excelSheet = excelWorkbook.Worksheets[1];
            excelSheet.Cells[1, 1] = "Anzahl";
            excelSheet.Cells[1, 2] = "Modell";
            excelSheet.Cells[1, 3] = "Part";
            excelSheet.Cells[1, 4] = "Link";
            // Row 1 holds the headers and worksheet indices start at 1, so list item i goes to
            // sheet row i + 2. For example, the first item lands in row 2.
            for (int i = 0; i < sparePartOutputList.Count; i++)
            {
                excelSheet.Cells[i + 2, 1] = sparePartOutputList[i].Anzahl;
                excelSheet.Cells[i + 2, 2] = sparePartOutputList[i].Modell;
                excelSheet.Cells[i + 2, 3] = sparePartOutputList[i].Part;
                excelSheet.Cells[i + 2, 4] = sparePartOutputList[i].Link;
            }
            excelWorkbook.SaveAs(filePath);
            excelWorkbook.Close();
            excelApplication.Quit();
        }
        private List<SparePartOutput> sparePartOutputList = new List<SparePartOutput>();
        private DBManager dB = new DBManager();
        private string GetLink(SparePartInput sparePartInput)
        {
            // Null Modell or Part values are matched as empty strings, and both values are escaped
            // before they are joined into the query.
            var sql = "SELECT * FROM `MatchingTableSparePartSupplierLink`" +
                "WHERE `Modell` = '" + MySqlHelper.EscapeString(sparePartInput.Modell ?? "") + "' " +
                "AND `Part` = '" + MySqlHelper.EscapeString(sparePartInput.Part ?? "") + "'";
            var result = dB.GetDataTable(sql);
            // Only the first matching row's Link is used. Each missing pair shows its own message
            // box and gets "N/A".
            if(result.Rows.Count > 0)
            {
                return result.Rows[0]["Link"].ToString();
            } else
            {
                MessageBox.Show("Für " + sparePartInput.Modell + " " + sparePartInput.Part
                    + " leider kein Link hinterlegt.");
                return "N/A";
            }
        }
        public List<SparePartInput> ReadSparePartsFromFile(string filePath)
        {
            List<SparePartInput> spareParts = new List<SparePartInput>();

            var lines = File.ReadAllLines(filePath);
            if (lines.Length < 2) { return spareParts; }

            // The delimiter is detected once from the first data line and used for every line.
            char delimiter = DetectDelimiter(lines[1]);
            for (int i = 1; i < lines.Length; i++)
            {
                var data = lines[i].Split(delimiter);
                // Lines with fewer than six fields are skipped silently, and any extra fields are
                // ignored.
                if (data.Length < 6) { continue; }
                SparePartInput sparePart = new SparePartInput
                {
                    Anzahl = data[0],
                    Modell = data[1],
                    Part = data[2],
                    Status = data[3],
                    LastEditedTime = data[4],
                    Note = data[5]
                };
                spareParts.Add(sparePart);
            }
            return spareParts;
        }

        private char DetectDelimiter(string line)
        {
            char[] delimiters = new[] { ';', '\t', '|', ',' };
            // Picks the candidate that occurs most often. OrderByDescending is stable, so ties go
            // to the earlier array entry. For "2;A,B;C", ';' counts 2 and ',' counts 1, so ';'
            // wins. If no candidate appears at all, ';' is returned.
            return delimiters.OrderByDescending(d => line.Count(c => c == d))
                             .FirstOrDefault();
        }
    }
}
