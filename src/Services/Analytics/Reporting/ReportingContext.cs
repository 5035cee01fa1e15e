/*
 * Carries the year and month a report covers, together with its start and end dates. The
 * constructor copies all four as given and does not check that the dates fall within that year and
 * month.
 */
using System;

namespace EigenbelegToolAlpha.Services.Analytics.Reporting
{
    public class ReportingContext
    {
        public int Year { get; set; }
        public int Month {  get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public ReportingContext(int year, int month, DateTime startDate, DateTime endDate)
        {
            Year = year;
            Month = month;
            StartDate = startDate;
            EndDate = endDate;
        }
    }
}
