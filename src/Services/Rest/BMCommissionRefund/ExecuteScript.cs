/*
 * Builds the list of refunded BackMarket returns that may qualify for a commission refund, leaves
 * out order ids already listed in the "Commission refunds" sheet of a comparison workbook, and
 * hands the rest to ExcelManager to write a new file. Main runs the steps in a fixed order because
 * the filter in Main and TypeFormStuff both read the id list loaded from the workbook. Refunded
 * returns with reason 'Widerruf' take a separate path: their unprocessed order ids go to the
 * clipboard instead. Each database row's internal order id is resolved through OrderService to the
 * order's external OrderId string.
 */
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Rest.BMCommissionRefund
{
    public class ExecuteScript
    {
        ReturnService returnService;
        List<string> orderIdsAlreadyProcessed;
        DBManager DBManager = new DBManager();
        ExcelManager excel = new ExcelManager();

        string _pathComparionFile;
        OrderService orderService;
        /// <summary>
        /// ReturnService and OrderService get the same DBManager instance that the queries here
        /// use.
        /// </summary>
        public ExecuteScript(string pathComparisonFile)
        {
            _pathComparionFile = pathComparisonFile;


            returnService = new ReturnService(DBManager);
            orderService = new OrderService(DBManager);
        }
        public void Main()
        {
            // This must run before TypeFormStuff, which calls Contains on this field and would
            // throw on null.
            orderIdsAlreadyProcessed = GetOrderIdsComparisonFile();

            List<BMCommissionRefundOutput> stuff = GetOrderIdsConcerned();

            // Matching is an exact string comparison against the texts read from the sheet's first
            // column.
            stuff = stuff.Where(item => !orderIdsAlreadyProcessed.Contains(item.OrderId)).ToList();
            TypeFormStuff();
            excel.CreateNewExcelFileCommissionRefund(stuff);
            MessageBox.Show("Erfolgreich ausgeführt.");
        }

        private void TypeFormStuff()
        {
            string query = @"SELECT r.*, o.OrderId AS OrderId FROM `Return` r JOIN `Order` o ON r.OrderId = o.Id WHERE r.MainReturnReason = 'Widerruf' AND r.State = 'Erstattet'AND o.SalesChannel = 'BackMarket'";
            DataTable dataTable = DBManager.GetDataTable(query);

            List<string> orderIds = new List<string>();


            foreach (DataRow item in dataTable.Rows)
            {
                // r.* comes first, so the OrderId column is the return's internal order id; the
                // alias o.OrderId gets another column name.
                Order order = orderService.GetOrderById(Convert.ToInt32(item["OrderId"].ToString()));

                if (!orderIdsAlreadyProcessed.Contains(order.OrderId))
                {
                    orderIds.Add(order.OrderId);
                }
            }

            // Ids are joined with a comma and line break, so "A" and "B" become "A,\r\nB". The
            // true argument keeps the data on the clipboard after the program exits.
            Clipboard.SetDataObject(String.Join(",\r\n", orderIds), true);

        }

        private List<BMCommissionRefundOutput> GetOrderIdsConcerned()
        {
            List<BMCommissionRefundOutput> orderIds = new List<BMCommissionRefundOutput>();

            // The aliases come before r.* and o.*, so item["OrderId"] reads the internal order id.
            // The join makes it equal to r.OrderId anyway.
            string query = @"SELECT r.Id AS ReturnId, o.Id AS OrderId, r.*, o.* FROM `Return` r JOIN `Order` o ON r.OrderId = o.Id WHERE r.State = 'Erstattet' AND r.MainReturnReason != 'Widerruf' AND o.SalesChannel = 'BackMarket'";
            DataTable dataTable = DBManager.GetDataTable(query);

            foreach (DataRow item in dataTable.Rows)
            {
                Order order = orderService.GetOrderById(Convert.ToInt32(item["OrderId"].ToString()));

                orderIds.Add(new BMCommissionRefundOutput() { OrderId = order.OrderId, Comment = item["CommentCommissionRefund"].ToString(), Proof = item["ProofLinkCommissionRefund"].ToString() });
            }
            return orderIds;
        }

        private List<string> GetOrderIdsComparisonFile()
        {
            List<string> orderIds = new List<string>();

            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            dynamic workbook = null;

            try
            {
            workbook = excelApp.Workbooks.Open(_pathComparionFile);
            dynamic worksheet = workbook.Worksheets["Commission refunds"];

            dynamic usedRange = worksheet.UsedRange;

            // Row 1 is skipped as the header, assuming the used range starts at the top of the
            // sheet. Cells are addressed relative to the used range, and blank cells are ignored.
            for (int row = 2; row <= usedRange.Rows.Count; row++)
            {
                // Text returns the cell's displayed text rather than its raw value.
                string value = Convert.ToString(usedRange.Rows.Cells[row, 1].Text);

                if (!string.IsNullOrEmpty(value))
                {
                    orderIds.Add(value);
                }
            }
            }
            finally
            {
            // Close and Quit run also when opening or reading the sheet throws, so Excel does not keep running.
            if (workbook != null)
                workbook.Close(false);
            excelApp.Quit();
            }

            return orderIds;


        }
    }

    public class NotionReturnManagementObject
    {
        public string OrderId { get; set; }
        public string State { get; set; }
        public string ReturnReason { get; set; }
        public string CommissionRefundReason { get; set; }
        public string Proof { get; set; }
    }
}
