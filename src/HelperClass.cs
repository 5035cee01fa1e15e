/*
 * Small WinForms and string helpers: a modal marquee dialog closed by a timer while an action runs
 * on a worker thread, line-break joining, a price surcharge formula, and building and parsing
 * barcodes and shipping numbers that begin with a five-digit internal number.
 */
using ExcelDataReader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows.Forms;
using System.Windows.Media;


namespace EigenbelegToolAlpha
{
    public class HelperClass
    {
        /// <summary>
        /// The timer closes the form after timeIntervall milliseconds whether or not
        /// backgroundAction has finished; ShowDialog blocks the caller until then, and the timer
        /// ticks on this UI thread's message loop.
        /// </summary>
        public static void ShowLoadingMessageBox(string message, Action backgroundAction, int timeIntervall)
        {
            Form loadingForm = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MaximizeBox = false,
                MinimizeBox = false,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                Size = new System.Drawing.Size(200, 100),
                Text = message
            };

            ProgressBar progressBar = new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                MarqueeAnimationSpeed = 30,
                Dock = DockStyle.Fill
            };
            loadingForm.Controls.Add(progressBar);


            // Runs on a thread-pool thread, so the action must not touch UI controls directly.
            Task.Run(() =>
            {
                backgroundAction?.Invoke();


            });


            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer
            {
                Interval = timeIntervall
            };
            timer.Tick += (sender, e) =>
            {
                loadingForm.Close();
                timer.Stop();
                timer.Dispose();
            };
            timer.Start();

            // Show the loading form as a modal dialog
            loadingForm.ShowDialog();
            
          

        }

        public static string AdjustLineBreaks(string oldContent, string newContent)
        {

            // A null or empty oldContent returns newContent untouched; otherwise both parts have
            // \n turned into the platform newline and are joined by one more newline.
            if (string.IsNullOrEmpty(oldContent))
            {
                return newContent;
            }
            else
            {
                var oldd = oldContent.Replace("\n", System.Environment.NewLine);
                var neww = newContent.Replace("\n", System.Environment.NewLine);

                return oldd + System.Environment.NewLine + neww;

            }


        }


        public static double CalculateBackMarketAmount(decimal originalPrice)
        {
            // Adds ten percent and a fixed 10.90, so 100 gives 100 + 10 + 10.90 = 120.90.
            return Convert.ToDouble(originalPrice) + (Convert.ToDouble(originalPrice) * 0.1) + 10.90;
        }

        public static string GenerateIMEIComboBarcode(int internalNumber, string imei)
        {
            // Pads the number to five digits, so 42 and "X" give "00042/X"; numbers longer than
            // five digits keep every digit.
            return $"{internalNumber.ToString().PadLeft(5, '0')}/{imei}";
        }

        public static string AdaptShippingNumber(string input)
        {
            // Input needs at least two characters or Substring throws; "JJ..." loses only its
            // first character, and text containing % yields the 14 characters from index 8, which
            // needs at least 22 characters.
            if (input.Substring(0, 2) == "JJ")
            {

                int length = input.Length;
                return input.Substring(1, length - 1);

            }
            else if (input.Contains("%"))
            {
                return input.Substring(8, 14);
            }
            else
            {
                return input;
            }
        }


        public List<string> GetSelectedIdsFromDataGridView(DataGridView dataGridView, string idColumnName)
        {
            List<string> ids = new List<string>();

            // Ids follow the order of SelectedRows, and every selected row needs a non-null value
            // in the named column.
            foreach (DataGridViewRow row in dataGridView.SelectedRows)
            {
                string id = row.Cells[idColumnName].Value.ToString();
                ids.Add(id);
            }

            return ids;
        }
        public static int ReturnInternalNumberFromBarcode(string input)
        {
            // Text containing APL, or shorter than five characters, gives 0; otherwise the first
            // five characters are converted, so "00042/X" yields 42, and a non-numeric prefix
            // throws.
            if (input.Contains("APL"))
            {
                return 0;

            }
            if(input.Length < 5)
            {
                return 0;
            }
            
            
            else
            {
                return int.Parse(Convert.ToInt32(input.Substring(0, 5)).ToString("D5"));
            }

        }


    }

}
