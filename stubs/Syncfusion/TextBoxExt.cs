// Stands in for Syncfusion Essential Studio WinForms: TextBoxExt (Syncfusion.Windows.Forms.Tools), a plain TextBox here.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class TextBoxExt : TextBox, ISupportInitialize
    {
        public enum theme
        {
            Default,
            Metro
        }

        /// <summary>Designer value; the size is taken from Size.</summary>
        public Size BeforeTouchSize { get; set; }

        /// <summary>Kept; the border is drawn by TextBox.BorderStyle.</summary>
        public Color BorderColor { get; set; }

        /// <summary>Kept; the look is the plain TextBox.</summary>
        public theme Style { get; set; }

        public string ThemeName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
