/*
 * Runs two user-driven invoicing procedures in lexoffice for a pay-later arrangement: a flat
 * advance invoice (Abschlagsrechnung) and a final invoice (Schlussrechnung) for a chosen date
 * range. Both start with a date-range dialog that fills the shared _startDate and _endDate fields,
 * and both stop if the dialog is not confirmed. The advance run asks for an amount, creates the
 * lexoffice invoice, downloads its PDF to the desktop and stores it as a PayLaterInvoice keyed by
 * its start date. The final run loads Qonto transactions settled in the range and enriches the
 * Back Market ones with buy-back order data and a buyer looked up in the database. It appends them
 * to a Google sheet, then bills the claimed items minus the stored advance, switching to a credit
 * note when the advance is larger. Each invoice first creates a lexoffice contact and takes its
 * address fields from master data record 1.
 */
using Newtonsoft.Json;
using EigenbelegToolAlpha.Google;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.LexOffice;
using EigenbelegToolAlpha.Objects.LexOffice.Responses;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.UI.HelperForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static EigenbelegToolAlpha.APIHandler.Qonto.QontoTransaction;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.APIHandler;
using Microsoft.VisualBasic;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.Services.Rest
{
    /// <summary>
    /// Apart from service objects, the only state kept between calls is the last confirmed date
    /// range, so a final run must be given the same start date as the advance run it settles.
    /// </summary>
    public class PayLaterInvoicingHandler
    {
        private QontoAPIHandler _qontoAPIHandler;
        private GoogleAPIHandler _googleAPIHandler;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private LexOfficeAPIHandler _lexOfficeAPIHandler;
        private MasterDataService _masterDataService;
        private AddressService _addressService;
        private PayLaterInvoiceService _payLaterInvoiceService;
        /// <summary>
        /// One DBManager instance is shared by the three services below and by the direct query in
        /// GetBuyer.
        /// </summary>
        private DBManager _dbManager;
        /// <summary>
        /// Set only by OpenUIForDateInputs and read later for transaction filtering, the advance
        /// invoice lookup, invoice introductions and the final invoice file name.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Records whether the last date dialog was confirmed; both Execute methods return at once
        /// when it is false.
        /// </summary>
        private bool _datesSelected;
        private string _desktopPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="PayLaterInvoicingHandler"/> class.
        /// </summary>
        public PayLaterInvoicingHandler()
        {
            _qontoAPIHandler = new QontoAPIHandler();
            _googleAPIHandler = new GoogleAPIHandler();
            _backMarketAPIHandler = new BackMarketAPIHandler();
            _lexOfficeAPIHandler = new LexOfficeAPIHandler();

            _dbManager = new DBManager();
            _masterDataService = new MasterDataService(_dbManager);
            _payLaterInvoiceService = new PayLaterInvoiceService(_dbManager);
            _addressService = new AddressService(_dbManager);

            // Every PDF produced here is written to the current user's desktop folder.
            _desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// Executes the budget invoice procedure
        /// </summary>
        public void ExecuteBudgetInvoiceProcedure()
        {
            // Open UI for date inputs
            // Determine start and end date of invoice days
            OpenUIForDateInputs();
            if (!_datesSelected)
            {
                return;
            }

            // InputBox returns an empty string when cancelled, which fails the parse below and
            // leads to the message.
            string input = Interaction.InputBox(
                "Bitte Abschlagsbetrag eingeben (€):",
                "Abschlagsbetrag eingeben",
                "0");

            // Parsed with the current culture, so on a German system "150,50" becomes 150.50; the
            // default "0", negatives and non-numeric text all end at the message.
            if (decimal.TryParse(input, out decimal amount) && amount > 0)
            {
                // The stored record's PeriodStartDate is the key that GetBudgetInvoice later
                // matches in the final run.
                PayLaterInvoice invoice = CreateBudgetInvoice(amount);
                _payLaterInvoiceService.AddPayLaterInvoice(invoice);
            }
            else
            {
                MessageBox.Show("Kein gültiger Betrag eingegeben.");
            }
        }

        /// <summary>
        /// Builds a single-line gross invoice for the entered amount, sends it to lexoffice,
        /// downloads the rendered PDF and returns a PayLaterInvoice carrying the lexoffice id, or
        /// null when lexoffice returns no id.
        /// </summary>
        private PayLaterInvoice CreateBudgetInvoice(decimal amount)
        {
            // Create invoice payload
            // Create invoice in lexoffice
            // Return pay later invoice with lexoffice invoice id
            MasterData masterData = _masterDataService.GetMasterDataById(1);
            // Street, city and zip come from the address linked to master data record 1, while the
            // contact id comes from a contact created just for this invoice.
            Objects.Address address = _addressService.GetAddressById(masterData.AddressId);
            Objects.LexOffice.Responses.ContactResponse contact = CreateLexofficeContact();

            // Voucher and shipping dates are the current local time in ISO form with milliseconds
            // and UTC offset, for example ending in ".123+01:00".
            Objects.LexOffice.Invoice invoicePayload = new Objects.LexOffice.Invoice
            {
                Archived = false,
                VoucherDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contact.Id,
                    Name = masterData.CompanyNameOfficial,
                    Supplement = "",
                    Street = address.Street,
                    City = address.City,
                    Zip = address.ZipCode,
                    CountryCode = "DE"
                },
                LineItems = new List<Objects.LexOffice.LineItem>
                {
                    new Objects.LexOffice.LineItem
                    {
                        // With TaxType "gross" and a 0 percent rate, the gross amount is the full
                        // line value, in line with the §25a margin-scheme remark below.
                        Type = "custom",
                        Name = "Abschlagszahlung für Wareneinkauf",
                        Quantity = 1,
                        UnitName = "Stück",
                        UnitPrice = new Objects.LexOffice.UnitPrice
                        {
                            Currency = "EUR",
                            GrossAmount = amount,
                            TaxRatePercentage = 0
                        },
                        DiscountPercentage = 0,
                        Description = $"Abschlagsrechnung vom {DateTime.Now:dd.MM.yyyy}"
                    }
                },
                TotalPrice = new Objects.LexOffice.TotalPrice
                {
                    Currency = "EUR",
                },
                TaxConditions = new Objects.LexOffice.TaxConditions
                {
                    TaxType = "gross",
                },
                PaymentConditions = new Objects.LexOffice.PaymentConditions
                {
                    PaymentTermLabel = "Abschlagsrechnung sofort fällig.",
                },
                ShippingConditions = new Objects.LexOffice.ShippingConditions
                {
                    ShippingDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    ShippingType = "delivery"
                },
                Title = "Abschlagsrechnung",
                Introduction = "Wie vereinbart, erlauben wir uns folgenden pauschalen Abschlag in Rechnung zu stellen.\r\nZeitraum: " + _startDate.ToShortDateString() + "-" + _endDate.ToShortDateString(),
                Remark = "Hinweis: Differenzbesteuerte Waren nach §25a UStG\r\nDie genaue Warenaufstellung erfolgt nach Eingang der Ware mit separater Schlussrechnung.\r\nVielen Dank für die gute Zusammenarbeit",
            };

            // The invoice is created in lexoffice before anything is stored locally.
            InvoiceResponse response = _lexOfficeAPIHandler.CreateInvoice(invoicePayload);

            // A null or empty id counts as failure: no file is downloaded and null is returned.
            if (string.IsNullOrEmpty(response.Id))
            {
                return null;
            }
            else
            {
                // Render invoice document
                string document = _lexOfficeAPIHandler.RenderInvoiceDocument(response.Id);
                // The file name carries the creation day, not the billing period.
                _lexOfficeAPIHandler.DownloadInvoiceFile(document, Path.Combine(_desktopPath, $"Abschlagsrechnung {DateTime.Now:yyyy-MM-dd}.pdf"), "*/*");

                // Only the start date of the period is stored, so the final run can find this
                // advance by start date alone.
                return new PayLaterInvoice
                {
                    InvoiceAmount = amount,
                    PeriodStartDate = _startDate,
                    Type = "Abschlagsrechnung",
                    LexofficeInvoiceId = response.Id
                };
            }
        }

        /// <summary>
        /// One row per Back Market transaction in the range, built by ComplementWithBuyBackData and
        /// used for the sheet report and the final invoice lines.
        /// </summary>
        private class PayLaterInvoiceItem
        {
            public DateTime Date { get; set; }
            public string OrderId { get; set; }
            public decimal Amount { get; set; }
            public string Article { get; set; }
            /// <summary>
            /// True when the buy-back listing grade is anything other than "BRONZE"; written to the
            /// ZustandE column of the sheet.
            /// </summary>
            public bool IsPayLater { get; set; }
            public string Buyer { get; set; } // Ixritor or the other buyer
        }

        /// <summary>
        /// Executes the final invoice procedure
        /// </summary>
        public void ExecuteFinalInvoiceProcedure()
        {
            // Open UI for date inputs
            // Determine start and end date of billing days
            // Components: Qonto invoice report, Back Market report
            OpenUIForDateInputs();
            if (!_datesSelected)
            {
                return;
            }

            // Get all related transactions
            List<QontoTransaction> transactions = GetRelatedTransactions();

            // Retrieve additional buy back data
            List<PayLaterInvoiceItem> items = ComplementWithBuyBackData(transactions);

            // Inserts data to google sheets report
            InsertDataToGoogleSheet(items);

            // Retrieve Ixritor related items
            List<PayLaterInvoiceItem> ixritorItems = DetermineIxritorItems(items);

            // Get Abschlagsrechnung by selected from date
            PayLaterInvoice budgetInvoice = GetBudgetInvoice();
            // The lookup uses _startDate from this run, so a start date differing from the advance
            // run finds nothing and stops here, after the Google sheet has already been appended
            // to.
            if (budgetInvoice == null)
            {
                MessageBox.Show($"Keine Abschlagsrechnung für Zeitraum mit dem Start {_startDate.ToShortDateString()} gefunden.");
                return;
            }

            // Create final invoice
            CreateFinalInvoice(ixritorItems, budgetInvoice);
        }

        private PayLaterInvoice GetBudgetInvoice()
        {
            return _payLaterInvoiceService.GetPayLaterInvoiceByDate(_startDate);
        }

        private List<PayLaterInvoiceItem> DetermineIxritorItems(List<PayLaterInvoiceItem> items)
        {
            // Only items whose buyer is exactly "Ixritor" reach the final invoice. This must match
            // the string returned by GetBuyer.
            return items.Where(i => i.Buyer == "Ixritor").ToList();
        }

        /// <summary>
        /// Adds a negative advance line to the claimed items, then sends the payload as an invoice,
        /// or passes the same payload to CreateCreditNote when the net total is negative.
        /// </summary>
        private void CreateFinalInvoice(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            MasterData masterData = _masterDataService.GetMasterDataById(1);
            Objects.Address address = _addressService.GetAddressById(masterData.AddressId);
            Objects.LexOffice.Responses.ContactResponse contact = CreateLexofficeContact();

            // Line items are built before the payload so that IsCreditNoteRequired and
            // CreateCreditNote work on the same list.
            List<Objects.LexOffice.LineItem> lineItems = GetLexofficeItems(items, budgetInvoice);

            Objects.LexOffice.Invoice invoicePayload = new Objects.LexOffice.Invoice
            {
                Archived = false,
                VoucherDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contact.Id,
                    Name = masterData.CompanyNameOfficial,
                    Supplement = "",
                    Street = address.Street,
                    City = address.City,
                    Zip = address.ZipCode,
                    CountryCode = "DE"
                },
                LineItems = lineItems,
                TotalPrice = new Objects.LexOffice.TotalPrice
                {
                    Currency = "EUR",
                },
                TaxConditions = new Objects.LexOffice.TaxConditions
                {
                    TaxType = "gross",
                },
                PaymentConditions = new Objects.LexOffice.PaymentConditions
                {
                    PaymentTermLabel = "Rechnungsbetrag ausstehend.",
                },
                ShippingConditions = new Objects.LexOffice.ShippingConditions
                {
                    ShippingDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                    ShippingType = "delivery"
                },
                Title = "Schlussrechnung",
                Introduction = "Wie vereinbart, erhalten Sie hiermit die Schlussrechnung.\r\nZeitraum: " + _startDate.ToShortDateString() + "-" + _endDate.ToShortDateString(),
                Remark = "Hinweis: Differenzbesteuerte Waren nach §25a UStG\r\nVielen Dank für die gute Zusammenarbeit.",
            };

            // Worked case: items 300 + 200 against an advance of 800 give 500 - 800 = -300, so a
            // credit note is issued instead of an invoice.
            if (IsCreditNoteRequired(items, budgetInvoice))
            {
                CreateCreditNote(invoicePayload);
                return;
            }

            // Reached only when items cover the advance, including an exact match where the net
            // total is 0.
            InvoiceResponse response = _lexOfficeAPIHandler.CreateInvoice(invoicePayload);

            // With no id the method returns without a file or any message to the user.
            if (string.IsNullOrEmpty(response.Id))
            {
                return;
            }
            else
            {
                // Render invoice document
                string document = _lexOfficeAPIHandler.RenderInvoiceDocument(response.Id);
                // Unlike the advance and credit note files, this name uses the period start date.
                _lexOfficeAPIHandler.DownloadInvoiceFile(document, Path.Combine(_desktopPath, $"Schlussrechnung {_startDate:yyyy-MM-dd}.pdf"), "*/*");
            }
        }

        /// <summary>
        /// Changes the passed payload in place: prices are negated and title and introduction
        /// replaced, while address, tax, payment and shipping conditions are kept.
        /// </summary>
        private void CreateCreditNote(Objects.LexOffice.Invoice invoice)
        {
            // Reverse prices for credit note
            foreach (LineItem lineItem in invoice.LineItems)
            {
                lineItem.UnitPrice.GrossAmount = lineItem.UnitPrice.GrossAmount * -1;
            }

            // Add title rechnung
            invoice.Title = $"Gutschrift zu Schluss RE";
            invoice.Introduction = "Gutschrift zur Schlussrechnung für den Zeitraum " + _startDate.ToShortDateString() + " - " + _endDate.ToShortDateString();

            // Sent through the credit note endpoint, and rendered below with RenderCreditNote
            // rather than RenderInvoiceDocument.
            InvoiceResponse response = _lexOfficeAPIHandler.CreateCreditNote(invoice);

            if (string.IsNullOrEmpty(response.Id))
            {
                return;
            }
            else
            {
                // Render invoice document
                string document = _lexOfficeAPIHandler.RenderCreditNote(response.Id);
                // The file name carries the creation day; an empty response id skips the download
                // as in the invoice paths.
                _lexOfficeAPIHandler.DownloadInvoiceFile(document, Path.Combine(_desktopPath, $"Gutschrift {DateTime.Now:yyyy-MM-dd}.pdf"), "*/*");
            }
        }

        /// <summary>
        /// With no claimed items the sum is 0, so any positive advance leads to a credit note.
        /// </summary>
        private bool IsCreditNoteRequired(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            return items.Sum(x => x.Amount) - budgetInvoice.InvoiceAmount < 0;
        }

        /// <summary>
        /// One line per item at its rounded transaction amount, then the advance as a negative
        /// line, so the invoice total is items minus advance.
        /// </summary>
        private List<Objects.LexOffice.LineItem> GetLexofficeItems(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            List<Objects.LexOffice.LineItem> lineItems = items.Select(x => new Objects.LexOffice.LineItem
            {
                Type = "custom",
                Name = x.Article,
                Quantity = 1,
                UnitName = "Stück",
                UnitPrice = new Objects.LexOffice.UnitPrice
                {
                    Currency = "EUR",
                    GrossAmount = x.Amount,
                    TaxRatePercentage = 0
                },
                DiscountPercentage = 0,
            }).ToList();

            lineItems.Add(new Objects.LexOffice.LineItem
            {
                Type = "custom",
                Name = "Geleisteter Abschlag",
                Quantity = 1,
                UnitName = "Stück",
                UnitPrice = new Objects.LexOffice.UnitPrice
                {
                    Currency = "EUR",
                    GrossAmount = budgetInvoice.InvoiceAmount * -1,
                    TaxRatePercentage = 0
                },
                DiscountPercentage = 0
            });

            return lineItems;
        }

        /// <summary>
        /// Sends a create request on every call and returns lexoffice's response, whose Id becomes
        /// the invoice address's ContactId; the contact is a person with an empty customer role.
        /// </summary>
        private Objects.LexOffice.Responses.ContactResponse CreateLexofficeContact()
        {
            // Ixritor Repair
            return _lexOfficeAPIHandler.CreateContact(new Objects.LexOffice.Contact
            {
                Person = new Objects.LexOffice.Person
                {
                    FirstName = "Ixritor",
                    LastName = "Repair",
                },
                Roles = new Objects.LexOffice.ContactRoles
                {
                    Customer = new CustomerRole
                    {
                    }
                }
            });
        }

        private List<PayLaterInvoiceItem> ComplementWithBuyBackData(List<QontoTransaction> transactions)
        {
            List<PayLaterInvoiceItem> items = new List<PayLaterInvoiceItem>();

            // Get required buy back data
            foreach (QontoTransaction transaction in transactions)
            {
                // Transactions with a null reference or no "Back Market" text are left out of the
                // items entirely.
                if (transaction.Reference != null && transaction.Reference.Contains("Back Market"))
                {
                    // The order id is exactly the 14 characters after "Back Market ", e.g. a
                    // reference "Back Market 12345678901234 x" gives "12345678901234".
                    string orderId = transaction.Reference.Substring(transaction.Reference.IndexOf("Back Market ") + "Back Market ".Length, 14);
                    // Each matching transaction costs one Back Market API call here and one
                    // database query in GetBuyer.
                    Objects.BuyBackOrder bbOrder = _backMarketAPIHandler.GetBuyBackOrder(orderId);
                    bool isPayLater = bbOrder.Listing.Grade != "BRONZE";

                    string buyer = GetBuyer(orderId);

                    // Amount is rounded to two decimals with Math.Round's default to-even rule, so
                    // 12.345 becomes 12.34 and 12.355 becomes 12.36.
                    items.Add(new PayLaterInvoiceItem
                    {
                        Date = transaction.SettledAt,
                        OrderId = orderId,
                        Amount = Math.Round(Convert.ToDecimal(transaction.Amount), 2),
                        Article = bbOrder.Listing.Title,
                        IsPayLater = isPayLater,
                        Buyer = buyer,
                    });
                }
            }

            return items;
        }

        /// <summary>
        /// The buyer is "Ixritor" only when the order id has a row in PayLaterIxritorClaimed. Every
        /// other order goes to the other buyer.
        /// </summary>
        private string GetBuyer(string orderId)
        {
            // Looks for rows in PayLaterIxritorClaimed whose OrderId column equals this order id.
            DataTable dataTable = _dbManager.GetDataTableOneFilter("PayLaterIxritorClaimed", "OrderId", orderId);
            // Only zero versus non-zero matters; one or several matching rows give the same
            // result.
            if (dataTable.Rows.Count == 0)
            {
                return "Jonas";
            }
            else
            {
                return "Ixritor";
            }
        }

        /// <summary>
        /// The sheet receives every Back Market item of the range, for both buyers, before the
        /// advance lookup can stop the procedure.
        /// </summary>
        private void InsertDataToGoogleSheet(List<PayLaterInvoiceItem> items)
        {
            // Create report dataframe from items
            DataTable dataTable = ConvertToDataTable(items);

            // Append to google sheet
            _googleAPIHandler.AppendUniqueRowsToGoogleSheet("PayLater", "Banktransaktionen", dataTable);
        }

        /// <summary>
        /// If the dialog is not confirmed, the dates keep their previous values, or
        /// DateTime.MinValue on the first call. The calling procedure then stops.
        /// </summary>
        private void OpenUIForDateInputs()
        {
            // The using block disposes the form after its dates have been copied into the fields.
            using (DateRangeSelectorForm form = new DateRangeSelectorForm())
            {
                // ShowDialog returns OK only when the form is confirmed; any other result leaves
                // the old dates in place.
                _datesSelected = form.ShowDialog() == DialogResult.OK;
                if (_datesSelected)
                {
                    _startDate = form.StartDate;
                    _endDate = form.EndDate;
                }
            }
        }

        /// <summary>
        /// The API call filters by start date only; the end bound is applied here by comparing full
        /// DateTime values, so the time of day of _endDate counts.
        /// </summary>
        private List<QontoTransaction> GetRelatedTransactions()
        {
            // Get transactions with startdate
            return _qontoAPIHandler.GetTransactionsSpecificAccount(QontoAPIHandler.IbanPurchaseGoodsJalvizo, _startDate)
                .Where(t => t.SettledAt <= _endDate)
                .OrderBy(t => t.SettledAt)
                .ToList();
        }

        private DataTable ConvertToDataTable(List<PayLaterInvoiceItem> items)
        {
            DataTable table = new DataTable();

            // Create columns based on your data type properties
            table.Columns.Add("Date", typeof(string));
            // Columns added without a type default to string.
            table.Columns.Add("OrderId");
            table.Columns.Add("Amount", typeof(string));
            table.Columns.Add("Article");
            // Holds each item's IsPayLater flag.
            table.Columns.Add("ZustandE", typeof(bool));
            table.Columns.Add("Buyer");

            // German culture gives "." as thousands separator and "," as decimal separator.
            CultureInfo cultureInfo = new CultureInfo("de-DE");
            // Create a row for each object
            foreach (var i in items)
            {
                // Dates become "dd.MM.yyyy" strings and amounts one-decimal German numbers, e.g.
                // 1234.56 is written as "1.234,6".
                table.Rows.Add(i.Date.ToString("dd.MM.yyyy"), i.OrderId, i.Amount.ToString("N1", cultureInfo), i.Article, i.IsPayLater, i.Buyer);
            }

            return table;
        }
    }

    /// <summary>
    /// Represents a group of items that share the same tax treatment
    /// </summary>
    class TaxGroup
    {
        /// <summary>
        /// Items are added only through AddItem, since the setter is private.
        /// </summary>
        public List<LineItem> Items { get; private set; }
        /// <summary>
        /// Starts false and turns true once any added item is flagged; it never returns to false.
        /// </summary>
        public bool HasIMEIRelevantItems { get; private set; }
        public TaxGroup(bool isDifferential)
        {
            Items = new List<LineItem>();
            HasIMEIRelevantItems = false;
        }
        /// <summary>
        /// Every item is stored regardless of the flag; the flag only affects HasIMEIRelevantItems.
        /// </summary>
        public void AddItem(LineItem item, bool isIMEIRelevant)
        {
            Items.Add(item);
            if (isIMEIRelevant)
            {
                HasIMEIRelevantItems = true;
            }
        }
    }

    /// <summary>
    /// Represents the fulfillment status of an item
    /// </summary>
    public class FulfillmentStatus
    {
        /// <summary>
        /// Three independent settable flags with no checks between them, so for example IsMailSent
        /// can be true while IsInvoiceCreated is false.
        /// </summary>
        public bool IsMarketplaceFulfilled { get; set; }
        public bool IsInvoiceCreated { get; set; }
        public bool IsMailSent { get; set; }
    }
}
