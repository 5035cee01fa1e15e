/*
 * Shows all work times, newest first, with employee names taken from EmployeeService. The new and
 * edit buttons and a double click on a row open CreateEditWorkTime as a dialog, and the list is
 * reloaded when that dialog returns OK. Both services share the one DBManager created in the
 * constructor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Dashboards;

namespace EigenbelegToolAlpha.UI
{
    /// <summary>
    /// The landing window after sign-in: greeting, clock and the list of work times, which are
    /// created and edited through CreateEditWorkTime.
    /// </summary>
    public class UserDashboard : Form
    {
        private DataGridView dataGridView_workTimes;
        private WorkTimeService _workTimeService;
        private EmployeeService _employeeService;

        public UserDashboard()
        {
            Text = "Dashboard";
            ClientSize = new Size(1200, 700);
            StartPosition = FormStartPosition.CenterScreen;

            DBManager dbManager = new DBManager();
            _workTimeService = new WorkTimeService(dbManager);
            _employeeService = new EmployeeService(dbManager);

            dataGridView_workTimes = new DataGridView
            {
                Location = new Point(243, 160),
                Size = new Size(930, 510),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            // A double click and the Bearbeiten button take the same path through
            // EditSelectedWorkTime.
            dataGridView_workTimes.CellDoubleClick += (sender, e) => EditSelectedWorkTime();

            Button button_new = new Button { Text = "Neue Arbeitszeit", Location = new Point(243, 115), Size = new Size(160, 35) };
            // The new button passes 0, where editing passes the selected entry's Id.
            button_new.Click += (sender, e) => OpenWorkTime(0);
            Button button_edit = new Button { Text = "Bearbeiten", Location = new Point(413, 115), Size = new Size(160, 35) };
            button_edit.Click += (sender, e) => EditSelectedWorkTime();

            Controls.Add(dataGridView_workTimes);
            Controls.Add(button_new);
            Controls.Add(button_edit);

            new NavBar(this);
            new UIHelper(this);
            // The grid is filled once here; after that it refreshes only through OpenWorkTime or
            // an outside call to the public LoadWorkTimes.
            LoadWorkTimes();
        }

        public void LoadWorkTimes()
        {
            // Employee ids must be unique, as ToDictionary throws on a duplicate key. A work time
            // whose employee is not found shows an empty name.
            var employees = _employeeService.GetAllEmployees().ToDictionary(employee => employee.Id, employee => employee.Name);

            // Dauer shows whole hours plus the minutes part of the span: TotalHours is cast down
            // to an int and Minutes is padded to two digits, so 26 h 5 min gives 26:05.
            dataGridView_workTimes.DataSource = _workTimeService.GetAllWorkTimes()
                .OrderByDescending(workTime => workTime.StartTime)
                .Select(workTime => new
                {
                    workTime.Id,
                    Mitarbeiter = employees.TryGetValue(workTime.EmployeeId, out var name) ? name : "",
                    Start = workTime.StartTime.ToString("dd.MM.yyyy HH:mm"),
                    Ende = workTime.EndTime.ToString("dd.MM.yyyy HH:mm"),
                    Dauer = $"{(int)(workTime.EndTime - workTime.StartTime).TotalHours}:{(workTime.EndTime - workTime.StartTime).Minutes:00}"
                })
                .ToList();
        }

        private void EditSelectedWorkTime()
        {
            // CurrentRow is null on an empty grid. The Id cell exists because the anonymous rows
            // have an Id property, which becomes a column.
            if (dataGridView_workTimes.CurrentRow == null)
            {
                MessageBox.Show("Bitte wähle zuerst einen Eintrag aus");
                return;
            }
            OpenWorkTime((int)dataGridView_workTimes.CurrentRow.Cells["Id"].Value);
        }

        private void OpenWorkTime(int workTimeId)
        {
            // The using block disposes the dialog after it closes; the list is reloaded only when
            // it returns OK.
            using (CreateEditWorkTime form = new CreateEditWorkTime(workTimeId))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadWorkTimes();
                }
            }
        }
    }
}
