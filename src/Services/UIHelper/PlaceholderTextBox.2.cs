/*
 * Shows a gray hint inside an empty text box, clears it when the box gains focus and puts it back
 * when focus leaves while the box is still blank; _isPlaceholderActive records whether the shown
 * text is the hint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.UIHelper
{
    public class PlaceholderTextBox : TextBox
    {
        private string _placeholder;
        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                // The new hint only appears if the box is blank at that moment.
                SetPlaceholder();
            }
        }

        private bool _isPlaceholderActive = true;

        public PlaceholderTextBox(string placeholder)
        {
            _placeholder = placeholder;
            GotFocus += RemovePlaceholder;
            LostFocus += SetPlaceholder;
            SetPlaceholder();
        }

        private void RemovePlaceholder(object sender, EventArgs e)
        {
            if (_isPlaceholderActive)
            {
                // Text is cleared only if it still equals the hint.
                if (Text == _placeholder) Text = "";
                ForeColor = SystemColors.WindowText; // Normale Farbe für den Text
                _isPlaceholderActive = false;
            }
        }

        private void SetPlaceholder(object sender, EventArgs e)
        {
            SetPlaceholder();
        }

        private void SetPlaceholder()
        {
            // Whitespace-only input counts as blank, so on focus loss it is replaced by the hint.
            if (string.IsNullOrWhiteSpace(Text))
            {
                _isPlaceholderActive = true;
                Text = _placeholder;
                ForeColor = Color.Gray; // Platzhalter-Färbung
            }
        }
    }
}
