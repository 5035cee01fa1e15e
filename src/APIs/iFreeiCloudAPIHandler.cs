/*
 * Queries iFreeiCloud about a device by its IMEI. Post sends key, service and IMEI as form
 * parameters and returns the raw JSON, or null on an HTTP error. StatusCheck and
 * GetProductAttributes each parse that JSON into their own response type and copy out the fields
 * they need. Neither throws on a failed lookup: each returns its result object with default
 * values, which callers must recognise as "no data".
 */
using EigenbelegToolAlpha.APIHandler.iFreeiCloud.Responses;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Text.RegularExpressions;

namespace EigenbelegToolAlpha.APIs
{
    /// <summary>
    /// iFreeiCloud IMEI checks (https://api.ifreeicloud.co.uk): a POST of key, service and imei answered with
    /// {success, response, object:{…}}. The two service ids below name the checks the callers use.
    /// </summary>
    public class iFreeiCloudAPIHandler
    {
        private readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["iFreeiCloudBaseUrl"] ?? "https://api.ifreeicloud.co.uk";
        private const string ApiKey = "YOUR_IFREEICLOUD_API_KEY";
        private const string ServiceAllInOneBasicInfo = "all-in-one-basic-info";
        private const string ServiceModelColorStorage = "model-color-storage";
        private readonly RestClient _restClient;

        public iFreeiCloudAPIHandler()
        {
            _restClient = new RestClient(new RestClientOptions(_baseUrl) { MaxTimeout = -1 });
        }

        /// <summary>
        /// Returns null instead of throwing when the HTTP call fails, and logs the service, IMEI,
        /// status and body first.
        /// </summary>
        private string Post(string service, string imei)
        {
            var request = new RestRequest("", Method.Post);
            request.AddParameter("key", ApiKey);
            request.AddParameter("service", service);
            request.AddParameter("imei", imei);
            var response = _restClient.Execute(request);
            if (!response.IsSuccessful)
            {
                Console.WriteLine($"iFreeiCloud {service} {imei}: {(int)response.StatusCode} {response.Content}");
                return null;
            }
            return response.Content;
        }

        /// <summary>Find My iPhone and blacklist flags; RequestSuccessful stays false when the check failed.</summary>
        public iFreeiCloudStatus StatusCheck(string imei)
        {
            var status = new iFreeiCloudStatus();
            string content = Post(ServiceAllInOneBasicInfo, imei);
            // Null content (a failed call) skips deserialization, so the check below ends in the
            // empty status.
            var parsed = content == null ? null : JsonConvert.DeserializeObject<AllInOneBasicInfoResponse>(content);
            // A transport success is not enough: the JSON must also have success true and a
            // non-null object.
            if (parsed?.Success != true || parsed.Object == null)
                return status;

            status.RequestSuccessful = true;
            status.FindMyPhone = parsed.Object.FmiON;
            // Read straight from the raw JSON rather than from the typed response. Only the exact
            // text "Blacklisted", in any letter case, counts; a missing field counts as not
            // blacklisted.
            status.Blacklist = string.Equals((string)JObject.Parse(content)["object"]?["blacklistStatus"], "Blacklisted", StringComparison.OrdinalIgnoreCase);
            return status;
        }

        /// <summary>Model, storage (GB as a number), colour; Storage 0 and Model null when the lookup failed.</summary>
        public ProductAttributes GetProductAttributes(string imei)
        {
            var attributes = new ProductAttributes();
            string content = Post(ServiceModelColorStorage, imei);
            var parsed = content == null ? null : JsonConvert.DeserializeObject<ModelColorStorageResponse>(content);
            if (parsed?.Success != true || parsed.Object == null)
                return attributes;

            // Takes the first number followed by GB or TB from the capacity text; a missing
            // capacity is treated as empty text.
            var match = Regex.Match(parsed.Object.Capacity ?? "", @"(\d+)\s*(GB|TB)", RegexOptions.IgnoreCase);
            // Worked examples: "256GB" gives 256, "1 TB" gives 1 × 1024 = 1024, and text without a
            // unit gives 0.
            attributes.Storage = !match.Success ? 0 : int.Parse(match.Groups[1].Value) * (match.Groups[2].Value.ToUpper() == "TB" ? 1024 : 1);
            attributes.Model = parsed.Object.Model;
            // Takes Color first and falls back to Colour when Color is null.
            attributes.Color = parsed.Object.Color ?? parsed.Object.Colour;
            return attributes;
        }
    }
}
