/*
 * Forwards ServiceOrder reads and changes to a ServiceOrderDataService created from the supplied
 * DBManager. It also exposes the data service's last service order id.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ServiceOrderService
    {


		private readonly ServiceOrderDataService _serviceOrderDataService;
		private readonly DBManager _dBManager;
		public ServiceOrderService(DBManager dbManager)
        {
			_dBManager = dbManager;
			_serviceOrderDataService = new ServiceOrderDataService(dbManager);
		}



		/// <summary>
		/// Lookup and delete both take the int service order id.
		/// </summary>
		public ServiceOrder GetServiceOrderById(int serviceOrderId)
		{
			return _serviceOrderDataService.GetServiceOrderById(serviceOrderId);
		}

		/// <summary>
		/// Returns the full list; filtering is up to the caller.
		/// </summary>
		public List<ServiceOrder> GetAllServiceOrders()
		{
			return _serviceOrderDataService.GetAllServiceOrders();
		}

		public void AddServiceOrder(ServiceOrder serviceOrder)
		{
			_serviceOrderDataService.CreateServiceOrder(serviceOrder);
		}

		public void UpdateServiceOrder(ServiceOrder serviceOrder)
		{
			_serviceOrderDataService.UpdateServiceOrder(serviceOrder);
		}

		public void DeleteServiceOrder(int serviceOrderId)
		{
			_serviceOrderDataService.DeleteServiceOrder(serviceOrderId);
		}

		/// <summary>
		/// Returns the data service's int unchanged; AddServiceOrder itself returns nothing.
		/// </summary>
		public int GetLastServiceOrderId()
		{
			return _serviceOrderDataService.GetLastServiceOrderId();
		}
	}
}
