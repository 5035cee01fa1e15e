/*
 * Pairs a file name with its raw bytes as one in-memory file.
 */
namespace EigenbelegToolAlpha.APIHandler.BackMarket
{
    public class FileStructure
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
