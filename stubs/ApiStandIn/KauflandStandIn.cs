// Stand-in for the Kaufland Seller API (https://sellerapi.kaufland.com/v2, KauflandAPIHandler): orders and order units.
// Collections in the data file under "kaufland": orders, order_units (joined by id_order). The signature headers are
// not checked.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class KauflandStandIn
    {
        public static Router Routes(JObject kaufland) => new Router()
            .Add("GET orders", call => Page(kaufland.Items("orders").Where("storefront", call.Query["storefront"]), call))
            .Add("GET order-units", call => Page(kaufland.Items("order_units").Where("storefront", call.Query["storefront"])
                .Where("status", call.Query["status"]), call));

        /// <summary>{data:[...], pagination:{offset,limit,total}} as the list endpoints answer.</summary>
        private static Answer Page(IEnumerable<JToken> items, Call call)
        {
            var all = items.ToList();
            int limit = int.TryParse(call.Query["limit"], out int l) ? l : 30;
            int offset = int.TryParse(call.Query["offset"], out int o) ? o : 0;
            return Answer.Json(new JObject
            {
                ["data"] = new JArray(all.Skip(offset).Take(limit)),
                ["pagination"] = new JObject { ["offset"] = offset, ["limit"] = limit, ["total"] = all.Count },
            });
        }
    }
}
