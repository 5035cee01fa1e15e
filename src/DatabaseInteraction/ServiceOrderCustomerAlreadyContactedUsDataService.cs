/*
 * Stores ServiceOrderCustomerAlreadyContactedUs records in the table of the same name. Each record
 * combines device details, two damage flags, defects, selected services, device history, the
 * customer's name and phone, and a contact timestamp. Create and update share one twelve-column
 * layout in attributes; update differs only in also passing the row Id. Reads rebuild the objects
 * column by column and turn the stored damage flags back into booleans.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class ServiceOrderCustomerAlreadyContactedUsDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Twelve columns in write order, without Id. Each values list must line up with this one
        /// index for index: FallDamage at 3, WaterDamage at 4, and DateContacted last at 11.
        /// </summary>
        private List<string> attributes = new List<string>() { "Make", "ProductType", "Model", "FallDamage", "WaterDamage", "Defects", "SelectedServices", "Comment", "DeviceHistory", "CustomerName", "Phone", "DateContacted" };

        public ServiceOrderCustomerAlreadyContactedUsDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
        {
            // The two damage flags are sent as the strings "1" and "0". DateContacted uses a
            // 24-hour pattern, so a contact at 9:30 PM gives 21:30:00 in its time part.
            List<string> values = new List<string>() {
                serviceOrder.Make,
                serviceOrder.ProductType,
                serviceOrder.Model,
                serviceOrder.FallDamage ? "1" : "0",
                serviceOrder.WaterDamage ? "1" : "0",
                serviceOrder.Defects,
                serviceOrder.SelectedServices,
                serviceOrder.Comment,
                serviceOrder.DeviceHistory,
                serviceOrder.CustomerName,
                serviceOrder.Phone,
                serviceOrder.DateContacted.ToString("yyyy-MM-dd HH:mm:ss")
            };
            _dbManager.CreateEntry("ServiceOrderCustomerAlreadyContactedUs", attributes.ToArray(), values.ToArray());
        }

        public void UpdateServiceOrder(ServiceOrderCustomerAlreadyContactedUs serviceOrder)
        {
            // Must stay identical to the list in CreateServiceOrder. A column added to one list
            // but not the other would shift every following value onto the wrong column.
            List<string> values = new List<string>() {
                serviceOrder.Make,
                serviceOrder.ProductType,
                serviceOrder.Model,
                serviceOrder.FallDamage ? "1" : "0",
                serviceOrder.WaterDamage ? "1" : "0",
                serviceOrder.Defects,
                serviceOrder.SelectedServices,
                serviceOrder.Comment,
                serviceOrder.DeviceHistory,
                serviceOrder.CustomerName,
                serviceOrder.Phone,
                serviceOrder.DateContacted.ToString("yyyy-MM-dd HH:mm:ss")
            };
            // serviceOrder.Id picks the row to overwrite. Every listed column is rewritten, not
            // only the ones that changed.
            _dbManager.UpdateSpecificEntry("ServiceOrderCustomerAlreadyContactedUs", attributes.ToArray(), values.ToArray(), serviceOrder.Id);
        }

        /// <summary>
        /// The argument is the row's Id column, passed straight to deleteEntry.
        /// </summary>
        public void DeleteServiceOrder(int orderId)
        {
            _dbManager.deleteEntry(orderId, "ServiceOrderCustomerAlreadyContactedUs");
        }

        public List<ServiceOrderCustomerAlreadyContactedUs> GetAllServiceOrders()
        {
            string query = "SELECT * FROM `ServiceOrderCustomerAlreadyContactedUs`";
            DataTable data = _dbManager.GetDataTable(query);
            List<ServiceOrderCustomerAlreadyContactedUs> serviceOrders = new List<ServiceOrderCustomerAlreadyContactedUs>();
            // An empty table gives an empty list. Text columns that are NULL read back as empty
            // strings, while a NULL in Id, a flag or DateContacted makes its Convert call throw
            // and fails the whole read.
            foreach (DataRow row in data.Rows)
            {
                serviceOrders.Add(new ServiceOrderCustomerAlreadyContactedUs
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Make = row["Make"].ToString(),
                    ProductType = row["ProductType"].ToString(),
                    Model = row["Model"].ToString(),
                    FallDamage = Convert.ToBoolean(row["FallDamage"]),
                    WaterDamage = Convert.ToBoolean(row["WaterDamage"]),
                    Defects = row["Defects"].ToString(),
                    SelectedServices = row["SelectedServices"].ToString(),
                    Comment = row["Comment"].ToString(),
                    DeviceHistory = row["DeviceHistory"].ToString(),
                    CustomerName = row["CustomerName"].ToString(),
                    Phone = row["Phone"].ToString(),
                    DateContacted = Convert.ToDateTime(row["DateContacted"])
                });
            }
            return serviceOrders;
        }

        public ServiceOrderCustomerAlreadyContactedUs GetServiceOrderById(int orderId)
        {
            // orderId is an int, so it enters the query as a bare number.
            string query = $"SELECT * FROM `ServiceOrderCustomerAlreadyContactedUs` WHERE `Id` = {orderId}";
            DataTable data = _dbManager.GetDataTable(query);
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                // Only the first row is read, and its Id comes from the argument rather than from
                // the row.
                return new ServiceOrderCustomerAlreadyContactedUs
                {
                    Id = orderId,
                    Make = row["Make"].ToString(),
                    ProductType = row["ProductType"].ToString(),
                    Model = row["Model"].ToString(),
                    FallDamage = Convert.ToBoolean(row["FallDamage"]),
                    WaterDamage = Convert.ToBoolean(row["WaterDamage"]),
                    Defects = row["Defects"].ToString(),
                    SelectedServices = row["SelectedServices"].ToString(),
                    Comment = row["Comment"].ToString(),
                    DeviceHistory = row["DeviceHistory"].ToString(),
                    CustomerName = row["CustomerName"].ToString(),
                    Phone = row["Phone"].ToString(),
                    DateContacted = Convert.ToDateTime(row["DateContacted"])
                };
            }
            // Null when no row has this Id.
            return null;
        }
    }
}
