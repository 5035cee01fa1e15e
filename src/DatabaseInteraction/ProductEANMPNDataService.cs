/*
 * Reads and writes rows of the Product_EAN_MPN table, each holding Modell, Farbe, Speicher, MPN,
 * EAN and Region, through a shared DBManager. Writes pass the six column names in attributes with
 * values in the same order, converting Speicher to text. Reads turn each row back into a
 * Product_EAN_MPN and parse Speicher with Convert.ToInt32. GetProductByDevice finds the entry for
 * a Device by its Model, Color and Storage, and GetLastProductId asks DBManager for this table's
 * latest id.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ProductEANMPNDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// The order must match the values arrays in CreateProduct and UpdateProduct; Id is left
        /// out and so is never written here.
        /// </summary>
        private List<String> attributes = new List<String>(new string[]
                            { "Modell", "Farbe", "Speicher", "MPN", "EAN", "Region" });

        public ProductEANMPNDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateProduct(Product_EAN_MPN product)
        {
            // Speicher is the only non-string field and is turned into its decimal text, so 128 is
            // sent as "128".
            List<String> values = new List<String>(new string[]
            {
                product.Modell, product.Farbe, product.Speicher.ToString(), product.MPN, product.EAN, product.Region
            });

            dbManager.CreateEntry("Product_EAN_MPN", attributes.ToArray(), values.ToArray());
        }

        public void UpdateProduct(Product_EAN_MPN product)
        {
            List<String> values = new List<String>(new string[]
            {
                product.Modell, product.Farbe, product.Speicher.ToString(), product.MPN, product.EAN, product.Region
            });

            dbManager.UpdateSpecificEntry("Product_EAN_MPN", attributes.ToArray(), values.ToArray(), product.Id);
        }

        public void DeleteProduct(int productId)
        {
            dbManager.deleteEntry(productId, "Product_EAN_MPN");
        }

        public List<Product_EAN_MPN> GetAllProducts()
        {
            String query = "SELECT * FROM `Product_EAN_MPN`";
            DataTable table = dbManager.GetDataTable(query);
            List<Product_EAN_MPN> products = new List<Product_EAN_MPN>();

            // Convert.ToInt32 throws if an Id or Speicher cell is NULL or not numeric, which
            // aborts the whole list; NULL text columns become empty strings.
            foreach (DataRow row in table.Rows)
            {
                products.Add(new Product_EAN_MPN
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Modell = row["Modell"].ToString(),
                    Farbe = row["Farbe"].ToString(),
                    Speicher = Convert.ToInt32(row["Speicher"]),
                    MPN = row["MPN"].ToString(),
                    EAN = row["EAN"].ToString(),
                    Region = row["Region"].ToString()
                });
            }

            return products;
        }

        public Product_EAN_MPN GetProductById(int productId)
        {
            String query = String.Format("SELECT * FROM `Product_EAN_MPN` WHERE `Id` = {0}", productId);
            DataTable result = dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                return new Product_EAN_MPN
                {
                    Id = productId,
                    Modell = row["Modell"].ToString(),
                    Farbe = row["Farbe"].ToString(),
                    Speicher = Convert.ToInt32(row["Speicher"]),
                    MPN = row["MPN"].ToString(),
                    EAN = row["EAN"].ToString(),
                    Region = row["Region"].ToString()
                };
            }

            return null;
        }

        public Product_EAN_MPN GetProductByDevice(Device device)
        {
            // Model and Color are escaped and quoted, while Storage is inserted bare as a number.
            // A device with Model X, Color Blau and Storage 64 gives WHERE `Modell` = 'X' AND
            // `Farbe` = 'Blau' AND `Speicher` = 64, and all three must match.
            String query = "SELECT * FROM `Product_EAN_MPN` WHERE `Modell` = '" + EscapeSqlValue(device.Model) + "' AND `Farbe` = '" + EscapeSqlValue(device.Color) + "' " +
                $"AND `Speicher` = {device.Storage}";

            DataTable result = dbManager.GetDataTable(query);
            if (result.Rows.Count > 0)
            {
                // When several rows share the same triple, only the first one returned is mapped.
                DataRow row = result.Rows[0];
                return new Product_EAN_MPN
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Modell = row["Modell"].ToString(),
                    Farbe = row["Farbe"].ToString(),
                    Speicher = Convert.ToInt32(row["Speicher"]),
                    MPN = row["MPN"].ToString(),
                    EAN = row["EAN"].ToString(),
                    Region = row["Region"].ToString()
                };
            }
            return null;
        }

        public int GetLastProductId()
        {
            // Passes only the table name; the result is whatever id DBManager reports for
            // Product_EAN_MPN.
            return dbManager.GetLastInsertedId("Product_EAN_MPN");
        }

        /// <summary>
        /// Backslashes are doubled before quotes get a backslash, so the backslashes added for
        /// quotes are not doubled again. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

    }
}
