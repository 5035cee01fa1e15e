using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.QontoAPI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace EigenbelegToolAlpha.APIHandler
{
    public class QontoAPIHandler 
    {
        HttpClient _httpClient;

        // Grundlegende Authentifizierungs Daten für den Qonto Account
        string login = "YOUR_QONTO_LOGIN";
        string secretKey = "YOUR_QONTO_SECRET_KEY";

        public QontoAPIHandler()
        {
        }

        public async Task<QontoOrganization> GetOrganizationAndItsBankAccounts()
        {
            // A MaxTimeout of -1 disables the client timeout, so the call waits as long as the
            // server takes.
            var client = new RestClient(new RestClientOptions("") { MaxTimeout = -1 });
            // The absolute URL here supplies the full address, so the client needs no base URL.
            var request = new RestRequest((System.Configuration.ConfigurationManager.AppSettings["QontoBaseUrl"] ?? "https://thirdparty.qonto.com/v2") + "/organization", Method.Get);
            // Login and secret key are joined by a colon and sent as the header value, with no
            // scheme prefix.
            request.AddHeader("Authorization", login + ":" + secretKey);
            await client.ExecuteAsync(request);


            return new QontoOrganization();
        }
    }
}
