/*
 * Lists, creates and edits prior information on returns, each linking an order number to a
 * free-text comment. Both services share one DBManager. Loading the form fills the grid through
 * ShowData. Create checks the entered order number before adding a record. Clicking a row copies
 * its id, order number and comment into the form, and Edit writes the text fields back under that
 * id. Both Create and Edit reload the grid afterwards.
 */
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Returns
{
    public partial class ReturnPriorInformationManagement : Form
    {
        private ReturnPriorInformationService _returnPriorInformationService;
        private OrderService _orderService;

        /// <summary>
        /// Handed to both services in the constructor, so they work through this one instance.
        /// </summary>
        private DBManager dBManager = new DBManager();

        /// <summary>
        /// Id of the row last clicked in the grid; stays 0 until a row has been clicked, and Edit
        /// saves against it only once it is set.
        /// </summary>
        private int currentId;
        public ReturnPriorInformationManagement()
        {
            InitializeComponent();
            _returnPriorInformationService = new ReturnPriorInformationService(dBManager);
            _orderService = new OrderService(dBManager);
        }
        /// <summary>
        /// Replaces the grid's DataSource with a freshly fetched list, so the grid shows records
        /// added or changed since the last call.
        /// </summary>
        private void ShowData()
        {
            List<ReturnPriorInformation> test = _returnPriorInformationService.GetAllReturnPriorInformation();

            returnPriorInformationDGV.DataSource = test;
        }
        private void ReturnPriorInformationManagement_Load(object sender, EventArgs e)
        {
            ShowData();
        }
        /// <summary>
        /// True only if an order exists for the entered text and no prior information is found for
        /// it. Both lookups run before either result is checked.
        /// </summary>
        private Boolean IsOrderIdValid()
        {
            string order_id = textBox_OrderId.Text;
            Order order = _orderService.GetOrderByOrderId(order_id);
            ReturnPriorInformation returnPriorInformation = _returnPriorInformationService.GetReturnPriorInformationById(order_id);
            if (order == null)
            {
                return false;
            }
            if(returnPriorInformation != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Only the order number is checked; the comment may be empty.
        /// </summary>
        private void btn_Create_Click(object sender, EventArgs e)
        {
            if (!IsOrderIdValid())
            {
                MessageBox.Show("Die Eingabe ist nicht gültig.\r\nEntweder existiert die angegebene Bestellnummer nicht\r\noder es gibt bereits einen Eintrag zu dieser Bestellnummer.");
                return;
            }
            ReturnPriorInformation returnPriorInformation = new ReturnPriorInformation();
            returnPriorInformation.OrderId = textBox_OrderId.Text;
            returnPriorInformation.Comment = textBox_comment.Text;
            _returnPriorInformationService.AddReturnPriorInformation(returnPriorInformation);
            ShowData();
            MessageBox.Show("Erfolgreich erstellt.");
        }
        private void returnPriorInformationDGV_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Reads the first selected row by cell position: cell 0 is taken as the id, cell 1 as the
        /// order number and cell 2 as the comment. With no selected row, nothing is changed.
        /// </summary>
        private void returnPriorInformationDGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (returnPriorInformationDGV.SelectedRows.Count == 0)
            {
                return;
            }
            DataGridViewRow row = returnPriorInformationDGV.SelectedRows[0];
            currentId = Convert.ToInt32(row.Cells[0].Value);
            textBox_OrderId.Text = returnPriorInformationDGV.SelectedRows[0].Cells[1].Value.ToString();
            textBox_comment.Text = returnPriorInformationDGV.SelectedRows[0].Cells[2].Value.ToString();
        }

        /// <summary>
        /// Unlike Create, this does not run IsOrderIdValid, so the order number can be set to any
        /// text.
        /// </summary>
        private void btn_Edit_Click(object sender, EventArgs e)
        {
            if (currentId == 0)
            {
                MessageBox.Show("Bitte zuerst einen Eintrag in der Tabelle auswählen.");
                return;
            }
            // Builds a new object from the current id and the current text box contents.
            _returnPriorInformationService.UpdateReturnPriorInformation(
                new ReturnPriorInformation
                { 
                    Id = currentId,
                    OrderId = textBox_OrderId.Text,
                    Comment = textBox_comment.Text 
                });
            ShowData();
            MessageBox.Show("Erfolgreich bearbeitet.");
        }
    }
}
