/*
 * Checks whether the simulated account balance has reached its budget and, if so, shows a warning
 * dialog and sets the IsPurchaseOnline config entry to 'no' in the database.
 */
using EigenbelegToolAlpha.Services.CashflowNew;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services.Cashflow
{
    public class BuyBackBudgetControlling
    {
        DBManager dBManger = new DBManager();
        AccountBalanceSimulator TestScriptEvnelia = new AccountBalanceSimulator();

        public BuyBackBudgetControlling()
        {
        }
        public void Main()
        {
            if (TestScriptEvnelia.IsBudgetReached())
            {
                MessageBox.Show("Der Ankauf muss offline gestellt werden.\r\nBitte im Admin Dashboard unter Daily Business / Ankauf offline schalten klicken)");
                // MessageBox.Show blocks, so this update runs only after the user closes the
                // dialog.
                dBManger.ExecuteQuery("UPDATE `Config` SET `Nummer` = 'no' WHERE `Typ` = 'IsPurchaseOnline'");
            }
        }
    }
}
