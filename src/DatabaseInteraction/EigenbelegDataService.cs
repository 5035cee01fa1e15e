/*
 * Inserts Eigenbeleg rows (a receipt's file name, transaction id and Base64 text) through
 * DBManager. Callers can then get the Id of the newest row. Nothing here reads a receipt back.
 */
using EigenbelegToolAlpha.Objects;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Data access for the Eigenbeleg table (self-issued receipts as Base64 PDFs).
    /// </summary>
    public class EigenbelegDataService
    {
        private readonly DBManager _dbManager;
        private readonly List<string> attributes = new List<string>() { "FileName", "TransactionId", "Base64EncodedString" };

        public EigenbelegDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateEigenbeleg(Eigenbeleg eigenbeleg)
        {
            // Order must match attributes: FileName, TransactionId, Base64EncodedString.
            List<string> values = new List<string>() {
                eigenbeleg.FileName,
                eigenbeleg.TransactionId.ToString(),
                eigenbeleg.Base64EncodedString
            };
            _dbManager.CreateEntrySafe("Eigenbeleg", attributes.ToArray(), values.ToArray());
        }

        public int GetLastInsertedId()
        {
            return _dbManager.GetLastInsertedId("Eigenbeleg");
        }
    }
}
