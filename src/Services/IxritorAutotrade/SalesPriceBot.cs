/*
 * Declares a data holder for one trade listing whose fields, prices included, are all strings, and
 * a SalesPriceBot class whose only shown member is a BackMarket handler created per instance.
 */
using EigenbelegToolAlpha.APIHandler;

namespace EigenbelegToolAlpha.Services.IxritorAutotrade
{
    public class AutoTradeListing
    {
        public string listingId { get; set; }
        public string sku { get; set; }
        public string Model { get; set; }
        public string price { get; set; }
        public string backboxPrice { get; set; }
    }


    public class SalesPriceBot
    {

        private BackMarketAPIHandler _backMarketAPIHandlerNew = new BackMarketAPIHandler();

        public SalesPriceBot() { }


    }
}
