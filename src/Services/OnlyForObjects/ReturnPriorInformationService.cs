/*
 * Forwards reads and writes of ReturnPriorInformation records to
 * ReturnPriorInformationDataService, which is built from the DBManager passed in. Single records
 * are fetched by a string order id. Records are deleted by an integer id. The class adds no logic
 * and returns the data service's results unchanged.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ReturnPriorInformationService
    {
        private readonly ReturnPriorInformationDataService _returnPriorInformationDataService;
        private DBManager _dBManager;

        public ReturnPriorInformationService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _returnPriorInformationDataService = new ReturnPriorInformationDataService(dbManager);
        }

        /// <summary>
        /// Despite the method name, the key passed through is a string order id, so the lookup runs
        /// by order rather than by a numeric record id.
        /// </summary>
        public ReturnPriorInformation GetReturnPriorInformationById(string orderId)
        {
            return _returnPriorInformationDataService.GetReturnPriorInformationById(orderId);
        }

        public List<ReturnPriorInformation> GetAllReturnPriorInformation()
        {
            return _returnPriorInformationDataService.GetAllReturnPriorInformation();
        }

        public void AddReturnPriorInformation(ReturnPriorInformation returnPriorInformation)
        {
            _returnPriorInformationDataService.CreateReturnPriorInformation(returnPriorInformation);
        }

        public void UpdateReturnPriorInformation(ReturnPriorInformation returnPriorInformation)
        {
            _returnPriorInformationDataService.UpdateReturnPriorInformation(returnPriorInformation);
        }

        /// <summary>
        /// Takes an integer id, unlike the string order id used for the read, so a caller that has
        /// only the order id must load the record first to learn this id.
        /// </summary>
        public void DeleteReturnPriorInformation(int id)
        {
            _returnPriorInformationDataService.DeleteReturnPriorInformation(id);
        }
    }
}
