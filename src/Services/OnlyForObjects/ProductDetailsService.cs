/*
 * Forwards product detail reads and writes to ProductDetailsDataService, built from the DBManager
 * given to the constructor. Products can be found either by integer id or by model name. The class
 * adds no logic of its own, so any behaviour on missing or duplicate records comes from the data
 * service.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ProductDetailsService
    {
        private readonly ProductDetailsDataService _productDetailsDataService;
        private DBManager _dBManager;

        public ProductDetailsService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _productDetailsDataService = new ProductDetailsDataService(dbManager);
        }

        public ProductDetails GetProductById(int productId)
        {
            return _productDetailsDataService.GetProductById(productId);
        }

        /// <summary>
        /// Finds a product by its model string and returns a single ProductDetails, so a model is
        /// expected to resolve to one record.
        /// </summary>
        public ProductDetails GetProductByModel(string model)
        {
            return _productDetailsDataService.GetProductByModel(model);
        }

        public List<ProductDetails> GetAllProducts()
        {
            return _productDetailsDataService.GetAllProducts();
        }

        public void AddProduct(ProductDetails product)
        {
            _productDetailsDataService.CreateProduct(product);
        }

        public void UpdateProduct(ProductDetails product)
        {
            _productDetailsDataService.UpdateProduct(product);
        }

        /// <summary>
        /// Removes a product by the same integer id that GetProductById uses.
        /// </summary>
        public void DeleteProduct(int productId)
        {
            _productDetailsDataService.DeleteProduct(productId);
        }
    }
}
