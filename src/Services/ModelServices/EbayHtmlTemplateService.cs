/*
 * Forwards eBay HTML template operations to EbayHtmlTemplateDataService, built on the given
 * DBManager, which this class does not keep itself. Each method is a single pass-through call, so
 * nulls and errors come from the data service unchanged.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class EbayHtmlTemplateService
    {
        private readonly EbayHtmlTemplateDataService _dataService;

        public EbayHtmlTemplateService(DBManager dbManager)
        {
            _dataService = new EbayHtmlTemplateDataService(dbManager);
        }

        /// <summary>
        /// Corresponds to CreateTemplate and returns no id; GetLastTemplateId is the way to read
        /// one afterwards.
        /// </summary>
        public void AddTemplate(EbayHtmlTemplate template)
        {
            _dataService.CreateTemplate(template);
        }

        public void UpdateTemplate(EbayHtmlTemplate template)
        {
            _dataService.UpdateTemplate(template);
        }

        public void DeleteTemplate(int id)
        {
            _dataService.DeleteTemplate(id);
        }

        public DataTable GetAllTemplates()
        {
            return _dataService.GetAllTemplates();
        }

        public List<EbayHtmlTemplate> GetAllTemplatesList()
        {
            return _dataService.GetAllTemplatesList();
        }

        public EbayHtmlTemplate GetTemplateById(int id)
        {
            return _dataService.GetTemplateById(id);
        }

        /// <summary>
        /// Looks up by the name string as given; nothing here trims it or changes its case.
        /// </summary>
        public EbayHtmlTemplate GetTemplateByName(string name)
        {
            return _dataService.GetTemplateByName(name);
        }

        /// <summary>
        /// Returns what the data service reports as the last id.
        /// </summary>
        public int GetLastTemplateId()
        {
            return _dataService.GetLastTemplateId();
        }
    }
}
