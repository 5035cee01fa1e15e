/*
 * Invoice reply fields: id, resource URI, version, and created and updated dates kept as unparsed
 * strings.
 */
namespace EigenbelegToolAlpha.Objects.LexOffice
{
    public class InvoiceResponse
    {
        public string Id { get; set; }
        public string ResourceUri { get; set; }
        public string CreatedDate { get; set; }
        public string UpdatedDate { get; set; }
        public int Version { get; set; }
    }
}
