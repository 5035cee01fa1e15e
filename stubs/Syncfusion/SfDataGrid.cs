// Stands in for Syncfusion Essential Studio WinForms: SfDataGrid (Syncfusion.WinForms.DataGrid), a control that
// holds a System.Windows.Forms.DataGridView. Each shown row carries its bound item in DataGridViewRow.Tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Renderers;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid
{
    public class SfDataGrid : Control
    {
        private readonly DataGridView _grid;
        private readonly Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
        private object _dataSource;
        private PropertyDescriptorCollection _properties = new PropertyDescriptorCollection(null);
        private bool _loading;
        private bool _allowEditing = true;
        private bool _allowSorting = true;
        private AutoSizeColumnsMode _autoSizeColumnsMode;
        private GridSelectionMode _selectionMode;
        private SelectionUnit _selectionUnit;
        private CopyOptions _copyOption;
        private int _rowHeight = 24;

        public SfDataGrid()
        {
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.None,
                EnableHeadersVisualStyles = false,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
            };
            Style = new SfDataGridStyleInfo(_grid.Font.Size);
            Style.CellStyle.Font.Changed = () => _grid.DefaultCellStyle.Font = GetFont(Style.CellStyle.Font.Size, false);
            Style.HeaderStyle.Font.Changed = () =>
            {
                _grid.ColumnHeadersDefaultCellStyle.Font = GetFont(Style.HeaderStyle.Font.Size, false);
                _grid.ColumnHeadersHeight = _grid.ColumnHeadersDefaultCellStyle.Font.Height + 12;
            };
            Columns = new GridColumnCollection(this);
            View = new CollectionViewAdv(RefreshRows);
            _grid.CellFormatting += Grid_CellFormatting;
            _grid.CellClick += Grid_CellClick;
            _grid.CellValueChanged += Grid_CellValueChanged;
            Controls.Add(_grid);
        }

        public event EventHandler<CellButtonClickEventArgs> CellButtonClick;
        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<QueryRowStyleEventArgs> QueryRowStyle;
        public event EventHandler<QueryCellStyleEventArgs> QueryCellStyle;

        public GridColumnCollection Columns { get; }

        public CollectionViewAdv View { get; }

        public SfDataGridStyleInfo Style { get; }

        /// <summary>When set, binding a DataSource adds a column for each item property that has none yet.</summary>
        public bool AutoGenerateColumns { get; set; } = true;

        /// <summary>A list (its item type gives the columns) or a DataTable. Columns are generated and rows shown at once.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = null;
                _properties = value == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(value);
                if (AutoGenerateColumns)
                {
                    foreach (PropertyDescriptor property in _properties)
                    {
                        if (Columns[property.Name] == null)
                            Columns.Add(new GridColumn { MappingName = property.Name });
                    }
                }
                _dataSource = value;
                RefreshRows();
            }
        }

        /// <summary>Cells of properties that can be written are editable when set.</summary>
        public bool AllowEditing
        {
            get => _allowEditing;
            set { _allowEditing = value; foreach (var column in Columns) ApplyColumnSettings(column); }
        }

        /// <summary>A click on a column header sorts by that column.</summary>
        public bool AllowSorting
        {
            get => _allowSorting;
            set { _allowSorting = value; foreach (var column in Columns) ApplyColumnSettings(column); }
        }

        /// <summary>Kept only: the callers filter through View.Filter (the search box), the header filter menus are not drawn.</summary>
        public bool AllowFiltering { get; set; }

        public AutoSizeColumnsMode AutoSizeColumnsMode
        {
            get => _autoSizeColumnsMode;
            set { _autoSizeColumnsMode = value; ApplyAutoSize(); }
        }

        public GridSelectionMode SelectionMode
        {
            get => _selectionMode;
            // Only Extended turns on multiple selection here, and None still lets one cell or row
            // be selected. In Syncfusion, Multiple also selects several rows and None selects
            // nothing.
            set { _selectionMode = value; _grid.MultiSelect = value == GridSelectionMode.Extended; }
        }

        public SelectionUnit SelectionUnit
        {
            get => _selectionUnit;
            set
            {
                _selectionUnit = value;
                _grid.SelectionMode = value == SelectionUnit.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
            }
        }

        /// <summary>Ctrl+C copies the selected cells; cutting is not offered.</summary>
        public CopyOptions CopyOption
        {
            get => _copyOption;
            set
            {
                _copyOption = value;
                // Every value other than None copies cells without header text, so a flag such as
                // IncludeHeaders has no effect here, unlike Syncfusion.
                _grid.ClipboardCopyMode = value == CopyOptions.None ? DataGridViewClipboardCopyMode.Disable : DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            }
        }

        public int RowHeight
        {
            get => _rowHeight;
            set
            {
                _rowHeight = value;
                _grid.RowTemplate.Height = value;
                foreach (DataGridViewRow row in _grid.Rows)
                    row.Height = value;
            }
        }

        internal object ItemAtRow(int index)
        {
            return index >= 0 && index < _grid.Rows.Count ? _grid.Rows[index].Tag : null;
        }

        internal void AddColumn(GridColumn column)
        {
            column.Owner = this;
            column.Column = GridCellRenderers.CreateColumn(column, _properties.Find(column.MappingName ?? "", false)?.PropertyType);
            ApplyColumnSettings(column);
            _grid.Columns.Add(column.Column);
            if (_dataSource != null)
            {
                if (_grid.Rows.Count == 0)
                {
                    RefreshRows();
                }
                else
                {
                    _loading = true;
                    foreach (DataGridViewRow row in _grid.Rows)
                        row.Cells[column.Column.Index].Value = ValueOf(row.Tag, column);
                    _loading = false;
                }
            }
            ApplyAutoSize();
        }

        internal void ClearColumns()
        {
            _grid.Rows.Clear();
            _grid.Columns.Clear();
        }

        internal void ApplyAutoSize()
        {
            DataGridViewColumn lastVisible = null;
            foreach (var column in Columns)
            {
                if (column.Column.Visible && !column.HasFixedWidth)
                    lastVisible = column.Column;
            }
            foreach (var column in Columns)
            {
                DataGridViewColumn dgvColumn = column.Column;
                if (column.HasFixedWidth)
                {
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dgvColumn.Width = column.FixedWidth;
                }
                else if (_autoSizeColumnsMode == AutoSizeColumnsMode.Fill
                    || (_autoSizeColumnsMode == AutoSizeColumnsMode.AllCellsWithLastColumnFill && dgvColumn == lastVisible))
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                else if (_autoSizeColumnsMode == AutoSizeColumnsMode.AllCellsWithLastColumnFill)
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                else
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
        }

        private void ApplyColumnSettings(GridColumn column)
        {
            PropertyDescriptor property = _properties.Find(column.MappingName ?? "", false);
            column.Column.ReadOnly = !_allowEditing || property == null || property.IsReadOnly;
            column.Column.SortMode = _allowSorting && !(column is GridButtonColumn)
                ? DataGridViewColumnSortMode.Automatic
                : DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>Shows the bound items that pass View.Filter, keeping the sort order the user chose.</summary>
        private void RefreshRows()
        {
            DataGridViewColumn sortedColumn = _grid.SortedColumn;
            SortOrder sortOrder = _grid.SortOrder;
            _grid.Rows.Clear();
            if (_dataSource == null || _grid.Columns.Count == 0)
                return;

            var rows = new List<DataGridViewRow>();
            foreach (object item in (IEnumerable)ListBindingHelper.GetList(_dataSource))
            {
                if (View.Filter != null && !View.Filter(item))
                    continue;
                var row = new DataGridViewRow();
                row.CreateCells(_grid);
                row.Height = _rowHeight;
                row.Tag = item;
                int i = 0;
                foreach (var column in Columns)
                {
                    object value = ValueOf(item, column);
                    // Mono's button cell cannot read its value before the row is in the grid; a null or a value
                    // hidden behind the default button text needs no setting.
                    if (value != null && !(column is GridButtonColumn button && button.AllowDefaultButtonText))
                        row.Cells[i].Value = value;
                    i++;
                }
                rows.Add(row);
            }
            _loading = true;
            _grid.Rows.AddRange(rows.ToArray());
            _loading = false;
            if (sortedColumn != null && sortedColumn.DataGridView == _grid && sortOrder != SortOrder.None)
                _grid.Sort(sortedColumn, sortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        private object ValueOf(object item, GridColumn column)
        {
            // Only a top-level property of the item is read, taken from the properties found when
            // DataSource was set, so a dotted MappingName gives null. Syncfusion binds such nested
            // property paths.
            return _properties.Find(column.MappingName ?? "", false)?.GetValue(item);
        }

        private Font GetFont(float size, bool underline)
        {
            string key = size + "/" + underline;
            if (!_fonts.TryGetValue(key, out Font font))
            {
                font = new Font(_grid.Font.FontFamily, size, underline ? FontStyle.Underline : FontStyle.Regular);
                _fonts[key] = font;
            }
            return font;
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || (QueryRowStyle == null && QueryCellStyle == null))
                return;
            object item = _grid.Rows[e.RowIndex].Tag;
            float size = (e.CellStyle.Font ?? _grid.DefaultCellStyle.Font ?? _grid.Font).Size;
            var style = new CellStyleInfo(size);
            QueryRowStyle?.Invoke(this, new QueryRowStyleEventArgs(item, style));
            QueryCellStyle?.Invoke(this, new QueryCellStyleEventArgs(Columns[e.ColumnIndex], style));
            if (!style.BackColor.IsEmpty)
                e.CellStyle.BackColor = style.BackColor;
            if (!style.TextColor.IsEmpty)
                e.CellStyle.ForeColor = style.TextColor;
            if (style.Font.Underline || style.Font.Size != size)
                e.CellStyle.Font = GetFont(style.Font.Size, style.Font.Underline);
        }

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            GridColumn column = Columns[e.ColumnIndex];
            var row = new DataRowBase(_grid.Rows[e.RowIndex].Tag, e.RowIndex + 1);
            CellClick?.Invoke(this, new CellClickEventArgs(row, new DataColumnBase(column, e.ColumnIndex)));
            if (column is GridButtonColumn)
                CellButtonClick?.Invoke(this, new CellButtonClickEventArgs(row, column, e.RowIndex + 1, e.ColumnIndex));
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_loading || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            PropertyDescriptor property = _properties.Find(Columns[e.ColumnIndex].MappingName ?? "", false);
            if (property != null && !property.IsReadOnly)
                property.SetValue(_grid.Rows[e.RowIndex].Tag, _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }
    }
}
