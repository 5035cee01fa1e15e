/*
 * Pairs a counter-offer identifier and name with its image bytes.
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
