// Stands in for Syncfusion Essential Studio WinForms: the SfDataGrid enums (Syncfusion.WinForms.DataGrid.Enums).
namespace Syncfusion.WinForms.DataGrid.Enums
{
    /// <summary>How the grid sizes its columns; None leaves each column at its width.</summary>
    public enum AutoSizeColumnsMode
    {
        None,
        Fill,
        AllCellsWithLastColumnFill
    }

    public enum GridSelectionMode
    {
        Single,
        Extended
    }

    public enum SelectionUnit
    {
        Cell,
        Row
    }

    public enum CopyOptions
    {
        None,
        CutData
    }
}
