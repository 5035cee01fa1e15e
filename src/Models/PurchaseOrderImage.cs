/*
 * Raw image bytes attached to a purchase order through PurchaseOrderId.
 */
namespace EigenbelegToolAlpha.Models
{
    public class PurchaseOrderImage
    {
        public int Id { get; set; }
        public byte[] Data { get; set; }
        public int PurchaseOrderId { get; set; }
    }
}
