// Stand-in for the outside HTTP servers the program talks to: the credentials file
// (https://203.0.113.10/app.publish/credentials.json) and the marketplace/bank/carrier APIs, each under its own
// path prefix on 127.0.0.1. Its state comes from a JSON data file named at the start and is changed by the calls.
// usage: mono ApiStandIn.exe <data.json> [port (default 8089)]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace ApiStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ApiStandIn.exe <data.json> [port]");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 8089;
            var store = Store.Load(args[0]);

            // One entry per outside API: path prefix -> its routes over its part of the data file.
            var apis = new Dictionary<string, Router>
            {
                { "/app.publish/", CredentialsStandIn.Routes(store) },
                { "/backmarket/ws/", BackMarketStandIn.Routes(store.Api("backmarket")) },
                { "/ebay/ws/", EbayTradingStandIn.Routes(store.Api("ebay")) },
                { "/ebay/sell/inventory/", EbayInventoryStandIn.Routes(store.Api("ebay")) },
                { "/ebay/buy/browse/", EbayInventoryStandIn.BrowseRoutes(store.Api("ebay")) },
                { "/ebay/commerce/catalog/", EbayInventoryStandIn.CatalogRoutes(store.Api("ebay")) },
                { "/ebay/", EbayStandIn.Routes(store.Api("ebay")) },
                { "/kaufland/v2/units/", KauflandUnitsStandIn.Routes(store.Api("kaufland")) },
                { "/kaufland/v2/", KauflandStandIn.Routes(store.Api("kaufland")) },
                { "/googlesheets/v4/spreadsheets/", GoogleSheetsStandIn.Routes(store.Api("googlesheets")) },
                { "/deepl/", DeepLStandIn.Routes(store.Api("deepl")) },
                { "/ifreeicloud/", IFreeiCloudStandIn.Routes(store.Api("ifreeicloud")) },
                { "/firebase/", FirebaseStandIn.Routes(store.Api("firebase")) },
                { "/qonto/v2/", QontoStandIn.Routes(store.Api("qonto")) },
                { "/dhl/", DhlStandIn.Routes(store.Api("dhl")) },
                { "/lexoffice/v1/", LexOfficeStandIn.Routes(store.Api("lexoffice")) },
            };

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"ApiStandIn listening on http://127.0.0.1:{port}/ with {args[0]}");

            while (true)
            {
                var context = listener.GetContext();
                Answer answer;
                try
                {
                    string path = context.Request.Url.AbsolutePath;
                    var api = apis.FirstOrDefault(a => (path + "/").StartsWith(a.Key));
                    answer = api.Value == null
                        ? Answer.NotFound()
                        : api.Value.Dispatch(new Call(context.Request, api.Key));
                }
                catch (Exception ex)
                {
                    answer = Answer.Text(500, ex.ToString());
                }
                Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery} -> {answer.Status}");
                answer.Write(context.Response);
            }
        }
    }
}
