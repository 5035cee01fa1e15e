/*
 * Drives the note and template management screens through their forms. Notes are added through
 * CustomerSupportNoteService, then found in the form's grid and filtered by its search bar. A
 * delete click on another author's note must be refused. Templates are saved through the edit form
 * by filling its controls and clicking save, then listed by the management form with their sales
 * channels. Rows gives the grid rows of a form, and ClickCell raises a cell click through the
 * protected OnCellClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EigenbelegToolAlpha.Models.CustomerSupport;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportNotes;
using EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportTemplates;
using EigenbelegToolAlpha.UI.Customers.CustomerSupport.FormGenerator;
using Syncfusion.WinForms.DataGrid;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class CustomerSupportScreenTests
    {
        [Fact]
        public void NoteCreatedThroughTheServiceIsListedAndTheSearchFiltersIt()
        {
            var notes = new CustomerSupportNoteService(new DBManager());
            notes.AddNote(new CustomerSupportNote { CreatedAt = DateTime.Now, Author = "Alex", Text = "Displaybruch Rückruf", OrderId = "BM-7001" });
            notes.AddNote(new CustomerSupportNote { CreatedAt = DateTime.Now, Author = "Alex", Text = "Akku Rückfrage", OrderId = "BM-7002" });

            using (var form = new CustomerSupportNoteManagementForm())
            {
                form.Show();
                var rows = Rows(form);
                Assert.Contains(rows, r => (string)r.Cells["Notiz"].Value == "Displaybruch Rückruf" && (string)r.Cells["OrderId"].Value == "BM-7001");

                // The search text is in lower case, while the note reads "Displaybruch", so the
                // filter must ignore case.
                FormDriver.Field<TextBox>(form, "_searchBar").Text = "displaybruch";
                Assert.Equal(new[] { "BM-7001" }, Rows(form).Select(r => (string)r.Cells["OrderId"].Value));
            }
        }

        [Fact]
        public void DeletingSomeoneElsesNoteIsRefused()
        {
            var notes = new CustomerSupportNoteService(new DBManager());
            notes.AddNote(new CustomerSupportNote { CreatedAt = DateTime.Now, Author = "Jordan", Text = "Fremde Notiz", OrderId = "BM-7003" });
            // The current user differs from the note's author, which is what makes the deletion
            // refused.
            UserFileManagement.CurrentUser = "Alex";

            using (var form = new CustomerSupportNoteManagementForm())
            {
                form.Show();
                var row = Rows(form).Single(r => (string)r.Cells["OrderId"].Value == "BM-7003");
                var messages = FormDriver.Click(() => ClickCell(row.DataGridView, row.Cells["Delete"]));

                Assert.Equal(new[] { "Du kannst diese Notiz nicht löschen, da du nicht der Autor bist." }, messages);
                // The note must still exist after the refused delete.
                Assert.Single(notes.GetNotesByOrderIdList("BM-7003"));
            }
        }

        [Fact]
        public void TemplateSavedThroughTheEditFormIsListedWithItsSalesChannels()
        {
            // Saving with the channels Universal and Kaufland must show only the confirmation. The
            // list then shows the channels joined by a semicolon in the order they were checked.
            Assert.Equal(new[] { "Template gespeichert." }, SaveTemplate("Rücksendung Kaufland", "Universal", "Kaufland"));

            using (var form = new CustomerSupportTemplateManagementForm())
            {
                form.Show();
                var row = Rows(form).Single(r => (string)r.Cells["Name"].Value == "Rücksendung Kaufland");
                Assert.Equal("Rückgabe", row.Cells["Fall"].Value);
                Assert.Equal("Universal;Kaufland", row.Cells["VertriebKanal"].Value);
            }
        }

        [Fact]
        public void TemplateWithoutSalesChannelIsNotSaved()
        {
            Assert.Equal(new[] { "Bitte mindestens einen Vertriebskanal auswählen." }, SaveTemplate("Ohne Kanal"));
            // Saving without a channel shows only the warning, and no template with that name
            // reaches the database.
            Assert.DoesNotContain(new CustomerSupportTemplateService(new DBManager()).GetAllTemplatesAsList(), t => t.Name == "Ohne Kanal");
        }

        /// <summary>
        /// Fills name, case and text, checks each channel by its item text, and clicks save. It
        /// returns the message box texts shown during the click.
        /// </summary>
        private static List<string> SaveTemplate(string name, params string[] channels)
        {
            using (var form = new CreateEditCustomerSupportTemplate(0))
            {
                form.Show();
                FormDriver.Field<TextBox>(form, "textBox_name").Text = name;
                FormDriver.Field<TextBox>(form, "textBox_case").Text = "Rückgabe";
                FormDriver.Field<TextBox>(form, "textBox_text").Text = "Bitte senden Sie das Gerät zurück.";
                var channelList = FormDriver.Field<CheckedListBox>(form, "checkedListBox_salesChannel");
                foreach (string channel in channels)
                    channelList.SetItemChecked(channelList.Items.IndexOf(channel), true);
                return FormDriver.Click(FormDriver.Field<Button>(form, "btn_SaveChanges"));
            }
        }

        private static List<DataGridViewRow> Rows(Form form)
        {
            var grid = FormDriver.Field<SfDataGrid>(form, "_grid");
            // The rows are taken from the single DataGridView among the grid control's children;
            // more or fewer than one fails here.
            return grid.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().ToList();
        }

        private static void ClickCell(DataGridView grid, DataGridViewCell cell)
        {
            // OnCellClick is protected, so it is invoked by reflection to raise CellClick for the
            // given column and row as a mouse click would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex) });
        }
    }
}
