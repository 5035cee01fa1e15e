/*
 * A dialog that lets the user pick either or both of the entries "Gehäuse" and "Display" and hands
 * the choice back through SelectedDefects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods
{
    public partial class OpticalDefectSelectorForm : Form
    {
        public List<string> SelectedDefects { get; private set; }

        public OpticalDefectSelectorForm()
        {
            InitializeComponent();
            SelectedDefects = new List<string>();
            listBox.Items.AddRange(new object[]
            {
                "Gehäuse",
                "Display"
            });
        }

        private void OpticalDefectSelectorForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the selection in list order and closes with OK. SelectedDefects stays empty
        /// unless this runs, so closing the window another way returns no selection and no OK.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            SelectedDefects = listBox.SelectedItems.Cast<string>().ToList();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
