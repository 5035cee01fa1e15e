/*
 * Saves, changes, deletes and lists customer support notes in the CustomerSupportNote table via
 * DBManager. Inserts and updates send the four attributes with values in matching order, and
 * updates target the row by the note's Id. Every read goes through MapRow, so list and single
 * lookups build notes the same way. Both list queries sort by CreatedAt descending, so the newest
 * note comes first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Models.CustomerSupport;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class CustomerSupportNoteDataService
    {
        private DBManager dbManager;

        /// <summary>
        /// Order matters: CreateNote and UpdateNote build their value lists in exactly this order.
        /// </summary>
        private readonly List<string> attributes = new List<string>
        {
            "CreatedAt",
            "Author",
            "Text",
            "OrderId"
        };

        public CustomerSupportNoteDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateNote(CustomerSupportNote note)
        {
            var values = new List<string>
            {
                note.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss"),
                note.Author,
                note.Text,
                note.OrderId
            };

            dbManager.CreateEntry("CustomerSupportNote", attributes.ToArray(), values.ToArray());
        }

        public void UpdateNote(CustomerSupportNote note)
        {
            var values = new List<string>
            {
                note.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss"),
                note.Author,
                note.Text,
                note.OrderId
            };

            dbManager.UpdateSpecificEntry("CustomerSupportNote", attributes.ToArray(), values.ToArray(), note.Id);
        }

        public void DeleteNote(int id)
        {
            dbManager.deleteEntry(id, "CustomerSupportNote");
        }

        public DataTable GetAllNotes()
        {
            string query = "SELECT * FROM `CustomerSupportNote` ORDER BY `CreatedAt` DESC";
            return dbManager.GetDataTable(query);
        }

        public List<CustomerSupportNote> GetAllNotesList()
        {
            var dt = GetAllNotes();
            return MapTable(dt);
        }

        public CustomerSupportNote GetNoteById(int id)
        {
            // An id with no matching row gives null rather than an exception.
            string query = $"SELECT * FROM `CustomerSupportNote` WHERE `Id` = {id}";
            var dt = dbManager.GetDataTable(query);
            if (dt.Rows.Count == 0)
            {
                return null;
            }

            return MapRow(dt.Rows[0]);
        }

        public DataTable GetNotesByOrderId(string orderId)
        {
            // Backslashes and single quotes are doubled so the order id stays inside the quoted
            // literal; for example, O'Brien becomes O''Brien. A null orderId throws on Replace.
            string query = "SELECT * FROM `CustomerSupportNote` WHERE `OrderId` = '" +
                           orderId.Replace("\\", "\\\\").Replace("'", "''") +
                           "' ORDER BY `CreatedAt` DESC";

            return dbManager.GetDataTable(query);
        }

        public List<CustomerSupportNote> GetNotesByOrderIdList(string orderId)
        {
            var dt = GetNotesByOrderId(orderId);
            return MapTable(dt);
        }

        /// <summary>
        /// Delegates to DBManager for this table's last inserted id, since CreateNote itself
        /// returns nothing.
        /// </summary>
        public int GetLastNoteId()
        {
            return dbManager.GetLastInsertedId("CustomerSupportNote");
        }

        private List<CustomerSupportNote> MapTable(DataTable dt)
        {
            var result = new List<CustomerSupportNote>();
            foreach (DataRow row in dt.Rows)
            {
                result.Add(MapRow(row));
            }

            return result;
        }

        /// <summary>
        /// Id and CreatedAt must hold non-null convertible values, or the conversion throws. The
        /// text columns use ToString, so DBNull becomes an empty string.
        /// </summary>
        private CustomerSupportNote MapRow(DataRow row)
        {
            return new CustomerSupportNote
            {
                Id = Convert.ToInt32(row["Id"]),
                CreatedAt = Convert.ToDateTime(row["CreatedAt"]),
                Author = row["Author"].ToString(),
                Text = row["Text"].ToString(),
                OrderId = row["OrderId"].ToString()
            };
        }
    }
}
