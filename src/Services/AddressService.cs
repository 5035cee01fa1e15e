/*
 * Forwards address writes and lookups to an AddressDataService that is built on the DBManager
 * passed in.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to AddressDataService; no checks of its own.
    /// </summary>
    public class AddressService
    {
        private readonly AddressDataService _dataService;
        private DBManager _dbManager;

        public AddressService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // The data service gets the same DBManager as this class, so both work through the one
            // manager the caller supplied.
            _dataService = new AddressDataService(dbManager);
        }

        public void CreateAddress(Address address)
        {
            _dataService.CreateAddress(address);
        }

        /// <summary>
        /// Returns whatever the data layer reports as the last id; nothing here ties it to the
        /// address created by the preceding call.
        /// </summary>
        public int GetLastAddressId()
        {
            return _dataService.GetLastAddressId();
        }

        public Address GetAddressById(int id)
        {
            return _dataService.GetAddressById(id);
        }
    }
}
