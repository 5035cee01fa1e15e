/*
 * Client for the Lexoffice public API. It creates contacts and finalized invoices and credit
 * notes, asks for the rendered document of a voucher, and downloads that file to disk. Every
 * request goes through NewRequest, which adds the bearer key, and the constructor flag picks which
 * of two keys is used. To get a PDF, first create the voucher, then pass its id to the matching
 * Render method, then pass the file id it returns to DownloadInvoiceFile. Create and render calls
 * throw on HTTP failure, while the download only logs the failure and returns false.
 */
using EigenbelegToolAlpha.Objects.LexOffice;
using EigenbelegToolAlpha.Objects.LexOffice.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.IO;

namespace EigenbelegToolAlpha.APIHandler
{
    /// <summary>
    /// Lexoffice public API (contacts, invoices, credit notes, rendered documents). The flag selects the
    /// second company's (Jalvizo) account.
    /// </summary>
    public class LexOfficeAPIHandler
    {
        private readonly RestClient _restClient;
        private readonly string _apiKey;
        /// <summary>
        /// Shared by all posts: C# property names go out in camel case, and null properties are
        /// left out of the JSON body.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// The flag only chooses the API key. The base URL comes from the LexOfficeBaseUrl app
        /// setting, with the public v1 address as fallback.
        /// </summary>
        public LexOfficeAPIHandler(bool useJalvizo = false)
        {
            _apiKey = useJalvizo ? "YOUR_LEXOFFICE_API_KEY_JALVIZO" : "YOUR_LEXOFFICE_API_KEY";
            _restClient = new RestClient(new RestClientOptions(System.Configuration.ConfigurationManager.AppSettings["LexOfficeBaseUrl"] ?? "https://api.lexoffice.io/v1") { MaxTimeout = -1 });
        }

        public ContactResponse CreateContact(Contact contact)
        {
            return Post<ContactResponse>("contacts", contact);
        }

        public InvoiceResponse CreateInvoice(Invoice invoice)
        {
            // finalize=true creates the invoice as a finished voucher, not as a draft.
            return Post<InvoiceResponse>("invoices?finalize=true", invoice);
        }

        public InvoiceResponse CreateCreditNote(Invoice invoice)
        {
            // Uses the same Invoice model as CreateInvoice, only against the credit-notes
            // resource.
            return Post<InvoiceResponse>("credit-notes?finalize=true", invoice);
        }

        /// <summary>
        /// Returns the document file id of the invoice, which DownloadInvoiceFile takes as fileId.
        /// </summary>
        public string RenderInvoiceDocument(string id)
        {
            return RenderDocument("invoices", id);
        }

        public string RenderCreditNote(string id)
        {
            return RenderDocument("credit-notes", id);
        }

        /// <summary>
        /// Writes the file to path and returns true. On an HTTP failure or an empty body it logs to
        /// the console and returns false, without throwing.
        /// </summary>
        public bool DownloadInvoiceFile(string fileId, string path, string accept = "*/*")
        {
            var request = NewRequest($"files/{fileId}", Method.Get);
            request.AddHeader("Accept", accept);
            var response = _restClient.Execute(request);
            if (!response.IsSuccessful || response.RawBytes == null)
            {
                Console.WriteLine($"Lexoffice Download fehlgeschlagen: {response.StatusCode} {response.Content}");
                return false;
            }
            // Overwrites any existing file at path.
            File.WriteAllBytes(path, response.RawBytes);
            return true;
        }

        private string RenderDocument(string voucherType, string id)
        {
            var response = _restClient.Execute(NewRequest($"{voucherType}/{id}/document", Method.Get));
            if (!response.IsSuccessful)
                throw new Exception($"Lexoffice {voucherType}/{id}/document: {response.StatusCode} {response.Content}");
            // Returns null when the answer has no documentFileId field.
            return JObject.Parse(response.Content)["documentFileId"]?.ToString();
        }

        private T Post<T>(string resource, object body)
        {
            var request = NewRequest(resource, Method.Post);
            request.AddStringBody(JsonConvert.SerializeObject(body, _jsonSettings), DataFormat.Json);
            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
                throw new Exception($"Lexoffice {resource}: {response.StatusCode} {response.Content}");
            // The answer body is deserialized into the response type chosen by the caller.
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        private RestRequest NewRequest(string resource, Method method)
        {
            var request = new RestRequest(resource, method);
            request.AddHeader("Authorization", $"Bearer {_apiKey}");
            return request;
        }
    }
}
