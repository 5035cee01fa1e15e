/*
 * Manages ServiceOrderCustomerAlreadyContactedUs records by forwarding each call to a data service
 * built from the given DBManager. Unlike the other services here, it keeps no DBManager field,
 * only the data service.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.OnlyForObjects
{
    public class ServiceOrderCustomerAlreadyContactedUsService
    {

		private readonly ServiceOrderCustomerAlreadyContactedUsDataService _dataService;

		public ServiceOrderCustomerAlreadyContactedUsService(DBManager dbManager)
        {
			_dataService = new ServiceOrderCustomerAlreadyContactedUsDataService(dbManager);
		}

		/// <summary>
		/// Lookup and delete share the int order id key.
		/// </summary>
		public ServiceOrderCustomerAlreadyContactedUs GetServiceOrderById(int orderId)
		{
			return _dataService.GetServiceOrderById(orderId);
		}

		public List<ServiceOrderCustomerAlreadyContactedUs> GetAllServiceOrders()
		{
			return _dataService.GetAllServiceOrders();
		}

		/// <summary>
		/// Add maps to the data service's CreateServiceOrder; update passes through unchanged.
		/// </summary>
		public void AddServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
		{
			_dataService.CreateServiceOrder(serviceOrder);
		}

		public void UpdateServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
		{
			_dataService.UpdateServiceOrder(serviceOrder);
		}

		public void DeleteServiceOrder(int orderId)
		{
			_dataService.DeleteServiceOrder(orderId);
		}

		
	}
}
