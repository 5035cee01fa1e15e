using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.DBInteraction;
using EigenbelegToolAlpha.Services.bg_workers.Finance;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    /// <summary>
    /// Thin wrapper over SalesReportEntryDataService that lets callers list, store and delete sales
    /// report rows without touching the database layer.
    /// </summary>
    public class SalesReportEntryService
    {
        private readonly SalesReportEntryDataService _dataService;
        private readonly DBManager _dbManager;

        public SalesReportEntryService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // The data service gets the same DBManager instance, so both use one database
            // connection setup.
            _dataService = new SalesReportEntryDataService(dbManager);
        }

        public DataTable GetAllSalesReportEntries()
        {
            return _dataService.GetAllSalesReportEntries();
        }

        /// <summary>
        /// Get all sales report entries as a list of SalesReportEntry objects.
        /// </summary>
        /// <returns>List of SalesReportEntry objects</returns>
        public List<SalesReportEntry> GetAllSalesReportEntriesAsList()
        {
            return _dataService.GetAllSalesReportEntriesAsList();
        }

        /// <summary>
        /// Creates a new sales report entry in the database.
        /// </summary>
        /// <param name="entry"></param>
        public void CreateSalesReportEntry(SalesReportEntry entry)
        {
            _dataService.CreateSalesReportEntry(entry);
        }

        /// <summary>
        /// Deletes a sales report entry from the database.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteSalesReportEntry(int id)
        {
            _dataService.DeleteSalesReportEntry(id);
        }
    }
}
