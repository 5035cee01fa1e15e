/*
 * Prints one goods-assignment label through the bpac document API by loading a template, filling
 * its barcode and text objects, then printing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelGoodsAssignment
    {
        /// <summary>
        /// Resolved against the application base directory, so the template is found regardless of
        /// the working directory.
        /// </summary>
        private static readonly string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"Resources/Labels/GoodsAssignment.lbx");
        public static void Print(string trackingNo, string assignment, bool isHighPrio)
        {
            try
            {
                bpac.Document document = new bpac.Document();
                document.Open(path);
                document.SetPrinter("Brother QL-600", true);
                int index = document.GetBarcodeIndex("barcode");
                document.SetBarcodeData(index, trackingNo);
                // Three lines: the assignment, the current user's short name and the local time of
                // printing.
                document.GetObject("info").Text = assignment + "\r\n" + UserFileManagement.CurrentUserShort + "\r\n" + DateTime.Now.ToShortTimeString();
                document.GetObject("prio").Text = isHighPrio ? "PRIO" : string.Empty;
                // The print job is started, printed and ended in this order before the document is
                // closed.
                document.StartPrint("", bpac.PrintOptionConstants.bpoDefault);
                document.PrintOut(1, bpac.PrintOptionConstants.bpoDefault);
                document.EndPrint();
                document.Close();
            }
            catch (Exception ex)
            {
                // Any exception is only shown to the user, so the caller never learns that
                // printing failed.
                MessageBox.Show("Print Error: " + ex.Message);
            }
        }
    }
}
