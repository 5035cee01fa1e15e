/*
 * A modal period picker. Its buttons close it through their DialogResult, and Enter and Esc are
 * mapped to them; the caller reads StartDate and EndDate after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.HelperForms
{
    /// <summary>
    /// Asks for a period: start and end date, confirmed with OK.
    /// </summary>
    public class DateRangeSelectorForm : Form
    {
        /// <summary>
        /// Both pickers start at the current date, which is the DateTimePicker default.
        /// </summary>
        private readonly DateTimePicker dtpStart = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(100, 15), Width = 150 };
        private readonly DateTimePicker dtpEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(100, 50), Width = 150 };
        private readonly Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 90) };
        private readonly Button btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(175, 90) };

        /// <summary>
        /// The time of day is cut off. The pickers are independent, so an end date before the start
        /// date reaches the caller as picked.
        /// </summary>
        public DateTime StartDate => dtpStart.Value.Date;
        public DateTime EndDate => dtpEnd.Value.Date;

        public DateRangeSelectorForm()
        {
            Text = "Zeitraum wählen";
            ClientSize = new Size(270, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Von:", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(new Label { Text = "Bis:", Location = new Point(15, 53), AutoSize = true });
            Controls.AddRange(new Control[] { dtpStart, dtpEnd, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
