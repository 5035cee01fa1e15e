namespace EigenbelegToolAlpha.Services.SalesPriceFetching
{
    /// <summary>
    /// Counterpart of SalesPrices for Back Market purchase prices; BackMarketPriceFetching holds one.
    /// </summary>
    public class PurchasePrices
    {
    }
}
