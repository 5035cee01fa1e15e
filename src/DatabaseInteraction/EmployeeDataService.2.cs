/*
 * Maps Employee objects to and from rows of the Employee table through the DBManager passed to the
 * constructor. Writes hand DBManager two parallel arrays, one of column names and one of string
 * values. Reads build SELECT text, get a DataTable back and copy each row's columns into Employee
 * objects. Every method goes through the same DBManager.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class EmployeeDataService
    {
        private DBManager _dbManager;
        /// <summary>
        /// Column names for create and update. Their order must match the values lists built in
        /// CreateEmployee and UpdateEmployee, because the two are passed as parallel arrays.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Name",
            "Department",
            "HasOvertimeAccount"
        };

        public EmployeeDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateEmployee(Employee employee)
        {
            // HasOvertimeAccount is sent as the text "True" or "False" from bool.ToString. Id is
            // not among the written columns.
            List<string> values = new List<string>
            {
                employee.Name,
                employee.Department,
                employee.HasOvertimeAccount.ToString(),
            };

            _dbManager.CreateEntry("Employee", attributes.ToArray(), values.ToArray());
        }

        public void UpdateEmployee(Employee employee)
        {
            List<string> values = new List<string>
            {
                employee.Name,
                employee.Department,
                employee.HasOvertimeAccount.ToString()
            };

            // The Id is passed separately to select the row to change, not written as a column.
            _dbManager.UpdateSpecificEntry("Employee", attributes.ToArray(), values.ToArray(), employee.Id);
        }

        public void DeleteEmployee(int employeeId)
        {
            _dbManager.deleteEntry(employeeId, "Employee");
        }

        public List<Employee> GetAllEmployees()
        {
            string query = "SELECT * FROM `Employee`";
            DataTable result = _dbManager.GetDataTable(query);
            List<Employee> employees = new List<Employee>();

            foreach (DataRow row in result.Rows)
            {
                // A DBNull in Id or HasOvertimeAccount makes Convert throw and stops the whole
                // list. A DBNull Name or Department becomes an empty string through ToString.
                Employee employee = new Employee
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Department = row["Department"].ToString(),
                    HasOvertimeAccount = Convert.ToBoolean(row["HasOvertimeAccount"])
                };
                employees.Add(employee);
            }

            return employees;
        }

        public Employee GetEmployeeById(int employeeId)
        {
            string query = $"SELECT * FROM `Employee` WHERE `Id` = {employeeId}";
            DataTable result = _dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                // Id is taken from the argument rather than the row. Only the first row is used if
                // several match, and null is returned when none does.
                Employee employee = new Employee
                {
                    Id = employeeId,
                    Name = row["Name"].ToString(),
                    Department = row["Department"].ToString(),
                    HasOvertimeAccount = Convert.ToBoolean(row["HasOvertimeAccount"])
                };
                return employee;
            }

            return null;
        }
        public int GetLastEmployeeId()
        {
            return _dbManager.GetLastInsertedId("Employee");
        }
    }
}
