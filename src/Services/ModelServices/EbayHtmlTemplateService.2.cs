/*
 * Gives access to stored eBay HTML description templates by delegating every call to an
 * EbayHtmlTemplateDataService created from the supplied DBManager. The accessory listing
 * description builder reads its template through GetTemplateById, and templates can also be found
 * by name.
 */
using System.Collections.Generic;
using System.Data;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models;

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
        /// Insert, update and delete pass straight through, and no method here checks the template
        /// or id first.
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
        /// The name lookup is forwarded as given, so the data service decides matching rules such
        /// as case.
        /// </summary>
        public EbayHtmlTemplate GetTemplateByName(string name)
        {
            return _dataService.GetTemplateByName(name);
        }

        public int GetLastTemplateId()
        {
            return _dataService.GetLastTemplateId();
        }
    }
}
