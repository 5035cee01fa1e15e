/*
 * Handles Product_EAN_MPN records by forwarding each call to a ProductEANMPNDataService
 * constructed from the given DBManager. Besides the numeric id, a product can be looked up from a
 * Device object.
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
		/// The whole Device object is passed on, and the data service decides which of its fields
		/// the match uses.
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
		/// Deletion is by numeric product id.
		/// </summary>
		public void DeleteProduct(int productId)
		{
			_productEANMPNDataService.DeleteProduct(productId);
		}
	}
}
