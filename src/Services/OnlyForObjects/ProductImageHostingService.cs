/*
 * Manages product image hosting records through ProductImageHostingDataService, which is built in
 * the constructor from the given DBManager. Records can be fetched by id or by the pair of model
 * and color, listed, added, updated and deleted. Each method only forwards its call.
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
        /// The lookup needs both model and color, so each color variant of a model maps to its own
        /// record.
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
        /// Forwards to the data service's Create method.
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
