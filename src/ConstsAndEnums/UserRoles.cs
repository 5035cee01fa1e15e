/*
 * Defines three user role names, storing the admin role as German text, and an array listing all
 * three in declaration order.
 */
namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class UserRoles
    {
        public static string admin = "Verwaltung";
        public static string fulfillment = "Fulfillment";
        public static string refurbishment = "Refurbishment";

        public static string[] allPossibleValues = { admin, fulfillment, refurbishment };
    }
}
