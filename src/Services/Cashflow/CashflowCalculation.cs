/*
 * Plain settable data holder for a cashflow period: a date range, budgeted and actual purchase
 * amounts, several cost and rate figures, and a comment. It computes nothing and checks no value,
 * not even the order of the dates.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System;

namespace EigenbelegToolAlpha.Services.Cashflow
{
    public class CashflowCalculation
    {
       
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public double BudgetPurchaseDevices { get; set; }
        public double BudgetPurchaseSpareParts {  get; set; }
        public double MonthlyCosts { get;set; }
        public double Puffer { get; set; }
        public double AveragePayout { get; set; }
        public double SparePartRate { get; set; }
        public double ActualPurchaseDevices { get; set; }
        public double ActualPurchaseSpareParts { get; set; }
        public string Comment { get; set; }
    }
}
