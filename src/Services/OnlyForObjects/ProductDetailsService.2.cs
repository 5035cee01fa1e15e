/*
 * Forwards ProductDetails lookups, listing and changes to a ProductDetailsDataService created from
 * the supplied DBManager. Products are found by numeric id or by model string.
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
		/// Returns one ProductDetails for the model string, not a list of all matches.
		/// </summary>
		public ProductDetails GetProductByModel(string model)
		{
			return _productDetailsDataService.GetProductByModel(model);
		}

		public List<ProductDetails> GetAllProducts()
		{
			return _productDetailsDataService.GetAllProducts();
		}

		/// <summary>
		/// Add, Update and Delete pass through unchanged to the data service's CreateProduct,
		/// UpdateProduct and DeleteProduct.
		/// </summary>
		public void AddProduct(ProductDetails product)
		{
			_productDetailsDataService.CreateProduct(product);
		}

		public void UpdateProduct(ProductDetails product)
		{
			_productDetailsDataService.UpdateProduct(product);
		}

		public void DeleteProduct(int productId)
		{
			_productDetailsDataService.DeleteProduct(productId);
		}
	}
}
