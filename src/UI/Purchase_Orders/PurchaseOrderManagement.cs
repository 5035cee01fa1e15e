/*
 * Windows Forms screen that shows purchase orders in a Syncfusion grid, newest first, with a
 * search box, an edit button on each row, a create button and three count labels. The constructor
 * builds the controls, the grid and its search box. The Load event then fills the grid and the
 * labels. The edit and create buttons both open CreateEditPurchaseOrder as a modal dialog and
 * reload only the grid, not the labels, when the dialog returns OK. The grid and the labels each
 * fetch every order from the service separately.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms; // Kann für UI genutzt werden, falls du MessageBox verwendest
using EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.UIHelper;
using Syncfusion.WinForms.DataGrid; // Wichtiges Namespace für SfDataGrid
using Syncfusion.WinForms.DataGrid.Enums;

namespace EigenbelegToolAlpha.UI.Purchase_Orders
{
    public class PurchaseOrderManagement : Form
    {
        private DBManager _dBManager;
        private PurchaseOrderService _purchaseOrderService;
        private SfDataGrid _grid; // Syncfusion: Hauptgrid
        private TextBox _searchBar; // Suchfeld

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_Create;
        private System.Windows.Forms.Label lbl_missingTrackingNo;
        private System.Windows.Forms.Label lbl_notReceivedTenDays;
        private System.Windows.Forms.Label lbl_problemCases;

        public PurchaseOrderManagement()
        {
            // The designer controls are created first, so the labels and the create button already
            // exist before the helpers and the grid are attached to the form.
            InitializeComponent();

            // NavBar und UIHelper aktivieren (unverändert)
            new NavBar(this);
            new UIHelper(this);

            // Neue Instanzen
            _dBManager = new DBManager();
            // The service gets the DBManager created on the line above rather than making its own.
            _purchaseOrderService = new PurchaseOrderService(_dBManager);

            // 1. Syncfusion Grid anlegen & konfigurieren
            _grid = SfGridHelper.CreateGrid(
                this,
                AutoSizeColumnsMode.Fill,
                60, 260,
                250,
                1500,
                700,
                false,       // PurchaseOrderManagement war vorher eher Nur-Ansicht
                13,
                14
            );

            // 2. Suchfeld erstellen + automatisch verbinden
            _searchBar = SfGridHelper.CreateSearchBox(_grid, this);
        }

        // ===================================================
        //   EVENT-HANDLER
        // ===================================================
        private void PurchaseOrderManagement_Load(object sender, EventArgs e)
        {
            // Bestellungen laden und anzeigen
            ShowPurchaseOrders();
            UpdatePurchaseOrderOverviewLabels();
        }

        /// <summary>
        /// Bestellungen aus der Datenbank laden und im SfDataGrid darstellen
        /// </summary>
        private void ShowPurchaseOrders()
        {
            // 1. Löschen aller bestehenden Spalten und Daten im Grid
            _grid.Columns.Clear();

            // 2. DataTable aus der DB holen
            DataTable dt = _purchaseOrderService.GetAllPurchaseOrders();

            // The columns were cleared just above, so an empty result leaves the grid without
            // columns and without the Edit column, and only shows the message.
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("Kein Daten zu Ankäufen gefunden.");
                return;
            }

            // 3. DataTable für das Grid aufbereiten (orderDisplay-Logik + absteigende Sortierung)
            // Erstellt eine Liste der besonderen Spalten für das Grid
            var ordersDisplay = dt.AsEnumerable()
                           .OrderByDescending(row => row.Field<int>("Id"))
                           .Select(row => new
                           {
                               Id = row.Field<int>("Id"),
                               DateCreated = Convert.ToDateTime(row["DateCreated"]).ToString("dd.MM.yyyy"),
                               CustomerName = row.Field<string>("CustomerName"),
                               TrackingNumber = row.Field<string>("TrackingNumber"),
                               Price = string.Format("{0:0.00} €", row.Field<double>("Price")),
                               Status = row.Field<string>("Status")
                           })
                           .ToList();

            // Binden an das Grid
            _grid.DataSource = ordersDisplay;

            // Edit-Button-Column hinzufügen
            AddEditColumn();
        }

        /// <summary>
        /// Wird ausgelöst, wenn der Editier-Button geklickt wird.
        /// </summary>
        private void OpenEditEntry(int id)
        {
            // Dieser Block stellt sicher, dass das Editierfenster ordnungsgemäß 
            // freigegeben wird, sobald der Benutzer es schliesst.
            using (var editForm = new CreateEditPurchaseOrder(id))
            {
                // Only a dialog that closes with OK reloads the grid; Cancel or any other result
                // leaves the grid as it was.
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    ShowPurchaseOrders();
                }
            }
        }

        private void AddEditColumn()
        {
            // The MappingName "Edit" is not a property of the bound row objects. It is the key the
            // click handler checks to find this column.
            var customButtonColumn = new GridButtonColumn
            {
                MappingName = "Edit",
                HeaderText = "Aktionen",
                DefaultButtonText = "Bearbeiten",
                AllowDefaultButtonText = true
            };

            _grid.Columns.Add(customButtonColumn);

            // ShowPurchaseOrders calls this method on every reload. Removing the handler before
            // adding it keeps exactly one subscription, so a single click never opens several
            // dialogs.
            _grid.CellButtonClick -= Grid_CellButtonClick;
            _grid.CellButtonClick += Grid_CellButtonClick;
        }

        /// <summary>
        /// Handler für Klicks auf den Editier-Button in einer Zeile.
        /// </summary>
        private void Grid_CellButtonClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellButtonClickEventArgs e)
        {
            if (e.Column.MappingName == "Edit")
            {
                // RowData.Id is resolved only at runtime. A record that lacks these members throws
                // a binder exception instead of reaching the else branch.
                dynamic row = e.Record;

                // 👇 Dynamic-Checks nutzen
                if (row != null)
                {
                    int id = row.RowData.Id;
                    OpenEditEntry(id);
                }
                else
                {
                    MessageBox.Show("Keine gültige ID gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Passing 0 instead of an existing row's Id opens the same dialog that the edit button
        /// uses.
        /// </summary>
        private void btn_Create_Click(object sender, EventArgs e)
        {
            // Dieser Block stellt sicher, dass das Editierfenster ordnungsgemäß 
            // freigegeben wird, sobald der Benutzer es schliesst.
            using (var editForm = new CreateEditPurchaseOrder(0))
            {
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    ShowPurchaseOrders();
                }
            }
        }

        private void UpdatePurchaseOrderOverviewLabels()
        {
            // 1. Alle Bestellungen aus der Datenbank holen
            DataTable dt = _purchaseOrderService.GetAllPurchaseOrders();
            // With no rows, the labels keep their designer text and their default background
            // colour.
            if (dt == null || dt.Rows.Count == 0)
                return;

            // 2. Zählen: Ankäufe ohne TrackingNumber
            int missingTrackingCount = dt.AsEnumerable()
                .Count(row => string.IsNullOrWhiteSpace(row["TrackingNumber"].ToString()));

            // 3. Zählen: Ankäufe mit Status "Problem"
            int problemCount = dt.AsEnumerable()
                .Count(row => row["Status"].ToString() == PurchaseOrderStatus.Problem);

            // 4. Zählen: Ankäufe mit Status "Sent" UND DateCreated > 10 Tage
            int notReceivedCount = dt.AsEnumerable()
                .Count(row =>
                    row["Status"].ToString() == PurchaseOrderStatus.Sent &&
                    (DateTime.Now - Convert.ToDateTime(row["DateCreated"])).TotalDays > 10
                );

            // 5. Update der Labels mit entsprechender Hintergrundfarbe
            UpdateLabel(lbl_missingTrackingNo, "Sendungsverfolg fehlt", missingTrackingCount);
            UpdateLabel(lbl_problemCases, "Problemfälle", problemCount);
            UpdateLabel(lbl_notReceivedTenDays, "Nicht angekommen seit 10 Tagen", notReceivedCount);
        }

        private void UpdateLabel(Label label, string prefix, int count)
        {
            label.Text = $"{prefix}: {count}";
            // Any count above zero turns the label light coral, and zero turns it light green.
            label.BackColor = count > 0 ? Color.LightCoral : Color.LightGreen;
        }

        // =========================================================
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from a finalizer, and only
            // when the designer created a container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseOrderManagement));
            this.btn_Create = new System.Windows.Forms.Button();
            this.lbl_missingTrackingNo = new System.Windows.Forms.Label();
            this.lbl_notReceivedTenDays = new System.Windows.Forms.Label();
            this.lbl_problemCases = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_Create
            // 
            this.btn_Create.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Create.Location = new System.Drawing.Point(1487, 138);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(271, 40);
            this.btn_Create.TabIndex = 55;
            this.btn_Create.Text = "Ankauf erstellen";
            this.btn_Create.UseVisualStyleBackColor = true;
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // lbl_missingTrackingNo
            // 
            this.lbl_missingTrackingNo.AutoSize = true;
            this.lbl_missingTrackingNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_missingTrackingNo.Location = new System.Drawing.Point(251, 138);
            this.lbl_missingTrackingNo.Name = "lbl_missingTrackingNo";
            this.lbl_missingTrackingNo.Size = new System.Drawing.Size(202, 24);
            this.lbl_missingTrackingNo.TabIndex = 56;
            this.lbl_missingTrackingNo.Text = "Sendungsverfolg fehlt: ";
            // 
            // lbl_notReceivedTenDays
            // 
            this.lbl_notReceivedTenDays.AutoSize = true;
            this.lbl_notReceivedTenDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_notReceivedTenDays.Location = new System.Drawing.Point(773, 138);
            this.lbl_notReceivedTenDays.Name = "lbl_notReceivedTenDays";
            this.lbl_notReceivedTenDays.Size = new System.Drawing.Size(298, 24);
            this.lbl_notReceivedTenDays.TabIndex = 57;
            this.lbl_notReceivedTenDays.Text = "Nicht angekommen seit 10 Tagen:";
            // 
            // lbl_problemCases
            // 
            this.lbl_problemCases.AutoSize = true;
            this.lbl_problemCases.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_problemCases.Location = new System.Drawing.Point(557, 138);
            this.lbl_problemCases.Name = "lbl_problemCases";
            this.lbl_problemCases.Size = new System.Drawing.Size(124, 24);
            this.lbl_problemCases.TabIndex = 58;
            this.lbl_problemCases.Text = "Problemfälle: ";
            // 
            // PurchaseOrderManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EigenbelegToolAlpha.Properties.Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.lbl_problemCases);
            this.Controls.Add(this.lbl_notReceivedTenDays);
            this.Controls.Add(this.lbl_missingTrackingNo);
            this.Controls.Add(this.btn_Create);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PurchaseOrderManagement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ankauf Verwaltung";
            this.Load += new System.EventHandler(this.PurchaseOrderManagement_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
