using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Drives a form the way a user does: reads its designer fields and clicks its buttons. Message
    /// boxes that a click opens are closed at once and their texts collected.
    /// </summary>
    public static class FormDriver
    {
        public static T Field<T>(object form, string name) where T : class
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static List<string> Click(Button button)
        {
            return Click(button.PerformClick);
        }

        /// <summary>
        /// Runs a click that is not a button's (e.g. a grid cell) the same way; a dialog that fill
        /// takes (fills and confirms it, returns true) is left to it.
        /// </summary>
        public static List<string> Click(Action click, Func<Form, bool> fill = null)
        {
            var messages = new List<string>();
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f) && f.Modal).ToList())
                {
                    if (fill != null && known.Add(dialog) && fill(dialog))
                        continue;
                    // Mono's message box keeps its text in the field msgbox_text.
                    var text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    messages.Add(text != null ? (string)text.GetValue(dialog) : dialog.Text);
                    dialog.Close();
                }
            };
            timer.Start();
            click();
            timer.Stop();
            return messages;
        }
    }
}
