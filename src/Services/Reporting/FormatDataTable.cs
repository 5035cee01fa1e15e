/*
 * Turns query-result DataTables into display tables keyed by a period label, either "Month Year"
 * or "Quarter Year". The pivot methods seed each period with a zero for every key of a fixed
 * constant list, or for revenue streams of the channels found in the input. They then sum matching
 * input rows into that period and write one column per key, dropping rows whose key is unknown.
 * The pass-through methods copy each input row to one output row under new column names, with no
 * grouping. The methods share no state: each builds and returns a new table and leaves its input
 * as it is.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EigenbelegToolAlpha.Services.Reporting
{
    public class FormatDataTable
    {
        /// <summary>
        /// Pivots per-month counts by user. It produces one output row per distinct "Month Year"
        /// label and one int column per MainUserConsts.possibleUsers entry, and each cell is the
        /// sum of the matching Count values. The input must have Month, Year, User and Count
        /// columns, or the indexer throws.
        /// </summary>
        public DataTable FormatStoragedDevices(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            // A user constant with this same header name would make Columns.Add throw a
            // DuplicateNameException.
            formattedData.Columns.Add("Monat", typeof(string));

            foreach (string user in MainUserConsts.possibleUsers)
            {
                formattedData.Columns.Add(user, typeof(int));
            }

            // Datenstruktur mit Standardwerten vorbereiten
            Dictionary<string, Dictionary<string, int>> monthlyData = new Dictionary<string, Dictionary<string, int>>();

            // Original-Daten durchlaufen und nur für gültige Keys (Benutzer) speichern
            foreach (DataRow row in originalData.Rows)
            {
                // The label is built from the raw cell values, so Month 3 and Year 2024 give "3
                // 2024". It is both the grouping key and the displayed text, so a Month stored as
                // the text "03" would form a row separate from 3.
                string month = $"{row["Month"]} {row["Year"]}";
                string user = row["User"].ToString();
                // Convert.ToInt32 throws on DBNull or non-numeric text, and that aborts the whole
                // method.
                int count = Convert.ToInt32(row["Count"]);

                // Falls der Monat noch nicht existiert, initialisiere ihn mit den User-Konstanten
                if (!monthlyData.ContainsKey(month))
                {
                    // Seeding every user with 0 lets the output loop index any user without a
                    // missing-key error, and users with no rows in a month show 0 instead of
                    // DBNull.
                    monthlyData[month] = new Dictionary<string, int>();
                    foreach (string u in MainUserConsts.possibleUsers)
                    {
                        monthlyData[month][u] = 0;
                    }
                }

                // Nur wenn der User gültig ist, den Wert aktualisieren (sonst ignorieren)
                if (monthlyData[month].ContainsKey(user))
                {
                    // The dictionary is seeded with exactly the constants, so this check is the
                    // filter. An unknown user is dropped, yet its month still gets a row of zeros
                    // because seeding ran first. Duplicates add up: rows (3, 2024, X, 2) and (3,
                    // 2024, X, 5) give 7 for X.
                    monthlyData[month][user] += count;
                }
            }

            // Neue DataTable erstellen
            foreach (string month in monthlyData.Keys)
            {
                // Rows are written in the dictionary's enumeration order; nothing here sorts them
                // by date.
                DataRow newRow = formattedData.NewRow();
                newRow["Monat"] = month;

                foreach (string user in MainUserConsts.possibleUsers)
                {
                    newRow[user] = monthlyData[month][user];
                }

                formattedData.Rows.Add(newRow);
            }

            // An empty input gives a table with only the header columns and no rows.
            return formattedData;
        }


        /// <summary>
        /// The same pivot as FormatStoragedDevices, but keyed by SourcingChannel.all: it reads the
        /// SourcingChannel column and sums PurchasedDevices per "Month Year".
        /// </summary>
        public DataTable FormatSourcingData(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Monat", typeof(string));

            foreach (string sourcing in SourcingChannel.all)
            {
                formattedData.Columns.Add(sourcing, typeof(int));
            }

            // Datenstruktur mit Standardwerten vorbereiten
            Dictionary<string, Dictionary<string, int>> monthlyData = new Dictionary<string, Dictionary<string, int>>();

            // Original-Daten durchlaufen und nur für gültige Keys (Sourcing) speichern
            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                string source = row["SourcingChannel"].ToString();
                // A double such as 2.6 in PurchasedDevices is rounded by Convert.ToInt32 to 3,
                // with ties such as 2.5 going to the even neighbour, 2.
                int count = Convert.ToInt32(row["PurchasedDevices"]);

                // Falls der Monat noch nicht existiert, initialisiere ihn mit den Sourcing-Konstanten
                if (!monthlyData.ContainsKey(month))
                {
                    monthlyData[month] = new Dictionary<string, int>();
                    foreach (string s in SourcingChannel.all)
                    {
                        monthlyData[month][s] = 0;
                    }
                }

                // Nur wenn der Sourcing-Wert gültig ist, den Wert aktualisieren (sonst ignorieren)
                if (monthlyData[month].ContainsKey(source))
                {
                    // Channel names outside SourcingChannel.all are ignored, and the match is
                    // case-sensitive because the dictionary uses the default string comparer.
                    monthlyData[month][source] += count;
                }
            }

            // Neue DataTable erstellen
            foreach (string month in monthlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Monat"] = month;

                foreach (string source in SourcingChannel.all)
                {
                    newRow[source] = monthlyData[month][source];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }


        /// <summary>
        /// Pivots profit per "Month Year" into double columns, one per ProfitStreams.allValues
        /// entry, summing Profit by ProfitSource.
        /// </summary>
        public DataTable FormatProfitStream(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Monat", typeof(string));

            foreach (string source in ConstsAndEnums.Reporting.ProfitStreams.allValues)
            {
                formattedData.Columns.Add(source, typeof(double));
            }

            Dictionary<string, Dictionary<string, double>> monthlyData = new Dictionary<string, Dictionary<string, double>>();

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                string source = row["ProfitSource"].ToString();
                // The value is parsed from its text. A double 12.5 prints as "12,5" under a
                // comma-decimal culture or as "12.5" otherwise, and the comma-to-dot replace lets
                // the invariant parse read 12.5 either way. Text with both a dot and a comma, such
                // as "1.234,5", turns into "1.234.5" and throws a FormatException.
                double profit = Convert.ToDouble(row["Profit"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                if (!monthlyData.ContainsKey(month))
                {
                    monthlyData[month] = new Dictionary<string, double>();
                    foreach (string s in ConstsAndEnums.Reporting.ProfitStreams.allValues)
                    {
                        // Seeding with 0.0 means streams without entries show 0 rather than
                        // DBNull.
                        monthlyData[month][s] = 0.0;
                    }
                }

                if (monthlyData[month].ContainsKey(source))
                {
                    // The sums are plain double additions with no rounding, so adding 0.1 and 0.2
                    // stores 0.30000000000000004.
                    monthlyData[month][source] += profit;
                }
            }

            foreach (string month in monthlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Monat"] = month;

                foreach (string source in ConstsAndEnums.Reporting.ProfitStreams.allValues)
                {
                    newRow[source] = monthlyData[month][source];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }


        /// <summary>
        /// The same monthly pivot for borrowed amounts: it is keyed by
        /// InstituesDebtCapital.allValues and the Institute column, and it sums BorrowedAmount.
        /// </summary>
        public DataTable FormatDebtCapital(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Monat", typeof(string));

            foreach (string source in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
            {
                formattedData.Columns.Add(source, typeof(double));
            }

            Dictionary<string, Dictionary<string, double>> monthlyData = new Dictionary<string, Dictionary<string, double>>();

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                string institute = row["Institute"].ToString();
                // This uses the same text parse as FormatProfitStream. DBNull turns into an empty
                // string through ToString, and parsing that throws a FormatException.
                double amount = Convert.ToDouble(row["BorrowedAmount"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                if (!monthlyData.ContainsKey(month))
                {
                    monthlyData[month] = new Dictionary<string, double>();
                    foreach (string key in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
                    {
                        monthlyData[month][key] = 0.0;
                    }
                }

                if (monthlyData[month].ContainsKey(institute))
                {
                    // Institute names that are not in the constant list are dropped, but their
                    // month still appears with zeros.
                    monthlyData[month][institute] += amount;
                }
            }

            foreach (string month in monthlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Monat"] = month;

                foreach (string key in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
                {
                    newRow[key] = monthlyData[month][key];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }

        /// <summary>
        /// Copies each input row to one output row holding the label and Marge. There is no
        /// grouping, so two input rows for the same month give two output rows.
        /// </summary>
        public DataTable FormatMargin(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Monat", typeof(string));
            df.Columns.Add("Marge", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                // Value is read through the comma-to-dot text parse, so "12,5" and 12.5 both
                // become 12.5.
                double amount = Convert.ToDouble(row["Value"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                // Rows.Add maps its arguments to columns by position, so their order must match
                // the Columns.Add calls above.
                df.Rows.Add(month, amount);
            }

            return df;
        }


        /// <summary>
        /// Copies sold and returned counts and the rate row by row. The rate is taken as stored and
        /// not recomputed from the counts, so 100 sold, 5 returned and a stored 0.05 stay 0.05.
        /// </summary>
        public DataTable FormatReimbursementRate(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Monat", typeof(string));
            df.Columns.Add("Verkaufte Geräte", typeof(int));
            df.Columns.Add("Retournierte Geräte", typeof(int));
            df.Columns.Add("Anteil", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                // Both counts go through Convert.ToInt32, which throws on DBNull or on non-numeric
                // text.
                int soldDevices = Convert.ToInt32(row["DevicesSold"]);
                int returnedDevices = Convert.ToInt32(row["DevicesReturned"]);
                double value = Convert.ToDouble(row["ReimbursementRate"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                // The values are positional and follow the four columns: label, sold, returned,
                // rate.
                df.Rows.Add(month, soldDevices, returnedDevices, value);
            }

            return df;
        }


        /// <summary>
        /// Copies profit and revenue per input row into Gewinn and Umsatz, parsing both with the
        /// comma-to-dot text parse.
        /// </summary>
        public DataTable FormatProfitGrossSales(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Monat", typeof(string));
            df.Columns.Add("Gewinn", typeof(double));
            df.Columns.Add("Umsatz", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                double profit = Convert.ToDouble(row["Profit"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                double revenue = Convert.ToDouble(row["Revenue"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);  
                // No grouping takes place, so repeated months give repeated rows.
                df.Rows.Add(month, profit, revenue);
            }

            return df;
        }


        /// <summary>
        /// Copies cost per device, sold devices and profit per device, one output row per input
        /// row.
        /// </summary>
        public DataTable FormatSoldDevices(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Monat", typeof(string));
            df.Columns.Add("Costs / Device", typeof(double));
            df.Columns.Add("Sold Devices", typeof(int));
            df.Columns.Add("Profit / Device", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string month = $"{row["Month"]} {row["Year"]}";
                // These reads convert the raw object directly instead of going through text. A
                // stored string is then parsed with the current culture, and DBNull throws an
                // InvalidCastException.
                double costs = Convert.ToDouble(row["CostsPerDevice"]);
                int soldDevices = Convert.ToInt32(row["SoldDevices"]);
                double profit = Convert.ToDouble(row["ProfitPerDevice"]);
                // The arguments are positional and must follow the column order: label, costs,
                // count, profit.
                df.Rows.Add(month, costs, soldDevices, profit);
            }

            return df;
        }

        /// <summary>
        /// Builds one row per "Month Year" group with a column for each distinct SalesChannel found
        /// in the input. Each cell holds formatted euro text, not a number.
        /// </summary>
        public DataTable FormatRevenueStreamDT(DataTable dt)
        {
            DataTable df = new DataTable();
            // A column added without a type defaults to string, which suits the formatted text
            // cells written below.
            df.Columns.Add("Monat");

            // Finde alle eindeutigen SalesChannel (Spalten)
            var salesChannels = dt.AsEnumerable()
                                  .Select(r => r.Field<string>("SalesChannel"))
                                  .Distinct()
                                  .ToList();

            // The columns come from the data, so the column set changes between calls. A channel
            // seen only in other months still gets a column, filled with "0€" in the months where
            // it is absent.
            foreach (var channel in salesChannels)
            {
                df.Columns.Add(channel);
            }

            // Gruppiere nach Monat/Jahr
            var grouped = dt.AsEnumerable()
                            .GroupBy(row => new
                            {
                                Month = row.Field<int>("Month"),
                                Year = row.Field<int>("Year")
                            });

            // The grouping uses Field<int>, so Month and Year must be typed int; any other type or
            // DBNull throws an InvalidCastException. The groups come out in the order their keys
            // first appear in the input.
            foreach (var group in grouped)
            {
                DataRow dataRow = df.NewRow();
                // The label comes from the group key, so Month 3 and Year 2024 give "3 2024".
                dataRow["Monat"] = $"{group.Key.Month} {group.Key.Year}";

                foreach (var channel in salesChannels)
                {
                    // Only the first row per channel within a month is used; later rows for the
                    // same month and channel are not added in.
                    var row = group.FirstOrDefault(r => r.Field<string>("SalesChannel") == channel);
                    // N0 rounds to whole units and adds group separators in the current culture,
                    // so 1234.56 becomes "1,235€" under en-US or "1.235€" under de-DE. A channel
                    // with no row gets "0€".
                    dataRow[channel] = row != null ? $"{Convert.ToDouble(row["Revenue"]):N0}€" : "0€";
                }

                df.Rows.Add(dataRow);
            }

            return df;
        }


        /// <summary>
        /// Copies Name and Amount into Name and Betrag one row at a time, with no grouping or
        /// filtering.
        /// </summary>
        public DataTable FormatDigitalToolCosts(DataTable inputTable)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Name", typeof(string));
            df.Columns.Add("Betrag", typeof(double));

            foreach(DataRow row in inputTable.Rows)
            {
                DataRow newRow = df.NewRow();
                newRow["Name"] = row["Name"];
                // Assigning to the double-typed Betrag column makes DataRow convert the value. A
                // value that cannot be converted throws an ArgumentException, while DBNull is
                // stored as is.
                newRow["Betrag"] = row["Amount"];

                df.Rows.Add(newRow);
            }

            return df;

        }



        //QUARTERLY
        public DataTable FormatStoragedDevicesQuarterly(DataTable originalData)
        {
            // Quarterly counterpart of FormatStoragedDevices: the same user pivot, keyed by
            // "Quarter Year" and headed Quartal.
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Quartal", typeof(string));

            foreach (string user in MainUserConsts.possibleUsers)
            {
                formattedData.Columns.Add(user, typeof(int));
            }

            // Datenstruktur mit Standardwerten vorbereiten
            Dictionary<string, Dictionary<string, int>> quarterlyData = new Dictionary<string, Dictionary<string, int>>();

            // Original-Daten durchlaufen und nur für gültige Keys (Benutzer) speichern
            foreach (DataRow row in originalData.Rows)
            {
                // Quarter 2 and Year 2024 give "2 2024", and this text is both the grouping key
                // and the label.
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                string user = row["User"].ToString();
                int count = Convert.ToInt32(row["Count"]);

                // Falls das Quartal noch nicht existiert, initialisiere es mit den User-Konstanten
                if (!quarterlyData.ContainsKey(quarter))
                {
                    quarterlyData[quarter] = new Dictionary<string, int>();
                    foreach (string u in MainUserConsts.possibleUsers)
                    {
                        quarterlyData[quarter][u] = 0;
                    }
                }

                // Nur wenn der User gültig ist, den Wert aktualisieren (sonst ignorieren)
                if (quarterlyData[quarter].ContainsKey(user))
                {
                    // Counts for the same quarter and user add up, while unknown users are
                    // skipped.
                    quarterlyData[quarter][user] += count;
                }
            }

            // Neue DataTable erstellen
            foreach (string quarter in quarterlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Quartal"] = quarter;

                foreach (string user in MainUserConsts.possibleUsers)
                {
                    newRow[user] = quarterlyData[quarter][user];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }


        /// <summary>
        /// Quarterly counterpart of FormatSourcingData: it sums PurchasedDevices per "Quarter Year"
        /// and channel.
        /// </summary>
        public DataTable FormatSourcingDataQuarterly(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Quartal", typeof(string));

            foreach (string sourcing in SourcingChannel.all)
            {
                formattedData.Columns.Add(sourcing, typeof(int));
            }

            // Datenstruktur mit Standardwerten vorbereiten
            Dictionary<string, Dictionary<string, int>> quarterlyData = new Dictionary<string, Dictionary<string, int>>();

            // Original-Daten durchlaufen und nur für gültige Keys (Sourcing) speichern
            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                string source = row["SourcingChannel"].ToString();
                int count = Convert.ToInt32(row["PurchasedDevices"]);

                // Falls das Quartal noch nicht existiert, initialisiere es mit den Sourcing-Konstanten
                if (!quarterlyData.ContainsKey(quarter))
                {
                    quarterlyData[quarter] = new Dictionary<string, int>();
                    foreach (string s in SourcingChannel.all)
                    {
                        quarterlyData[quarter][s] = 0;
                    }
                }

                // Nur wenn der Sourcing-Wert gültig ist, den Wert aktualisieren (sonst ignorieren)
                if (quarterlyData[quarter].ContainsKey(source))
                {
                    // A channel outside SourcingChannel.all is ignored, though its quarter still
                    // gets a row of zeros.
                    quarterlyData[quarter][source] += count;
                }
            }

            // Neue DataTable erstellen
            foreach (string quarter in quarterlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Quartal"] = quarter;

                foreach (string source in SourcingChannel.all)
                {
                    newRow[source] = quarterlyData[quarter][source];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }


        /// <summary>
        /// Quarterly counterpart of FormatProfitStream: it sums Profit per "Quarter Year" and
        /// ProfitSource.
        /// </summary>
        public DataTable FormatProfitStreamQuarterly(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Quartal", typeof(string));

            foreach (string source in ConstsAndEnums.Reporting.ProfitStreams.allValues)
            {
                formattedData.Columns.Add(source, typeof(double));
            }

            Dictionary<string, Dictionary<string, double>> quarterlyData = new Dictionary<string, Dictionary<string, double>>();

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                string source = row["ProfitSource"].ToString();
                // The comma-to-dot text parse reads both "12,5" and 12.5 as 12.5.
                double profit = Convert.ToDouble(row["Profit"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                if (!quarterlyData.ContainsKey(quarter))
                {
                    quarterlyData[quarter] = new Dictionary<string, double>();
                    foreach (string s in ConstsAndEnums.Reporting.ProfitStreams.allValues)
                    {
                        quarterlyData[quarter][s] = 0.0;
                    }
                }

                if (quarterlyData[quarter].ContainsKey(source))
                {
                    quarterlyData[quarter][source] += profit;
                }
            }

            foreach (string quarter in quarterlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Quartal"] = quarter;

                foreach (string source in ConstsAndEnums.Reporting.ProfitStreams.allValues)
                {
                    newRow[source] = quarterlyData[quarter][source];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }


        /// <summary>
        /// Quarterly counterpart of FormatDebtCapital: it sums BorrowedAmount per "Quarter Year"
        /// and institute.
        /// </summary>
        public DataTable FormatDebtCapitalQuarterly(DataTable originalData)
        {
            DataTable formattedData = new DataTable();
            formattedData.Columns.Add("Quartal", typeof(string));

            foreach (string source in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
            {
                formattedData.Columns.Add(source, typeof(double));
            }

            Dictionary<string, Dictionary<string, double>> quarterlyData = new Dictionary<string, Dictionary<string, double>>();

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                string institute = row["Institute"].ToString();
                // Empty or DBNull amounts throw a FormatException during the invariant parse.
                double amount = Convert.ToDouble(row["BorrowedAmount"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                if (!quarterlyData.ContainsKey(quarter))
                {
                    quarterlyData[quarter] = new Dictionary<string, double>();
                    foreach (string key in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
                    {
                        quarterlyData[quarter][key] = 0.0;
                    }
                }

                if (quarterlyData[quarter].ContainsKey(institute))
                {
                    quarterlyData[quarter][institute] += amount;
                }
            }

            foreach (string quarter in quarterlyData.Keys)
            {
                DataRow newRow = formattedData.NewRow();
                newRow["Quartal"] = quarter;

                foreach (string key in ConstsAndEnums.Reporting.InstituesDebtCapital.allValues)
                {
                    newRow[key] = quarterlyData[quarter][key];
                }

                formattedData.Rows.Add(newRow);
            }

            return formattedData;
        }

        /// <summary>
        /// Copies one margin value per input row under a quarter label, with no aggregation.
        /// </summary>
        public DataTable FormatMarginQuarterly(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Quartal", typeof(string));
            df.Columns.Add("Marge", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                double amount = Convert.ToDouble(row["Value"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                // The arguments are positional and follow the label and Marge columns.
                df.Rows.Add(quarter, amount);
            }


            return df;
        }


        /// <summary>
        /// Copies the quarterly sold and returned counts and the stored rate without recomputing
        /// anything.
        /// </summary>
        public DataTable FormatReimbursementRateQuarterly(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Quartal", typeof(string));
            df.Columns.Add("Verkaufte Geräte", typeof(int));
            df.Columns.Add("Retournierte Geräte", typeof(int));
            df.Columns.Add("Anteil", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                int soldDevices = Convert.ToInt32(row["DevicesSold"]);
                int returnedDevices = Convert.ToInt32(row["DevicesReturned"]);
                double value = Convert.ToDouble(row["ReimbursementRate"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                // The arguments are positional and must match the four columns in order.
                df.Rows.Add(quarter, soldDevices, returnedDevices, value);
            }

            return df;
        }


        /// <summary>
        /// Copies the quarterly profit and revenue per input row, parsing both with the
        /// comma-to-dot text parse.
        /// </summary>
        public DataTable FormatProfitGrossSalesQuarterly(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Quartal", typeof(string));
            df.Columns.Add("Gewinn", typeof(double));
            df.Columns.Add("Umsatz", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                double profit = Convert.ToDouble(row["Profit"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                double revenue = Convert.ToDouble(row["Revenue"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                df.Rows.Add(quarter, profit, revenue);
            }

            return df;
        }

        /// <summary>
        /// Copies the quarterly per-device figures. The values are converted directly from the raw
        /// objects, so strings are parsed with the current culture.
        /// </summary>
        public DataTable FormatSoldDevicesQuarterly(DataTable originalData)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Quartal", typeof(string));
            df.Columns.Add("Costs / Device", typeof(double));
            df.Columns.Add("Sold Devices", typeof(int));
            df.Columns.Add("Profit / Device", typeof(double));

            foreach (DataRow row in originalData.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                double costs = Convert.ToDouble(row["CostsPerDevice"]);
                int soldDevices = Convert.ToInt32(row["SoldDevices"]);
                double profit = Convert.ToDouble(row["ProfitPerDevice"]);
                df.Rows.Add(quarter, costs, soldDevices, profit);
            }

            return df;
        }

        /// <summary>
        /// Quarterly revenue-stream pivot. Unlike FormatRevenueStreamDT, it stores summed doubles
        /// instead of formatted text and adds up every row per channel instead of taking only the
        /// first.
        /// </summary>
        public DataTable FormatRevenueStreamDTQuarterly(DataTable dt)
        {
            DataTable df = new DataTable();
            df.Columns.Add("Quartal", typeof(string));

            var salesChannels = dt.AsEnumerable()
                                  .Select(r => r.Field<string>("SalesChannel"))
                                  .Distinct()
                                  .ToList();

            foreach (var channel in salesChannels)
            {
                // Typed double columns keep the sums numeric, so any currency formatting is left
                // to the caller.
                df.Columns.Add(channel, typeof(double));
            }


            Dictionary<string, Dictionary<string, double>> quarterlyData = new Dictionary<string, Dictionary<string, double>>();

            foreach (DataRow row in dt.Rows)
            {
                string quarter = $"{row["Quarter"].ToString()} {row["Year"].ToString()}";
                string source = row["SalesChannel"].ToString();
                // This holds the Revenue value, read through the comma-to-dot text parse.
                double profit = Convert.ToDouble(row["Revenue"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                if (!quarterlyData.ContainsKey(quarter))
                {
                    quarterlyData[quarter] = new Dictionary<string, double>();
                    foreach (string s in salesChannels)
                    {
                        // The seed keys are the channels found in this same table, so every
                        // channel has a 0.0 default in each quarter.
                        quarterlyData[quarter][s] = 0.0;
                    }
                }

                if (quarterlyData[quarter].ContainsKey(source))
                {
                    // The seeded keys come from the same table, so every row whose channel text
                    // matches a found channel is added. Rows (2, 2024, A, 100) and (2, 2024, A,
                    // 50) give 150 for A.
                    quarterlyData[quarter][source] += profit;
                }
            }

            foreach (string quarter in quarterlyData.Keys)
            {
                DataRow newRow = df.NewRow();
                newRow["Quartal"] = quarter;

                foreach (var channel in salesChannels)
                {
                    newRow[channel] = quarterlyData[quarter][channel];
                }

                df.Rows.Add(newRow);
            }


            // An empty input gives only the Quartal column and no rows, because no channels are
            // found.
            return df;
        }
    }
}
