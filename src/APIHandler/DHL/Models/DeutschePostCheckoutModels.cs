/*
 * Describes the request body for a postage shopping-cart PDF checkout. A cart-level request holds
 * its positions, and each position carries a product code, an image id, sender and receiver
 * addresses and where the label sits on the page.
 */
using System.Collections.Generic;
namespace EigenbelegToolAlpha.APIHandler.DHL.Models
{
    public class ShoppingCartPdfRequest
    {
        /// <summary>
        /// CreateCheckout overwrites this with the id of a freshly opened cart.
        /// </summary>
        public string ShopOrderId { get; set; }
        /// <summary>
        /// These defaults preset the request type, manifest creation, shipping list, DPI and page
        /// format, so callers mainly fill Positions and Total.
        /// </summary>
        public string Type { get; set; } = "AppShoppingCartPDFRequest";
        public bool CreateManifest { get; set; } = true;
        public string CreateShippingList { get; set; } = "0";
        public string Dpi { get; set; } = "DPI300";
        public int PageFormatId { get; set; } = 296;
        public int Total { get; set; }
        public List<ShoppingCartPdfPosition> Positions { get; set; }
    }

    public class ShoppingCartPdfPosition
    {
        public string VoucherLayout { get; set; } = "ADDRESS_ZONE";
        public int ProductCode { get; set; }
        public int ImageID { get; set; }
        public AddressInfo Address { get; set; }
        public string PositionType { get; set; } = "AppShoppingCartPDFPosition";
        public LabelPosition Position { get; set; }
    }

    public class LabelPosition
    {
        /// <summary>
        /// All three default to 1, so a position built without setting them points at label 1,1 on
        /// page 1.
        /// </summary>
        public int LabelX { get; set; } = 1;
        public int LabelY { get; set; } = 1;
        public int Page { get; set; } = 1;
    }

    public class AddressInfo
    {
        public PersonAddress Sender { get; set; }
        public PersonAddress Receiver { get; set; }
    }

    public class PersonAddress
    {
        public string Name { get; set; }
        public string AdditionalName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
