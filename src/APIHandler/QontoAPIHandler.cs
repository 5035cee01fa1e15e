using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.QontoAPI;
using EigenbelegToolAlpha.APIHandler.Qonto.Responses;
using QontoTransaction = EigenbelegToolAlpha.APIHandler.Qonto.QontoTransaction;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Globalization;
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

        string baseUrl = System.Configuration.ConfigurationManager.AppSettings["QontoBaseUrl"] ?? "https://thirdparty.qonto.com/v2";

        // Qonto liefert snake_case (amount_cents, settled_balance, bank_accounts ...)
        static readonly JsonSerializerSettings SnakeCase = new JsonSerializerSettings { ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() } };

        // Konto für den Wareneinkauf der Jalvizo
        public static string IbanPurchaseGoodsJalvizo = "YOUR_JALVIZO_PURCHASE_GOODS_IBAN";

        public QontoAPIHandler(bool jalvizo = false)
        {
            // Die Jalvizo hat einen eigenen Qonto Account
            if (jalvizo)
            {
                login = "YOUR_QONTO_LOGIN_JALVIZO";
                secretKey = "YOUR_QONTO_SECRET_KEY_JALVIZO";
            }
        }

        public async Task<QontoOrganization> GetOrganizationAndItsBankAccounts()
        {
            // A MaxTimeout of -1 disables the client timeout, so the call waits as long as the
            // server takes.
            var client = new RestClient(new RestClientOptions() { MaxTimeout = -1 });
            // The absolute URL here supplies the full address, so the client needs no base URL.
            var request = new RestRequest(baseUrl + "/organization", Method.Get);
            // Login and secret key are joined by a colon and sent as the header value, with no
            // scheme prefix.
            request.AddHeader("Authorization", login + ":" + secretKey);
            var response = await client.ExecuteAsync(request).ConfigureAwait(false);


            return JObject.Parse(response.Content)["organization"].ToObject<QontoOrganization>(JsonSerializer.Create(SnakeCase));
        }

        /// <summary>
        /// Alle Transaktionen aller Konten der Organisation, die ab <paramref name="since"/> gebucht wurden.
        /// </summary>
        public List<QontoTransaction> GetAllTransactions(DateTime since)
        {
            List<QontoTransaction> transactions = new List<QontoTransaction>();
            foreach (QontoBankAccount account in GetOrganizationAndItsBankAccounts().Result.BankAccounts)
            {
                transactions.AddRange(GetTransactionsSpecificAccount(account.Iban, since));
            }
            return transactions;
        }

        /// <summary>
        /// Die Transaktionen eines Kontos ab <paramref name="since"/>, Seite für Seite bis meta.next_page leer ist.
        /// </summary>
        public List<QontoTransaction> GetTransactionsSpecificAccount(string iban, DateTime since)
        {
            var client = new RestClient(new RestClientOptions() { MaxTimeout = -1 });
            List<QontoTransaction> transactions = new List<QontoTransaction>();
            int? page = 1;
            while (page != null)
            {
                // Query von Hand gebaut statt mit RestSharps Query-Parametern: die laden System.Web, und unter Mono liefert ConfigurationManager danach keine AppSettings mehr
                var request = new RestRequest(baseUrl + "/transactions?iban=" + Uri.EscapeDataString(iban)
                    + "&settled_at_from=" + Uri.EscapeDataString(since.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture))
                    + "&current_page=" + page, Method.Get);
                request.AddHeader("Authorization", login + ":" + secretKey);
                TransactionResponse response = JsonConvert.DeserializeObject<TransactionResponse>(client.Execute(request).Content, SnakeCase);
                transactions.AddRange(response.Transactions);
                page = response.Meta.NextPage;
            }
            return transactions;
        }
    }
}
