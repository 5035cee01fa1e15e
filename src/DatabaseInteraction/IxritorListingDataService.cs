/*
 * Gives create, read, update and delete access to IxritorListing rows via DBManager. Create and
 * Update share GetValues, so both send the same three columns in attributes order, and Update
 * targets the row by listing.Id. All reads go through GetListings, which maps every row of a
 * parameterised query to an IxritorListing. The SKU lookup first resolves the SKU to an Inventory
 * Id, then filters that entry's listings by sales channel in memory.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the IxritorListing table: the listing id of an inventory entry per sales channel.
    /// </summary>
    public class IxritorListingDataService
    {
        private readonly DBManager _dbManager;
        private readonly List<string> attributes = new List<string>() { "SalesChannel", "MarketplaceIdentifier", "InventoryId" };

        public IxritorListingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateIxritorListing(IxritorListing listing)
        {
            _dbManager.CreateEntrySafe("IxritorListing", attributes.ToArray(), GetValues(listing));
        }

        public void UpdateIxritorListing(IxritorListing listing)
        {
            // listing.Id selects the row to overwrite, so it must hold a stored Id. Id itself is
            // not among the updated columns.
            _dbManager.UpdateSpecificEntrySafe("IxritorListing", attributes.ToArray(), GetValues(listing), listing.Id);
        }

        public void DeleteIxritorListing(int id)
        {
            _dbManager.deleteEntry(id, "IxritorListing");
        }

        public IxritorListing GetIxritorListingById(int id)
        {
            // FirstOrDefault gives null when no row has this Id.
            return GetListings("SELECT * FROM `IxritorListing` WHERE `Id` = @id", new MySqlParameter("@id", id)).FirstOrDefault();
        }

        /// <summary>
        /// The listing has no SKU of its own: the SKU is the one of its inventory entry.
        /// </summary>
        public IxritorListing GetIxritorListingBySKU(string sku, string salesChannel)
        {
            // Resolves the Inventory Id whose SKU column equals sku. All listings of that entry
            // are then loaded and filtered here.
            int inventoryId = _dbManager.ExecuteQueryWithResult("Inventory", "Id", "SKU", sku);
            // The channel match uses string equality, so it is case-sensitive. The result is null
            // when the entry has no listing for that channel.
            return GetAllIxritorListingsByInventoryId(inventoryId).FirstOrDefault(l => l.SalesChannel == salesChannel);
        }

        public List<IxritorListing> GetAllIxritorListings()
        {
            return GetListings("SELECT * FROM `IxritorListing`");
        }

        public List<IxritorListing> GetAllIxritorListingsByInventoryId(int inventoryId)
        {
            return GetListings("SELECT * FROM `IxritorListing` WHERE `InventoryId` = @inventoryId", new MySqlParameter("@inventoryId", inventoryId));
        }

        private string[] GetValues(IxritorListing listing)
        {
            return new[] { listing.SalesChannel, listing.MarketplaceIdentifier, listing.InventoryId.ToString() };
        }

        private List<IxritorListing> GetListings(string query, params MySqlParameter[] parameters)
        {
            // ToList maps every row at once, so the list no longer depends on the DataTable; an
            // empty result gives an empty list.
            return _dbManager.GetDataTable(query, parameters).Rows.Cast<DataRow>().Select(row => new IxritorListing
            {
                Id = Convert.ToInt32(row["Id"]),
                SalesChannel = row["SalesChannel"].ToString(),
                MarketplaceIdentifier = row["MarketplaceIdentifier"].ToString(),
                InventoryId = Convert.ToInt32(row["InventoryId"])
            }).ToList();
        }
    }
}
