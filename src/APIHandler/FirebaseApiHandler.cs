/*
 * Uploads a file to Firebase Storage and builds a download link for it. UploadFile posts the raw
 * bytes with a content type taken from the file extension. It reads the object name and download
 * token from the JSON answer and combines them with the base URL to form the link. A failed HTTP
 * call comes back as a failed ApiResult rather than an exception.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;

namespace EigenbelegToolAlpha.APIHandler
{
    /// <summary>
    /// Firebase Storage upload (https://firebasestorage.googleapis.com/v0/b/&lt;bucket&gt;): the file is posted as
    /// the object's media, and the answer's download token gives the public download URL.
    /// </summary>
    public class FirebaseApiHandler
    {
        /// <summary>
        /// Taken from the FirebaseBaseUrl app setting, or the built-in bucket address when that
        /// setting is missing. UploadFile uses the same value for the request and for the download
        /// link.
        /// </summary>
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["FirebaseBaseUrl"] ?? "https://firebasestorage.googleapis.com/v0/b/YOUR_FIREBASE_BUCKET";
        private readonly RestClient _restClient;

        public FirebaseApiHandler()
        {
            _restClient = new RestClient(new RestClientOptions(_baseUrl) { MaxTimeout = -1 });
        }

        /// <summary>
        /// The path becomes the object name, and its extension decides the content type.
        /// </summary>
        public ApiResult<FirebaseUpload> UploadFile(byte[] content, string path)
        {
            var request = new RestRequest("o", Method.Post);
            request.AddQueryParameter("uploadType", "media");
            // The path goes unencoded: a %2F in a request URI makes Mono's Uri reload the configuration without the appSettings.
            request.AddQueryParameter("name", path, false);
            // An unnamed body parameter sends the bytes themselves as the request body, not as a
            // form field.
            request.AddParameter(new BodyParameter("", content, MimeType(path)));

            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
                return ApiResult<FirebaseUpload>.Fail($"HTTP {(int)response.StatusCode} {response.Content}");

            var upload = JsonConvert.DeserializeObject<FirebaseUpload>(response.Content);
            // The name is escaped here, unlike in the request. For example "belege/r.pdf" becomes
            // "belege%2Fr.pdf", followed by alt=media and the token.
            upload.Url = $"{_baseUrl}/o/{Uri.EscapeDataString(upload.Name)}?alt=media&token={upload.DownloadTokens}";
            return ApiResult<FirebaseUpload>.Ok(upload);
        }

        /// <summary>
        /// Matching ignores case, so "Foto.JPG" gives image/jpeg. A path without an extension, or a
        /// null path, falls through to application/octet-stream.
        /// </summary>
        private static string MimeType(string path)
        {
            switch (Path.GetExtension(path)?.ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".pdf": return "application/pdf";
                default: return "application/octet-stream";
            }
        }
    }

    public class FirebaseUpload
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("downloadTokens")]
        public string DownloadTokens { get; set; }
        /// <summary>
        /// Not filled from JSON; UploadFile sets it after deserializing.
        /// </summary>
        public string Url { get; set; }
    }
}
