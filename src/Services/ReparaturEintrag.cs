/*
 * Holds one repair or order record as plain settable properties, with no logic or validation of
 * its own; unset values keep their defaults, so Auftragsdatum is DateTime.MinValue,
 * Rechnungsbetrag is 0 and IstReparatur is false.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Objects.Analytics;
using EigenbelegToolAlpha.Objects.BackMarketAPI;
using EigenbelegToolAlpha.Services.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.Services
{
    public class ReparaturEintrag
    {
        public string Gerät { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Wunsch { get; set; }
        public DateTime Auftragsdatum { get; set; }
        public string IMEI { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Flag stored alongside the other fields; this class neither sets nor reads it.
        /// </summary>
        public bool IstReparatur { get; set; }
        public string Kundenakquisitionskanal { get; set; }
        public string Phone { get; set; }
        public string Postleitzahl { get; set; }
        /// <summary>
        /// Stored as decimal, so amounts keep exact cents rather than binary floating-point
        /// rounding.
        /// </summary>
        public decimal Rechnungsbetrag { get; set; }
        public string Stadt { get; set; }
        public string StraßeHausnummer { get; set; }
        public string VerbauteTeile { get; set; }
    }
}
