using System.Windows.Forms;
using System.Drawing;

public static class DataGridViewStyler
{
    /// <summary>
    /// Styles one grid in place; call after its columns exist, since only columns present now get
    /// AutoSizeMode None.
    /// </summary>
    public static void ApplyStyle(DataGridView dgv)
    {
        // Entferne die Standard Dekorationen der Headers
        dgv.EnableHeadersVisualStyles = false;

        // Setze den Hintergrund der gesamten DataGridView
        dgv.BackgroundColor = Color.FromArgb(240, 240, 240); // Sehr helles Grau für maximale Helligkeit

        // Setze den Default Hintergrund und Schrift der Zellen
        dgv.DefaultCellStyle.BackColor = Color.White; // Weißer Hintergrund für maximale Helligkeit
        dgv.DefaultCellStyle.ForeColor = Color.Black; // Schwarze Schrift für gute Lesbarkeit
        // Padding plus the 12 pt font is why rows are set to 40 pixels high.
        dgv.DefaultCellStyle.Padding = new Padding(5);

        // Setze den Hintergrund der alternierenden Zeilen
        dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(230, 230, 230); // Sehr helles Grau für maximale Helligkeit

        // Setze den Hintergrund und die Schrift der Header
        dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(100, 100, 100);
        dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

        // Setze die Farbe und Breite der Gitterlinien
        dgv.GridColor = Color.FromArgb(200, 200, 200);
        // Only horizontal lines are drawn, so GridColor shows between rows, not between columns.
        dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

        // Setze die Größe der Zeilen
        dgv.RowTemplate.Height = 40;

        // Setze die Auswahlfarben für Zeilen
        dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(100, 149, 237); // Helles Blau für Auswahl
        dgv.DefaultCellStyle.SelectionForeColor = Color.White; // Weiße Schrift für Auswahl

        // Setze die Schriftart für Zellen und Header
        dgv.DefaultCellStyle.Font = new Font("Segoe UI", 12, FontStyle.Regular);
        // Set separately because an alternating-row font, once set, would override the default
        // one.
        dgv.AlternatingRowsDefaultCellStyle.Font = new Font("Segoe UI", 12, FontStyle.Regular);
        dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 14, FontStyle.Bold);

        // Columns added after this call keep their own AutoSizeMode.
        foreach (DataGridViewColumn column in dgv.Columns)
        {
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
    }
}
