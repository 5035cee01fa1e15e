/*
 * Creates pay-later invoices in Lexoffice for a date range the user picks. The budget path asks
 * for an amount, creates a zero-tax gross invoice, saves its PDF to the desktop and stores a
 * PayLaterInvoice record keyed by the period start. The final path reads settled transactions from
 * one Qonto account and matches those that mention Back Market to buy-back orders. It appends them
 * to a Google Sheet, keeps the items whose order is in the claimed table, and bills them minus the
 * stored budget amount, or issues a credit note when that total is negative. Both paths start with
 * OpenUIForDateInputs, which sets the shared date fields and confirmation flag that every later
 * step reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;

using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Qonto;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects.LexOffice;
using EigenbelegToolAlpha.Services.Rest;
using EigenbelegToolAlpha.UI.HelperForms;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.LexOffice.Responses;
using EigenbelegToolAlpha.Services.ModelServices;
using Microsoft.VisualBasic;

namespace EigenbelegToolAlpha.Services.Rest
{
    /// <summary>
    /// Holds one instance of each API handler and service for its whole lifetime; the two Execute
    /// methods are the entry points and share the date state between their steps.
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
        /// One DBManager instance backs the master data, address and pay-later invoice services as
        /// well as the direct claimed-order lookup in GetBuyer.
        /// </summary>
        private DBManager _dbManager;

        /// <summary>
        /// Set only by OpenUIForDateInputs after the dialog is confirmed, so before the first
        /// confirmed dialog they hold DateTime's default value.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Overwritten by every dialog, so a cancelled dialog stops the procedure even if an
        /// earlier one was confirmed.
        /// </summary>
        private bool _datesConfirmed;
        /// <summary>
        /// Every rendered invoice and credit note PDF is written into this folder.
        /// </summary>
        private string _desktopPath;

        public PayLaterInvoicingHandler()
        {
            _qontoAPIHandler = new QontoAPIHandler(true);
            _googleAPIHandler = new GoogleAPIHandler();
            _backMarketAPIHandler = new BackMarketAPIHandler(true);
            _lexOfficeAPIHandler = new LexOfficeAPIHandler(true);
            _dbManager = new DBManager();
            _masterDataService = new MasterDataService(_dbManager);
            _payLaterInvoiceService = new PayLaterInvoiceService(_dbManager);
            _addressService = new AddressService(_dbManager);
            _desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        /// <summary>
        /// Date selection must succeed before the amount prompt appears; the record is stored only
        /// after the Lexoffice invoice has been created and downloaded inside CreateBudgetInvoice.
        /// </summary>
        public void ExecuteBudgetInvoiceProcedure()
        {
            OpenUIForDateInputs();
            if (!_datesConfirmed)
            {
                return;
            }

            // Display an input box to enter the amount and validate it
            if (decimal.TryParse(Interaction.InputBox("Bitte Abschlagsbetrag eingeben (€):", "Abschlagsbetrag eingeben", "0"), out decimal invoiceAmount) && invoiceAmount > 0)
            {
                // Only reached for an amount above zero that parses under the current culture; the
                // default "0", an empty box or a cancelled prompt all lead to the message instead.
                PayLaterInvoice invoice = CreateBudgetInvoice(invoiceAmount);
                _payLaterInvoiceService.AddPayLaterInvoice(invoice);
            }
            else
            {
                MessageBox.Show("Kein gültiger Betrag eingegeben.");
            }
        }

        /// <summary>
        /// The address fields come from master data record 1 and its address, while the contact id
        /// comes from a new Lexoffice contact created on each call.
        /// </summary>
        private PayLaterInvoice CreateBudgetInvoice(decimal amount)
        {
            MasterData md = _masterDataService.GetMasterDataById(1);
            Objects.Address address = _addressService.GetAddressById(md.AddressId);
            ContactResponse contact = CreateLexofficeContact();
            Objects.LexOffice.Invoice lexOfficeInvoice = new Objects.LexOffice.Invoice
            {
                Archived = false,
                VoucherDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contact.Id,
                    Name = md.CompanyNameOfficial,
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
                        // A single line whose gross amount is the entered value at 0% tax, so with
                        // TaxType "gross" the invoice total equals the amount, e.g. 500 entered
                        // gives 500 EUR.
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
                TotalPrice = new Objects.LexOffice.TotalPrice { Currency = "EUR" },
                TaxConditions = new Objects.LexOffice.TaxConditions { TaxType = "gross" },
                PaymentConditions = new Objects.LexOffice.PaymentConditions { PaymentTermLabel = "Abschlagsrechnung sofort fällig." },
                ShippingConditions = new Objects.LexOffice.ShippingConditions { ShippingDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"), ShippingType = "delivery" },
                Title = "Abschlagsrechnung",
                Introduction = $"Wie vereinbart, erlauben wir uns folgenden pauschalen Abschlag in Rechnung zu stellen.\r\nZeitraum: {_startDate.ToShortDateString()}-{_endDate.ToShortDateString()}",
                Remark = "Hinweis: Differenzbesteuerte Waren nach §25a UStG\r\nDie genaue Warenaufstellung erfolgt nach Eingang der Ware mit separater Schlussrechnung.\r\nVielen Dank für die gute Zusammenarbeit"
            };

            // An empty id means Lexoffice created nothing; the method then returns null and skips
            // both the PDF download and the record fields.
            InvoiceResponse response = _lexOfficeAPIHandler.CreateInvoice(lexOfficeInvoice);
            if (string.IsNullOrEmpty(response.Id))
            {
                return null;
            }

            // The document has to be rendered to get a download URL; the file name uses today's
            // date, not the period.
            string url = _lexOfficeAPIHandler.RenderInvoiceDocument(response.Id);
            _lexOfficeAPIHandler.DownloadInvoiceFile(url, Path.Combine(_desktopPath, $"Abschlagsrechnung {DateTime.Now:yyyy-MM-dd}.pdf"), "*/*");

            // Only the amount, the period start and the Lexoffice id are stored; GetBudgetInvoice
            // later finds this record by the start date alone.
            return new PayLaterInvoice
            {
                InvoiceAmount = amount,
                PeriodStartDate = _startDate,
                Type = "Abschlagsrechnung",
                LexofficeInvoiceId = response.Id
            };
        }

        /// <summary>
        /// The steps run in a fixed order: transactions, buy-back matching, sheet append, buyer
        /// filter, budget lookup, invoice. Because of this, the sheet is already appended when the
        /// budget lookup fails.
        /// </summary>
        public void ExecuteFinalInvoiceProcedure()
        {
            OpenUIForDateInputs();
            if (!_datesConfirmed)
            {
                return;
            }

            // Get the related transactions for the defined period
            List<QontoTransaction> transactions = GetRelatedTransactions();

            // Enhance the transactions with buy back data
            List<PayLaterInvoiceItem> items = ComplementWithBuyBackData(transactions);

            // Insert data to Google Sheet
            InsertDataToGoogleSheet(items);

            // Determine which article sales are attributed to Ixritor und which are attributed to Jalvizo
            List<PayLaterInvoiceItem> ixritorItems = DetermineIxritorItems(items);

            // Get related budget invoice, if exists
            PayLaterInvoice budgetInvoice = GetBudgetInvoice();
            // Without a stored budget invoice for the same start date nothing is sent to
            // Lexoffice, since the deduction line and the credit-note check both need its amount.
            if (budgetInvoice == null)
            {
                MessageBox.Show($"Keine Abschlagsrechnung für Zeitraum mit dem Start {_startDate.ToShortDateString()} gefunden.");
                return;
            }

            // Create the lexoffice invoice
            CreateFinalInvoice(ixritorItems, budgetInvoice);
        }

        /// <summary>
        /// Matches only on _startDate, so the final run must use the same start date as the earlier
        /// budget run.
        /// </summary>
        private PayLaterInvoice GetBudgetInvoice()
        {
            return _payLaterInvoiceService.GetPayLaterInvoiceByDate(_startDate);
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the buyer string that GetBuyer assigns.
        /// </summary>
        private List<PayLaterInvoiceItem> DetermineIxritorItems(List<PayLaterInvoiceItem> items)
        {
            return items.Where(i => i.Buyer == "Ixritor").ToList();
        }

        /// <summary>
        /// Builds the invoice once, then either sends it as a credit note or as a normal invoice,
        /// but never both.
        /// </summary>
        private void CreateFinalInvoice(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            MasterData md = _masterDataService.GetMasterDataById(1);
            Objects.Address address = _addressService.GetAddressById(md.AddressId);
            ContactResponse contact = CreateLexofficeContact();

            // Generate the Lexoffice line items
            List<Objects.LexOffice.LineItem> lexOfficeItems = GetLexofficeItems(items, budgetInvoice);

            decimal totalSales = items.Sum(x => x.Amount);

            // Generate the Lexoffice invoice
            Objects.LexOffice.Invoice lexOfficeInvoice = new Objects.LexOffice.Invoice
            {
                Archived = false,
                VoucherDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                Address = new Objects.LexOffice.Address
                {
                    ContactId = contact.Id,
                    Name = md.CompanyNameOfficial,
                    Supplement = "",
                    Street = address.Street,
                    City = address.City,
                    Zip = address.ZipCode,
                    CountryCode = "DE"
                },
                LineItems = lexOfficeItems,
                TotalPrice = new Objects.LexOffice.TotalPrice { Currency = "EUR" },
                TaxConditions = new Objects.LexOffice.TaxConditions { TaxType = "gross" },
                PaymentConditions = new Objects.LexOffice.PaymentConditions { PaymentTermLabel = "Rechnungsbetrag ausstehend." },
                ShippingConditions = new Objects.LexOffice.ShippingConditions { ShippingDate = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"), ShippingType = "delivery" },
                Title = "Schlussrechnung",
                Introduction = $"Wie vereinbart, erhalten Sie hiermit die Schlussrechnung.\r\nZeitraum: {_startDate.ToShortDateString()}-{_endDate.ToShortDateString()}",
                Remark = "Hinweis: Differenzbesteuerte Waren nach §25a UStG\r\nVielen Dank für die gute Zusammenarbeit."
            };

            // Create a credit note voucher if credit is necessary
            if (IsCreditNoteRequired(items, budgetInvoice))
            {
                // The already built invoice object is reused; CreateCreditNote flips its line
                // signs in place before sending it.
                CreateCreditNote(lexOfficeInvoice);
                return;
            }

            // Otherwise, create the standard invoice
            InvoiceResponse response = _lexOfficeAPIHandler.CreateInvoice(lexOfficeInvoice);
            if (string.IsNullOrEmpty(response.Id))
            {
                return;
            }

            string url = _lexOfficeAPIHandler.RenderInvoiceDocument(response.Id);
            // Unlike the budget PDF, this file name carries the period start date, so reruns for
            // the same period target the same path.
            _lexOfficeAPIHandler.DownloadInvoiceFile(url, Path.Combine(_desktopPath, $"Schlussrechnung {_startDate:yyyy-MM-dd}.pdf"), "*/*");
        }

        /// <summary>
        /// Negates every line, including the budget deduction line. Example: an item of 300 and a
        /// deduction of -500 become -300 and +500.
        /// </summary>
        private void CreateCreditNote(Objects.LexOffice.Invoice invoice)
        {
            foreach (var item in invoice.LineItems)
            {
                item.UnitPrice.GrossAmount *= -1;
            }

            invoice.Title = "Gutschrift zu Schluss RE";
            invoice.Introduction = $"Gutschrift zur Schlussrechnung für den Zeitraum {_startDate.ToShortDateString()} - {_endDate.ToShortDateString()}";

            var response = _lexOfficeAPIHandler.CreateCreditNote(invoice);
            // An empty id ends the method without rendering or downloading anything.
            if (string.IsNullOrEmpty(response.Id))
            {
                return;
            }

            string url = _lexOfficeAPIHandler.RenderCreditNote(response.Id);
            _lexOfficeAPIHandler.DownloadInvoiceFile(url, Path.Combine(_desktopPath, $"Gutschrift {DateTime.Now:yyyy-MM-dd}.pdf"), "*/*");
        }

        private bool IsCreditNoteRequired(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            // Example: items summing to 300 against a budget of 500 give -200, so a credit note is
            // chosen; a sum exactly equal to the budget gives 0 and a normal invoice.
            decimal differenceToBudgetInvoice = items.Sum(x => x.Amount) - budgetInvoice.InvoiceAmount;
            return differenceToBudgetInvoice - 0 < 0;
        }

        /// <summary>
        /// Produces one line per item at 0% tax, followed by one negative line for the paid budget
        /// amount. An empty item list yields only the deduction line.
        /// </summary>
        private List<EigenbelegToolAlpha.Objects.LexOffice.LineItem> GetLexofficeItems(List<PayLaterInvoiceItem> items, PayLaterInvoice budgetInvoice)
        {
            // Map items to Lexoffice line items
            var lineItems = items.Select(x => new Objects.LexOffice.LineItem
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

            // Add a line item for deducting the budget invoice amount
            lineItems.Add(new Objects.LexOffice.LineItem
            {
                Type = "custom",
                Name = "Geleisteter Abschlag",
                Quantity = 1,
                UnitName = "Stück",
                UnitPrice = new Objects.LexOffice.UnitPrice
                {
                    Currency = "EUR",
                    GrossAmount = decimal.Negate(budgetInvoice.InvoiceAmount),
                    TaxRatePercentage = 0
                },
                DiscountPercentage = 0
            });

            return lineItems;
        }

        /// <summary>
        /// Sends a fixed person with a customer role; each call creates another contact, and its id
        /// is used as the invoice's ContactId.
        /// </summary>
        private ContactResponse CreateLexofficeContact()
        {
            Contact contact = new Contact
            {
                Person = new Person
                {
                    FirstName = "Ixritor",
                    LastName = "Repair"
                },
                Roles = new ContactRoles
                {
                    Customer = new CustomerRole()
                }
            };
            return _lexOfficeAPIHandler.CreateContact(contact);
        }

        /// <summary>
        /// Skips transactions without a reference or without the marketplace text; the output keeps
        /// the input order, which is sorted by settlement date.
        /// </summary>
        private List<PayLaterInvoiceItem> ComplementWithBuyBackData(List<QontoTransaction> transactions)
        {
            List<PayLaterInvoiceItem> buyBackOrders = new List<PayLaterInvoiceItem>();

            foreach (var transaction in transactions)
            {
                if (transaction.Reference != null && transaction.Reference.Contains("Back Market"))
                {
                    // Takes the 14 characters after "Back Market " as the order id, e.g. "Back
                    // Market 12345678901234 ref" yields "12345678901234". Substring throws if
                    // fewer than 14 characters follow.
                    string orderId = transaction.Reference.Substring(transaction.Reference.IndexOf("Back Market ") + "Back Market ".Length, 14);
                    Objects.BuyBackOrder buyBackOrder = _backMarketAPIHandler.GetBuyBackOrder(orderId);

                    // Any grade other than the exact string "BRONZE" counts as pay-later; this
                    // flag fills the ZustandE column in the sheet.
                    bool isPayLater = buyBackOrder.Listing.Grade != "BRONZE";
                    string buyer = GetBuyer(orderId);

                    // Math.Round with two decimals uses its default midpoint-to-even rule, so
                    // 12.345 becomes 12.34.
                    buyBackOrders.Add(new PayLaterInvoiceItem
                    {
                        Date = transaction.SettledAt,
                        OrderId = orderId,
                        Amount = Math.Round(Convert.ToDecimal(transaction.Amount), 2),
                        Article = buyBackOrder.Listing.Title,
                        IsPayLater = isPayLater,
                        Buyer = buyer
                    });
                }
            }

            return buyBackOrders;
        }

        private string GetBuyer(string orderId)
        {
            // Any order with a row in PayLaterIxritorClaimed counts as Ixritor, all others as
            // Jalvizo; only Ixritor items reach the final invoice.
            return _dbManager.GetDataTableOneFilter("PayLaterIxritorClaimed", "OrderId", orderId).Rows.Count == 0 ? "Jalvizo" : "Ixritor";
        }

        /// <summary>
        /// Converts the items to a string-formatted table first, because the sheet receives
        /// display-formatted dates and amounts.
        /// </summary>
        private void InsertDataToGoogleSheet(List<PayLaterInvoiceItem> items)
        {
            DataTable table = ConvertToDataTable(items);
            _googleAPIHandler.AppendUniqueRowsToGoogleSheet("PayLater", "Banktransaktionen", table);
        }

        /// <summary>
        /// The dialog is disposed after reading, so the dates are copied into fields before leaving
        /// the using block.
        /// </summary>
        private void OpenUIForDateInputs()
        {
            using (DateRangeSelectorForm dateRangeSelectorForm = new DateRangeSelectorForm())
            {
                // Show the form as a modal dialog and check the result.
                _datesConfirmed = dateRangeSelectorForm.ShowDialog() == DialogResult.OK;
                if (_datesConfirmed)
                {
                    // Retrieve the selected start and end dates from the dialog
                    _startDate = dateRangeSelectorForm.StartDate;
                    // If the dialog is cancelled, the procedure stops without using any dates.
                    _endDate = dateRangeSelectorForm.EndDate;
                }
            }
        }

        /// <summary>
        /// The start date goes to the API call, while the end bound is applied here with &lt;=. If
        /// EndDate is at midnight, transactions later on that end day fall outside the range.
        /// </summary>
        private List<QontoTransaction> GetRelatedTransactions()
        {
            // Since every Abschlag is paid from the special Abschlags account included in PurchaseGoodsJalvizo
            // only these transactions need to be retrieved
            return _qontoAPIHandler.GetTransactionsSpecificAccount(QontoAPIHandler.IbanPurchaseGoodsJalvizo, _startDate)
                .Where(t => t.SettledAt <= _endDate)
                .OrderBy(t => t.SettledAt)
                .ToList();
        }

        /// <summary>
        /// Date and Amount columns are strings so the sheet gets German formatting; ZustandE holds
        /// the pay-later flag.
        /// </summary>
        private DataTable ConvertToDataTable(List<PayLaterInvoiceItem> items)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Date", typeof(string));
            table.Columns.Add("OrderId");
            table.Columns.Add("Amount", typeof(string));
            table.Columns.Add("Article");
            table.Columns.Add("ZustandE", typeof(bool));
            table.Columns.Add("Buyer");

            // Explicitly use a culture that uses the comma as the decimal separator, e.g., "de-DE" for German
            CultureInfo germanCulture = new CultureInfo("de-DE");

            foreach (var item in items)
            {
                table.Rows.Add(
                    item.Date.ToString("dd.MM.yyyy"),
                    item.OrderId,
                    item.Amount.ToString("N1", germanCulture),
                    item.Article,
                    item.IsPayLater,
                    item.Buyer
                );
            }
            return table;
        }

        /// <summary>
        /// Carries one matched transaction from ComplementWithBuyBackData through the sheet export,
        /// the buyer filter and the invoice line mapping.
        /// </summary>
        private class PayLaterInvoiceItem
        {
            public DateTime Date { get; set; }
            public string OrderId { get; set; }
            public decimal Amount { get; set; }
            public string Article { get; set; }
            public bool IsPayLater { get; set; }
            public string Buyer { get; set; }
        }
    }

    /// <summary>
    /// Collects Lexoffice line items and records whether any of them was added as IMEI-relevant.
    /// </summary>
    internal class TaxGroup
    {
        public List<Objects.LexOffice.LineItem> Items { get; private set; }
        public bool HasIMEIRelevantItems { get; private set; }

        public TaxGroup(bool isDifferential)
        {
            Items = new List<Objects.LexOffice.LineItem>();
            HasIMEIRelevantItems = false;
        }

        /// <summary>
        /// HasIMEIRelevantItems only ever changes from false to true, so one relevant item marks
        /// the whole group.
        /// </summary>
        public void AddItem(Objects.LexOffice.LineItem item, bool isIMEIRelevant)
        {
            Items.Add(item);
            if (isIMEIRelevant)
            {
                HasIMEIRelevantItems = true;
            }
        }
    }
}
