/*
 * Provides create, read, update and delete for the Product table through DBManager. GetValues
 * turns a Product into thirteen strings in attributes order for both CreateProduct and
 * UpdateProduct. Map turns any Product result table into a list, and the single-item lookups take
 * its first element or null. GetAllProducts exposes the raw DataTable, and GetAllProductsAsList
 * maps that same table. The new Id of an inserted product is not written back; GetLatestId reads
 * it afterwards.
 */
using EigenbelegToolAlpha.Models;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Product table, the accessory catalogue.
    /// </summary>
    public class ProductDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Order matters: GetValues must list its values in exactly this sequence.
        /// </summary>
        private readonly List<string> attributes = new List<string>()
        {
            "Title", "ModelCompatibility", "Brand", "Supplier", "EAN", "ProductDescription", "ProductDescriptionShort",
            "Category", "SubCategory", "Link", "PurchasePrice", "ShippingProduct", "InventoryId"
        };

        public ProductDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateProduct(Product product)
        {
            _dbManager.CreateEntrySafe("Product", attributes.ToArray(), GetValues(product));
        }

        public void UpdateProduct(Product product)
        {
            // product.Id picks the row, and every column in attributes is overwritten with the
            // object's current values.
            _dbManager.UpdateSpecificEntrySafe("Product", attributes.ToArray(), GetValues(product), product.Id);
        }

        public void DeleteProduct(int productId)
        {
            _dbManager.deleteEntry(productId, "Product");
        }

        public Product GetProductById(int productId)
        {
            return Map(_dbManager.GetDataTable("SELECT * FROM `Product` WHERE `Id` = @id", new MySqlParameter("@id", productId))).FirstOrDefault();
        }

        public Product GetProductByEAN(string ean)
        {
            // The EAN lookup goes through GetDataTableOneFilter. If several products share an EAN
            // the first mapped row wins; if none match, the result is null.
            return Map(_dbManager.GetDataTableOneFilter("Product", "EAN", ean)).FirstOrDefault();
        }

        public DataTable GetAllProducts()
        {
            return _dbManager.GetDataTable("SELECT * FROM `Product`");
        }

        public List<Product> GetAllProductsAsList()
        {
            return Map(GetAllProducts());
        }

        public int GetLatestId()
        {
            return _dbManager.GetLastInsertedId("Product");
        }

        private string[] GetValues(Product product)
        {
            // PurchasePrice uses invariant culture, so 9.99m is sent as "9.99" whatever the local
            // decimal separator.
            return new[]
            {
                product.Title, product.ModelCompatibility, product.Brand, product.Supplier, product.EAN,
                product.ProductDescription, product.ProductDescriptionShort, product.Category, product.SubCategory, product.Link,
                product.PurchasePrice.ToString(CultureInfo.InvariantCulture), product.ShippingProduct, product.InventoryId.ToString()
            };
        }

        private List<Product> Map(DataTable table)
        {
            // ToList maps all rows at once. Text columns turn NULL into an empty string, and a
            // NULL InventoryId reads back as 0.
            return table.Rows.Cast<DataRow>().Select(row => new Product
            {
                Id = Convert.ToInt32(row["Id"]),
                Title = row["Title"].ToString(),
                ModelCompatibility = row["ModelCompatibility"].ToString(),
                Brand = row["Brand"].ToString(),
                Supplier = row["Supplier"].ToString(),
                EAN = row["EAN"].ToString(),
                ProductDescription = row["ProductDescription"].ToString(),
                ProductDescriptionShort = row["ProductDescriptionShort"].ToString(),
                Category = row["Category"].ToString(),
                SubCategory = row["SubCategory"].ToString(),
                Link = row["Link"].ToString(),
                PurchasePrice = Convert.ToDecimal(row["PurchasePrice"]),
                ShippingProduct = row["ShippingProduct"].ToString(),
                InventoryId = row["InventoryId"] != DBNull.Value ? Convert.ToInt32(row["InventoryId"]) : 0
            }).ToList();
        }
    }
}
