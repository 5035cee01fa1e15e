// Stand-in for the DeepL API (https://api.deepl.com, DeepLAPIHandler): POST /v2/translate.
// Collection in the data file under "deepl": translations [{text, target_lang, translation, detected_source_language}].
// A text the data file does not hold comes back unchanged (as DeepL does for a text already in the target language).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class DeepLStandIn
    {
        public static Router Routes(JObject deepl) => new Router()
            .Add("POST v2/translate", call =>
            {
                var body = call.Json();
                string target = (string)body["target_lang"];
                var texts = ((JArray)body["text"] ?? new JArray()).Select(t => (string)t);
                return Answer.Json(new JObject
                {
                    ["translations"] = new JArray(texts.Select(text =>
                    {
                        var known = deepl.Items("translations").FirstOrDefault(t => (string)t["text"] == text && (string)t["target_lang"] == target);
                        return new JObject
                        {
                            ["detected_source_language"] = known?["detected_source_language"] ?? target,
                            ["text"] = known?["translation"] ?? text,
                        };
                    })),
                });
            });
    }
}
