/*
 * Stores and reads the files attached to a return in the ReturnDocument table, one row per file
 * with its ReturnId, file name and content text. Create and Update share GetValues for the column
 * order of attributes. The list reads hand back raw DataTables, while GetReturnDocumentById builds
 * a single object.
 */
using EigenbelegToolAlpha.Objects;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the ReturnDocument table: files of a return, stored as Base64 text.
    /// </summary>
    public class ReturnDocumentDataService
    {
        private readonly DBManager _dbManager;
        private readonly List<string> attributes = new List<string>() { "ReturnId", "FileName", "Base64EncodedString" };

        public ReturnDocumentDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateReturnDocument(ReturnDocument document)
        {
            _dbManager.CreateEntrySafe("ReturnDocument", attributes.ToArray(), GetValues(document));
        }

        public void UpdateReturnDocument(ReturnDocument document)
        {
            _dbManager.UpdateSpecificEntrySafe("ReturnDocument", attributes.ToArray(), GetValues(document), document.Id);
        }

        public void DeleteReturnDocument(int id)
        {
            _dbManager.deleteEntry(id, "ReturnDocument");
        }

        public DataTable GetAllReturnDocuments()
        {
            return _dbManager.GetDataTable("SELECT * FROM `ReturnDocument`");
        }

        public DataTable GetAllReturnDocumentsByReturnId(int returnId)
        {
            // Gives only the rows of one return; a return with no documents gives an empty table.
            return _dbManager.GetDataTable("SELECT * FROM `ReturnDocument` WHERE `ReturnId` = @returnId", new MySqlParameter("@returnId", returnId));
        }

        public ReturnDocument GetReturnDocumentById(int id)
        {
            DataTable data = _dbManager.GetDataTable("SELECT * FROM `ReturnDocument` WHERE `Id` = @id", new MySqlParameter("@id", id));
            // A missing Id gives null rather than an empty object, so callers must check the
            // result.
            if (data.Rows.Count > 0)
            {
                DataRow row = data.Rows[0];
                // Id is taken from the argument, not from the row; the Id column is not read here.
                return new ReturnDocument
                {
                    Id = id,
                    ReturnId = Convert.ToInt32(row["ReturnId"]),
                    FileName = row["FileName"].ToString(),
                    Base64EncodedString = row["Base64EncodedString"].ToString()
                };
            }
            return null;
        }

        private string[] GetValues(ReturnDocument document)
        {
            // ReturnId is written as decimal text. The Base64 string goes in unchanged, so a 3 KB
            // file takes about 4 KB of text.
            return new[] { document.ReturnId.ToString(), document.FileName, document.Base64EncodedString };
        }
    }
}
