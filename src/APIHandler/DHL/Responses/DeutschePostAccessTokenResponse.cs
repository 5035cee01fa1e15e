using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.DHL.Responses
{
    /// <summary>
    /// Answer of the Internetmarke token call (/shipping/im/v1/user); WalletBalance is the Portokasse balance in cents.
    /// </summary>
    public class DeutschePostAccessTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("walletBalance")]
        public int WalletBalance { get; set; }
    }
}
