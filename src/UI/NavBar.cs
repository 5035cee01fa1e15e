using System;
using System.Drawing;
using System.Windows.Forms;
using EigenbelegToolAlpha.UI.Dashboards;

namespace EigenbelegToolAlpha.UI
{
    /// <summary>
    /// The navigation bar on the left edge of a form (the forms start their content at x=242). Each
    /// button opens a screen that no other screen opens in place of the current form.
    /// </summary>
    public class NavBar
    {
        private readonly Form _parentForm;

        private static readonly (string Text, Func<Form> Open)[] Screens =
        {
            ("Dashboard", () => new UserDashboard()),
            ("Kundensupport", () => new Customers.CustomerSupport.CustomerSupportInbox()),
            ("Kundennotizen", () => new Customers.CustomerSupport.CustomerSupportNotes.CustomerSupportNoteManagementForm()),
            ("Antwortvorlagen", () => new Customers.CustomerSupport.CustomerSupportTemplates.CustomerSupportTemplateManagementForm()),
            ("Einkäufe", () => new Purchase_Orders.PurchaseOrderManagement()),
            ("Rücksendungen", () => new Returns.ReturnPriorInformationManagement()),
            ("Produkte", () => new Products.ProductManagement()),
            ("Modellanalyse", () => new ModelAnalysis.ModelAnalysisManagementForm()),
            ("Warenannahme", () => new Workflows.ArrivalOfGoods.ArrivalOfGoodsWorkflow()),
        };

        public NavBar(Form parentForm)
        {
            _parentForm = parentForm;

            Panel panel = new Panel
            {
                Dock = DockStyle.Left,
                Width = 230,
                BackColor = Color.FromArgb(82, 113, 255)
            };

            int top = 20;
            foreach (var screen in Screens)
            {
                Button button = new Button
                {
                    Text = screen.Text,
                    Location = new Point(10, top),
                    Size = new Size(210, 40),
                    FlatStyle = FlatStyle.Flat,
                    ForeColor = Color.White,
                    Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold)
                };
                var open = screen.Open;
                button.Click += (sender, e) => OpenScreen(open);
                panel.Controls.Add(button);
                top += 50;
            }

            _parentForm.Controls.Add(panel);
        }

        private void OpenScreen(Func<Form> open)
        {
            Open(_parentForm, open());
        }

        /// <summary>
        /// Shows form in place of parentForm, which is hidden and comes back when form is closed,
        /// by the user or by the form itself. A dialog (ShowDialog) is closed instead: it is gone then.
        /// </summary>
        public static void Open(Form parentForm, Form form)
        {
            if (parentForm.Modal)
                parentForm.Close();
            else
                parentForm.Hide();
            form.FormClosed += (sender, e) => { if (!parentForm.IsDisposed) parentForm.Show(); };
            form.Show();
        }
    }
}
