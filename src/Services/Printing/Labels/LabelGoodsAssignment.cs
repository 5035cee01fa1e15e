/*
 * Prints one goods-assignment label on the Brother QL-600 with a barcode of the tracking number, a
 * three-line info block and an optional priority flag. Exceptions from any step are caught and
 * shown in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelGoodsAssignment
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/GoodsAssignment.lbx");

        public static void Print(string trackingNo, string assignment, bool isHighPrio)
        {
            try
            {
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                int Index = doc.GetBarcodeIndex("barcode");
                doc.SetBarcodeData(Index, trackingNo);
                // The lines are the assignment, the current user's short name and the print time,
                // for example "Repair\r\nAB\r\n14:05", with the time in the current culture's
                // short format.
                doc.GetObject("info").Text = assignment + "\r\n" + UserFileManagement.CurrentUserShort + "\r\n" + DateTime.Now.ToShortTimeString(); ;
                // A normal-priority label gets an empty text instead of "PRIO".
                doc.GetObject("prio").Text = isHighPrio ? "PRIO" : string.Empty;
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
