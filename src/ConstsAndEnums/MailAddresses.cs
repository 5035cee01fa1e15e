/*
 * Holds three mail addresses as public static strings: one for logging and two for administrators.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class MailAddresses
    {
        public static string logging = "logging@shop.example";
        public static string adminLennart = "admin.one@shop.example";
        public static string adminNoah = "admin.two@shop.example";
    }
}
