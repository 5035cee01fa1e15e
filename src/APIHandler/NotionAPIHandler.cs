/*
 * Reads every row of two kinds of Notion database through the Notion REST API and turns each page
 * into a flat entry object. Each public query method posts to the database's query endpoint and
 * follows the pagination cursor until the API reports no more pages. It passes each page's results
 * to its matching private converter. All instances share one static HttpClient whose default
 * headers the constructor sets, so those headers go with every request from any instance. Failures
 * are written to the console and reach the caller as null rather than as an exception.
 */
using EigenbelegToolAlpha.Objects.NotionAPI;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace EigenbelegToolAlpha.APIHandler
{
    public class NotionAPIHandler
    {
        // HttpClient statisch initialisieren
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Sent by the constructor as the bearer credential on every request.
        /// </summary>
        private readonly string integrationToken = "<NOTION_INTEGRATION_TOKEN>";

        /// <summary>
        /// Because httpClient is static, each construction rewrites the shared default headers. At
        /// least one handler must be constructed before a query for requests to carry
        /// authorization.
        /// </summary>
        public NotionAPIHandler()
        {
            // Initialisieren der Authorization und der Header-Werte im Konstruktor
            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", integrationToken);
            // Removing first keeps exactly one version value. Add on a custom header that already
            // exists appends a value, so without this each new instance would add one more.
            httpClient.DefaultRequestHeaders.Remove("Notion-Version");
            httpClient.DefaultRequestHeaders.Add("Notion-Version", "2022-06-28");
        }

        /// <summary>
        /// Returns every page of the database as DatabaseEntryDebtCapital, or null if any request
        /// returns a non-success status or throws HttpRequestException. In that case, entries
        /// already collected from earlier pages are discarded.
        /// </summary>
        public List<DatabaseEntryDebtCapital> QueryDatabaseDebtCapital(string databaseId)
        {
            // Die Notion API-Endpunkt zur Abfrage einer Datenbank
            string url = $"{System.Configuration.ConfigurationManager.AppSettings["NotionBaseUrl"] ?? "https://api.notion.com/v1"}/databases/{databaseId}/query";

            try
            {
                var entries = new List<DatabaseEntryDebtCapital>();
                string cursor = null;
                do
                {
                // No filter or sort is sent; each page after the first starts at the cursor that
                // the page before returned.
                var jsonContent = new StringContent(JsonConvert.SerializeObject(cursor == null ? (object)new { } : new { start_cursor = cursor }), Encoding.UTF8, "application/json");
                // Blocks until the response arrives; an exception other than HttpRequestException
                // passes out of the catch below.
                var response = httpClient.PostAsync(url, jsonContent).GetAwaiter().GetResult();

                if (response.IsSuccessStatusCode)
                {
                    string result = response.Content.ReadAsStringAsync().Result;
                    var queryResult = JsonConvert.DeserializeObject<NotionQueryResultDebtCapital>(result);
                    entries.AddRange(ConvertToDatabaseEntriesDebtCapital(queryResult.Results));
                    // Example: the first page returns HasMore true with a next cursor, so the next
                    // request sends that cursor as start_cursor. When a page returns HasMore
                    // false, the cursor becomes null and the loop ends.
                    cursor = queryResult.HasMore ? queryResult.NextCursor : null;
                }
                else
                {
                    var errorContent = response.Content.ReadAsStringAsync().Result;
                    Console.WriteLine($"Error: {response.StatusCode} - {response.ReasonPhrase}");
                    Console.WriteLine($"Response Content: {errorContent}");
                    return null;
                }
                } while (cursor != null);
                return entries;
            }
            catch (HttpRequestException e)
            {
                Console.WriteLine("\nException Caught!");
                Console.WriteLine("Message :{0} ", e.Message);
                return null;
            }
        }
        /// <summary>
        /// Maps each page to one entry, keeping input order. Each of the three fields becomes null
        /// when its property or the inner date or select value is missing, so a page with none of
        /// them set still yields an entry.
        /// </summary>
        private List<DatabaseEntryDebtCapital> ConvertToDatabaseEntriesDebtCapital(List<NotionPageDebtCapital> pages)
        {
            var entries = new List<DatabaseEntryDebtCapital>();
            foreach (var page in pages)
            {
                var entry = new DatabaseEntryDebtCapital();
                if (page.Properties.Datum != null && page.Properties.Datum.Date != null)
                {
                    entry.Auftragsdatum = Convert.ToDateTime(page.Properties.Datum.Date.Start);
                }
                else
                {
                    entry.Auftragsdatum = null;
                }

                if (page.Properties.Institut != null && page.Properties.Institut.Select != null)
                {
                    // Institut and Betrag both take the selected option's display name, so Betrag
                    // stays the text chosen in Notion, not a number.
                    entry.Institut = page.Properties.Institut.Select.Name;
                }
                else
                {
                    entry.Institut = null;
                }

                if (page.Properties.Betrag != null && page.Properties.Betrag.Select != null)
                {
                    entry.Betrag = page.Properties.Betrag.Select.Name;
                }
                else
                {
                    entry.Betrag = null;
                }

                entries.Add(entry);

            }
            return entries;
        }



        /// <summary>
        /// Same paging, null-on-failure and console logging as the debt capital query. It
        /// deserializes into NotionQueryResult and uses the repair-management mapping.
        /// </summary>
        public List<DatabaseEntry> QueryDatabaseRepairManagement(string databaseId)
        {
            // Die Notion API-Endpunkt zur Abfrage einer Datenbank
            string url = $"{System.Configuration.ConfigurationManager.AppSettings["NotionBaseUrl"] ?? "https://api.notion.com/v1"}/databases/{databaseId}/query";

            try
            {
                var entries = new List<DatabaseEntry>();
                string cursor = null;
                do
                {
                var jsonContent = new StringContent(JsonConvert.SerializeObject(cursor == null ? (object)new { } : new { start_cursor = cursor }), Encoding.UTF8, "application/json");
                var response = httpClient.PostAsync(url, jsonContent).GetAwaiter().GetResult();

                if (response.IsSuccessStatusCode)
                {
                    string result = response.Content.ReadAsStringAsync().Result;
                    var queryResult = JsonConvert.DeserializeObject<NotionQueryResult>(result);
                    entries.AddRange(ConvertToDatabaseEntriesRepairManagement(queryResult.Results));
                    cursor = queryResult.HasMore ? queryResult.NextCursor : null;
                }
                else
                {
                    var errorContent = response.Content.ReadAsStringAsync().Result;
                    Console.WriteLine($"Error: {response.StatusCode} - {response.ReasonPhrase}");
                    Console.WriteLine($"Response Content: {errorContent}");
                    return null;
                }
                } while (cursor != null);
                return entries;
            }
            catch (HttpRequestException e)
            {
                Console.WriteLine("\nException Caught!");
                Console.WriteLine("Message :{0} ", e.Message);
                return null;
            }
        }
        /// <summary>
        /// Only Auftragsdatum and Rechnungsbetrag are set to null explicitly. IstReparatur,
        /// VerbauteTeile and Status keep whatever a new DatabaseEntry holds when their property or
        /// its value is missing.
        /// </summary>
        private List<DatabaseEntry> ConvertToDatabaseEntriesRepairManagement(List<NotionPage> pages)
        {
            var entries = new List<DatabaseEntry>();
            foreach (var page in pages)
            {
                var entry = new DatabaseEntry();
                if (page.Properties.Auftragsdatum != null && page.Properties.Auftragsdatum.Date != null)
                {
                    entry.Auftragsdatum = Convert.ToDateTime(page.Properties.Auftragsdatum.Date.Start);
                }
                else
                {
                    entry.Auftragsdatum = null;
                }

                if (page.Properties.Rechnungsbetrag != null && page.Properties.Rechnungsbetrag.Select != null)
                {
                    entry.Rechnungsbetrag = page.Properties.Rechnungsbetrag.Select.Name;
                }
                else
                {
                    entry.Rechnungsbetrag = null;
                }

                if (page.Properties.IstReparatur != null && page.Properties.IstReparatur.Select != null)
                {
                    // Only the exact option name "Yes" gives true. Any other name, such as "No" or
                    // "yes", gives false.
                    entry.IstReparatur = page.Properties?.IstReparatur.Select.Name == "Yes" ? true : false;
                }

                if (page.Properties.VerbauteTeile != null && page.Properties.VerbauteTeile.Select != null)
                {
                    entry.VerbauteTeile = page.Properties.VerbauteTeile.Select.Name;
                }

                if (page.Properties.Status != null && page.Properties.Status.Status != null)
                {
                    // A Notion status property nests its option one level deeper than a select, so
                    // the name is read from Status.Status.
                    entry.Status = page.Properties.Status.Status.Name;
                }

                entries.Add(entry);

            }
            return entries;
        }


    }
}
