/*
 * Exposes product lookups and changes by forwarding each call unchanged to ProductDataService,
 * which is built once from the caller's DBManager. Products can be found by id or by EAN, listed
 * as a DataTable or as typed objects, and GetLatestId also comes from the data service.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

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
        /// The EAN string is passed as given, so any trimming or format handling must happen in the
        /// data service or the caller.
        /// </summary>
        public Product GetProductByEAN(string ean)
        {
            return _productDataService.GetProductByEAN(ean);
        }

        public DataTable GetAllProducts()
        {
            return _productDataService.GetAllProducts();
        }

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
        /// Reads the latest id from the data service; nothing here ties it to a preceding
        /// AddProduct call.
        /// </summary>
        public int GetLatestId()
        {
            return _productDataService.GetLatestId();
        }
    }
}
