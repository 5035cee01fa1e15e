namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Price list entry of a repair service for one model and quality.
    /// </summary>
    public class RepairServiceDetails
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string Quality { get; set; }
        public string Details { get; set; }
        public decimal Price { get; set; }
        public string SpecialInformation { get; set; }
    }
}
