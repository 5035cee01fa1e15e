/*
 * Gives callers purchase price records, looked up by model, storage and grade, plus a full list
 * and an insert. Each call is forwarded to a BackMarketPurchasePriceFetchingDataService that the
 * constructor builds from the supplied DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;
using System.Collections.Generic;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class BackMarketPurchasePriceFetchingService
    {
        private readonly BackMarketPurchasePriceFetchingDataService _dataService;
        private readonly DBManager _dBManager;

        public BackMarketPurchasePriceFetchingService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _dataService = new BackMarketPurchasePriceFetchingDataService(dbManager);
        }

        /// <summary>
        /// Grade is the enum imported statically from BuyBackGradeDefinition, and storage is passed
        /// as an int; all three values go to the data service together.
        /// </summary>
        public BackMarketPurchasePriceFetching GetPriceByModelStorageAndGrade(string model, int storage, Grade grade)
        {
            return _dataService.GetPriceByModelStorageAndGrade(model, storage, grade);
        }

        public List<BackMarketPurchasePriceFetching> GetAllPrices()
        {
            return _dataService.GetAllPrices();
        }

        /// <summary>
        /// Forwards to CreatePriceEntry; this service offers no update or delete.
        /// </summary>
        public void AddPriceEntry(BackMarketPurchasePriceFetching priceEntry)
        {
            _dataService.CreatePriceEntry(priceEntry);
        }

        
	}
}
