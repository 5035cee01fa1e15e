using EigenbelegToolAlpha.APIHandler.DHL;
using RestSharp;

namespace EigenbelegToolAlpha.Services.bg_workers.CreationShippingDocuments
{
    /// <summary>
    /// Placeholder for building shipping documents; it holds no state and no members beyond the
    /// parameterless constructor.
    /// </summary>
    public class CreationHandler

    {
        public CreationHandler() { }



    }
}
