/*
 * Wraps a BuyBackOrderCashflowDataService built from the given DBManager, and passes each read,
 * create, update and delete of BuyBackOrderCashflow records to it unchanged.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class BuyBackOrderCashflowService
    {

		private readonly BuyBackOrderCashflowDataService _buyBackOrderCashflowDataService;

		private DBManager _dBManager;


		public BuyBackOrderCashflowService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_buyBackOrderCashflowDataService = new BuyBackOrderCashflowDataService(dbManager);
		}

		/// <summary>
		/// The method name says Id, but the string goes to the data service's lookup by order id,
		/// so pass the order id here.
		/// </summary>
		public BuyBackOrderCashflow GetBuyBackOrderCashflowById(string orderId)
		{
			return _buyBackOrderCashflowDataService.GetBuyBackOrderCashflowByOrderId(orderId);
		}

		public List<BuyBackOrderCashflow> GetAllBuyBackOrderCashflows()
		{
			return _buyBackOrderCashflowDataService.GetAllBuyBackOrderCashflows();
		}

		public void AddBuyBackOrderCashflow(BuyBackOrderCashflow buyBackOrderCashflow)
		{
			_buyBackOrderCashflowDataService.CreateBuyBackOrderCashflow(buyBackOrderCashflow);
		}

		public void UpdateBuyBackOrderCashflow(BuyBackOrderCashflow buyBackOrderCashflow)
		{
			_buyBackOrderCashflowDataService.UpdateBuyBackOrderCashflow(buyBackOrderCashflow);
		}

		/// <summary>
		/// Deletion takes an int id, which is a different key from the string order id used for
		/// lookup.
		/// </summary>
		public void DeleteBuyBackOrderCashflow(int id)
		{
			_buyBackOrderCashflowDataService.DeleteBuyBackOrderCashflow(id);
		}

		
	}
}
