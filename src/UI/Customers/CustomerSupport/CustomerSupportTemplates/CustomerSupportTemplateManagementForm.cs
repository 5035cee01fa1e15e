/*
 * Lists customer support templates in a Syncfusion grid with edit and delete button columns, and
 * opens a dialog to create or edit one. The constructor builds the service, grid and search box,
 * then calls ShowTemplates. ShowTemplates rebuilds the grid's data and columns from the service
 * each time it runs, and is called again after a delete or after the dialog closes with OK. Clicks
 * in both button columns go through Grid_CellButtonClick, which picks the action by the column's
 * mapping name.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.UIHelper;
using EigenbelegToolAlpha.UI.Customers.CustomerSupport.FormGenerator;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Renderers;
using Syncfusion.WinForms.DataGrid.Styles;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportTemplates
{
    public partial class CustomerSupportTemplateManagementForm : Form
    {
        CustomerSupportTemplateService _customerSupportTemplateService;
        DBManager _dBManager;

        SfDataGrid _grid;
        TextBox _searchBar;

        public CustomerSupportTemplateManagementForm()
        {
            new NavBar(this);
            new UIHelper(this);
            InitializeComponent();

            _dBManager = new DBManager();
            _customerSupportTemplateService = new CustomerSupportTemplateService(_dBManager);

            // The grid and its search box are created in code rather than in the designer, so they
            // do not appear in InitializeComponent.
            _grid = SfGridHelper.CreateGrid(this, AutoSizeColumnsMode.Fill, 60, 260, 250, 1500, 700);
            _searchBar = SfGridHelper.CreateSearchBox(_grid, this);

            ShowTemplates();
        }

        private void CustomerSupportTemplateManagementForm_Load(object sender, EventArgs e)
        {

        }

        private void ShowTemplates()
        {
            // Clearing first keeps the two button columns from being added again on every reload.
            _grid.Columns.Clear();

            DataTable template = _customerSupportTemplateService.GetAllTemplates();

            // The names of the anonymous type's properties become the grid's columns, so Case and
            // SalesChannel are shown under German names; Id stays in the row data so the click
            // handler can read it.
            var projectedData = template.AsEnumerable()
                .Select(row => new
                {
                    Id = row.Field<int>("Id"),
                    Name = row.Field<string>("Name"),
                    Fall = row.Field<string>("Case"),
                    VertriebKanal = row.Field<string>("SalesChannel")
                })
                .ToList();

            // Binden des Grids an die gefilterten Daten
            _grid.DataSource = projectedData;

            // With no rows, only the message is shown, and neither the Id column is hidden nor the
            // button columns added.
            if (template == null || template.Rows.Count == 0)
            {
                MessageBox.Show("Keine Daten zu Templates gefunden.");
                return;
            }

            string[] columnsToHide = { "Id" };
            SfGridHelper.HideColumns(_grid, columnsToHide);

            AddEditColumn();
        }

        private void AddEditColumn()
        {
            GridButtonColumn btnColumn = new GridButtonColumn
            {
                MappingName = "Edit",
                HeaderText = "Aktionen",
                DefaultButtonText = "Bearbeiten",
                AllowDefaultButtonText = true
            };

            GridButtonColumn btnDeleteColumn = new GridButtonColumn
            {
                MappingName = "Delete",
                HeaderText = " ",
                DefaultButtonText = "Löschen",
                AllowDefaultButtonText = true,
                Width = 80,
            };

            _grid.Columns.Add(btnColumn);
            _grid.Columns.Add(btnDeleteColumn);

            // Removing the handler before adding it keeps it attached once, even though every
            // reload calls this method.
            _grid.CellButtonClick -= Grid_CellButtonClick;
            _grid.CellButtonClick += Grid_CellButtonClick;
        }

        private void Grid_CellButtonClick(object sender, CellButtonClickEventArgs e)
        {
            // The record's row data is an instance of the anonymous type built in ShowTemplates,
            // so its Id is read through dynamic at run time.
            dynamic record = e.Record;

            int id;

            if (record == null || record.RowData == null)
            {
                MessageBox.Show("Keine gültige ID gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The Id column is hidden but still present on the row object, so it can be read here.
            id = record.RowData.Id;

            // Prüfung, welche Schaltfläche geklickt wurde
            if (e.Column.MappingName == "Edit")
            {
                CreateEditTemplate(id);
            }
            else if (e.Column.MappingName == "Delete")
            {
                var confirmResult = MessageBox.Show(
                    "Möchtest du diesen Eintrag wirklich löschen?",
                    "Bestätigung",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                );

                if (confirmResult == DialogResult.Yes)
                {
                    _customerSupportTemplateService.DeleteTemplate(id);
                    // Reloading after the delete drops the removed row from the grid.
                    ShowTemplates();
                }
            }
        }

        /// <summary>
        /// The create button passes the default id of 0, and the edit button passes the row's Id.
        /// </summary>
        private void CreateEditTemplate(int id = 0)
        {
            using (CreateEditCustomerSupportTemplate frm = new CreateEditCustomerSupportTemplate(id))
            {
                // The grid is reloaded only on an OK result; the using block disposes the dialog
                // after it closes.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ShowTemplates();
                }
            }
        }

        private void btn_createTemplate_Click(object sender, EventArgs e)
        {
            CreateEditTemplate();
        }

    }
}
