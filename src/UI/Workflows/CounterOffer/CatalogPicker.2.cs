/*
 * Builds the list of German counter-offer labels for one device by loading its repair, transaction
 * and buy-back order and reading two sources in turn: the repair's recorded defects, copied as
 * they are, then the order's comma-separated counter-offer reason identifiers, translated into
 * fixed labels. The optical labels depend on whether the order's buy-back grade is A. The fixed
 * labels it adds all appear as keys in CounterOfferReasonsCatalog.mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Forms.ArrivalOfGoodForm;
using EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic;

namespace EigenbelegToolAlpha.UI.Workflows.CounterOffer
{
    public class CatalogPicker
    {
        private DBManager _dbManager;
        private TransactionService _transactionService;
        private BuyBackOrderService _buyBackOrderService;
        private RepairService _repairService;

        private Device _device;
        private Repair _repair;
        private Transaction _transaction;
        private BuyBackOrderOwnSystem _buyBackOrder;
        /// <summary>
        /// Result buffer shared across calls; GetCatalogItems returns this very instance, so a
        /// later call clears and refills a list a caller already holds.
        /// </summary>
        private List<string> _catalogItems;

        public CatalogPicker()
        {
            _dbManager = new DBManager();
            _transactionService = new TransactionService(_dbManager);
            _buyBackOrderService = new BuyBackOrderService(_dbManager);
            _repairService = new RepairService(_dbManager);

            _catalogItems = new List<string>();
        }

        /// <summary>
        /// Each call reloads all related records for the given device before filling the list, so
        /// the picker can be reused for different devices; the defects always come before the
        /// reason-derived labels.
        /// </summary>
        public List<string> GetCatalogItems(Device device)
        {
            _catalogItems.Clear();

            _device = device;
            SetDeviceInfo();

            SetCatalogItemsFromDefectList();
            SetCatalogItemsFromIdentifier();

            return _catalogItems;
        }

        /// <summary>
        /// The order matters: the buy-back order is looked up by the transaction's Id, so the
        /// transaction must be loaded first.
        /// </summary>
        private void SetDeviceInfo()
        {
            _transaction = _transactionService.GetTransactionById(_device.TransactionId);
            _repair = _repairService.GetRepairById(_device.RepairId);
            _buyBackOrder = _buyBackOrderService.GetBuyBackOrderByTransactionId(_transaction.Id);
        }

        private void SetCatalogItemsFromDefectList()
        {
            foreach (string defect in _repair.Defects)
            {
                _catalogItems.Add(defect);
            }
        }

        private void SetCatalogItemsFromIdentifier()
        {
            // The split does no trimming, so an identifier only matches the comparisons below if
            // the stored string has no spaces around the commas.
            string[] counterOfferReasons = _buyBackOrder.CounterOfferReasons.Split(',');

            foreach (string identifier in counterOfferReasons)
            {
                // Model and storage mismatches share one label; if both identifiers are present,
                // the label is added twice. Identifiers that are neither of these nor contain
                // "optical" add nothing.
                if (identifier == CounterOfferCatalog.model || identifier == CounterOfferCatalog.storage)
                {
                    _catalogItems.Add("Modell oder Speicher weicht ab");
                }
                else if (identifier.Contains("optical"))
                {
                    OpticalConcretization(identifier);
                }
            }
        }

        /// <summary>
        /// Picks one of four labels from the identifier and the grade: opticalDisplay with grade A
        /// gives "Display Mikrokratzer", opticalDisplay with any other grade gives "Display
        /// zerkratzt", and any other optical identifier is treated as a case issue.
        /// </summary>
        private void OpticalConcretization(string identifier)
        {
            if (identifier == CounterOfferCatalog.opticalDisplay)
            {
                if (_buyBackOrder.BuyBackGrade == BuyBackGradeDefinition.Grade.A)
                {
                    _catalogItems.Add("Display Mikrokratzer");
                    return;
                }
                _catalogItems.Add("Display zerkratzt");
                return;
            }

            // Reached for every optical identifier other than opticalDisplay; grade A gives the
            // lighter scratch label, all other grades the heavier one.
            if (_buyBackOrder.BuyBackGrade == BuyBackGradeDefinition.Grade.A)
            {
                _catalogItems.Add("Gehäuse Kratzer");
                return;
            }
            _catalogItems.Add("Gehäuse stark zerkratzt");
        }
    }
}
