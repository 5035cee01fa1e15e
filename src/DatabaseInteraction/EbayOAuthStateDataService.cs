/*
 * Persists OAuth state records in the EbayOAuthState table through DBManager: each write flattens
 * an EbayOAuthState into strings ordered like the attributes list, and each read turns a DataRow
 * back into the object. Both expiry times are written in the "yyyy-MM-dd HH:mm:ss" form and parsed
 * back with Convert.ToDateTime, so fractional seconds do not survive a round trip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class EbayOAuthStateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column names passed to DBManager; their order must match the values built in the create
        /// and update methods, because the two arrays are paired by position.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "AuthorizationCode", "AcccessToken", "ExpiresOn", "RefreshToken", "RefreshTokenExiresOn", "TokenType"
        };

        // Constructor
        public EbayOAuthStateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        // Create a new OAuth entry
        public void CreateEbayOAuthState(EbayOAuthState state)
        {
            // A time of 14:05:30.750 is written here as "14:05:30", so the milliseconds are
            // dropped.
            var values = new List<string>
            {
                state.AuthorizationCode,
                state.AcccessToken,
                state.ExpiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.RefreshToken,
                state.RefreshTokenExiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.TokenType
            };

            dbManager.CreateEntry("EbayOAuthState", attributes.ToArray(), values.ToArray());
        }

        // Update an existing OAuth entry
        public void UpdateEbayOAuthState(EbayOAuthState state)
        {
            var values = new List<string>
            {
                state.AuthorizationCode,
                state.AcccessToken,
                state.ExpiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.RefreshToken,
                state.RefreshTokenExiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.TokenType
            };
            // Overwrites all six columns of the row whose Id equals state.Id; the Id itself is not
            // among the written attributes.
            dbManager.UpdateSpecificEntry("EbayOAuthState", attributes.ToArray(), values.ToArray(), state.Id);
        }

        // Delete an OAuth entry
        public void DeleteEbayOAuthState(int id)
        {

            dbManager.deleteEntry(id, "EbayOAuthState");
        }

        // Get all OAuth entries
        public DataTable GetAllEbayOAuthStates()
        {
            string query = $"SELECT * FROM `EbayOAuthState`";
            return dbManager.GetDataTable(query);
        }

        // Get OAuth entry by ID
        public EbayOAuthState GetEbayOAuthStateById(int id)
        {
            // id is an int, so interpolating it yields a plain numeric literal.
            string query = $"SELECT * FROM `EbayOAuthState` WHERE `Id` = {id}";
            DataTable result = dbManager.GetDataTable(query);

            // Return null if no entries are found
            if (result.Rows.Count > 0)
            {
                // Only the first row is used, and Id is taken from the parameter, which matches
                // the row because of the WHERE filter.
                DataRow row = result.Rows[0];

                // Return an EbayOAuthState object with values from the DataRow
                return new EbayOAuthState
                {
                    Id = id,
                    AuthorizationCode = row["AuthorizationCode"].ToString(),
                    AcccessToken = row["AcccessToken"].ToString(),
                    ExpiresOn = Convert.ToDateTime(row["ExpiresOn"]),
                    RefreshToken = row["RefreshToken"].ToString(),
                    RefreshTokenExiresOn = Convert.ToDateTime(row["RefreshTokenExiresOn"]),
                    TokenType = row["TokenType"].ToString()
                };
            }
            // Reached when no row has that Id, so callers must handle a null result.
            return null;
        }

        // Get the ID of the last created entry
        public int GetLastEbayOAuthStateId()
        {
            return dbManager.GetLastInsertedId("EbayOAuthState");
        }
    }
}
