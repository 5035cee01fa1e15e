/*
 * A named eBay HTML template whose markup is held as one string.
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
