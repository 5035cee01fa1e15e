using EigenbelegToolAlpha.ConstsAndEnums;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Calculation
{
    /// <summary>
    /// Minimum margin per grade above which an offer is bought. The code names no values, so no grade has an
    /// entry and every grade is bought at any margin above 0.
    /// </summary>
    public static class MarginTreshold
    {
        public static Dictionary<BuyBackGradeDefinition.Grade, double> values = new Dictionary<BuyBackGradeDefinition.Grade, double>();
    }
}
