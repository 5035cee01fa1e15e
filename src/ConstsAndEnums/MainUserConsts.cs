using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    /// <summary>
    /// The users of the program. A user name is what UserFileManagement.CurrentUser holds and what
    /// RepairOrderHistory.MadeByUser stores; it is also a column name of KPIOrderCreated/KPIOrderFinished.
    /// The passwords are placeholders to be set per installation.
    /// </summary>
    public class MainUserConsts
    {
        public static string[] possibleUsers = { "Alex", "Jordan", "Sam" };

        public static Dictionary<string, string> matchingRoles = new Dictionary<string, string>
        {
            { "Alex", UserRoles.admin },
            { "Jordan", UserRoles.fulfillment },
            { "Sam", UserRoles.refurbishment }
        };

        public static Dictionary<string, string> passwords = new Dictionary<string, string>
        {
            { "Alex", "alex" },
            { "Jordan", "jordan" },
            { "Sam", "sam" }
        };
    }
}
