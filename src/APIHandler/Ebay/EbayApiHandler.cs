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

        private void AddHeaders(RestRequest restRequest)
        {
            string token = new DBManager().ExecuteQueryWithResultString("Config", "Nummer", "Typ", "EbayApiToken");
            restRequest.AddHeader("Authorization", "Bearer " + token);
            restRequest.AddHeader("Accept", "application/json");
        }

        /// <summary>
        /// The orders not yet shipped in full (fulfilment status NOT_STARTED or IN_PROGRESS), all pages.
        /// Null when eBay refuses a call (e.g. an expired token). The callers pass markAsSyncedToCF false;
        /// the code shows nothing else for it, so it changes nothing.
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
    }
}
