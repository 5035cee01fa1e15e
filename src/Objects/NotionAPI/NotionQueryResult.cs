using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EigenbelegToolAlpha.Objects.NotionAPI
{
    /// <summary>
    /// Answer of the Notion database query (POST /databases/{id}/query):
    /// {results:[{properties:{...}}], has_more, next_cursor}. Only the properties NotionAPIHandler
    /// reads are declared.
    /// </summary>
    public class NotionQueryResult : NotionQueryCursor
    {
        public List<NotionPage> Results { get; set; }
    }

    public class NotionQueryResultDebtCapital : NotionQueryCursor
    {
        public List<NotionPageDebtCapital> Results { get; set; }
    }

    /// <summary>
    /// Whether more pages follow, and the start_cursor of the next one.
    /// </summary>
    public class NotionQueryCursor
    {
        [JsonProperty("has_more")]
        public bool HasMore { get; set; }
        [JsonProperty("next_cursor")]
        public string NextCursor { get; set; }
    }

    public class NotionPage
    {
        public NotionRepairManagementProperties Properties { get; set; }
    }

    public class NotionPageDebtCapital
    {
        public NotionDebtCapitalProperties Properties { get; set; }
    }

    public class NotionRepairManagementProperties
    {
        public NotionDateProperty Auftragsdatum { get; set; }
        public NotionSelectProperty Rechnungsbetrag { get; set; }
        public NotionSelectProperty IstReparatur { get; set; }
        public NotionSelectProperty VerbauteTeile { get; set; }
        public NotionStatusProperty Status { get; set; }
    }

    public class NotionDebtCapitalProperties
    {
        public NotionDateProperty Datum { get; set; }
        public NotionSelectProperty Institut { get; set; }
        public NotionSelectProperty Betrag { get; set; }
    }

    public class NotionDateProperty
    {
        public NotionDate Date { get; set; }
    }

    public class NotionDate
    {
        public string Start { get; set; }
    }

    public class NotionSelectProperty
    {
        public NotionOption Select { get; set; }
    }

    public class NotionStatusProperty
    {
        public NotionOption Status { get; set; }
    }

    public class NotionOption
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// One row of the repair management database.
    /// </summary>
    public class DatabaseEntry
    {
        public DateTime? Auftragsdatum { get; set; }
        public string Rechnungsbetrag { get; set; }
        public bool IstReparatur { get; set; }
        public string VerbauteTeile { get; set; }
        public string Status { get; set; }
    }

    /// <summary>
    /// One row of the debt capital database; the amount is the select option's text.
    /// </summary>
    public class DatabaseEntryDebtCapital
    {
        public DateTime? Auftragsdatum { get; set; }
        public string Institut { get; set; }
        public string Betrag { get; set; }
    }
}
