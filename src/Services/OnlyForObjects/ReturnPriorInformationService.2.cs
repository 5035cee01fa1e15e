/*
 * Forwards ReturnPriorInformation reads, inserts, updates and deletes to a
 * ReturnPriorInformationDataService built from the supplied DBManager, with no logic of its own.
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
		/// The name says Id, but the key here is a string order id.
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
		/// Deletion takes an int id, a different key from the string order id used for lookup. A
		/// caller holding only the order id therefore cannot delete through this method directly.
		/// </summary>
		public void DeleteReturnPriorInformation(int id)
		{
			_returnPriorInformationDataService.DeleteReturnPriorInformation(id);
		}

		
	}
}
