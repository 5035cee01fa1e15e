// Stands in for Syncfusion Essential Studio WinForms: the SfDataGrid style objects (Syncfusion.WinForms.DataGrid.Styles).
using System;
using System.Drawing;

namespace Syncfusion.WinForms.DataGrid.Styles
{
    /// <summary>Font settings of a style; a change is passed on to the grid that owns the style.</summary>
    public class GridFontInfo
    {
        private float _size;
        private bool _underline;
        internal Action Changed;

        internal GridFontInfo(float size)
        {
            _size = size;
        }

        public float Size
        {
            get => _size;
            set { _size = value; Changed?.Invoke(); }
        }

        public bool Underline
        {
            get => _underline;
            set { _underline = value; Changed?.Invoke(); }
        }
    }

    /// <summary>Colors and font of cells. Color.Empty means "leave the grid's color".</summary>
    public class CellStyleInfo
    {
        internal CellStyleInfo(float fontSize)
        {
            Font = new GridFontInfo(fontSize);
        }

        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public GridFontInfo Font { get; }
    }

    /// <summary>The grid-wide styles: data cells and column headers.</summary>
    public class SfDataGridStyleInfo
    {
        internal SfDataGridStyleInfo(float fontSize)
        {
            CellStyle = new CellStyleInfo(fontSize);
            HeaderStyle = new CellStyleInfo(fontSize);
        }

        public CellStyleInfo CellStyle { get; }
        public CellStyleInfo HeaderStyle { get; }
    }
}
