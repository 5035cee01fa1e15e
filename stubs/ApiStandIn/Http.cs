// Stand-in for the outside HTTP servers: request/answer plumbing and the path router shared by every API stand-in.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    /// <summary>One request: path segments after the API prefix, query, body and the {names} the route matched.</summary>
    public class Call
    {
        public string Method;
        public string[] Segments;
        public NameValueCollection Query;
        public Dictionary<string, string> Params = new Dictionary<string, string>();
        public byte[] Body;
        public string ContentType;
        public Uri Url;

        public Call(HttpListenerRequest request, string prefix)
        {
            Method = request.HttpMethod;
            Url = request.Url;
            Segments = request.Url.AbsolutePath.Substring(Math.Min(prefix.Length, request.Url.AbsolutePath.Length))
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            Query = request.QueryString;
            ContentType = request.ContentType ?? "";
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                Body = ms.ToArray();
            }
        }

        public string this[string name] => Params[name];

        public JObject Json() =>
            Body.Length == 0 ? new JObject() : Store.Parse<JObject>(Encoding.UTF8.GetString(Body));

        /// <summary>Parts of a multipart/form-data body: (name, file name or null, content).</summary>
        public List<(string Name, string FileName, byte[] Content)> Form()
        {
            var parts = new List<(string, string, byte[])>();
            string boundary = ContentType.Split(';').Select(p => p.Trim())
                .FirstOrDefault(p => p.StartsWith("boundary="))?.Substring(9).Trim('"');
            if (boundary == null)
            {
                // application/x-www-form-urlencoded (a form without files)
                foreach (string pair in Encoding.UTF8.GetString(Body).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    parts.Add((Unescape(kv[0]), null, Encoding.UTF8.GetBytes(kv.Length > 1 ? Unescape(kv[1]) : "")));
                }
                return parts;
            }
            // Latin-1 keeps one char per byte, so offsets map back onto the raw body.
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(Body);
            foreach (string chunk in text.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1))
            {
                int headerEnd = chunk.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0)
                    continue;
                string headers = chunk.Substring(0, headerEnd);
                string content = chunk.Substring(headerEnd + 4);
                if (content.EndsWith("\r\n"))
                    content = content.Substring(0, content.Length - 2);
                parts.Add((HeaderValue(headers, "name"), HeaderValue(headers, "filename"),
                    Encoding.GetEncoding("ISO-8859-1").GetBytes(content)));
            }
            return parts;
        }

        private static string Unescape(string value) => Uri.UnescapeDataString(value.Replace('+', ' '));

        private static string HeaderValue(string headers, string key)
        {
            foreach (string item in headers.Split(';', '\r', '\n').Select(x => x.Trim()))
                if (item.StartsWith(key + "="))
                    return item.Substring(key.Length + 1).Trim('"');
            return null;
        }

        /// <summary>This request's URL with another value for one query parameter (for "next" links).</summary>
        public string UrlWith(string key, string value)
        {
            var query = new NameValueCollection(Query) { [key] = value };
            return Url.GetLeftPart(UriPartial.Path) + "?" + string.Join("&",
                query.AllKeys.Select(k => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(query[k])));
        }
    }

    public class Answer
    {
        public int Status;
        public string Body;
        public string ContentType;

        public static Answer Json(JToken body, int status = 200) =>
            new Answer { Status = status, Body = body.ToString(Formatting.None), ContentType = "application/json" };

        public static Answer Text(int status, string body) =>
            new Answer { Status = status, Body = body, ContentType = "text/plain" };

        public static Answer NotFound() => Text(404, "");

        public void Write(HttpListenerResponse response)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Body ?? "");
            response.StatusCode = Status;
            response.ContentType = ContentType + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    /// <summary>Routes "VERB a/{x}/b" patterns to handlers.</summary>
    public class Router
    {
        private readonly List<(string Method, string[] Pattern, Func<Call, Answer> Handler)> _routes =
            new List<(string, string[], Func<Call, Answer>)>();

        public Router Add(string route, Func<Call, Answer> handler)
        {
            string[] parts = route.Split(new[] { ' ' }, 2);
            _routes.Add((parts[0], parts.Length > 1 ? parts[1].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries) : new string[0], handler));
            return this;
        }

        public Answer Dispatch(Call call)
        {
            foreach (var route in _routes)
            {
                if (route.Method != call.Method || route.Pattern.Length != call.Segments.Length)
                    continue;
                var values = new Dictionary<string, string>();
                bool match = true;
                for (int i = 0; i < route.Pattern.Length && match; i++)
                {
                    if (route.Pattern[i].StartsWith("{"))
                        values[route.Pattern[i].Trim('{', '}')] = call.Segments[i];
                    else
                        match = route.Pattern[i] == call.Segments[i];
                }
                if (!match)
                    continue;
                call.Params = values;
                return route.Handler(call);
            }
            return Answer.NotFound();
        }
    }
}
