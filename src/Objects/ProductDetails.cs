/*
 * Plain data holder for one model's specifications.
 */
namespace EigenbelegToolAlpha.Objects
{
    /// <summary>
    /// Spec sheet of one device model.
    /// </summary>
    public class ProductDetails
    {
        public int Id { get; set; }
        public string Model { get; set; }
        public string Connectivity { get; set; }
        /// <summary>
        /// Every field, RAM and ScreenSize included, is a string. Values keep whatever text and
        /// units they were stored with and are never compared as numbers here.
        /// </summary>
        public string RAM { get; set; }
        public string Features { get; set; }
        public string ScreenSize { get; set; }
        public string SIMSlot { get; set; }
        public string ModelNumber { get; set; }
        public string StorageCardFormat { get; set; }
        public string FrequencyBand { get; set; }
        public string CameraResolution { get; set; }
        public string Style { get; set; }
        public string ChipsetModel { get; set; }
    }
}
