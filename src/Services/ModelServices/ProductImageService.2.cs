/*
 * Handles product images by delegating each call to ProductImageDataService, which is built once
 * from the caller's DBManager. Single images are addressed by their own id, while
 * DeleteImagesByProductId and GetImagesByProductId work on all images of one product at once.
 * Arguments and results pass through without any checks here.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction.Products;
using EigenbelegToolAlpha.Models.Products;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class ProductImageService
    {
        private readonly ProductImageDataService _productImageDataService;
        private DBManager _dBManager;

        public ProductImageService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _productImageDataService = new ProductImageDataService(dbManager);
        }

        public ProductImage GetProductImageById(int productImageId)
        {
            return _productImageDataService.GetProductImageById(productImageId);
        }

        public DataTable GetAllProductImages()
        {
            return _productImageDataService.GetAllProductImages();
        }

        public List<ProductImage> GetProductImageList()
        {
            // Returns the same records as GetAllProductImages, but as typed objects instead of a
            // DataTable.
            return _productImageDataService.GetAllProductImagesAsList();
        }

        public void AddProductImage(ProductImage productImage)
        {
            _productImageDataService.CreateProductImage(productImage);
        }

        public void UpdateProductImage(ProductImage productImage)
        {
            _productImageDataService.UpdateProductImage(productImage);
        }

        public void DeleteProductImage(int productImageId)
        {
            _productImageDataService.DeleteProductImage(productImageId);
        }

        /// <summary>
        /// Removes all images of a product in one data-service call, so callers don't need to fetch
        /// ids and delete them one by one.
        /// </summary>
        public void DeleteImagesByProductId(int productId)
        {
            _productImageDataService.DeleteImagesByProductId(productId);
        }

        /// <summary>
        /// Returns the images belonging to productId, whereas GetProductImageById looks up a single
        /// image by its own id.
        /// </summary>
        public List<ProductImage> GetImagesByProductId(int productId)
        {
            return _productImageDataService.GetImagesByProductId(productId);
        }
    }
}
