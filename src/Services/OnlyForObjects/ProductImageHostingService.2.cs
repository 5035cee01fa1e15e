/*
 * Keeps ProductImageHosting records, reachable by numeric id or by model and color. Every call is
 * forwarded to a ProductImageHostingDataService built on the supplied DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ProductImageHostingService
    {


		private readonly ProductImageHostingDataService _dataService;

		private DBManager _dbManager;
		
		public ProductImageHostingService(DBManager dbManager)
        {
			_dbManager = dbManager;
			_dataService = new ProductImageHostingDataService(dbManager);
		}

		public ProductImageHosting GetById(int id)
		{
			return _dataService.GetById(id);
		}

		/// <summary>
		/// Model and color are passed together, and one ProductImageHosting is returned for the
		/// pair.
		/// </summary>
		public ProductImageHosting GetByModelAndColor(string model, string color)
		{
			return _dataService.GetByModelAndColor(model, color);
		}

		public List<ProductImageHosting> GetAll()
		{
			return _dataService.GetAll();
		}

		/// <summary>
		/// The short method names map onto the data service's Create, Update and Delete.
		/// </summary>
		public void Add(ProductImageHosting productImageHosting)
		{
			_dataService.Create(productImageHosting);
		}

		public void Update(ProductImageHosting productImageHosting)
		{
			_dataService.Update(productImageHosting);
		}

		public void Delete(int id)
		{
			_dataService.Delete(id);
		}
	}
}
