using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    /// <summary>
    /// Body of PUT /buyback/v1/listings/{id}: {"prices":{"DE":{"amount":"1.00","currency":"EUR"}}}.
    /// </summary>
    public class UpdateBuyBackRequest
    {
        public Dictionary<string, MonetaryAmount> Prices { get; set; }
    }
}
