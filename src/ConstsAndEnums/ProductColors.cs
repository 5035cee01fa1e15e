using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.ConstsAndEnums.ProductDetails.Models;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ProductColors
    {
        public static string Schwarz = "Schwarz";
        public static string Blau = "Blau";
        public static string Weiß = "Weiß";
        public static string Gold = "Gold";
        public static string Grün = "Grün";
        public static string Rosa = "Rosa";
        public static string Violett = "Violett";
        public static string Silber = "Silber";
        public static string Rot = "Rot";
        public static string Gelb = "Gelb";
        public static string Grau = "Grau";
        public static string Orange = "Orange";
        public static string Jetblack = "Diamantschwarz";

        /// <summary>
        /// Colours of the ModelCatalog entry with this name (case-insensitive). An unknown model gives
        /// an empty list, so no listing combinations are built for it.
        /// </summary>
        public static List<string> GetColorsForModel(string model)
        {
            return ModelCatalog.Models.FirstOrDefault(m => m.Name.Equals(model, StringComparison.OrdinalIgnoreCase))?.AvailableColors
                ?? new List<string>();
        }
    }
}
