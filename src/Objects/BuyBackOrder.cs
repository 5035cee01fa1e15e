namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Buy-back order as the Back Market API returns it (BackMarketAPIHandler); the fields are those of BuyBackOrderNew.
    /// </summary>
    public class BuyBackOrder : BuyBackOrderNew
    {
    }
}
