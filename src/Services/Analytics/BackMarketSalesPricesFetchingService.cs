using System.Collections.Generic;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;

namespace EigenbelegToolAlpha.Services.Analytics
{
    /// <summary>
    /// Thin wrapper that passes each call straight to BackMarketSalesPricesFetchingDataService,
    /// which uses the DBManager given here.
    /// </summary>
    public class BackMarketSalesPricesFetchingService
    {
        private readonly BackMarketSalesPricesFetchingDataService _dataService;
        private DBManager _dbManager;

        public BackMarketSalesPricesFetchingService(DBManager dbManager)
        {
            // The same DBManager is kept and passed on, so this class and its data service share
            // one instance.
            _dbManager = dbManager;
            _dataService = new BackMarketSalesPricesFetchingDataService(dbManager);
        }

        // Methode zum Abrufen eines Eintrags basierend auf der ID
        public BackMarketSalesPricesFetching GetEntryById(int id)
        {
            return _dataService.GetEntryById(id);
        }

        // Methode zum Abrufen aller Einträge
        public List<BackMarketSalesPricesFetching> GetAllEntries()
        {
            return _dataService.GetAllEntries();
        }

        // Methode zum Hinzufügen eines neuen Eintrags
        public void AddEntry(BackMarketSalesPricesFetching entry)
        {
            _dataService.CreateEntry(entry);
        }

        // Methode zum Löschen eines Eintrags basierend auf der ID
        public void DeleteEntry(int id)
        {
            _dataService.DeleteEntry(id);
        }
    }
}
