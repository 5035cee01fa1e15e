/*
 * Forwards pay-later invoice operations to PayLaterInvoiceDataService, which is built on the given
 * DBManager. Invoices can be fetched by id or by date, and every method is a single forwarding
 * call with no checks or caching.
 */
using System;
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class PayLaterInvoiceService
    {
        private readonly PayLaterInvoiceDataService _dataService;
        private DBManager _dBManager;

        public PayLaterInvoiceService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _dataService = new PayLaterInvoiceDataService(dbManager);
        }

        public PayLaterInvoice GetPayLaterInvoiceById(int invoiceId)
        {
            return _dataService.GetPayLaterInvoiceById(invoiceId);
        }

        /// <summary>
        /// The DateTime is passed on unchanged, time part included; how it is matched against
        /// stored invoices is up to the data service.
        /// </summary>
        public PayLaterInvoice GetPayLaterInvoiceByDate(DateTime date)
        {
            return _dataService.GetPayLaterInvoiceByDate(date);
        }

        public DataTable GetAllPayLaterInvoices()
        {
            return _dataService.GetAllPayLaterInvoices();
        }

        public List<PayLaterInvoice> GetAllPayLaterInvoicesAsList()
        {
            return _dataService.GetAllPayLaterInvoicesAsList();
        }

        /// <summary>
        /// Corresponds to CreatePayLaterInvoice and returns no id.
        /// </summary>
        public void AddPayLaterInvoice(PayLaterInvoice invoice)
        {
            _dataService.CreatePayLaterInvoice(invoice);
        }

        public void UpdatePayLaterInvoice(PayLaterInvoice invoice)
        {
            _dataService.UpdatePayLaterInvoice(invoice);
        }

        public void DeletePayLaterInvoice(int invoiceId)
        {
            _dataService.DeletePayLaterInvoice(invoiceId);
        }
    }
}
