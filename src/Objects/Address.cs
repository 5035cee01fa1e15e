namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Postal address of a customer or of the company; Country is the ISO-2 code.
    /// </summary>
    public class Address
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Street { get; set; }
        public int HouseNumber { get; set; }
        public string AdditionalInfo { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
