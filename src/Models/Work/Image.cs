namespace EigenbelegToolAlpha.Models.Work
{
    /// <summary>
    /// Image Represents an image attached to a work claim
    /// </summary>
    public class Image
    {
        /// <summary>
        /// Gets or sets the unique identifier for the image.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets the name of the image.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the binary data of the image.
        /// </summary>
        public byte[] Data { get; set; }
        /// <summary>
        /// Gets or sets the associated work claim identifier.
        /// </summary>
        public int WorkClaimId { get; set; }
    }
}
