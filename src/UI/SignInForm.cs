/*
 * Builds a fixed-size sign-in dialog whose user list comes from MainUserConsts.possibleUsers. When
 * UserFileManagement.CheckPassword accepts the input, it fills UserFileManagement's static session
 * fields and closes with OK; otherwise it stays open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.UI
{
    /// <summary>
    /// Asks for user and password until UserFileManagement.CheckPassword accepts them.
    /// </summary>
    public class SignInForm : Form
    {
        private ComboBox comboBox_user;
        private TextBox textBox_password;

        public SignInForm()
        {
            Text = "Anmeldung";
            ClientSize = new Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;

            // DropDownList allows only listed users, so comboBox_user.Text stays empty until one
            // is chosen.
            comboBox_user = new ComboBox { Location = new Point(120, 20), Width = 220, DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_user.Items.AddRange(MainUserConsts.possibleUsers);
            textBox_password = new TextBox { Location = new Point(120, 60), Width = 220, UseSystemPasswordChar = true };
            Button button_signIn = new Button { Text = "Anmelden", Location = new Point(120, 105), Size = new Size(220, 35) };
            button_signIn.Click += button_signIn_Click;

            Controls.Add(new Label { Text = "Benutzer", Location = new Point(20, 23), AutoSize = true });
            Controls.Add(new Label { Text = "Passwort", Location = new Point(20, 63), AutoSize = true });
            Controls.Add(comboBox_user);
            Controls.Add(textBox_password);
            Controls.Add(button_signIn);
            // Pressing Enter anywhere in the dialog triggers the sign-in button.
            AcceptButton = button_signIn;
        }

        private void button_signIn_Click(object sender, EventArgs e)
        {
            if (!UserFileManagement.CheckPassword(comboBox_user.Text, textBox_password.Text))
            {
                MessageBox.Show("Benutzer oder Passwort ist falsch.");
                // After a failed check only the password is cleared; the chosen user stays
                // selected.
                textBox_password.Clear();
                return;
            }

            UserFileManagement.CurrentUser = comboBox_user.Text;
            // The short name is the text before the first space, or the whole name if it contains
            // none.
            UserFileManagement.CurrentUserShort = comboBox_user.Text.Split(' ')[0];
            // The start time is today's date with the current hour and minute, seconds dropped:
            // 14:37:52 is stored as 14:37.
            UserFileManagement.StartWorkTime = DateTime.Today.Add(new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, 0));
            // The caller sees OK only on this path; closing the dialog any other way gives Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
