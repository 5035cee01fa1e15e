namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Spare part built into a device (values from SparePartConsts).
    /// </summary>
    public class SparePart
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Brand { get; set; }
        public string Quality { get; set; }
    }
}
