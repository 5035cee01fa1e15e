/*
 * Writes one history event of a repair order as a new RepairOrderHistory row. It turns the
 * object's fields into strings in the column order of attributes and hands both arrays to
 * DBManager.CreateEntrySafe.
 */
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the RepairOrderHistory table; RepairNumber is the Id of the Repair row.
    /// </summary>
    public class RepairOrderHistoryDataService
    {
        private readonly DBManager _dbManager;
        private readonly List<string> attributes = new List<string>() { "RepairNumber", "Event", "MadeByUser", "Time" };

        public RepairOrderHistoryDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateRepairOrderHistory(RepairOrderHistory repairOrderHistory)
        {
            // Time is written as year-month-day with 24-hour time, the layout MySQL accepts for
            // DATETIME columns, and RepairNumber becomes its decimal text.
            List<string> values = new List<string>() {
                repairOrderHistory.RepairNumber.ToString(),
                repairOrderHistory.Event,
                repairOrderHistory.MadeByUser,
                repairOrderHistory.Time.ToString("yyyy-MM-dd HH:mm:ss")
            };
            _dbManager.CreateEntrySafe("RepairOrderHistory", attributes.ToArray(), values.ToArray());
        }
    }
}
