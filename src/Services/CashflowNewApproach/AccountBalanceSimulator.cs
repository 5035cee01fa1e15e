using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Services.CashflowNewApproach;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using System;
using System.Linq;

namespace EigenbelegToolAlpha.Services.CashflowNew
{
    /// <summary>
    /// Simulierter Kontostand: der Stand der Qonto Konten minus die Ankäufe (BuyBackOrderCashflow), die
    /// noch bezahlt werden müssen. Das Ankaufsbudget ist erreicht, wenn dieser Stand unter den Puffer der
    /// laufenden Cashflow-Planung (CashflowCalculation) fällt.
    /// </summary>
    public class AccountBalanceSimulator
    {
        public static decimal SimulatedAccountBalance;

        // Bezahlte und stornierte Ankäufe kosten kein Geld mehr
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
            // Ohne Planung für heute gibt es kein Budget, das erreicht werden kann
            return currentPlan != null && SimulatedAccountBalance < (decimal)currentPlan.Puffer;
        }
    }
}
