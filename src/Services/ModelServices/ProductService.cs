/*
 * Forwards product operations to ProductDataService, created on the DBManager passed to the
 * constructor. Products can be fetched by id or by EAN, and GetLatestId exposes the newest id,
 * since AddProduct returns none.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class ProductService
    {
        private readonly ProductDataService _productDataService;
        private DBManager _dBManager;

        public ProductService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _productDataService = new ProductDataService(dbManager);
        }

        public Product GetProductById(int productId)
        {
            return _productDataService.GetProductById(productId);
        }

        /// <summary>
        /// The EAN string is passed unchanged; a missing product yields whatever the data service
        /// returns.
        /// </summary>
        public Product GetProductByEAN(string ean)
        {
            return _productDataService.GetProductByEAN(ean);
        }

        public DataTable GetAllProducts()
        {
            return _productDataService.GetAllProducts();
        }

        /// <summary>
        /// Corresponds to GetAllProductsAsList in the data service.
        /// </summary>
        public List<Product> GetProductList()
        {
            return _productDataService.GetAllProductsAsList();
        }

        public void AddProduct(Product product)
        {
            _productDataService.CreateProduct(product);
        }

        public void UpdateProduct(Product product)
        {
            _productDataService.UpdateProduct(product);
        }

        public void DeleteProduct(int productId)
        {
            _productDataService.DeleteProduct(productId);
        }

        /// <summary>
        /// Callers read the id of a new product here after AddProduct, which returns nothing.
        /// </summary>
        public int GetLatestId()
        {
            return _productDataService.GetLatestId();
        }
    }
}
