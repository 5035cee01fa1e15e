/*
 * Shows customer support notes in a grid, newest first, with "Bearbeiten" and "Löschen" button
 * columns added again on every refresh. The constructor builds the database manager, the note
 * service, the grid and its search box, then loads the notes. Button clicks go to
 * Grid_CellButtonClick, which opens the create/edit dialog or deletes the note. A delete needs
 * both an author match and a confirmation. ShowNotes reloads the grid after a dialog closes with
 * OK or after a delete.
 */
using EigenbelegToolAlpha.Services.UIHelper;
using EigenbelegToolAlpha.Services.ModelServices;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using EigenbelegToolAlpha.Models.CustomerSupport;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportNotes
{
    public partial class CustomerSupportNoteManagementForm : Form
    {

        private CustomerSupportNoteService _noteService;
        private DBManager _dbManager;

        private SfDataGrid _grid;
        private TextBox _searchBar;
        public CustomerSupportNoteManagementForm()
        {
            NavBar navBar = new NavBar(this);
            UIHelper uiHelper = new UIHelper(this);

            InitializeComponent();
            _dbManager = new DBManager();
            _noteService = new CustomerSupportNoteService(_dbManager);

            _grid = EigenbelegToolAlpha.Services.UIHelper.SfGridHelper.CreateGrid(
                this, AutoSizeColumnsMode.Fill, 60, 260, 250, 1500, 700);

            _searchBar = Services.UIHelper.SfGridHelper.CreateSearchBox(_grid, this);
            ShowNotes();

        }

        private void CustomerSupportNoteManagementForm_Load(object sender, EventArgs e)
        {
        }

        private void ShowNotes()
        {
            // Spalten löschen
            _grid.Columns.Clear();

            var dt = _noteService.GetAllNotes(); // DataTable

            // DataTable → Liste von anonymen Objekten
            var list = dt.AsEnumerable()
                .Select(r => new
                {
                    Id = r.Field<int>("Id"),
                    Erfasst = r.Field<DateTime>("CreatedAt").ToString("dd.MM.yyyy"),
                    Bearbeiter = r.Field<string>("Author"),
                    Notiz = r.Field<string>("Text"),
                    OrderId = r.Field<string>("OrderId")
                })
                .OrderByDescending(x => DateTime.ParseExact(x.Erfasst, "dd.MM.yyyy", CultureInfo.InvariantCulture))
                .ToList();

            // With no rows the list is empty, so the grid only gets the button columns and the
            // Id-hiding step is skipped.
            if (dt == null || dt.Rows.Count == 0)
            {
                _grid.DataSource = list;
                AddEditColumn();
                return;
            }

            _grid.DataSource = list;
            SfGridHelper.HideColumns(_grid, new string[] { "Id" });

            // Buttons jedes Mal neu setzen
            AddEditColumn();
        }
        private void AddEditColumn()
        {
            // Buttons nur durch Code
            GridButtonColumn editBtn = new GridButtonColumn()
            {
                MappingName = "Edit",
                HeaderText = "Aktionen",
                DefaultButtonText = "Bearbeiten",
                AllowDefaultButtonText = true
            };
            GridButtonColumn deleteBtn = new GridButtonColumn()
            {
                MappingName = "Delete",
                HeaderText = " ",
                DefaultButtonText = "Löschen",
                AllowDefaultButtonText = true,
                Width = 80
            };


            _grid.Columns.Add(editBtn);
            _grid.Columns.Add(deleteBtn);

            // Removing the handler before adding it keeps exactly one subscription; otherwise each
            // refresh would add another, and one click would open the dialog or delete prompt
            // several times.
            _grid.CellButtonClick -= Grid_CellButtonClick;
            _grid.CellButtonClick += Grid_CellButtonClick;
        }
        private void Grid_CellButtonClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellButtonClickEventArgs e)
        {
            // dynamic is needed because the rows are anonymous objects, so RowData.Id is resolved
            // at runtime.
            dynamic record = e.Record;

            if (record == null || record.RowData == null)
                return;

            // ID aus der Zeile holen (Spalte "Id" ist versteckt, aber im Datensatz drin)
            int id = record.RowData.Id;

            if (e.Column.MappingName == "Edit")
            {
                CreateEditNote(id);
                return;
            }

            if (e.Column.MappingName == "Delete")
            {

                
                // The note is read fresh from the service rather than from the grid row, so the
                // author check uses the stored value.
                var note = _noteService.GetNoteById(id);

                // A missing note is refused, and a null author or null current user counts as an
                // empty string in the case-insensitive comparison.
                if (note == null || !string.Equals(note.Author ?? "",
                                     UserFileManagement.CurrentUser ?? "",
                                     StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("Du kannst diese Notiz nicht löschen, da du nicht der Autor bist.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }


                if (MessageBox.Show("Möchtest du diesen Eintrag wirklich löschen?", "Bestätigung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    _noteService.DeleteNote(id);
                    ShowNotes();
                }
                return;
            }
        }

        /// <summary>
        /// An id of 0 is what the create button passes; the dialog is disposed after closing, and
        /// the grid reloads only when it returns OK.
        /// </summary>
        private void CreateEditNote(int id = 0)
        {
            using (var dialog = new CreateEditCustomerSupportNoteForm(id))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ShowNotes();
                    return;
                }
            }
        }

        private void btn_createNote_Click_1(object sender, EventArgs e)
        {
            CreateEditNote();
        }
    }
}
