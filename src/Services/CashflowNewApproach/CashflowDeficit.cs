/*
 * Plain data holder pairing a device budget with a spare parts budget.
 */
namespace EigenbelegToolAlpha.Services.CashflowNewApproach
{
  public class CashflowDeficit
  {
    public double BudgetPurchaseDevices { get; set; }
    public double BudgetPurchaseSpareParts { get; set; }
  }
}
