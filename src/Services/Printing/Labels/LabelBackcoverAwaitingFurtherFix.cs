/*
 * Prints one BackcoverAwaitingFurtherFix label on the Brother QL-600 with the device name above
 * the supplied information. Exceptions from any step are caught and shown in a message box rather
 * than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelBackcoverAwaitingFurtherFix
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/BackcoverAwaitingFurtherFIx.lbx");

        public static void Print(string information, string device)
        {
            try
            {
                string CurrentUser = UserFileManagement.CurrentUser;
                DBManager dBManager = new DBManager();
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                // The device comes first, so ("Backcover cracked", "iPhone 12") prints "iPhone
                // 12", a line break, then "Backcover cracked".
                doc.GetObject("information").Text = device + "\r\n" + information;
                doc.StartPrint("", bpac.PrintOptionConstants.bpoDefault);
                // Each call prints one copy.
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
