/*
 * Plain holder for two purchase budget amounts; it computes nothing.
 */
namespace EigenbelegToolAlpha.Services.Cashflow
{
    public class CashflowDeficit
    {
       public double BudgetPurchaseDevices { get; set; }
        public double BudgetPurchaseSpareParts { get; set; }
       
    }
}
