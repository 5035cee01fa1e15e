/*
 * Stores shipment records for orders in the OrderShipment table through the DBManager passed to
 * the constructor. Writes convert TrackingNo, LabelData, Shipper, DateCreated and OrderId to
 * strings that match attributes by position, with DateCreated written as yyyy-MM-dd HH:mm:ss.
 * Reads cover all rows, a single shipment Id, or an OrderId, and each read copies every column, Id
 * included, from the row into an OrderShipment. Several shipments can share an OrderId, and
 * GetOrderShipmentByOrderId returns only the one with the highest Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models.Order;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class OrderShipmentDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// OrderId is last, so shipment.OrderId.ToString() must stay last in both value lists.
        /// </summary>
        private List<string> attributes = new List<string>() { "TrackingNo", "LabelData", "Shipper", "DateCreated", "OrderId" };

        public OrderShipmentDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateOrderShipment(OrderShipment shipment)
        {
            // DateCreated keeps whole seconds, and an OrderId of 17 is sent as "17".
            List<string> values = new List<string>
            {
                shipment.TrackingNo,
                shipment.LabelData,
                shipment.Shipper,
                shipment.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                shipment.OrderId.ToString()
            };
            dbManager.CreateEntrySafe("OrderShipment", attributes.ToArray(), values.ToArray());
        }

        public void UpdateOrderShipment(OrderShipment shipment)
        {
            List<string> values = new List<string>
            {
                shipment.TrackingNo,
                shipment.LabelData,
                shipment.Shipper,
                shipment.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                shipment.OrderId.ToString()
            };
            // The row is selected by shipment.Id. OrderId is rewritten as well, so an update can
            // move a shipment to another order.
            dbManager.UpdateSpecificEntrySafe("OrderShipment", attributes.ToArray(), values.ToArray(), shipment.Id);
        }

        public void DeleteOrderShipment(int shipmentId)
        {
            dbManager.deleteEntry(shipmentId, "OrderShipment");
        }

        public DataTable GetAllOrderShipments()
        {
            string query = "SELECT * FROM `OrderShipment`";
            return dbManager.GetDataTable(query);
        }

        public List<OrderShipment> GetAllOrderShipmentsList()
        {
            DataTable dt = GetAllOrderShipments();
            List<OrderShipment> orderShipments = new List<OrderShipment>();

            // An empty table gives an empty list. Convert.ToInt32 or Convert.ToDateTime throws on
            // a NULL Id, OrderId or DateCreated, which ends the loop.
            foreach (DataRow row in dt.Rows)
            {
                OrderShipment shipment = new OrderShipment
                {
                    Id = Convert.ToInt32(row["Id"]),
                    TrackingNo = row["TrackingNo"].ToString(),
                    LabelData = row["LabelData"].ToString(),
                    Shipper = row["Shipper"].ToString(),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    OrderId = Convert.ToInt32(row["OrderId"])
                };
                orderShipments.Add(shipment);
            }
            return orderShipments;
        }

        public OrderShipment GetOrderShipmentById(int shipmentId)
        {
            string query = $"SELECT * FROM `OrderShipment` WHERE `Id` = {shipmentId}";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when no row has this Id. When a row does match, the Id read from it
            // equals shipmentId.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new OrderShipment
                {
                    Id = Convert.ToInt32(row["Id"]),
                    TrackingNo = row["TrackingNo"].ToString(),
                    LabelData = row["LabelData"].ToString(),
                    Shipper = row["Shipper"].ToString(),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    OrderId = Convert.ToInt32(row["OrderId"])
                };
            }
            return null;
        }

        public OrderShipment GetOrderShipmentByOrderId(int orderId)
        {
            // Sorting by Id in descending order and taking one row selects the highest Id for the
            // order. For example, if order 7 has shipments 4 and 9, shipment 9 is returned.
            string query = $"SELECT * FROM `OrderShipment` WHERE `OrderId` = {orderId} ORDER BY `Id` DESC LIMIT 1";
            DataTable dt = dbManager.GetDataTable(query);
            // Returns null when the order has no shipment.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                return new OrderShipment
                {
                    Id = Convert.ToInt32(row["Id"]),
                    TrackingNo = row["TrackingNo"].ToString(),
                    LabelData = row["LabelData"].ToString(),
                    Shipper = row["Shipper"].ToString(),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    OrderId = Convert.ToInt32(row["OrderId"])
                };
            }
            return null;
        }

        public int GetLastOrderShipmentId()
        {
            return dbManager.GetLastInsertedId("OrderShipment");
        }
    }
}
