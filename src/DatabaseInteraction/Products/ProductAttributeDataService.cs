/*
 * Reads and writes rows of the ProductAttribute table through a shared DBManager, converting
 * between DataRow and ProductAttribute objects. Writes pass the column list in attributes together
 * with a value array built in the same order. Reads run SELECT queries and map each row field by
 * field. Lookups by id return null when no row matches, while list queries return an empty list.
 */
using EigenbelegToolAlpha.Models.Products;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction.Products
{
    public class ProductAttributeDataService
    {
        private DBManager dbManager;

        /// <summary>
        /// Column order must match the value lists in Create and Update, since names and values are
        /// passed as parallel arrays. Id is not written.
        /// </summary>
        private List<string> attributes = new List<string> { "Identifier", "Value", "ProductId" };

        public ProductAttributeDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void Create(ProductAttribute attr)
        {
            var values = new List<string>
            {
                attr.Identifier, attr.Value, attr.ProductId.ToString()
            };

            dbManager.CreateEntry("ProductAttribute", attributes.ToArray(), values.ToArray());
        }

        /// <summary>
        /// Rewrites all three columns and passes attr.Id to select the row, so attr.Id must be set.
        /// </summary>
        public void Update(ProductAttribute attr)
        {
            var values = new List<string>
            {
                attr.Identifier, attr.Value, attr.ProductId.ToString()
            };

            dbManager.UpdateSpecificEntry("ProductAttribute", attributes.ToArray(), values.ToArray(), attr.Id);
        }

        public void Delete(int id)
        {
            dbManager.deleteEntry(id, "ProductAttribute");
        }

        public DataTable GetAllAsDataTable()
        {
            string query = "SELECT * FROM `ProductAttribute`";
            return dbManager.GetDataTable(query);
        }

        public List<ProductAttribute> GetAllAsList()
        {
            DataTable dt = GetAllAsDataTable();
            var products = new List<ProductAttribute>();

            foreach (DataRow row in dt.Rows)
            {
                // Convert.ToInt32 throws on DBNull, while ToString on DBNull yields an empty
                // string, so a null Identifier or Value reads as empty.
                products.Add(new ProductAttribute
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Identifier = row["Identifier"].ToString(),
                    Value = row["Value"].ToString(),
                    ProductId = Convert.ToInt32(row["ProductId"])
                });
            }

            return products;
        }

        public ProductAttribute GetById(int id)
        {
            // The id is an int, so interpolation puts only digits into the query.
            string query = $"SELECT * FROM `ProductAttribute` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                // Id is taken from the argument rather than the row, and only the first matching
                // row is read.
                return new ProductAttribute
                {
                    Id = id,
                    Identifier = row["Identifier"].ToString(),
                    Value = row["Value"].ToString(),
                    ProductId = Convert.ToInt32(row["ProductId"])
                };
            }
            return null;
        }

        /// <summary>
        /// Returns every attribute whose ProductId matches, mapped as in GetAllAsList; an unknown
        /// id yields an empty list.
        /// </summary>
        public List<ProductAttribute> GetProductAttributesByProductId(int productId)
        {
            string query = $"SELECT * FROM `ProductAttribute` WHERE `ProductId` = {productId}";
            DataTable dt = dbManager.GetDataTable(query);
            
            var attrs = new List<ProductAttribute>();
            foreach (DataRow row in dt.Rows)
            {
                attrs.Add(new ProductAttribute
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Identifier = row["Identifier"].ToString(),
                    Value = row["Value"].ToString(),
                    ProductId = Convert.ToInt32(row["ProductId"])
                });
            }
            return attrs;
        }

        public int GetLastInsertedId()
        {
            return dbManager.GetLastInsertedId("ProductAttribute");
        }
    }
}
