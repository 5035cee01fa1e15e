/*
 * Forwards customer support template reads and writes to CustomerSupportTemplateDataService, which
 * is built on the DBManager passed in. No validation or caching happens here; each method makes
 * exactly one data-service call.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DBInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class CustomerSupportTemplateService
    {
        private readonly CustomerSupportTemplateDataService _dataService;
        private DBManager _dbManager;

        public CustomerSupportTemplateService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new CustomerSupportTemplateDataService(dbManager);
        }

        public CustomerSupportTemplate GetTemplateById(int id)
        {
            return _dataService.GetTemplateById(id);
        }

        /// <summary>
        /// The DataTable and list variants are separate data-service calls over the same templates.
        /// </summary>
        public DataTable GetAllTemplates()
        {
            return _dataService.GetAllTemplates();
        }

        public List<CustomerSupportTemplate> GetAllTemplatesAsList()
        {
            return _dataService.GetAllTemplatesAsList();
        }

        /// <summary>
        /// Corresponds to CreateTemplate and returns nothing. This class has no last-id method, so
        /// the new id is not available through it.
        /// </summary>
        public void AddTemplate(CustomerSupportTemplate template)
        {
            _dataService.CreateTemplate(template);
        }

        public void UpdateTemplate(CustomerSupportTemplate template)
        {
            _dataService.UpdateTemplate(template);
        }

        public void DeleteTemplate(int id)
        {
            _dataService.DeleteTemplate(id);
        }
    }
}
