/*
 * A pay-later invoice record: its LexofficeInvoiceId, period start date, decimal amount and a type
 * string.
 */
using System;

namespace EigenbelegToolAlpha.Models
{
    public class PayLaterInvoice
    {
        public int Id { get; set; }
        public string LexofficeInvoiceId {  get; set; }
        public DateTime PeriodStartDate { get; set; }
        public decimal InvoiceAmount { get; set; }
        public string Type { get; set; }
    }
}
