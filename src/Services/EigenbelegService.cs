/*
 * Forwards Eigenbeleg records to an EigenbelegDataService that shares the caller's DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to EigenbelegDataService; no checks of its own.
    /// </summary>
    public class EigenbelegService
    {
        private readonly EigenbelegDataService _dataService;
        private DBManager _dbManager;

        public EigenbelegService(DBManager dbManager)
        {
            _dbManager = dbManager;
            _dataService = new EigenbelegDataService(dbManager);
        }

        public void AddEigenbeleg(Eigenbeleg eigenbeleg)
        {
            // The public name AddEigenbeleg maps to the data layer's CreateEigenbeleg.
            _dataService.CreateEigenbeleg(eigenbeleg);
        }

        public int GetLastInsertedId()
        {
            return _dataService.GetLastInsertedId();
        }
    }
}
