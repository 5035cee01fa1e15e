/*
 * Holds one sale price observation per model, storage size and optical condition, with its SKU,
 * date and a decimal price.
 */
using System;

namespace EigenbelegToolAlpha.Objects.Analytics
{
    public class BackMarketSalesPricesFetching
    {
        public string Model { get; set; }
        public int Storage { get; set; }
        public string OpticalCondition { get; set; }
        public decimal Price { get; set; }
        public string Sku { get; set; }
        public DateTime Date { get; set; }
    }
}
