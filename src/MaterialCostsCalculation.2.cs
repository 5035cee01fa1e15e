using static EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Holds a grade and model and prices the parts that grade needs from the preferred-part list
    /// for that model.
    /// </summary>
    public class MaterialCostsCalculation
    {
        public BuyBackGradeDefinition.Grade gradeLevel { get; set; } // Use the Grade enum
        public string model { get; set; }
        public MaterialCostsCalculation(BuyBackGradeDefinition.Grade _gradeLevel, string _model)
        {
            gradeLevel = _gradeLevel;
            model = _model;
        }

        public double GetMaterialCosts()
        {
            // Only A, B and C take the battery-only path; every other Grade value, including any
            // grade added later, falls to the full battery, display and back cover cost.
            if (gradeLevel == BuyBackGradeDefinition.Grade.A
                || gradeLevel == BuyBackGradeDefinition.Grade.B
                || gradeLevel == BuyBackGradeDefinition.Grade.C)
            {
                return GetMaterialCostsGradeABC();
            }
            else
            {
                return GetMaterialCostsGradeD();
            }
        }

        private double GetMaterialCostsGradeD()
        {
            // Grade D: Add prices for battery, display, and backcover
            MaterialPreferredPart materialPreferredPart = new MaterialPreferredPart(model);

            double batteryPrice = materialPreferredPart.GetBatteryPrice();
            double displayPrice = materialPreferredPart.GetDisplayPrice();
            double backcoverPrice = materialPreferredPart.GetBackcoverPrice();
            // For example, battery 30.00, display 80.00 and back cover 20.00 give 130.00.
            double costOfMaterial = batteryPrice + displayPrice + backcoverPrice;

            // Calculate and return the material costs for Grade D.
            return costOfMaterial;
        }

        /// <summary>
        /// Lightly worn devices need only a new battery, so its price is the whole material cost.
        /// </summary>
        private double GetMaterialCostsGradeABC()
        {
            // Grade A, B, C: Add price for battery only
            MaterialPreferredPart materialPreferredPart = new MaterialPreferredPart(model);

            double batteryPrice = materialPreferredPart.GetBatteryPrice();

            // Calculate and return the material costs for Grades A, B, and C.
            return batteryPrice;
        }
    }
}
