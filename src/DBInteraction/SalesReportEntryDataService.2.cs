/*
 * Stores and reads sales report rows in the SalesReportEntry table through DBManager. Creating an
 * entry turns each property into a string in the same order as the column-name list, then passes
 * both lists to CreateEntry. Reading runs an unfiltered SELECT into a DataTable, and the list
 * variant converts each row's columns back into typed properties. Deleting passes an id and the
 * table name on to DBManager.
 */
using EigenbelegToolAlpha.Services.bg_workers.Finance;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DBInteraction
{
    public class SalesReportEntryDataService
    {
        private readonly DBManager dbManager;
        /// <summary>
        /// Column names paired by position with the values built in CreateSalesReportEntry, so
        /// index i here must name value i there. A new column has to be added to both lists at the
        /// same position.
        /// </summary>
        List<String> attributes = new List<String>
        {
            "Verkaufsdatum", "ExterneBestellnummer", "Marke", "Produkt", "Speicher",
            "Zustand", "Verkaufskanal", "EK", "EKVar", "EKGesamt", "VK", "VariableKosten",
            "DeckungsbeitragI", "DBMarge"
        };

        public SalesReportEntryDataService(DBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        /// <summary>
        /// create a new SalesReportEntry in the database
        /// </summary>
        /// <param name="entry"></param>
        public void CreateSalesReportEntry(SalesReportEntry entry)
        {
            // Dates keep only the day, so any time of day is lost. Decimals use the invariant
            // culture so the separator is always a dot: 12.5m becomes "12.5", never "12,5" as a
            // German culture would give.
            List<string> values = new List<string>
            {
                entry.Verkaufsdatum.ToString("yyyy-MM-dd"),
                entry.ExterneBestellnummer,
                entry.Marke,
                entry.Produkt,
                entry.Speicher.ToString(),
                entry.Zustand,
                entry.Verkaufskanal,
                entry.EK.ToString(CultureInfo.InvariantCulture),
                entry.EKVar.ToString(CultureInfo.InvariantCulture),
                entry.EKGesamt.ToString(CultureInfo.InvariantCulture),
                entry.VK.ToString(CultureInfo.InvariantCulture),
                entry.VariableKosten.ToString(CultureInfo.InvariantCulture),
                entry.DeckungsbeitragI.ToString(CultureInfo.InvariantCulture),
                entry.DBMarge.ToString(CultureInfo.InvariantCulture)
            };
            // The name array and value array go in together, and their order decides which value
            // lands in which column.
            dbManager.CreateEntry("SalesReportEntry", attributes.ToArray(), values.ToArray());
        }

        /// <summary>
        /// Get all SalesReportEntries from the database
        /// </summary>
        /// <returns>DataTable with all SalesReportEntries</returns>
        public DataTable GetAllSalesReportEntries()
        {
            // Selects every column of every row, with no filter and no ordering.
            string query = "SELECT * FROM `SalesReportEntry`";
            return dbManager.GetDataTable(query);
        }

        /// <summary>
        /// Convert DataTable of SalesReportEntries to a list of SalesReportEntry objects
        /// </summary>
        /// <returns>List of SalesReportEntry objects</returns>
        public List<SalesReportEntry> GetAllSalesReportEntriesAsList()
        {
            DataTable dt = GetAllSalesReportEntries();
            List<SalesReportEntry> entries = new List<SalesReportEntry>();
            // An empty table yields an empty list.
            foreach (DataRow row in dt.Rows)
            {
                // A NULL database value breaks the typed fields: Convert.ToDateTime, ToInt32 and
                // ToDecimal throw InvalidCastException on DBNull, while the string fields only
                // turn DBNull into an empty string.
                entries.Add(new SalesReportEntry
                {
                    Verkaufsdatum = Convert.ToDateTime(row["Verkaufsdatum"]),
                    ExterneBestellnummer = row["ExterneBestellnummer"].ToString(),
                    Marke = row["Marke"].ToString(),
                    Produkt = row["Produkt"].ToString(),
                    Speicher = Convert.ToInt32(row["Speicher"]),
                    Zustand = row["Zustand"].ToString(),
                    Verkaufskanal = row["Verkaufskanal"].ToString(),
                    EK = Convert.ToDecimal(row["EK"]),
                    EKVar = Convert.ToDecimal(row["EKVar"]),
                    EKGesamt = Convert.ToDecimal(row["EKGesamt"]),
                    VK = Convert.ToDecimal(row["VK"]),
                    VariableKosten = Convert.ToDecimal(row["VariableKosten"]),
                    DeckungsbeitragI = Convert.ToDecimal(row["DeckungsbeitragI"]),
                    DBMarge = Convert.ToDecimal(row["DBMarge"])
                });
            }
            return entries;
        }

        /// <summary>
        /// delete a SalesReportEntry by id
        /// </summary>
        /// <param name="id"></param>
        public void DeleteSalesReportEntry(int id)
        {
            // The id comes first, then the table name.
            dbManager.deleteEntry(id, "SalesReportEntry");
        }
    }
}
