// Stands in for Microsoft.Office.Interop.Excel (Excel automation over COM), which no registry serves and which
// needs Excel on Windows. The types below keep the object model the callers use (Application -> Workbooks ->
// Workbook -> Sheets -> Worksheet -> Range, 1-based cells) and do the real reading and writing of the files:
// .xlsx through ClosedXML, .xls and .csv (separator ';' or ',') through ExcelDataReader.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    [ProgId("Excel.Application")]
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        // SaveAs always overwrites, so the alert setting changes nothing.
        public bool DisplayAlerts { get; set; }
        public void Quit() { }
    }

    public enum XlFileFormat { xlCSV = 6 }

    public class Workbooks
    {
        public Workbook Add()
        {
            var book = new XLWorkbook();
            book.AddWorksheet("Tabelle1");
            return new Workbook(book, null);
        }

        public Workbook Open(string filename)
        {
            string ext = Path.GetExtension(filename).ToLowerInvariant();
            // Read into memory, so that Save can write the file again.
            if (ext == ".xlsx" || ext == ".xlsm") return new Workbook(new XLWorkbook(new MemoryStream(File.ReadAllBytes(filename))), filename);

            var book = new XLWorkbook();
            using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ext == ".csv" || ext == ".txt" ? ExcelReaderFactory.CreateCsvReader(stream) : ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var ws = book.AddWorksheet(ext == ".csv" ? Path.GetFileNameWithoutExtension(filename) : reader.Name);
                    int row = 1;
                    while (reader.Read())
                    {
                        for (int col = 0; col < reader.FieldCount; col++)
                        {
                            object value = reader.GetValue(col);
                            // Excel reads the numbers of a CSV file as numbers.
                            if (value is string s && double.TryParse(s, out double d)) value = d;
                            if (value != null) ws.Cell(row, col + 1).SetValue(value);
                        }
                        row++;
                    }
                } while (reader.NextResult());
            }
            return new Workbook(book, filename);
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook _book;
        private string _path;

        internal Workbook(XLWorkbook book, string path)
        {
            _book = book;
            _path = path;
            Sheets = new Sheets(book);
        }

        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;

        public void Save() => SaveAs(_path);

        // Written as xlsx whatever the file name says, as Excel does when no format is given; xlCSV writes the
        // first sheet's used cells comma-separated.
        public void SaveAs(object filename, object fileFormat = null)
        {
            _path = filename.ToString();
            if (Equals(fileFormat, XlFileFormat.xlCSV))
            {
                File.WriteAllLines(_path, _book.Worksheet(1).RangeUsed().Rows().Select(row => string.Join(",", row.Cells().Select(c =>
                    c.GetFormattedString().IndexOfAny(new[] { ',', '"', '\n' }) < 0 ? c.GetFormattedString() : "\"" + c.GetFormattedString().Replace("\"", "\"\"") + "\""))));
                return;
            }
            using (var stream = new FileStream(_path, FileMode.Create, FileAccess.ReadWrite)) _book.SaveAs(stream);
        }

        public void Close(object saveChanges = null) { }
    }

    public class Sheets
    {
        private readonly XLWorkbook _book;
        internal Sheets(XLWorkbook book) { _book = book; }

        // 1-based position or sheet name.
        public Worksheet this[object index] =>
            new Worksheet(index is string name ? _book.Worksheet(name) : _book.Worksheet(Convert.ToInt32(index)));
    }

    public class Worksheet
    {
        private readonly IXLWorksheet _ws;
        internal Worksheet(IXLWorksheet ws) { _ws = ws; }

        public Range Cells => new Range(_ws, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, null);

        // Cell numbers of the used range count from its first used cell, as in Excel.
        public Range UsedRange
        {
            get
            {
                var used = _ws.RangeUsed();
                if (used == null) return new Range(_ws, 1, 1, 1, 1, null);
                return new Range(_ws, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(), used.RowCount(), used.ColumnCount(), null);
            }
        }

        public ColumnAccessor Columns => new ColumnAccessor(_ws);

        public RangeAccessor Range => new RangeAccessor(_ws);
    }

    public class ColumnAccessor
    {
        private readonly IXLWorksheet _ws;
        internal ColumnAccessor(IXLWorksheet ws) { _ws = ws; }

        public Range this[object column] =>
            new Range(_ws, 1, Convert.ToInt32(column), XLHelper.MaxRowNumber, 1, () => _ws.Column(Convert.ToInt32(column)).Style);
    }

    public class RangeAccessor
    {
        private readonly IXLWorksheet _ws;
        internal RangeAccessor(IXLWorksheet ws) { _ws = ws; }

        // "D:F" names whole columns; anything else is a cell range such as "A1:B2".
        public Range this[string address]
        {
            get
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(address, @"\d"))
                {
                    var cols = _ws.Columns(address);
                    return new Range(_ws, 1, 1, 1, 1, () => cols.Style);
                }
                var r = _ws.Range(address);
                return new Range(_ws, r.FirstRow().RowNumber(), r.FirstColumn().ColumnNumber(), r.RowCount(), r.ColumnCount(), () => r.Style);
            }
        }
    }

    public class Range
    {
        private readonly IXLWorksheet _ws;
        private readonly int _row, _col, _rows, _cols;
        private readonly Func<IXLStyle> _style;

        internal Range(IXLWorksheet ws, int row, int col, int rows, int cols, Func<IXLStyle> style)
        {
            _ws = ws; _row = row; _col = col; _rows = rows; _cols = cols;
            _style = style ?? (() => ws.Range(row, col, row + rows - 1, col + cols - 1).Style);
        }

        private IXLCell Cell => _ws.Cell(_row, _col);

        // Typed dynamic as in the interop assembly: callers assign strings to it directly.
        public dynamic this[object row, object column]
        {
            get => new Range(_ws, _row + Convert.ToInt32(row) - 1, _col + Convert.ToInt32(column) - 1, 1, 1, null);
            set => new Range(_ws, _row + Convert.ToInt32(row) - 1, _col + Convert.ToInt32(column) - 1, 1, 1, null).Value = value;
        }

        public Range Cells => new Range(_ws, _row, _col, _rows, _cols, _style);
        public Range Rows => Cells;
        // The callers count rows only (Range.Rows.Count).
        public int Count => _rows;

        // An empty cell reads as null; numbers come back as double, as from Excel.
        public object Value
        {
            get => Cell.IsEmpty() ? null : Cell.Value;
            set
            {
                if (value is Range other) value = other.Value;
                if (value == null) Cell.Clear(XLClearOptions.Contents);
                else if (value is string s && Cell.Style.NumberFormat.Format == "@") Cell.SetValue(s);
                else Cell.Value = value;
            }
        }

        public object Value2 { get => Value; set => Value = value; }

        public string Text => Cell.GetFormattedString();

        public object NumberFormat
        {
            get => _style().NumberFormat.Format;
            set => _style().NumberFormat.Format = value?.ToString();
        }
    }
}
