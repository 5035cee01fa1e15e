/*
 * Takes each inventory need not yet flagged as listed, finds its inventory by SKU and that
 * inventory's listings, and raises stock by one with a matching movement record. It then pushes
 * the new quantity to each listing's sales channel, flags the need as listed, and finally emails a
 * summary. Failures are gathered as German text in _errorList instead of stopping the run. The
 * error list and listed count are instance fields that this class never resets, so a second
 * ExecuteNewStock call on the same instance carries the earlier errors and counts forward.
 * UpdateMarketplaceListing chooses the channel handler by SalesChannel and turns exceptions into
 * error entries.
 */
using System.Collections.Generic;
using System.Linq;
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.Mail;
using EigenbelegToolAlpha.Services.OnlyForObjects;
using EigenbelegToolAlpha.Services.ModelServices.Inventory;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.APIHandler.Ebay;

namespace EigenbelegToolAlpha.Services
{
    public class MarketplaceStockUpdater
    {
        private readonly DBManager _dBManager;
        private readonly EmailHelper _emailHelper;

        private readonly InventoryService _inventoryService;
        private readonly InventoryMovementService _inventoryMovementService;
        private readonly InventoryNeedToBeListedService _inventoryNeedToBeListedService;
        private readonly IxritorListingService _listingService;

        private readonly BackMarketAPIHandler _backMarketAPIHandler;
        private readonly EbayApiHandler _ebayApiHandler;
        private readonly KauflandAPIHandler _kauflandApiHandler;

        /// <summary>
        /// Collects every failure message of the run; its content decides the mail status and
        /// whether the error mail is sent.
        /// </summary>
        private readonly List<string> _errorList;
        /// <summary>
        /// Counts needs flagged as listed in this instance's runs and is reported in the summary
        /// mail.
        /// </summary>
        private int _listedCount;

        public MarketplaceStockUpdater()
        {
            _dBManager = new DBManager();
            _emailHelper = new EmailHelper();

            _inventoryService = new InventoryService(_dBManager);
            _inventoryMovementService = new InventoryMovementService(_dBManager);
            _inventoryNeedToBeListedService = new InventoryNeedToBeListedService(_dBManager);
            _listingService = new IxritorListingService(_dBManager);

            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _ebayApiHandler = new EbayApiHandler();
            _kauflandApiHandler = new KauflandAPIHandler();

            _errorList = new List<string>();
            _listedCount = 0;
        }

        public void ExecuteNewStock()
        {
            var neededInventories = _inventoryNeedToBeListedService.GetInventoryList()
                .Where(i => !i.IsListed)
                .ToList();

            foreach (var need in neededInventories)
            {
                var inventory = _inventoryService.GetInventoryBySKU(need.SKU);
                // A missing inventory leaves the need unflagged, so the next run tries it again.
                if (inventory == null)
                {
                    _errorList.Add($"Kein Inventory für SKU {need.SKU} gefunden.");
                    continue;
                }

                var listings = _listingService.GetAllIxritorListingsByInventoryId(inventory.Id);
                if (listings == null || listings.Count == 0)
                {
                    _errorList.Add($"Keine Listings für Inventory {inventory.Id} gefunden.");
                    // Without listings the entry is neither flagged as listed nor counted in the
                    // stock, so a later run raises the quantity once when listings exist.
                    continue;
                }

                // The quantity is raised and saved before the marketplace calls, so they send the
                // new count, for example 2 becomes 3.
                inventory.Quantity += 1;
                _inventoryService.UpdateInventory(inventory);
                _inventoryMovementService.AddInventoryMovement(new InventoryMovement
                {
                    InventoryId = inventory.Id,
                    Change = 1,
                    Trigger = "Listing",
                    DateCreated = System.DateTime.Now
                });

                foreach (var listing in listings)
                {
                    bool success = UpdateMarketplaceListing(listing, inventory);

                    // A failed channel update neither undoes the stock increase nor stops the need
                    // from being flagged below.
                    if (!success)
                    {
                        _errorList.Add($"Fehler beim Aktualisieren von {listing.MarketplaceIdentifier} ({listing.SalesChannel})");
                    }
                }

                // Set even if some listing updates failed, so this need will not raise the stock
                // again on later runs.
                need.IsListed = true;
                _inventoryNeedToBeListedService.UpdateInventory(need);
                _listedCount++;
            }

            SendSummaryMail();
        }

        /// <summary>
        /// Returns true when the channel handler reports success. Kaufland listings count as
        /// successful without a remote call, and any other channel returns false. An exception is
        /// logged to _errorList and reported as false, so one failing listing does not end the
        /// loop.
        /// </summary>
        private bool UpdateMarketplaceListing(IxritorListing listing, Inventory inventory)
        {
            try
            {
                if (listing.SalesChannel == SalesChannel.backMarket)
                {
                    return _backMarketAPIHandler.UpdateListingBySku(inventory.SKU, inventory.Quantity, null);
                }
                else if (listing.SalesChannel == SalesChannel.ebay)
                {
                    return _ebayApiHandler.UpdateInventoryQuantity(inventory.SKU, inventory.Quantity);
                }
                else if (listing.SalesChannel == SalesChannel.kaufland)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                _errorList.Add($"Exception für {listing.MarketplaceIdentifier} ({listing.SalesChannel}): {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Always sends the short status mail to the logging address. Only when errors exist is a
        /// second mail, with the same text plus the error list, sent to the handling address.
        /// </summary>
        private void SendSummaryMail()
        {
            string subject = $"{System.DateTime.Now} bg worker: Listing";
            // Any single error marks the whole run as failed, even when items were listed.
            string status = _errorList.Any() ? "Gescheitert" : "Erfolgreich";
            string body = $"Status: {status}\r\nGelistete Items: {_listedCount}";

            _emailHelper.SendEmail(MailAddresses.logging, subject, body);

            if (_errorList.Any())
            {
                // Two errors A and B give "Fehlerliste:" followed by the lines "- A" and "- B".
                string errorBody = body + "\r\n\r\nFehlerliste:\r\n- " + string.Join("\r\n- ", _errorList);
                _emailHelper.SendEmail(MailAddresses.handlingZapier, subject, errorBody);
            }
        }
    }
}
