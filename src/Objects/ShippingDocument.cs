using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Stored shipping paper (delivery note or label), the PDF kept as Base64.
    /// </summary>
    public class ShippingDocument
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string Base64EncodedString { get; set; }
        public DateTime DateUploaded { get; set; }
        public string UploadedBy { get; set; }
        public string Category { get; set; }
        public string DocumentType { get; set; }
        public bool AlreadyHandledShippingCreation { get; set; }
    }
}
