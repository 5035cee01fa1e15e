/*
 * Model variant enum plus a DeviceModel subclass whose constructor sets all fields in one call.
 * Optional arguments default to TrueTone support, no screen size, the Regular variant and an empty
 * colour list.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Consts.ProductDetails.Models
{
    public enum ModelType { Regular, Plus, Pro }

    /// <summary>
    /// DeviceModel in constructor form, as the ModelCatalog.Models initializer writes it.
    /// </summary>
    public class GenericDeviceModel : DeviceModel
    {
        public ModelType Type { get; set; }

        public GenericDeviceModel(string name, string skuCode, bool supportsTrueTone = true, double? screenSize = null, ModelType type = ModelType.Regular, List<string> availableColors = null)
        {
            Name = name;
            SkuCode = skuCode;
            SupportsTrueTone = supportsTrueTone;
            ScreenSizeInInches = screenSize;
            Type = type;
            // A null colour list is replaced by an empty one, so AvailableColors is never null
            // after construction.
            AvailableColors = availableColors ?? new List<string>();
        }
    }
}
