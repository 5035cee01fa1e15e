using EigenbelegToolAlpha.ConstsAndEnums;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Calculation
{
    /// <summary>
    /// Minimum margin per grade above which an offer is bought. No grade has an entry, so every grade is bought
    /// at any margin above 0.
    /// </summary>
    public static class MarginTreshold
    {
        public static Dictionary<BuyBackGradeDefinition.Grade, double> values = new Dictionary<BuyBackGradeDefinition.Grade, double>();
    }
}
