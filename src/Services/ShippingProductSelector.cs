using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Picks the shipping product of an order when the caller names none: DHL Paket National for German
    /// addresses, DHL Paket International for every other country.
    /// </summary>
    public class ShippingProductSelector
    {
        public ShippingProductDetails GetShippingProduct(Objects.Order order, string countryIso2)
        {
            return ShippingProductConsts.GetProductDetails(countryIso2 == "DE" ? ShippingProductConsts.productNamePaket : ShippingProductConsts.productNamePaketInternational);
        }
    }
}
