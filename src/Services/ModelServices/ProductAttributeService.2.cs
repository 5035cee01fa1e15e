/*
 * Gives access to product attributes through ProductAttributeDataService. Every method forwards
 * its id, product id or attribute unchanged and returns the data service's result, with no checks
 * or conversion in between.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction.Products;
using EigenbelegToolAlpha.Models.Products;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class ProductAttributeService
    {
        private readonly ProductAttributeDataService _dataService;
        private DBManager _dbManager;

        public ProductAttributeService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // Created once from the caller's DBManager, so all calls on this instance share that
            // connection manager.
            _dataService = new ProductAttributeDataService(dbManager);
        }

        public ProductAttribute GetById(int id)
        {
            return _dataService.GetById(id);
        }

        /// <summary>
        /// Selects by the owning product's id, whereas GetById and Delete take the attribute's own
        /// id.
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
