/*
 * Stores and retrieves CashflowCalculation records by forwarding each call to a
 * CashflowCalculationDataService made from the given DBManager. It offers date-range lookup,
 * listing, insert and update, but no delete.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Services.CashflowNewApproach;
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class CashflowCalculationService
    {

		private readonly CashflowCalculationDataService _cashflowCalculationDataService;

		private DBManager _dBManager;


		public CashflowCalculationService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_cashflowCalculationDataService = new CashflowCalculationDataService(dbManager);
		}

		/// <summary>
		/// Returns a single CashflowCalculation for the start and end dates, not a list of matches.
		/// </summary>
		public CashflowCalculation GetCashflowCalculationByDateRange(DateTime startDate, DateTime endDate)
		{
			return _cashflowCalculationDataService.GetCashflowCalculationByDateRange(startDate, endDate);
		}

		public List<CashflowCalculation> GetAllCashflowCalculations()
		{
			return _cashflowCalculationDataService.GetAllCashflowCalculations();
		}

		public void AddCashflowCalculation(CashflowCalculation cashflowCalculation)
		{
			_cashflowCalculationDataService.CreateCashflowCalculation(cashflowCalculation);
		}

		/// <summary>
		/// The object is forwarded unchanged, and the data service decides which stored record gets
		/// changed.
		/// </summary>
		public void UpdateCashflowCalculation(CashflowCalculation cashflowCalculation)
		{
			_cashflowCalculationDataService.UpdateCashflowCalculation(cashflowCalculation);
		}
	}
}
