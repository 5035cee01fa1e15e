// Stand-in for the Kaufland Seller API (https://sellerapi.kaufland.com/v2, KauflandAPIHandler): units (offers).
// Collection in the data file under "kaufland": units (KauflandUnitResponseData: id_unit, id_offer, ean, amount,
// listing_price, minimum_price, status, storefront, ...). The signature headers are not checked.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class KauflandUnitsStandIn
    {
        public static Router Routes(JObject kaufland) => new Router()
            .Add("POST", call =>
            {
                var unit = call.Json();
                if (string.IsNullOrEmpty((string)unit["ean"]) && unit["id_product"] == null)
                    return Answer.Json(new JObject { ["message"] = "ean or id_product required" }, 400);
                unit["id_unit"] = 300000000L + kaufland.Items("units").Count + 1;
                unit["status"] = "available";
                unit["storefront"] = call.Query["storefront"];
                kaufland.Items("units").Add(unit);
                return Answer.Json(new JObject { ["data"] = unit }, 201);
            })
            .Add("GET {id}", call =>
            {
                var unit = kaufland.Find("units", "id_unit", call["id"]);
                return unit == null ? Answer.NotFound() : Answer.Json(new JObject { ["data"] = unit });
            });
    }
}
