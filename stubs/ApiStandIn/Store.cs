// Stand-in for the outside HTTP servers: the in-memory state, loaded from the JSON data file given at the start.
// Each API has its own object in the file ("backmarket": {...}) holding one array per collection.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public class Store
    {
        public JObject Root;

        public static Store Load(string path) => new Store { Root = Parse<JObject>(File.ReadAllText(path)) };

        /// <summary>Parses JSON keeping dates as the strings they were sent as.</summary>
        public static T Parse<T>(string json) where T : JToken
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return (T)JToken.ReadFrom(reader);
        }

        public JObject Api(string name) => (JObject)(Root[name] ?? (Root[name] = new JObject()));

        public static string Now => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    /// <summary>Helpers over one API's collections.</summary>
    public static class Collections
    {
        public static JArray Items(this JObject api, string collection) =>
            (JArray)(api[collection] ?? (api[collection] = new JArray()));

        public static JObject Find(this JObject api, string collection, string field, string value) =>
            api.Items(collection).OfType<JObject>().FirstOrDefault(x => (string)x[field] == value);

        /// <summary>Items whose field equals the value; all items when the value is null.</summary>
        public static IEnumerable<JToken> Where(this IEnumerable<JToken> items, string field, string value) =>
            value == null ? items : items.Where(x => (string)x[field] == value);

        /// <summary>Items whose date field is at or after the given date; all items when the date is null.</summary>
        public static IEnumerable<JToken> Since(this IEnumerable<JToken> items, string field, string date) =>
            date == null ? items : items.Where(x => x[field] != null && x[field].Type != JTokenType.Null
                && DateTimeOffset.Parse((string)x[field], CultureInfo.InvariantCulture) >= DateTimeOffset.Parse(date, CultureInfo.InvariantCulture));

        /// <summary>A page {count,next,previous,results} as the list endpoints answer; without a page size, one page holds all.</summary>
        public static JObject Page(this IEnumerable<JToken> items, Call call, string pageKey, string sizeKey)
        {
            var all = items.ToList();
            int page = int.TryParse(call.Query[pageKey], out int p) && p > 0 ? p : 1;
            int size = int.TryParse(call.Query[sizeKey], out int s) && s > 0 ? s : Math.Max(all.Count, 1);
            var results = all.Skip((page - 1) * size).Take(size);
            return new JObject
            {
                ["count"] = all.Count,
                ["next"] = page * size < all.Count ? call.UrlWith(pageKey, (page + 1).ToString()) : null,
                ["previous"] = page > 1 ? call.UrlWith(pageKey, (page - 1).ToString()) : null,
                ["results"] = new JArray(results),
            };
        }

        public static void Merge(this JObject target, JObject changes) =>
            target.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
    }
}
