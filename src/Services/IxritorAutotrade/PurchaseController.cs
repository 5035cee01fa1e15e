/*
 * Switches off buy-back listings: it fetches every buy-back listing from the BackMarket handler
 * and updates each one with the value "0", printing each product id to the console.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket.Responses;
using System;

namespace EigenbelegToolAlpha.Services.IxritorAutotrade
{
    public class PurchaseController
    {
        private BackMarketAPIHandler _backMarketAPIHandlerNew = new BackMarketAPIHandler();
        public PurchaseController() { }

        public void TurnOffAllListings()
        {
            foreach (BuyBackListing listing in _backMarketAPIHandlerNew.GetAllBuyBackListings())
            {
                // The full list is fetched once, then each listing is updated by its own call.
                _backMarketAPIHandlerNew.UpdateBuyBackListing(listing.ListingId, "0");
                Console.WriteLine(listing.ProductId);
            }
        }




    }
}
