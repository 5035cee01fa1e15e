// Stands in for Syncfusion Essential Studio WinForms: the cell renderers of SfDataGrid (Syncfusion.WinForms.DataGrid.Renderers).
// Here a renderer is the DataGridView column type that draws a GridColumn's cells.
using System;
using System.Windows.Forms;

namespace Syncfusion.WinForms.DataGrid.Renderers
{
    internal static class GridCellRenderers
    {
        internal static DataGridViewColumn CreateColumn(GridColumn column, Type valueType)
        {
            DataGridViewColumn result;
            if (column is GridButtonColumn button)
                result = new DataGridViewButtonColumn { Text = button.DefaultButtonText, UseColumnTextForButtonValue = button.AllowDefaultButtonText };
            else
                result = new DataGridViewTextBoxColumn();
            result.Name = column.MappingName;
            result.HeaderText = column.HeaderText;
            result.Visible = column.Visible;
            if (valueType != null)
                result.ValueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            return result;
        }
    }
}
