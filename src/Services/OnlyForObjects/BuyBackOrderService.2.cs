/*
 * Forwards every BuyBackOrderOwnSystem operation to a BuyBackOrderDataService constructed from the
 * supplied DBManager. Orders can be fetched either by order id or by transaction id.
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

		public BuyBackOrderOwnSystem GetBuyBackOrderByOrderId(int buyBackOrderId)
		{
			return _buyBackOrderDataService.GetBuyBackOrderByOrderId(buyBackOrderId);
		}

		/// <summary>
		/// This is the second lookup path: the int transaction id selects the record instead of the
		/// order id.
		/// </summary>
		public BuyBackOrderOwnSystem GetBuyBackOrderByTransactionId(int transactionId)
		{
			return _buyBackOrderDataService.GetBuyBackOrderByTransactionId(transactionId);
		}

		/// <summary>
		/// Returns a raw DataTable rather than typed BuyBackOrderOwnSystem objects, so callers work
		/// with its rows and columns directly.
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

		public void DeleteBuyBackOrder(int buyBackOrderId)
		{
			_buyBackOrderDataService.DeleteBuyBackOrder(buyBackOrderId);
		}
	}
}
