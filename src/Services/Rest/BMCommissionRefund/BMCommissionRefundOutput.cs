namespace EigenbelegToolAlpha.Services.Rest.BMCommissionRefund
{
    /// <summary>
    /// One order to claim the BackMarket commission back for.
    /// </summary>
    public class BMCommissionRefundOutput
    {
        public string OrderId { get; set; }
        public string Comment { get; set; }
        public string Proof { get; set; }
    }
}
