using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha
{
    /// <summary>
    /// Google Sheets API v4 (https://sheets.googleapis.com/v4/spreadsheets): writes a DataTable into one tab of a
    /// spreadsheet. Spreadsheets are named by the callers; the name is used as the spreadsheet id.
    /// </summary>
    public class GoogleAPIHandler
    {
        private readonly RestClient _restClient = new RestClient(new RestClientOptions(
            System.Configuration.ConfigurationManager.AppSettings["GoogleSheetsBaseUrl"] ?? "https://sheets.googleapis.com/v4/spreadsheets") { MaxTimeout = -1 });

        /// <summary>
        /// Clears the tab and writes the header row and all rows of the table.
        /// </summary>
        public void ReplaceGoogleSheetWithDataTable(string spreadsheet, string sheet, DataTable table)
        {
            Send(Method.Post, spreadsheet, sheet, ":clear", null);
            var values = new List<List<object>> { table.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName).ToList() };
            values.AddRange(Rows(table));
            Send(Method.Put, spreadsheet, sheet + "!A1", "", values);
        }

        /// <summary>
        /// Appends the rows of the table that the tab does not hold yet (same text in every cell); an empty tab gets
        /// the header row first.
        /// </summary>
        public void AppendUniqueRowsToGoogleSheet(string spreadsheet, string sheet, DataTable table)
        {
            var existing = JObject.Parse(Send(Method.Get, spreadsheet, sheet, "", null))["values"] as JArray ?? new JArray();
            var known = new HashSet<string>(existing.Select(r => string.Join("\t", r.Select(c => c.ToString()))));
            var values = new List<List<object>>();
            if (existing.Count == 0) values.Add(table.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName).ToList());
            values.AddRange(Rows(table).Where(r => known.Add(string.Join("\t", r.Select(c => c.ToString())))));
            if (values.Count > 0) Send(Method.Post, spreadsheet, sheet, ":append", values);
        }

        private static IEnumerable<List<object>> Rows(DataTable table) =>
            table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v == DBNull.Value ? "" : (object)v.ToString()).ToList());

        private string Send(Method method, string spreadsheet, string range, string action, List<List<object>> values)
        {
            var request = new RestRequest($"{Uri.EscapeDataString(spreadsheet)}/values/{Uri.EscapeDataString(range)}{action}", method);
            if (values != null)
            {
                request.AddQueryParameter("valueInputOption", "USER_ENTERED");
                request.AddStringBody(JsonConvert.SerializeObject(new { majorDimension = "ROWS", values }), DataFormat.Json);
            }
            var response = _restClient.Execute(request);
            if (!response.IsSuccessful) throw new Exception($"Google Sheets {spreadsheet}/{range}: HTTP {(int)response.StatusCode} {response.Content}");
            return response.Content;
        }
    }
}
