/*
 * Checks that sign-in accepts only the right password of a known user. It then drives the
 * work-time form to show that an entry ending before it starts is refused, that an eight-hour
 * entry is saved, and that the saved entry shows on the user dashboard.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI;
using EigenbelegToolAlpha.UI.Dashboards;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so these tests cannot interleave their
    /// inserts with other tests that share the database.
    /// </summary>
    [Collection("Database")]
    public class SignInAndWorkTimeTests
    {
        [Fact]
        public void SignInAcceptsOnlyTheRightPasswordOfAKnownUser()
        {
            Assert.True(UserFileManagement.CheckPassword("Alex", "alex"));
            Assert.False(UserFileManagement.CheckPassword("Alex", "falsch"));
            // An unknown name fails even with a password that is valid for another user.
            Assert.False(UserFileManagement.CheckPassword("Unbekannt", "alex"));
        }

        [Fact]
        public void WorkTimeIsSavedOnlyWithEndAfterStartAndThenListed()
        {
            var employees = new EmployeeService(new DBManager());
            employees.AddEmployee(new Employee { Name = "Testkraft Zeit", Department = "Refurbishment" });

            var start = new DateTime(2026, 12, 1, 8, 0, 0);
            // SaveWorkTime returns every message box text the click raised, so Single also proves
            // that the 08:00 to 07:00 attempt produced only the validation message.
            Assert.Equal("Die Endzeit muss später als die Startzeit liegen.", SaveWorkTime(start, start.AddHours(-1)).Single());
            Assert.Equal("Arbeitszeit erfolgreich hinzugefügt.", SaveWorkTime(start, start.AddHours(8)).Single());

            using (var dashboard = new UserDashboard())
            {
                var grid = FormDriver.Field<DataGridView>(dashboard, "dataGridView_workTimes");
                // Rows are filtered by employee name because the grid also lists entries of other
                // employees; exactly one match shows that the refused attempt stored nothing.
                var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["Mitarbeiter"].Value == "Testkraft Zeit").ToList();
                Assert.Single(rows);
                // Start 01.12.2026 08:00 plus eight hours gives the expected end of 16:00 on the
                // same day, in day.month.year format.
                Assert.Equal("01.12.2026 16:00", rows[0].Cells["Ende"].Value);
            }
        }

        /// <summary>
        /// Opens a new form for each call, shows it, sets employee, start and end through the named
        /// controls, and returns the message box texts raised by clicking button1.
        /// </summary>
        private static System.Collections.Generic.List<string> SaveWorkTime(DateTime start, DateTime end)
        {
            using (var form = new CreateEditWorkTime())
            {
                form.Show();
                FormDriver.Field<ComboBox>(form, "comboBox_employee").Text = "Testkraft Zeit";
                FormDriver.Field<DateTimePicker>(form, "dateTimePicker_startDate").Value = start;
                FormDriver.Field<DateTimePicker>(form, "dateTimePicker_endDate").Value = end;
                return FormDriver.Click(FormDriver.Field<Button>(form, "button1"));
            }
        }
    }
}
