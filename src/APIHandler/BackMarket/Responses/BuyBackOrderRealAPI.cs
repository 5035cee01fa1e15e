/*
 * Carries a single order identifier string as a plain data object.
 */
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BuyBackOrderRealAPI
    {
        /// <summary>
        /// Public getter and setter let Newtonsoft.Json match this property by name.
        /// </summary>
        public string OrderId { get; set; }
    }
}
