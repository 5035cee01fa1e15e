namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Data of a single eBay listing of one device (defect, photos, battery, price).
    /// </summary>
    public class EbaySingleListing
    {
        public int Id { get; set; }
        public string Defect { get; set; }
        public string ImagesRelevant { get; set; }
        public string BatteryCapacity { get; set; }
        public double Price { get; set; }
    }
}
