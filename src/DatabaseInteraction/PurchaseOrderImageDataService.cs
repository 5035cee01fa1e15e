/*
 * Stores images attached to purchase orders in the PurchaseOrderImage table, keeping the bytes as
 * Base64 text next to the order id. Create and Update encode the bytes the same way and use the
 * column order in attributes. Reads go through MapRowToImage, which decodes the text back to
 * bytes.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class PurchaseOrderImageDataService
    {
        private DBManager dbManager;

        /// <summary>
        /// Order must match the two-value lists in Create and Update.
        /// </summary>
        private List<string> attributes = new List<string>
            {
                "Data", "PurchaseOrderId"
            };

        public PurchaseOrderImageDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void Create(PurchaseOrderImage image)
        {
            // Convert.ToBase64String throws ArgumentNullException when image.Data is null, before
            // anything is written.
            string dataBase64 = Convert.ToBase64String(image.Data);
            var values = new List<string>
            {
                dataBase64,
                image.PurchaseOrderId.ToString()
            };

            dbManager.CreateEntry("PurchaseOrderImage", attributes.ToArray(), values.ToArray());
        }

        /// <summary>
        /// Replaces the data and order id of the row with image.Id.
        /// </summary>
        public void Update(PurchaseOrderImage image)
        {
            string dataBase64 = Convert.ToBase64String(image.Data);
            var values = new List<string>
            {
                dataBase64,
                image.PurchaseOrderId.ToString()
            };

            dbManager.UpdateSpecificEntry("PurchaseOrderImage", attributes.ToArray(), values.ToArray(), image.Id);
        }

        public void Delete(int id)
        {
            dbManager.deleteEntry(id, "PurchaseOrderImage");
        }

        public DataTable GetAll()
        {
            string query = "SELECT * FROM `PurchaseOrderImage`";
            return dbManager.GetDataTable(query);
        }

        public List<PurchaseOrderImage> GetAllAsList()
        {
            var products = new List<PurchaseOrderImage>();
            var dataTable = GetAll();

            foreach (DataRow row in dataTable.Rows)
            {
                products.Add(MapRowToImage(row));
            }

            return products;
        }

        /// <summary>
        /// Returns null when no row matches the id.
        /// </summary>
        public PurchaseOrderImage GetById(int id)
        {
            string query = $"SELECT * FROM `PurchaseOrderImage` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            
            if (dt.Rows.Count > 0)
            {
                return MapRowToImage(dt.Rows[0]);
            }
            return null;
        }

        public int GetLastId()
        {
            return dbManager.GetLastInsertedId("PurchaseOrderImage");
        }

        /// <summary>
        /// Reads Data with ToString and Base64-decodes it, so the column is expected to come back
        /// as text, whereas ProductImageDataService casts its Data column to byte[] first. Text
        /// that is not valid Base64 throws FormatException.
        /// </summary>
        private PurchaseOrderImage MapRowToImage(DataRow row)
        {
            return new PurchaseOrderImage
            {
                Id = Convert.ToInt32(row["Id"]),
                Data = Convert.FromBase64String(row["Data"].ToString()),
                PurchaseOrderId = Convert.ToInt32(row["PurchaseOrderId"])
            };
        }
    }
}
