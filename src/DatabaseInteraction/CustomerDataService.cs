/*
 * Maps Customer objects to and from the Customer table through the shared DBManager.
 * CreateCustomer turns a customer into strings in the order of attributes and hands them to
 * CreateEntrySafe. GetCustomerById reads one row back into a Customer. The Id of a new row is not
 * set on the passed object, so callers read it afterwards with GetLastCustomerId.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Customer table; AddressId and InvoiceAddressId point to Address.Id.
    /// </summary>
    public class CustomerDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in CreateCustomer.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "Name", "Email", "Phone", "AddressId", "InvoiceAddressId" };

        public CustomerDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateCustomer(Customer customer)
        {
            // Positions must match attributes one to one, and address ids are sent as text like
            // every other value.
            List<string> values = new List<string>() {
                customer.Name,
                customer.Email,
                customer.Phone,
                customer.AddressId.ToString(),
                customer.InvoiceAddressId.ToString()
            };
            _dbManager.CreateEntrySafe("Customer", attributes.ToArray(), values.ToArray());
        }

        public int GetLastCustomerId()
        {
            return _dbManager.GetLastInsertedId("Customer");
        }

        public Customer GetCustomerById(int id)
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `Customer` WHERE `Id` = @id", new MySqlParameter("@id", id));
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                return new Customer
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Email = row["Email"].ToString(),
                    Phone = row["Phone"].ToString(),
                    AddressId = row["AddressId"] != DBNull.Value ? Convert.ToInt32(row["AddressId"]) : 0,
                    InvoiceAddressId = row["InvoiceAddressId"] != DBNull.Value ? Convert.ToInt32(row["InvoiceAddressId"]) : 0
                };
            }
            // A missing Id gives null, not an exception, so callers must check the result.
            return null;
        }
    }
}
