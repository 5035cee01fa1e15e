namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// File belonging to a return, stored as Base64 text.
    /// </summary>
    public class ReturnDocument
    {
        public int Id { get; set; }
        public int ReturnId { get; set; }
        public string FileName { get; set; }
        public string Base64EncodedString { get; set; }
    }
}
