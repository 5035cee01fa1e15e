/*
 * Tests shipping labels, delivery notes, invoices, return documents and marketplace fulfilment
 * against the shared database, with printed files and mails written to folders the test reads. The
 * constructor loads master data and its address into the static UserFileManagement and sets the
 * current user. It also points both print variables at a temp directory unique to each instance.
 * AddOrder seeds an address, a customer, an order and one device line. Mails and Attachment read
 * back the mails this instance sent and decode their PDF text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.PdfFiles;
using EigenbelegToolAlpha.Services.Printing.Labels;
using EigenbelegToolAlpha.Services.Rest;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using Xunit;
using OrderState = EigenbelegToolAlpha.ConstsAndEnums.Order.OrderState;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class ShippingAndFulfilmentTests
    {
        private readonly DBManager _db = new DBManager();
        /// <summary>
        /// A fresh folder name per test instance, from a Guid without dashes, so each test only
        /// finds files it printed itself.
        /// </summary>
        private readonly string _printed = Path.Combine(Path.GetTempPath(), "eigenbeleg-printed-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This snapshot is taken when the instance is built, before the test runs; if the folder
        /// does not exist it counts as no mails.
        /// </summary>
        private readonly string[] _mailsBefore = Directory.Exists(StandInFixture.MailFolder) ? Directory.GetFiles(StandInFixture.MailFolder) : new string[0];

        public ShippingAndFulfilmentTests()
        {
            MasterData md = new MasterDataService(_db).GetMasterDataById(1);
            UserFileManagement.MasterData = md;
            UserFileManagement.MasterDataAddress = new AddressService(_db).GetAddressById(md.AddressId);
            UserFileManagement.CurrentUser = "Alex";
            // Both print variables point at the same folder. Printed files land in one subfolder
            // per printer name, such as "Brother A4" or "Brother QL-600", which the tests then
            // read.
            Environment.SetEnvironmentVariable("PRINT_STANDIN_DIR", _printed);
            Environment.SetEnvironmentVariable("BPAC_STANDIN_DIR", _printed);
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        [Fact]
        public void NewOrderGetsDhlLabelDeliveryNotePrintAndAdminMail()
        {
            // For a new order, CreateDocuments must store the same tracking number on the order
            // and its shipment, and record a label document named "<order Id>.pdf" of type
            // Etikett. It must also print the delivery notes on the A4 printer and send a mail for
            // the worker.
            Order order = AddOrder("12-44444-00001", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.NewOrder);

            new ShippingDocumentManager().CreateDocuments();

            string tracking = new OrderService(_db).GetOrderByOrderId(order.OrderId).TrackingNumber;
            Assert.StartsWith("00340434", tracking);
            Assert.Equal(tracking, new OrderShipmentService(_db).GetOrderShipmentByOrderId(order.Id).TrackingNo);
            Assert.Equal(1, _db.CountQuery("SELECT COUNT(*) FROM `ShippingDocument` WHERE `FileName` = @file AND `DocumentType` = 'Etikett'", new MySqlParameter("@file", order.Id + ".pdf")));
            string printed = Directory.GetFiles(Path.Combine(_printed, "Brother A4"), "*deliverynotes.pdf").Single();
            // The printed file is read as text only to check the "%PDF" header.
            Assert.StartsWith("%PDF", File.ReadAllText(printed));
            Assert.Contains(Mails(), mail => mail.Contains("bg worker: Versanddokumente Erstellung"));
        }

        [Fact]
        public void PackstationAddressGetsNoLabel()
        {
            // A Packstation street gives no label, and the creator's static ErrorList must then
            // hold exactly one entry that mentions Packstation.
            Order order = AddOrder("12-44444-00002", SalesChannel.ebay, "Packstation 123", "DE", OrderState.InFulfillment);

            Assert.Null(new ShippingLabelCreator().CreateShippingLabel(order));
            Assert.Contains("Packstation", ShippingLabelCreator.ErrorList.Single());
        }

        [Fact]
        public void ForeignAddressGetsInternationalParcelWithIso3Country()
        {
            Order order = AddOrder("12-44444-00003", SalesChannel.kaufland, "Mariahilfer Straße 1", "AT", OrderState.InFulfillment);

            // LabelData is base64; it is decoded to ASCII here so the label text can be searched
            // for the order id and AUT, the three-letter code for an AT address.
            string label = Encoding.ASCII.GetString(Convert.FromBase64String(new ShippingLabelCreator().CreateShippingLabel(order).LabelData));

            Assert.Contains("V53WPAK 12-44444-00003 KL", label);
            Assert.Contains("AUT", label);
        }

        [Fact]
        public void FulfilmentReportsShipmentCreatesInvoiceAndMailsCustomer()
        {
            Order order = AddOrder("12-33333-00001", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.Shipped);
            // The shipment row supplies the tracking number that fulfilment reports to eBay; it is
            // read back as the last entry of the order's fulfillments.
            new OrderShipmentService(_db).AddOrderShipment(new Models.Order.OrderShipment { OrderId = order.Id, TrackingNo = "00340434999", Shipper = ShippingCompanies.DHL, DateCreated = DateTime.Now, LabelData = "" });

            new OrderFulfillmentService().FulfillSingleOrder(order.OrderId);

            JObject ebayOrder = JObject.Parse(new WebClient().DownloadString(StandIn("EbayBaseUrl") + "/sell/fulfillment/v1/order/12-33333-00001"));
            Assert.Equal("00340434999", (string)ebayOrder["fulfillments"].Last["trackingNumber"]);
            // AddOrder gives each customer the address "<order id>@example.com", which lets the
            // test pick out the mail for this order.
            string invoice = Attachment(Mails().Single(mail => mail.Contains("To: 12-33333-00001@example.com")));
            Assert.Contains("Bestellnummer: 12-33333-00001", invoice);
            Assert.Contains("Differenzbesteuerte Waren", invoice);
        }

        [Fact]
        public void AccessoryGetsOwnInvoiceWithVatBesideDifferentialTaxedDevice()
        {
            Order order = AddOrder("12-44444-00004", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.Shipped);
            // Inventory category Accessoires makes the line's SKU an accessory, so this order
            // holds one device line and one accessory line.
            _db.ExecuteQuery("INSERT INTO `Inventory` (`SKU`, `Category`, `Quantity`) VALUES ('ship-case-13', 'Accessoires', 5)");
            new OrderlineService(_db).AddOrderline(new Orderline { OrderId = order.Id, Price = 19.9, Quantity = 1, ProductName = "Huelle iPhone 13", SKU = "ship-case-13" });

            new OrderFulfillmentService().CreateAndSendInvoices(new[] { order }.ToList());

            var invoices = Mails().Where(mail => mail.Contains("To: 12-44444-00004@example.com")).Select(Attachment).ToList();
            // Two invoices are expected. The device one shows 0 % and the differential-tax note
            // without the case, and the accessory one shows 19 % without that note.
            Assert.Equal(2, invoices.Count);
            Assert.Single(invoices, i => i.Contains("iPhone 13 128 GB") && i.Contains("0 %") && i.Contains("Differenzbesteuerte Waren") && !i.Contains("Huelle"));
            Assert.Single(invoices, i => i.Contains("Huelle iPhone 13") && i.Contains("19 %") && !i.Contains("Differenzbesteuerte Waren"));
        }

        [Fact]
        public void RepairedReturnGetsLabelAndDeliveryNoteForNextPrintRun()
        {
            Order order = AddOrder("12-44444-00005", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.Completed);
            _db.ExecuteQuery("INSERT INTO `Device` (`IMEI`, `Model`, `Brand`, `Storage`) VALUES ('350000000000005', 'iPhone 13', 'Apple', 128)");
            int deviceId = _db.GetLastInsertedId("Device");
            _db.ExecuteQuery("INSERT INTO `Return` (`OrderId`, `DeviceId`, `State`, `DateCreated`) VALUES (@order, @device, 'Offen', NOW())", new MySqlParameter("@order", order.Id), new MySqlParameter("@device", deviceId));
            int returnId = _db.GetLastInsertedId("Return");

            // A completed order with an open return for a device. SendRepairedReturn must return a
            // tracking number and leave two documents, R-<return id>.pdf and R-<return
            // id>-Lieferschein.pdf, in category Retoure Neuzusendung. Both must have
            // AlreadyHandledShippingCreation at 0, so the next print run picks them up.
            string shipmentNo = ReturnDocuments.SendRepairedReturn(returnId, "Reparatur", "Display getauscht");

            Assert.StartsWith("00340434", shipmentNo);
            Assert.Equal(2, _db.CountQuery("SELECT COUNT(*) FROM `ShippingDocument` WHERE `FileName` IN (@label, @note) AND `AlreadyHandledShippingCreation` = 0 AND `Category` = 'Retoure Neuzusendung'", new MySqlParameter("@label", $"R-{returnId}.pdf"), new MySqlParameter("@note", $"R-{returnId}-Lieferschein.pdf")));
        }

        [Fact]
        public void ReturnLabelPrintsReturnIdAndOrderNumber()
        {
            Order order = AddOrder("12-44444-00006", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.Completed);
            _db.ExecuteQuery("INSERT INTO `Return` (`OrderId`, `State`, `DateCreated`, `IsFMIOn`) VALUES (@order, 'Offen', NOW(), 1)", new MySqlParameter("@order", order.Id));
            int returnId = _db.GetLastInsertedId("Return");

            // The print job takes its arguments as strings, the label kind and then the id, and
            // writes the label as text into the QL-600 printer folder.
            LabelJob.Print(new[] { "Return", returnId.ToString() });

            string label = File.ReadAllText(Directory.GetFiles(Path.Combine(_printed, "Brother QL-600"), "*-Return.txt").Single());
            Assert.Contains("Barcode barcode: " + returnId, label);
            Assert.Contains("orderId: Retoure: 12-44444-00006", label);
            Assert.Contains("FMI Status: True", label);
        }

        [Fact]
        public void SecondLabelForShipperWithoutLabelCallIsEmpty()
        {
            // The same creator instance is used for both calls. The first label must succeed, and
            // the second, with the DHL_EXPRESS_BACKSHIP shipper chosen explicitly, must return
            // null.
            var creator = new ShippingLabelCreator();
            Assert.NotNull(creator.CreateShippingLabel(AddOrder("12-44444-00007", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.InFulfillment)));

            Order second = AddOrder("12-44444-00008", SalesChannel.ebay, "Hauptstraße 7", "DE", OrderState.InFulfillment);

            Assert.Null(creator.CreateShippingLabel(second, new ShippingProductDetails { Shipper = ShippingCompanies.DHL_EXPRESS_BACKSHIP }));
        }

        [Fact]
        public void DeliveryNoteWithEightLinesContinuesOnSecondPage()
        {
            Order order = AddOrder("12-44444-00009", SalesChannel.ebay, "Hauptstraße 5", "DE", OrderState.InFulfillment);
            // Seven more lines plus the one from AddOrder make eight, which must run onto a second
            // page.
            for (int i = 0; i < 7; i++)
                new OrderlineService(_db).AddOrderline(new Orderline { OrderId = order.Id, Price = 19.9, Quantity = 1, ProductName = "Huelle iPhone 13", SKU = "ship-case-13" });
            string file = Path.Combine(Path.GetTempPath(), order.OrderId + ".pdf");

            new DeliveryNoteGenerator(order, order.OrderId).CreateDeliveryNote("PayPal", file);

            Assert.Equal(2, PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void ReturnDeliveryNoteShowsBicLineOnThePage()
        {
            // GeneratePdf returns the document as base64, decoded below to read the first page.
            var returnNote = new ReturnDeliveryNotePDF(new Customer { Name = "Erika Muster" }, new Return(), new Order { OrderId = "12-44444-00010", SalesChannel = SalesChannel.ebay },
                new Device { Brand = "Apple", Model = "iPhone 13" }, new Address { Country = "DE" }, "Reparatur", "Display getauscht", 1).GeneratePdf();

            var page = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(Convert.FromBase64String(returnNote)), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).Pages[0];
            // The unfiltered content stream is the page's drawing commands in plain text.
            string content = Encoding.ASCII.GetString(page.Contents.CreateSingleContent().Stream.UnfilteredValue);
            // Each text block starts at BT; its Td moves add up to the line's baseline, counted from the page bottom.
            string textBlock = content.Substring(0, content.IndexOf("(BIC: ")).Split(new[] { "BT" }, StringSplitOptions.None).Last();
            // Group 1 is the y offset of each Td move. For example, "50 700 Td" followed by "0 -12
            // Td" sums to 688, which must lie between 0 and the page height.
            double baseline = Regex.Matches(textBlock, @"[-\d.]+ ([-\d.]+) Td").Cast<Match>().Sum(m => double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.InRange(baseline, 0, page.Height.Point);
        }

        /// <summary>
        /// Seeds, in order, the address, the customer and the order, each one using the id read
        /// back from the previous step, then adds one device line at 399. This relies on
        /// GetLastAddressId and GetLastCustomerId returning the rows just added.
        /// </summary>
        private Order AddOrder(string orderId, string channel, string street, string country, string state)
        {
            var addresses = new AddressService(_db);
            addresses.CreateAddress(new Address { FirstName = "Erika", LastName = "Muster", Street = street, ZipCode = "10115", City = "Berlin", Country = country });
            int addressId = addresses.GetLastAddressId();
            var customers = new CustomerService(_db);
            customers.AddCustomer(new Customer { Name = "Erika Muster", Email = orderId + "@example.com", AddressId = addressId, InvoiceAddressId = addressId });
            var orders = new OrderService(_db);
            orders.AddOrder(new Order { OrderId = orderId, SalesChannel = channel, State = state, CustomerId = customers.GetLastCustomerId(), Price = 399, DateShipped = DateTime.Now, TrackingNumber = "" });
            Order order = orders.GetOrderByOrderId(orderId);
            new OrderlineService(_db).AddOrderline(new Orderline { OrderId = order.Id, Price = 399, Quantity = 1, ProductName = "iPhone 13 128 GB", SKU = "dev-ip13-128-a" });
            return order;
        }

        /// <summary>
        /// Reads a key from the appSettings section of the test configuration; EbayBaseUrl is read
        /// this way.
        /// </summary>
        private static string StandIn(string key) => System.Configuration.ConfigurationManager.AppSettings[key];

        /// <summary>The mails this test sent (the mail folder also keeps older mails).</summary>
        private string[] Mails() => Directory.GetFiles(StandInFixture.MailFolder, "*.eml").Except(_mailsBefore).Select(File.ReadAllText).ToArray();

        /// <summary>The text of the mail's base64 attachment (the stand-in's PDFs hold their lines as plain text).</summary>
        private static string Attachment(string mail)
        {
            // The regex skips the filename line and the header lines after it up to the blank
            // line, then captures the base64 block. Whitespace and line breaks are removed before
            // decoding.
            var part = Regex.Match(mail, "filename=[^\\n]*\\n(?:[^\\n]+\\n)*?\\r?\\n([A-Za-z0-9+/=\\r\\n]+)");
            return Encoding.ASCII.GetString(Convert.FromBase64String(Regex.Replace(part.Groups[1].Value, "\\s", "")));
        }
    }
}
