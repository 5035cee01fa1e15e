/*
 * Holds an eBay OAuth authorization code, access and refresh tokens, the token type, and the
 * expiry time of each token.
 */
using EigenbelegToolAlpha.DBInteraction;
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
        public string TokenType {  get; set; }
    }
}
