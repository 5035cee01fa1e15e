// Stand-in for the Lexoffice public API (https://api.lexoffice.io/v1, LexOfficeAPIHandler): contacts, invoices and
// credit notes as posted, their rendered documents and the document files (a PDF of the stored voucher).
// Collections in the data file under "lexoffice": contacts, invoices, credit_notes, files. The API key is not checked.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class LexOfficeStandIn
    {
        public static Router Routes(JObject lexoffice) => new Router()
            .Add("POST contacts", call => Create(lexoffice, "contacts", call))
            .Add("POST invoices", call => Create(lexoffice, "invoices", call))
            .Add("POST credit-notes", call => Create(lexoffice, "credit_notes", call))
            .Add("GET invoices/{id}/document", call => Render(lexoffice, "invoices", call["id"]))
            .Add("GET credit-notes/{id}/document", call => Render(lexoffice, "credit_notes", call["id"]))
            .Add("GET files/{id}", call =>
            {
                var file = lexoffice.Find("files", "id", call["id"]);
                var voucher = file == null ? null : lexoffice.Find((string)file["collection"], "id", (string)file["voucherId"]);
                if (voucher == null)
                    return Answer.NotFound();
                // The file served here is only a text PDF of some stored voucher fields, not the
                // laid-out invoice or credit note document that Lexoffice renders.
                var lines = new[] { (string)voucher["title"] ?? "Gutschrift", "Nr. " + voucher["voucherNumber"],
                    (string)voucher["address"]?["name"], (string)voucher["introduction"] }
                    .Concat(voucher["lineItems"]?.Select(li => $"{li["quantity"]} x {li["name"]} {li["unitPrice"]?["grossAmount"]?.ToString(Newtonsoft.Json.Formatting.None)} EUR ({li["unitPrice"]?["taxRatePercentage"]} %)") ?? new string[0])
                    .Concat(new[] { (string)voucher["remark"] });
                return PdfText.Answer(lines);
            });

        private static Answer Create(JObject lexoffice, string collection, Call call)
        {
            var item = call.Json();
            string now = Store.Now;
            item["id"] = Guid.NewGuid().ToString();
            item["version"] = 1;
            item["createdDate"] = now;
            item["updatedDate"] = now;
            if (collection != "contacts")
            {
                item["voucherStatus"] = call.Query["finalize"] == "true" ? "open" : "draft";
                item["voucherNumber"] = (collection == "invoices" ? "RE" : "GS") + (lexoffice.Items(collection).Count + 1).ToString("D4");
            }
            lexoffice.Items(collection).Add(item);
            return Answer.Json(new JObject
            {
                ["id"] = item["id"],
                ["resourceUri"] = call.Url.GetLeftPart(UriPartial.Path) + "/" + item["id"],
                ["createdDate"] = now,
                ["updatedDate"] = now,
                ["version"] = 1,
            });
        }

        private static Answer Render(JObject lexoffice, string collection, string id)
        {
            if (lexoffice.Find(collection, "id", id) == null)
                return Answer.NotFound();
            var file = lexoffice.Items("files").OfType<JObject>().FirstOrDefault(f => (string)f["voucherId"] == id);
            if (file == null)
            {
                file = new JObject { ["id"] = Guid.NewGuid().ToString(), ["collection"] = collection, ["voucherId"] = id };
                lexoffice.Items("files").Add(file);
            }
            return Answer.Json(new JObject { ["documentFileId"] = file["id"] });
        }
    }
}
