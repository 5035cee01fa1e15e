namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Note about a return announced for an order. The grid shows the columns in this order.
    /// </summary>
    public class ReturnPriorInformation
    {
        public int Id { get; set; }
        public string OrderId { get; set; }
        public string Comment { get; set; }
    }
}
