/*
 * Plain data holder for one purchase rating, with no logic of its own. It holds model, storage and
 * grade, the prices and costs, profit and margin, and the buy decision in IsPurchase.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects.Calculation
{
    /// <summary>
    /// The profit rating of one purchase offer against one sales price: buy it or not.
    /// </summary>
    public class Ankaufbewertung
    {
        public DateTime DateCreated { get; set; }
        public string Model { get; set; }
        public int Storage { get; set; }
        /// <summary>
        /// Uses the same enum type as Einkaufspreis.GradeCode.
        /// </summary>
        public BuyBackGradeDefinition.Grade GradeLevel { get; set; }
        public double EinkaufspreisRoh { get; set; }
        public double Einkaufspreis { get; set; }
        public double Verkaufspreis { get; set; }
        public double Costs { get; set; }
        public double Profit { get; set; }
        public double Marge { get; set; }
        public double MinimumSalesVolume { get; set; }
        public bool IsPurchase { get; set; }
        /// <summary>
        /// Null until set, because the property has no initializer.
        /// </summary>
        public List<AnkaufbewertungActionItem> Actions { get; set; }
        public string ListingId { get; set; }
    }
}
