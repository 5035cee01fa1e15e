/*
 * Forwards eBay OAuth state reads and writes to EbayOAuthStateDataService, which is created on the
 * DBManager passed to the constructor. Unlike most sibling services, there is no list form: all
 * records come back only as a DataTable.
 */
using System.Data;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class EbayOAuthStateService
    {
        private readonly EbayOAuthStateDataService _ebayOAuthStateDataService;

        public EbayOAuthStateService(DBManager dbManager)
        {
            _ebayOAuthStateDataService = new EbayOAuthStateDataService(dbManager);
        }

        public EbayOAuthState GetEbayOAuthStateById(int id)
        {
            return _ebayOAuthStateDataService.GetEbayOAuthStateById(id);
        }

        public DataTable GetAllEbayOAuthStates()
        {
            return _ebayOAuthStateDataService.GetAllEbayOAuthStates();
        }

        /// <summary>
        /// Corresponds to CreateEbayOAuthState and returns nothing.
        /// </summary>
        public void AddEbayOAuthState(EbayOAuthState state)
        {
            _ebayOAuthStateDataService.CreateEbayOAuthState(state);
        }

        public void UpdateEbayOAuthState(EbayOAuthState state)
        {
            _ebayOAuthStateDataService.UpdateEbayOAuthState(state);
        }

        /// <summary>
        /// Deletes by id through the data service; the outcome for an unknown id is decided there.
        /// </summary>
        public void DeleteEbayOAuthState(int id)
        {
            _ebayOAuthStateDataService.DeleteEbayOAuthState(id);
        }
    }
}
