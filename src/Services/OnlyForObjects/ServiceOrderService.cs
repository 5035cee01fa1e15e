/*
 * Manages ServiceOrder records through ServiceOrderDataService, created from the supplied
 * DBManager, with create, read, update and delete keyed by an integer id. It also returns the
 * latest service order id. Each method forwards its arguments and returns the data service's
 * result as is.
 */
using EigenbelegToolAlpha.APIHandler.Qonto;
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

        public ServiceOrder GetServiceOrderById(int serviceOrderId)
        {
            return _serviceOrderDataService.GetServiceOrderById(serviceOrderId);
        }

        public List<ServiceOrder> GetAllServiceOrders()
        {
            return _serviceOrderDataService.GetAllServiceOrders();
        }

        /// <summary>
        /// The insert returns nothing, so GetLastServiceOrderId is how a caller can find the id of
        /// the order it has just added.
        /// </summary>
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
        /// Returns whatever id the data service reports as the last one; if another order is
        /// inserted between AddServiceOrder and this call, it may not be the caller's own order.
        /// </summary>
        public int GetLastServiceOrderId()
        {
            return _serviceOrderDataService.GetLastServiceOrderId();
        }
    }
}
