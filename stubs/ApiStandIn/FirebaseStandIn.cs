// Stand-in for Firebase Storage (https://firebasestorage.googleapis.com/v0/b/<bucket>, FirebaseApiHandler): the media
// upload POST /v0/b/{bucket}/o?uploadType=media&name=<path>. Each upload is kept under "firebase": objects
// [{bucket, name, contentType, size, downloadTokens, content (base64)}] and answered with its metadata.
using System;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class FirebaseStandIn
    {
        public static Router Routes(JObject firebase) => new Router()
            .Add("POST v0/b/{bucket}/o", call =>
            {
                var item = new JObject
                {
                    ["bucket"] = call["bucket"],
                    ["name"] = call.Query["name"],
                    ["contentType"] = call.ContentType,
                    ["size"] = call.Body.Length.ToString(),
                    ["timeCreated"] = Store.Now,
                    ["downloadTokens"] = Guid.NewGuid().ToString(),
                };
                var metadata = (JObject)item.DeepClone();
                item["content"] = Convert.ToBase64String(call.Body);
                firebase.Items("objects").Add(item);
                return Answer.Json(metadata);
            });
    }
}
