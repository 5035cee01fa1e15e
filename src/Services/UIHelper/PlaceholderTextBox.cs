/*
 * Text box that shows gray placeholder text while it is empty. Gaining focus clears the
 * placeholder, and losing focus puts it back when the text is blank. Both go through the Text
 * property, so TextChanged fires each time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.UIHelper
{
    public class PlaceholderTextBox : TextBox
    {
        private string _placeholder;
        /// <summary>
        /// Starts true because the constructor writes the placeholder at once. It stays true until
        /// the first focus.
        /// </summary>
        private bool _isPlaceholderActive = true;
        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                SetPlaceholder();
            }
        }

        public PlaceholderTextBox(string placeholder)
        {
            _placeholder = placeholder;
            GotFocus += RemovePlaceholder;
            LostFocus += SetPlaceholder;

            SetPlaceholder(); // Placeholder direkt setzen
        }

        private void RemovePlaceholder(object sender, EventArgs e)
        {
            if (_isPlaceholderActive)
            {
                // Clears only if the text is still exactly the placeholder. Anything else stays,
                // and the colour switches to normal either way.
                if (Text == _placeholder) Text = "";
                ForeColor = SystemColors.WindowText;
                _isPlaceholderActive = false;
            }
        }

        private void SetPlaceholder(object sender, EventArgs e)
        {
            SetPlaceholder();
        }

        private void SetPlaceholder()
        {
            // Whitespace-only input counts as empty, so "   " is replaced by the placeholder on
            // blur.
            if (string.IsNullOrWhiteSpace(Text))
            {
                _isPlaceholderActive = true;
                Text = _placeholder;
                ForeColor = Color.Gray;
            }
        }
    }
}
