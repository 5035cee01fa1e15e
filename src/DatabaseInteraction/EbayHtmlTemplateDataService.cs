using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EigenbelegToolAlpha.Models;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    // Service class for CRUD operations on EbayHtmlTemplate
    public class EbayHtmlTemplateDataService
    {
        private DBManager dbManager;
        /// <summary>
        /// Column order is paired by position with the values lists in CreateTemplate and
        /// UpdateTemplate; reorder both together.
        /// </summary>
        private List<string> attributes = new List<string>
        {
             "Name", "HtmlContent"
        };
        // Constructor
        public EbayHtmlTemplateDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }
        #region CRUD

        // Create a new entry
        public void CreateTemplate(EbayHtmlTemplate template)
        {
            var values = new List<string>
            {
                 template.Name, template.HtmlContent
            };

          
            dbManager.CreateEntrySafe("EbayHtmlTemplate", attributes.ToArray(), values.ToArray());
        }

        // Update an existing entry
        public void UpdateTemplate(EbayHtmlTemplate template)
        {
            var values = new List<string>
            {
              
               template.Name, template.HtmlContent
            };
            dbManager.UpdateSpecificEntrySafe("EbayHtmlTemplate", attributes.ToArray(), values.ToArray(), template.Id);
        }

        // Delete an entry
        public void DeleteTemplate(int id)
        {

            dbManager.deleteEntry(id, "EbayHtmlTemplate");
        }
        #endregion
        #region GetFromDb

        // Get all entries
        public DataTable GetAllTemplates()
        {
            string query = $"SELECT * FROM `EbayHtmlTemplate`";
            return dbManager.GetDataTable(query);


        }
        /// <summary>
        /// An empty table gives an empty list, not null.
        /// </summary>
        public List<EbayHtmlTemplate> GetAllTemplatesList()
        {
            var dataTable = GetAllTemplates();
            var templates = new List<EbayHtmlTemplate>();

            foreach (DataRow row in dataTable.Rows)
            {
                // ToString on a NULL column gives an empty string, so Name and HtmlContent are
                // never null here.
                templates.Add(new EbayHtmlTemplate
                {
                    Id = Convert.ToInt32(row["Id"]),
                  
                    Name = row["Name"].ToString(),
                    HtmlContent = row["HtmlContent"].ToString(),

                   
                });
            }

            return templates;
        }

        // Get entry by ID
        public EbayHtmlTemplate GetTemplateById(int id)
        {
            string query = $"SELECT * FROM `EbayHtmlTemplate` WHERE `Id` = {id}";
            DataTable result = dbManager.GetDataTable(query);

            // Return null if no entries are found
            if (result.Rows.Count == 0)
            {
                return null;
            }

            // Id is taken from the argument, not from the row.
            DataRow row = result.Rows[0];

            // Return an EbayHtmlTemplate object with values from the DataRow
            return new EbayHtmlTemplate
            {
                
                Id = id,
                Name = row["Name"].ToString(),
                HtmlContent = row["HtmlContent"].ToString()

            };
        }
        // Get entry by name
        public EbayHtmlTemplate GetTemplateByName(string name)
        {
            // The name goes through EscapeSql, so a quote or backslash in it stays inside the
            // string literal.
            string query = $"SELECT * FROM `EbayHtmlTemplate` WHERE `Name` = '{EscapeSql(name)}'";
            DataTable result = dbManager.GetDataTable(query);

            // Return null if no entries are found
            if (result.Rows.Count == 0)
            {
                return null;
            }

            // If several templates share a name, only the first returned row is used.
            DataRow row = result.Rows[0];

            // Return an EbayHtmlTemplate object with values from the DataRow
            return new EbayHtmlTemplate
            {
                Id = Convert.ToInt32(row["Id"]),

                Name = row["Name"].ToString(),
                HtmlContent = row["HtmlContent"].ToString()

            };
        }


        // Get the ID of the last created entry
        public int GetLastTemplateId()
        {
            return dbManager.GetLastInsertedId("EbayHtmlTemplate");
        }
        #endregion

        // Escapes a value for use inside a quoted SQL string literal
        private static string EscapeSql(string value)
        {
            // Backslashes are doubled before quotes are escaped. The other order would double the
            // backslash just put in front of each quote. Example: O'Neil becomes O\'Neil and a\b
            // becomes a\\b. A null value passes through as null.
            return value?.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
