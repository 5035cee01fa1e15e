/*
 * Lists all products in a read-only grid that allows selecting several rows, and passes the
 * selected products to ProductBulkEditor, which is opened through NavBar.Open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Services.ModelServices;

namespace EigenbelegToolAlpha.UI.Products
{
    /// <summary>
    /// The product list (accessories): select products and open the bulk editor (attributes, eBay relisting).
    /// </summary>
    public class ProductManagement : Form
    {
        private readonly DBManager _dBManager = new DBManager();
        private readonly ProductService _productService;
        private DataGridView dgvProducts;
        private Button btn_BulkEdit;

        public ProductManagement()
        {
            // The service is built on the form's DBManager and must exist before ShowData fills
            // the grid at the end of the constructor.
            _productService = new ProductService(_dBManager);
            InitializeComponent();
            new NavBar(this);
            new UIHelper(this);
            ShowData();
        }

        private void ShowData()
        {
            dgvProducts.DataSource = _productService.GetProductList();
        }

        private void btn_BulkEdit_Click(object sender, EventArgs e)
        {
            // The bound item of each selected row is cast to Product. With no row selected the
            // user gets a message and no editor opens.
            List<Product> products = dgvProducts.SelectedRows.Cast<DataGridViewRow>().Select(r => (Product)r.DataBoundItem).ToList();
            if (products.Count == 0)
            {
                MessageBox.Show("Bitte mindestens ein Produkt auswählen.");
                return;
            }
            NavBar.Open(this, new ProductBulkEditor(products));
        }

        private void InitializeComponent()
        {
            dgvProducts = new DataGridView
            {
                Location = new Point(242, 160),
                Size = new Size(1000, 520),
                ReadOnly = true,
                AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = true,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
            };
            btn_BulkEdit = new Button { Text = "Ausgewählte bearbeiten", Location = new Point(1052, 115), Size = new Size(190, 32) };
            btn_BulkEdit.Click += btn_BulkEdit_Click;

            ClientSize = new Size(1280, 700);
            Controls.Add(dgvProducts);
            Controls.Add(btn_BulkEdit);
            Text = "Produkte";
        }
    }
}
