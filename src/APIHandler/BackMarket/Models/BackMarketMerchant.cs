/*
 * Maps the merchant referenced by a return label: numeric id, username, and first and last name,
 * each read from the matching JSON key.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Models
{
    public class BackMarketMerchant
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }
    }

}
