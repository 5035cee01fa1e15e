/*
 * Uploads base64 image data to ImgBB and returns the hosted URL, or null when the upload fails.
 * One RestClient is built per handler and reused by each synchronous upload.
 */
using EigenbelegToolAlpha.APIHandler.ImgBB.Responses;
using Newtonsoft.Json;
using RestSharp;
using System.Net.Http;

namespace EigenbelegToolAlpha.APIHandler.ImgBB
{
    public class ImgBBAPIHandler
    {
        private readonly RestClient _restClient;
        private readonly string _apiKey = "YOUR_IMGBB_API_KEY";
        /// <summary>
        /// Field initializers run before the constructor body, so the client sees this value, and a
        /// missing ImgBBBaseUrl setting falls back to the public upload endpoint.
        /// </summary>
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["ImgBBBaseUrl"] ?? "https://api.imgbb.com/1/upload";

        public ImgBBAPIHandler()
        {
            var options = new RestClientOptions(_baseUrl)
            {
                MaxTimeout = -1
            };
            _restClient = new RestClient(options);
        }

        public string UploadImage(string base64Data)
        {
            var request = new RestRequest("", Method.Post);
            request.AddParameter("key", _apiKey);
            request.AddParameter("image", base64Data);

            var response = _restClient.Execute(request);

            // A non-success status or a null body gives null, and so does a reply without data or
            // url, through the null-conditional chain.
            if (response.IsSuccessful && response.Content != null)
            {
                var responseData = JsonConvert.DeserializeObject<ImgBBResponse>(response.Content);
                return responseData?.Data?.Url; // Die URL des Uploads
            }
            return null;
        }
    }
}
