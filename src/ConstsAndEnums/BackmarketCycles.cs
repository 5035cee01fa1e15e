using System;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public class DateSet
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime PreviousPeriodStartDate { get; set; }
    }
    public class BackMarketCycleLogic
    {
        /// <summary>
        /// Each date field is computed independently from the same input date, so the three always
        /// describe cycles around that day.
        /// </summary>
        public static DateSet CalculateDates(DateTime aktuellesDatum)
        {
            return new DateSet
            {
                StartDate = DetermineStartDateCurrentTimeSpace(aktuellesDatum),
                EndDate = DetermineEndDateCurrentTimeSpace(aktuellesDatum),
                PreviousPeriodStartDate = DetermineStartDatePreviousTimeSpace(aktuellesDatum)
            };
        }

        /// <summary>
        /// Cycles start on the 6th, 16th and 26th. Example: 3 March gives 26 February, 20 March
        /// gives 16 March.
        /// </summary>
        public static DateTime DetermineStartDateCurrentTimeSpace(DateTime aktuellesDatum)
        {
            int tag = aktuellesDatum.Day;
            int monat = aktuellesDatum.Month;
            int jahr = aktuellesDatum.Year;

            // Definiere die Startdaten der Zyklen
            DateTime startDatum1 = new DateTime(jahr, monat, 6);
            DateTime startDatum2 = new DateTime(jahr, monat, 16);
            DateTime startDatum3 = new DateTime(jahr, monat, 26);
            DateTime startDatumLetzterSpecial;

            // Wenn das aktuelle Datum nach dem 26. liegt, beginnt der Zyklus der 26. des aktuellen Monats
            // Wenn das aktuelle Datum nach dem 16. liegt, beginnt der Zyklus der 16. des aktuellen Monats
            // Wenn das aktuelle Datum nach dem 6. liegt, beginnt der Zyklus der 6. des aktuellen Monats
            // Sonst beginnt der Zyklus am 26. des vorherigen Monats
            DateTime vormonat = new DateTime(jahr, monat, 1); // immer 1.Tag des Monats
            // Stepping back from the 1st keeps AddMonths valid, and adding 25 days always lands on
            // the 26th. For January this yields 26 December of the prior year.
            vormonat = vormonat.AddMonths(-1); //minus 1 Monat
            startDatumLetzterSpecial = vormonat.AddDays(25); //26.ter Tag des vorigen Monats
            // Checks run from the latest start downward so the newest start not after the date
            // wins.
            if (aktuellesDatum >= startDatum3) return startDatum3;
            if (aktuellesDatum >= startDatum2) return startDatum2;
            if (aktuellesDatum >= startDatum1) return startDatum1;
            return startDatumLetzterSpecial;
        }

        /// <summary>
        /// The end is the next cycle start: before the 6th it is the 6th, before the 16th it is the 16th,
        /// from the 16th it is the 26th, from the 26th it is the 6th of next month.
        /// </summary>
        public static DateTime DetermineEndDateCurrentTimeSpace(DateTime aktuellesDatum)
        {
            int tag = aktuellesDatum.Day;
            int monat = aktuellesDatum.Month;
            int jahr = aktuellesDatum.Year;
            // Definiere die Startdaten der Zyklen
            DateTime enstagerDatum = new DateTime(jahr, monat, 16);
            DateTime zweitagerDatum = new DateTime(jahr, monat, 26);
            // AddMonths on the 6th never clips, so December rolls over to 6 January of the next
            // year.
            DateTime definitiverNextSpecialZyklusDatum = new DateTime(jahr, monat, 6).AddMonths(1); // ensprechendes Datum des folgenden Monats

            if (aktuellesDatum >= new DateTime(jahr, monat, 26)) return definitiverNextSpecialZyklusDatum;
            if (aktuellesDatum >= new DateTime(jahr, monat, 16)) return zweitagerDatum;
            if (aktuellesDatum < new DateTime(jahr, monat, 6)) return new DateTime(jahr, monat, 6);
            return enstagerDatum;
        }
        /// <summary>
        /// Returns the start of the cycle before the current one. Example: 10 May gives 26 April, 2
        /// May gives 16 April.
        /// </summary>
        public static DateTime DetermineStartDatePreviousTimeSpace(DateTime aktuellesDatum)
        {
            int tag = aktuellesDatum.Day;
            int monat = aktuellesDatum.Month;
            int jahr = aktuellesDatum.Year;

            // Definiere die Startdaten der Zyklen
            DateTime startDatum1 = new DateTime(jahr, monat, 6);
            DateTime startDatum2 = new DateTime(jahr, monat, 16);
            DateTime startDatum3 = new DateTime(jahr, monat, 26);


            // Each branch steps one cycle back from the start found in
            // DetermineStartDateCurrentTimeSpace.
            if (aktuellesDatum >= startDatum3)
                return startDatum2;
            if (aktuellesDatum >= startDatum2)
                return startDatum1;
            if (aktuellesDatum >= startDatum1)
                return new DateTime(jahr, monat, 26).AddMonths(-1); // ensprechendes Datum des vorigen Monats
            else
                return new DateTime(jahr, monat, 16).AddMonths(-1);
        }
    }
}
