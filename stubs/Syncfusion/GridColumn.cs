// Stands in for Syncfusion Essential Studio WinForms: SfDataGrid columns, the column collection and the row/column
// wrappers handed to events (Syncfusion.WinForms.DataGrid). Each GridColumn is shown by one DataGridView column.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.WinForms.DataGrid
{
    /// <summary>A column showing the property named by MappingName of each bound item.</summary>
    public class GridColumn
    {
        private string _mappingName;
        private string _headerText;
        private bool _visible = true;
        private int _width;

        internal SfDataGrid Owner;
        internal DataGridViewColumn Column;

        public string MappingName
        {
            get => _mappingName;
            set { _mappingName = value; if (Column != null) { Column.Name = value; Column.HeaderText = HeaderText; } }
        }

        /// <summary>Defaults to MappingName.</summary>
        public string HeaderText
        {
            get => _headerText ?? _mappingName;
            set { _headerText = value; if (Column != null) Column.HeaderText = HeaderText; }
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; if (Column != null) { Column.Visible = value; Owner.ApplyAutoSize(); } }
        }

        /// <summary>A width set here keeps the column out of the grid's automatic sizing.</summary>
        public int Width
        {
            get => Column?.Width ?? _width;
            set { _width = value; if (Column != null) Owner.ApplyAutoSize(); }
        }

        internal bool HasFixedWidth => _width > 0;

        internal int FixedWidth => _width;
    }

    /// <summary>A column of buttons; a click raises SfDataGrid.CellButtonClick.</summary>
    public class GridButtonColumn : GridColumn
    {
        private string _defaultButtonText;
        private bool _allowDefaultButtonText;

        /// <summary>The caption of every button when AllowDefaultButtonText is set.</summary>
        public string DefaultButtonText
        {
            get => _defaultButtonText;
            set { _defaultButtonText = value; if (Column is DataGridViewButtonColumn b) b.Text = value; }
        }

        /// <summary>true: every button shows DefaultButtonText; false: the button shows the mapped value.</summary>
        public bool AllowDefaultButtonText
        {
            get => _allowDefaultButtonText;
            set { _allowDefaultButtonText = value; if (Column is DataGridViewButtonColumn b) b.UseColumnTextForButtonValue = value; }
        }
    }

    /// <summary>SfDataGrid.Columns: kept in step with the columns of the inner DataGridView (same order, same indexes).</summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly SfDataGrid _grid;
        private readonly List<GridColumn> _columns = new List<GridColumn>();

        internal GridColumnCollection(SfDataGrid grid)
        {
            _grid = grid;
        }

        public GridColumn this[int index] => _columns[index];

        /// <summary>The column with this MappingName, or null.</summary>
        public GridColumn this[string mappingName] => _columns.Find(c => c.MappingName == mappingName);

        internal int Count => _columns.Count;

        public void Add(GridColumn column)
        {
            _columns.Add(column);
            _grid.AddColumn(column);
        }

        public void Clear()
        {
            _columns.Clear();
            _grid.ClearColumns();
        }

        public IEnumerator<GridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _columns.GetEnumerator();
    }

    /// <summary>A data row of the grid; RowData is the bound item.</summary>
    public class DataRowBase
    {
        internal DataRowBase(object rowData, int rowIndex)
        {
            RowData = rowData;
            RowIndex = rowIndex;
        }

        public object RowData { get; }
        public int RowIndex { get; }
    }

    /// <summary>A column position of the grid; ColumnIndex is the index into SfDataGrid.Columns.</summary>
    public class DataColumnBase
    {
        internal DataColumnBase(GridColumn gridColumn, int columnIndex)
        {
            GridColumn = gridColumn;
            ColumnIndex = columnIndex;
        }

        public GridColumn GridColumn { get; }
        public int ColumnIndex { get; }
    }
}
