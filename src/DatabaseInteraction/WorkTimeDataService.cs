/*
 * Stores an employee's work periods, a start and end time each, in the WorkTime table and reads
 * them back. Writes format both times as text in the column order of attributes. Reads convert the
 * columns back with Convert.ToDateTime and Convert.ToInt32. The lookup by Id returns null when no
 * row exists.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class WorkTimeDataService
    {
        private DBManager _dbManager;
        /// <summary>
        /// Column order for writes: StartTime at index 0, EndTime at 1, EmployeeId at 2.
        /// </summary>
        private List<string> attributes = new List<string>() { "StartTime", "EndTime", "EmployeeId" };

        public WorkTimeDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateWorkTime(WorkTime workTime)
        {
            // Both times use a 24-hour pattern, so an end at 5 PM is stored as 17:00:00 in its
            // time part. Nothing here checks that EndTime comes after StartTime.
            List<string> values = new List<string>() {
                workTime.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                workTime.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                workTime.EmployeeId.ToString()
            };
            _dbManager.CreateEntry("WorkTime", attributes.ToArray(), values.ToArray());
        }

        public void UpdateWorkTime(WorkTime workTime)
        {
            List<string> values = new List<string>() {
                workTime.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                workTime.EndTime.ToString("yyyy-MM-dd HH:mm:ss"),
                workTime.EmployeeId.ToString()
            };
            // Same value layout as CreateWorkTime, plus workTime.Id to pick the row.
            _dbManager.UpdateSpecificEntry("WorkTime", attributes.ToArray(), values.ToArray(), workTime.Id);
        }

        public void DeleteWorkTime(int workTimeId)
        {
            _dbManager.deleteEntry(workTimeId, "WorkTime");
        }

        public List<WorkTime> GetAllWorkTimes()
        {
            string query = "SELECT * FROM `WorkTime`";

            DataTable data = _dbManager.GetDataTable(query);
            List<WorkTime> workTimes = new List<WorkTime>();
            foreach (DataRow row in data.Rows)
            {

                // A NULL in any of the four columns makes its Convert call throw
                // InvalidCastException and fails the whole list.
                WorkTime currentWorkTime = new WorkTime
                {
                    Id = Convert.ToInt32(row["Id"]),
                    StartTime = Convert.ToDateTime(row["StartTime"]),
                    EndTime = Convert.ToDateTime(row["EndTime"]),
                    EmployeeId = Convert.ToInt32(row["EmployeeId"])
                };
                workTimes.Add(currentWorkTime);
            }          
            return workTimes;
        }

        public WorkTime GetWorkTimeById(int workTimeId)
        {
            // The int id is interpolated as a bare number, and only the first returned row is
            // mapped.
            string query = $"SELECT * FROM `WorkTime` WHERE `Id` = {workTimeId}";
            DataTable data = _dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                // Id is copied from the argument rather than read from the row.
                return new WorkTime
                {
                    Id = workTimeId,
                    StartTime = Convert.ToDateTime(row["StartTime"]),
                    EndTime = Convert.ToDateTime(row["EndTime"]),
                    EmployeeId = Convert.ToInt32(row["EmployeeId"])
                };
            }
            // Null when no row has this Id.
            return null;
        }
    }
}
