/*
 * Checks whether a purchase budget is reached: ControlPurchases has its own
 * AccountBalanceSimulator set the balance, then compares the simulator's static
 * SimulatedAccountBalance with a payout that GetFuturePayout fixes at 1.0.
 */
using EigenbelegToolAlpha.Services.CashflowNew;

namespace EigenbelegToolAlpha.Services.Calculation
{
    public class IxritorAutoTradeManager 
    {

		private AccountBalanceSimulator _accountBalanceSimulator;

		public IxritorAutoTradeManager()
		{
			_accountBalanceSimulator = new AccountBalanceSimulator();
		}

		public void ControlPurchases()
		{
			_accountBalanceSimulator.SetAccountBalance();
			IsBudgetReached();
		}


		private bool IsBudgetReached()
		{
			bool isBudgetReached = false;

			decimal futurePayout = GetFuturePayout();

			// The comparison is a strict less-than, so a balance of 0.5 gives true and a balance
			// of exactly 1.0 gives false.
			if(AccountBalanceSimulator.SimulatedAccountBalance < futurePayout)
			{
				isBudgetReached = true;
			}


			return isBudgetReached;
		}

		private decimal GetFuturePayout()
		{
			decimal futurePayout = 1.0m;

			return futurePayout;

		}

	}
}
