/*
 * Holds one shipped device's sales cycle: model, storage, color, day count, ship date and the
 * linked device and orderline ids.
 */
using System;

namespace EigenbelegToolAlpha.Objects.Analytics
{
    public class SalesCycle
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public int Storage { get; set; }
        public string Color { get; set; }
        public int SalesCycleInDays { get; set; }
        public DateTime DateShipped { get; set; }
        public int DeviceId { get; set; }
        public int OrderlineId { get; set; }
    }
}
