/*
 * Applies one fixed look to the DataGridView passed in: light grey background, white rows with
 * grey zebra striping, dark centred bold headers, horizontal-only grid lines, 40-pixel rows, blue
 * selection and larger Segoe UI fonts. It sets only properties on that grid and keeps no state.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System.Drawing;
using System.Windows.Forms;

public static class DataGridViewStyler
{
    public static void ApplyStyle(DataGridView dgv)
    {
        // Grundstil
        dgv.EnableHeadersVisualStyles = false;
        dgv.BackgroundColor = Color.FromArgb(240, 240, 240);

        // Standardzeilen
        dgv.DefaultCellStyle.BackColor = Color.White;
        dgv.DefaultCellStyle.ForeColor = Color.Black;
        dgv.DefaultCellStyle.Padding = new Padding(5);

        // Zebra-Streifen
        dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(230, 230, 230);

        // Kopfzeile
        dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(100, 100, 100);
        dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
        dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

        // Gitterlinien
        dgv.GridColor = Color.FromArgb(200, 200, 200);
        dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

        // Zeilenhöhe
        dgv.RowTemplate.Height = 40;

        // Markierung
        dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(100, 149, 237); // CornflowerBlue
        dgv.DefaultCellStyle.SelectionForeColor = Color.White;

        // Schriftgrößen vergrößern
        dgv.DefaultCellStyle.Font = new Font("Segoe UI", 12);
        dgv.AlternatingRowsDefaultCellStyle.Font = new Font("Segoe UI", 12);
        dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI", 14, FontStyle.Bold);

        // AutoSize deaktivieren
        foreach (DataGridViewColumn column in dgv.Columns)
        {
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
    }
}
