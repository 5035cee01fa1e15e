/*
 * Holds raw image bytes linked to a buy-back order through its integer id.
 */
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Models
{
    public class Image
    {
        public int Id { get; set; }
        public int BuyBackOrderId { get; set; }
        public byte[] ImageData { get; set; }
    }
}
