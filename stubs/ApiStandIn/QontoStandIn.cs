// Stand-in for the Qonto business API v2 (https://thirdparty.qonto.com/v2, QontoAPIHandler): the organization with its
// bank accounts and their balances, and the transactions of each account. Data file section "qonto": organization
// {id, slug, legal_name, ..., bank_accounts:[{id, slug, iban, bic, currency, balance, balance_cents, name, main, ...}]},
// other_bank_accounts:[...] (accounts of other organizations, e.g. the Jalvizo one, found by iban only),
// transactions:[{transaction_id, bank_account_id, amount, amount_cents, side, label, reference, status, settled_at, ...}].
// The Authorization header (login:secret) is not checked.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class QontoStandIn
    {
        public static Router Routes(JObject qonto) => new Router()
            .Add("GET organization", call => Answer.Json(new JObject { ["organization"] = qonto["organization"] }))
            .Add("GET transactions", call => Transactions(qonto, call));

        /// <summary>The transactions of the account named by iban settled since settled_at_from,
        /// one page {transactions, meta} by current_page/per_page (default 100, as Qonto).</summary>
        private static Answer Transactions(JObject qonto, Call call)
        {
            // other_bank_accounts: accounts of other organizations (the Jalvizo account), reachable by iban only
            JToken account = (qonto["organization"]?["bank_accounts"] ?? new JArray()).Concat(qonto.Items("other_bank_accounts"))
                .FirstOrDefault(a => (string)a["iban"] == call.Query["iban"]);
            if (account == null)
                return Answer.Json(new JObject { ["errors"] = new JArray(new JObject { ["code"] = "not_found", ["detail"] = "bank account not found" }) }, 404);

            var all = qonto.Items("transactions").Where("bank_account_id", (string)account["id"])
                .Since("settled_at", call.Query["settled_at_from"]).ToList();
            int page = int.TryParse(call.Query["current_page"], out int p) && p > 0 ? p : 1;
            int perPage = int.TryParse(call.Query["per_page"], out int s) && s > 0 ? s : 100;
            int totalPages = Math.Max(1, (all.Count + perPage - 1) / perPage);
            return Answer.Json(new JObject
            {
                ["transactions"] = new JArray(all.Skip((page - 1) * perPage).Take(perPage)),
                ["meta"] = new JObject
                {
                    ["current_page"] = page,
                    ["next_page"] = page < totalPages ? (JToken)(page + 1) : JValue.CreateNull(),
                    ["prev_page"] = page > 1 ? (JToken)(page - 1) : JValue.CreateNull(),
                    ["total_pages"] = totalPages,
                    ["total_count"] = all.Count,
                    ["per_page"] = perPage,
                },
            });
        }
    }
}
