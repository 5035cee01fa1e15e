// Stand-in for the eBay REST APIs (https://api.ebay.com, EbayApiHandler): Sell Fulfillment orders.
// Collection in the data file under "ebay": orders (eBay Order objects, camelCase as eBay sends them).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class EbayStandIn
    {
        public static Router Routes(JObject ebay) => new Router()
            .Add("GET sell/fulfillment/v1/order", call => Orders(ebay, call))
            .Add("POST sell/fulfillment/v1/order/{id}/shipping_fulfillment", call =>
            {
                var order = ebay.Find("orders", "orderId", call["id"]);
                if (order == null)
                    return Answer.NotFound();
                var fulfillment = call.Json();
                fulfillment["fulfillmentId"] = fulfillment["trackingNumber"];
                order.Items("fulfillments").Add(fulfillment);
                // Any fulfillment marks the whole order FULFILLED, whereas eBay reports
                // IN_PROGRESS until every line item has shipped and also returns a Location header
                // with the fulfillment ID.
                order["orderFulfillmentStatus"] = "FULFILLED";
                return Answer.Json(new JObject(), 201);
            })
            .Add("GET sell/fulfillment/v1/order/{id}", call =>
            {
                var order = ebay.Find("orders", "orderId", call["id"]);
                return order == null ? Answer.NotFound() : Answer.Json(order);
            });

        /// <summary>filter=orderfulfillmentstatus:{A|B} keeps the orders in those states; limit/offset page the rest.</summary>
        private static Answer Orders(JObject ebay, Call call)
        {
            IEnumerable<JToken> orders = ebay.Items("orders");
            string filter = call.Query["filter"] ?? "";
            int start = filter.IndexOf("orderfulfillmentstatus:{", StringComparison.Ordinal);
            if (start >= 0)
            {
                start += "orderfulfillmentstatus:{".Length;
                string[] states = filter.Substring(start, filter.IndexOf('}', start) - start).Split('|');
                orders = orders.Where(o => states.Contains((string)o["orderFulfillmentStatus"]));
            }
            var all = orders.ToList();
            int limit = int.TryParse(call.Query["limit"], out int l) ? l : 50;
            int offset = int.TryParse(call.Query["offset"], out int o2) ? o2 : 0;
            return Answer.Json(new JObject
            {
                ["href"] = call.Url.ToString(),
                ["total"] = all.Count,
                ["limit"] = limit,
                ["offset"] = offset,
                ["orders"] = new JArray(all.Skip(offset).Take(limit)),
            });
        }
    }
}
