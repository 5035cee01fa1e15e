/*
 * Supplies one static string-to-string table with four fixed keys, readable without creating an
 * instance.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class DBUser
    {
        public DBUser() { }
 
        /// <summary>
        /// The field is public and mutable, so a change made anywhere is seen by every other
        /// reader.
        /// </summary>
        public static Dictionary<String, String> phpMyAdminUser = new Dictionary<String, String> { { "AlexMainPC", "" }, { "JordanMainPC", "" }, { "JordanLagerLaptop", "" }, { "Sam", "" } };
    }
}
