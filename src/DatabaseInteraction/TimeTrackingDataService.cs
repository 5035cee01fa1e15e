/*
 * Records the time a user spent on a task of a repair in the TimeTracking table. Entries are only
 * created, read and deleted here. Every read maps rows the same way and parses the stored Time
 * text back into a TimeSpan. The task lookup escapes its text and inlines it into the SQL.
 * GetLatestRefurbishmentByRepairId instead passes the repair Id as a MySqlParameter.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class TimeTrackingDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Write order of the columns. The values list in CreateTimeTracking follows it, with User
        /// first and RepairId last.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "User", "Task", "Time", "DateCreated", "RepairId" };

        public TimeTrackingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateTimeTracking(TimeTracking timeTracking)
        {
            // Time is written with TimeSpan.ToString(), so 1 h 30 min becomes "01:30:00", and a
            // span longer than a day gets a day prefix such as "1.02:00:00".
            List<string> values = new List<string>() {
                timeTracking.User,
                timeTracking.Task,
                timeTracking.Time.ToString(),
                timeTracking.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                timeTracking.RepairId.ToString()
            };
            _dbManager.CreateEntry("TimeTracking", attributes.ToArray(), values.ToArray());
        }

        public void DeleteTimeTracking(int id)
        {
            // Removes one entry by its row Id. This class offers no way to change an existing
            // entry.
            _dbManager.deleteEntry(id, "TimeTracking");
        }

        public List<TimeTracking> GetAllTimeTrackings()
        {
            string query = "SELECT * FROM `TimeTracking`";
            DataTable data = _dbManager.GetDataTable(query);
            List<TimeTracking> timeTrackings = new List<TimeTracking>();
            // The Time column's text must be in a form TimeSpan.Parse accepts, such as "01:30:00";
            // anything else throws FormatException. An empty table returns an empty list.
            foreach (DataRow row in data.Rows)
            {
                timeTrackings.Add(new TimeTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    User = row["User"].ToString(),
                    Task = row["Task"].ToString(),
                    Time = TimeSpan.Parse(row["Time"].ToString()),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    RepairId = Convert.ToInt32(row["RepairId"])
                });
            }
            return timeTrackings;
        }

        /// <summary>
        /// Returns the first row that matches both task and repair. The query has no ORDER BY, so
        /// when several entries match, the database decides which one comes back.
        /// </summary>
        public TimeTracking GetTimeTrackingByTaskAndRepairId(string task, int repairId)
        {
            // A null task becomes an empty string. EscapeString then escapes quotes before the
            // text is placed inside the quoted literal. repairId is an int and goes in as a bare
            // number.
            string safeTask = MySqlHelper.EscapeString(task ?? string.Empty);
            string query = $"SELECT * FROM `TimeTracking` WHERE `Task` = '{safeTask}' AND `RepairId` = {repairId}";
            DataTable data = _dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                return new TimeTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    User = row["User"].ToString(),
                    Task = row["Task"].ToString(),
                    Time = TimeSpan.Parse(row["Time"].ToString()),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    RepairId = Convert.ToInt32(row["RepairId"])
                };
            }
            return null;
        }

        /// <summary>
        /// Newest entry (by DateCreated) of the task "Refurbishment" for the repair, or null.
        /// </summary>
        public TimeTracking GetLatestRefurbishmentByRepairId(int repairId)
        {
            string query = "SELECT * FROM `TimeTracking` WHERE `Task` = 'Refurbishment' AND `RepairId` = @repairId ORDER BY `DateCreated` DESC LIMIT 1";
            // The repair Id travels as the @repairId parameter instead of being written into the
            // SQL text.
            DataTable data = _dbManager.GetDataTable(query, new MySqlParameter("@repairId", repairId));
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                return new TimeTracking
                {
                    Id = Convert.ToInt32(row["Id"]),
                    User = row["User"].ToString(),
                    Task = row["Task"].ToString(),
                    Time = TimeSpan.Parse(row["Time"].ToString()),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    RepairId = Convert.ToInt32(row["RepairId"])
                };
            }
            // Null when the repair has no Refurbishment entry.
            return null;
        }

        /// <summary>
        /// Returns DBManager.GetLastInsertedId for "TimeTracking", because CreateTimeTracking
        /// returns no Id.
        /// </summary>
        public int GetLastTimeTrackingId()
        {
            return _dbManager.GetLastInsertedId("TimeTracking");
        }
    }
}
