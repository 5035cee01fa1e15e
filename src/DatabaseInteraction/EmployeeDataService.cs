using System;
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class EmployeeDataService
    {
        private DBManager _dbManager;

        /// <summary>
        /// The order is paired by position with the values lists in CreateEmployee and
        /// UpdateEmployee.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Name", "Department", "HasOvertimeAccount", "OverTimeBalance", "FixHoursPerMonth"
        };

        public EmployeeDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        // Create a new employee in the database
        public void CreateEmployee(Employee employee)
        {
            TimeSpan overtimeBalance = employee.OverTimeBalance;
            // Whole days are folded into the hours part, so a balance over 24 hours does not roll
            // over. The sign is written once in front and each part as an absolute value, because
            // every component of a negative TimeSpan is negative. Examples: 1 day 2 h 5 min gives
            // "26:05:00", minus 90 min gives "-01:30:00", and 100 h gives "100:00:00". Fractions
            // of a second are dropped.
            string formattedOvertime = $"{(overtimeBalance < TimeSpan.Zero ? "-" : "")}{Math.Abs(overtimeBalance.Days * 24 + overtimeBalance.Hours):D2}:{Math.Abs(overtimeBalance.Minutes):D2}:{Math.Abs(overtimeBalance.Seconds):D2}";

            // Prepare the values to insert into the database
            var values = new List<string>
            {
                employee.Name,
                employee.Department,
                Convert.ToInt32(employee.HasOvertimeAccount).ToString(),  // Convert boolean to int (1 or 0)
                formattedOvertime,  // Overtime as TimeSpan string
                employee.FixHoursPerMonth.ToString(System.Globalization.CultureInfo.InvariantCulture)  // Fix hours per month
            };

            _dbManager.CreateEntry("Employee", attributes.ToArray(), values.ToArray());
        }

        // Update an existing employee's details in the database
        public void UpdateEmployee(Employee employee)
        {
            TimeSpan overtimeBalance = employee.OverTimeBalance;
            // This must produce the same text format as CreateEmployee; change both together.
            string formattedOvertime = $"{(overtimeBalance < TimeSpan.Zero ? "-" : "")}{Math.Abs(overtimeBalance.Days * 24 + overtimeBalance.Hours):D2}:{Math.Abs(overtimeBalance.Minutes):D2}:{Math.Abs(overtimeBalance.Seconds):D2}";


            // Prepare the values to update in the database
            var values = new List<string>
            {
                employee.Name,
                employee.Department,
                Convert.ToInt32(employee.HasOvertimeAccount).ToString(),  // Convert boolean to int (1 or 0)
                formattedOvertime,  // Overtime as TimeSpan string
                employee.FixHoursPerMonth.ToString(System.Globalization.CultureInfo.InvariantCulture)  // Fix hours per month
            };

            // The row is chosen by employee.Id; all five columns are overwritten.
            _dbManager.UpdateSpecificEntry("Employee", attributes.ToArray(), values.ToArray(), employee.Id);
        }

        // Delete an employee from the database
        public void DeleteEmployee(int employeeId)
        {
            _dbManager.deleteEntry(employeeId, "Employee");
        }

        // Get all employees from the database
        public List<Employee> GetAllEmployees()
        {
            string query = $"SELECT * FROM `Employee`";
            DataTable result = _dbManager.GetDataTable(query);  // Fetch the data from the database

            List<Employee> employeeList = new List<Employee>();

            // OverTimeBalance is parsed from the column's text form with TimeSpan.Parse, and
            // FixHoursPerMonth is read with Convert.ToDecimal. A NULL in either column throws.
            foreach (DataRow row in result.Rows)
            {
                Employee employee = new Employee
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Department = row["Department"].ToString(),

                    HasOvertimeAccount = Convert.ToBoolean(row["HasOvertimeAccount"]),

                    OverTimeBalance = TimeSpan.Parse(row["OverTimeBalance"].ToString()),  // Convert overtime back to TimeSpan

                    FixHoursPerMonth = Convert.ToDecimal(row["FixHoursPerMonth"])  // Fix hours per month
                };

                employeeList.Add(employee);  // Add to the list of employees
            }

            return employeeList;  // Return the list of employees
        }

        // Get a specific employee by ID
        public Employee GetEmployeeById(int employeeId)
        {
            string query = $"SELECT * FROM `Employee` WHERE `Id` = {employeeId}";
            DataTable result = _dbManager.GetDataTable(query);

            // Check if a result exists
            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];

                // Id comes from the argument, not from the row.
                return new Employee
                {
                    Id = employeeId,
                    Name = row["Name"].ToString(),
                    Department = row["Department"].ToString(),
                    HasOvertimeAccount = Convert.ToBoolean(row["HasOvertimeAccount"]),
                    OverTimeBalance = TimeSpan.Parse(row["OverTimeBalance"].ToString()),
                    FixHoursPerMonth = Convert.ToDecimal(row["FixHoursPerMonth"])
                };
            }
            return null;  // Return null if employee not found
        }
        public Employee GetEmployeeByName(string employeeName)
        {
            // The name goes through EscapeSql; if several employees share a name, only the first
            // returned row is used.
            string query = $"SELECT * FROM `Employee` WHERE `Name` = '{EscapeSql(employeeName)}'";
            DataTable result = _dbManager.GetDataTable(query);

            // Check if a result exists
            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];

                return new Employee
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Department = row["Department"].ToString(),
                    HasOvertimeAccount = Convert.ToBoolean(row["HasOvertimeAccount"]),
                    OverTimeBalance = TimeSpan.Parse(row["OverTimeBalance"].ToString()),
                    FixHoursPerMonth = Convert.ToDecimal(row["FixHoursPerMonth"])
                };
            }
            return null;  // Return null if employee not found
        }

        // Get the ID of the last created employee entry
        public int GetLastEmployeeId()
        {
            return _dbManager.GetLastInsertedId("Employee");
        }

        // Escapes a value for use inside a quoted SQL string literal
        private static string EscapeSql(string value)
        {
            // Backslashes are doubled first, then quotes are escaped; swapping the two steps would
            // double the backslash added before each quote. A null value passes through as null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
