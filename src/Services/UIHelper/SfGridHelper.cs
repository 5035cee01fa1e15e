/*
 * Static helpers that build and wire a searchable data grid. CreateGrid makes the grid and adds it
 * to a parent control. CreateSearchBox attaches a placeholder text box whose TextChanged event
 * rewrites the grid's view filter. AddActionButtons appends "Edit" and "Delete" button columns,
 * and ConfigureCellButtonClick dispatches clicks on them by those mapping names, so the two are
 * meant to be used together.
 */
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.UIHelper
{
    public static class SfGridHelper
    {
        // Tabellen Erstellung
        public static SfDataGrid CreateGrid(Control parentControl, AutoSizeColumnsMode columnSizeMode, int rowHeight = 60, int locationX = 260, int locationY = 250, int sizeX = 1500, int sizeY = 700, bool multiSelect = false, int fontSize = 13, int fontSizeHeader = 14)
        {
            // By default the grid uses single-cell selection with editing, sorting and filtering
            // enabled.
            SfDataGrid grid = new SfDataGrid
            {
                Dock = DockStyle.None,
                Location = new Point(locationX, locationY),
                Size = new Size(sizeX, sizeY),
                AllowEditing = true,
                AutoSizeColumnsMode = columnSizeMode,
                AllowSorting = true,
                AllowFiltering = true,
                SelectionMode = GridSelectionMode.Single,
                SelectionUnit = SelectionUnit.Cell,
                CopyOption = CopyOptions.CutData,
                RowHeight = rowHeight,
            };

            // Multi-select switches to extended row selection and overrides the single-cell
            // default above.
            if (multiSelect)
            {
                grid.SelectionMode = GridSelectionMode.Extended;
                grid.SelectionUnit = SelectionUnit.Row;
            }

            grid.Style.CellStyle.Font.Size = fontSize;
            grid.Style.HeaderStyle.Font.Size = fontSizeHeader;

            // The grid is already added to the parent when it is returned, so callers only bind
            // data and columns.
            parentControl.Controls.Add(grid);
            return grid;
        }

        // Suchfeld hinzufügen
        public static TextBox CreateSearchBox(SfDataGrid grid, Form parent)
        {
            string placeHolderText = "Suchbegriff eingeben...";
            var searchBar = new PlaceholderTextBox(placeHolderText)
            {
                Location = new Point(940, 31),
                Size = new Size(474, 23),
                Font = new System.Drawing.Font("Segoe UI", 18),
            };

            searchBar.TextChanged += (s, e) =>
            {
                string filterText = searchBar.Text.Trim().ToLower();

                // The placeholder text itself raises TextChanged when it is written on blur.
                // Comparing against it keeps the placeholder from being used as a search term and
                // clears the filter instead.
                if (string.IsNullOrEmpty(filterText) || filterText == placeHolderText.ToLower())
                {
                    grid.View.Filter = null;
                }
                else
                {
                    // A record passes if any public property's string value contains the term,
                    // ignoring case. For example, SKU "AB-12" matches the input " b-1 " after
                    // trimming and lowercasing.
                    grid.View.Filter = record =>
                    {
                        // Reflection runs for every record each time the filter is evaluated. Null
                        // property values are skipped.
                        var properties = record.GetType().GetProperties();
                        foreach (var prop in properties)
                        {
                            var value = prop.GetValue(record)?.ToString()?.ToLower();
                            if (!string.IsNullOrEmpty(value) && value.Contains(filterText))
                                return true;
                        }
                        return false;
                    };
                }
                // Re-applies the new filter, or its removal, to the current view.
                grid.View.RefreshFilter(false);
            };

            parent.Controls.Add(searchBar);
            return searchBar;
        }

        // Spalten, die ausgeblendet werden sollen in der Tabelle
        public static void HideColumns(SfDataGrid grid, string[] columnsToHide)
        {
            foreach (var column in grid.Columns)
            {
                // Matching is exact and case-sensitive on MappingName. Names with no matching
                // column are ignored.
                if (columnsToHide.Contains(column.MappingName))
                {
                    column.Visible = false;
                }
            }
        }

        public static void AddActionButtons(SfDataGrid grid)
        {
            // Both columns share the header "Aktionen". Their mapping names "Edit" and "Delete"
            // are the keys ConfigureCellButtonClick checks.
            var editColumn = new GridButtonColumn
            {
                MappingName = "Edit",
                HeaderText = "Aktionen",
                DefaultButtonText = "Bearbeiten",
                AllowDefaultButtonText = true,
            };
            grid.Columns.Add(editColumn);

            var deleteColumn = new GridButtonColumn
            {
                MappingName = "Delete",
                HeaderText = "Aktionen",
                DefaultButtonText = "Löschen",
                AllowDefaultButtonText = true,
            };
            grid.Columns.Add(deleteColumn);
        }

        /// <summary>
        /// Any other button column is ignored. A delete runs only when the confirm callback returns
        /// Yes, and a missing confirm callback yields null, so nothing is deleted.
        /// </summary>
        public static void ConfigureCellButtonClick(SfDataGrid grid, Action<object> editAction, Func<object, DialogResult> confirmDeleteAction, Action<object> deleteAction, Action refreshAction)
        {
            grid.CellButtonClick += (s, e) =>
            {
                var rowData = SelectionHelper.GetRecordAtRowIndex(grid, e.RowIndex);

                // If no record is found for the clicked row, no action runs.
                if (rowData != null)
                {
                    var column = grid.Columns[e.ColumnIndex];
                    var mapping = column.MappingName;

                    if (mapping == "Edit")
                    {
                        editAction?.Invoke(rowData);
                    }
                    else if (mapping == "Delete")
                    {
                        var result = confirmDeleteAction?.Invoke(rowData);
                        if (result == DialogResult.Yes)
                        {
                            deleteAction?.Invoke(rowData);
                        }
                    }
                }

                // Refresh runs after every button click, including declined deletes and rows with
                // no record.
                refreshAction?.Invoke();
            };
        }
    }
}
