/*
 * Builds the list of German counter-offer labels for one device. It loads the device's
 * transaction, repair and buy-back order into fields, copies the repair's defects into the list,
 * and then turns each comma-separated counter-offer reason of the order into a label. Optical
 * reasons are refined by the order's buy-back grade. GetCatalogItems must run its three steps in
 * this order, because the later steps read the objects that SetDeviceInfo stores.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.UI.Workflows.ArrivalOfGoods.Logic;
using System.Collections.Generic;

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
        private List<string> _catalogItems;

        /// <summary>
        /// Every service shares the one DBManager created here.
        /// </summary>
        public CatalogPicker()
        {
            _dbManager = new DBManager();

            // Instanziiere alle benötigten Services
            _transactionService = new TransactionService(_dbManager);
            _buyBackOrderService = new BuyBackOrderService(_dbManager);
            _repairService = new RepairService(_dbManager);
            _catalogItems = new List<string>();
        }

        /// <summary>
        /// Gibt eine Liste von Katalogelementen basierend auf der Reparatur und der Einkaufsbewertung zurück.
        /// </summary>
        public List<string> GetCatalogItems(Device device)
        {
            // The same list instance is cleared and refilled on every call, so a list returned by
            // an earlier call changes with the next call.
            _catalogItems.Clear();
            _device = device;

            SetDeviceInfo();
            SetCatalogItemsFromDefectList();
            SetCatalogItemsFromDetectedOffers();

            return _catalogItems;
        }

        /// <summary>
        /// Setzt die Transaktion, die Reparatur und den Rückkaufauftrag basierend auf dem Gerät.
        /// </summary>
        private void SetDeviceInfo()
        {
            // The transaction is loaded before the buy-back order because the order is looked up
            // by the transaction's Id.
            _transaction = _transactionService.GetTransactionById((int)_device.TransactionId);
            _repair = _repairService.GetRepairById((int)_device.RepairId);
            _buyBackOrder = _buyBackOrderService.GetBuyBackOrderByTransactionId(_transaction.Id);
        }

        /// <summary>
        /// Setzt die Katalogelemente basierend auf den Defekten der Reparatur.
        /// </summary>
        private void SetCatalogItemsFromDefectList()
        {
            // Defects are added in their stored order, and duplicates are kept.
            foreach (string d in _repair.Defects)
            {
                _catalogItems.Add(d);
            }
        }

        /// <summary>
        /// Setzt die Katalogelemente basierend auf den erkannten Angeboten des Rückkaufauftrags.
        /// </summary>
        private void SetCatalogItemsFromDetectedOffers()
        {
            // The parts are compared untrimmed, and a part that matches no branch adds nothing. An
            // empty reason string gives a single empty part.
            string[] counterOffers = _buyBackOrder.CounterOfferReasons.Split(',');

            foreach (var offer in counterOffers)
            {
                // Model and storage deviations share one label, so a reason list holding both adds
                // that label twice.
                if (offer == CounterOfferCatalog.Model || offer == CounterOfferCatalog.Storage)
                {
                    _catalogItems.Add("Modell oder Speicher weicht ab");
                }
                else if (offer.Contains("optical"))
                {
                    // Any part containing "optical" goes here, even one that equals neither
                    // optical constant.
                    OpticalConcretization(offer);
                }
                else if (offer == CounterOfferCatalog.Technical)
                {
                    _catalogItems.Add("Technischer Defekt");
                }
            }
        }

        /// <summary>
        /// Any identifier other than OpticalDisplay is treated as a body reason. Grade A gives the
        /// milder wording and every other grade the stronger one, e.g. OpticalDisplay with grade B
        /// gives "Display zerkratzt". The optical and model labels produced here are keys of the
        /// mappings in CounterOfferReasonsCatalog.
        /// </summary>
        private void OpticalConcretization(string identifier)
        {
            if (identifier == CounterOfferCatalog.OpticalDisplay)
            {
                if (_buyBackOrder.BuyBackGrade == BuyBackGradeDefinition.Grade.A)
                {
                    _catalogItems.Add("Display Mikrokratzer");
                }
                else
                {
                    _catalogItems.Add("Display zerkratzt");
                }
            }
            else // OpticalBody
            {
                if (_buyBackOrder.BuyBackGrade == BuyBackGradeDefinition.Grade.A)
                {
                    _catalogItems.Add("Gehäuse Kratzer");
                }
                else
                {
                    _catalogItems.Add("Gehäuse stark zerkratzt");
                }
            }
        }
    }
}
