// Stands in for Syncfusion Essential Studio WinForms: SelectionHelper (Syncfusion.WinForms.DataGrid.Interactivity).
namespace Syncfusion.WinForms.DataGrid.Interactivity
{
    public static class SelectionHelper
    {
        /// <summary>The bound item shown at rowIndex (the header is row 0, as in CellButtonClickEventArgs.RowIndex), or null.</summary>
        public static object GetRecordAtRowIndex(SfDataGrid grid, int rowIndex)
        {
            return grid.ItemAtRow(rowIndex - 1);
        }
    }
}
