/*
 * Passes BackMarket purchase-price lookups and inserts straight through to
 * BackMarketPurchasePriceFetchingDataService. That data service is built in the constructor from
 * the DBManager the caller supplies, and each method forwards its arguments to it unchanged.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;
using System.Collections.Generic;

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
        /// Looks up a single price entry by the combination of model name, storage size and
        /// buy-back grade; what comes back when nothing matches is decided by the data service.
        /// </summary>
        public BackMarketPurchasePriceFetching GetPriceByModelStorageAndGrade(string model, int storage, BuyBackGradeDefinition.Grade grade)
        {
            return _dataService.GetPriceByModelStorageAndGrade(model, storage, grade);
        }

        public List<BackMarketPurchasePriceFetching> GetAllPrices()
        {
            return _dataService.GetAllPrices();
        }

        /// <summary>
        /// Passes the entry through to CreatePriceEntry without checking it first, so any
        /// validation, and any handling of a duplicate model, storage and grade, happens in the
        /// data layer.
        /// </summary>
        public void AddPriceEntry(BackMarketPurchasePriceFetching priceEntry)
        {
            _dataService.CreatePriceEntry(priceEntry);
        }
    }
}
