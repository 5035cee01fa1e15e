/*
 * Forwards product attribute reads and writes to ProductAttributeDataService, created on the
 * DBManager passed in. Besides single and complete lookups, it can return all attributes of one
 * product. Each method makes exactly one data-service call.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models.Products;
using EigenbelegToolAlpha.DatabaseInteraction.Products;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class ProductAttributeService
    {
        private readonly ProductAttributeDataService _dataService;
        private DBManager _dbManager;

        public ProductAttributeService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new ProductAttributeDataService(dbManager);
        }

        public ProductAttribute GetById(int id)
        {
            return _dataService.GetById(id);
        }
        
        /// <summary>
        /// Selects by the owning product's id; the result is a list, possibly empty, as returned by
        /// the data service.
        /// </summary>
        public List<ProductAttribute> GetProductAttributesByProductId(int productId)
        {
            return _dataService.GetProductAttributesByProductId(productId);
        }

        public DataTable GetAllAsDataTable()
        {
            return _dataService.GetAllAsDataTable();
        }

        public List<ProductAttribute> GetAllAsList()
        {
            return _dataService.GetAllAsList();
        }

        /// <summary>
        /// The short names Add, Update and Delete correspond to Create, Update and Delete in the
        /// data service.
        /// </summary>
        public void Add(ProductAttribute attribute)
        {
            _dataService.Create(attribute);
        }

        public void Update(ProductAttribute attribute)
        {
            _dataService.Update(attribute);
        }

        public void Delete(int id)
        {
            _dataService.Delete(id);
        }
    }
}
