/*
 * Contact reply fields: id, resource URI and version, with created and updated dates parsed into
 * DateTime, unlike in InvoiceResponse.
 */
using System;

namespace EigenbelegToolAlpha.Objects.LexOffice.Responses
{
    public class ContactResponse
    {
        public string Id { get; set; }
        public string ResourceUri { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public int Version { get; set; }
    }
}
