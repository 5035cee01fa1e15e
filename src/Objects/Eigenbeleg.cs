namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Self-issued receipt of a purchase transaction, the PDF kept as Base64.
    /// </summary>
    public class Eigenbeleg
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public int TransactionId { get; set; }
        public string Base64EncodedString { get; set; }
    }
}
