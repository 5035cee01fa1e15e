/*
 * Pulls orders from the Back Market, eBay and Kaufland API handlers and stores each order not seen
 * before in the local database as two addresses, a customer, an order and its order lines.
 * ExecuteSync first moves Back Market orders from state 1 to state 2, waits a minute, and then
 * fetches and imports each channel's list in turn. All four services share one DBManager built in
 * the constructor. Each sync method writes rows in a fixed order (addresses, customer, order,
 * lines) and reads each new row's id with a GetLast...Id call right after its insert, so the next
 * row can reference it.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using Order = EigenbelegToolAlpha.Objects.Order;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    /// <summary>
    /// Needs no constructor arguments and builds its own database access and API handlers, so each
    /// instance opens its own DBManager.
    /// </summary>
    public class OrderSynchronizationJob
    {
        private readonly OrderService _orderService;
        private readonly OrderlineService _orderlineService;
        private readonly CustomerService _customerService;
        private readonly AddressService _addressService;
        private readonly BackMarketAPIHandler _backMarketAPIHandler;
        private readonly EbayApiHandler _ebayApiHandler;
        private readonly KauflandAPIHandler _kauflandAPIHandler;

        public OrderSynchronizationJob()
        {
            // The services share this single DBManager, so every insert and the GetLast...Id
            // lookup that follows it go through the same instance.
            DBManager dbManager = new DBManager();
            _orderService = new OrderService(dbManager);
            _orderlineService = new OrderlineService(dbManager);
            _customerService = new CustomerService(dbManager);
            _addressService = new AddressService(dbManager);
            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _ebayApiHandler = new EbayApiHandler();
            _kauflandAPIHandler = new KauflandAPIHandler();
        }

        /// <summary>
        /// Executes the synchronization process by confirming new Back Market orders and importing orders from Back Market, eBay and Kaufland.
        /// </summary>
        public void ExecuteSync()
        {
            // No exception handling is shown, so an exception thrown by any step here leaves
            // ExecuteSync and skips all later channels.
            SetAllOrdersToConfirmedState();
            // The 60-second blocking sleep means each ExecuteSync call holds its thread for at
            // least a minute.
            System.Threading.Thread.Sleep(60000);
            // Only Back Market orders in state 3 are passed on for import.
            SyncBackMarketOrders(_backMarketAPIHandler.GetAllOrdersByState(3));
            SyncEbayOrders(_ebayApiHandler.GetEbayOrders(false, true));
            // Only Kaufland orders waiting to be sent are fetched, from the German storefront, 30
            // per page.
            SyncKauflandOrders(_kauflandAPIHandler.GetFilteredKauflandOrders("need_to_be_sent", "de", 30));
        }

        /// <summary>
        /// Sets all backmarket orders with status 1 to status 2
        /// </summary>
        public void SetAllOrdersToConfirmedState()
        {
            // A null result returns with no API calls, and an empty list loops zero times.
            List<BackMarketOrder> newOrders = _backMarketAPIHandler.GetAllOrdersByState(1);
            if (newOrders == null)
            {
                return; // Guard clause
            }

            int orderState = 2;
            foreach (BackMarketOrder order in newOrders)
            {
                // Each order is moved to state 2 by its own API call, with its numeric id passed
                // as a string.
                _backMarketAPIHandler.SetOrderToState(orderState, order.OrderId.ToString());
            }
        }

        /// <summary>
        /// Synchronizes the provided backmarket orders with the system.
        /// </summary>
        /// <param name="orders">List of backmarket orders to be synchronized.</param>
        private void SyncBackMarketOrders(List<BackMarketOrder> orders)
        {
            if (orders == null)
            {
                return; // Guard clause
            }

            foreach (BackMarketOrder order in orders)
            {
                // Duplicates are found by the marketplace order id stored in the order's OrderId
                // field, so running the sync again over the same list adds no second copy of an
                // order that was already saved.
                Order orderExist = _orderService.GetOrderByOrderId(order.OrderId.ToString());
                if (orderExist != null) { // Order has already been imported, skipping
                    continue;
                }

                // HouseNumber is fixed at 0, and the API's street is copied whole into Street.
                Address shippingAddress = new Address
                {
                    FirstName = order.ShippingAddress.FirstName,
                    LastName = order.ShippingAddress.LastName,
                    CompanyName = order.ShippingAddress.Company,
                    Street = order.ShippingAddress.Street,
                    AdditionalInfo = order.ShippingAddress.Street2,
                    HouseNumber = 0,
                    ZipCode = order.ShippingAddress.PostalCode,
                    City = order.ShippingAddress.City,
                    Country = order.ShippingAddress.Country
                };
                _addressService.CreateAddress(shippingAddress);
                // The id is read straight after CreateAddress so it belongs to the row just
                // written. Putting another insert between the two calls would give the wrong id.
                int shipAddressID = _addressService.GetLastAddressId();

                Address billingAddress = new Address
                {
                    FirstName = order.BillingAddress.FirstName,
                    LastName = order.BillingAddress.LastName,
                    CompanyName = order.BillingAddress.Company,
                    Street = order.BillingAddress.Street,
                    AdditionalInfo = order.BillingAddress.Street2,
                    HouseNumber = 0,
                    ZipCode = order.BillingAddress.PostalCode,
                    City = order.BillingAddress.City,
                    Country = order.BillingAddress.Country
                };
                _addressService.CreateAddress(billingAddress);
                int billingAddressID = _addressService.GetLastAddressId();

                // The name joins the billing first and last name with a space. The shipping
                // address id goes into AddressId and the billing address id into InvoiceAddressId.
                Customer customer = new Customer
                {
                    Name = order.BillingAddress.FirstName + " " + order.BillingAddress.LastName,
                    Email = order.BillingAddress.Email,
                    Phone = order.BillingAddress.Phone,
                    AddressId = shipAddressID,
                    InvoiceAddressId = billingAddressID
                };
                _customerService.AddCustomer(customer);
                customer.Id = _customerService.GetLastCustomerId();

                // The stored total adds shipping to the order price. For example, 199.00 + 4.99
                // stores 203.99. DateShipped starts at DateTime.MinValue.
                Order newOrder = new Order
                {
                    Price = order.Price + order.ShippingPrice,
                    DateShipped = DateTime.MinValue,
                    SalesChannel = SalesChannel.backMarket,
                    OrderId = order.OrderId.ToString(),
                    TrackingNumber = order.TrackingNumber,
                    CustomerId = customer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };
                _orderService.AddOrder(newOrder);
                // Order lines store this database id, not the marketplace order id.
                newOrder.Id = _orderService.GetLastOrderId();

                // Price and quantity are copied from the API unchanged, and DeviceId 0 leaves each
                // line without a device.
                foreach (OrderLine orderLine in order.Orderlines)
                {
                    Orderline newOrderline = new Orderline
                    {
                        Price = orderLine.Price,
                        Quantity = orderLine.Quantity,
                        ProductName = orderLine.Product,
                        SKU = orderLine.SKU,
                        DeviceId = 0,
                        OrderId = newOrder.Id,
                    };
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }

        private void SyncEbayOrders(List<EbayOrder> orders)
        {
            if (orders == null)
            {
                return; // Guard clause
            }

            foreach (EbayOrder order in orders)
            {
                Order orderExist = _orderService.GetOrderByOrderId(order.OrderId);
                if (orderExist != null)
                {  // Order has already been imported, skipping
                    continue;
                }

                // Only the first fulfillment instruction is read. Indexing an empty collection
                // throws.
                var shipTo = order.FulfillmentStartInstructions[0].ShippingStep.ShipTo;
                var shippingContactAddress = shipTo.ContactAddress;
                string fullName = shipTo.FullName;

                // Splits at the first space into at most two parts. "Anna Maria Schmidt" gives
                // "Anna" and "Maria Schmidt". "Anna" alone gives last name "-". An empty name
                // gives an empty first name, because Split still returns one element.
                string[] splitName = fullName.Split(new[] { ' ' }, 2);
                string firstName = splitName.Length > 0 ? splitName[0] : "-";
                string lastName = splitName.Length > 1 ? splitName[1] : "-";

                // Street, zip code and city come from the buyer's registration address here, while
                // the next address uses the ship-to contact address. Both get the split name and
                // the country "DE".
                Address shippingAddress = new Address
                {
                    FirstName = firstName,
                    LastName = lastName,
                    Street = order.Buyer.BuyerRegistrationAddress.ContactAddress.AddressLine1,
                    HouseNumber = 0,
                    ZipCode = order.Buyer.BuyerRegistrationAddress.ContactAddress.PostalCode,
                    City = order.Buyer.BuyerRegistrationAddress.ContactAddress.City,
                    Country = "DE"
                };
                _addressService.CreateAddress(shippingAddress);
                int shipAddressID = _addressService.GetLastAddressId();

                Address billingAddress = new Address
                {
                    FirstName = firstName,
                    LastName = lastName,
                    Street = shippingContactAddress.AddressLine1,
                    HouseNumber = 0,
                    ZipCode = shippingContactAddress.PostalCode,
                    City = shippingContactAddress.City,
                    Country = "DE"
                };
                _addressService.CreateAddress(billingAddress);
                int billingAddressID = _addressService.GetLastAddressId();

                // AddressId points to the row built from the ship-to contact address and
                // InvoiceAddressId to the row built from the registration address. The
                // null-conditional gives a null phone when PrimaryPhone is missing.
                Customer customer = new Customer
                {
                    Name = fullName,
                    Email = order.Buyer.BuyerRegistrationAddress.Email,
                    Phone = order.Buyer.BuyerRegistrationAddress.PrimaryPhone?.PhoneNumber,
                    AddressId = billingAddressID,
                    InvoiceAddressId = shipAddressID
                };
                _customerService.AddCustomer(customer);
                customer.Id = _customerService.GetLastCustomerId();

                // The total is parsed with the invariant culture, so "203.99" reads as 203.99
                // whatever the machine's locale is. A value that cannot be parsed throws and ends
                // the whole sync.
                Order newOrder = new Order
                {
                    Price =
                        double.Parse(order.PricingSummary.Total.Value, System.Globalization.CultureInfo.InvariantCulture),
                    DateShipped = DateTime.MinValue,
                    SalesChannel = SalesChannel.ebay,
                    OrderId = order.OrderId,
                    TrackingNumber = "",
                    CustomerId = customer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };
                _orderService.AddOrder(newOrder);
                newOrder.Id = _orderService.GetLastOrderId();

                foreach (LineItem orderLine in order.LineItems)
                {
                    // The discounted line cost is used when present, otherwise the plain line
                    // cost, both parsed with the invariant culture.
                    double singlePrice =
                        (orderLine.DiscountedLineItemCost != null) ?
                            double.Parse(orderLine.DiscountedLineItemCost.Value, System.Globalization.CultureInfo.InvariantCulture) :
                                double.Parse(orderLine.LineItemCost.Value, System.Globalization.CultureInfo.InvariantCulture);

                    // The line cost is split per unit. For example, 300.00 for quantity 2 stores
                    // 150.00. A quantity of 0 divides by 1, so the stored price equals the line
                    // cost.
                    Orderline newOrderline = new Orderline
                    {
                        Price = singlePrice / (orderLine.Quantity == 0 ? 1 : orderLine.Quantity),
                        Quantity = orderLine.Quantity,
                        ProductName = orderLine.Title,
                        SKU = orderLine.Sku,
                        DeviceId = 0,
                        OrderId = newOrder.Id,
                    };
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }
        private void SyncKauflandOrders(List<KauflandOrder> orders)
        {
            if (orders == null)
            {
                return; // Guard clause
            }

            foreach (KauflandOrder order in orders)
            {
                // Duplicates are detected by Kaufland's IdOrder, the same way as for the other
                // channels.
                Order orderExist = _orderService.GetOrderByOrderId(order.IdOrder);
                if (orderExist != null)
                {  // Order has already been imported, skipping
                    continue;
                }

                // First() throws if OrderUnits is empty. Addresses and buyer email come only from
                // the first unit.
                KauflandBillingAddress billingAddress = order.OrderUnits.First().BillingAddress;
                KauflandShippingAddress shippingAddress = order.OrderUnits.First().ShippingAddress;

                // Filled from the first unit's billing data and stored as shipAddressID. Street
                // and house number are joined with a space, and Trim removes the trailing space
                // when the house number is empty: "Hauptstr" + " " + "" gives "Hauptstr".
                // HouseNumber is left unset.
                Address newShippingAddress = new Address
                {
                    FirstName = billingAddress.FirstName,
                    LastName = billingAddress.LastName,
                    Street = (billingAddress.Street + " " + billingAddress.HouseNumber).Trim(),
                    AdditionalInfo = billingAddress.AdditionalField,
                    ZipCode = billingAddress.Postcode,
                    City = billingAddress.City,
                    Country = billingAddress.Country
                };
                _addressService.CreateAddress(newShippingAddress);
                int shipAddressID = _addressService.GetLastAddressId();

                // Filled from the first unit's shipping data and stored as billingAddressID.
                Address newBillingAddress = new Address
                {
                    FirstName = shippingAddress.FirstName,
                    LastName = shippingAddress.LastName,
                    Street = (shippingAddress.Street + " " + shippingAddress.HouseNumber).Trim(),
                    AdditionalInfo = shippingAddress.AdditionalField,
                    ZipCode = shippingAddress.Postcode,
                    City = shippingAddress.City,
                    Country = shippingAddress.Country
                };
                _addressService.CreateAddress(newBillingAddress);
                int billingAddressID = _addressService.GetLastAddressId();

                // AddressId takes the row built from shipping data and InvoiceAddressId the row
                // built from billing data. No phone is set.
                Customer newCustomer = new Customer
                {
                    Name = billingAddress.FirstName + " " + billingAddress.LastName,
                    Email = order.OrderUnits.First().Buyer.Email,
                    AddressId = billingAddressID,
                    InvoiceAddressId = shipAddressID
                };
                _customerService.AddCustomer(newCustomer);
                newCustomer.Id = _customerService.GetLastCustomerId();

                // The total sums the prices of all units, not just the first, before dividing by
                // 100.
                Order newOrder = new Order
                {
                    Price = (double)(order.OrderUnits.Sum(u => u.Price) / 100), // Assuming Price is in cents
                    DateShipped = DateTime.MinValue,
                    SalesChannel = SalesChannel.kaufland,
                    OrderId = order.IdOrder,
                    TrackingNumber = "",
                    CustomerId = newCustomer.Id,
                    State = ConstsAndEnums.Order.OrderState.NewOrder
                };
                _orderService.AddOrder(newOrder);
                newOrder.Id = _orderService.GetLastOrderId();

                foreach (KauflandOrderUnit orderLine in order.OrderUnits)
                {
                    // Each unit becomes its own line with quantity 1, so two units of one offer
                    // give two lines. SKU holds the offer id as text, and DeviceId keeps its
                    // default.
                    Orderline newOrderline = new Orderline
                    {
                        Price = (double)(orderLine.Price / 100), // Assuming Price is in cents
                        Quantity = 1,
                        ProductName = orderLine.Product.Title,
                        SKU = orderLine.IdOffer.ToString(),
                        OrderId = newOrder.Id,
                    };
                    _orderlineService.AddOrderline(newOrderline);
                }
            }
        }

    }
}
