/*
 * Gives create, read, update and delete access to buy-back order cashflow records by forwarding
 * every call to BuyBackOrderCashflowDataService. That data service is created in the constructor
 * from the supplied DBManager, and this class returns its results unchanged.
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
        /// The argument is treated as the order id and passed to GetBuyBackOrderCashflowByOrderId,
        /// so the lookup uses the string order id and not the integer id that
        /// DeleteBuyBackOrderCashflow takes.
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
        /// Deletion goes by the integer record id, while the single-record read goes by the string
        /// order id, so a caller that holds only the order id has to load the record first to find
        /// its id.
        /// </summary>
        public void DeleteBuyBackOrderCashflow(int id)
        {
            _buyBackOrderCashflowDataService.DeleteBuyBackOrderCashflow(id);
        }
    }
}
