/*
 * Stores PayLaterInvoice records in the `PayLaterInvoice` table and reads them back, passing every
 * database call through the shared DBManager. Create and update build the same four-value row, in
 * the column order of the attributes list, so the two stay aligned. Reads run a SELECT through
 * DBManager.GetDataTable and map each DataRow back onto the model, with the database's own `Id`
 * column identifying rows for update and delete.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class PayLaterInvoiceDataService
    {
        /// <summary>
        /// Injected through the constructor; every read and write in this class goes through it.
        /// </summary>
        private DBManager dbManager;

        /// <summary>
        /// Column names in the order the content lists in create and update must follow; the
        /// model's LexofficeInvoiceId is stored in the `InvoiceNo` column.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "InvoiceNo", "PeriodStartDate", "InvoiceAmount", "Type"
        };

        public PayLaterInvoiceDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreatePayLaterInvoice(PayLaterInvoice invoice)
        {
            // Values line up one to one with attributes; the date is written with time of day in a
            // MySQL-style datetime text.
            List<string> content = new List<string>
            {
                invoice.LexofficeInvoiceId,
                invoice.PeriodStartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                invoice.InvoiceAmount.ToString().Replace(",", "."),
                invoice.Type
            };

            // Attributes and content are passed as parallel arrays, so a value's position decides
            // its column.
            dbManager.CreateEntry("PayLaterInvoice", attributes.ToArray(), content.ToArray());
        }

        public void UpdatePayLaterInvoice(PayLaterInvoice invoice)
        {
            // Same value order as in create; both lists must change together if a column is added.
            List<string> content = new List<string>
            {
                invoice.LexofficeInvoiceId,
                invoice.PeriodStartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                invoice.InvoiceAmount.ToString().Replace(",", "."),
                invoice.Type
            };

            // The row to overwrite is chosen by invoice.Id, so the invoice must already carry the
            // database id.
            dbManager.UpdateSpecificEntry("PayLaterInvoice", attributes.ToArray(), content.ToArray(), invoice.Id);
        }

        public void DeletePayLaterInvoice(int invoiceId)
        {
            dbManager.deleteEntry(invoiceId, "PayLaterInvoice");
        }

        public DataTable GetAllPayLaterInvoices()
        {
            string query = "SELECT * FROM `PayLaterInvoice`";
            // Returns the raw table; GetAllPayLaterInvoicesAsList builds on this query.
            return dbManager.GetDataTable(query);
        }

        public List<PayLaterInvoice> GetAllPayLaterInvoicesAsList()
        {
            List<PayLaterInvoice> invoices = new List<PayLaterInvoice>();

            DataTable dataTable = GetAllPayLaterInvoices();
            // An empty table gives an empty list, not null.
            foreach (DataRow row in dataTable.Rows)
            {
                PayLaterInvoice invoice = new PayLaterInvoice
                {
                    Id = Convert.ToInt32(row["Id"]),
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };

                invoices.Add(invoice);
            }

            return invoices;
        }

        public PayLaterInvoice GetPayLaterInvoiceById(int invoiceId)
        {
            // The id is an int, so the formatted query only ever holds digits at this spot.
            string query = string.Format(@"SELECT * FROM `PayLaterInvoice` WHERE `Id` = {0}", invoiceId);
            DataTable dataTable = dbManager.GetDataTable(query);
            if (dataTable.Rows.Count > 0)
            {
                DataRow row = dataTable.Rows[0];
                PayLaterInvoice invoice = new PayLaterInvoice
                {
                    Id = invoiceId,
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };
                return invoice;
            }
            // No row with that id gives null, so callers must check before use.
            return null;
        }

        public PayLaterInvoice GetPayLaterInvoiceByDate(DateTime date)
        {
            // DATE() drops the time part, so any invoice whose period starts on that calendar day
            // matches; for example 2024-03-01 10:30 matches a date argument of 2024-03-01 00:00.
            string query = string.Format(@"SELECT * FROM `PayLaterInvoice` WHERE DATE(`PeriodStartDate`) = '{0:yyyy-MM-dd}'", date);
            DataTable dataTable = dbManager.GetDataTable(query);
            if (dataTable.Rows.Count > 0)
            {
                // When several rows match, the first row returned is used; the query sets no ORDER
                // BY.
                DataRow row = dataTable.Rows[0];
                PayLaterInvoice invoice = new PayLaterInvoice
                {
                    Id = Convert.ToInt32(row["Id"]),
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };
                return invoice;
            }
            return null;
        }

        public int GetLastPayLaterInvoiceId()
        {
            // Delegates to DBManager for the id of the most recent PayLaterInvoice insert, such as
            // one just made by CreatePayLaterInvoice.
            return dbManager.GetLastInsertedId("PayLaterInvoice");
        }
    }
}
