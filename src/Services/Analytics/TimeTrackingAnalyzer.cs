/*
 * Builds time-tracking summaries as DataTables from one snapshot of the TimeTracking table, loaded
 * in the constructor and shared by all methods, so later database changes need a new instance.
 * Durations in the Time column are converted to seconds by ParseTimeToSeconds and reported as
 * minutes rounded up. GetDailyAvgPerMonth computes a per-user, per-day average and passes it to
 * TransformToMonthlyFormat, which averages those day values per month. GetDailyAvgPerDay lays the
 * day averages out as one row per date, and the volume report averages one fixed user's time per
 * volume.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.DatabaseInteraction;
using EigenbelegToolAlpha.Objects.Analytics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Analytics
{
    public class TimeTrackingAnalyzer
    {
        private DBManager _dBManager;
        private DataTable _originData;
        private string[] _possibleUsers;

        public TimeTrackingAnalyzer()
        {
            _dBManager = new DBManager();

            string query = "SELECT * FROM `TimeTracking`";
            _originData = _dBManager.GetDataTable(query);

            // These names drive the per-user loops and user columns, so records under other names
            // are left out of the averages, yet their dates still produce rows.
            _possibleUsers = MainUserConsts.possibleUsers;
        }

        /// <summary>
        /// Dates are not sorted here, so months in the result appear in the order they first occur
        /// in the loaded data.
        /// </summary>
        public DataTable GetDailyAvgPerMonth()
        {

            // Erstelle die neue Datentabelle für die Ergebnisse
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("User", typeof(string));
            resultTable.Columns.Add("Date", typeof(string));
            resultTable.Columns.Add("AverageTime", typeof(string)); // Durchschnittliche Zeit in Minuten

            // Alle eindeutigen Datenwerte sammeln
            var allDates = _originData.AsEnumerable()
                .Select(row => row.Field<DateTime>("DateCreated").Date)
                .Distinct()
                .ToList();

            // Für jeden User und jedes Datum den durchschnittlichen Zeitwert berechnen
            foreach (string user in _possibleUsers)
            {
                // Every user gets a row for every date present in the data, even without records,
                // so the monthly step sees empty strings for idle days.
                foreach (var date in allDates)
                {
                    var userDateRows = _originData.AsEnumerable()
                        .Where(row => row.Field<string>("User") == user && row.Field<DateTime>("DateCreated").Date == date)
                        .ToList();

                    string avgTime = "";
                    // Seconds are summed, integer-divided by the record count (truncating), then
                    // divided by 60.0 and rounded up: 600 s and 330 s give 930/2 = 465, and
                    // 465/60.0 = 7.75 is stored as "8".
                    if (userDateRows.Any())
                    {
                        // Durchschnitt der Zeiten in Minuten berechnen
                        avgTime = ((int)Math.Ceiling(userDateRows.Select(row => ParseTimeToSeconds(row.Field<object>("Time"))).Sum() / userDateRows.Count / 60.0)).ToString();
                    }

                    // Ergebnis zur resultTable hinzufügen
                    resultTable.Rows.Add(user, date.ToString("yyyy-MM-dd"), avgTime);
                }
            }

            // Transformiere die Daten in das Zielformat
            return TransformToMonthlyFormat(resultTable);
        }

        /// <summary>
        /// Averages below threshold are blanked, as are days without records; e.g. with threshold
        /// 5, an average of 4 minutes leaves the cell empty while 7 is written.
        /// </summary>
        public DataTable GetDailyAvgPerDay(int threshold)
        {
            // Initialisiere die neue DataTable
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("Tag", typeof(string));

            // Dynamische Spalten basierend auf den möglichen Usern hinzufügen
            foreach (var user in _possibleUsers)
            {
                resultTable.Columns.Add(user, typeof(string));
            }

            // Spalte für den Zielwert hinzufügen
            resultTable.Columns.Add("Zielwert", typeof(int));

            // Eindeutige Datumswerte sammeln
            var allDates = _originData.AsEnumerable()
                .Select(row => row.Field<DateTime>("DateCreated").Date)
                .Distinct()
                .OrderBy(date => date)
                .ToList();

            // Daten zusammenfassen
            foreach (var date in allDates)
            {
                DataRow newRow = resultTable.NewRow();
                // Dates were sorted ascending before this loop, so rows run oldest first.
                newRow["Tag"] = date.ToString("dd.MM.yyyy");

                // Durchschnittszeit für jeden User berechnen
                foreach (var user in _possibleUsers)
                {
                    var userDateRows = _originData.AsEnumerable()
                        .Where(row => row.Field<string>("User") == user && row.Field<DateTime>("DateCreated").Date == date)
                        .ToList();

                    if (userDateRows.Any())
                    {
                        // This uses the same rounding as the monthly report: integer division by
                        // the count, then division by 60.0.
                        int avgTime = (int)Math.Ceiling(userDateRows.Select(row => ParseTimeToSeconds(row.Field<object>("Time"))).Sum() / userDateRows.Count / 60.0);
                        if (avgTime >= threshold)
                        {
                            newRow[user] = avgTime;
                        }
                        else
                        {
                            newRow[user] = "";
                        }
                    }
                    else
                    {
                        newRow[user] = "";
                    }
                }

                // Zielwert hinzufügen
                newRow["Zielwert"] = 10;

                // Neue Zeile zur Ergebnistabelle hinzufügen
                resultTable.Rows.Add(newRow);
            }

            return resultTable;
        }

        /// <summary>
        /// Only rows of one fixed user name are counted; rows with volumes outside 1 to 8 are
        /// accumulated but never output.
        /// </summary>
        public DataTable GetVolumeAndAverageTimeForSusanne()
        {
            DataTable resultTable = new DataTable();

            // Spalten für die Ausgabe definieren
            resultTable.Columns.Add("Volumen", typeof(int));
            resultTable.Columns.Add("Zeit pro Annahme", typeof(int));

            // Alle möglichen Volumenwerte (1 bis 8)
            List<int> possibleVolumes = Enumerable.Range(1, 8).ToList();

            // Filtere die Daten für den User
            var susanneData = _originData.AsEnumerable()
                .Where(row => row.Field<string>("User") == "Beispielnutzerin")
                .ToList();

            // Berechnung der Ø-Zeit pro Volumen
            var volumeTimes = new Dictionary<int, (int TotalTime, int Count)>();

            foreach (var row in susanneData)
            {
                // Field<int> throws on a null Volume, so every row of this user needs one.
                int volume = row.Field<int>("Volume");
                int timeSeconds = ParseTimeToSeconds(row.Field<object>("Time"));

                // The per-volume tuple starts at zero and collects the total seconds and the
                // record count.
                if (!volumeTimes.ContainsKey(volume))
                {
                    volumeTimes[volume] = (0, 0);
                }

                volumeTimes[volume] = (
                    volumeTimes[volume].TotalTime + timeSeconds,
                    volumeTimes[volume].Count + 1
                );
            }

            // Ergebnisse berechnen und hinzufügen
            foreach (var volume in possibleVolumes)
            {
                if (volumeTimes.ContainsKey(volume))
                {
                    var (totalTime, count) = volumeTimes[volume];
                    // Count is at least 1 whenever the key exists, since each entry is created
                    // together with its first increment.
                    if (count > 0)
                    {
                        // Despite its name, the value is in minutes: 1500 s over 2 records is 750
                        // / 60 = 12.5, rounded up to 13; the double division avoids truncation.
                        int avgTimeSeconds = (int)Math.Ceiling((double)totalTime / count / 60);
                        var row = resultTable.NewRow();
                        row["Volumen"] = volume;
                        row["Zeit pro Annahme"] = avgTimeSeconds;
                        resultTable.Rows.Add(row);
                    }
                }
                else
                {
                    // Falls keine Daten vorhanden sind, DBNull verwenden
                    var row = resultTable.NewRow();
                    row["Volumen"] = volume;
                    // Volumes without records still get a row, with an empty time cell.
                    row["Zeit pro Annahme"] = DBNull.Value;
                    resultTable.Rows.Add(row);
                }
            }

            return resultTable;
        }




        /// <summary>
        /// Expects the User, Date (parseable date text) and AverageTime columns produced by
        /// GetDailyAvgPerMonth; the result has one row per month with one column per user.
        /// </summary>
        public DataTable TransformToMonthlyFormat(DataTable inputTable)
        {
            // Erstelle die Ergebnis-Tabelle
            DataTable resultTable = new DataTable();
            resultTable.Columns.Add("Monat", typeof(string));

            // Dynamische Spalten basierend auf den möglichen Usern hinzufügen
            foreach (var user in _possibleUsers)
            {
                resultTable.Columns.Add(user, typeof(string));
            }

            // Alle eindeutigen Monate sammeln
            var uniqueMonths = inputTable.AsEnumerable()
                .Where(row => row.Field<string>("Date") != "")
                .Select(row => DateTime.Parse(row.Field<string>("Date")))
                .Select(date => new DateTime(date.Year, date.Month, 1)) // Setze den Tag auf 1
                .Distinct()
                .ToList();

            // Daten zusammenfassen
            foreach (var month in uniqueMonths)
            {
                DataRow newRow = resultTable.NewRow();
                newRow["Monat"] = month.ToString("yyyy-MM"); // Monat im Format "yyyy-MM"

                // Input from GetDailyAvgPerMonth has a row for every user and date, so for that
                // caller the else branch below is not reached and blanks come from empty day
                // values.
                foreach (var user in _possibleUsers)
                {
                    // Alle Datenwerte für den aktuellen User und Monat filtern
                    var userMonthRows = inputTable.AsEnumerable()
                        .Where(row =>
                        {
                            // Year and month must both match; each row's date text is parsed again
                            // for every user and month.
                            if (DateTime.Parse(row.Field<string>("Date")).Year == month.Year)
                            {
                                if (DateTime.Parse(row.Field<string>("Date")).Month == month.Month)
                                {
                                    return row.Field<string>("User") == user;
                                }
                            }
                            return false;
                        })
                        .ToList();

                    // The month value is the average of the non-empty daily values, rounded up;
                    // it stays empty if the user has no records in that month.
                    if (userMonthRows.Any())
                    {
                        // Durchschnitt der Tageswerte des Monats berechnen
                        var dayValues = userMonthRows.Select(row => row.Field<string>("AverageTime")).Where(v => !string.IsNullOrEmpty(v)).Select(int.Parse).ToList();
                        // When every day value is empty, dayValues is empty and the cell is blank
                        // even though records exist; e.g. 8, 5 and a blank average to 6.5, which
                        // is written as "7".
                        var avgTime = dayValues.Any() ? ((int)Math.Ceiling(dayValues.Average())).ToString() : "";
                        newRow[user] = avgTime;
                    }
                    else
                    {
                        // Falls keine Daten vorhanden sind, leer lassen
                        newRow[user] = "";
                    }
                }

                // Neue Zeile zur Ergebnistabelle hinzufügen
                resultTable.Rows.Add(newRow);
            }

            return resultTable; // Ergebnis zurückgeben
        }


        /// <summary>
        /// Null or empty text gives 0, and a DBNull value also yields 0 since its text is empty.
        /// Other values must parse as a TimeSpan, e.g. "01:02:03" gives 3723, and fractional
        /// seconds are cut off by the int cast. Text that does not parse makes TimeSpan.Parse
        /// throw.
        /// </summary>
        private int ParseTimeToSeconds(object timeValue)
        {
            if (timeValue == null || timeValue.ToString() == "")
                return 0;

            return (int)TimeSpan.Parse(timeValue.ToString()).TotalSeconds;
        }
    }
}
