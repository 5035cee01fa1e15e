/*
 * Wraps ProductEANMPNDataService, created from the supplied DBManager, for product records of type
 * Product_EAN_MPN. Records can be looked up by integer id or by a Device object, listed, created,
 * updated and deleted. Every call is forwarded unchanged and the result is passed back as is.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ProductEANMPNService
    {
        private readonly ProductEANMPNDataService _productEANMPNDataService;
         private DBManager _dBManager;

        public ProductEANMPNService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _productEANMPNDataService = new ProductEANMPNDataService(dbManager);
        }

        public Product_EAN_MPN GetProductById(int productId)
        {
            return _productEANMPNDataService.GetProductById(productId);
        }

        /// <summary>
        /// The whole Device is handed to the data service, which decides which of its properties to
        /// match on.
        /// </summary>
        public Product_EAN_MPN GetProductByDevice(Device device)
        {
            return _productEANMPNDataService.GetProductByDevice(device);
        }

        public List<Product_EAN_MPN> GetAllProducts()
        {
            return _productEANMPNDataService.GetAllProducts();
        }

        public void AddProduct(Product_EAN_MPN product)
        {
            _productEANMPNDataService.CreateProduct(product);
        }

        public void UpdateProduct(Product_EAN_MPN product)
        {
            _productEANMPNDataService.UpdateProduct(product);
        }

        /// <summary>
        /// Deletes by the integer id used by GetProductById, not by device.
        /// </summary>
        public void DeleteProduct(int productId)
        {
            _productEANMPNDataService.DeleteProduct(productId);
        }
    }
}
