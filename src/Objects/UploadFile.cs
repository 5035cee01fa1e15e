/*
 * A file to upload, given as a file name and raw content bytes.
 */
namespace EigenbelegToolAlpha.Objects
{
    public class UploadFile
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }
}
