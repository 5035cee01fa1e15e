using System;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    /// <summary>
    /// Represents a single row from your daily Excel that has:
    ///   Region | Category | Brand | Model | Storage | Grade | Currency
    ///   Product ID | Grade ID | Minimum price | Medium price | Maximum price
    /// We'll ignore the 3 "price" columns for trade-in.
    /// </summary>
    public class TradeInCatalog
    {
        public string Region { get; set; }
        public string Category { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Storage and Grade take whole numbers only.
        /// </summary>
        public int Storage { get; set; }
        public int Grade { get; set; }

        /// <summary>
        /// GradeCode below keeps the grade ID as text, apart from the numeric Grade.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Unique product ID from BackMarket for this model.
        /// </summary>
        public Guid ProductId { get; set; }

        /// <summary>
        /// Unique grade ID
        /// </summary>
        public string GradeCode { get; set; }
    }
}
