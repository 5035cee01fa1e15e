/*
 * Stores product images in the ProductImage table through DBManager, keeping the image bytes as
 * Base64 text next to the product id, position and hosting link. Create and update encode the
 * bytes and pass the values in the column order of attributes. Each of the three read paths
 * decodes the Data column back to bytes and builds ProductImage objects. Images can be deleted one
 * at a time by image id or all at once by product id.
 */
using EigenbelegToolAlpha.Models.Products;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction.Products
{
    public class ProductImageDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Order must match the value lists built in CreateProductImage and UpdateProductImage. Id
        /// is not written.
        /// </summary>
        private List<String> attributes = new List<string> { "Data", "ProductId", "Position", "HostingLink" };

        public ProductImageDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateProductImage(ProductImage productImage)
        {
            // Convert.ToBase64String throws ArgumentNullException when Data is null, and a null
            // HostingLink is stored as an empty string.
            List<string> values = new List<string>
            {
                Convert.ToBase64String(productImage.Data),
                productImage.ProductId.ToString(),
                productImage.Position.ToString(),
                productImage.HostingLink ?? ""
            };
            dbManager.CreateEntry("ProductImage", attributes.ToArray(), values.ToArray());
        }

        /// <summary>
        /// Rewrites every column, including the full image data, for the row with productImage.Id.
        /// </summary>
        public void UpdateProductImage(ProductImage productImage)
        {
            List<string> values = new List<string>
            {
                Convert.ToBase64String(productImage.Data),
                productImage.ProductId.ToString(),
                productImage.Position.ToString(),
                productImage.HostingLink ?? ""
            };
            dbManager.UpdateSpecificEntry("ProductImage", attributes.ToArray(), values.ToArray(), productImage.Id);
        }

        public void DeleteProductImage(int productImageId)
        {
            dbManager.deleteEntry(productImageId, "ProductImage");
        }

        public void DeleteImagesByProductId(int productId)
        {
            // Removes all images of one product in a single statement. A product with no images
            // matches no rows.
            string query = $"DELETE FROM `ProductImage` WHERE `ProductId` = {productId}";
            dbManager.ExecuteQuery(query);
        }

        public DataTable GetAllProductImages()
        {
            string query = "SELECT * FROM `ProductImage`";
            return dbManager.GetDataTable(query);
        }

        public List<ProductImage> GetAllProductImagesAsList()
        {
            DataTable dt = GetAllProductImages();
            var products = new List<ProductImage>();

            foreach (DataRow row in dt.Rows)
            {
                // The Data column must come back as byte[] or the cast throws. Those bytes are
                // read as UTF-8 text and then Base64-decoded, reversing the encoding in
                // CreateProductImage. A DBNull HostingLink becomes an empty string, since ?. only
                // guards against null.
                products.Add(new ProductImage
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Data = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString((byte[])row["Data"])),
                    ProductId = Convert.ToInt32(row["ProductId"]),
                    Position = Convert.ToInt32(row["Position"]),
                    HostingLink = row["HostingLink"]?.ToString()
                });
            }

            return products;
        }

        public ProductImage GetProductImageById(int productImageId)
        {
            string query = $"SELECT * FROM `ProductImage` WHERE `Id` = {productImageId}";
            DataTable dt = dbManager.GetDataTable(query);
            
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                // Uses the argument as Id, decodes Data as in GetAllProductImagesAsList, and
                // returns null when no row matches.
                return new ProductImage
                {
                    Id = productImageId,
                    Data = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString((byte[])row["Data"])),
                    ProductId = Convert.ToInt32(row["ProductId"]),
                    Position = Convert.ToInt32(row["Position"]),
                    HostingLink = row["HostingLink"]?.ToString()
                };
            }
            return null;
        }

        public List<ProductImage> GetImagesByProductId(int productId)
        {
            // The query has no ORDER BY, so the list follows whatever order the database returns,
            // not Position.
            string query = $"SELECT * FROM `ProductImage` WHERE `ProductId` = {productId}";
            DataTable dt = dbManager.GetDataTable(query);
            
            var images = new List<ProductImage>();
            foreach (DataRow row in dt.Rows)
            {
                images.Add(new ProductImage
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Data = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString((byte[])row["Data"])),
                    ProductId = Convert.ToInt32(row["ProductId"]),
                    Position = Convert.ToInt32(row["Position"]),
                    HostingLink = row["HostingLink"]?.ToString()
                });
            }
            return images;
        }

        public int GetLastProductImageId()
        {
            return dbManager.GetLastInsertedId("ProductImage");
        }
    }
}
