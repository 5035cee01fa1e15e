/*
 * Runs the order synchronisation job and the Back Market cancellation job against the shared
 * database and checks what they store. Both import tests first note which Back Market orders are
 * in state 1, run the job, then set those orders back to state 1. The idempotence test runs the
 * job twice and compares row counts across four tables.
 */
using System;
using System.Linq;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.bg_workers;
using MySql.Data.MySqlClient;
using Xunit;
using OrderState = EigenbelegToolAlpha.ConstsAndEnums.Order.OrderState;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class OrderJobTests
    {
        /// <summary>
        /// This query returns one row with four counts (orders, lines, customers, addresses).
        /// Comparing its ItemArray after each run shows whether any of those tables grew.
        /// </summary>
        private const string Rows = "SELECT (SELECT COUNT(*) FROM `Order`), (SELECT COUNT(*) FROM `Orderline`), (SELECT COUNT(*) FROM `Customer`), (SELECT COUNT(*) FROM `Address`)";

        [Fact]
        public void ImportStoresEachMarketplaceOrderOnceWithLinesCustomerAndAddresses()
        {
            var backMarket = new BackMarketAPIHandler();
            var waiting = backMarket.GetAllOrdersByState(1).Select(o => o.OrderId.ToString()).ToList();
            var db = new DBManager();

            new OrderSynchronizationJob().ExecuteSync();
            object[] afterFirstRun = db.GetDataTable(Rows).Rows[0].ItemArray;
            // On this second run every order is already stored, so nothing may be added.
            new OrderSynchronizationJob().ExecuteSync();
            // The job confirmed the Back Market orders in state 1; other tests read them as new.
            waiting.ForEach(id => backMarket.SetOrderToState(1, id));

            Assert.Equal(afterFirstRun, db.GetDataTable(Rows).Rows[0].ItemArray);
            // One order id from each marketplace. Each must join to exactly one line, customer,
            // shipping address and invoice address, with both addresses in DE and the order in
            // state NewOrder.
            foreach (string orderId in new[] { "2003", "12-22222-00001", "KL200001" })
            {
                Assert.Equal(1, db.CountQuery("SELECT COUNT(*) FROM `Order` o JOIN `Orderline` l ON l.OrderId = o.Id JOIN `Customer` c ON c.Id = o.CustomerId "
                    + "JOIN `Address` a ON a.Id = c.AddressId JOIN `Address` i ON i.Id = c.InvoiceAddressId WHERE o.OrderId = @order AND o.State = @state AND a.Country = 'DE' AND i.Country = 'DE'", new MySqlParameter("@order", orderId), new MySqlParameter("@state", OrderState.NewOrder)));
            }
            // The Kaufland order's stored total must be 349.0.
            Assert.Equal(349.0, new OrderService(db).GetOrderByOrderId("KL200001").Price);
        }

        [Fact]
        public void ImportedKauflandOrderHasNoShipDate()
        {
            var backMarket = new BackMarketAPIHandler();
            var waiting = backMarket.GetAllOrdersByState(1).Select(o => o.OrderId.ToString()).ToList();

            new OrderSynchronizationJob().ExecuteSync();
            waiting.ForEach(id => backMarket.SetOrderToState(1, id));

            // DateTime.MinValue is the value an order has when no ship date was given, the same
            // value the cancellation test seeds.
            Assert.Equal(DateTime.MinValue, new OrderService(new DBManager()).GetOrderByOrderId("KL200001").DateShipped);
        }

        [Fact]
        public void OrderCancelledOnBackMarketIsSetToCanceled()
        {
            var orderService = new OrderService(new DBManager());
            // Order 2004 is seeded as a new Back Market order. The job is expected to find it
            // cancelled on the marketplace and switch its state to Canceled.
            orderService.AddOrder(new Order { OrderId = "2004", SalesChannel = SalesChannel.backMarket, State = OrderState.NewOrder, DateShipped = DateTime.MinValue, TrackingNumber = "" });

            new OrderCancellationSyncJob().Execute();

            Assert.Equal(OrderState.Canceled, orderService.GetOrderByOrderId("2004").State);
        }
    }
}
