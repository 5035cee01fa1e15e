/*
 * Saves and loads OAuth token state rows in the EbayOAuthState table through the DBManager
 * supplied to the constructor. Each write turns the model into six strings that pair by position
 * with the column names in attributes, with both expiry times formatted as yyyy-MM-dd HH:mm:ss.
 * GetEbayOAuthStateById reads one row back and parses both expiry columns with Convert.ToDateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class EbayOAuthStateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// These names match the column keys used by the read mapping in GetEbayOAuthStateById.
        /// Each value list must keep this order.
        /// </summary>
        private List<string> attributes = new List<string>() { "AuthorizationCode", "AcccessToken", "ExpiresOn", "RefreshToken", "RefreshTokenExiresOn", "TokenType" };

        public EbayOAuthStateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateEbayOAuthState(EbayOAuthState state)
        {
            // Expiry times keep whole seconds, and the stored string carries no time-zone offset.
            List<string> values = new List<string>
            {
                state.AuthorizationCode,
                state.AcccessToken,
                state.ExpiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.RefreshToken,
                state.RefreshTokenExiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.TokenType
            };
            dbManager.CreateEntrySafe("EbayOAuthState", attributes.ToArray(), values.ToArray());
        }

        public void UpdateEbayOAuthState(EbayOAuthState state)
        {
            List<string> values = new List<string>
            {
                state.AuthorizationCode,
                state.AcccessToken,
                state.ExpiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.RefreshToken,
                state.RefreshTokenExiresOn.ToString("yyyy-MM-dd HH:mm:ss"),
                state.TokenType
            };
            // The row is selected by state.Id. All six columns, including AuthorizationCode, are
            // rewritten on every update.
            dbManager.UpdateSpecificEntrySafe("EbayOAuthState", attributes.ToArray(), values.ToArray(), state.Id);
        }

        public void DeleteEbayOAuthState(int id)
        {
            dbManager.deleteEntry(id, "EbayOAuthState");
        }

        public DataTable GetAllEbayOAuthStates()
        {
            string query = "SELECT * FROM `EbayOAuthState`";
            return dbManager.GetDataTable(query);
        }

        public EbayOAuthState GetEbayOAuthStateById(int id)
        {
            string query = $"SELECT * FROM `EbayOAuthState` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when no row has this Id. A NULL in either expiry column makes
            // Convert.ToDateTime throw instead.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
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
            return null;
        }

        public int GetLastEbayOAuthStateId()
        {
            return dbManager.GetLastInsertedId("EbayOAuthState");
        }
    }
}
