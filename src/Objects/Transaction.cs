using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Purchase booking of a device; Reference is the sourcing order number, BankTransactionDate
    /// stays DateTime.MinValue until the bank payment is matched.
    /// </summary>
    public class Transaction
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public DateTime BankTransactionDate { get; set; }
        public string Reference { get; set; }
        public string TransactionText { get; set; }
        public double Amount { get; set; }
        public string Type { get; set; }
        public string Taxation { get; set; }
        public string SourcingChannel { get; set; }
        public int CustomerId { get; set; }
    }
}
