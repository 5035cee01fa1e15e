/*
 * Carries a product's colour, make, model and storage, with storage kept as an integer, and holds
 * no logic.
 */
using RestSharp;

namespace EigenbelegToolAlpha.APIs
{
    public class iFreeiCloudProductAttributes
    {
        public string Color { get; set; }
        public int Storage { get; set; }
        public string Model { get; set; }
        public string Make { get; set; }
    }
}
