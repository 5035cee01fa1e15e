/*
 * Payload types for the device lookups: AllInOneBasicInfo holds model, serial, warranty and status
 * text, and ModelColorStorage holds model, capacity and colour data.
 */
using System;

namespace EigenbelegToolAlpha.APIHandler.iFreeiCloud
{
    public class AllInOneBasicInfo
    {
        public string ModelDescription { get; set; }
        public string Model { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// Not nullable, so a missing date leaves DateTime.MinValue, and a JSON null makes
        /// Newtonsoft throw.
        /// </summary>
        public DateTime EstimatedPurchaseDate { get; set; }
        public string WarrantyStatus { get; set; }
        public bool FmiON { get; set; }
        public string DemoUnit { get; set; }
        public string LoanerDevice { get; set; }
        public string ReplacedDevice { get; set; }
        public string ReplacementDevice { get; set; }
        public string RefurbishedDevice { get; set; }
        public string ApplecareEligible { get; set; }
        public string Carrier { get; set; }
        public string SimLockStatus { get; set; }
    }
    public class ModelColorStorage
    {
        public string Description { get; set; }
        public string Model { get; set; }
        public string Imei { get; set; }
        public string Capacity { get; set; }
        /// <summary>
        /// Both spellings are kept so that either key is captured, which means one of the two is
        /// usually null.
        /// </summary>
        public string Colour { get; set; }
        public string Color { get; set; }
    }


}
