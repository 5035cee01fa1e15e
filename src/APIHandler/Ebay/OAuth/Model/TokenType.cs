using System;

namespace EigenbelegToolAlpha.APIHandler.Ebay.OAuth.Model
{
    /// <summary>
    /// Enum class used to specify if an OAuth User or Application token should be used.
    /// </summary>
    public enum TokenType { USER, APPLICATION }
}
