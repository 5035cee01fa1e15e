/*
 * Saves and loads reusable support reply templates, each with a name, a text and three
 * classification fields: Case, Action and SalesChannel. Writes pair the attributes list with a
 * value list in the same order and hand both to DBManager. Reads fetch rows with plain SELECTs and
 * copy each column into a CustomerSupportTemplate. A lookup by id returns null when no row
 * matches.
 */
using EigenbelegToolAlpha.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DBInteraction
{

    public class CustomerSupportTemplateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column order for create and update. The value lists in CreateTemplate and UpdateTemplate
        /// must keep exactly this order.
        /// </summary>
        private List<string> attributes = new List<string>
        {
            "Name",
            "Text",
            "Case",
            "Action",
            "SalesChannel"
        };

        public CustomerSupportTemplateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateTemplate(CustomerSupportTemplate template)
        {

            var values = new List<string>
            {
                template.Name,
                template.Text,
                template.Case,
                template.Action,
                template.SalesChannel
            };

            dbManager.CreateEntry("CustomerSupportTemplate", attributes.ToArray(), values.ToArray());
        }

        public void UpdateTemplate(CustomerSupportTemplate template)
        {
            var values = new List<string>
            {
                template.Name,
                template.Text,
                template.Case,
                template.Action,
                template.SalesChannel
            };

            // template.Id selects the row, and all five columns are overwritten, so a field left
            // null on the object is sent as null too.
            dbManager.UpdateSpecificEntry("CustomerSupportTemplate", attributes.ToArray(), values.ToArray(), template.Id);
        }

        public void DeleteTemplate(int id)
        {
            dbManager.deleteEntry(id, "CustomerSupportTemplate");
        }

        public DataTable GetAllTemplates()
        {
            // There is no ORDER BY, so rows come in whatever order the database returns, and
            // GetAllTemplatesAsList keeps that order.
            string query = "SELECT * FROM `CustomerSupportTemplate`";
            return dbManager.GetDataTable(query);
        }

        public List<CustomerSupportTemplate> GetAllTemplatesAsList()
        {
            DataTable dt = GetAllTemplates();
            var templates = new List<CustomerSupportTemplate>();

            foreach (DataRow row in dt.Rows)
            {
                templates.Add(new CustomerSupportTemplate
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    Text = row["Text"].ToString(),
                    Case = row["Case"].ToString(),
                    Action = row["Action"].ToString(),
                    SalesChannel = row["SalesChannel"].ToString()
                });
            }

            return templates;
        }

        public CustomerSupportTemplate GetTemplateById(int id)
        {
            string query = $"SELECT * FROM `CustomerSupportTemplate` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                // Id is taken from the parameter instead of the row. The two are equal because the
                // WHERE clause matched on it.
                return new CustomerSupportTemplate
                {
                    Id = id,
                    Name = row["Name"].ToString(),
                    Text = row["Text"].ToString(),
                    Case = row["Case"].ToString(),
                    Action = row["Action"].ToString(),
                    SalesChannel = row["SalesChannel"].ToString()
                };
            }

            return null;
        }

        public int GetLastTemplateId()
        {
            return dbManager.GetLastInsertedId("CustomerSupportTemplate");
        }



    }
}
