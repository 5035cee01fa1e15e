namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Customer or seller; AddressId is the shipping address, InvoiceAddressId the billing address.
    /// </summary>
    public class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public int AddressId { get; set; }
        public int InvoiceAddressId { get; set; }
    }
}
