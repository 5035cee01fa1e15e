using System;
using System.Globalization;
using System.Linq;

namespace EigenbelegToolAlpha.DatabaseInteraction
{
    /// <summary>
    /// Writes report records into the table of the same name as their class, one column per
    /// property (the property `user` is the column `User`; Id is left to the table).
    /// </summary>
    public class ReportingObjectDataService
    {
        private readonly DBManager _dbManager;

        public ReportingObjectDataService(DBManager dbManager)
        {
            _dbManager = dbManager;
        }

        public void CreateReportRecord(object record)
        {
            var properties = record.GetType().GetProperties().Where(p => p.Name != "Id").ToArray();
            string[] attributes = properties.Select(p => char.ToUpper(p.Name[0]) + p.Name.Substring(1)).ToArray();
            string[] values = properties.Select(p => FormatValue(p.GetValue(record))).ToArray();
            _dbManager.CreateEntrySafe(record.GetType().Name, attributes, values);
        }

        /// <summary>
        /// Doubles are written invariant. NaN and infinity (a margin of a month without revenue)
        /// become 0, which is what MySQL stored for them outside strict mode.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value is double d)
            {
                return double.IsNaN(d) || double.IsInfinity(d) ? "0" : d.ToString("R", CultureInfo.InvariantCulture);
            }
            return value?.ToString();
        }
    }
}
