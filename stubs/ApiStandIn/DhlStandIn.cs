// Stand-in for DHL Parcel DE Shipping v2 (https://api-eu.dhl.com/parcel/de/, DHLAPIHandler.CreateShipment) and the
// Deutsche Post Internetmarke API (https://api-eu.dhl.com/post/de, token, wallet, shopping cart checkout).
// Data under "dhl": shipments (the posted shipments with their shipmentNo), carts (checked-out carts with their
// vouchers), walletBalance (euro cents). Labels are PDFs of the stored shipment/voucher. Credentials are not checked.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class DhlStandIn
    {
        public static Router Routes(JObject dhl) => new Router()
            .Add("POST parcel/de/shipping/v2/orders", call => CreateShipments(dhl, call))
            .Add("POST post/de/shipping/im/v1/user", call => Answer.Json(new JObject
            {
                ["access_token"] = "standin-" + Guid.NewGuid().ToString("N"),
                ["token_type"] = "BearerToken",
                ["walletBalance"] = (int?)dhl["walletBalance"] ?? 0,
            }))
            .Add("PUT post/de/shipping/im/v1/app/wallet", call =>
            {
                dhl["walletBalance"] = ((int?)dhl["walletBalance"] ?? 0) + int.Parse(call.Query["amount"]);
                return Answer.Json(new JObject { ["walletBalance"] = dhl["walletBalance"] });
            })
            .Add("POST post/de/shipping/im/v1/app/shoppingcart", call =>
            {
                var cart = new JObject { ["shopOrderId"] = (dhl.Items("carts").Count + 1000001).ToString() };
                dhl.Items("carts").Add(cart);
                return Answer.Json(cart);
            })
            .Add("POST post/de/shipping/im/v1/app/shoppingcart/pdf", call => Checkout(dhl, call))
            .Add("GET post/de/labels/{id}", call => Label(dhl.Find("carts", "shopOrderId", call["id"])));

        private static Answer CreateShipments(JObject dhl, Call call)
        {
            var items = new JArray();
            foreach (JObject shipment in call.Json()["shipments"] ?? new JArray())
            {
                // Shipment numbers are a fixed prefix plus a running count, and the routing code
                // below is the same for every shipment, whereas DHL assigns both per shipment;
                // query options such as includeDocs are ignored here, and the label always comes
                // back inline as base64.
                string no = "00340434" + (dhl.Items("shipments").Count + 1).ToString("D12");
                shipment["shipmentNo"] = no;
                shipment["created"] = Store.Now;
                dhl.Items("shipments").Add(shipment);
                string pdf = PdfText.Build(LabelLines(shipment));
                items.Add(new JObject
                {
                    ["shipmentNo"] = no,
                    ["routingCode"] = "40327653113+99000933090010",
                    ["sstatus"] = new JObject { ["title"] = "OK", ["status"] = 200 },
                    ["label"] = new JObject
                    {
                        ["format"] = "PDF",
                        ["b64"] = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(pdf)),
                    },
                });
            }
            // Every shipment is accepted with status 200, because nothing in the request is
            // validated, whereas the DHL Parcel DE API checks the shipment data and answers with
            // errors for invalid shipments.
            return Answer.Json(new JObject
            {
                ["status"] = new JObject { ["title"] = "OK", ["statusCode"] = 200, ["status"] = 200 },
                ["items"] = items,
            });
        }

        private static Answer Checkout(JObject dhl, Call call)
        {
            var request = call.Json();
            var cart = dhl.Find("carts", "shopOrderId", (string)request["shopOrderId"]);
            if (cart == null)
                return Answer.Text(400, "unknown shopOrderId");
            int total = (int?)request["total"] ?? 0, balance = (int?)dhl["walletBalance"] ?? 0;
            if (total > balance)
                return Answer.Text(400, "wallet balance too low");
            dhl["walletBalance"] = balance - total;
            cart["positions"] = request["positions"];
            cart["total"] = total;
            cart["voucherList"] = new JArray(((JArray)request["positions"] ?? new JArray()).Select((p, i) => new JObject
            {
                ["voucherId"] = "A0" + cart["shopOrderId"] + i,
                ["trackId"] = "RT" + cart["shopOrderId"] + i + "DE",
            }));
            string link = call.Url.GetLeftPart(UriPartial.Authority) + "/dhl/post/de/labels/" + cart["shopOrderId"];
            return Answer.Json(new JObject
            {
                ["type"] = "AppShoppingCartPDFResponse",
                ["link"] = link,
                ["manifestLink"] = link,
                ["shoppingCart"] = new JObject { ["shopOrderId"] = cart["shopOrderId"], ["voucherList"] = cart["voucherList"] },
                ["walletBalance"] = dhl["walletBalance"],
            });
        }

        private static Answer Label(JObject stored) => stored == null ? Answer.NotFound() : PdfText.Answer(LabelLines(stored));

        private static string[] LabelLines(JObject stored)
        {
            var lines = new System.Collections.Generic.List<string>();
            foreach (var s in stored["shipmentNo"] != null ? new[] { stored } : stored["positions"]?.Select(p => p["address"]) ?? new JToken[0])
            {
                var to = s["consignee"] ?? s["receiver"];
                var from = s["shipper"] ?? s["sender"];
                lines.Add((string)stored["shipmentNo"] ?? (string)stored["voucherList"]?[0]?["trackId"]);
                lines.Add((string)s["product"] + " " + s["refNo"]);
                lines.Add("Von: " + from?["name1"] + from?["name"] + ", " + from?["addressStreet"] + from?["addressLine1"] + ", " + from?["postalCode"] + " " + from?["city"]);
                lines.Add("An: " + to?["name1"] + to?["name"] + ", " + to?["addressStreet"] + to?["addressLine1"] + ", " + to?["postalCode"] + " " + to?["city"] + " " + to?["country"]);
            }
            return lines.ToArray();
        }
    }
}
