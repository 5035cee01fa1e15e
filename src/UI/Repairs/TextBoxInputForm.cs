/*
 * Collects free text in a dialog: clicking OK shows a reminder message, copies the text into Input
 * and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Repairs
{
    public partial class TextBoxInputForm : Form
    {
        public TextBoxInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null unless the OK button was clicked.
        /// </summary>
        public string Input { get; set; }

        private void TextBoxInputForm_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Bitte das Etikett mit Tesa auf den Geräte Umschlag kleben.");
            Input = textBox_input.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
