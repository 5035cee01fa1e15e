/*
 * Builds a read-only view of one repair in the constructor: each label/value pair becomes a label
 * with a read-only text box beside it, one row per field.
 */
using EigenbelegToolAlpha.Objects;
using System.Drawing;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Reparaturen
{
    /// <summary>
    /// The repair order of one device (opened from the buy-back support actions): shows the repair's fields.
    /// </summary>
    public class RepairEdit : Form
    {
        public RepairEdit(Repair repair)
        {
            Text = $"Reparaturauftrag {repair?.Id}";
            ClientSize = new Size(620, 420);
            StartPosition = FormStartPosition.CenterScreen;

            // A null repair still opens the form, because every ?. then gives null, which is shown
            // as an empty box. Defects are joined with commas.
            var fields = new (string Label, string Value)[]
            {
                ("Reparaturnummer", repair?.Id.ToString()),
                ("Status", repair?.State),
                ("Typ", repair?.Type),
                ("Kommentar Wareneingang", repair?.CommentArrivalOfGoods),
                ("Kommentar Refurbisher", repair?.CommentRefurbisher),
                ("Kommentar extern", repair?.CommentExternal),
                ("Defekte", repair?.Defects == null ? "" : string.Join(", ", repair.Defects)),
            };

            int top = 20;
            foreach (var field in fields)
            {
                Controls.Add(new Label { Text = field.Label, Location = new Point(20, top + 3), Size = new Size(180, 20) });
                // Text box names drop the spaces of the label, so "Kommentar extern" becomes
                // textBox_Kommentarextern.
                Controls.Add(new TextBox { Name = "textBox_" + field.Label.Replace(" ", ""), Text = field.Value ?? "", ReadOnly = true, Location = new Point(210, top), Size = new Size(380, 20) });
                // Rows are 40 px apart: the first of the seven fields starts at 20 and the last at
                // 260, inside the 420 px client height.
                top += 40;
            }
        }
    }
}
