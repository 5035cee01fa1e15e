/*
 * Forwards SalesCycle operations to a SalesCycleDataService created from the given DBManager.
 * Lookup and delete are keyed by int id.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class SalesCycleService
    {

		private readonly SalesCycleDataService _salesCycleDataService;

		private DBManager _dBManager;


		public SalesCycleService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_salesCycleDataService = new SalesCycleDataService(dbManager);
		}

		public SalesCycle GetSalesCycleById(int salesCycleId)
		{
			return _salesCycleDataService.GetSalesCycleById(salesCycleId);
		}

		/// <summary>
		/// Returns the whole list from the data service.
		/// </summary>
		public List<SalesCycle> GetAllSalesCycles()
		{
			return _salesCycleDataService.GetAllSalesCycles();
		}

		/// <summary>
		/// Returns nothing, so no id comes back from the insert.
		/// </summary>
		public void AddSalesCycle(SalesCycle salesCycle)
		{
			_salesCycleDataService.CreateSalesCycle(salesCycle);
		}

		public void UpdateSalesCycle(SalesCycle salesCycle)
		{
			_salesCycleDataService.UpdateSalesCycle(salesCycle);
		}

		public void DeleteSalesCycle(int salesCycleId)
		{
			_salesCycleDataService.DeleteSalesCycle(salesCycleId);
		}

		/// <summary>
		/// Forwards to the data service method of the same name and returns its int as is.
		/// </summary>
		public int GetLastInsetedId()
		{
			return _salesCycleDataService.GetLastInsetedId();
		}
	}
}
