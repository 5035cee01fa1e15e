/*
 * Stores and reads customer support templates in the CustomerSupportTemplate table through the
 * DBManager passed to the constructor. Writes turn a template's five text properties into a string
 * array that lines up by position with the column list in attributes. Reads go either through
 * GetAllTemplates or through a query by Id, and copy each DataRow back into a
 * CustomerSupportTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class CustomerSupportTemplateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column names for writes. The value lists in CreateTemplate and UpdateTemplate are
        /// matched to these names by index, so adding or reordering a column here needs the same
        /// change in both lists.
        /// </summary>
        private List<string> attributes = new List<string>() { "Name", "Text", "Case", "Action", "SalesChannel" };

        public CustomerSupportTemplateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateTemplate(CustomerSupportTemplate template)
        {
            List<string> values = new List<string>() { template.Name, template.Text, template.Case, template.Action, template.SalesChannel };
            dbManager.CreateEntrySafe("CustomerSupportTemplate", attributes.ToArray(), values.ToArray());
        }

        public void UpdateTemplate(CustomerSupportTemplate template)
        {
            List<string> values = new List<string>() { template.Name, template.Text, template.Case, template.Action, template.SalesChannel };
            // The row to change is chosen by template.Id. Id is not in attributes, so an update
            // never writes it.
            dbManager.UpdateSpecificEntrySafe("CustomerSupportTemplate", attributes.ToArray(), values.ToArray(), template.Id);
        }

        public void DeleteTemplate(int id)
        {
            dbManager.deleteEntry(id, "CustomerSupportTemplate");
        }

        public DataTable GetAllTemplates()
        {
            string query = "SELECT * FROM `CustomerSupportTemplate`";
            return dbManager.GetDataTable(query);
        }

        public List<CustomerSupportTemplate> GetAllTemplatesAsList()
        {
            DataTable dt = GetAllTemplates();
            List<CustomerSupportTemplate> templates = new List<CustomerSupportTemplate>();

            // An empty table gives an empty list. A NULL text column becomes an empty string,
            // because DBNull.ToString() returns empty, while a NULL Id makes Convert.ToInt32
            // throw.
            foreach (DataRow row in dt.Rows)
            {
                CustomerSupportTemplate template = new CustomerSupportTemplate
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Text = row["Text"].ToString(),
                    Case = row["Case"].ToString(),
                    Action = row["Action"].ToString(),
                    SalesChannel = row["SalesChannel"].ToString()
                };
                templates.Add(template);
            }

            return templates;
        }

        public CustomerSupportTemplate GetTemplateById(int id)
        {
            string query = $"SELECT * FROM `CustomerSupportTemplate` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            // When no row matches, the method returns null instead of throwing. Id is taken from
            // the argument, which equals the row's Id whenever a row matches.
            if (dt.Rows.Count > 0)
            {
                DataRow row = dt.Rows[0];
                CustomerSupportTemplate template = new CustomerSupportTemplate
                {
                    Id = id,
                    Name = row["Name"].ToString(),
                    Text = row["Text"].ToString(),
                    Case = row["Case"].ToString(),
                    Action = row["Action"].ToString(),
                    SalesChannel = row["SalesChannel"].ToString()
                };
                return template;
            }
            return null;
        }

        public int GetLastTemplateId()
        {
            return dbManager.GetLastInsertedId("CustomerSupportTemplate");
        }
    }
}
