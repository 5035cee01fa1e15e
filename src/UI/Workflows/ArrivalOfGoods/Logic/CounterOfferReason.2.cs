/*
 * Carries one counter-offer reason: its identifier, display name and attached image bytes.
 */
namespace EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic
{
    public class CounterOfferReason
    {
        public string Identifier { get; set; }
        public string Name { get; set; }

        public byte[] ImageData { get; set; }
    }
}
