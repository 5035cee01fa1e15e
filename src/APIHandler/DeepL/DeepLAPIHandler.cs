/*
 * Sends texts to the DeepL translate endpoint, using the API key from the shared credentials file,
 * and returns the translations read from the response.
 */
using EigenbelegToolAlpha.APIHandler.DeepL.Responses;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.Config;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;

namespace EigenbelegToolAlpha.APIHandler.DeepL
{
    public class DeepLAPIHandler
    {
        private readonly string _apiKey;
        private readonly RestClient _restClient;
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["DeepLBaseUrl"] ?? "https://api.deepl.com";

        public DeepLAPIHandler()
        {
            var deepl = CredentialsLoader.Load("https://203.0.113.10/app.publish/credentials.json").Deepl;
            _apiKey = deepl.ApiKey;

            var options = new RestClientOptions(_baseUrl)
            {
                MaxTimeout = -1
            };

            _restClient = new RestClient(options);
        }

        /// <summary>
        /// Every request carries the key in DeepL's own authorization scheme and asks for
        /// German-language responses through Accept-Language.
        /// </summary>
        private void AddHeaders(RestRequest restRequest)
        {
            restRequest.AddHeader("Authorization", $"DeepL-Auth-Key {_apiKey}");
            restRequest.AddHeader("Accept-Language", "de-de");
            restRequest.AddHeader("Content-Type", $"application / json");
        }

        /// <summary>
        /// Posts all strings in one request together with the target language code and returns the
        /// Translations list taken from the deserialized response body.
        /// </summary>
        public List<Translation> TranslateText(string[] text, string targetLanguage)
        {
            var request = new RestRequest("/v2/translate", Method.Post);
            AddHeaders(request);

            var requestBody = new
            {
                text = text,
                target_lang = targetLanguage
            };
            // The anonymous object's property names, text and target_lang, become the body's keys
            // exactly as spelled.
            request.AddBody(requestBody);

            var response = _restClient.Execute(request);

            var parsedResponse = JsonConvert.DeserializeObject<TextTranslateResponse>(response.Content);
            return parsedResponse.Translations;
        }
    }
}
