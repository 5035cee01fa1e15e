/*
 * Plain property classes that mirror the nesting of credentials.json, so a JSON deserializer can
 * fill them by property name. A section missing from the file leaves its property null.
 */
namespace EigenbelegToolAlpha.Entities.Config
{
    /// <summary>
    /// Zugangsdaten aus credentials.json (CredentialsLoader.Load).
    /// </summary>
    public class Credentials
    {
        public MarketplaceApis MarketplaceApis { get; set; }
        public Dhl Dhl { get; set; }
        public Deepl Deepl { get; set; }
        public Email Email { get; set; }
    }

    public class MarketplaceApis
    {
        /// <summary>
        /// Both BackMarket accounts share the Backmarket type, each with its own API key and user
        /// agent.
        /// </summary>
        public Backmarket Backmarket { get; set; }
        /// <summary>
        /// Konto der Jalvizo (new BackMarketAPIHandler(true)).
        /// </summary>
        public Backmarket BackmarketJalvizo { get; set; }
    }

    public class Backmarket
    {
        public string ApiKey { get; set; }
        public string UserAgent { get; set; }
    }

    /// <summary>
    /// The DHL section holds two login pairs, User/Password and the Porto pair, besides the API key
    /// and secret.
    /// </summary>
    public class Dhl
    {
        public string User { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
        public string ApiSecret { get; set; }
        public string PortoUser { get; set; }
        public string PortoPassword { get; set; }
    }

    public class Deepl
    {
        public string ApiKey { get; set; }
    }

    public class Email
    {
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
