using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.MultiChannel;

namespace EigenbelegToolAlpha.UI.Products
{
    /// <summary>
    /// The product list (accessories): select products and open the bulk editor (attributes, eBay relisting), or
    /// take a new product with its attributes and image over from the eBay catalogue by a search term.
    /// </summary>
    public class ProductManagement : Form
    {
        private readonly DBManager _dBManager = new DBManager();
        private readonly ProductService _productService;
        private DataGridView dgvProducts;
        private TextBox textBox_EbaySearch;
        private Button btn_EbayImport;
        private Button btn_BulkEdit;

        public ProductManagement()
        {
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
            List<Product> products = dgvProducts.SelectedRows.Cast<DataGridViewRow>().Select(r => (Product)r.DataBoundItem).ToList();
            if (products.Count == 0)
            {
                MessageBox.Show("Bitte mindestens ein Produkt auswählen.");
                return;
            }
            NavBar.Open(this, new ProductBulkEditor(products));
        }

        private void btn_EbayImport_Click(object sender, EventArgs e)
        {
            EbayProductScraper scraper = new EbayProductScraper();
            scraper.ScrapeAndAssignProductData(textBox_EbaySearch.Text);
            if (scraper.Product == null)
            {
                MessageBox.Show("Kein Produkt bei eBay gefunden.");
                return;
            }

            _productService.AddProduct(scraper.Product);
            int productId = _productService.GetLatestId();
            ProductAttributeService attributeService = new ProductAttributeService(_dBManager);
            foreach (ProductAttribute attribute in scraper.ProductAttributes)
            {
                attribute.ProductId = productId;
                attributeService.Add(attribute);
            }
            ProductImageService imageService = new ProductImageService(_dBManager);
            foreach (ProductImage image in scraper.ProductImages)
            {
                image.ProductId = productId;
                imageService.AddProductImage(image);
            }
            MessageBox.Show($"Produkt \"{scraper.Product.Title}\" angelegt.");
            ShowData();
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
            textBox_EbaySearch = new TextBox { Location = new Point(242, 118), Size = new Size(400, 26) };
            btn_EbayImport = new Button { Text = "Von eBay übernehmen", Location = new Point(652, 115), Size = new Size(190, 32) };
            btn_EbayImport.Click += btn_EbayImport_Click;
            btn_BulkEdit = new Button { Text = "Ausgewählte bearbeiten", Location = new Point(1052, 115), Size = new Size(190, 32) };
            btn_BulkEdit.Click += btn_BulkEdit_Click;

            ClientSize = new Size(1280, 700);
            Controls.Add(dgvProducts);
            Controls.Add(textBox_EbaySearch);
            Controls.Add(btn_EbayImport);
            Controls.Add(btn_BulkEdit);
            Text = "Produkte";
        }
    }
}
