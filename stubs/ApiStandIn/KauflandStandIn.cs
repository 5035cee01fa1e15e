// Stand-in for the Kaufland Seller API (https://sellerapi.kaufland.com/v2, KauflandAPIHandler): orders and order units.
// Collections in the data file under "kaufland": orders, order_units (joined by id_order; sent units get status "sent"), order_invoices (uploaded invoices). The signature headers are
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
            .Add("PATCH order-units/{id}/send", call =>
            {
                var unit = kaufland.Items("order_units").OfType<JObject>().FirstOrDefault(u => (string)u["id_order_unit"] == call["id"]);
                if (unit == null)
                    return Answer.NotFound();
                unit["status"] = "sent";
                unit["tracking_numbers"] = call.Json()["tracking_numbers"];
                unit["carrier_code"] = call.Json()["carrier_code"];
                return Answer.Json(new JObject { ["data"] = unit });
            })
            .Add("POST order-invoices/{id}", call =>
            {
                var invoice = call.Json();
                invoice["id_order"] = call["id"];
                kaufland.Items("order_invoices").Add(invoice);
                return Answer.Json(new JObject(), 201);
            })
            .Add("GET order-units", call => Page(kaufland.Items("order_units").Where("storefront", call.Query["storefront"])
                .Where("status", call.Query["status"]), call))
            .Add("GET tickets", call => KauflandTicketsStandIn.List(kaufland, call))
            .Add("GET tickets/{id}", call => KauflandTicketsStandIn.Detail(kaufland, call))
            .Add("POST tickets/{id}/messages", call => KauflandTicketsStandIn.PostMessage(kaufland, call));

        /// <summary>{data:[...], pagination:{offset,limit,total}} as the list endpoints answer.</summary>
        internal static Answer Page(IEnumerable<JToken> items, Call call)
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
