/*
 * Plain data holder for one bought device, linked to its repair and its purchase booking through
 * RepairId and TransactionId.
 */
namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Bought device; Condition is stored in the column OpticalCondition.
    /// </summary>
    public class Device
    {
        public int Id { get; set; }
        /// <summary>
        /// The DeviceImport job sets RepairId and TransactionId to the Ids of rows it has just
        /// inserted, before it adds the device.
        /// </summary>
        public int RepairId { get; set; }
        public string IMEI { get; set; }
        public string Model { get; set; }
        public string Brand { get; set; }
        public string Color { get; set; }
        public int Storage { get; set; }
        public string Condition { get; set; }
        public int BatteryCapacity { get; set; }
        public int ChargingCycles { get; set; }
        public int TransactionId { get; set; }
        public string FirstOrderLineId { get; set; }
        public string Taxation { get; set; }
        public bool IsCellular { get; set; }
        public bool IsResellable { get; set; }
    }
}
