/*
 * Builds one report row for each return created in a date range and writes the rows into an
 * existing Excel workbook. Execute runs GetData, which looks up each return's device, buy-back
 * order, spare parts and sales order. It then runs WriteToExcel, which fills the raw data sheet,
 * saves the workbook and quits Excel.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Objects;
using System.Data;

namespace EigenbelegToolAlpha.Services.Analytics
{
    public class ReturnDataAnalytics
    {
        // Excel object references.
        private Microsoft.Office.Interop.Excel.Application xlApp;
        private Workbook xlWorkbook;
        private Worksheet xlWorksheet;

        // user filter/customization
        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// The constructor builds all five services around the single dBManager below, so they
        /// share one database manager.
        /// </summary>
        ReturnService returnService;
        DeviceService deviceService;
        SparePartService sparePartService;
        OrderService orderService;
        BuyBackOrderService buyBackOrderService;
        DBManager dBManager = new DBManager();

        /// <summary>
        /// Working state for a single return: GetData overwrites these on each loop pass, and the
        /// helper methods read spareParts from the current pass.
        /// </summary>
        Device device;
        Objects.Order order;
        System.Data.DataTable spareParts;
        BuyBackOrderOwnSystem buyBackOrder;

        public ReturnDataAnalytics(DateTime startDate, DateTime endDate)
        {
            _startDate = startDate;
            _endDate = endDate;
            returnService = new ReturnService(dBManager);
            deviceService = new DeviceService(dBManager);
            sparePartService = new SparePartService(dBManager);
            buyBackOrderService = new BuyBackOrderService(dBManager);
            orderService = new OrderService(dBManager);
        }

        public void Execute()
        {
            List<OutputData> data = GetData();
            WriteToExcel(data);
            MessageBox.Show("Erfolgreich ausgeführt.");
        }

        public void WriteToExcel(List<OutputData> data)
        {
            try
            {
                // The desktop path plus a fixed name gives a path ending in Desktop\Return
                // Analytics.xlsx. The workbook must already exist, because it is opened, not
                // created.
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\";
                string filePath = desktopPath + "Return Analytics" + ".xlsx";

                // Check if the file exists, then open it
                if (!File.Exists(filePath))
                {
                    MessageBox.Show("Die Datei Sales Data Analytics existiert nicht.");
                    return;
                }

                xlApp = new Microsoft.Office.Interop.Excel.Application();

                xlWorkbook = xlApp.Workbooks.Open(filePath);

                // A missing sheet with this name raises an exception, which the catch below turns
                // into a message box.
                xlWorksheet = xlWorkbook.Sheets["raw data"];

                // Row 1 is never written.
                int startRow = 2;

                InsertData(startRow, data);

                // Save and close the workbook
                xlWorkbook.Save();
                xlWorkbook.Close();

                // Quit Excel.
                xlApp.Quit();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Return Analytics Fehler beim Bearbeiten der Excel-Datei: " + ex.Message);
            }
        }

        private void InsertData(int startRow, List<OutputData> data)
        {
            // List index i goes to sheet row startRow + i, so index 0 lands in row 2 and index 3
            // in row 5. A null entry leaves its row blank and does not shift later rows up.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i] != null)
                {
                    xlWorksheet.Cells[startRow + i, 1].Value = data[i].Model?.ToString() ?? ""; 
                    xlWorksheet.Cells[startRow + i, 2].Value = data[i].PurchaseGrade?.ToString() ?? "";
                    xlWorksheet.Cells[startRow + i, 3].Value = data[i].MarketPlace?.ToString() ?? "";
                    xlWorksheet.Cells[startRow + i, 4].Value = data[i].IsNewDisplayBuiltIn ? "Yes" : "No";
                    xlWorksheet.Cells[startRow + i, 5].Value = data[i].IsAnySparePartBuiltIn ? "Yes" : "No";
                    xlWorksheet.Cells[startRow + i, 6].Value = data[i].Display?.ToString() ?? "";
                }
            }
        }

        public List<OutputData> GetData()
        {
            List<OutputData> returnAnalyticsList = new List<OutputData>();

            // Both bounds are inclusive and compare full DateTime values, so an end date at
            // midnight leaves out returns created later that day.
            List<Return> returns = returnService.GetAllReturnsAsList("","").Where(row => row.DateCreatead >= _startDate && row.DateCreatead <= _endDate).ToList();

            foreach (var ret in returns)
            {
                device = deviceService.GetDeviceById(ret.DeviceId);
                // The device's TransactionId links the return to its purchase. A null result
                // leaves the grade empty.
                buyBackOrder = buyBackOrderService.GetBuyBackOrderByTransactionId(device.TransactionId);
                spareParts = deviceService.GetSparePartsForDevice(device.Id);
                order = orderService.GetOrderById(Convert.ToInt32(ret.OrderId));

                string grade = "";

                if (buyBackOrder != null)
                {
                    grade = buyBackOrder.BuyBackGrade.ToString();
                }

                // The three helper calls read the spareParts value assigned above for this return,
                // so they must stay after that assignment.
                returnAnalyticsList.Add(new OutputData
                {
                    Model = device.Model,
                    PurchaseGrade = grade,
                    MarketPlace = order.SalesChannel,
                    IsNewDisplayBuiltIn = IsNewDisplayBuiltIn(),
                    IsAnySparePartBuiltIn = IsAnySparePartBuiltIn(),
                    Display = GetDisplaySparePart()
                });
            }
            return returnAnalyticsList;
        }
        /// <summary>
        /// True when any row's Type contains Display. The match is case-sensitive, a null Type
        /// counts as no match, and a null table gives false.
        /// </summary>
        private bool IsNewDisplayBuiltIn()
        {
            if (spareParts != null)
            {
                return spareParts.AsEnumerable().Any(row => row.Field<string>("Type")?.Contains("Display") ?? false);
            }
            return false;
        }

        /// <summary>
        /// True when the table has at least one row of any type.
        /// </summary>
        private bool IsAnySparePartBuiltIn()
        {
            if (spareParts.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Takes the first row whose Type contains Display and joins Type, Brand and Quality with
        /// spaces. A null field turns into nothing, so Display, null, A gives "Display  A". Returns
        /// an empty string when no such row is found.
        /// </summary>
        private string GetDisplaySparePart()
        {
            if (spareParts != null)
            {
                var displayRow = spareParts.AsEnumerable().FirstOrDefault(row => row.Field<string>("Type")?.Contains("Display") ?? false);
                if (displayRow != null)
                {
                    string type = displayRow.Field<string>("Type");
                    string brand = displayRow.Field<string>("Brand");
                    string quality = displayRow.Field<string>("Quality");
                    return $"{type} {brand} {quality}";
                }
            }
            return string.Empty;
        }
    }
}
