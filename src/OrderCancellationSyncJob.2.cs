/*
 * Marks local orders as canceled when BackMarketAPIHandler returns them for order state 5. Execute
 * runs only the BackMarket sync.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.Services;
using static EigenbelegToolAlpha.ConstsAndEnums.Order;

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
        _backMarketAPIHandler = new BackMarketAPIHandler(false);
        _ebayApiHandler = new EbayApiHandler();
        _kauflandAPIHandler = new KauflandAPIHandler();
    }

    public void Execute()
    {
        // BackMarket
        SyncCanceledBackMarketOrders();
    }

    private void SyncCanceledBackMarketOrders()
    {
        // Each returned order is looked up locally by its OrderId converted to a string.
        var canceledOrders = _backMarketAPIHandler.GetAllOrdersByState(5);

        foreach (var backMarketOrder in canceledOrders)
        {
            var order = _orderService.GetOrderByOrderId(backMarketOrder.OrderId.ToString());
            // Orders that do not exist locally are skipped. Orders already canceled are not
            // written again, so repeated runs cause no extra updates.
            if (order != null && order.State != OrderState.Canceled)
            {
                order.State = OrderState.Canceled;
                _orderService.UpdateOrder(order);
            }
        }
    }
}
