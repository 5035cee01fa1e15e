using System;
using System.Data;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Price of the preferred spare part of a model (table MaterialPreferredPart: Model, Part,
    /// Price; Part is "Battery", "Display" or "Backcover"). A part without a row costs 0.
    /// </summary>
    public class MaterialPreferredPart
    {
        private readonly DataTable _prices;

        public MaterialPreferredPart(string model)
        {
            _prices = new DBManager().GetDataTableOneFilter("MaterialPreferredPart", "Model", model ?? "");
        }

        public double GetBatteryPrice() => GetPrice("Battery");

        public double GetDisplayPrice() => GetPrice("Display");

        public double GetBackcoverPrice() => GetPrice("Backcover");

        private double GetPrice(string part)
        {
            foreach (DataRow row in _prices.Rows)
            {
                if (row["Part"].ToString() == part && row["Price"] != DBNull.Value)
                    return Convert.ToDouble(row["Price"]);
            }
            return 0;
        }
    }
}
