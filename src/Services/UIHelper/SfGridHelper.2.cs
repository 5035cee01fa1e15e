/*
 * Static helpers that build and wire a Syncfusion SfDataGrid on a form. They create the grid with
 * fixed placement, editing, sorting and filtering, and add a search box whose text filters rows by
 * matching any property. Other helpers hide columns by mapping name, add Edit and Delete button
 * columns, and route button clicks to caller callbacks. AddActionButtons creates the columns named
 * "Edit" and "Delete" that ConfigureCellButtonClick dispatches on, so the two are meant to be used
 * together.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.Controls;
using Action = System.Action;
using Syncfusion.WinForms.DataGrid.Styles;

namespace EigenbelegToolAlpha.Services.UIHelper
{
    public static class SfGridHelper
    {
        /// <param name="parentControl">Ort, wo Objekt auf GUI platziert werden soll</param>
        /// <param name="columnSizeMode">Modus für Größe der Spalten</param>
        /// <param name="locationX">X-Koordinate wo Datagrid beginnt</param>
        /// <param name="locationY">Y-Koordinate wo Datagrid beginnt</param>
        /// <param name="sizeX">Breite des Grids</param>
        /// <param name="sizeY">Höhe des Grids</param>
        public static SfDataGrid CreateGrid(Control parentControl, AutoSizeColumnsMode columnSizeMode, int rowHeight = 60, int locationX = 260, int locationY = 250, int sizeX = 1500, int sizeY = 700)
        {
            var grid = new SfDataGrid
            {
                Dock = DockStyle.None,
                Location = new Point(locationX, locationY),  // Datagrid unter Buttons platzieren
                Size = new Size(sizeX, sizeY),  // Breite und Höhe festlegen
                AllowEditing = true,
                AutoSizeColumnsMode = columnSizeMode,  // Automatische Spaltengröße
                AllowSorting = true,
                AllowFiltering = true,
                SelectionMode = GridSelectionMode.Single,
                SelectionUnit = SelectionUnit.Cell,
                CopyOption = CopyOptions.CutData,
                RowHeight = rowHeight
            };
            
            // Font sizes go through the grid's Style objects, since they cannot be set in the
            // initializer above.
            grid.Style.CellStyle.Font.Size = 13; // Schriftgröße für Zellen
            grid.Style.HeaderStyle.Font.Size = 14; // Schriftgröße für Header
            
            // The grid is attached to the parent before it is returned, so the caller receives the
            // live, displayed instance.
            parentControl.Controls.Add(grid);
            return grid;
        }

        public static System.Windows.Forms.TextBox CreateSearchBox(SfDataGrid grid, Form parent)
        {
            // The same string is passed to the text box and checked in the handler below, so both
            // must stay identical.
            string placeHolderText = "Suchbegriff eingeben...";
            PlaceholderTextBox searchBar = new PlaceholderTextBox(placeHolderText)
            {
                Location = new Point(940, 31),
                Size = new Size(474, 23),
                Font = new Font("Segoe UI", 18),
            };

            // TextChanged also fires when the box writes its own hint, so the handler must
            // recognise that text and not filter on it.
            searchBar.TextChanged += (s, e) =>
            {
                string filterText = searchBar.Text.Trim().ToLower();

                // The check ignores case after trimming, so typing only spaces or showing the hint
                // both clear the filter and show all rows.
                if (string.IsNullOrEmpty(filterText) || filterText == placeHolderText.ToLower())
                {
                    // Kein Filter anwenden
                    grid.View.Filter = null;
                }
                else
                {
                    // Each record's public properties are read by reflection and converted to
                    // lowercase strings, and any substring match keeps the row; e.g. typing "Mai"
                    // gives "mai", which keeps a record with a property value "Mainz", while null
                    // values are skipped.
                    grid.View.Filter = record =>
                    {
                        foreach (var prop in record.GetType().GetProperties())
                        {
                            var value = prop.GetValue(record)?.ToString()?.ToLower();
                            if (!string.IsNullOrEmpty(value) && value.Contains(filterText))
                            {
                                return true;
                            }
                        }
                        return false;
                    };
                }

                // The view re-evaluates its rows only after RefreshFilter, so swapping the
                // predicate alone would not change what is shown.
                grid.View.RefreshFilter();
            };
            
            parent.Controls.Add(searchBar);
            return searchBar;
        }

        public static void HideColumns(SfDataGrid grid, string[] columnsToHide)
        {
            foreach (var col in grid.Columns)
            {
                // Matching is exact and case-sensitive against MappingName, and only columns
                // already in grid.Columns at call time are affected.
                if (columnsToHide.Contains(col.MappingName))
                {
                    col.Visible = false;
                }
            }
        }
        
        public static void AddActionButtons(SfDataGrid grid)
        {
            // Both columns share the header "Aktionen"; their MappingName values "Edit" and
            // "Delete" are the keys the click handler compares.
            var editButtonColumn = new GridButtonColumn
            {
                MappingName = "Edit",
                HeaderText = "Aktionen",
                DefaultButtonText = "Bearbeiten",
                AllowDefaultButtonText = true
            };
            grid.Columns.Add(editButtonColumn);

            var deleteButtonColumn = new GridButtonColumn
            {
                MappingName = "Delete",
                HeaderText = "Aktionen",
                DefaultButtonText = "Löschen",
                AllowDefaultButtonText = true
            };
            grid.Columns.Add(deleteButtonColumn);
        }

        public static void ConfigureCellButtonClick(SfDataGrid grid, Action<object> editAction, Func<object, DialogResult> confirmDeleteAction, Action<object> deleteAction, Action refreshAction)
        {
            grid.CellButtonClick += (s, e) =>
            {
                // When no record is returned for the clicked row, no action runs and only the
                // refresh below happens.
                var record = SelectionHelper.GetRecordAtRowIndex(grid, e.RowIndex);
                if (record != null)
                {
                    var columnName = grid.Columns[e.ColumnIndex].MappingName;

                    if (columnName == "Edit")  // Spalte des Edit-Buttons
                    {
                        editAction?.Invoke(record);
                    }
                    else if (columnName == "Delete")  // Spalte des Delete-Buttons
                    {
                        // The result is nullable, so if no confirm callback is given it stays
                        // null, is not Yes, and the delete is skipped.
                        var result = confirmDeleteAction?.Invoke(record);
                        if (result == DialogResult.Yes)
                        {
                            deleteAction?.Invoke(record);
                        }
                    }
                }

                // The refresh runs after every button click, whether or not a record was found or
                // an action ran.
                refreshAction?.Invoke();
            };
        }
    }
}
