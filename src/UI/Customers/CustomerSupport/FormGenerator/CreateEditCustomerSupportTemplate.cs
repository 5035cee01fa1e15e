/*
 * Edits one customer support template, or starts a new one when the id is 0 or less. Load fills
 * the fields and ticks the stored channels. Save validates the input, writes the trimmed values
 * back and adds or updates the template through CustomerSupportTemplateService.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Services.ModelServices;
using System;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.FormGenerator
{
    public partial class CreateEditCustomerSupportTemplate : Form
    {
        private readonly CustomerSupportTemplateService _customerSupportTemplateService;
        private readonly DBManager dbManager;

        private readonly int _templateId;
        private CustomerSupportTemplate _template;

        public CreateEditCustomerSupportTemplate(int id)
        {
            new NavBar(this);
            new UIHelper(this);

            InitializeComponent();

            dbManager = new DBManager();
            _customerSupportTemplateService = new CustomerSupportTemplateService(dbManager);

            _templateId = id;

            // "Universal" and the channels of the support requests, as HandlingCustomerSupportRequest
            // filters the templates by them (";"-list).
            checkedListBox_salesChannel.Items.AddRange(new object[] { "Universal", SalesChannel.backMarket, "BuyBack", SalesChannel.kaufland, SalesChannel.ebay });
        }

        private void CreateEditCustomerSupportTemplate_Load(object sender, EventArgs e)
        {
            // Id 0 means a new template.
            if (_templateId <= 0)
                return;

            // If no template has this id, the form stays empty and saving creates a new template.
            _template = _customerSupportTemplateService.GetTemplateById(_templateId);

            if (_template == null)
                return;

            textBox_name.Text = _template.Name;
            textBox_case.Text = _template.Case;
            textBox_action.Text = _template.Action;
            textBox_text.Text = _template.Text;

            // Each trimmed name ticks its matching item. Unknown names are ignored and are lost on
            // the next save. For example, "Universal; BuyBack" ticks both items, while null splits
            // to one empty name and ticks nothing.
            foreach (string channel in (_template.SalesChannel ?? "").Split(';').Select(s => s.Trim()))
            {
                int index = checkedListBox_salesChannel.Items.IndexOf(channel);
                if (index >= 0)
                    checkedListBox_salesChannel.SetItemChecked(index, true);
            }
        }

        private void btn_SaveChanges_Click(object sender, EventArgs e)
        {
            // Templates without a case or a channel never show in the support request.
            if (string.IsNullOrWhiteSpace(textBox_name.Text) || string.IsNullOrWhiteSpace(textBox_case.Text) || string.IsNullOrWhiteSpace(textBox_text.Text))
            {
                MessageBox.Show("Name, Fall und Text dürfen nicht leer sein.",
                    "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The action is not checked above, so it may be saved empty.
            if (checkedListBox_salesChannel.CheckedItems.Count == 0)
            {
                MessageBox.Show("Bitte mindestens einen Vertriebskanal auswählen.",
                    "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A template that Load did not find is created here, and its Id then decides between
            // add and update.
            if (_template == null)
                _template = new CustomerSupportTemplate();

            _template.Name = textBox_name.Text.Trim();
            _template.Case = textBox_case.Text.Trim();
            _template.Action = textBox_action.Text.Trim();
            _template.Text = textBox_text.Text.Trim();
            // CheckedItems follows the list order: ticking BuyBack and then Universal stores
            // "Universal;BuyBack".
            _template.SalesChannel = string.Join(";", checkedListBox_salesChannel.CheckedItems.Cast<string>());

            // Insert oder Update
            if (_template.Id == 0)
                _customerSupportTemplateService.AddTemplate(_template);
            else
                _customerSupportTemplateService.UpdateTemplate(_template);

            MessageBox.Show("Template gespeichert.",
                "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // A caller that opened this form as a dialog sees OK only after a save.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
