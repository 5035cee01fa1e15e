/*
 * Pulls transactions from the Qonto API and stores each one through QontoTransactionService,
 * starting at the settlement date of the newest transaction already stored. ExecuteImport first
 * calls DetermineStartDate, which reads every stored transaction, then fetches from that date and
 * adds the results one by one in the order the handler returns them. The service is built in the
 * constructor around the same DBManager instance that the field initializer creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.Services.OnlyForObjects;

namespace EigenbelegToolAlpha.Services.Rest
{
    public class ImportQontoTransactions
    {
        private QontoTransactionService QontoTransactionService;
        QontoAPIHandler QontoAPIHandler = new QontoAPIHandler();
        DBManager DBManager = new DBManager();

        public ImportQontoTransactions()
        {
            QontoTransactionService = new QontoTransactionService(DBManager);
        }

        public void ExecuteImport()
        {
            // Bestimmung des Startdaten
            DateTime startDate = DetermineStartDate();

            List<QontoTransaction> allTransactions = QontoAPIHandler.GetAllTransactions(startDate);

            foreach (var item in allTransactions)
            {
                QontoTransactionService.AddQontoTransaction(item);
            }
            return;
        }

        /// <summary>
        /// Without any stored transaction, the earliest possible date is used.
        /// </summary>
        private DateTime DetermineStartDate()
        {
            // Sorting by SettledAt descending puts the latest settlement first, and FirstOrDefault
            // yields null when nothing is stored yet.
            QontoTransaction myTransaction =  QontoTransactionService.GetAllQontoTransactions().OrderByDescending(t => t.SettledAt).FirstOrDefault();

            if (myTransaction == null)
            {
                return DateTime.MinValue;
            }

            // Because this is the latest stored settlement date, only the newest part of the
            // history is requested on later runs.
            return myTransaction.SettledAt;
        }
    }
}
