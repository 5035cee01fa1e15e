/*
 * Plain data holder pairing a named text with case, action and sales channel strings, plus an
 * integer id.
 */
namespace EigenbelegToolAlpha.Models
{
    public class CustomerSupportTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string Case { get; set; }
        public string Action { get; set; }
        public string SalesChannel { get; set; }
    }
}
