/*
 * Plain data holder for a named block of HTML content with an integer id.
 */
namespace EigenbelegToolAlpha.Models
{
    public class EbayHtmlTemplate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string HtmlContent { get; set; }
    }
}
