/*
 * Maps ProductDetails objects to and from rows of the ProductDetails table through a DBManager
 * passed into the constructor. Writes send the twelve column names in attributes alongside a value
 * array built in the same order, while reads build SQL text, fetch a DataTable and copy each
 * column back into a property as a string. Lookups by model or id return the first matching row,
 * or null when nothing matches. EscapeSqlValue prepares the model text before it is placed inside
 * a quoted literal.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ProductDetailsDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column names written on create and update. Position i must match position i of the
        /// values arrays built in CreateProduct and UpdateProduct, so a new column has to go in at
        /// the same place in all three lists. Id is absent, so it is never written from here.
        /// </summary>
        private List<String> attributes = new List<String>(new string[]
            					    { "Model", "Connectivity", "RAM", "Features", "ScreenSize", "SIMSlot", 
                                      "ModelNumber", "StorageCardFormat", "FrequencyBand", "CameraResolution", "Style", "ChipsetModel"});

        public ProductDetailsDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateProduct(ProductDetails product)
        {
            // Values follow the exact order of attributes; every property is already a string, so
            // none needs converting.
            List<String> values = new List<String>(new string[] 
            {
                product.Model, product.Connectivity, product.RAM, product.Features, product.ScreenSize, product.SIMSlot,
                product.ModelNumber, product.StorageCardFormat, product.FrequencyBand, product.CameraResolution, product.Style, product.ChipsetModel
            });

            dbManager.CreateEntry("ProductDetails", attributes.ToArray(), values.ToArray());
        }

        public void UpdateProduct(ProductDetails product)
        {
            List<String> values = new List<String>(new string[]
            {
                product.Model, product.Connectivity, product.RAM, product.Features, product.ScreenSize, product.SIMSlot,
                product.ModelNumber, product.StorageCardFormat, product.FrequencyBand, product.CameraResolution, product.Style, product.ChipsetModel
            });

            // product.Id picks the row to change; the Id column itself is not among the columns
            // updated.
            dbManager.UpdateSpecificEntry("ProductDetails", attributes.ToArray(), values.ToArray(), product.Id);
        }

        public void DeleteProduct(int productId)
        {
            dbManager.deleteEntry(productId, "ProductDetails");
        }

        public List<ProductDetails> GetAllProducts()
        {
            String query = "SELECT * FROM `ProductDetails`";
            DataTable table = dbManager.GetDataTable(query);
            List<ProductDetails> products = new List<ProductDetails>();

            // An empty table yields an empty list, never null. Text columns go through ToString,
            // so a database NULL becomes an empty string, while Convert.ToInt32 on a NULL Id would
            // throw.
            foreach (DataRow row in table.Rows)
            {
                ProductDetails product = new ProductDetails
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Model = row["Model"].ToString(),
                    Connectivity = row["Connectivity"].ToString(),
                    RAM = row["RAM"].ToString(),
                    Features = row["Features"].ToString(),
                    ScreenSize = row["ScreenSize"].ToString(),
                    SIMSlot = row["SIMSlot"].ToString(),
                    ModelNumber = row["ModelNumber"].ToString(),
                    StorageCardFormat = row["StorageCardFormat"].ToString(),
                    FrequencyBand = row["FrequencyBand"].ToString(),
                    CameraResolution = row["CameraResolution"].ToString(),
                    Style = row["Style"].ToString(),
                    ChipsetModel = row["ChipsetModel"].ToString()
                };
                products.Add(product);
            }

            return products;
        }

        public ProductDetails GetProductByModel(string model)
        {
            // The model is escaped and wrapped in single quotes, so a model written A'B produces
            // the clause `Model` = 'A\'B'.
            String query = "SELECT * FROM `ProductDetails` WHERE `Model` = '" + EscapeSqlValue(model) + "'";
            
            DataTable result = dbManager.GetDataTable(query);
            if (result.Rows.Count > 0)
            {
                // If several rows share the model, only the first one returned is mapped, in
                // whatever order the database returns them.
                DataRow row = result.Rows[0];

                ProductDetails product = new ProductDetails
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Model = row["Model"].ToString(),
                    Connectivity = row["Connectivity"].ToString(),
                    RAM = row["RAM"].ToString(),
                    Features = row["Features"].ToString(),
                    ScreenSize = row["ScreenSize"].ToString(),
                    SIMSlot = row["SIMSlot"].ToString(),
                    ModelNumber = row["ModelNumber"].ToString(),
                    StorageCardFormat = row["StorageCardFormat"].ToString(),
                    FrequencyBand = row["FrequencyBand"].ToString(),
                    CameraResolution = row["CameraResolution"].ToString(),
                    Style = row["Style"].ToString(),
                    ChipsetModel = row["ChipsetModel"].ToString()
                };

                return product;
            }
            // Null, not an exception, signals that no row matched, so callers have to check for
            // it.
            return null;
        }

        public ProductDetails GetProductById(int productId)
        {
            // productId is an int, so it is formatted in directly, with no quotes or escaping.
            String query = String.Format("SELECT * FROM `ProductDetails` WHERE `Id` = {0}", productId);
            DataTable result = dbManager.GetDataTable(query);
            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                ProductDetails product = new ProductDetails
                {
                    Id = productId,
                    Model = row["Model"].ToString(),
                    Connectivity = row["Connectivity"].ToString(),
                    RAM = row["RAM"].ToString(),
                    Features = row["Features"].ToString(),
                    ScreenSize = row["ScreenSize"].ToString(),
                    SIMSlot = row["SIMSlot"].ToString(),
                    ModelNumber = row["ModelNumber"].ToString(),
                    StorageCardFormat = row["StorageCardFormat"].ToString(),
                    FrequencyBand = row["FrequencyBand"].ToString(),
                    CameraResolution = row["CameraResolution"].ToString(),
                    Style = row["Style"].ToString(),
                    ChipsetModel = row["ChipsetModel"].ToString()
                };
                return product;
            }
            return null;
        }

        /// <summary>
        /// Doubles every backslash first and then puts a backslash before each single quote, so the
        /// text can sit inside a quoted SQL literal; a\b'c becomes a\\b\'c. The order matters:
        /// escaping quotes first would let the next step double the backslash just added, turning '
        /// into \\' and leaving the quote unescaped. Null in gives null out.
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
