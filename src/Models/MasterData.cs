/*
 * Company master data: names, phone, email, VAT id, and the Id of an address row.
 */
namespace EigenbelegToolAlpha.Models
{
    public class MasterData
    {
        public int Id { get; set; }
        public string CompanyName {  get; set; }
        public string CompanyNameOfficial { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string VatId { get; set; }
        public int AddressId { get; set; }
    }
}
