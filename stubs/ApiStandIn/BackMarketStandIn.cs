// Stand-in for the Back Market API (https://www.backmarket.fr/ws, BackMarketAPIHandler): seller orders, shipments,
// listings, Backbox competitors, customer-care folders and buy-back orders/listings/competitors/counter-offers.
// Collections in the data file under "backmarket": orders, shipments, listings, competitors, care_folders,
// buyback_orders, buyback_messages, buyback_listings, buyback_competitors.
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class BackMarketStandIn
    {
        public static Router Routes(JObject bm) => new Router()
            // Seller orders
            .Add("GET orders", call => Answer.Json(bm.Items("orders").Where("state", call.Query["state"]).Page(call, "page", "page-size")))
            .Add("GET orders/{id}", call => Found(bm.Find("orders", "order_id", call["id"])))
            .Add("POST orders/{id}", call => UpdateOrder(bm.Find("orders", "order_id", call["id"]), call.Json()))
            .Add("GET shipping/v1/deliveries", call => Answer.Json(bm.Items("shipments").Where("order_id", call.Query["order_id"]).Page(call, "page", "page-size")))
            // Listings
            .Add("GET listings", call => Answer.Json(bm.Items("listings")
                .Where(l => !int.TryParse(call.Query["min_quantity"], out int min) || (int)l["quantity"] >= min)
                .Page(call, "page", "page-size")))
            .Add("GET listings/{id}", call => Found(bm.Find("listings", "id", call["id"])))
            .Add("POST listings/{id}", call => Changed(bm.Find("listings", "id", call["id"]), call.Json()))
            .Add("POST listings", call => ImportListings(bm, call.Json()))
            .Add("GET backbox/v1/competitors/{id}", call => Answer.Json(new JArray(bm.Items("competitors").Where("listing_id", call["id"]))))
            // Customer care
            .Add("GET sav", call => Answer.Json(bm.Items("care_folders").Where("state", call.Query["state"])
                .Select(CareFolderSummary).Page(call, "page", "page-size")))
            .Add("GET sav/{id}", call => Found(bm.Find("care_folders", "id", call["id"])))
            .Add("POST sav/{id}/msg", call => PostCareMessage(bm.Find("care_folders", "id", call["id"]), call))
            // Buy-back
            .Add("GET buyback/v1/orders", call => Answer.Json(bm.Items("buyback_orders").Where("status", call.Query["status"])
                .Since("creationDate", call.Query["creationDate"]).Since("receivalDate", call.Query["receivedDate"])
                .Page(call, "page", "pageSize")))
            .Add("GET buyback/v1/orders/pending-reply", call => Answer.Json(new JObject { ["results"] = new JArray(bm.Items("buyback_orders").Where(o =>
                (string)bm.Items("buyback_messages").Where("order_id", (string)o["orderPublicId"]).OrderBy(m => (string)m["date"]).LastOrDefault()?["author"] is string a && a != "merchant")) }))
            .Add("GET buyback/v1/orders/{id}", call => Found(bm.Find("buyback_orders", "orderPublicId", call["id"])))
            .Add("GET buyback/v1/orders/{id}/messages", call => Answer.Json(bm.Items("buyback_messages").Where("order_id", call["id"]).Page(call, "page", "pageSize")))
            .Add("POST buyback/v1/orders/{id}/messages", call => PostBuyBackMessage(bm, call))
            .Add("PUT buyback/v1/orders/{id}/suspend", call => Changed(bm.Find("buyback_orders", "orderPublicId", call["id"]), new JObject
            {
                ["status"] = "SUSPENDED",
                ["suspensionDate"] = Store.Now,
                ["suspendReasons"] = new JArray(((JArray)call.Json()["suspendReasons"] ?? new JArray()).Select(r => new JObject { ["identifier"] = r })),
            }))
            .Add("PUT buyback/v1/orders/{id}/validate", call => Changed(bm.Find("buyback_orders", "orderPublicId", call["id"]), new JObject
            {
                ["status"] = "PAID",
                ["paymentDate"] = Store.Now,
            }))
            .Add("PUT buyback/v2/orders/{id}/counter-offers", call => CounterOffer(bm.Find("buyback_orders", "orderPublicId", call["id"]), call))
            .Add("GET buyback/v1/listings", call => Answer.Json(bm.Items("buyback_listings").Page(call, "page", "pageSize")))
            .Add("PUT buyback/v1/listings/{id}", call => Changed(bm.Find("buyback_listings", "id", call["id"]), call.Json()))
            .Add("GET buyback/v1/competitors/{id}", call => Answer.Json(new JArray(bm.Items("buyback_competitors").Where("listing_id", call["id"]))));

        private static Answer Found(JObject item) => item == null ? Answer.NotFound() : Answer.Json(item);

        private static Answer Changed(JObject item, JObject changes)
        {
            if (item == null)
                return Answer.NotFound();
            item.Merge(changes);
            return Answer.Json(item);
        }

        /// <summary>{"order_id","new_state","sku"?,"tracking_number"?,"imei"?}: the order and its lines (the one with that sku) take the new state.</summary>
        private static Answer UpdateOrder(JObject order, JObject body)
        {
            if (order == null)
                return Answer.NotFound();
            order["state"] = body["new_state"];
            order["date_modification"] = Store.Now;
            foreach (JObject line in ((JArray)order["orderlines"] ?? new JArray()).Where("listing", (string)body["sku"]))
            {
                line["state"] = body["new_state"];
                if (body["imei"] != null)
                    line["imei"] = body["imei"];
            }
            if (body["tracking_number"] != null)
                order["tracking_number"] = body["tracking_number"];
            return Answer.Json(order);
        }

        /// <summary>{"listings":"sku;quantity;...\n...","separator":";"}: each row updates the listing with that sku, or adds one.</summary>
        private static Answer ImportListings(JObject bm, JObject body)
        {
            string separator = (string)body["separator"] ?? ";";
            var rows = ((string)body["listings"] ?? "").Split('\n').Select(r => r.Trim('\r')).Where(r => r.Length > 0).ToList();
            if (rows.Count == 0)
                return Answer.Json(new JObject { ["count"] = 0 });
            string[] header = rows[0].Split(new[] { separator }, System.StringSplitOptions.None);
            foreach (string row in rows.Skip(1))
            {
                string[] cells = row.Split(new[] { separator }, System.StringSplitOptions.None);
                var values = new JObject();
                for (int i = 0; i < header.Length && i < cells.Length; i++)
                    values[header[i]] = header[i] == "quantity" && int.TryParse(cells[i], out int q) ? (JToken)q : cells[i];
                var listing = bm.Find("listings", "sku", (string)values["sku"]);
                if (listing == null)
                {
                    listing = new JObject { ["id"] = (bm.Items("listings").Count + 1).ToString() };
                    bm.Items("listings").Add(listing);
                }
                listing.Merge(values);
            }
            return Answer.Json(new JObject { ["count"] = rows.Count - 1 });
        }

        /// <summary>The list view of a care folder: client, orderline and lines as ids, no messages.</summary>
        private static JToken CareFolderSummary(JToken folder)
        {
            var summary = (JObject)folder.DeepClone();
            foreach (string field in new[] { "client", "orderline" })
                if (summary[field] is JObject o)
                    summary[field] = o["id"];
            if (summary["lines"] is JArray lines)
                summary["lines"] = new JArray(lines.Select(l => l is JObject o ? o["id"] : l));
            summary.Remove("messages");
            return summary;
        }

        /// <summary>Multipart "message" + n x "attachment": appended to the folder's messages, answered with 201.</summary>
        private static Answer PostCareMessage(JObject folder, Call call)
        {
            if (folder == null)
                return Answer.NotFound();
            var form = call.Form();
            var messages = (JArray)(folder["messages"] ?? (folder["messages"] = new JArray()));
            var message = new JObject
            {
                ["id"] = messages.Count + 1,
                ["message"] = Encoding.UTF8.GetString(form.FirstOrDefault(p => p.Name == "message").Content ?? new byte[0]),
                ["date_creation"] = Store.Now,
                ["kind"] = "merchant",
                ["attachments"] = new JArray(form.Where(p => p.Name == "attachment")
                    .Select(p => new JObject { ["attachment"] = p.FileName, ["date_creation"] = Store.Now })),
            };
            messages.Add(message);
            folder["date_last_message"] = Store.Now;
            return Answer.Json(message, 201);
        }

        /// <summary>Form "price", "comment", n x "reasons", n x "files": the order becomes COUNTER_OFFER with that price.</summary>
        private static Answer CounterOffer(JObject order, Call call)
        {
            if (order == null)
                return Answer.NotFound();
            var form = call.Form();
            string Text(string name) => Encoding.UTF8.GetString(form.FirstOrDefault(p => p.Name == name).Content ?? new byte[0]);
            order.Merge(new JObject
            {
                ["status"] = "COUNTER_OFFER",
                ["counterProposalDate"] = Store.Now,
                ["counterOfferPrice"] = new JObject { ["value"] = decimal.Parse(Text("price"), System.Globalization.CultureInfo.InvariantCulture), ["currency"] = "EUR" },
            });
            return Answer.Json(order);
        }

        /// <summary>{"message","attachments":[{"name","content"}]}: stored as {order_id,body,date,attachments:[names],author}.</summary>
        private static Answer PostBuyBackMessage(JObject bm, Call call)
        {
            if (bm.Find("buyback_orders", "orderPublicId", call["id"]) == null)
                return Answer.NotFound();
            var body = call.Json();
            var message = new JObject
            {
                ["order_id"] = call["id"],
                ["body"] = body["message"],
                ["date"] = Store.Now,
                ["attachments"] = new JArray(((JArray)body["attachments"] ?? new JArray()).Select(a => a["name"])),
                ["author"] = "merchant",
            };
            bm.Items("buyback_messages").Add(message);
            return Answer.Json(message, 201);
        }
    }
}
