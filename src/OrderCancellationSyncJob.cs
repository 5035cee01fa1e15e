/*
 * Marks local orders as canceled when the BackMarket API lists them in its canceled state. The
 * constructor builds its own DBManager-backed OrderService and API handlers. Execute fetches the
 * canceled orders, looks each one up locally by its order id and writes back only those whose
 * state still differs. Orders that are missing locally are skipped, so running it repeatedly is
 * harmless.
 */
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using OrderState = EigenbelegToolAlpha.ConstsAndEnums.Order.OrderState;

public class OrderCancellationSyncJob
{
    private readonly OrderService _orderService;
    private readonly BackMarketAPIHandler _backMarketAPIHandler;
    private readonly EbayApiHandler _ebayApiHandler;
    private readonly KauflandAPIHandler _kauflandAPIHandler;

    public OrderCancellationSyncJob()
    {
        var dbManager = new DBManager();
        _orderService = new OrderService(dbManager);
        _backMarketAPIHandler = new BackMarketAPIHandler();
        _ebayApiHandler = new EbayApiHandler();
        _kauflandAPIHandler = new KauflandAPIHandler();
    }

    public void Execute()
    {
        SyncCanceledBackMarketOrders();
    }

    private void SyncCanceledBackMarketOrders()
    {
        //orders with state 5 are canceled orders
        var canceledOrders = _backMarketAPIHandler.GetAllOrdersByState(5);

        foreach (var backMarketOrder in canceledOrders)
        {
            // 1. Alten internen Order holen
            var existingOrder = _orderService.GetOrderByOrderId(backMarketOrder.OrderId.ToString());

            if (existingOrder != null)
            {
                // Skipping orders that are already canceled avoids needless database writes on
                // repeated runs.
                if (existingOrder.State != OrderState.Canceled)
                {
                    // 2. Alten internen Order updaten
                    existingOrder.State = OrderState.Canceled;
                    _orderService.UpdateOrder(existingOrder);

                }
            }
        }
    }
}
