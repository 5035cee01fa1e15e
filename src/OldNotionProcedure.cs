/*
 * Compares order IDs from two Excel workbooks and builds a commission refund report from the IDs
 * that appear in only one of them. Ballern drives the sequence: ComparisonFile and NotionDBFile
 * each open a workbook through Excel interop and collect IDs into fields, GetNonMatchingOrderIds
 * takes the difference both ways, ReadNotionData loads detail rows, and CreateOutPutData sorts
 * matching rows into the data list or typeFormOrderIds. The data list goes to ExcelManager to
 * write a new file, and withdrawal IDs are copied to the clipboard. All state lives in instance
 * fields that are never reset, so a second Ballern call on the same instance appends to the
 * earlier results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.Rest.BMCommissionRefund;


namespace EigenbelegToolAlpha
{
    public class OldNotionProcedure
    {

        #region "Userinputs:"


        /// <summary>
        /// Each append copies into a new array; these are filled by ComparisonFile and
        /// NotionDBFile.
        /// </summary>
        string[] orderIdsComparisonFile = { };
        string[] orderIdsNotionDB = { };
        string[] nonMatchingOrderIds = { };

        string pathNotionDB = "";
        string pathComparisonFile = "";

        string[] typeFormOrderIds = { };
        string[] sscOrderIds = { };

        #endregion

        #region "ExcelApplication: "
        object xlApp, xlWorkbook, xlWorksheet, xlRange;

        #endregion

        #region "Ouput:"

        List<BMCommissionRefundOutput> data = new List<BMCommissionRefundOutput>();

        #endregion

        /// <summary>
        /// Detail rows from the Notion workbook, filled by ReadNotionData and searched by
        /// CreateOutPutData.
        /// </summary>
        List<NotionReturnManagementObject> notionReturnManagementObjects = new List<NotionReturnManagementObject>();

        public OldNotionProcedure(string _pathNotionDB, string _pathComparisonFile)
        {
            this.pathNotionDB = _pathNotionDB;
            this.pathComparisonFile = _pathComparisonFile;
        }


        public void Ballern()
        {

            // Both readers must run before the comparison, because they fill the arrays it reads.
            ComparisonFile();
            NotionDBFile();
            // For example, Notion IDs {A, B} and comparison IDs {B, C} give {A, C}.
            nonMatchingOrderIds = GetNonMatchingOrderIds(orderIdsNotionDB, orderIdsComparisonFile);

            try
            {
                ReadNotionData(pathNotionDB);

                CreateOutPutData(nonMatchingOrderIds);

                sscOrderIds = AdaptOrderIds(sscOrderIds);


                ExcelManager excelManager = new ExcelManager();
                excelManager.CreateNewExcelFileCommissionRefund(data);
            }
            catch (Exception ex)
            {
                // The error is shown and then rethrown, so the clipboard step and success message
                // are skipped.
                MessageBox.Show("Fehler in CreateOutput()" + ex.Message);
                throw;
            }
            SaveOrderIDsToClipboard();
            MessageBox.Show("Erfolreich ausgeführt");

        }

        private void ReadNotionData(string filePath)
        {
            dynamic xlApp = new Microsoft.Office.Interop.Excel.Application();

            // One-based column indexes into the sheet's used range.
            const int OrderId = 2;
            const int State = 5;
            const int ReturnReason = 6;
            const int CommissionRefundReason = 11;
            const int Proof = 13;

            dynamic xlWorkbook = xlApp.Workbooks.Open(filePath);
            dynamic xlWorksheet = xlWorkbook.Worksheets[1];
            dynamic xlRange = xlWorksheet.UsedRange;

            // Row 1 is treated as the header; rows and columns count from the used range's
            // top-left cell.
            for (int row = 2; row <= xlRange.Rows.Count; row++)
            {
                // Missing or empty cells become empty strings through the null-conditional chain.
                notionReturnManagementObjects.Add(new NotionReturnManagementObject()
                {
                    OrderId = xlRange.Cells[row, OrderId]?.Value2?.ToString() ?? string.Empty,
                    State = xlRange.Cells[row, State]?.Value2?.ToString() ?? string.Empty,
                    ReturnReason = xlRange.Cells[row, ReturnReason]?.Value2?.ToString() ?? string.Empty,
                    CommissionRefundReason = xlRange.Cells[row, CommissionRefundReason]?.Value2?.ToString() ?? string.Empty,
                    Proof = xlRange.Cells[row, Proof]?.Value2?.ToString() ?? string.Empty
                });
            }

            // Closes without saving before quitting Excel.
            xlWorkbook.Close(false);
            xlApp.Quit();
        }

        public void CreateOutPutData(string[] orderIdsConcerned)
        {
            foreach (var orderId in orderIdsConcerned)
            {
                // Find returns the first row with this ID; IDs with no Notion row produce nothing.
                var matchingItem = notionReturnManagementObjects.Find(o => o.OrderId == orderId);

                if (matchingItem != null)
                {
                    BMCommissionRefundOutput bmCommissionRefundOutput = new BMCommissionRefundOutput()
                    {
                        OrderId = orderId,
                        Comment = matchingItem.CommissionRefundReason,
                        Proof = matchingItem.Proof
                    };

                    // Only rows in state "Erstattet" are used; withdrawals go to the clipboard
                    // list, everything else into the report.
                    if (matchingItem.State == "Erstattet")
                    {
                        if (matchingItem.ReturnReason == "Withdrawal")
                        {
                            typeFormOrderIds = SaveNewElementToArray(typeFormOrderIds, orderId);
                        }
                        else
                        {
                            data.Add(bmCommissionRefundOutput);
                        }
                    }
                }
            }
        }

        private string[] AdaptOrderIds(string[] input)
        {
            string[] output = new string[] { };

            foreach (var adaptIt in input)
            {
                string item = adaptIt;
                // IDs containing a dot keep their first eight characters, so "12345678.1" becomes
                // "12345678"; an ID shorter than eight characters with a dot makes Substring
                // throw.
                if (adaptIt.Contains("."))
                {
                    item = adaptIt.Substring(0, 8);
                }
                output = SaveNewElementToArray(output, item);

            }

            return output;
        }

        private string[] SaveNewElementToArray(string[] array, string newItem)
        {
            string[] newElement = new[] { newItem };
            // Concat builds a fresh array on every call, so appending n items copies roughly n²/2
            // elements.
            array = array.Concat(newElement).ToArray();
            return array;
        }

        private void SaveOrderIDsToClipboard()
        {
            if (typeFormOrderIds.Length > 0)
            {
                // IDs are joined by a comma plus line break, e.g. "A,\r\nB"; with no IDs the
                // clipboard is left untouched.
                Clipboard.SetText(string.Join(",\r\n", typeFormOrderIds));
            }
        }

        private string[] GetNonMatchingOrderIds(string[] orderIds1, string[] orderIds2)
        {

            // Except also drops duplicates within each side, so each ID appears at most once in
            // the result.
            string[] nonMatchingOrderIds2 = orderIds1.Except(orderIds2).ToArray();
            string[] nonMatchingOrderIds1 = orderIds2.Except(orderIds1).ToArray();
          
            
            return nonMatchingOrderIds2.Concat(nonMatchingOrderIds1).ToArray();

        }

        public void ComparisonFile()
        {

            #region "Open ReadFile"
            dynamic xlApp = new Microsoft.Office.Interop.Excel.Application();
            dynamic xlWorkbook = xlApp.Workbooks.Open(pathComparisonFile);
            dynamic xlWorksheet = xlWorkbook.Worksheets["Commission refunds"];
            dynamic xlRange = xlWorksheet.UsedRange;
            #endregion


            for (int row = 2; row <= xlRange.Rows.Count; row++)
            {


                // Text returns the cell's displayed text, so number formatting shapes the ID;
                // reading stops at the first empty cell in column 1.
                string orderId = xlRange.Rows.Cells[row, 1].Text;
                if (string.IsNullOrEmpty(orderId))
                {
                    break;
                }
                string[] newElement = new[] { orderId };
                orderIdsComparisonFile = orderIdsComparisonFile.Concat(newElement).ToArray();

            }

            xlWorkbook.Close(false);
            xlApp.Quit();
        }
        public void NotionDBFile()
        {

            #region "Open ReadFile"
            dynamic xlApp = new Microsoft.Office.Interop.Excel.Application();
            dynamic xlWorkbook = xlApp.Workbooks.Open(pathNotionDB);
            dynamic xlWorksheet = xlWorkbook.Worksheets["Worksheet"];
            dynamic xlRange = xlWorksheet.UsedRange;
            #endregion


            for (int row = 2; row <= xlRange.Rows.Count; row++)
            {


                string partnerName = xlRange.Rows.Cells[row, 1].Text;

                string orderId = xlRange.Rows.Cells[row, 2].Text;

                // Only BackMarket rows are collected; an empty ID on such a row stops the loop,
                // while empty IDs on other partners' rows do not.
                if (partnerName == "BackMarket")
                {
                    if (string.IsNullOrEmpty(orderId))
                    {
                        break;
                    }
                    string[] newElement = new[] { orderId };
                    orderIdsNotionDB = orderIdsNotionDB.Concat(newElement).ToArray();
                }
            }

            xlWorkbook.Close(false);
            xlApp.Quit();
        }

    }
}
