using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Works out material costs for a device from the part prices for its model.
    /// </summary>
    public class MaterialCostsCalculation
    {
        public BuyBackGradeDefinition.Grade gradeLevel { get; set; }
        public string model { get; set; }

        public MaterialCostsCalculation(BuyBackGradeDefinition.Grade _gradeLevel, string _model)
        {
            this.gradeLevel = _gradeLevel;
            this.model = _model;
        }


        public double GetMaterialCosts()
        {
            // Grades A, B and C count only the battery. Every other grade value, D included, also
            // adds display and backcover.
            if (gradeLevel == BuyBackGradeDefinition.Grade.A || gradeLevel == BuyBackGradeDefinition.Grade.B || gradeLevel == BuyBackGradeDefinition.Grade.C)
            {

                return GetMaterialCostsGradeABC();
            }
            return GetMaterialCostsGradeD();
        }

        /// <summary>
        /// Gets the material costs of the iPhone by calculating pricing of display, battery and backcover
        /// </summary>
        private double GetMaterialCostsGradeD()
        {
            // Each call creates a new MaterialPreferredPart and asks it for three prices for the
            // model.
            MaterialPreferredPart part = new MaterialPreferredPart(model);

            double batteryCosts = part.GetBatteryPrice();
            double displayCosts = part.GetDisplayPrice();
            double backcoverCosts = part.GetBackcoverPrice();

            return batteryCosts + displayCosts + backcoverCosts;
        }
        /// <summary>
        /// gets the material costs for grade A, B and C devices by calculating just the price for battery 
        /// </summary>

        private double GetMaterialCostsGradeABC()
        {
            MaterialPreferredPart part = new MaterialPreferredPart(model);

            double batteryCosts = part.GetBatteryPrice();
            return batteryCosts;
        }
    }
}
