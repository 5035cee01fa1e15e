/*
 * Adds two labels to a parent form: a greeting with UserFileManagement.CurrentUserShort that, when
 * clicked, opens UserDashboard and closes the form, and a clock label. A WinForms timer is set to
 * fire at each full minute, and its interval is recomputed after every tick so that ticks stay
 * aligned to minute boundaries. Each tick shows the date and time plus the hours and minutes
 * elapsed since UserFileManagement.StartWorkTime. Until the first tick, the label shows only the
 * date and time.
 */
using System;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.UI;

public class UIHelper
{
    private Form _parentForm;
    private Label _lblTime;
    private Label _lblUserName;
    private System.Windows.Forms.Timer _timer;

    public UIHelper(Form parentForm)
    {
        _parentForm = parentForm;

        _lblTime = new Label();
        _lblUserName = new Label();

        _lblUserName.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Underline);
        _lblUserName.ForeColor = Color.FromArgb(82, 113, 255);
        _lblUserName.BackColor = Color.Transparent; // Hintergrund transparent, damit Image sichtbar bleibt

        // Position fixieren
        _lblUserName.Location = new Point(243, 35);
        // Label an Inhalt anpassen
        _lblUserName.AutoSize = true;
        _lblUserName.Click += LblUserName_Click;

        _lblTime.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold);
        _lblTime.ForeColor = Color.FromArgb(82, 113, 255);
        _lblTime.BackColor = Color.Transparent;
        _lblTime.Location = new Point(243, 72);
        _lblTime.Size = new Size(200, 30);
        _lblTime.AutoSize = true;

        _parentForm.Controls.Add(_lblTime);
        _parentForm.Controls.Add(_lblUserName);

        InitializeTimer();
        LoadUserName();
    }

    private void InitializeTimer()
    {
        _timer = new System.Windows.Forms.Timer();
        // The first tick waits only until the next full minute rather than a fixed 60 seconds.
        _timer.Interval = GetMillisecondsUntilNextMinute();
        _timer.Tick += Timer_Tick;
        _timer.Start();

        _lblTime.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        string now = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        string workTime = "Aktuelle Arbeitszeit: " + GetCurrentWorkTime();
        _lblTime.Text = now + " | " + workTime;

        // Recomputing after each tick keeps timer drift from accumulating.
        _timer.Interval = GetMillisecondsUntilNextMinute();
    }

    private string GetCurrentWorkTime()
    {
        DateTime now = DateTime.Now;
        // Truncates seconds and milliseconds, so 17:45:30 since a start of 08:00 reads 9h 45m.
        var currentTimeToMinutes = now - TimeSpan.FromSeconds(now.Second) - TimeSpan.FromMilliseconds(now.Millisecond);
        var diff = currentTimeToMinutes - UserFileManagement.StartWorkTime;
        // Whole days are folded into hours, so 1 day 2 hours shows 26h rather than 2h.
        int hours = diff.Days * 24 + diff.Hours;
        int minutes = diff.Minutes;
        return $"{hours}h {minutes}m";
    }

    private int GetMillisecondsUntilNextMinute()
    {
        // Gibt die Millisekunden bis zur nächsten vollen Minute zurück
        var now = DateTime.Now;
        // Example: at 10:15:42.300 this gives 18000 - 300 = 17700 ms; exactly on a minute it gives
        // 60000.
        return (60 - now.Second) * 1000 - now.Millisecond;
    }

    private void LoadUserName()
    {
        _lblUserName.Text = "Hallo " + UserFileManagement.CurrentUserShort;
    }

    private void LblUserName_Click(object sender, EventArgs e)
    {
        UserDashboard userDashboard = new UserDashboard();
        userDashboard.Show();
        // The dashboard is shown before the parent form closes.
        _parentForm.Close();
    }
}
