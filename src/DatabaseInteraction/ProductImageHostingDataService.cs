/*
 * Stores and looks up image links per model and colour in the ProductImageHosting table, using a
 * DBManager passed in by the caller. Create and Update send the Model, Color and Link columns with
 * values in the same order, Delete removes a row by id, and the readers map each row into a
 * ProductImageHosting. GetByModelAndColor returns the first row whose Model and Color both match,
 * or null. GetLastInsertedId passes this table's name to DBManager.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ProductImageHostingDataService
    {
        private DBManager _dbManager;
        /// <summary>
        /// The column order must equal the order of the values arrays in Create and Update; Id is
        /// not written.
        /// </summary>
        private List<String> attributes = new List<String>(new string[] 
                                    { "Model", "Color", "Link" });

        public ProductImageHostingDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        // Create a new product image hosting entry
        public void Create(ProductImageHosting productImageHosting)
        {
            List<String> values = new List<String>(new string[]
            {
                productImageHosting.Model, productImageHosting.Color, productImageHosting.Link
            });

            _dbManager.CreateEntry("ProductImageHosting", attributes.ToArray(), values.ToArray());
        }

        // Update an existing product image hosting entry
        public void Update(ProductImageHosting productImageHosting)
        {
            List<String> values = new List<String>(new string[]
            {
                productImageHosting.Model, productImageHosting.Color, productImageHosting.Link
            });

            // The entry's Id chooses the row, and only the three listed columns are overwritten.
            _dbManager.UpdateSpecificEntry("ProductImageHosting", attributes.ToArray(), values.ToArray(), productImageHosting.Id);
        }

        // Delete a product image hosting entry
        public void Delete(int id)
        {
            _dbManager.deleteEntry(id, "ProductImageHosting");
        }

        // Get all product image hosting entries
        public List<ProductImageHosting> GetAll()
        {
            String query = "SELECT * FROM `ProductImageHosting`";
            DataTable table = _dbManager.GetDataTable(query);
            List<ProductImageHosting> productImageHostings = new List<ProductImageHosting>();

            // An empty table gives an empty list. NULL text cells become empty strings, while a
            // NULL Id makes Convert.ToInt32 throw.
            foreach (DataRow row in table.Rows)
            {
                productImageHostings.Add(new ProductImageHosting
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Model = row["Model"].ToString(),
                    Color = row["Color"].ToString(),
                    Link = row["Link"].ToString()
                });
            }

            return productImageHostings;
        }

        // Get a product image hosting entry by ID
        public ProductImageHosting GetById(int id)
        {
            String query = String.Format("SELECT * FROM `ProductImageHosting` WHERE `Id` = {0}", id);
            DataTable result = _dbManager.GetDataTable(query);

            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                return new ProductImageHosting
                {
                    Id = id,
                    Model = row["Model"].ToString(),
                    Color = row["Color"].ToString(),
                    Link = row["Link"].ToString()
                };
            }

            return null;
        }

        // Get a product image hosting entry by model and color
        public ProductImageHosting GetByModelAndColor(string model, string color)
        {
            // Both values are escaped before quoting, so a colour such as Rose'Gold is sent as
            // 'Rose\'Gold'.
            String query = "SELECT * FROM `ProductImageHosting` WHERE `Model` = '" + EscapeSqlValue(model) + "' AND `Color` = '" + EscapeSqlValue(color) + "'";
            DataTable result = _dbManager.GetDataTable(query);

            // Only the first matching row is used; null means no link is stored for this model and
            // colour.
            if (result.Rows.Count > 0)
            {
                DataRow row = result.Rows[0];
                return new ProductImageHosting
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Model = row["Model"].ToString(),
                    Color = row["Color"].ToString(),
                    Link = row["Link"].ToString()
                };
            }

            return null;
        }

        public int GetLastInsertedId()
        {
            return _dbManager.GetLastInsertedId("ProductImageHosting");
        }

        /// <summary>
        /// Backslashes are doubled before quotes are prefixed with one, so a\b'c becomes a\\b\'c.
        /// Reversing the steps would double the backslashes added for quotes. Null passes through
        /// as null.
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
