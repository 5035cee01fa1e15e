/*
 * Round trips of orders with customers, addresses and orderlines, of shipping documents and of
 * returns through the entity services against the shared test database, under the de-DE culture.
 * Each test writes rows, reads them back by id or filter, and asserts on the stored values. Ids
 * are taken from the services' "last id" getters right after each insert. The tests share the
 * database with other tests, so each narrows results to its own rows, such as order "DL-1001", the
 * "R-DL" and "DL-done" file names, or order ids 501 and 502.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Round trips through the entity services (orders, purchases, shipping papers, returns), run under de-DE.
    /// </summary>
    [Collection("Database")]
    public class DataLayerEntityTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own DBManager and runs the
        /// constructor and Dispose pair once.
        /// </summary>
        private readonly DBManager _db = new DBManager();
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the thread's culture
        /// from before the switch to de-DE.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public DataLayerEntityTests()
        {
            // Under de-DE the comma is the decimal separator, so culture-dependent number or date
            // formatting in the services runs with it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            // Restores the culture so later tests on this thread do not inherit de-DE.
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        [Fact]
        public void OrderWithCustomerAddressesAndTwoLinesRoundTrips()
        {
            var addressService = new AddressService(_db);
            var customerService = new CustomerService(_db);
            var orderService = new OrderService(_db);
            var orderlineService = new OrderlineService(_db);

            // The umlaut and the apostrophe check that such text is stored intact; the customer
            // name with both is read back at the GetAllOrdersNew assert.
            addressService.CreateAddress(new Address { FirstName = "Jörg", LastName = "O'Neil", Street = "Hauptstr. 1", ZipCode = "10115", City = "Berlin", Country = "DE" });
            // Read right after its insert; reading it after the second CreateAddress would return
            // the billing address instead.
            int shipId = addressService.GetLastAddressId();
            addressService.CreateAddress(new Address { FirstName = "Jörg", LastName = "O'Neil", CompanyName = "ACME", Street = "Nebenweg", HouseNumber = 7, ZipCode = "1010", City = "Wien", Country = "AT" });
            int billId = addressService.GetLastAddressId();
            customerService.AddCustomer(new Customer { Name = "Jörg O'Neil", Email = "j@example.org", Phone = "0301234", AddressId = shipId, InvoiceAddressId = billId });
            int customerId = customerService.GetLastCustomerId();
            // DateTime.MinValue stands for "not shipped yet" and is asserted to read back
            // unchanged before the order is marked shipped.
            var order = new Order { OrderId = "DL-1001", SalesChannel = "BackMarket", DateShipped = DateTime.MinValue, CustomerId = customerId, Price = 249.9, ShippingCost = 4.5, TrackingNumber = "", State = "Neu" };
            orderService.AddOrder(order);
            // The id is written back onto the object so the orderlines can point at it and the
            // asserts can compare against it.
            order.Id = orderService.GetLastOrderId();
            orderlineService.AddOrderline(new Orderline { Price = 199.95, Quantity = 1, ProductName = "iPhone 12", SKU = "SKU-A", OrderId = order.Id, DeviceId = 0 });
            orderlineService.AddOrderline(new Orderline { Price = 49.95, Quantity = 2, ProductName = "Hülle", SKU = "SKU-B", OrderId = order.Id, DeviceId = 0 });

            Order stored = orderService.GetOrderByOrderId("DL-1001");
            Assert.Equal(order.Id, stored.Id);
            Assert.Equal(249.9, stored.Price);
            Assert.Equal(DateTime.MinValue, stored.DateShipped);
            Assert.Equal("Jörg O'Neil", orderService.GetAllOrdersNew().Single(o => o.Id == order.Id).CustomerName);
            // Compares the sequence, so the lines must come back in insertion order (199.95, then
            // 49.95).
            Assert.Equal(new[] { 199.95, 49.95 }, orderlineService.GetAllOrderlinesByOrderId(order.Id).Select(l => l.Price));
            Customer customer = customerService.GetCustomerById(stored.CustomerId);
            // Follows order, then customer, then InvoiceAddressId to the Vienna address, whose
            // country is "AT".
            Assert.Equal("AT", addressService.GetAddressById(customer.InvoiceAddressId).Country);
            // Only the billing address sets HouseNumber, so 7 checks that this optional field
            // round trips.
            Assert.Equal(7, addressService.GetAddressById(billId).HouseNumber);

            stored.State = "Versendet";
            // Shipping date set to now puts the order into GetShippedOrdersToday and into the
            // reporting window from today to tomorrow.
            stored.DateShipped = DateTime.Now;
            orderService.UpdateOrder(stored);

            Assert.Equal("Versendet", orderService.GetOrderById(order.Id).State);
            Assert.Contains(orderService.GetShippedOrdersToday(), o => o.Id == order.Id);
            // Both lines of this order must fall in the window, so the count is 2, not the
            // quantity sum of 3.
            Assert.Equal(2, orderlineService.OnlyReportingGetOrderlinesByDateRange(DateTime.Today, DateTime.Today.AddDays(1)).Count(l => l.OrderId == order.Id));
            // An unknown order number yields null rather than an exception.
            Assert.Null(orderService.GetOrderByOrderId("DL-unknown"));
        }

        [Fact]
        public void HandledShippingDocumentIsNotReturnedAgain()
        {
            var service = new ShippingDocumentService(_db);
            // One document is open and one is already handled; the file names set the two apart
            // from documents other tests left behind.
            service.AddShippingDocument(new ShippingDocument { FileName = "R-DL.pdf", Base64EncodedString = "JVBERi0x", DateUploaded = DateTime.Now, UploadedBy = "Test", Category = "Retoure Neuzusendung", DocumentType = "Etikett", AlreadyHandledShippingCreation = false });
            service.AddShippingDocument(new ShippingDocument { FileName = "DL-done.pdf", Base64EncodedString = "JVBERi0y", DateUploaded = DateTime.Now, UploadedBy = "Test", Category = "Standard", DocumentType = "Etikett", AlreadyHandledShippingCreation = true });

            // Single fails if both come back, so this asserts that the handled "DL-done.pdf" is
            // filtered out.
            ShippingDocument open = service.GetNeedToBeShippedDeliveryNotes().Single(d => d.FileName.StartsWith("R-DL") || d.FileName.StartsWith("DL-done"));
            Assert.Equal("R-DL.pdf", open.FileName);
            open.AlreadyHandledShippingCreation = true;
            // Persists the flag change, after which the same query must no longer return this
            // document.
            service.UpdateShippingDocument(open);

            Assert.DoesNotContain(service.GetNeedToBeShippedDeliveryNotes(), d => d.Id == open.Id);
        }

        [Fact]
        public void ReturnsAreFilteredByStateAndReason()
        {
            string[] columns = { "OrderId", "DeviceId", "MainReturnReason", "State", "DateCreated", "ExternalCosts", "IsFMIOn" };
            // Raw values as stored: ISO date text, "12.5" with a point regardless of culture, and
            // "1" for the boolean flag.
            _db.CreateEntry("Return", columns, new[] { "501", "601", "Widerruf", "Erstattet", "2026-03-05 10:00:00", "12.5", "1" });
            _db.CreateEntry("Return", columns, new[] { "502", "602", "Defekt", "Erstattet", "2026-03-06 10:00:00", "0", "0" });
            var service = new ReturnService(_db);

            // Only the "Widerruf" row matches state and reason, so Single over the two test order
            // ids succeeds.
            Return widerruf = service.GetAllReturnsAsList("Erstattet", "Widerruf").Single(r => r.OrderId == 501 || r.OrderId == 502);
            // The property is spelled DateCreatead.
            Assert.Equal(new DateTime(2026, 3, 5, 10, 0, 0), widerruf.DateCreatead);
            Assert.Equal(12.5, widerruf.ExternalCosts);
            Assert.True(widerruf.IsFMIOn);
            // Empty state and reason apply no filter, so both rows come back.
            Assert.Equal(2, service.GetAllReturnsAsList("", "").Count(r => r.OrderId == 501 || r.OrderId == 502));
        }
    }
}
