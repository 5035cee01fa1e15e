// Stand-in for the Notion API (https://api.notion.com/v1, NotionAPIHandler): database queries. The data file's
// "notion" section holds "pages", each with the "database_id" it belongs to and its "properties" as Notion sends
// them ({"Institut":{"select":{"name":"Iwoca"}}, "Datum":{"date":{"start":"2024-03-01"}}, ...}). The query body
// (filter/sort) is not read: every page of the database is answered, as Notion does for the empty body.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class NotionStandIn
    {
        public static Router Routes(JObject notion) => new Router()
            .Add("POST databases/{id}/query", call => Answer.Json(new JObject
            {
                ["object"] = "list",
                ["results"] = new JArray(notion.Items("pages").Where("database_id", call["id"])),
                ["has_more"] = false,
            }));
    }
}
