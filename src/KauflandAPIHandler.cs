/*
 * Wraps a marketplace seller REST API for tickets, invoices, orders, order units and inventory
 * units. Each request is built as an HttpRequestMessage and signed by AddHeaders, which computes
 * an HMAC-SHA256 over the method, the full URL, the body and a Unix timestamp. Requests then go
 * through one shared HttpClient and block on .Result. The list endpoints page with limit and
 * offset until the pagination total or a short page is reached. Most failures are only written to
 * the console and come back as partial lists, null, false or an empty string; PostTicketMessage
 * instead returns an ApiResult.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.BackMarket;
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using EigenbelegToolAlpha.APIHandler.Kaufland.Responses;
using HtmlAgilityPack;
using Newtonsoft.Json;


/// <summary>
/// Every method reuses the same HttpClient and blocks on .Result instead of awaiting, so each
/// public call completes its HTTP round trips before it returns.
/// </summary>
public class KauflandAPIHandler
{
    /// <summary>
    /// Created once in the constructor and shared by every request this instance sends.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Read once, at type initialisation, from the "KauflandBaseUrl" AppSettings key, with a
    /// built-in address used when the key is absent. Most methods append their path straight to
    /// this value, so a trailing slash here would produce a double slash; only PostTicketMessage
    /// trims it.
    /// </summary>
    private static readonly string _baseUrl = System.Configuration.ConfigurationManager.AppSettings["KauflandBaseUrl"] ?? "https://sellerapi.kaufland.com/v2";
    /// <summary>
    /// Sent as a header with every request.
    /// </summary>
    private const string _clientKey = "YOUR_CLIENT_KEY";
    /// <summary>
    /// Used only as the HMAC key in GenerateHmacSignature; it is never sent itself.
    /// </summary>
    private const string _secretKey = "YOUR_SECRET_KEY";

    public KauflandAPIHandler()
    {
        _httpClient = new HttpClient();
    }

    /// <summary>
    /// Must run after the URL and body are final, because the signature covers that exact URL
    /// string, query included, and that exact body text. One timestamp in seconds is used for both
    /// the header and the signature, so the two always agree.
    /// </summary>
    private void AddHeaders(HttpRequestMessage request, string method, string uri, string body)
    {
        var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
        request.Headers.Add("Shop-Client-Key", _clientKey);
        request.Headers.Add("Shop-Timestamp", timestamp);
        request.Headers.Add("Shop-Signature", GenerateHmacSignature(method, uri, body, timestamp, _secretKey));
        request.Headers.Add("User-Agent", "Inhouse_development");
    }

    /// <summary>
    /// Joins the four parts with newlines; for a GET with an empty body this gives
    /// "GET\n&lt;url&gt;\n\n&lt;timestamp&gt;", with two newlines in a row. BitConverter yields
    /// uppercase hex pairs separated by dashes, so removing the dashes leaves 64 uppercase hex
    /// characters for the 32-byte SHA-256 hash.
    /// </summary>
    private string GenerateHmacSignature(string method, string uri, string body, string timestamp, string secretKey)
    {
        var data = string.Join("\n", new[] { method, uri, body, timestamp });
        using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
        {
            return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "");
        }
    }

    #region Tickets

    /// <summary>
    /// Only HTTP 201 Created counts as success; any other status, including 200, becomes a Fail
    /// result carrying the status and the response body. A blank ticketId is rejected before any
    /// request is sent, and a null text is sent as an empty string.
    /// </summary>
    public EigenbelegToolAlpha.APIHandler.ApiResult<string> PostTicketMessage(string ticketId, string text, List<FileStructure> files, bool interimNotice = false)
    {
        if (string.IsNullOrWhiteSpace(ticketId))
        {
            return EigenbelegToolAlpha.APIHandler.ApiResult<string>.Fail("ticketId is empty");
        }

        var endpoint = $"/tickets/{ticketId}/messages";
        // Trimming keeps a base URL configured with a trailing slash from producing "//tickets".
        var url = _baseUrl.TrimEnd('/') + endpoint;

        var body = new
        {
            text = text ?? string.Empty,
            interim_notice = interimNotice,
            files = BuildFiles(files)
        };

        // The same serialized string is used as the request content and as the signed body, so the
        // signature matches the bytes sent.
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(body);

        var content = new StringContent(json, Encoding.UTF8, "application/json");
        var request = new HttpRequestMessage(HttpMethod.Post, url);

        request.Content = content;
        AddHeaders(request, "POST", url, json);

        HttpResponseMessage response = null;
        try
        {
            // An exception thrown while sending, wrapped by .Result, is caught, and its message is
            // returned in the Fail result instead of propagating.
            response = _httpClient.SendAsync(request).Result;
        }
        catch (Exception ex)
        {
            return EigenbelegToolAlpha.APIHandler.ApiResult<string>.Fail($"Request failed: {ex.Message}");
        }

        // The body is read before the status check so that a failure message can include the
        // server's error text.
        var text2 = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;

        if (response.StatusCode == System.Net.HttpStatusCode.Created)
        {
            return EigenbelegToolAlpha.APIHandler.ApiResult<string>.Ok(text2);
        }

        // Produces text such as "HTTP 400 Bad Request" followed by the raw response body.
        return EigenbelegToolAlpha.APIHandler.ApiResult<string>.Fail($"HTTP {(int)response.StatusCode} {response.ReasonPhrase} {text2}");
    }

    /// <summary>
    /// Never returns null, so "files" always serializes as a JSON array, which is empty when
    /// nothing qualifies. Null entries, blank names and empty contents are skipped silently. A file
    /// "a.png" becomes an entry with mime_type "image/png" and file "data:image/png;base64,…", so
    /// the MIME type appears twice.
    /// </summary>
    private List<object> BuildFiles(List<FileStructure> files)
    {
        var result = new List<object>();

        if (files == null)
        {
            return result;
        }

        foreach (var item in files)
        {
            if (item == null || string.IsNullOrWhiteSpace(item.Name))
            {
                continue;
            }

            if (item.Content == null || item.Content.Length == 0)
            {
                continue;
            }

            var mimeType = GetMimeTypeByName(item.Name);
            var base64 = Convert.ToBase64String(item.Content);

            result.Add(new
            {
                name = item.Name,
                mime_type = mimeType,
                file = $"data:{mimeType};base64,{base64}"
            });
        }

        return result;
    }

    /// <summary>
    /// The extension is lowercased, so "Scan.JPG" maps to image/jpeg. A name without an extension
    /// gives an empty string from Path.GetExtension and, like any unlisted extension, falls through
    /// to application/octet-stream.
    /// </summary>
    private string GetMimeTypeByName(string fileName)
    {
        var ext = Path.GetExtension(fileName)?.ToLowerInvariant();
        if (ext == ".jpg" || ext == ".jpeg") return "image/jpeg";
        if (ext == ".png") return "image/png";
        if (ext == ".gif") return "image/gif";
        if (ext == ".pdf") return "application/pdf";
        if (ext == ".txt") return "text/plain";
        if (ext == ".csv") return "text/csv";
        if (ext == ".zip") return "application/zip";
        return "application/octet-stream";
    }

    /// <summary>
    /// Follows offset paging until the pagination total is reached. With limit 30 and total 65 it
    /// requests offsets 0, 30 and 60, then offset becomes 90, which is not below 65, so it stops
    /// after three requests. A non-success status returns the tickets gathered so far rather than
    /// throwing.
    /// </summary>
    public List<KauflandTicket> GetKauflandTickets(List<string> statuses = null, int limit = 30)
    {
        var allTickets = new List<KauflandTicket>();
        int offset = 0;
        bool hasMore = true;

        while (hasMore)
        {
            var queryParams = new List<string>
            {
                $"limit={limit}",
                $"offset={offset}"
            };

            // Each status becomes its own repeated pair, so ["a","b"] adds
            // "status[]=a&status[]=b". A null or empty list adds no filter.
            if (statuses != null && statuses.Any())
                queryParams.AddRange(statuses.Select(s => "status[]=" + s));

            string endpoint = "/tickets?" + string.Join("&", queryParams);
            string url = _baseUrl + endpoint;

            var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
            AddHeaders(request, "GET", url, string.Empty);

            var response = _httpClient.SendAsync(request).Result;

            if (!response.IsSuccessStatusCode)
            {
                Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
                return allTickets;
            }

            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandTicketResponse>(json);

            if (result?.Data != null)
                allTickets.AddRange(result.Data);

            // Check if we need to fetch more
            if (result?.Pagination != null)
            {
                // The offset advances by limit whatever the page held; only the reported total
                // decides whether another request follows. A response without pagination ends the
                // loop after one page.
                offset += limit;
                hasMore = offset < result.Pagination.Total;
            }
            else
            {
                hasMore = false;
            }
        }

        return allTickets;
    }

    /// <summary>
    /// Asks the server to embed the buyer, product, messages, order units and files in one response
    /// by repeating the embedded parameter. Returns null on a non-success status. ticketId is
    /// inserted unchecked, unlike in PostTicketMessage.
    /// </summary>
    public KauflandTicketDetail GetKauflandTicketDetail(string ticketId)
    {
        var embeddedParams = new List<string>
        {
            "embedded=buyer",
            "embedded=product",
            "embedded=messages",
            "embedded=order_units",
            "embedded=files"
        };

        string endpoint = $"/tickets/{ticketId}?" + string.Join("&", embeddedParams);
        string url = _baseUrl + endpoint;

        var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
        AddHeaders(request, "GET", url, string.Empty);
        var response = _httpClient.SendAsync(request).Result;

        if (!response.IsSuccessStatusCode)
        {
            Console.WriteLine($"Fehler beim Abruf von Ticket {ticketId}: {response.StatusCode}");
            return null;
        }

        var json = response.Content.ReadAsStringAsync().Result;
        var result = Newtonsoft.Json.JsonConvert.DeserializeObject<KauflandTicketDetailResponse>(json);
        return result?.Data;
    }

    #endregion

    #region Order-Invoices

    /// <summary>
    /// Reads the whole file into memory and sends it as plain base64, without the data-URI prefix
    /// that BuildFiles adds. The MIME type is always application/pdf whatever the extension.
    /// Returns false if the file does not exist (no request is sent) or if the status is not
    /// success.
    /// </summary>
    public bool UploadOrderInvoice(string orderId, string filePath)
    {
        if (!File.Exists(filePath))
        {
            Console.WriteLine($"Fehler: Datei {filePath} existiert nicht.");
            return false;
        }

        string fileName = Path.GetFileName(filePath);
        byte[] fileBytes = File.ReadAllBytes(filePath);
        string base64File = Convert.ToBase64String(fileBytes);

        var bodyObj = new
        {
            name = fileName,
            mime_type = "application/pdf",
            file = base64File
        };

        string endpoint = $"/order-invoices/{orderId}";
        string url = _baseUrl + endpoint;

        string json = JsonConvert.SerializeObject(bodyObj);
        var content = new StringContent(json, Encoding.UTF8, "application/json");

        var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = content
        };

        AddHeaders(request, "POST", url, json);

        var response = _httpClient.SendAsync(request).Result;
        if (!response.IsSuccessStatusCode)
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
            return false;
        }

        Console.WriteLine($"Rechnung für Bestellung {orderId} erfolgreich hochgeladen.");
        return true;
    }

    #endregion Order-Invoices

    #region Order-Units

    /// <summary>
    /// trackingNumbers goes out as one string field, as given. The outcome is only written to the
    /// console; the method returns nothing.
    /// </summary>
    public void MarkOrderUnitAsSent(long idOrderUnit, string trackingNumbers, string carrierCode)
    {
        string endpoint = $"/order-units/{idOrderUnit}/send";
        string url = _baseUrl + endpoint;

        var bodyObj = new
        {
            tracking_numbers = trackingNumbers,
            carrier_code = carrierCode
        };

        string json = JsonConvert.SerializeObject(bodyObj);
        var content = new StringContent(json, Encoding.UTF8, "application/json");

        // The method text here and the "PATCH" passed to AddHeaders must match, since the method
        // name is part of the signed string.
        var request = new HttpRequestMessage(new HttpMethod("PATCH"), url)
        {
            Content = content
        };

        AddHeaders(request, "PATCH", url, json);

        var response = _httpClient.SendAsync(request).Result;
        if (!response.IsSuccessStatusCode)
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
            return;
        }

        Console.WriteLine($"Erfolgreich: Order Unit {idOrderUnit} als versendet markiert.");
    }

    #endregion Order-Units

    #region Orders
    /// <summary>
    /// Uses the same limit, offset and total paging as GetKauflandTickets, restricted by the
    /// storefront parameter. On a non-success status it returns the orders collected so far.
    /// </summary>
    public List<KauflandOrder> GetKauflandOrders(string storefront = "de", int limit = 30)
    {
        var allOrders = new List<KauflandOrder>();
        int offset = 0;
        bool hasMore = true;

        while (hasMore)
        {
            var queryParams = new List<string>
            {
                $"storefront={storefront}",
                $"limit={limit}",
                $"offset={offset}"
            };

            string endpoint = "/orders?" + string.Join("&", queryParams);
            string url = _baseUrl + endpoint;

            var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
            AddHeaders(request, "GET", url, string.Empty);

            var response = _httpClient.SendAsync(request).Result;
            if (!response.IsSuccessStatusCode)
            {
                Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
                return allOrders;
            }

            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandOrderResponse>(json);

            if (result?.Data != null)
                allOrders.AddRange(result.Data);

            if (result?.Pagination != null)
            {
                offset += limit;
                hasMore = offset < result.Pagination.Total;
            }
            else
            {
                hasMore = false;
            }
        }

        return allOrders;
    }


    /// <summary>
    /// Returns null both for a non-success status and for a body that fails to deserialize. Unlike
    /// the list methods, parse exceptions are caught here.
    /// </summary>
    public KauflandOrder GetKauflandOrder(string orderId)
    {
        string endpoint = $"/orders/{orderId}";
        string url = _baseUrl + endpoint;

        var request = new HttpRequestMessage(HttpMethod.Get, url);
        AddHeaders(request, "GET", url, string.Empty);

        var response = _httpClient.SendAsync(request).Result;

        if (!response.IsSuccessStatusCode)
        {
            Console.WriteLine($"Fehler beim Abrufen der Bestellung {orderId}: {response.StatusCode} - {response.ReasonPhrase}");
            return null;
        }

        var json = response.Content.ReadAsStringAsync().Result;

        try
        {
            var result = JsonConvert.DeserializeObject<KauflandSingleOrderResponse>(json);
            return result?.Data;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Fehler beim Parsen der Bestellung {orderId}: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Runs two full paged fetches: first the order units with the given status, grouped by
    /// IdOrder, then every order of the storefront. Only orders that have at least one matching
    /// unit are kept, and their OrderUnits are replaced by just those units. Example: units U1 and
    /// U2 belong to order A, U3 to B, and the orders are A, B and C; the result is A with U1 and
    /// U2, then B with U3, and C is dropped. The result keeps the order of GetKauflandOrders.
    /// </summary>
    public List<KauflandOrder> GetFilteredKauflandOrders(string status, string storefront = "de", int limit = 30)
    {
        var filteredOrders = new List<KauflandOrder>();

        // Hole alle OrderUnits mit dem angegebenen Status, gruppiert nach Bestellung
        var unitsByOrder = GetOrderUnits(storefront, status, limit)
            .GroupBy(unit => unit.IdOrder)
            .ToDictionary(g => g.Key, g => g.ToList());

        var allOrders = GetKauflandOrders(storefront, limit);

        foreach (var order in allOrders)
        {
            if (unitsByOrder.ContainsKey(order.IdOrder))
            {
                order.OrderUnits = unitsByOrder[order.IdOrder];
                filteredOrders.Add(order);
            }
        }

        return filteredOrders;
    }

    #endregion


    #region OrderUnits

    /// <summary>
    /// offset is the starting position, and the loop advances it from there. A blank status adds no
    /// status filter, so units of every status are returned. Paging and error handling match
    /// GetKauflandOrders.
    /// </summary>
    public List<KauflandOrderUnit> GetOrderUnits(string storefront = "de", string status = "", int limit = 30, int offset = 0)
    {
        var allUnits = new List<KauflandOrderUnit>();
        bool hasMore = true;

        while (hasMore)
        {
            var queryParams = new List<string>
        {
            $"storefront={storefront}",
            $"limit={limit}",
            $"offset={offset}"
        };

            if (!string.IsNullOrWhiteSpace(status))
            {
                queryParams.Add($"status={status}");
            }

            string endpoint = "/order-units?" + string.Join("&", queryParams);
            string url = _baseUrl + endpoint;

            var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
            AddHeaders(request, "GET", url, string.Empty);

            var response = _httpClient.SendAsync(request).Result;
            if (!response.IsSuccessStatusCode)
            {
                Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
                return allUnits;
            }

            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandOrderUnitResponse>(json);

            if (result?.Data != null)
            {
                allUnits.AddRange(result.Data);
            }

            // Prüfen, ob weitere Seiten verfügbar sind
            if (result?.Pagination != null)
            {
                offset += limit;
                hasMore = offset < result.Pagination.Total;
            }
            else
            {
                hasMore = false;
            }
        }

        return allUnits;
    }

    #endregion


    #region UNITS
    /// <summary>
    /// GetUnits yields only merchant-fulfilled units with a positive amount on the de storefront,
    /// and each one is set to 0 in turn. Every PatchUnit call costs a GET and a PATCH; its bool
    /// result is not checked, so a failed unit shows up only in the console output.
    /// </summary>
    public void ResetWholeInventory()
    {
        var currentInventory = GetUnits();

        foreach (var unit in currentInventory)
        {
            // unit is a dynamic JSON object, so the field is read by its raw JSON name and
            // converted to string at runtime.
            string unitId = unit.id_unit;
            PatchUnit(unitId, 0);
        }
    }

    /// <summary>
    /// Read-modify-write: it fetches the current unit as a KauflandUnitPatch, changes only Amount,
    /// and sends the whole object back. If the GET fails, no PATCH is sent and false is returned.
    /// On success the response body is deserialized, but the return value depends only on the
    /// status code.
    /// </summary>
    public bool PatchUnit(string idUnit, int newStock)
    {
        // prepare
        var unit = GetUnit(idUnit);
        if (unit == null)
        {
            return false;
        }
        unit.Amount = newStock;


        string endpoint = "/units/" + idUnit + "?storefront=de";
        string url = _baseUrl + endpoint;

        // Anfrage erstellen
        var request = new HttpRequestMessage(new System.Net.Http.HttpMethod($"PATCH"), url);

        // JSON-Daten setzen
        var serializerSettings = new JsonSerializerSettings
        {
            Culture = System.Globalization.CultureInfo.InvariantCulture,
            Formatting = Formatting.None
        };
        // The settings fix the culture and compact formatting, and this one string is both sent
        // and signed.
        var jsonContent = JsonConvert.SerializeObject(unit, serializerSettings);
        request.Content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

        // Header setzen
        AddHeaders(request, "PATCH", url, jsonContent);

        // Anfrage senden
        var response = _httpClient.SendAsync(request).Result;
        if (response.IsSuccessStatusCode)
        {
            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandUnitResponse>(json);
            return true;
        }
        else
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
            var errorContent = response.Content.ReadAsStringAsync().Result;
            Console.WriteLine($"Fehlermeldung: {errorContent}");
            return false;
        }
    }

    /// <summary>
    /// Posts the unit to the de storefront and returns the new unit's id as a string taken from the
    /// response Data. A non-success status returns an empty string.
    /// </summary>
    public string AddKauflandUnit(KauflandUnit unit)
    {
        string endpoint = "/units?storefront=de";
        string url = _baseUrl + endpoint;

        // Anfrage erstellen
        var request = new HttpRequestMessage(HttpMethod.Post, url);

        // JSON-Daten setzen
        var serializerSettings = new JsonSerializerSettings
        {
            Culture = System.Globalization.CultureInfo.InvariantCulture,
            Formatting = Formatting.None
        };

        var jsonContent = JsonConvert.SerializeObject(unit, serializerSettings);

        request.Content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

        // Header setzen
        AddHeaders(request, "POST", url, jsonContent);

        // Anfrage senden
        var response = _httpClient.SendAsync(request).Result;
        if (response.IsSuccessStatusCode)
        {
            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandUnitResponse>(json);

            // Hier wird der UnitId aus der Antwort extrahiert
            var unitId = result.Data.IdUnit.ToString();
            return unitId;
        }
        else
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
            return string.Empty;
        }
    }

    /// <summary>
    /// Only the URL of the feed file is sent, in file_url; the server is asked to fetch the file
    /// from there. The storefront value is appended to the query unchanged. Failures are only
    /// logged.
    /// </summary>
    public void AddInventoryFeed(string storefront, string fileUrl)
    {
        // Define the endpoint based on the storefront
        var endpoint = $"/import-files/inventory-feed?storefront=" + storefront;
        var url = _baseUrl + endpoint;

        // Create the request
        var request = new HttpRequestMessage(HttpMethod.Post, url);

        // Add the file URL in the request body
        var jsonContent = JsonConvert.SerializeObject(new { file_url = fileUrl });

        // Set the content type to JSON
        request.Content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

        // Add necessary headers (Authentication, client key, etc.)
        AddHeaders(request, "POST", url, jsonContent);

        // Send the request and get the response
        var response = _httpClient.SendAsync(request).Result;
        response.Content.ReadAsStringAsync();

        // Handle the response
        if (!response.IsSuccessStatusCode)
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
        }
    }

    /// <summary>
    /// The response Data is serialized back to JSON and read as a KauflandUnitPatch, so properties
    /// map by JSON name. Members the patch type lacks are ignored by Json.NET's default settings
    /// and do not reach PatchUnit. Returns null on a non-success status.
    /// </summary>
    public KauflandUnitPatch GetUnit(string idUnit)
    {
        string endpoint = "/units/" + idUnit + "?storefront=de";
        string url = _baseUrl + endpoint;

        // Anfrage erstellen
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        AddHeaders(request, "GET", url, string.Empty);

        // Anfrage senden
        var response = _httpClient.SendAsync(request).Result;
        if (response.IsSuccessStatusCode)
        {
            var json = response.Content.ReadAsStringAsync().Result;
            var result = JsonConvert.DeserializeObject<KauflandUnitResponse>(json);

            return JsonConvert.DeserializeObject<KauflandUnitPatch>(JsonConvert.SerializeObject(result.Data));
        }
        else
        {
            Console.WriteLine($"Fehler: {response.StatusCode} - {response.ReasonPhrase}");
            return null;
        }
    }

    /// <summary>
    /// Pages through de storefront, merchant-fulfilled units 100 at a time. It stops on a
    /// non-success status, returning what it has, or on a page shorter than the limit. The
    /// short-page test counts every item returned, not only the kept ones. With 250 units it reads
    /// pages of 100, 100 and 50. With exactly 200 units, a fourth request that returns no items
    /// ends the loop.
    /// </summary>
    public List<dynamic> GetUnits()
    {
        var allUnits = new List<dynamic>();
        int limit = 100;
        int offset = 0;

        while (true)
        {
            // Here the full URL, including the base, is built in one string, and that same string
            // is what AddHeaders signs.
            string endpoint = $"{_baseUrl}/units?storefront=de&limit={limit}&offset={offset}&fulfillment_type=fulfilled_by_merchant";
            var request = new HttpRequestMessage(HttpMethod.Get, endpoint);
            AddHeaders(request, "GET", endpoint, string.Empty);

            var response = _httpClient.SendAsync(request).Result;
            var json = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
                break;

            var jsonData = JsonConvert.DeserializeObject<dynamic>(json);

            // Hole alle Einträge unter "data"
            var items = jsonData.data;
            int itemCount = 0;

            foreach (var item in items)
            {
                // Filtere Einträge nach Amount-Feld
                int amountValue = 0;
                // amount is dynamic, so ToString followed by TryParse accepts it whether the JSON
                // holds 3 or "3". Null, non-numeric, zero and negative amounts are left out.
                if (item.amount != null && int.TryParse(item.amount.ToString(), out amountValue) && amountValue > 0)
                {
                    allUnits.Add(item);
                }
                itemCount++;
            }

            // Wenn weniger als die angegebene Grenze zurückgegeben wird, sind keine weiteren Daten vorhanden
            if (itemCount < limit)
            {
                break;
            }

            offset += limit;
        }

        return allUnits;
    }



    /// <summary>
    /// Sends any URL with the same signed headers, for files that need them. The body is written
    /// into the temp folder, replacing any file of the same name because of FileMode.Create.
    /// Returns the full path, or null on a non-success status.
    /// </summary>
    public string DownloadProtectedFileToTemp(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        AddHeaders(request, "GET", url, string.Empty);

        var response = _httpClient.SendAsync(request).Result;
        if (!response.IsSuccessStatusCode)
        {
            return null;
        }

        var fileName = ResolveFileName(response.Content.Headers, url);
        // ResolveFileName returns a name without slashes or backslashes, so the file lands
        // directly in the temp folder.
        var tempPath = Path.Combine(Path.GetTempPath(), fileName);

        // FileShare.Read lets other readers open the file while it is still being written.
        using (var fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            response.Content.ReadAsStreamAsync().Result.CopyTo(fs);
        }

        return tempPath;
    }

    /// <summary>
    /// Tries names in this order: Content-Disposition filename*, then filename, then the last
    /// segment of the URL path, then a timestamp name. For "…/files/report.pdf?x=1" with no header,
    /// LocalPath is "/files/report.pdf", which gives "report.pdf"; the query string is not part of
    /// LocalPath. A URL that Uri cannot parse is swallowed and falls through.
    /// </summary>
    private string ResolveFileName(System.Net.Http.Headers.HttpContentHeaders headers, string url)
    {
        var cd = headers.ContentDisposition;
        if (cd != null && !string.IsNullOrWhiteSpace(cd.FileNameStar))
        {
            var starName = ToPlainFileName(cd.FileNameStar.Trim('"'));
            if (!string.IsNullOrWhiteSpace(starName)) return starName;
        }
        if (cd != null && !string.IsNullOrWhiteSpace(cd.FileName))
        {
            var headerName = ToPlainFileName(cd.FileName.Trim('"'));
            if (!string.IsNullOrWhiteSpace(headerName)) return headerName;
        }

        try
        {
            var uri = new Uri(url);
            var name = ToPlainFileName(uri.LocalPath);
            if (!string.IsNullOrWhiteSpace(name)) return name;
        }
        catch { }

        // Uses the local clock to the second, so the name is "download_" followed by date and time
        // digits.
        return "download_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
    }

    /// <summary>
    /// Keeps only the text after the last slash or backslash, replaces characters that are invalid
    /// in file names with underscores, and trims whitespace. On Windows "a/b:c.txt" becomes
    /// "b_c.txt". A name made up only of dots, such as "..", or an empty segment, such as the one
    /// after a trailing "/", returns an empty string, so the caller moves on to the next source.
    /// </summary>
    private static string ToPlainFileName(string name)
    {
        var lastSeparator = name.LastIndexOfAny(new[] { '/', '\\' });
        var baseName = lastSeparator >= 0 ? name.Substring(lastSeparator + 1) : name;
        foreach (var c in Path.GetInvalidFileNameChars())
        {
            baseName = baseName.Replace(c, '_');
        }
        baseName = baseName.Trim();
        return baseName.Trim('.').Length == 0 ? string.Empty : baseName;
    }
    #endregion UNITS
}
