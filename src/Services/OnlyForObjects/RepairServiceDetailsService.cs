/*
 * Forwards create, read, update and delete calls for repair service details to
 * RepairServiceDetailsDataService, built in the constructor from the given DBManager. All reads
 * and deletes are keyed by an integer repair service id. The results come straight from the data
 * service, with no filtering or checking added here.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class RepairServiceDetailsService
    {
        private readonly RepairServiceDetailsDataService _repairServiceDetailsDataService;
        private DBManager _dBManager;

        public RepairServiceDetailsService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _repairServiceDetailsDataService = new RepairServiceDetailsDataService(dbManager);
        }

        /// <summary>
        /// Returns the single details record for one repair service id; what comes back when
        /// nothing matches is decided by the data service.
        /// </summary>
        public RepairServiceDetails GetRepairServiceDetailsById(int repairServiceId)
        {
            return _repairServiceDetailsDataService.GetRepairServiceDetailsById(repairServiceId);
        }

        public List<RepairServiceDetails> GetAllRepairServiceDetails()
        {
            return _repairServiceDetailsDataService.GetAllRepairServiceDetails();
        }

        /// <summary>
        /// The record goes to CreateRepairServiceDetails without any validation here.
        /// </summary>
        public void AddRepairServiceDetails(RepairServiceDetails repairService)
        {
            _repairServiceDetailsDataService.CreateRepairServiceDetails(repairService);
        }

        public void UpdateRepairServiceDetails(RepairServiceDetails repairService)
        {
            _repairServiceDetailsDataService.UpdateRepairServiceDetails(repairService);
        }

        public void DeleteRepairServiceDetails(int repairServiceId)
        {
            _repairServiceDetailsDataService.DeleteRepairServiceDetails(repairServiceId);
        }
    }
}
