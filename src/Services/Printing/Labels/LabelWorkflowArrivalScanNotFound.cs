/*
 * Prints one label from the WarenannahmeSonderfälle template on the Brother QL-600, writing the
 * caller's text unchanged into its "content" object. Exceptions from any step are caught and shown
 * in a message box rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelWorkflowArrivalScanNotFound
    {
        /// <summary>
        /// The template file name contains an umlaut, so the file on disk must match it exactly.
        /// </summary>
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/WarenannahmeSonderfälle.lbx");
        public static void Print(string content)
        {
            try
            {
                string CurrentUser = UserFileManagement.CurrentUser;
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                doc.GetObject("content").Text = content;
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
