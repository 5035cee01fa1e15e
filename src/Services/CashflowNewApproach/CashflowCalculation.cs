/*
 * Plain data holder for one cashflow period from StartDate to EndDate. It pairs budgeted and
 * actual purchases of devices and spare parts with monthly costs, a buffer, payout, rate and a
 * comment.
 */
namespace EigenbelegToolAlpha.Services.CashflowNewApproach
{
  public class CashflowCalculation
  {
    public System.DateTime StartDate { get; set; }
    public System.DateTime EndDate { get; set; }
    public double BudgetPurchaseDevices { get; set; }
    public double BudgetPurchaseSpareParts { get; set; }
    public double MonthlyCosts { get; set; }
    public double Puffer { get; set; }
    public double AveragePayout { get; set; }
    public double SparePartRate { get; set; }
    public double ActualPurchaseDevices { get; set; }
    public double ActualPurchaseSpareParts { get; set; }
    public string Comment { get; set; }
  }
}
