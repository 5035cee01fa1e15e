/*
 * Prints one return label on the Brother QL-600 with the return's id as its barcode, the order
 * number looked up from the database, the FMI status and today's date as the receiving date. The
 * order lookup runs before the try block, so its failures propagate to the caller, while printing
 * errors are shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    class LabelReturn
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/Return.lbx");

        public static void Print(EigenbelegToolAlpha.Objects.Return returnObject)
        {
            DBManager dbManager = new DBManager();
            string orderId = dbManager.ExecuteQueryWithResultString("Order", "OrderId", "Id", returnObject.OrderId.ToString());

            try
            {
                string CurrentUser = UserFileManagement.CurrentUser;
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                string generateDate = DateTime.Now.ToShortDateString() + " by " + CurrentUser;
                int Index = doc.GetBarcodeIndex("barcode");
                // The barcode holds the return's own Id, not the order number.
                doc.SetBarcodeData(Index, returnObject.Id.ToString());
                doc.GetObject("orderId").Text = "Retoure: " + orderId;
                // The receiving date is the print date, not a stored value.
                doc.GetObject("info").Text = string.Format($"FMI Status: {returnObject.IsFMIOn}") + "\r\n" + "Empfangen: " + DateTime.Now.ToShortDateString();
                doc.StartPrint("", bpac.PrintOptionConstants.bpoDefault);
                doc.PrintOut(1, bpac.PrintOptionConstants.bpoDefault);
                doc.EndPrint();
                doc.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Print Error: " + ex.Message);
            }
        }
    }
}
