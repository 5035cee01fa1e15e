/*
 * Holds process-wide static session state, namely the selected system, current user, master data
 * and work start time, and checks credentials against the tables in MainUserConsts. CurrentUser
 * must be set to a key of matchingRoles before GetUserRole is called.
 */
using System;
using Newtonsoft.Json;
using System.Windows.Forms;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Models;
using System.Security.Policy;
using MySql.Data.MySqlClient;
using System.Drawing.Imaging;

namespace EigenbelegToolAlpha
{
    public class UserFileManagement
    {
        public static string System { get; set; }

        public static string CurrentUser { get; set; }

        public static string CurrentUserShort { get; set; }
        public static bool IsVideoGameVersion { get; set; }


        public static MasterData MasterData { get; set; }


        public static Address MasterDataAddress { get; set; }

        /// <summary>
        /// Throws KeyNotFoundException when CurrentUser is not a key of matchingRoles.
        /// </summary>
        public static string GetUserRole()
        {
            return MainUserConsts.matchingRoles[CurrentUser];
        }

        /// <summary>
        /// An unknown user gives false. For a known user, the result is true only on an exact,
        /// case-sensitive string match.
        /// </summary>
        public static bool CheckPassword(string user, string password)
        {
            if (MainUserConsts.passwords.TryGetValue(user, out var storedPassword) && storedPassword == password)
            {
                return true;
            }
            return false;
        }

        public static DateTime StartWorkTime { get; set; } = DateTime.MinValue;

        private static DBManager dbManager = new DBManager();
    }
}
