/*
 * Wraps EmployeeDataService for employee records, with lookup by integer id, full listing, create,
 * update and delete. The data service is built in the constructor from the given DBManager, and
 * every method passes its arguments through and returns the result unchanged.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class EmployeeService
    {
        private readonly EmployeeDataService _employeeDataService;
        private DBManager _dbManager;

        public EmployeeService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _employeeDataService = new EmployeeDataService(dbManager);
        }

        public Employee GetEmployeeById(int employeeId)
        {
            return _employeeDataService.GetEmployeeById(employeeId);
        }

        public List<Employee> GetAllEmployees()
        {
            return _employeeDataService.GetAllEmployees();
        }

        /// <summary>
        /// No check is made on the employee here; the object goes straight to CreateEmployee.
        /// </summary>
        public void AddEmployee(Employee employee)
        {
            _employeeDataService.CreateEmployee(employee);
        }

        public void UpdateEmployee(Employee employee)
        {
            _employeeDataService.UpdateEmployee(employee);
        }

        /// <summary>
        /// Deletes by integer id, the same key that GetEmployeeById takes.
        /// </summary>
        public void DeleteEmployee(int employeeId)
        {
            _employeeDataService.DeleteEmployee(employeeId);
        }
    }
}
