/*
 * Holds one purchase price observation (model, storage size, grade, market and date), with the
 * price as a decimal so amounts in cents stay exact.
 */
using System;

using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Objects.Analytics
{
    public class BackMarketPurchasePriceFetching
    {
        public string Model { get; set; }
        public int Storage { get; set; }
        public Grade Grade { get; set; }
        public decimal Price { get; set; }
        public string Market { get; set; }
        public DateTime Date { get; set; }
    }
}
