/*
 * Holds OAuth token state: an authorization code, an access token and a refresh token, each with
 * its own expiry time, and the token type. It has no logic.
 */
using System;

namespace EigenbelegToolAlpha.Models
{
    public class EbayOAuthState
    {
        public int Id { get; set; }
        public string AuthorizationCode { get; set; }
        public string AcccessToken { get; set; }
        public DateTime ExpiresOn { get; set; }
        public string RefreshToken { get; set; }
        public DateTime RefreshTokenExiresOn { get; set; }
        public string TokenType { get; set; }
    }
}
