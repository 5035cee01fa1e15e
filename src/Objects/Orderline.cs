namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// One line of an order; OrderId is the Id of the Order row, DeviceId 0 when no device is assigned.
    /// </summary>
    public class Orderline
    {
        public int Id { get; set; }
        public double Price { get; set; }
        public int Quantity { get; set; }
        public string ProductName { get; set; }
        public string SKU { get; set; }
        public int OrderId { get; set; }
        public int DeviceId { get; set; }
    }
}
