using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Services.CashflowNewApproach;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Linq;

namespace EigenbelegToolAlpha.Services.CashflowNew
{
    /// <summary>
    /// Simulated account balance: the balance of the Qonto accounts minus the purchases
    /// (BuyBackOrderCashflow) still to be paid. The purchase budget is reached when this balance falls
    /// below the buffer of the current cashflow plan (CashflowCalculation).
    /// </summary>
    public class AccountBalanceSimulator
    {
        public static decimal SimulatedAccountBalance;

        // Paid and cancelled purchases cost no more money.
        private static readonly string[] ClosedStates = { "PAID", "CANCELED" };

        private readonly DBManager _dbManager = new DBManager();
        private readonly QontoAPIHandler _qontoAPIHandler = new QontoAPIHandler();

        public void SetAccountBalance()
        {
            decimal balance = _qontoAPIHandler.GetOrganizationAndItsBankAccounts().Result.BankAccounts.Sum(a => a.Balance);
            decimal openPurchases = new BuyBackOrderCashflowService(_dbManager).GetAllBuyBackOrderCashflows()
                .Where(o => !ClosedStates.Contains(o.State)).Sum(o => o.PriceWithFees);
            SimulatedAccountBalance = balance - openPurchases;
        }

        public bool IsBudgetReached()
        {
            SetAccountBalance();
            CashflowCalculation currentPlan = new CashflowCalculationService(_dbManager).GetAllCashflowCalculations()
                .FirstOrDefault(c => c.StartDate <= DateTime.Now && DateTime.Now <= c.EndDate);
            // Without a plan for today there is no budget that can be reached.
            return currentPlan != null && SimulatedAccountBalance < (decimal)currentPlan.Puffer;
        }
    }
}
