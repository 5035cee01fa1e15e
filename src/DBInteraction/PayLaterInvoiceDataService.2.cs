/*
 * Persists PayLaterInvoice records in the PayLaterInvoice table through the DBManager given to the
 * constructor. Every property is turned into text on the way in and back into a typed value on the
 * way out. Create and update build a four-item value list that must follow the order of
 * attributes, with the date written as yyyy-MM-dd HH:mm:ss and the amount forced to a dot as
 * decimal separator. The three lookups (all rows, by Id, and by calendar day) share the same
 * row-to-object mapping, in which the InvoiceNo column fills a differently named invoice id
 * property on the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class PayLaterInvoiceDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column order for writes. The model's invoice id property is written to InvoiceNo, so
        /// both value lists must keep it first.
        /// </summary>
        private List<string> attributes = new List<string>() { "InvoiceNo", "PeriodStartDate", "InvoiceAmount", "Type" };

        public PayLaterInvoiceDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreatePayLaterInvoice(PayLaterInvoice invoice)
        {
            // The date keeps whole seconds and drops fractions. The amount's ToString follows the
            // current culture, so under a comma-decimal culture 12.5 becomes "12,5" and Replace
            // turns it into "12.5". The default decimal format adds no group separators, so only
            // the decimal comma is replaced.
            List<string> values = new List<string>() {
                invoice.LexofficeInvoiceId,
                invoice.PeriodStartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                invoice.InvoiceAmount.ToString().Replace(",", "."),
                invoice.Type
            };
            dbManager.CreateEntrySafe("PayLaterInvoice", attributes.ToArray(), values.ToArray());
        }

        public void UpdatePayLaterInvoice(PayLaterInvoice invoice)
        {
            // Uses the same conversions as CreatePayLaterInvoice. Both lists have to stay
            // identical in order and format.
            List<string> values = new List<string>() {
                invoice.LexofficeInvoiceId,
                invoice.PeriodStartDate.ToString("yyyy-MM-dd HH:mm:ss"),
                invoice.InvoiceAmount.ToString().Replace(",", "."),
                invoice.Type
            };
            dbManager.UpdateSpecificEntrySafe("PayLaterInvoice", attributes.ToArray(), values.ToArray(), invoice.Id);
        }

        public void DeletePayLaterInvoice(int invoiceId)
        {
            dbManager.deleteEntry(invoiceId, "PayLaterInvoice");
        }

        public DataTable GetAllPayLaterInvoices()
        {
            string query = "SELECT * FROM `PayLaterInvoice`";
            return dbManager.GetDataTable(query);
        }

        public List<PayLaterInvoice> GetAllPayLaterInvoicesAsList()
        {
            List<PayLaterInvoice> payLaterInvoices = new List<PayLaterInvoice>();
            DataTable dt = GetAllPayLaterInvoices();
            // Convert.ToDateTime and Convert.ToDecimal throw on a NULL PeriodStartDate or
            // InvoiceAmount, so a single such row aborts the whole list.
            foreach (DataRow row in dt.Rows)
            {
                PayLaterInvoice payLaterInvoice = new PayLaterInvoice
                {
                    Id = Convert.ToInt32(row["Id"]),
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };
                payLaterInvoices.Add(payLaterInvoice);
            }

            return payLaterInvoices;
        }

        public PayLaterInvoice GetPayLaterInvoiceById(int invoiceId)
        {
            string query = $"SELECT * FROM `PayLaterInvoice` WHERE `Id` = {invoiceId}";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when no row has this Id.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                PayLaterInvoice payLaterInvoice = new PayLaterInvoice
                {
                    Id = invoiceId,
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };
                return payLaterInvoice;
            }
            return null;
        }

        public PayLaterInvoice GetPayLaterInvoiceByDate(DateTime date)
        {
            // DATE() drops the stored time, so only the calendar day of date counts: an argument
            // at 15:30 matches a row stored at midnight that day. The query has no ORDER BY, so
            // when several rows share the day, the database decides which one comes first.
            string query = $"SELECT * FROM `PayLaterInvoice` WHERE DATE(`PeriodStartDate`) = '{date:yyyy-MM-dd}'";
            DataTable dt = dbManager.GetDataTable(query);
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                PayLaterInvoice payLaterInvoice = new PayLaterInvoice
                {
                    Id = Convert.ToInt32(row["Id"]),
                    LexofficeInvoiceId = row["InvoiceNo"].ToString(),
                    PeriodStartDate = Convert.ToDateTime(row["PeriodStartDate"]),
                    InvoiceAmount = Convert.ToDecimal(row["InvoiceAmount"]),
                    Type = row["Type"].ToString()
                };
                return payLaterInvoice;
            }
            return null;
        }

        public int GetLastPayLaterInvoiceId()
        {
            return dbManager.GetLastInsertedId("PayLaterInvoice");
        }
    }
}
