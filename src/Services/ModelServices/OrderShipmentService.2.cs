/*
 * Routes order shipment operations to an OrderShipmentDataService built on the given DBManager,
 * one call per method with no logic in between. A shipment can be fetched by its own shipment id
 * or by the id of the order it belongs to. All shipments come as a DataTable or a typed list.
 */
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Models.Order;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.Services.ModelServices
{
    public class OrderShipmentService
    {
        private readonly OrderShipmentDataService _orderShipmentDataService;
        private DBManager _dBManager;

        public OrderShipmentService(DBManager dbManager)
        {
            this._dBManager = dbManager;
            this._orderShipmentDataService = new OrderShipmentDataService(dbManager);
        }

        public OrderShipment GetOrderShipmentById(int shipmentId)
        {
            return _orderShipmentDataService.GetOrderShipmentById(shipmentId);
        }

        /// <summary>
        /// Takes the order's id rather than the shipment id and returns a single OrderShipment, so
        /// the data service decides which one comes back when an order has several.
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
