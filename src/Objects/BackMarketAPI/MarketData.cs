/*
 * Buybox state of a listing in one country or locale. BuyboxPrice and WinnerPrice are strings.
 * Buybox shows whether this merchant holds the buybox there, and MarketSuspensions are kept as
 * untyped objects.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.BackMarketAPI
{
    public class MarketData
    {
        public string BuyboxPrice { get; set; }
        public string Country { get; set; }
        public string Locale { get; set; }
        public bool Buybox { get; set; }
        public int BuyboxState { get; set; }
        public string WinnerPrice { get; set; }
        public BackboxGrade BackboxGrade { get; set; }
        public bool SameMerchantWinner { get; set; }
        public bool BackpricerActivated { get; set; }
        public List<object> MarketSuspensions { get; set; }
    }
}
