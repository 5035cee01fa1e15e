/*
 * Prints one B2BSparePartReturn label on the Brother QL-600, writing the caller's text unchanged
 * into the template's "content" object. Exceptions from any step are caught and shown in a message
 * box rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class LabelB2BSparePartReturn
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/B2BSparePartReturn.lbx");
        public static void Print(string content)
        {
            try
            {
                string CurrentUser = UserFileManagement.CurrentUser;
                DBManager dBManager = new DBManager();
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                doc.GetObject("content").Text = content;
                // StartPrint and EndPrint bracket the job. PrintOut between them queues exactly
                // one copy, and Close follows.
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
