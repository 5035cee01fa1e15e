/*
 * Keeps a DBManager-backed service for BackMarket purchase prices alongside the sales and purchase
 * price fetchers, all created in the constructor. Execute stores the exported sales prices in
 * _verkaufspreise. PushPurchasePricesToDB turns each Einkaufspreis into a
 * BackMarketPurchasePriceFetching entry.
 */
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.SalesPriceFetching;
using EigenbelegToolAlpha.Objects.Calculation;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.bg_workers
{
    public class BackMarketPriceFetching
    {
        private DBManager _dBManager;
        private BackMarketPurchasePriceFetchingService _purchasePriceDBService;
        private SalesPrices _salesPriceFetching;
        private PurchasePrices _purchasePriceFetching;
        private List<Einkaufspreis> _einkaufspreise;
        private List<Verkaufspreis> _verkaufspreise;

        public BackMarketPriceFetching()
        {
            _dBManager = new DBManager();
            _purchasePriceDBService = new BackMarketPurchasePriceFetchingService(_dBManager);
            _salesPriceFetching = new SalesPrices();
            _purchasePriceFetching = new PurchasePrices();
        }

        public void Execute()
        {
            _verkaufspreise = _salesPriceFetching.ExportSalesPrices();
        }

        /// <summary>
        /// Storage and BuyboxPrice go through Convert, so a non-numeric value throws partway
        /// through the loop and leaves earlier entries already added. Each entry is stamped with
        /// the local time at the moment it is added.
        /// </summary>
        private void PushPurchasePricesToDB(List<Einkaufspreis> data)
        {
            foreach (var item in data)
            {
                _purchasePriceDBService.AddPriceEntry(new EigenbelegToolAlpha.Objects.Analytics.BackMarketPurchasePriceFetching
                {
                    Model = item.Model,
                    Storage = Convert.ToInt32(item.Storage),
                    Grade = item.GradeCode,
                    Price = Convert.ToDecimal(item.BuyboxPrice),
                    Market = item.Market,
                    Date = DateTime.Now,
                });
            }
        }
    }
}
