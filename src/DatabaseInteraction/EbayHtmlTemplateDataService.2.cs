/*
 * Keeps named HTML templates in the EbayHtmlTemplate table, using the DBManager passed to the
 * constructor for all reads and writes. Writes send Name and HtmlContent in the order given by
 * attributes, and an update targets its row by the template's Id. The lookup by Id queries the
 * database directly, while the lookup by name loads every row and filters in memory. All read
 * paths use the same three-column mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    public class EbayHtmlTemplateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Matched by index to the value lists in CreateTemplate and UpdateTemplate.
        /// </summary>
        private List<string> attributes = new List<string>() { "Name", "HtmlContent" };

        public EbayHtmlTemplateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public void CreateTemplate(EbayHtmlTemplate template)
        {
            List<string> values = new List<string>() { template.Name, template.HtmlContent };
            dbManager.CreateEntrySafe("EbayHtmlTemplate", attributes.ToArray(), values.ToArray());
        }

        public void UpdateTemplate(EbayHtmlTemplate template)
        {
            List<string> values = new List<string>() { template.Name, template.HtmlContent };
            dbManager.UpdateSpecificEntrySafe("EbayHtmlTemplate", attributes.ToArray(), values.ToArray(), template.Id);
        }

        public void DeleteTemplate(int id)
        {
            dbManager.deleteEntry(id, "EbayHtmlTemplate");
        }

        public DataTable GetAllTemplates()
        {
            string query = "SELECT * FROM `EbayHtmlTemplate`";
            return dbManager.GetDataTable(query);
        }

        public List<EbayHtmlTemplate> GetAllTemplatesList()
        {
            DataTable dt = GetAllTemplates();
            List<EbayHtmlTemplate> templates = new List<EbayHtmlTemplate>();

            // An empty table gives an empty list. A NULL Name or HtmlContent comes back as an
            // empty string.
            foreach (DataRow row in dt.Rows)
            {
                EbayHtmlTemplate template = new EbayHtmlTemplate
                {
                    Id = Convert.ToInt32(row["Id"]),
                    Name = row["Name"].ToString(),
                    HtmlContent = row["HtmlContent"].ToString()
                };
                templates.Add(template);
            }

            return templates;
        }

        public EbayHtmlTemplate GetTemplateById(int id)
        {
            string query = $"SELECT * FROM `EbayHtmlTemplate` WHERE `Id` = {id}";
            DataTable dt = dbManager.GetDataTable(query);
            // With zero rows the method returns null before any column is read.
            if (dt.Rows.Count == 0) return null;

            DataRow row = dt.Rows[0];
            return new EbayHtmlTemplate
            {
                Id = id,
                Name = row["Name"].ToString(),
                HtmlContent = row["HtmlContent"].ToString()
            };
        }

        /// <summary>
        /// Loads the whole table and returns the first row, in table order, whose Name equals the
        /// argument when compared ordinally and ignoring case, so "Footer" matches "FOOTER". A null
        /// argument is searched as empty, so it matches a row with an empty or NULL Name, because
        /// DBNull.ToString() is empty. No match returns null.
        /// </summary>
        public EbayHtmlTemplate GetTemplateByName(string name)
        {
            string targetName = name ?? string.Empty;
            DataTable dt = GetAllTemplates();
            DataRow row = dt.Rows.Cast<DataRow>()
                .FirstOrDefault(r => string.Equals(r["Name"].ToString(), targetName, StringComparison.OrdinalIgnoreCase));
            if (row == null) return null;

            return new EbayHtmlTemplate
            {
                Id = Convert.ToInt32(row["Id"]),
                Name = row["Name"].ToString(),
                HtmlContent = row["HtmlContent"].ToString()
            };
        }

        public int GetLastTemplateId()
        {
            return dbManager.GetLastInsertedId("EbayHtmlTemplate");
        }
    }
}
