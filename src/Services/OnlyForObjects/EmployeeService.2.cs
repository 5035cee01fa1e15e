/*
 * Forwards Employee reads, inserts, updates and deletes to an EmployeeDataService that the
 * constructor creates from the supplied DBManager.
 */
using System.Collections.Generic;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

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

		/// <summary>
		/// Single records are looked up by int employee id; any other search has to go through
		/// GetAllEmployees.
		/// </summary>
		public Employee GetEmployeeById(int employeeId)
		{
			return _employeeDataService.GetEmployeeById(employeeId);
		}

		public List<Employee> GetAllEmployees()
		{
			return _employeeDataService.GetAllEmployees();
		}

		/// <summary>
		/// Add maps onto the data service's CreateEmployee method.
		/// </summary>
		public void AddEmployee(Employee employee)
		{
			_employeeDataService.CreateEmployee(employee);
		}

		public void UpdateEmployee(Employee employee)
		{
			_employeeDataService.UpdateEmployee(employee);
		}

		public void DeleteEmployee(int employeeId)
		{
			_employeeDataService.DeleteEmployee(employeeId);
		}
	}
}
