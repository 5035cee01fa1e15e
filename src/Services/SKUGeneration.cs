using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// The stock keeping unit of a sellable device: "dev/Model/Storage/Color/Condition/Taxation" without spaces,
    /// e.g. "dev/iPhone12/128/Schwarz/SehrGut/D" (D = Differenzbesteuerung, R = Regelbesteuerung). The
    /// marketplaces get it with "-" in place of "/". Null when model, storage or condition are missing.
    /// </summary>
    public class SKUGeneration
    {
        public string GenerateSKU(Device device)
        {
            if (device == null || string.IsNullOrWhiteSpace(device.Model) || device.Storage <= 0 || string.IsNullOrWhiteSpace(device.Condition))
            {
                return null;
            }

            string taxation = device.Taxation == "Differenzbesteuerung" ? "D" : "R";
            return $"dev/{device.Model}/{device.Storage}/{device.Color}/{device.Condition}/{taxation}".Replace(" ", "");
        }
    }
}
