/*
 * Prints one AwaitingSparePart label on the Brother QL-600 with a fixed German heading above the
 * caller's text. Exceptions from opening, filling or printing are shown in a message box instead
 * of being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Printing.Labels
{
    public class    LabelAwaitingSparePart
    {
        static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Labels/AwaitingSparePart.lbx");

        public static void Print(string content)
        {
            try
            {
                var doc = new bpac.Document();
                doc.Open(path);
                doc.SetPrinter("Brother QL-600", true);
                // The content "Akku" yields "Warten auf Ersatzteil:\r\n Akku": the heading, a line
                // break, then a leading space before the content.
                doc.GetObject("content").Text = "Warten auf Ersatzteil:" + "\r\n " + content;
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
