/*
 * Forwards customer writes and lookups to a CustomerDataService built on the caller's DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to CustomerDataService; no checks of its own.
    /// </summary>
    public class CustomerService
    {
        private readonly CustomerDataService _dataService;
        private DBManager _dbManager;

        public CustomerService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // The data service shares the DBManager handed to this constructor.
            _dataService = new CustomerDataService(dbManager);
        }

        public void AddCustomer(Customer customer)
        {
            // The public name AddCustomer maps to the data layer's CreateCustomer.
            _dataService.CreateCustomer(customer);
        }

        public int GetLastCustomerId()
        {
            return _dataService.GetLastCustomerId();
        }

        /// <summary>
        /// Callers such as the Eigenbeleg and return documents read AddressId from the result to
        /// fetch the address next.
        /// </summary>
        public Customer GetCustomerById(int id)
        {
            return _dataService.GetCustomerById(id);
        }
    }
}
