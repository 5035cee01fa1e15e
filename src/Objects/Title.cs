namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Model, storage and colour split from a BackMarket listing title.
    /// </summary>
    public class Title
    {
        public string Model { get; set; }
        public int Storage { get; set; }
        public string Color { get; set; }
    }
}
