/*
 * Recomputes a simulated account balance and mails it, or any failure, to a fixed handling
 * address. The AccountBalanceSimulator and EmailHelper are built once in the constructor and
 * reused on every call. The balance is read back from the static
 * AccountBalanceSimulator.SimulatedAccountBalance, so SetAccountBalance must run before anything
 * that reads it. ExecuteDailyJob runs that recalculation and then mails the balance.
 * ControlPurchases runs the same recalculation and then compares the balance with GetFuturePayout.
 */
using EigenbelegToolAlpha.Services.CashflowNew;
using EigenbelegToolAlpha.Services.Mail;
using System;

namespace EigenbelegToolAlpha.Services.Calculation
{
    public class IxritorAutoTradeManager
    {
        private readonly AccountBalanceSimulator _accountBalanceSimulator;
        private readonly EmailHelper _mailHelper;
        public IxritorAutoTradeManager()
        {
            _accountBalanceSimulator = new AccountBalanceSimulator();
            _mailHelper = new EmailHelper();
        }
        /// <summary>
        /// Exceptions from the recalculation or from the success mail are caught here and turned
        /// into an error mail, so the job does not throw them to its caller; an exception thrown
        /// while sending the error mail itself is not caught.
        /// </summary>
        public void ExecuteDailyJob()
        {
            try
            {
                _accountBalanceSimulator.SetAccountBalance();
                SendAdminMail("Ixritor");
            }
            catch (Exception ex)
            {
                SendErrorMail(ex);
            }
        }
        private void SendAdminMail(string name)
        {
            string subject = "bg worker: Ankauf Budget";
            // Reads the static balance set by the SetAccountBalance call just before it; for
            // example, name "Ixritor" and a balance of 1500 give "Ixritor | Simulierter
            // Kontostand: 1500€".
            string messageText = string.Format("{0} | Simulierter Kontostand: {1}€", name, AccountBalanceSimulator.SimulatedAccountBalance);
            _mailHelper.SendEmail(ConstsAndEnums.MailAddresses.handlingZapier, subject, messageText, null, false);
        }

        private void SendErrorMail(Exception ex)
        {
            string subject = "Fehler im bg worker: Ankauf Budget";
            // The exception message and its stack trace are joined by a CRLF line break so that
            // both appear in the mail body.
            string messageText = "Fehlermeldung: " + ex.Message + "\r\n" + ex.StackTrace;
            _mailHelper.SendEmail(ConstsAndEnums.MailAddresses.handlingZapier, subject, messageText, null, false);
        }

        public void ControlPurchases()
        {
            _accountBalanceSimulator.SetAccountBalance();
            IsBudgetReached();
        }
        /// <summary>
        /// Returns true only when the simulated balance is strictly below the future payout; with
        /// GetFuturePayout giving 1.0, a balance of 0.50 gives true and a balance of exactly 1.0
        /// gives false.
        /// </summary>
        private bool IsBudgetReached()
        {
            decimal futurePayout = GetFuturePayout();

            if (AccountBalanceSimulator.SimulatedAccountBalance < futurePayout)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private decimal GetFuturePayout()
        {
            return 1.0m;
        }
    }
}
