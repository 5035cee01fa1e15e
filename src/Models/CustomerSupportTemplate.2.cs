/*
 * A named customer support message template whose text is tagged with case, action and sales
 * channel strings.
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
