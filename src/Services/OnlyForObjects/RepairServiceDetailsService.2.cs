/*
 * Forwards RepairServiceDetails reads, inserts, updates and deletes to a
 * RepairServiceDetailsDataService that the constructor builds once from the supplied DBManager.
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
		/// Lookup and delete both use the int repair service id.
		/// </summary>
		public RepairServiceDetails GetRepairServiceDetailsById(int repairServiceId)
		{
			return _repairServiceDetailsDataService.GetRepairServiceDetailsById(repairServiceId);
		}

		/// <summary>
		/// Returns the full list from the data service; any filtering is left to the caller.
		/// </summary>
		public List<RepairServiceDetails> GetAllRepairServiceDetails()
		{
			return _repairServiceDetailsDataService.GetAllRepairServiceDetails();
		}

		/// <summary>
		/// Add maps to the data service's CreateRepairServiceDetails, and this layer hands the
		/// record over without checks.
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
