using System;

namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Customer return; OrderId is the Id of the Order row. DateCreatead (sic) maps to the column DateCreated.
    /// </summary>
    public class Return
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int DeviceId { get; set; }
        public DateTime DateCreatead { get; set; }
        public double ExternalCosts { get; set; }
        public bool IsFMIOn { get; set; }
    }
}
