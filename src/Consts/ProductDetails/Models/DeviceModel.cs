using System.Collections.Generic;

namespace EigenbelegToolAlpha.Consts.ProductDetails.Models
{
    /// <summary>
    /// SupportsTrueTone starts as true, so a model that never sets it counts as supporting True
    /// Tone. AvailableColors starts as an empty list, but RefurbishmentInfo starts as null and must
    /// be null-checked before use.
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// Der Produkttyp, z.B. "smartphone", "tablet", "laptop".
        /// </summary>
        public string ProductType { get; set; }

        /// <summary>
        /// Die Marke des Geräts, z.B. "Apple", "Samsung".
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// Der Name des Modells, z.B. "iPad Pro 12.9-inch (4th generation)".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Der vorgeschlagene Artikelcode basierend auf dem Modellnamen, z.B. "IPAD_PRO_129-4".
        /// </summary>
        public string SkuCode { get; set; }

        /// <summary>
        /// Die Bildschirmgröße in Zoll.
        /// </summary>
        public double? ScreenSizeInInches { get; set; }

        /// <summary>
        /// Gibt an, ob das Gerät True Tone unterstützt.
        /// </summary>
        public bool SupportsTrueTone { get; set; } = true;

        /// <summary>
        /// Refurbishment (Aufarbeitung) Informationen, z.B. Öffnungstemperatur.
        /// </summary>
        public Dictionary<string, DeviceRefurbishmentInfo> RefurbishmentInfo { get; set; }

        /// <summary>
        /// Farboptionen, die vom Gerät unterstützt werden, z.B. "Silver", "Gold", "Green".
        /// </summary>
        public List<string> AvailableColors { get; set; } = new List<string>();
    }

    /// <summary>
    /// An unset temperature or time stays 0, which cannot be told apart from an explicit 0.
    /// </summary>
    public class DeviceRefurbishmentInfo
    {
        /// <summary>
        /// Die empfohlene Öffnungstemperatur in Grad Celsius.
        /// </summary>
        public int OpeningTemperatureCelsius { get; set; }

        /// <summary>
        /// Die empfohlene Öffnungsdauer in Sekunden.
        /// </summary>
        public int OpeningTimeSeconds { get; set; }

        /// <summary>
        /// Zusätzliche optionale Anmerkungen, z.B. "Vorsichtig mit dem Rahmen umgehen"
        /// </summary>
        public string OpeningNotes { get; set; }
    }
}
