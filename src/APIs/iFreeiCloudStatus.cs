/*
 * Three independent flags, one of which records whether the request itself succeeded.
 */
namespace EigenbelegToolAlpha.APIs
{
    public class iFreeiCloudStatus
    {
        public bool RequestSuccessful { get; set; }
        public bool FindMyPhone { get; set; }
        public bool Blacklist { get; set; }
    }
}
