/*
 * Forwards product image operations to ProductImageDataService, which is built on the caller's
 * DBManager. Images are addressed one at a time by image id, or as a group by product id for
 * reading and deleting. No checks or caching happen here.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.DatabaseInteraction.Products;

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

        /// <summary>
        /// Corresponds to GetAllProductImagesAsList in the data service; it returns all images, not
        /// the images of one product.
        /// </summary>
        public List<ProductImage> GetProductImageList()
        {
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
        /// Removes every image of the product in one call, unlike DeleteProductImage, which removes
        /// one image by its own id.
        /// </summary>
        public void DeleteImagesByProductId(int productId)
        {
            _productImageDataService.DeleteImagesByProductId(productId);
        }

        /// <summary>
        /// All images attached to the product, in the form the data service returns them.
        /// </summary>
        public List<ProductImage> GetImagesByProductId(int productId)
        {
            return _productImageDataService.GetImagesByProductId(productId);
        }
    }
}
