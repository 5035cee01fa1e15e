namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// EAN and MPN of one model in one colour and storage size.
    /// </summary>
    public class Product_EAN_MPN
    {
        public int Id { get; set; }
        public string Modell { get; set; }
        public string Farbe { get; set; }
        public int Speicher { get; set; }
        public string MPN { get; set; }
        public string EAN { get; set; }
        public string Region { get; set; }
    }
}
