/*
 * Forwards buy-back order reads and writes from the own-system records to BuyBackOrderDataService,
 * which is built from the DBManager passed to the constructor. Single orders come back as
 * BuyBackOrderOwnSystem objects. The full list comes back as a DataTable rather than as a typed
 * list.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Data;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class BuyBackOrderService
    {
        private readonly BuyBackOrderDataService _buyBackOrderDataService;
        private DBManager _dBManager;

        public BuyBackOrderService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _buyBackOrderDataService = new BuyBackOrderDataService(dbManager);
        }

        /// <summary>
        /// Looks up an order by its string order id; GetBuyBackOrderByTransactionId offers a second
        /// way in through an integer transaction id.
        /// </summary>
        public BuyBackOrderOwnSystem GetBuyBackOrderByOrderId(string buyBackOrderId)
        {
            return _buyBackOrderDataService.GetBuyBackOrderByOrderId(buyBackOrderId);
        }
        public BuyBackOrderOwnSystem GetBuyBackOrderByTransactionId(int transactionId)
        {
            return _buyBackOrderDataService.GetBuyBackOrderByTransactionId(transactionId);
        }
        /// <summary>
        /// Returns the data layer's DataTable as is, so callers read the columns by name instead of
        /// using BuyBackOrderOwnSystem properties.
        /// </summary>
        public DataTable GetAllBuyBackOrders()
        {
            return _buyBackOrderDataService.GetAllBuyBackOrders();
        }

        public void AddBuyBackOrder(BuyBackOrderOwnSystem buyBackOrder)
        {
            _buyBackOrderDataService.CreateBuyBackOrder(buyBackOrder);
        }

        public void UpdateBuyBackOrder(BuyBackOrderOwnSystem buyBackOrder)
        {
            _buyBackOrderDataService.UpdateBuyBackOrder(buyBackOrder);
        }

        /// <summary>
        /// The parameter is an int, unlike the string id used by GetBuyBackOrderByOrderId, so it
        /// names a different key from that lookup.
        /// </summary>
        public void DeleteBuyBackOrder(int buyBackOrderId)
        {
            _buyBackOrderDataService.DeleteBuyBackOrder(buyBackOrderId);
        }
    }
}
