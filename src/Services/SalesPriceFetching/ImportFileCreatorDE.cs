using System.Collections.Generic;
using System.Text;

namespace EigenbelegToolAlpha.Services.SalesPriceFetching
{
    /// <summary>
    /// Writes Back Market listing rows as the CSV text that BackMarketAPIHandler.CreateOrUpdateListing posts
    /// (separator ";", one header line).
    /// </summary>
    public class ImportFileCreatorDE
    {
        public string WriteCsvString(List<ImportListingObject> listings)
        {
            var builder = new StringBuilder();
            builder.AppendLine("sku;product_id;ean;quantity;price;min_price;state;currency;country_code");
            foreach (var listing in listings)
            {
                builder.AppendLine($"{listing.SKU};{listing.ProductId};{listing.EAN};{listing.Quantity};{listing.Price};{listing.min_price};{listing.State};{listing.Currency};{listing.CountryCode}");
            }
            return builder.ToString();
        }
    }
}
