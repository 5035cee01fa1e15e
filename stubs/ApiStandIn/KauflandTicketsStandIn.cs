// Stand-in for the Kaufland Seller API tickets (https://sellerapi.kaufland.com/v2/tickets, KauflandAPIHandler).
// Collection in the data file under "kaufland": tickets [{id_ticket, ids_order_units, id_buyer, ts_created_iso,
// ts_updated_iso, status, open_reason, topic, is_seller_responsible, fulfillment_type, storefront,
// messages:[{id_ticket_message, id_ticket, author{role,name}, text, ts_created_iso}], files:[{filename, ts_created_iso, uri}]}].
// The detail embeds the order units (collection order_units) named by ids_order_units. A seller message is appended
// (201) and hands the ticket to the buyer (status buyer_action_required).
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class KauflandTicketsStandIn
    {
        /// <summary>GET tickets?status[]=…&amp;limit&amp;offset: the tickets in those states, without the embedded parts.</summary>
        public static Answer List(JObject kaufland, Call call)
        {
            var statuses = call.Query.GetValues("status[]");
            return KauflandStandIn.Page(kaufland.Items("tickets").Where(t => statuses == null || statuses.Contains((string)t["status"])).Select(t =>
            {
                var summary = (JObject)t.DeepClone();
                summary.Remove("messages");
                summary.Remove("files");
                return summary;
            }), call);
        }

        public static Answer Detail(JObject kaufland, Call call)
        {
            var ticket = kaufland.Find("tickets", "id_ticket", call["id"]);
            if (ticket == null)
                return Answer.NotFound();
            var detail = (JObject)ticket.DeepClone();
            var ids = ((JArray)ticket["ids_order_units"] ?? new JArray()).Select(i => (string)i).ToList();
            detail["order_units"] = new JArray(kaufland.Items("order_units").Where(u => ids.Contains((string)u["id_order_unit"])));
            return Answer.Json(new JObject { ["data"] = detail });
        }

        /// <summary>{"text","interim_notice","files":[{"name","mime_type","file"}]}: appended as the seller's message.</summary>
        public static Answer PostMessage(JObject kaufland, Call call)
        {
            var ticket = kaufland.Find("tickets", "id_ticket", call["id"]);
            if (ticket == null)
                return Answer.NotFound();
            var body = call.Json();
            var messages = (JArray)(ticket["messages"] ?? (ticket["messages"] = new JArray()));
            var message = new JObject
            {
                ["id_ticket_message"] = messages.Count + 1,
                ["id_ticket"] = call["id"],
                ["author"] = new JObject { ["role"] = "seller", ["name"] = "seller" },
                ["text"] = body["text"],
                ["interim_notice"] = body["interim_notice"],
                ["ts_created_iso"] = Store.Now,
            };
            messages.Add(message);
            var files = (JArray)(ticket["files"] ?? (ticket["files"] = new JArray()));
            foreach (var file in (JArray)body["files"] ?? new JArray())
                files.Add(new JObject { ["filename"] = file["name"], ["ts_created_iso"] = Store.Now, ["uri"] = call.Url.GetLeftPart(UriPartial.Path) + "/" + file["name"] });
            ticket["status"] = "buyer_action_required";
            ticket["ts_updated_iso"] = Store.Now;
            return Answer.Json(new JObject { ["data"] = message }, 201);
        }
    }
}
