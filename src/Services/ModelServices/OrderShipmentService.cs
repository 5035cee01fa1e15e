/*
 * Hands order shipment operations to OrderShipmentDataService, built on the caller's DBManager. A
 * shipment can be fetched by its own id or by the id of its order. Each method forwards one call
 * unchanged, so missing records and errors behave as the data service defines.
 */
using System.Data;
using System.Collections.Generic;
using EigenbelegToolAlpha.Models.Order;
using EigenbelegToolAlpha.DatabaseInteraction;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class OrderShipmentService
    {
        private readonly OrderShipmentDataService _orderShipmentDataService;
        private DBManager _dBManager;

        public OrderShipmentService(DBManager dbManager)
        {
            _dBManager = dbManager;
            _orderShipmentDataService = new OrderShipmentDataService(dbManager);
        }

        /// <summary>
        /// Looks up by the shipment's own id, not the order's.
        /// </summary>
        public OrderShipment GetOrderShipmentById(int shipmentId)
        {
            return _orderShipmentDataService.GetOrderShipmentById(shipmentId);
        }

        /// <summary>
        /// Returns a single shipment for the order. Whether several shipments for one order are
        /// possible, and which one is returned, is decided by the data service.
        /// </summary>
        public OrderShipment GetOrderShipmentByOrderId(int orderId)
        {
            return _orderShipmentDataService.GetOrderShipmentByOrderId(orderId);
        }

        public DataTable GetAllOrderShipments()
        {
            return _orderShipmentDataService.GetAllOrderShipments();
        }

        public List<OrderShipment> GetAllOrderShipmentsList()
        {
            return _orderShipmentDataService.GetAllOrderShipmentsList();
        }

        /// <summary>
        /// Corresponds to CreateOrderShipment and returns no id.
        /// </summary>
        public void AddOrderShipment(OrderShipment orderShipment)
        {
            _orderShipmentDataService.CreateOrderShipment(orderShipment);
        }

        public void UpdateOrderShipment(OrderShipment orderShipment)
        {
            _orderShipmentDataService.UpdateOrderShipment(orderShipment);
        }

        public void DeleteOrderShipment(int shipmentId)
        {
            _orderShipmentDataService.DeleteOrderShipment(shipmentId);
        }
    }
}
