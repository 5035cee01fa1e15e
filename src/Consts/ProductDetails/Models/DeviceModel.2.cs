using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Consts.ProductDetails.Models
{
    /// <summary>
    /// Non persistent Data Container for Phones
    /// </summary>
    public class DeviceModel
    {
        public string ProductType { get; set; }
        public string Brand { get; set; }
        public string Name { get; set; }
        public string SkuCode { get; set; }
        /// <summary>
        /// Nullable so a device with an unknown screen size can be told apart from a size of zero.
        /// </summary>
        public double? ScreenSizeInInches { get; set; }

        /// <summary>
        /// True Tone is / should be supported by all devices hence this value is initialized with true.
        /// </summary>
        public bool SupportsTrueTone { get; set; } = true;
    }
}
