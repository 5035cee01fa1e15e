/*
 * Wraps PayLaterInvoiceDataService so callers work with pay-later invoices through one object.
 * Each method hands its id, date or invoice to the matching data-service call unchanged and
 * returns that call's result directly. This layer adds no checks of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DBInteraction;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class PayLaterInvoiceService
    {
        private readonly PayLaterInvoiceDataService _dataService;
        private DBManager _dBManager;

        /// <summary>
        /// The data service is built once here from the caller's DBManager, and every method of
        /// this instance uses that same instance.
        /// </summary>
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
        /// The DateTime is passed through as given, so how the time part is matched is decided
        /// entirely by the data service.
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
