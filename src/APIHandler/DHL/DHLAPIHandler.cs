/*
 * Wraps two HTTP APIs behind one RestClient whose base URL is fixed at construction. The parcel
 * shipping API is authenticated on each request with Basic credentials plus an API key header. The
 * Deutsche Post postage API is authenticated with a bearer token kept in _accessTokenDP. With
 * usePost the constructor fetches that token at once, and ChargeWallet, InitializeShoppingCart and
 * CreateCheckout reuse it; CreateCheckout first opens a cart to get its order id. Failed calls
 * return null or default and write errors to the console instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EigenbelegToolAlpha.APIHandler.DHL.Responses;
using EigenbelegToolAlpha.Services.Config;
using Microsoft.VisualBasic.ApplicationServices;

namespace EigenbelegToolAlpha.APIHandler.DHL
{
    public class DHLAPIHandler
    {
        private readonly string _user;
        private readonly string _pass;
        private readonly string _apiKey;
        private readonly string _apiSecret;
        private readonly string _portoUser;
        private readonly string _portoPass;
        /// <summary>
        /// Bearer token for the postage endpoints; it is not readonly because GetAccessToken
        /// overwrites it on every successful call, which replaces the token the other postage
        /// methods send.
        /// </summary>
        private string _accessTokenDP;
        private readonly RestClient _restClient;
        /// <summary>
        /// A configured app setting wins over the hard-coded fallback; a missing setting yields
        /// null and selects the default.
        /// </summary>
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["DhlBaseUrl"] ?? "https://api-eu.dhl.com/parcel/de/";
        private readonly string _baseUrlPost = System.Configuration.ConfigurationManager.AppSettings["DhlPostBaseUrl"] ?? "https://api-eu.dhl.com/post/de";

        /// <summary>
        /// The usePost flag decides which API this instance can reach: shipping orders go to the
        /// parcel base URL, while the postage methods use relative paths resolved against the post
        /// base URL.
        /// </summary>
        public DHLAPIHandler(bool usePost = false)
        {
            var dhl = CredentialsLoader.Load("https://203.0.113.10/app.publish/credentials.json").Dhl;
            _user = dhl.User;
            _pass = dhl.Password;
            _apiKey = dhl.ApiKey;
            _apiSecret = dhl.ApiSecret;
            _portoUser = dhl.PortoUser;
            _portoPass = dhl.PortoPassword;

            if (usePost)
            {
                var optionsPost = new RestClientOptions(_baseUrlPost)
                {
                    MaxTimeout = -1
                };

                _restClient = new RestClient(optionsPost);
                // Fetching the token here may also top up the wallet (see GetAccessToken); if the
                // request fails the token stays null, and later postage calls send an empty bearer
                // value.
                _accessTokenDP = GetAccessToken();
                // Returning early keeps the parcel client below from replacing the post client,
                // since the readonly _restClient can only be assigned in the constructor.
                return;
            }

            var options = new RestClientOptions(_baseUrl)
            {
                MaxTimeout = -1
            };

            _restClient = new RestClient(options);
        }

        /// <summary>
        /// Posts the order serialized with Newtonsoft and returns the parsed response; a
        /// non-success status or an empty body returns null, and a body that is not valid JSON
        /// makes DeserializeObject throw.
        /// </summary>
        public ShipmentOrderResponse CreateShipment(DHLShipmentOrder shipmentOrder)
        {
            var request = PostRequest("shipping/v2/orders", Method.Post);
            AddAuthHeader(request);

            var jsonBody = JsonConvert.SerializeObject(shipmentOrder);
            request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful || string.IsNullOrEmpty(response.Content))
            {
                return null;
            }
            var parsedResponse = JsonConvert.DeserializeObject<EigenbelegToolAlpha.APIHandler.DHL.Responses.ShipmentOrderResponse>(response.Content);
            return parsedResponse;
        }

        /// <summary>
        /// Builds a request for a path under _baseUrl with the auth headers and one query parameter
        /// per dictionary entry; a null dictionary adds none.
        /// </summary>
        private RestRequest PostRequest(string url, Method method, Dictionary<string, string> queryParams = null)
        {
            var request = new RestRequest(_baseUrl + url, method);
            AddAuthHeader(request);

            if (queryParams != null)
            {
                foreach (var kvp in queryParams)
                {
                    request.AddQueryParameter(kvp.Key, kvp.Value);
                }
            }

            return request;
        }

        private void AddAuthHeader(RestRequest request)
        {
            // The header value is the Base64 of user and password joined by a colon, encoded as
            // ASCII; for example the pair a and b gives the text a:b, encoded as YTpi.
            var basicAuthToken = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes($"{_user}:{_pass}"));
            request.AddHeader("Authorization", $"Basic {basicAuthToken}");
            // A null key is sent as an empty header value rather than left out.
            request.AddHeader("dhl-api-key", _apiKey ?? "");
        }

        /// <summary>
        /// Exchanges the key, the secret and the postage account login for a token through a
        /// form-encoded client-credentials request, then stores and returns it; a failed request or
        /// a response without a token returns null and leaves the stored token unchanged.
        /// </summary>
        public string GetAccessToken()
        {
            var request = new RestRequest($"/shipping/im/v1/user", Method.Post);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "client_credentials");
            request.AddParameter("client_id", _apiKey);
            request.AddParameter("client_secret", _apiSecret);
            request.AddParameter("username", _portoUser);
            request.AddParameter("password", _portoPass);

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
            {
                return null;
            }

            var tokenResponse = JsonConvert.DeserializeObject<DeutschePostAccessTokenResponse>(response.Content);
            if (tokenResponse == null || string.IsNullOrEmpty(tokenResponse.AccessToken))
            {
                return null;
            }

            _accessTokenDP = tokenResponse.AccessToken;

            // WalletBalance is in cents, so 1000 means 10 €: a balance of 850 logs 8.5€ and
            // triggers a 10000-cent (100 €) top-up, which runs after the new token is stored so
            // that ChargeWallet can authenticate with it.
            if (tokenResponse.WalletBalance < 1000)
            {
                Console.WriteLine("⚠️ Warnung: Das Guthaben in der Portokasse ist unter 10€! Aktuelles Guthaben: " + (tokenResponse.WalletBalance / 100.0) + "€");
                ChargeWallet(10000);
            }

            return tokenResponse.AccessToken;
        }

        /// <summary>
        /// Sends the amount in cents as a query parameter with the stored bearer token; zero or
        /// negative amounts throw before any request is made, while a failed request is only
        /// logged.
        /// </summary>
        public void ChargeWallet(int amountInCents)
        {
            if (amountInCents <= 0)
                throw new ArgumentException("Der Betrag muss ein positiver Wert in Cent sein.");

            var request = new RestRequest($"/shipping/im/v1/app/wallet", Method.Put);
            request.AddHeader("Authorization", $"Bearer {_accessTokenDP}");
            request.AddHeader("Content-Type", "application/json");
            request.AddParameter("amount", amountInCents, ParameterType.QueryString);

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
                Console.WriteLine($"Fehler beim Aufladen: {response.StatusCode} - {response.Content}");

        }

        public DeutschePostCheckoutResponse CreateCheckout(Models.ShoppingCartPdfRequest requestPayload)
        {
            // Opening a cart first supplies the order id that the PDF checkout refers to; if that
            // step fails the id is null and the payload is still sent.
            requestPayload.ShopOrderId = InitializeShoppingCart();

            var request = new RestRequest($"/shipping/im/v1/app/shoppingcart/pdf", Method.Post);
            request.AddHeader($"Authorization", $"Bearer {_accessTokenDP}");
            request.AddHeader("Content-Type", "application/json");
            request.AddParameter("directCheckout", "true", ParameterType.QueryString);
            request.AddJsonBody(requestPayload);


            var response = _restClient.Execute(request);

            // Returns the parsed checkout, or default when the status fails, the body is empty or
            // the JSON cannot be parsed; parse errors are logged, not thrown.
            if (response.IsSuccessful && !string.IsNullOrEmpty(response.Content))
            {
                try
                {
                    var jsonResponse = JsonConvert.DeserializeObject<EigenbelegToolAlpha.APIHandler.DHL.Responses.DeutschePostCheckoutResponse>(response.Content);

                    return jsonResponse;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("JSON-Fehler: " + ex.Message);
                }
            }
            return default;
        }

        public string InitializeShoppingCart()
        {
            var request = new RestRequest($"/shipping/im/v1/app/shoppingcart", Method.Post);
            request.AddHeader($"Authorization", $"Bearer {_accessTokenDP}");

            var response = _restClient.Execute(request);

            if (response.IsSuccessful && !string.IsNullOrEmpty(response.Content))
            {
                try
                {
                    var jsonResponse = JObject.Parse(response.Content);
                    // Only the shopOrderId property is read; if it is absent the null-conditional
                    // yields null.
                    return jsonResponse["shopOrderId"]?.ToString();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("JSON-Fehler: " + ex.Message);
                }
            }
            return null;
        }

        public JObject GetCatalog(List<string> types)
        {

            // Unlike the other postage methods, this one requests a fresh token on every call,
            // which also replaces _accessTokenDP and may charge the wallet.
            var accessToken = GetAccessToken();

            var request = new RestRequest($"/shipping/im/v1/app/catalog", Method.Get);
            request.AddHeader($"Authorization", $"Bearer {accessToken}");

            if (types != null && types.Count > 0)
            {
                foreach (var type in types)
                {
                    // Each type becomes its own types query parameter, so the list a, b produces
                    // types=a&types=b; a null or empty list sends no filter.
                    request.AddParameter("types", type, ParameterType.QueryString);
                }
            }

            var response = _restClient.Execute(request);

            if (response.IsSuccessful && !string.IsNullOrEmpty(response.Content))
            {
                try
                {
                    var jsonResponse = JObject.Parse(response.Content);
                    return jsonResponse;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("JSON-Fehler: " + ex.Message);
                }
            }
            return null;
        }
    }
}
