/*
 * Forwards service order records of type ServiceOrderCustomerAlreadyContactedUs to
 * ServiceOrderCustomerAlreadyContactedUsDataService, which is built in the constructor from the
 * given DBManager. Unlike its sibling services, it keeps only the data service and no reference to
 * the DBManager. Records are read, updated and deleted by integer order id.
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

        public ServiceOrderCustomerAlreadyContactedUs GetServiceOrderById(int orderId)
        {
            return _dataService.GetServiceOrderById(orderId);
        }

        public List<ServiceOrderCustomerAlreadyContactedUs> GetAllServiceOrders()
        {
            return _dataService.GetAllServiceOrders();
        }

        /// <summary>
        /// Goes through to CreateServiceOrder with no checks, so handling of a duplicate order id
        /// is left to the data layer.
        /// </summary>
        public void AddServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
        {
            _dataService.CreateServiceOrder(serviceOrder);
        }

        public void UpdateServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
        {
            _dataService.UpdateServiceOrder(serviceOrder);
        }

        /// <summary>
        /// Deletes by the same integer order id used by GetServiceOrderById.
        /// </summary>
        public void DeleteServiceOrder(int orderId)
        {
            _dataService.DeleteServiceOrder(orderId);
        }
    }
}
