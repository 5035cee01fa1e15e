/*
 * Forwards sales report entry operations to SalesReportEntryDataService, created on the DBManager
 * passed in. Only listing, creating and deleting are offered; there is no update or single-entry
 * lookup. Each method is one pass-through call.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Services.bg_workers.Finance;
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class SalesReportEntryService
    {
        private readonly SalesReportEntryDataService _dataService;
        private readonly DBManager _dbManager;

        public SalesReportEntryService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new SalesReportEntryDataService(dbManager);
        }

        /// <summary>
        /// The DataTable form and the list form below read the same entries in separate calls.
        /// </summary>
        public DataTable GetAllSalesReportEntries()
        {
            return _dataService.GetAllSalesReportEntries();
        }

        public List<SalesReportEntry> GetAllSalesReportEntriesAsList()
        {
            return _dataService.GetAllSalesReportEntriesAsList();
        }

        public void CreateSalesReportEntry(SalesReportEntry entry)
        {
            _dataService.CreateSalesReportEntry(entry);
        }

        /// <summary>
        /// Deletes by id through the data service; the outcome for an unknown id is decided there.
        /// </summary>
        public void DeleteSalesReportEntry(int id)
        {
            _dataService.DeleteSalesReportEntry(id);
        }
    }
}
