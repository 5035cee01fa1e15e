/*
 * Json.NET matches these property names case-insensitively, so lowercase data, success, status and
 * url keys bind here.
 */
namespace EigenbelegToolAlpha.APIHandler.ImgBB.Responses
{
    public class ImgBBResponse
    {
        public ImgBBData Data { get; set; }
        public bool Success { get; set; }
        public int Status { get; set; }
    }

    public class ImgBBData
    {
        public string Url { get; set; }
    }
}
