/*
 * Saves and loads ServiceOrder rows in the ServiceOrder table: PIN, creation time, service name,
 * cost and customer acquisition channel. Writes convert each property to a string in the order of
 * attributes and hand both arrays to DBManager. Reads run a SELECT, walk the returned DataTable
 * and rebuild objects. GetLastServiceOrderId reports the table's last inserted Id, because
 * CreateServiceOrder returns none.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ServiceOrderDataService
    {
        private readonly DBManager dbManager;
        /// <summary>
        /// Column order for writes. The values lists must place PIN first and
        /// CustomerAcquisitionChannel last to match.
        /// </summary>
        private List<string> attributes = new List<string>() { "PIN", "DateCreated", "Service", "ServiceCost", "CustomerAcquisitionChannel" };

        public ServiceOrderDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateServiceOrder(ServiceOrder serviceOrder)
        {
            // ServiceCost is formatted with the invariant culture, so 12.5m becomes "12.5" even
            // where the current culture would write "12,5". DateCreated uses a 24-hour pattern.
            List<string> values = new List<string>() {
                serviceOrder.PIN,
                serviceOrder.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                serviceOrder.Service,
                serviceOrder.ServiceCost.ToString(System.Globalization.CultureInfo.InvariantCulture),
                serviceOrder.CustomerAcquisitionChannel.ToString()
            };
            dbManager.CreateEntry("ServiceOrder", attributes.ToArray(), values.ToArray());
        }

        public void UpdateServiceOrder(ServiceOrder serviceOrder)
        {
            List<string> values = new List<string>() {
                serviceOrder.PIN,
                serviceOrder.DateCreated.ToString("yyyy-MM-dd HH:mm:ss"),
                serviceOrder.Service,
                serviceOrder.ServiceCost.ToString(System.Globalization.CultureInfo.InvariantCulture),
                serviceOrder.CustomerAcquisitionChannel.ToString()
            };
            // Uses the same value layout as CreateServiceOrder, plus serviceOrder.Id to choose the
            // row.
            dbManager.UpdateSpecificEntry("ServiceOrder", attributes.ToArray(), values.ToArray(), serviceOrder.Id);
        }

        public void DeleteServiceOrder(int serviceOrderId)
        {
            dbManager.deleteEntry(serviceOrderId, "ServiceOrder");
        }

        public List<ServiceOrder> GetAllServiceOrders()
        {
            string query = "SELECT * FROM `ServiceOrder`";

            DataTable data = dbManager.GetDataTable(query);
            List<ServiceOrder> serviceOrders = new List<ServiceOrder>();
            // An empty table leaves the list empty.
            foreach (DataRow row in data.Rows)
            {

                // ServiceCost is read with Convert.ToDecimal, so it stays decimal rather than
                // floating point. A NULL in Id, DateCreated or ServiceCost throws
                // InvalidCastException, while NULL text columns become empty strings.
                ServiceOrder currentServiceOrder = new ServiceOrder
                {
                    Id = Convert.ToInt32(row["Id"]),
                    PIN = row["PIN"].ToString(),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    Service = row["Service"].ToString(),
                    ServiceCost = Convert.ToDecimal(row["ServiceCost"]),
                    CustomerAcquisitionChannel = row["CustomerAcquisitionChannel"].ToString(),
                };
                serviceOrders.Add(currentServiceOrder);
            }          
            return serviceOrders;
        }

        public ServiceOrder GetServiceOrderById(int serviceOrderId)
        {
            // The int id is interpolated as a bare number. Only the first returned row is mapped,
            // and its Id is copied from the argument.
            string query = $"SELECT * FROM `ServiceOrder` WHERE `Id` = {serviceOrderId}";
            DataTable data = dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                return new ServiceOrder
                {
                    Id = serviceOrderId,
                    PIN = row["PIN"].ToString(),
                    DateCreated = Convert.ToDateTime(row["DateCreated"]),
                    Service = row["Service"].ToString(),
                    ServiceCost = Convert.ToDecimal(row["ServiceCost"]),
                    CustomerAcquisitionChannel = row["CustomerAcquisitionChannel"].ToString(),
                };
            }
            // Null when no row has this Id.
            return null;
        }

        /// <summary>
        /// Returns DBManager.GetLastInsertedId for "ServiceOrder". Since CreateServiceOrder has no
        /// return value, this is how a caller of this class learns an Id.
        /// </summary>
        public int GetLastServiceOrderId()
        {
            return dbManager.GetLastInsertedId("ServiceOrder");
        }
    }
}
