/*
 * Checks that an order moved to another state through BackMarketAPIHandler is read back in that
 * state, on the order and on its first order line, and drops out of the list of its old state.
 */
using System.Linq;
using EigenbelegToolAlpha.APIHandler;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class BackMarketApiTests
    {
        [Fact]
        public void OrderSetToStateIsReadBackInThatState()
        {
            var handler = new BackMarketAPIHandler(false);
            // Both orders start in state 1. The ids are sorted so that the order in which the
            // handler returns them does not matter.
            Assert.Equal(new[] { 2001, 2002 }, handler.GetAllOrdersByState(1).Select(o => o.OrderId).OrderBy(id => id));

            handler.SetOrderToState(2, "2001");

            var order = handler.GetOrderByOrderId("2001");
            Assert.Equal(2, order.State);
            Assert.Equal(2, order.Orderlines[0].State);
            Assert.DoesNotContain(handler.GetAllOrdersByState(1), o => o.OrderId == 2001);
        }
    }
}
