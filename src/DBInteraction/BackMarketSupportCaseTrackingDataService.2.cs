/*
 * Stores manual-close records for support cases in the BackMarketSupportCaseTracking table through
 * DBManager, and reads them back either as a raw DataTable or as mapped objects. Inserts and
 * updates pair the attributes list with a value list built in the same order, so the two must
 * change together. Reads map Id, OrderlineId and ClosedManuallyAt by column name.
 * GetTrackingByOrderlineId returns only the newest row for an orderline, or null when there is
 * none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class BackMarketSupportCaseTrackingDataService
    {
        private DBManager dbManager;

        /// <summary>
        /// Column names for inserts and updates; entry i here is matched to entry i of each value
        /// list built below.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "OrderlineId",
            "ClosedManuallyAt"
        };

        public BackMarketSupportCaseTrackingDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateTracking(BackMarketSupportCaseTracking tracking)
        {
            // ClosedManuallyAt is written as year-month-day text with 24-hour time, which the read
            // methods turn back into a DateTime with Convert.ToDateTime.
            var values = new List<string>
            {
                tracking.OrderlineId,
                tracking.ClosedManuallyAt.ToString("yyyy-MM-dd HH:mm:ss")
            };

            dbManager.CreateEntry("BackMarketSupportCaseTracking", attributes.ToArray(), values.ToArray());
        }

        public void UpdateTracking(BackMarketSupportCaseTracking tracking)
        {
            var values = new List<string>
            {
                tracking.OrderlineId,
                tracking.ClosedManuallyAt.ToString("yyyy-MM-dd HH:mm:ss")
            };

            // tracking.Id picks the row to overwrite, and both listed columns are replaced.
            dbManager.UpdateSpecificEntry(
                "BackMarketSupportCaseTracking",
                attributes.ToArray(),
                values.ToArray(),
                tracking.Id);
        }

        public void DeleteTracking(int id)
        {
            dbManager.deleteEntry(id, "BackMarketSupportCaseTracking");
        }

        public DataTable GetAllTrackings()
        {
            string query = "SELECT * FROM `BackMarketSupportCaseTracking`";
            return dbManager.GetDataTable(query);
        }

        public List<BackMarketSupportCaseTracking> GetAllTrackingsList()
        {
            var dt = GetAllTrackings();
            var result = new List<BackMarketSupportCaseTracking>();

            // An Id or ClosedManuallyAt cell holding DBNull makes the conversion throw, while a
            // DBNull OrderlineId becomes an empty string.
            foreach (DataRow row in dt.Rows)
            {
                result.Add(new BackMarketSupportCaseTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderlineId = row["OrderlineId"].ToString(),
                    ClosedManuallyAt = Convert.ToDateTime(row["ClosedManuallyAt"])
                });
            }

            return result;
        }

        public BackMarketSupportCaseTracking GetTrackingByOrderlineId(int orderlineId)
        {
            // The number is embedded as a quoted literal. Sorting by Id descending with LIMIT 1
            // keeps only the most recently inserted tracking when several rows share the
            // orderline.
            string query = $@"
                SELECT * FROM `BackMarketSupportCaseTracking` 
                WHERE `OrderlineId` = '{orderlineId}'
                ORDER BY `Id` DESC
                LIMIT 1";

            DataTable dt = dbManager.GetDataTable(query);

            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new BackMarketSupportCaseTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderlineId = row["OrderlineId"].ToString(),
                    ClosedManuallyAt = Convert.ToDateTime(row["ClosedManuallyAt"])
                };
            }

            return null;
        }

        public int GetLastTrackingId()
        {
            return dbManager.GetLastInsertedId("BackMarketSupportCaseTracking");
        }
    }
}
