/*
 * Hands the return list query, with its state and main-reason filters, unchanged to a
 * ReturnDataService built over the given DBManager.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services
{
    /// <summary>
    /// Pass-through to ReturnDataService; no checks of its own.
    /// </summary>
    public class ReturnService
    {
        private readonly ReturnDataService _dataService;
        private DBManager _dbManager;

        public ReturnService(DBManager dbManager)
        {
            _dbManager = dbManager;
            // The data service is built over the same DBManager passed in, so both work through
            // one instance.
            _dataService = new ReturnDataService(dbManager);
        }

        public List<Return> GetAllReturnsAsList(string state, string mainReturnReason)
        {
            return _dataService.GetAllReturnsAsList(state, mainReturnReason);
        }
    }
}
