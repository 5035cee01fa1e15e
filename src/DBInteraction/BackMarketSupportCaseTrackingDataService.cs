/*
 * Stores and reads records of support cases closed by hand, each pairing an orderline id with the
 * moment of closing. Writes pass the shared column list and a value list in the same order to
 * DBManager. Reads run plain SELECTs and map each DataRow back to a BackMarketSupportCaseTracking.
 * One orderline may have several records, and the single-record lookup picks the one with the
 * highest Id.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class BackMarketSupportCaseTrackingDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column order for create and update. The value lists in CreateTracking and UpdateTracking
        /// must follow it position by position, because both arrays are handed over side by side.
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
            // The timestamp is written as text in a fixed year-month-day, 24-hour form, so five in
            // the afternoon appears as 17:00:00 whatever the machine's date layout.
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

            // tracking.Id selects the row to change. OrderlineId is rewritten along with the time,
            // so an update can also move the record to another orderline.
            dbManager.UpdateSpecificEntry("BackMarketSupportCaseTracking", attributes.ToArray(), values.ToArray(), tracking.Id);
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
            var list = new List<BackMarketSupportCaseTracking>();
            foreach (DataRow row in dt.Rows)
            {
                list.Add(new BackMarketSupportCaseTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderlineId = row["OrderlineId"].ToString(),
                    ClosedManuallyAt = Convert.ToDateTime(row["ClosedManuallyAt"])
                });
            }
            return list;
        }

        public BackMarketSupportCaseTracking GetTrackingByOrderlineId(int orderlineId)
        {
            // With ORDER BY Id DESC and LIMIT 1, only the record with the highest Id comes back
            // when one orderline has several. The value is quoted, which matches OrderlineId being
            // written as a string by CreateTracking.
            string query = $@"
                SELECT * FROM `BackMarketSupportCaseTracking` 
                WHERE `OrderlineId` = '{orderlineId}'
                ORDER BY `Id` DESC
                LIMIT 1";
            var dt = dbManager.GetDataTable(query);
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                return new BackMarketSupportCaseTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    OrderlineId = row["OrderlineId"].ToString(),
                    ClosedManuallyAt = Convert.ToDateTime(row["ClosedManuallyAt"])
                };
            }
            // null, not an empty object, means no record exists for this orderline, so callers
            // must check for it.
            return null;
        }

        public int GetLastTrackingId()
        {
            return dbManager.GetLastInsertedId("BackMarketSupportCaseTracking");
        }
    }
}
