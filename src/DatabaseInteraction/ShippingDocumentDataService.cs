/*
 * Keeps shipping documents in the ShippingDocument table and finds the ones still waiting for a
 * shipping run. Create and Update send the same seven values from GetValues, and Update picks its
 * row by the document's Id. The read maps each waiting row back into a ShippingDocument. A
 * document stays in that list until an update writes AlreadyHandledShippingCreation as true.
 */
using EigenbelegToolAlpha.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the ShippingDocument table (delivery notes and labels as Base64 PDFs).
    /// </summary>
    public class ShippingDocumentDataService
    {
        private readonly DBManager _dbManager;
        /// <summary>
        /// Column order must match the value list in GetValues.
        /// </summary>
        private readonly List<string> attributes = new List<string>() { "FileName", "Base64EncodedString", "DateUploaded", "UploadedBy", "Category", "DocumentType", "AlreadyHandledShippingCreation" };

        public ShippingDocumentDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        private string[] GetValues(ShippingDocument document)
        {
            // DateUploaded is written as year-month-day with 24-hour time. The flag is written as
            // the text 1 or 0, so that it fits the numeric comparison in
            // GetNeedToBeShippedDeliveryNotes.
            return new string[] {
                document.FileName,
                document.Base64EncodedString,
                document.DateUploaded.ToString("yyyy-MM-dd HH:mm:ss"),
                document.UploadedBy,
                document.Category,
                document.DocumentType,
                document.AlreadyHandledShippingCreation ? "1" : "0"
            };
        }

        public void CreateShippingDocument(ShippingDocument document)
        {
            _dbManager.CreateEntrySafe("ShippingDocument", attributes.ToArray(), GetValues(document));
        }

        public void UpdateShippingDocument(ShippingDocument document)
        {
            // Overwrites all seven columns of the row with this Id, so the object must carry every
            // field, not only the one that changed.
            _dbManager.UpdateSpecificEntrySafe("ShippingDocument", attributes.ToArray(), GetValues(document), document.Id);
        }

        /// <summary>
        /// Documents not yet taken into a shipping run (AlreadyHandledShippingCreation = 0), oldest first.
        /// </summary>
        public List<ShippingDocument> GetNeedToBeShippedDeliveryNotes()
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `ShippingDocument` WHERE `AlreadyHandledShippingCreation` = 0 ORDER BY `Id`");
            List<ShippingDocument> documents = new List<ShippingDocument>();
            foreach (DataRow row in data.Rows)
            {
                // A NULL DateUploaded becomes DateTime.MinValue, and Convert.ToBoolean turns the
                // stored 0 or 1 back into false or true.
                documents.Add(new ShippingDocument
                {
                    Id = Convert.ToInt32(row["Id"]),
                    FileName = row["FileName"].ToString(),
                    Base64EncodedString = row["Base64EncodedString"].ToString(),
                    DateUploaded = row["DateUploaded"] != DBNull.Value ? Convert.ToDateTime(row["DateUploaded"]) : DateTime.MinValue,
                    UploadedBy = row["UploadedBy"].ToString(),
                    Category = row["Category"].ToString(),
                    DocumentType = row["DocumentType"].ToString(),
                    AlreadyHandledShippingCreation = Convert.ToBoolean(row["AlreadyHandledShippingCreation"])
                });
            }
            return documents;
        }
    }
}
