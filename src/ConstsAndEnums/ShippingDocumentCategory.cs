/*
 * Three readonly German category names for shipping documents, with no array gathering them.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class ShippingDocumentCategory
    {
        public static readonly string standard = "Standard";
        public static readonly string buyBackCancel = "BuyBack Abgelehnt";
        public static readonly string returnFixedForCustomer = "Retoure Neuzusendung";
    }
}
