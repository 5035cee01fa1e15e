// Stand-in for the eBay REST APIs (https://api.ebay.com, EbayApiHandler): Sell Inventory (inventory items, offers,
// publish, bulk quantity), Browse (item_summary/search) and Catalog (product/{epid}).
// Collections in the data file under "ebay": inventory_items (with "sku"), offers (eBay offer objects), item_summaries
// (search hits: title, epid, itemGroupType), catalog_products (with "epid").
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class EbayInventoryStandIn
    {
        public static Router Routes(JObject ebay) => new Router()
            .Add("PUT v1/inventory_item/{sku}", call =>
            {
                var item = call.Json();
                item["sku"] = call["sku"];
                ebay.Items("inventory_items").OfType<JObject>().Where(i => (string)i["sku"] == call["sku"]).ToList().ForEach(i => i.Remove());
                ebay.Items("inventory_items").Add(item);
                return Answer.Text(204, "");
            })
            .Add("GET v1/offer", call =>
            {
                var offers = ebay.Items("offers").Where("sku", call.Query["sku"]).Where("marketplaceId", call.Query["marketplace_id"]).ToList();
                if (offers.Count == 0)
                    return Answer.Json(new JObject { ["errors"] = new JArray(new JObject { ["errorId"] = 25713, ["message"] = "This Offer is not available." }) }, 404);
                return Answer.Json(new JObject { ["total"] = offers.Count, ["offers"] = new JArray(offers) });
            })
            .Add("POST v1/offer", call =>
            {
                var offer = call.Json();
                // A second offer for a SKU is refused whatever its marketplace, whereas eBay
                // allows one offer per SKU, marketplace and format.
                if (ebay.Find("offers", "sku", (string)offer["sku"]) != null)
                    return Answer.Json(new JObject { ["errors"] = new JArray(new JObject { ["errorId"] = 25002, ["message"] = "Offer entity already exists." }) }, 400);
                offer["offerId"] = (ebay.Items("offers").Count + 1000).ToString();
                offer["status"] = "UNPUBLISHED";
                ebay.Items("offers").Add(offer);
                return Answer.Json(new JObject { ["offerId"] = offer["offerId"] }, 201);
            })
            .Add("PUT v1/offer/{id}", call =>
            {
                var offer = ebay.Find("offers", "offerId", call["id"]);
                if (offer == null)
                    return Answer.NotFound();
                var replacement = call.Json();
                foreach (var keep in new[] { "offerId", "status", "listing" })
                    if (offer[keep] != null)
                        replacement[keep] = offer[keep];
                offer.Replace(replacement);
                return Answer.Text(204, "");
            })
            .Add("DELETE v1/offer/{id}", call =>
            {
                var offer = ebay.Find("offers", "offerId", call["id"]);
                if (offer == null)
                    return Answer.NotFound();
                offer.Remove();
                return Answer.Text(204, "");
            })
            .Add("POST v1/offer/{id}/publish", call =>
            {
                var offer = ebay.Find("offers", "offerId", call["id"]);
                if (offer == null)
                    return Answer.NotFound();
                // Publishing checks only that the inventory item exists, whereas eBay also rejects
                // offers that lack price, category or listing policies; eBay also assigns its own
                // listing ID instead of one derived from the offer ID.
                if (ebay.Find("inventory_items", "sku", (string)offer["sku"]) == null)
                    return Answer.Json(new JObject { ["errors"] = new JArray(new JObject { ["errorId"] = 25604, ["message"] = "Product not found." }) }, 400);
                if (offer["listing"] == null)
                    offer["listing"] = new JObject { ["listingId"] = (110000000000L + long.Parse(call["id"])).ToString(), ["listingStatus"] = "ACTIVE" };
                offer["status"] = "PUBLISHED";
                return Answer.Json(new JObject { ["listingId"] = offer["listing"]["listingId"] });
            })
            .Add("POST v1/bulk_update_price_quantity", call => Answer.Json(new JObject
            {
                ["responses"] = new JArray(call.Json().Items("requests").Select(request =>
                {
                    var item = ebay.Find("inventory_items", "sku", (string)request["sku"]);
                    if (item == null)
                        return new JObject { ["statusCode"] = 404, ["sku"] = request["sku"] };
                    if (request["shipToLocationAvailability"] != null)
                        item["availability"] = new JObject { ["shipToLocationAvailability"] = request["shipToLocationAvailability"] };
                    foreach (var change in ((JObject)request).Items("offers"))
                    {
                        var offer = ebay.Find("offers", "offerId", (string)change["offerId"]);
                        if (offer != null && change["availableQuantity"] != null)
                            offer["availableQuantity"] = change["availableQuantity"];
                    }
                    return new JObject { ["statusCode"] = 200, ["sku"] = request["sku"] };
                })),
            }));

        public static Router BrowseRoutes(JObject ebay) => new Router()
            .Add("GET v1/item_summary/search", call =>
            {
                // Every term must appear in the title, ignoring case; offset, filter and category
                // parameters are ignored and limit has no cap, whereas eBay's Browse search
                // supports those parameters and allows at most 200 results per page.
                string[] terms = (call.Query["q"] ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int limit = int.TryParse(call.Query["limit"], out int l) ? l : 50;
                var hits = ebay.Items("item_summaries").Where(i => terms.All(t =>
                    ((string)i["title"] ?? "").IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                return Answer.Json(new JObject { ["total"] = hits.Count, ["itemSummaries"] = new JArray(hits.Take(limit)) });
            });

        public static Router CatalogRoutes(JObject ebay) => new Router()
            .Add("GET v1_beta/product/{epid}", call => Found(ebay.Find("catalog_products", "epid", call["epid"])));

        private static Answer Found(JObject item) => item == null ? Answer.NotFound() : Answer.Json(item);
    }
}
