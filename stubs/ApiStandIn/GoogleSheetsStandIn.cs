// Stand-in for the Google Sheets API v4 (https://sheets.googleapis.com/v4/spreadsheets, GoogleAPIHandler): the value
// ranges of each tab. Data file section "googlesheets": {"spreadsheets": {"<spreadsheet>": {"<tab>": [[row], ...]}}}.
// A range names a whole tab ("Tab" or "Tab!A1"); writes start at A1.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class GoogleSheetsStandIn
    {
        public static Router Routes(JObject sheets) => new Router()
            .Add("GET {id}/values/{range}", call => Answer.Json(new JObject { ["range"] = call["range"], ["values"] = Tab(sheets, call) }))
            .Add("PUT {id}/values/{range}", call => Write(sheets, call, false))
            .Add("POST {id}/values/{range}", call =>
                call["range"].EndsWith(":clear") ? Clear(sheets, call)
                : call["range"].EndsWith(":append") ? Write(sheets, call, true) : Answer.NotFound());

        private static JArray Tab(JObject sheets, Call call)
        {
            var book = (JObject)(sheets["spreadsheets"] ?? (sheets["spreadsheets"] = new JObject()));
            var tabs = (JObject)(book[call["id"]] ?? (book[call["id"]] = new JObject()));
            string tab = call["range"].Split(':')[0].Split('!')[0];
            return (JArray)(tabs[tab] ?? (tabs[tab] = new JArray()));
        }

        private static Answer Clear(JObject sheets, Call call)
        {
            Tab(sheets, call).RemoveAll();
            return Answer.Json(new JObject { ["clearedRange"] = call["range"] });
        }

        private static Answer Write(JObject sheets, Call call, bool append)
        {
            var tab = Tab(sheets, call);
            var rows = (JArray)call.Json()["values"] ?? new JArray();
            if (!append) tab.RemoveAll();
            foreach (var row in rows) tab.Add(row);
            return Answer.Json(new JObject { ["updatedRows"] = rows.Count });
        }
    }
}
