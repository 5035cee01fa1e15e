/*
 * Adds a greeting label and a clock label to the given form and keeps the clock current. The
 * constructor builds both labels, attaches them to the form and starts a WinForms timer. It fills
 * the greeting once from UserFileManagement.currentUser. Clicking the greeting opens a new main
 * menu and closes the parent form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.UI;

public class UIHelper
{
    private Form _parentForm;
    private Label _lblTime;
    private Label _lblUserName;
    private Timer _timer;

    public UIHelper(Form parentForm)
    {
        _parentForm = parentForm;

        // Erstelle Labels und füge sie zum Formular hinzu
        _lblTime = new Label();
        _lblUserName = new Label();

        _lblUserName.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Underline);
        _lblUserName.ForeColor = ColorTranslator.FromHtml("#5271FF");
        _lblUserName.BackColor = Color.Transparent;
        _lblUserName.Location = new Point(243, 35);
        _lblUserName.AutoSize = true;
        _lblUserName.Click += LblUserName_Click;

        _lblTime.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold);
        _lblTime.ForeColor = ColorTranslator.FromHtml("#5271FF");
        _lblTime.BackColor = Color.Transparent;
        _lblTime.Location = new Point(243, 72);
        _lblTime.Size = new System.Drawing.Size(200, 30);

        _parentForm.Controls.Add(_lblTime);
        _parentForm.Controls.Add(_lblUserName);

        InitializeTimer();
        LoadUserName();
    }

    private void InitializeTimer()
    {
        _timer = new Timer();
        // The first tick is aligned to the next full minute, not to one minute from now.
        _timer.Interval = GetMillisecondsUntilNextMinute();
        _timer.Tick += Timer_Tick;
        _timer.Start();
        _lblTime.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        _lblTime.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        // Re-aligning after every tick keeps the displayed minute from drifting.
        _timer.Interval = GetMillisecondsUntilNextMinute();
    }

    private int GetMillisecondsUntilNextMinute()
    {
        DateTime now = DateTime.Now;
        // At second 12, millisecond 250 this gives (60 - 12) * 1000 - 250 = 47750 ms. The result
        // always lies between 1 and 60000, so it is a valid Interval.
        return (60 - now.Second) * 1000 - now.Millisecond;
    }

    private void LoadUserName()
    {
        _lblUserName.Text = $"Hallo {UserFileManagement.currentUser}";
    }

    private void LblUserName_Click(object sender, EventArgs e)
    {
        EigenbelegToolAlpha.UI.MainMenu mainForm = new EigenbelegToolAlpha.UI.MainMenu();
        mainForm.Show();
        _parentForm.Close();
    }
}
