using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Objects.Calculation
{
    /// <summary>
    /// One sales price per model, storage and condition.
    /// </summary>
    public class Verkaufspreis
    {
        public string Model { get; set; }
        public int Storage { get; set; }
        public BuyBackGradeDefinition.Grade Zustand { get; set; }
        public double Preis { get; set; }
        public string SKU { get; set; }
    }
}
