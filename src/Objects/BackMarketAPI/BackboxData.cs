/*
 * Buybox status of one listing, with one MarketData entry for each market and any product
 * suspensions as untyped objects.
 */
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class BackboxData
    {
        public List<MarketData> Markets { get; set; }
        public int ListingId { get; set; }
        public int BuyboxState { get; set; }
        public List<object> ProductSuspensions { get; set; }
    }
}
