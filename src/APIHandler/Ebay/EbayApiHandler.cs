using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.APIHandler.Ebay
{
    /// <summary>
    /// eBay REST APIs (https://api.ebay.com). The OAuth user token is the Config row 'EbayApiToken',
    /// which EbayAPIKeyScraper renews; it is read for each request, so a renewed token is used at once.
    /// </summary>
    public class EbayApiHandler
    {
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["EbayBaseUrl"] ?? "https://api.ebay.com";
        private readonly RestClient _restClient;

        public EbayApiHandler()
        {
            var options = new RestClientOptions(_baseUrl)
            {
                MaxTimeout = -1
            };
            _restClient = new RestClient(options);
        }

        private static string Token() => new DBManager().ExecuteQueryWithResultString("Config", "Nummer", "Typ", "EbayApiToken");

        private void AddHeaders(RestRequest restRequest)
        {
            restRequest.AddHeader("Authorization", "Bearer " + Token());
            restRequest.AddHeader("Accept", "application/json");
        }

        /// <summary>
        /// The orders not yet shipped in full (fulfilment status NOT_STARTED or IN_PROGRESS), all pages.
        /// Null when eBay refuses a call (e.g. an expired token). markAsSyncedToCF changes nothing (the callers
        /// pass false).
        /// </summary>
        public List<EbayOrder> GetEbayOrders(bool markAsSyncedToCF, bool removeCanceledOrders)
        {
            var orders = new List<EbayOrder>();
            int limit = 50;
            int offset = 0;
            int total;

            do
            {
                // filter=orderfulfillmentstatus:{NOT_STARTED|IN_PROGRESS}, braces and bar percent-encoded
                var request = new RestRequest($"/sell/fulfillment/v1/order?filter=orderfulfillmentstatus:%7BNOT_STARTED%7CIN_PROGRESS%7D&limit={limit}&offset={offset}", Method.Get);
                AddHeaders(request);

                var response = _restClient.Execute(request);
                if (!response.IsSuccessful)
                {
                    Console.WriteLine($"Fehler bei GetEbayOrders: {(int)response.StatusCode} {response.Content}");
                    return null;
                }

                var page = JsonConvert.DeserializeObject<EbayOrdersResponse>(response.Content);
                orders.AddRange(page.Orders ?? new List<EbayOrder>());
                total = page.Total;
                offset += limit;
            }
            while (offset < total);

            if (removeCanceledOrders)
            {
                orders = orders.Where(o => o.CancelStatus?.CancelState != "CANCELED").ToList();
            }

            return orders;
        }

        /// <summary>
        /// One order by its eBay order id; null when eBay does not return it.
        /// </summary>
        public EbayOrder GetEbayOrder(string orderId)
        {
            var request = new RestRequest("/sell/fulfillment/v1/order/" + orderId, Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
            {
                Console.WriteLine($"Fehler bei GetEbayOrder {orderId}: {(int)response.StatusCode} {response.Content}");
                return null;
            }

            return JsonConvert.DeserializeObject<EbayOrder>(response.Content);
        }

        private RestRequest InventoryRequest(string resource, Method method, object body = null)
        {
            var request = new RestRequest("/sell/inventory/v1/" + resource, method);
            AddHeaders(request);
            request.AddHeader("Content-Language", "de-DE");
            if (body != null)
                request.AddStringBody(JsonConvert.SerializeObject(body, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), DataFormat.Json);
            return request;
        }

        /// <summary>
        /// Puts the inventory item under the SKU, creates the offer (or replaces the one the SKU already has)
        /// and publishes it. Data is the eBay listing id.
        /// </summary>
        public ApiResult<string> CreateListingRun(string sku, EbayInventoryItem inventoryItem, EbayOffer offer)
        {
            var response = _restClient.Execute(InventoryRequest("inventory_item/" + Uri.EscapeDataString(sku), Method.Put, inventoryItem));
            if (!response.IsSuccessful)
                return ApiResult<string>.Fail($"createOrReplaceInventoryItem {sku}: {(int)response.StatusCode} {response.Content}");

            string offerId = GetOfferBySKU(sku).Data?.offerId;
            if (offerId == null)
            {
                response = _restClient.Execute(InventoryRequest("offer", Method.Post, offer));
                if (!response.IsSuccessful)
                    return ApiResult<string>.Fail($"createOffer {sku}: {(int)response.StatusCode} {response.Content}");
                offerId = (string)Newtonsoft.Json.Linq.JObject.Parse(response.Content)["offerId"];
            }
            else
            {
                response = _restClient.Execute(InventoryRequest("offer/" + offerId, Method.Put, offer));
                if (!response.IsSuccessful)
                    return ApiResult<string>.Fail($"updateOffer {sku}: {(int)response.StatusCode} {response.Content}");
            }

            response = _restClient.Execute(InventoryRequest("offer/" + offerId + "/publish", Method.Post));
            if (!response.IsSuccessful)
                return ApiResult<string>.Fail($"publishOffer {sku}: {(int)response.StatusCode} {response.Content}");
            return ApiResult<string>.Ok((string)Newtonsoft.Json.Linq.JObject.Parse(response.Content)["listingId"]);
        }

        /// <summary>
        /// The offer of the SKU on EBAY_DE; Fail when eBay has none (404) or refuses the call.
        /// </summary>
        public ApiResult<EbayOffer> GetOfferBySKU(string sku)
        {
            var response = _restClient.Execute(InventoryRequest("offer?sku=" + Uri.EscapeDataString(sku) + "&marketplace_id=EBAY_DE", Method.Get));
            if (!response.IsSuccessful)
                return ApiResult<EbayOffer>.Fail($"getOffers {sku}: {(int)response.StatusCode} {response.Content}");
            var offer = JsonConvert.DeserializeObject<EbayOffersResponse>(response.Content).offers?.FirstOrDefault();
            return offer == null ? ApiResult<EbayOffer>.Fail($"Kein Angebot für SKU {sku}") : ApiResult<EbayOffer>.Ok(offer);
        }

        public bool DeleteOfferById(string offerId)
        {
            return _restClient.Execute(InventoryRequest("offer/" + offerId, Method.Delete)).IsSuccessful;
        }

        /// <summary>
        /// Replaces the description of the SKU's offer (a published offer changes its live listing).
        /// </summary>
        public bool UpdateOffer(string sku, string listingDescription)
        {
            var offer = GetOfferBySKU(sku).Data;
            if (offer == null)
                return false;
            offer.listingDescription = listingDescription;
            return _restClient.Execute(InventoryRequest("offer/" + offer.offerId, Method.Put, offer)).IsSuccessful;
        }

        /// <summary>
        /// Sets the quantity of the SKU's inventory item and of its offer (bulkUpdatePriceQuantity).
        /// </summary>
        public bool UpdateInventoryQuantity(string sku, int quantity)
        {
            var offer = GetOfferBySKU(sku).Data;
            if (offer == null)
                return false;
            var body = new
            {
                requests = new[]
                {
                    new
                    {
                        sku,
                        shipToLocationAvailability = new ShipToLocationAvailability { quantity = quantity },
                        offers = new[] { new { offerId = offer.offerId, availableQuantity = quantity } }
                    }
                }
            };
            var response = _restClient.Execute(InventoryRequest("bulk_update_price_quantity", Method.Post, body));
            return response.IsSuccessful && Newtonsoft.Json.Linq.JObject.Parse(response.Content)["responses"]
                .All(r => (int)r["statusCode"] == 200);
        }

        /// <summary>
        /// Browse API search on EBAY_DE; the raw JSON (itemSummaries[] with epid, itemGroupType), null on an error.
        /// </summary>
        public string SearchEbayProducts(string query, int limit)
        {
            var request = new RestRequest("/buy/browse/v1/item_summary/search?q=" + Uri.EscapeDataString(query) + "&limit=" + limit, Method.Get);
            AddHeaders(request);
            request.AddHeader("X-EBAY-C-MARKETPLACE-ID", "EBAY_DE");
            var response = _restClient.Execute(request);
            return response.IsSuccessful ? response.Content : null;
        }

        /// <summary>
        /// Catalog API product by ePID (title, description, ean[], mpn[], aspects[], image); null on an error.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject GetProductDataByEpid(string epid)
        {
            var request = new RestRequest("/commerce/catalog/v1_beta/product/" + Uri.EscapeDataString(epid), Method.Get);
            AddHeaders(request);
            request.AddHeader("X-EBAY-C-MARKETPLACE-ID", "EBAY_DE");
            var response = _restClient.Execute(request);
            return response.IsSuccessful ? Newtonsoft.Json.Linq.JObject.Parse(response.Content) : null;
        }

        public Objects.Product_EAN_MPN GetProductByEpid(string epid)
        {
            var product = GetProductDataByEpid(epid);
            if (product == null)
                return null;
            return new Objects.Product_EAN_MPN
            {
                EAN = product["ean"]?.FirstOrDefault()?.ToString() ?? "N/A",
                MPN = product["mpn"]?.FirstOrDefault()?.ToString() ?? "N/A"
            };
        }

        /// <summary>
        /// Reports the shipment of an order's line items (tracking number, carrier); eBay then marks them shipped.
        /// </summary>
        public void CreateShippingFulfilment(string orderId, EbayShippingFulfillment fulfillment)
        {
            var request = new RestRequest("/sell/fulfillment/v1/order/" + orderId + "/shipping_fulfillment", Method.Post);
            AddHeaders(request);
            request.AddStringBody(JsonConvert.SerializeObject(fulfillment, new JsonSerializerSettings { DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ" }), DataFormat.Json);

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
                throw new Exception($"createShippingFulfillment {orderId}: {(int)response.StatusCode} {response.Content}");
        }

        /// <summary>
        /// Trading API call (XML, /ws/api.dll) with the same OAuth token; the answer's Ack decides success.
        /// </summary>
        private ApiResult<string> TradingCall(string callName, string innerXml)
        {
            var request = new RestRequest("/ws/api.dll", Method.Post);
            request.AddHeader("X-EBAY-API-CALL-NAME", callName);
            request.AddHeader("X-EBAY-API-SITEID", "77");
            request.AddHeader("X-EBAY-API-COMPATIBILITY-LEVEL", "1225");
            request.AddHeader("X-EBAY-API-IAF-TOKEN", Token());
            string xml = $"<?xml version=\"1.0\" encoding=\"utf-8\"?><{callName}Request xmlns=\"urn:ebay:apis:eBLBaseComponents\">{innerXml}</{callName}Request>";
            request.AddParameter(new BodyParameter("", xml, "text/xml"));

            var response = _restClient.Execute(request);
            string ack = response.IsSuccessful ? System.Xml.Linq.XDocument.Parse(response.Content).Root
                .Element(System.Xml.Linq.XName.Get("Ack", "urn:ebay:apis:eBLBaseComponents"))?.Value : null;
            if (ack == "Success" || ack == "Warning")
                return ApiResult<string>.Ok(response.Content);
            return ApiResult<string>.Fail($"{callName}: HTTP {(int)response.StatusCode} {response.Content}");
        }

        /// <summary>
        /// Answers a buyer's question (parent message) about an item; images go along as MessageMedia (null: none).
        /// </summary>
        public ApiResult<string> AddMemberMessageRTQ(string parentMessageId, string itemId, string text, List<Models.EbayMessageMedia> images)
        {
            string media = string.Concat((images ?? new List<Models.EbayMessageMedia>()).Select(m =>
                $"<MessageMedia><MediaURL>{System.Security.SecurityElement.Escape(m.Url)}</MediaURL><MediaName>{System.Security.SecurityElement.Escape(m.Name)}</MediaName></MessageMedia>"));
            return TradingCall("AddMemberMessageRTQ",
                $"<ItemID>{itemId}</ItemID><MemberMessage><Body>{System.Security.SecurityElement.Escape(text)}</Body>" +
                $"<ParentMessageID>{parentMessageId}</ParentMessageID>{media}</MemberMessage>");
        }

        /// <summary>
        /// The buyers' questions of the last 30 days that are not answered yet; null when eBay refuses the call.
        /// </summary>
        public Responses.EbayGetMemberMessagesResponse GetMemberMessages()
        {
            var result = TradingCall("GetMemberMessages",
                "<MailMessageType>All</MailMessageType><MessageStatus>Unanswered</MessageStatus>" +
                $"<StartCreationTime>{DateTime.UtcNow.AddDays(-30):yyyy-MM-ddTHH:mm:ssZ}</StartCreationTime><EndCreationTime>{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ssZ}</EndCreationTime>");
            if (!result.Success)
            {
                Console.WriteLine(result.ErrorMessage);
                return null;
            }
            using (var reader = new System.IO.StringReader(result.Data))
                return (Responses.EbayGetMemberMessagesResponse)new System.Xml.Serialization.XmlSerializer(typeof(Responses.EbayGetMemberMessagesResponse)).Deserialize(reader);
        }
    }
}
