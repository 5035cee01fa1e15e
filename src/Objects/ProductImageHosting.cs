namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Hosted image link for one model and colour.
    /// </summary>
    public class ProductImageHosting
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public string Color { get; set; }
        public string Link { get; set; }
    }
}
