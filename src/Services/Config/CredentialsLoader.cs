/*
 * Downloads a Credentials object over HTTP once, parses it with Newtonsoft.Json and keeps it in a
 * static field, so later calls return the same instance without a request. Each stage (download,
 * read, parse) wraps its failure in an InvalidOperationException naming that stage.
 */
using System;
using System.Net.Http;
using EigenbelegToolAlpha.Entities.Config;
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.Services.Config
{
    public static class CredentialsLoader
    {
        /// <summary>
        /// Null until a download succeeds; once set, Load returns it and ignores any url argument.
        /// </summary>
        private static Credentials _cached;

        // 👇 Konstruktorlose Methode, nur mit URL
        public static Credentials Load(string url = "https://203.0.113.10/app.publish/credentials.json")
        {
            if (_cached != null)
                return _cached;
            // The CredentialsUrl app setting overrides even an explicitly passed url; the
            // parameter is used only when the setting is absent.
            url = System.Configuration.ConfigurationManager.AppSettings["CredentialsUrl"] ?? url;

            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;

                try
                {
                    // Blocks on the task via Result; EnsureSuccessStatusCode turns a non-success
                    // status into an exception that the catch below wraps.
                    response = httpClient.GetAsync(url).Result;
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException($"Fehler beim Herunterladen der Credentials von: {url}", ex);
                }

                string json;

                try
                {
                    json = response.Content.ReadAsStringAsync().Result;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Fehler beim Lesen des JSON-Inhalts.", ex);
                }

                try
                {
                    // A JSON body of just null leaves _cached null, so the next call downloads
                    // again.
                    _cached = JsonConvert.DeserializeObject<Credentials>(json);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Fehler beim Deserialisieren der Credentials.", ex);
                }

                return _cached;
            }
        }
    }
}
