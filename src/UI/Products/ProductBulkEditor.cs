/*
 * A dialog that takes a list of products, lets the user build a two-column table of
 * parameter/value pairs, and on "Ausführen" replaces the stored attributes of every selected
 * product with those pairs through ProductAttributeService. The grid lives only in memory until
 * then; nothing is saved while editing. A second button passes each product to
 * EbayListingCreator.CreateSpecificAccessory and reports each failure on its own. The constructor
 * creates the services first, then the designer controls, and only then fills the label and the
 * attribute tab, which need those controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.MultiChannel.ListingCreator;
using EigenbelegToolAlpha.Services.MultiChannel.ListingCreator.Accessoires;

namespace EigenbelegToolAlpha.UI.Products
{
    /// <summary>
    /// The form keeps the caller's product list as passed and reads it again on each button click.
    /// </summary>
    public class ProductBulkEditor : Form
    {
        private DBManager _dBManager;
        private ProductAttributeService _productAttributeService;
        private List<Product> _products;
        private DataGridView dgvProductAttributes;
        private Button btnAddAttribute;
        private Button btnRemoveAttribute;
        private EbayBestsellerAdaptions _bestSellerAdaptions;
        private EbayListingCreator _ebayListingCreator;

        private IContainer components;
        private Label lbl_selectedProducts;
        private Button btn_Execute;
        private Label label1;
        private TabControl tabControl1;
        private TabPage tabPageProductAttributes;
        private Button btn_ebayRelisting;

        public ProductBulkEditor(List<Product> products)
        {
            new NavBar(this);
            new UIHelper(this);
            _products = products;

            _dBManager = new DBManager();
            _productAttributeService = new ProductAttributeService(_dBManager);
            _bestSellerAdaptions = new EbayBestsellerAdaptions();
            _ebayListingCreator = new EbayListingCreator();

            // Must run before SetLabel and InitializeProductAttributesTab, because both use
            // controls created here and would hit null references if called earlier.
            InitializeComponent();
            SetLabel();
            InitializeProductAttributesTab();
        }

        private void SetLabel()
        {
            // For three selected products this reads "Ausgewählte Produkte: 3".
            lbl_selectedProducts.Text = $"Ausgewählte Produkte: {_products.Count}";
        }

        private void ProductBulkEditor_Load(object sender, EventArgs e)
        {

        }
        private void InitializeProductAttributesTab()
        {
            // The 70-pixel panel holds the two 35-pixel buttons stacked on top of each other.
            Panel buttonPanel = new Panel
            {
                Dock = DockStyle.Bottom,
                Height = 70
            };

            btnAddAttribute = new Button
            {
                Text = "Attribut hinzufügen",
                Dock = DockStyle.Top,
                Height = 35
            };
            btnAddAttribute.Click += BtnAddAttribute_Click;

            btnRemoveAttribute = new Button
            {
                Text = "Attribut entfernen",
                Dock = DockStyle.Top,
                Height = 35
            };
            btnRemoveAttribute.Click += BtnRemoveAttribute_Click;

            // Docked controls are laid out from the last added to the first, so btnAddAttribute,
            // added second, takes the top slot and btnRemoveAttribute sits below it.
            buttonPanel.Controls.Add(btnRemoveAttribute);
            buttonPanel.Controls.Add(btnAddAttribute);

            dgvProductAttributes = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = false,
                ColumnHeadersVisible = true,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };

            // ExecuteBulkEdit reads these cells by index, 0 as name and 1 as value, so reordering
            // the columns changes what gets written.
            dgvProductAttributes.Columns.Add("Parameter", "Parameter");
            dgvProductAttributes.Columns.Add("Value", "Wert");

            // ZUERST das DataGridView hinzufügen, DANN den Panel mit den Buttons
            tabPageProductAttributes.Controls.Add(dgvProductAttributes);
            // The panel, added last, is docked to the bottom first, and the grid then fills only
            // the space left; in the reverse order the grid would cover the buttons.
            tabPageProductAttributes.Controls.Add(buttonPanel); // WICHTIG: Reihenfolge beachten!
        }

        private void BtnAddAttribute_Click(object sender, EventArgs e)
        {
            // Fügt eine neue Zeile mit leerem Wert hinzu
            ProductAttribute newAttribute = new ProductAttribute
            {
                Identifier = "Neues Attribut",
                Value = ""
            };

            // The placeholder has an empty value, so Execute skips the row unless the user enters
            // one.
            dgvProductAttributes.Rows.Add(newAttribute.Identifier, newAttribute.Value);
        }

        private void BtnRemoveAttribute_Click(object sender, EventArgs e)
        {
            // Entfernt die ausgewählte Zeile
            if (dgvProductAttributes.SelectedRows.Count > 0)
            {
                // The selection is copied into a list first so removing rows does not change the
                // collection being looped over; with MultiSelect off it holds at most one row.
                foreach (DataGridViewRow row in dgvProductAttributes.SelectedRows.Cast<DataGridViewRow>().ToList())
                {
                    if (!row.IsNewRow)
                    {
                        dgvProductAttributes.Rows.RemoveAt(row.Index);
                    }
                }
            }
        }

        private void btn_Execute_Click(object sender, EventArgs e)
        {            
            ExecuteBulkEdit();
        }

        private void ExecuteBulkEdit()
        {
            // Prüfe ob Attribute vorhanden sind
            if (dgvProductAttributes.Rows.Count == 0)
            {
                MessageBox.Show("Keine Attribute zum Anwenden vorhanden.", "Hinweis",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Lösche alle vorhandenen Artikelmerkmale der ausgewählten Produkte
            foreach (var product in _products)
            {
                // Existing attributes are deleted before the rows are checked, so a product ends
                // with no attributes if every row has a blank name or value.
                var existingAttributes = _productAttributeService.GetProductAttributesByProductId(product.Id);

                foreach (var attribute in existingAttributes)
                {
                    _productAttributeService.Delete(attribute.Id);
                }

                // Füge die neuen Attribute aus dem DataGridView hinzu
                foreach (DataGridViewRow row in dgvProductAttributes.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        string paramName = row.Cells[0].Value?.ToString();
                        string paramValue = row.Cells[1].Value?.ToString();

                        // A row is written only if both cells are non-blank; for example "Farbe"
                        // with an empty value is dropped.
                        if (!string.IsNullOrWhiteSpace(paramName) && !string.IsNullOrWhiteSpace(paramValue))
                        {
                            ProductAttribute newAttribute = new ProductAttribute
                            {
                                ProductId = product.Id,
                                Identifier = paramName,
                                Value = paramValue
                            };

                            // One insert per product per valid row: four products and three valid
                            // rows give twelve inserts.
                            _productAttributeService.Add(newAttribute);
                        }
                    }
                }
            }

            // Shown once after all products, with no error handling in this method; an exception
            // from the service leaves earlier products already changed.
            MessageBox.Show("Attribute wurden erfolgreich auf die ausgewählten Produkte angewendet.", "Erfolg",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Setting OK lets a caller using ShowDialog tell a completed edit from a plain close.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_ebayRelisting_Click(object sender, EventArgs e)
        {
            foreach (var product in _products)
            {
                // Products are handled one after another; a failure shows a blocking message and
                // the loop goes on, success shows nothing, and the form stays open.
                var ebayRelistingResult = _ebayListingCreator.CreateSpecificAccessory(product);
                if (!ebayRelistingResult.Success)
                {   
                    MessageBox.Show($"Fehler beim Erstellen des eBay-Listings für Produkt Id {product.Id}:\n{ebayRelistingResult.ErrorMessage}", "eBay-Listing Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab page is created empty here and filled later by InitializeProductAttributesTab;
        /// the window has a fixed border and absolute control positions.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProductBulkEditor));
            lbl_selectedProducts = new Label();
            btn_Execute = new Button();
            label1 = new Label();
            tabControl1 = new TabControl();
            tabPageProductAttributes = new TabPage();
            btn_ebayRelisting = new Button();
            tabControl1.SuspendLayout();
            SuspendLayout();

            lbl_selectedProducts.AutoSize = true;
            lbl_selectedProducts.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbl_selectedProducts.Location = new Point(244, 152);
            lbl_selectedProducts.Name = "lbl_selectedProducts";
            lbl_selectedProducts.Size = new Size(204, 24);
            lbl_selectedProducts.TabIndex = 0;
            lbl_selectedProducts.Text = "Ausgewählte Produkte:";

            btn_Execute.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btn_Execute.Location = new Point(1603, 921);
            btn_Execute.Name = "btn_Execute";
            btn_Execute.Size = new Size(167, 36);
            btn_Execute.TabIndex = 1;
            btn_Execute.Text = "Ausführen";
            btn_Execute.UseVisualStyleBackColor = true;
            btn_Execute.Click += btn_Execute_Click;

            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(244, 206);
            label1.Name = "label1";
            label1.Size = new Size(500, 24);
            label1.TabIndex = 2;
            label1.Text = "Alle Artikelmerkmale werden gesetzt auf folgende Auswahl";

            tabControl1.Controls.Add(tabPageProductAttributes);
            tabControl1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tabControl1.Location = new Point(248, 267);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1526, 613);
            tabControl1.TabIndex = 3;

            tabPageProductAttributes.Location = new Point(4, 33);
            tabPageProductAttributes.Name = "tabPageProductAttributes";
            tabPageProductAttributes.Padding = new Padding(3);
            tabPageProductAttributes.Size = new Size(1518, 576);
            tabPageProductAttributes.TabIndex = 1;
            tabPageProductAttributes.Text = "Artikelmerkmale";
            tabPageProductAttributes.UseVisualStyleBackColor = true;

            btn_ebayRelisting.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btn_ebayRelisting.Location = new Point(248, 921);
            btn_ebayRelisting.Name = "btn_ebayRelisting";
            btn_ebayRelisting.Size = new Size(362, 36);
            btn_ebayRelisting.TabIndex = 4;
            btn_ebayRelisting.Text = "Ausgewählte Produkte relisten";
            btn_ebayRelisting.UseVisualStyleBackColor = true;
            btn_ebayRelisting.Click += btn_ebayRelisting_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = EigenbelegToolAlpha.Properties.Resources.main_menu;
            ClientSize = new Size(1904, 1021);
            Controls.Add(btn_ebayRelisting);
            Controls.Add(tabControl1);
            Controls.Add(label1);
            Controls.Add(btn_Execute);
            Controls.Add(lbl_selectedProducts);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ProductBulkEditor";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Produktverwaltung Bulk Editor";
            Load += ProductBulkEditor_Load;
            tabControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
