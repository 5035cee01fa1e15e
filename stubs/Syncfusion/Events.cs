// Stands in for Syncfusion Essential Studio WinForms: the SfDataGrid event arguments (Syncfusion.WinForms.DataGrid.Events).
// Row indexes count the header as row 0, as SelectionHelper.GetRecordAtRowIndex does; column indexes are indexes into SfDataGrid.Columns.
using System;
using Syncfusion.WinForms.DataGrid.Styles;

namespace Syncfusion.WinForms.DataGrid.Events
{
    public class CellButtonClickEventArgs : EventArgs
    {
        internal CellButtonClickEventArgs(DataRowBase record, GridColumn column, int rowIndex, int columnIndex)
        {
            Record = record;
            Column = column;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        /// <summary>The clicked row; its RowData is the bound item.</summary>
        public object Record { get; }
        public GridColumn Column { get; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    public class CellClickEventArgs : EventArgs
    {
        internal CellClickEventArgs(DataRowBase dataRow, DataColumnBase dataColumn)
        {
            DataRow = dataRow;
            DataColumn = dataColumn;
        }

        public DataRowBase DataRow { get; }
        public DataColumnBase DataColumn { get; }
    }

    /// <summary>Raised for each row before it is drawn; the style set here colors the row.</summary>
    public class QueryRowStyleEventArgs : EventArgs
    {
        internal QueryRowStyleEventArgs(object rowData, CellStyleInfo style)
        {
            RowData = rowData;
            Style = style;
        }

        public object RowData { get; }
        public CellStyleInfo Style { get; }
    }

    /// <summary>Raised for each data cell before it is drawn; the style set here applies to that cell.</summary>
    public class QueryCellStyleEventArgs : EventArgs
    {
        internal QueryCellStyleEventArgs(GridColumn column, CellStyleInfo style)
        {
            Column = column;
            Style = style;
        }

        public GridColumn Column { get; }
        public CellStyleInfo Style { get; }
    }
}
