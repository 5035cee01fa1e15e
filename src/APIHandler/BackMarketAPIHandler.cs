/*
 * Wraps the marketplace's REST API for seller orders, listings, buyback orders and care folders.
 * The constructor picks one credential set and builds a single RestClient; every method then
 * creates a RestRequest, stamps it through AddHeaders, runs it synchronously and deserializes the
 * JSON body with Newtonsoft. The instance state is read-only after construction. Several readers
 * page through results and return everything collected. Failures are reported in different ways
 * depending on the method: null, false, ApiResult.Fail, console output, message boxes or an
 * exception, so callers must check each method's own convention.
 */
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.BackMarket.Models;
using EigenbelegToolAlpha.APIHandler.BackMarket.Responses;
using EigenbelegToolAlpha.Entities.Config;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services.Config;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.APIHandler
{
    public class BackMarketAPIHandler
    {
        /// <summary>
        /// Taken from the application settings when the key is present, otherwise the built-in
        /// default; every request path in this class is relative to it.
        /// </summary>
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["BackMarketBaseUrl"] ?? "https://www.backmarket.fr/ws";
        /// <summary>
        /// Sent verbatim after the "Basic " prefix in AddHeaders, so it must already be in the form
        /// the API expects; nothing here encodes it.
        /// </summary>
        private readonly string _apiKey;
        private readonly string _userAgent;
        private readonly RestClient _restClient;

        /// <summary>
        /// The flag only selects which of the two marketplace credential entries supplies the key
        /// and user agent; both instances then talk to the same base URL.
        /// </summary>
        public BackMarketAPIHandler(bool jalvizo = false)
        {
            var credentials = CredentialsLoader.Load("https://203.0.113.10/app.publish/credentials.json");

            Backmarket mpApi = jalvizo ? credentials.MarketplaceApis.BackmarketJalvizo : credentials.MarketplaceApis.Backmarket;

            _apiKey = mpApi.ApiKey;
            _userAgent = mpApi.UserAgent;

            // One RestClient is shared by all calls of this instance, so the base URL and options
            // apply to every request.
            var options = new RestClientOptions(_baseUrl)
            {
                MaxTimeout = -1
            };
            _restClient = new RestClient(options);
        }
        /// <summary>
        /// Returns null for a blank SKU without calling the API; otherwise loads every listing page
        /// and compares trimmed, lower-cased SKUs, so " AbC-1" matches "abc-1 ". A listing whose
        /// Sku is null never matches.
        /// </summary>
        public BackMarketListing GetListingBySku(string sku)
        {
            if (string.IsNullOrWhiteSpace(sku))
                return null;

            var listings = GetAllListings();

            return listings.FirstOrDefault(x =>
                x.Sku?.Trim().ToLower() == sku.Trim().ToLower());
        }

        /// <summary>
        /// Every request must pass through here before Execute; without these headers the API would
        /// get no authorization, user agent or JSON Accept type. Accept-Language is fixed to
        /// German.
        /// </summary>
        private void AddHeaders(RestRequest restRequest)
        {
            restRequest.AddHeader("Authorization", "Basic " + _apiKey);
            restRequest.AddHeader("Accept-Language", "de-de");
            restRequest.AddHeader("User-Agent", _userAgent);
            restRequest.AddHeader("Accept", "application/json");
        }

        /// <summary>
        /// Reads one listing as a loose dictionary instead of a typed model and returns only its
        /// quantity. The result is null when the call fails, the key is absent, or its text is not
        /// an integer.
        /// </summary>
        public int? GetQuantityForListing(string listingId)
        {
            var request = new RestRequest("/listings/" + listingId, Method.Get);

            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (!response.IsSuccessful)
            {
                Console.WriteLine("Fehler beim Abrufen des Listings: " + listingId);
                return null;
            }

            var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Content);

            if (data.ContainsKey("quantity") && int.TryParse(data["quantity"].ToString(), out int quantity))
            {
                return quantity;
            }

            return null;
        }

        /// <summary>
        /// The refund request object is serialized as the JSON body. On failure the status code and
        /// raw response body are folded into the failure message.
        /// </summary>
        public ApiResult<string> SendBackMarketRefund(BackMarketRefundRequest refundRequest)
        {
            var request = new RestRequest("/sav/refund", Method.Post);
            AddHeaders(request);
            request.AddJsonBody(refundRequest, "application/json");

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
                return ApiResult<string>.Fail($"Backmarket-Rückerstattung fehlgeschlagen: {response.StatusCode} - {response.Content}");

            return ApiResult<string>.Ok(response.Content);
        }

        /// <summary>
        /// Uploads the PDF bytes as a multipart form field named "invoice" with the fixed file name
        /// invoice.pdf. The outcome is only written to the console, so callers cannot tell whether
        /// the upload succeeded.
        /// </summary>
        public void UpdateCustomerInvoiceForOrder(string orderId, byte[] data)
        {
            var request = new RestRequest("/orders/" + orderId + "/invoice", Method.Post);

            AddHeaders(request);
            // Forces multipart encoding even though only one file and no other form fields are
            // added.
            request.AlwaysMultipartFormData = true;

            request.AddFile("invoice", data, "invoice.pdf", "application/pdf");

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
            {
                Console.WriteLine("Customer invoice successfully updated.");
            }
            else
            {
                Console.WriteLine($"Failed to update customer invoice. Status code: {response.StatusCode}");
                Console.WriteLine(response.Content);
            }
        }

        /// <summary>
        /// Counts as a success only when the status is exactly 201 Created; any other status,
        /// including other 2xx codes, is returned as a failure carrying the numeric code,
        /// description and body.
        /// </summary>
        public ApiResult<BackMarketCareFolderMessageResponse> PostCareFolderMessage(int careFolderId, string message, List<FileStructure> files)
        {
            var request = new RestRequest($"/sav/{careFolderId}/msg", Method.Post);
            AddHeaders(request);

            // As a form parameter the message travels in the request body, alongside the
            // attachments when there are any; a null message is sent as an empty string.
            request.AddParameter("message", message ?? string.Empty, true);

            if (files != null)
            {
                foreach (FileStructure f in files)
                {
                    // Entries that are null, have no bytes or no name are skipped silently rather
                    // than failing the call.
                    if (f?.Content == null || f.Content.Length == 0 || string.IsNullOrWhiteSpace(f.Name))
                        continue;

                    request.AddFile("attachment", f.Content, f.Name);
                }
            }

            var response = _restClient.Execute(request);

            if (response.IsSuccessful && response.StatusCode == HttpStatusCode.Created)
            {
                // A missing body is replaced by "{}", so a 201 with no content still yields an
                // empty response object instead of null.
                var parsed = JsonConvert.DeserializeObject<BackMarketCareFolderMessageResponse>(response.Content ?? "{}");
                return ApiResult<BackMarketCareFolderMessageResponse>.Ok(parsed);
            }

            // FEHLER fall
            return ApiResult<BackMarketCareFolderMessageResponse>.Fail(
                $"HTTP {(int)response.StatusCode} {response.StatusDescription} {response.Content}");
        }

        /// <summary>
        /// With the default state of -1 no state filter is sent; any value of 0 or more is appended
        /// as the state query. Pages are requested from 1 upward until a page comes back empty or a
        /// request fails. After a failure the pages gathered so far are still returned.
        /// </summary>
        public List<BackMarketCareFolder> GetBackMarketCareFolders(int state = -1)
        {
            var allResults = new List<BackMarketCareFolder>();

            int page = 1;
            while (true)
            {
                string endpoint = $"/sav/?page={page}";
                if (state >= 0)
                    endpoint += $"&state={state}";

                var request = new RestRequest(endpoint, Method.Get);
                AddHeaders(request);

                var response = _restClient.Execute(request);
                var result = JsonConvert.DeserializeObject<BackMarketCareFoldersResponse>(response.Content);

                if (!response.IsSuccessful)
                {
                    Console.WriteLine($"Failed to get Care Folders (page {page}). Status code: {response.StatusCode}");
                    Console.WriteLine(response.Content);
                    break;
                }

                var data = result?.Results ?? new List<BackMarketCareFolder>();
                if (data.Count == 0)
                    break;

                allResults.AddRange(data);

                page++;
            }

            return allResults;
        }

        /// <summary>
        /// Unlike most readers here, this one throws on a non-successful response, with the status
        /// and body in the exception message.
        /// </summary>
        public BackMarketCareFolderDetail GetCareFolderDetail(int careFolderId)
        {
            var request = new RestRequest($"/sav/{careFolderId}", Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (!response.IsSuccessful)
                throw new Exception($"Request failed: {response.StatusCode}\n{response.Content}");

            return JsonConvert.DeserializeObject<BackMarketCareFolderDetail>(response.Content);
        }

        /// <summary>
        /// Returns the Results list of the message response. No success check is made, so the
        /// outcome depends on what the error body deserializes to.
        /// </summary>
        public List<BuyBackMessage> GetMessagesForBuyBackOrder(string orderId)
        {
            var request = new RestRequest($"/buyback/v1/orders/{orderId}/messages", Method.Get);

            AddHeaders(request);

            var response = _restClient.Execute(request);

            var orders = JsonConvert.DeserializeObject<BuyBackOrderMessagesResponse>(response.Content);
            return orders.Results;
        }

        /// <summary>
        /// Requests 100 orders per page and stops at the first page with no orders. The
        /// creationDate and status filters are added only when supplied, and the same filters
        /// repeat on every page.
        /// </summary>
        public List<BuyBackOrder> GetBuyBackOrders(DateTime? creationDate = null, string state = null)
        {
            var allReturns = new List<BuyBackOrder>();
            int page = 1;

            string endpoint = "/buyback/v1/orders";

            while (true)
            {
                var request = new RestRequest(endpoint, Method.Get);
                AddHeaders(request);

                request.AddQueryParameter("pageSize", "100");
                request.AddQueryParameter("page", page.ToString());

                if (creationDate.HasValue)
                    request.AddQueryParameter("creationDate", creationDate.Value.ToString("yyyy-MM-ddTHH:mm:ssZ"));

                if (!string.IsNullOrEmpty(state))
                    request.AddQueryParameter("status", state);

                var response = _restClient.Execute(request);
                var result = JsonConvert.DeserializeObject<BuyBackOrdersResponse>(response.Content);

                if (result.Orders == null || !result.Orders.Any())
                    break;

                allReturns.AddRange(result.Orders);
                page++;
            }

            return allReturns;
        }

        /// <summary>
        /// Returns null only when there is no response or no body; any other body, whatever the
        /// status, is deserialized as an order.
        /// </summary>
        public BuyBackOrder GetBuyBackOrder(string orderId)
        {
            var request = new RestRequest($"/buyback/v1/orders/{orderId}", Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);
            if (response == null || string.IsNullOrEmpty(response.Content))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<BuyBackOrder>(response.Content);
        }

        /// <summary>
        /// Same paging scheme as GetBuyBackOrders, 100 per page until an empty page, but filtered
        /// only by receivedDate. That date is formatted the same way, with no UTC conversion.
        /// </summary>
        public List<BuyBackOrder> GetBuyBackOrdersByReceivedDate(DateTime receivedDate)
        {
            var allReturns = new List<BuyBackOrder>();
            int page = 1;
            string endpoint = "/buyback/v1/orders";
            while (true)
            {
                var request = new RestRequest(endpoint, Method.Get);
                AddHeaders(request);
                request.AddQueryParameter("pageSize", "100");
                request.AddQueryParameter("page", page.ToString());
                request.AddQueryParameter("receivedDate", receivedDate.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                var response = _restClient.Execute(request);
                var result = JsonConvert.DeserializeObject<BuyBackOrdersResponse>(response.Content);
                if (result.Orders == null || !result.Orders.Any())
                    break;
                allReturns.AddRange(result.Orders);
                page++;
            }
            return allReturns;
        }

        /// <summary>
        /// A single request with no paging, so only what the endpoint returns in one response is
        /// seen.
        /// </summary>
        public List<BuyBackOrder> GetBuyBackOrderPendingReply()
        {
            var request = new RestRequest("/buyback/v1/orders/pending-reply", Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);
            var orders = JsonConvert.DeserializeObject<BuyBackOrdersResponse>(response.Content);

            return orders.Orders;
        }

        /// <summary>
        /// The reasons array is sent as the JSON property suspendReasons. The result is only logged
        /// to the console.
        /// </summary>
        public void SuspendBuyBackOrder(string orderId, string[] suspendReasons)
        {
            var request = new RestRequest($"/buyback/v1/orders/{orderId}/suspend", Method.Put);
            AddHeaders(request);

            var requestBody = new { suspendReasons };

            request.AddJsonBody(requestBody, "application/json");

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
            {
                Console.WriteLine("BuyBack order successfully suspended.");
            }
            else
            {
                Console.WriteLine($"Failed to suspend BuyBack order. Status code: {response.StatusCode}");
                Console.WriteLine(response.Content);
            }
        }

        /// <summary>
        /// A null message becomes an empty string and null files become an empty list, so the JSON
        /// body always carries both properties. Attachments are serialized inside the JSON rather
        /// than uploaded as files. On failure the numeric status, description and body form the
        /// failure text, trimmed in case the latter two are empty.
        /// </summary>
        public ApiResult<string> SendMessageBuyBack(string orderId, string message, List<FileStructure> files)
        {
            var request = new RestRequest($"buyback/v1/orders/{orderId}/messages", Method.Post);
            AddHeaders(request);

            var body = new
            {
                message = message ?? string.Empty,
                attachments = files ?? new List<FileStructure>()
            };

            request.AddJsonBody(body, "application/json");

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
                return ApiResult<string>.Ok(response.Content);

            var code = response.StatusCode;
            var desc = response.StatusDescription ?? "";
            var content = response.Content ?? "";

            var errorText = $"HTTP {(int)code} {desc} {content}".Trim();
            return ApiResult<string>.Fail(errorText);
        }

        /// <summary>
        /// Uses the v2 counter-offer endpoint. Price and comment are sent as form parameters, and
        /// each reason is added as a separate "reasons" parameter, so three reasons produce three
        /// entries with the same name. request.Reasons and request.Files must be non-null. A
        /// failure shows a message box, so this method needs a UI context.
        /// </summary>
        public bool MakeCounterOffer(string buybackOrderId, CounterOfferRequest request)
        {
            var requestSecond = new RestRequest($"/buyback/v2/orders/{buybackOrderId}/counter-offers", Method.Put);

            AddHeaders(requestSecond);

            // Parameter hinzufügen
            // Füge jeden Grund einzeln hinzu
            requestSecond.AddParameter("price", request.Price.ToString());
            requestSecond.AddParameter("comment", request.Comment);

            foreach (var reason in request.Reasons)
            {
                requestSecond.AddParameter("reasons", reason);
            }

            // Dateien hinzufügen (optional)
            for (int i = 0; i < request.Files.Count; i++)
            {
                // Uploaded files get generated names numbered from 1, so two files become
                // file1.jpg and file2.jpg whatever their real format.
                requestSecond.AddFile("files", request.Files[i], $"file{i + 1}.jpg");
            }

            var response = _restClient.Execute(requestSecond);

            if (response.IsSuccessful)
            {
                Console.WriteLine("Counteroffer made successfully.");
                return true;
            }
            else
            {
                MessageBox.Show($"Failed to make counteroffer. Details: " +
                        $"\nStatus code: {response.StatusCode} {response.StatusDescription} " +
                        $"\nContent: {response.Content} ");
                return false;
            }
            
        }

        /// <summary>
        /// Deserializes whatever body comes back without checking the status.
        /// </summary>
        public BackMarketOrder GetOrderByOrderId(string orderId)
        {
            var request = new RestRequest("/orders/" + orderId, Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);

            var order = JsonConvert.DeserializeObject<BackMarketOrder>(response.Content);

            return order;
        }

        /// <summary>
        /// Makes a preliminary GET to read the SKU of the first order line, because the update body
        /// needs it. The call throws if the order cannot be read or has no order lines. Only that
        /// first line's SKU is sent, even for multi-line orders.
        /// </summary>
        public void SetOrderToState(int state, string orderId)
        {
            string sku = GetOrderByOrderId(orderId).Orderlines[0].SKU.ToString();

            var request = new RestRequest("/orders/" + orderId, Method.Post);
            AddHeaders(request);

            var updateData = new
            {
                order_id = orderId,
                new_state = state,
                sku = sku
            };

            // The anonymous object's property names become the JSON field names, so order_id,
            // new_state and sku must stay spelled this way.
            request.AddBody(updateData);

            var response = _restClient.Execute(request);

            if (response.IsSuccessful == false)
            {
                MessageBox.Show($"Failed for SetOrderToState Status code: {response.StatusCode}");
                MessageBox.Show(response.Content);
            }
        }

        /// <summary>
        /// The filter ends in "&amp;" because GetOrdersOfAllPages appends the paging parameters
        /// directly after it.
        /// </summary>
        public List<BackMarketOrder> GetAllOrdersByState(int state)
        {
            return GetOrdersOfAllPages($"state={state}&");
        }

        // Fetches the orders page by page, 50 a page, until a page is not full.
        private List<BackMarketOrder> GetOrdersOfAllPages(string filter)
        {
            // Stops at a failed request, an empty body, a missing order list, or a page with fewer
            // than 50 orders. For example, 120 orders take three requests (50, 50, 20). Exactly
            // 100 orders take a third request that returns 0, which is below 50 and ends the loop.
            var allOrders = new List<BackMarketOrder>();
            int page = 1;

            while (true)
            {
                var request = new RestRequest($"/orders?{filter}page-size={50}&page={page}", Method.Get);
                AddHeaders(request);

                var response = _restClient.Execute(request);

                if (!response.IsSuccessful || string.IsNullOrEmpty(response.Content))
                    break;

                var orders = JsonConvert.DeserializeObject<OrdersResponse>(response.Content);

                if (orders?.Orders == null)
                    break;

                allOrders.AddRange(orders.Orders);

                if (orders.Orders.Count < 50)
                    break;

                page++;
            }

            return allOrders;
        }

        /// <summary>
        /// Passes an empty filter, so every order on the account is downloaded and the filtering is
        /// done locally. The cost grows with the total number of orders, not with the number of
        /// matches.
        /// </summary>
        public List<BackMarketOrder> GetAllCanceledOrders()
        {
            var allOrders = GetOrdersOfAllPages("");

            // Filtere alle Orders, bei denen mindestens eine orderline den State 4 hat
            var filteredOrders = allOrders
                .Where(order => order.Orderlines.Any(line => line.State == 4))
                .ToList();

            return filteredOrders;
        }
        /// <summary>
        /// Sends a bodiless PUT to the buyback validate endpoint; the result is only logged.
        /// </summary>
        public void PutOrderRequest(string orderId)
        {
            var request = new RestRequest($"/buyback/v1/orders/{orderId}/validate", Method.Put);
            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
            {
                Console.WriteLine("Order request successfully validated.");
            }
            else
            {
                Console.WriteLine($"Failed to validate order request. Status code: {response.StatusCode}");
                Console.WriteLine(response.Content);
            }
        }

        /// <summary>
        /// Always sends new_state 3 with the tracking number. Failures are only logged, so the
        /// caller gets no result.
        /// </summary>
        public void UpdateOrder(string orderId, string trackingNumber, string imei)
        {
            //Quelle: https://developer.backmarket.de/docs/update-order

            var request = new RestRequest($"/orders/{orderId}", Method.Post);

            AddHeaders(request);

            var updateData = new Dictionary<string, object>
            {
                { "order_id", orderId },
                { "new_state", 3 },
                { "tracking_number", trackingNumber },
            };
            // IMEI nur bei Bedarf ergänzen
            if (!string.IsNullOrWhiteSpace(imei))
            {
                // Only a non-blank IMEI is sent; otherwise the key is left out of the body
                // entirely instead of being sent empty.
                updateData.Add("imei", imei);
            }
            request.AddJsonBody(updateData, "application/json");

            var response = _restClient.Execute(request);

            if (!response.IsSuccessful)
            {
                Console.WriteLine($"Failed to update order. Status code: {response.StatusCode}");
                Console.WriteLine(response.Content);
            }
        }

        /// <summary>
        /// Resolves the SKU to a listing id by downloading every listing page, using the same
        /// trimmed, case-insensitive comparison as GetListingBySku. Returns false when no listing
        /// matches, otherwise the result of the update by id.
        /// </summary>
        public bool UpdateListingBySku(string sku, int quantity, string price = null)
        {
            var listing = GetAllListings().FirstOrDefault(x =>
                x.Sku?.Trim().ToLower() == sku?.Trim().ToLower());

            if (listing == null)
                return false;

            return UpdateListingByListingId(listing.Id, quantity, price);
        }

        /// <summary>
        /// Despite its name this reads the backbox competitor data for the listing and returns only
        /// the entry whose Market is exactly "DE". It returns null when the call fails or there is
        /// no such entry.
        /// </summary>
        public BackboxCompetitor GetListingByListingId(string listingId)
        {
            var request = new RestRequest($"/backbox/v1/competitors/" + listingId, Method.Get);

            AddHeaders(request);

            var response = _restClient.Execute(request);
            if (response.IsSuccessful)
            {
                var competitors = JsonConvert.DeserializeObject<List<BackboxCompetitor>>(response.Content);

                // Suche nach dem Eintrag mit market == "DE"
                return competitors.FirstOrDefault(c => c.Market == "DE");
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Pages 50 listings at a time and stops at a failed request or a short page. The default
        /// min_quantity of -5 is sent on every page, and ResetWholeInventory passes -1 instead. A
        /// failure on page 1 returns an empty list, not null.
        /// </summary>
        public List<BackMarketListing> GetAllListings(int minQuantity = -5)
        {
            var allListings = new List<BackMarketListing>();
            string endpoint = $"/listings?min_quantity={minQuantity}";
            int page = 1;

            while (true)
            {
                var uri = $"{endpoint}&page={page}" + $"&page-size={50}"; // max. Anzahl Produkte pro Seite
                var request = new RestRequest(uri, Method.Get);

                AddHeaders(request);

                var response = _restClient.Execute(request);

                if (!response.IsSuccessful)
                {
                    break;
                }

                var listings = JsonConvert.DeserializeObject<Listings>(response.Content);

                allListings.AddRange(listings.Results);

                if (listings.Results.Count < 50)
                {
                    break;
                }

                page++;
            }

            return allListings;
        }
        /// <summary>
        /// Sends the whole CSV text as one string property. The separator and quote characters
        /// declared here must match how the caller built the text; ResetWholeInventory uses ';' as
        /// its separator. On success the status code name is returned, and on failure a message
        /// starting with a fixed prefix.
        /// </summary>
        public string CreateOrUpdateListing(string csvContent)
        {
            
            var request = new RestRequest("listings", Method.Post);

            AddHeaders(request);

            var body = new
            {
                listings = csvContent,
                delimiter = "\"",
                separator = ";",
                encoding = "utf-8"
            };

            request.AddJsonBody(body, "application/json");

            var response = _restClient.Execute(request);

            if (!response.IsSuccessful)
            {
                return $"Failed to create or update listings. Status: {response.StatusCode}, Content: {response.Content}";
            }

            return response.StatusCode.ToString();
        }

        /// <summary>
        /// Quantity is always sent, price only when non-empty, so passing null changes the stock
        /// without touching the price. A failure is logged and reported as false.
        /// </summary>
        public bool UpdateListingByListingId(string listingId, int quantity, string price = null)
        {
            // Build request body
            var requestBody = new Dictionary<string, object>
            {
                {"quantity", quantity}
            };

            // Add price only if it is not null or empty
            if (!string.IsNullOrEmpty(price))
            {
                requestBody["price"] = price;
            }

            var request = new RestRequest($"/listings/{listingId}", Method.Post);
            AddHeaders(request);
            // The dictionary is serialized as the JSON request body, so its keys become the field
            // names.
            request.AddBody(requestBody);

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
            {
                return true;
            }
            else
            {
                Console.WriteLine($"Failed to update Listing {listingId}");
                return false;
            }
        }
        /// <summary>
        /// Sets only the "DE" market price, in EUR. The amount string is passed through unchanged.
        /// </summary>
        public void UpdateBuyBackListing(string buybackListingId, string price)
        {
            var request = new RestRequest($"/buyback/v1/listings/{buybackListingId}", Method.Put);
            AddHeaders(request);

            var requestBody = new UpdateBuyBackRequest
            {
                Prices = new Dictionary<string, MonetaryAmount>
                {
                    { "DE", new MonetaryAmount { Amount = price, Currency = "EUR" } }
                },
            };
            request.AddJsonBody(requestBody, "application/json");

            var response = _restClient.Execute(request);
        }

        /// <summary>
        /// Returns the full competitor list for a buyback listing, or null when the request fails.
        /// </summary>
        public List<BuyBackCompetitor> GetBuyBackCompetitor(string listingId)
        {
            var request = new RestRequest("/buyback/v1/competitors/" + listingId, Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (response.IsSuccessful)
            {
                var competitors = JsonConvert.DeserializeObject<List<BuyBackCompetitor>>(response.Content);
                return competitors;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the cursor pagination: after the first request, each page's Next value becomes
        /// the next request target. The loop ends when Next is empty or a request fails; a failure
        /// shows message boxes and keeps the listings gathered so far.
        /// </summary>
        public List<BuyBackListing> GetAllBuyBackListings()
        {
            var allListings = new List<BuyBackListing>();
            string nextUrl = null;

            do
            {
                var endpoint = "/buyback/v1/listings";

                if (!string.IsNullOrEmpty(nextUrl))
                {
                    endpoint = nextUrl; // Use the next URL from API pagination
                }

                var request = new RestRequest(endpoint, Method.Get);
                AddHeaders(request);

                var response = _restClient.Execute(request);

                var result = JsonConvert.DeserializeObject<BuyBackListingResponse>(response.Content);

                if (!response.IsSuccessful)
                {
                    MessageBox.Show($"Failed to retrieve listings. Status code: {response.StatusCode}");
                    MessageBox.Show(response.Content);
                    break;
                }

                allListings.AddRange(result.Results);

                nextUrl = result.Next;

            } while (!string.IsNullOrEmpty(nextUrl));

            return allListings;
        }

        /// <summary>
        /// The order id goes into the query string. Only the first delivery is returned; null means
        /// the request failed, the body was empty or no delivery was listed.
        /// </summary>
        public BackMarketShipment GetShipment(string orderId)
        {
            var request = new RestRequest("/shipping/v1/deliveries?order_id=" + orderId, Method.Get);
            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (!response.IsSuccessful || string.IsNullOrEmpty(response.Content))
                return null;

            var shipments = JsonConvert.DeserializeObject<ShipmentsReponse>(response.Content);

            return shipments?.Shipments?.FirstOrDefault();
        }

        /// <summary>
        /// Builds a CSV with a "sku;quantity" header and one "SKU;0" line per listing that has a
        /// SKU. For example, listings A and B produce "sku;quantity", "A;0" and "B;0". The CSV is
        /// sent in one CreateOrUpdateListing call.
        /// </summary>
        public ApiResult<string> ResetWholeInventory()
        {
            var listings = GetAllListings(-1);
            if (listings == null || listings.Count == 0)
                return ApiResult<string>.Fail("No listings found.");

            var builder = new StringBuilder();
            builder.AppendLine("sku;quantity");

            int count = 0;
            foreach (var listing in listings)
            {
                var sku = listing?.Sku;
                if (string.IsNullOrWhiteSpace(sku))
                    continue;

                builder.AppendLine(sku + ";0");
                count++;
            }

            if (count == 0)
                return ApiResult<string>.Fail("No SKUs found.");

            var result = CreateOrUpdateListing(builder.ToString());
            // Failure is detected by the message prefix that CreateOrUpdateListing returns, so
            // that text and this check must change together.
            if (result != null && result.StartsWith("Failed to create or update listings."))
                return ApiResult<string>.Fail(result);
            return ApiResult<string>.Ok(result);
        }

        /// <summary>
        /// The reason list in the response is not returned or stored; only a failure becomes
        /// visible, through message boxes.
        /// </summary>
        public void GetPossibleCounterOfferReasons(int orderId)
        {
            var request = new RestRequest($"/buyback/v1/orders/{orderId}/counter-offers/reasons", Method.Get);

            AddHeaders(request);

            var response = _restClient.Execute(request);

            if (response.IsSuccessful == false)
            {
                MessageBox.Show($"Failed for SendMessageBuyBack() Status code: {response.StatusCode}");
                MessageBox.Show(response.Content);
            }
        }
    }
}
