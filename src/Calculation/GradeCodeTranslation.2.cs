/*
 * Static lookup tables and one switch translate between text grade codes, integer listing values
 * and BuyBackGradeDefinition.Grade. Callers read the public static fields directly, and no setup
 * or call order is needed.
 */
using EigenbelegToolAlpha.ConstsAndEnums;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Calculation
{
    public class GradeCodeTranslation
    {
        /// <summary>
        /// Maps the six condition codes to grades A to F in order. The default comparer is
        /// case-sensitive, so a lowercase code is not found.
        /// </summary>
        public static Dictionary<string, BuyBackGradeDefinition.Grade> purchase = new Dictionary<string, BuyBackGradeDefinition.Grade>()
        {
            {"FUNCTIONAL_FLAWLESS",BuyBackGradeDefinition.Grade.A },
            {"FUNCTIONAL_GOOD",BuyBackGradeDefinition.Grade.B },
            {"FUNCTIONAL_USED",BuyBackGradeDefinition.Grade.C },
            {"FUNCTIONAL_CRACKED",BuyBackGradeDefinition.Grade.D },
            {"NOT_FUNCTIONAL_USED",BuyBackGradeDefinition.Grade.E },
            {"NOT_FUNCTIONAL_CRACKED",BuyBackGradeDefinition.Grade.F },

        };

        /// <summary>
        /// Covers only the three FUNCTIONAL codes that are not cracked. Indexing with any other
        /// code throws KeyNotFoundException, so TryGetValue suits mixed input.
        /// </summary>
        public static Dictionary<string, string> salesCodeToIxritorCode = new Dictionary<string, string>()
        {
            {"FUNCTIONAL_FLAWLESS","Wie Neu" },
            {"FUNCTIONAL_GOOD","Sehr Gut" },
            {"FUNCTIONAL_USED","Gut" },
        };

        /// <summary>
        /// Keys are grades and values are condition codes, the reverse of purchase for A to F.
        /// Grade.Unknown has no entry.
        /// </summary>
        public static Dictionary< BuyBackGradeDefinition.Grade,string> fromTextToGrade = new Dictionary<BuyBackGradeDefinition.Grade, string>() {
            { BuyBackGradeDefinition.Grade.A, "FUNCTIONAL_FLAWLESS"},
            {BuyBackGradeDefinition.Grade.B, "FUNCTIONAL_GOOD" },
            { BuyBackGradeDefinition.Grade.C, "FUNCTIONAL_USED" },
            { BuyBackGradeDefinition.Grade.D, "FUNCTIONAL_CRACKED"},
            { BuyBackGradeDefinition.Grade.E, "NOT_FUNCTIONAL_USED" },
            { BuyBackGradeDefinition.Grade.F, "NOT_FUNCTIONAL_CRACKED"}

        };
        /// <summary>
        /// Assigns the same dictionary instance, not a copy, so adding or removing an entry through
        /// either field shows up in both.
        /// </summary>
        public static Dictionary<BuyBackGradeDefinition.Grade, string> gradeToText = fromTextToGrade;

        public static BuyBackGradeDefinition.Grade ConvertListingToGrade(int value)
        {
            // For example, 0 and 1 both give A, 2 gives B and 3 gives C, while 4, 9 and any other
            // value such as -1 give Unknown.
            switch (value)
            {
                case 9:
                    return BuyBackGradeDefinition.Grade.Unknown;

                case 0:
                    return BuyBackGradeDefinition.Grade.A;

                case 1:
                    return BuyBackGradeDefinition.Grade.A;

                case 2:
                    return BuyBackGradeDefinition.Grade.B;

                case 3:
                    return BuyBackGradeDefinition.Grade.C;

                case 4:
                    return BuyBackGradeDefinition.Grade.Unknown;

                default:
                    return BuyBackGradeDefinition.Grade.Unknown;
            }

        }

        /// <summary>
        /// Keys are single uppercase letters, so "a" or " A" will not match under the default
        /// comparer.
        /// </summary>
        public static Dictionary<string, BuyBackGradeDefinition.Grade> saleConvertExcel = new Dictionary<string, BuyBackGradeDefinition.Grade>()
        {
            {"A",BuyBackGradeDefinition.Grade.A },
            {"B",BuyBackGradeDefinition.Grade.B },
            {"C",BuyBackGradeDefinition.Grade.C },
            {"D",BuyBackGradeDefinition.Grade.D },
            {"E",BuyBackGradeDefinition.Grade.E },
            {"F",BuyBackGradeDefinition.Grade.F },
        };
        /// <summary>
        /// Tier names from DIAMOND to STALLONE map to grades A to F in that order.
        /// </summary>
        public static Dictionary<string, BuyBackGradeDefinition.Grade> buyBackGrades = new Dictionary<string, BuyBackGradeDefinition.Grade> { 
            { "DIAMOND", BuyBackGradeDefinition.Grade.A },
            { "PLATINUM", BuyBackGradeDefinition.Grade.B },
            { "GOLD", BuyBackGradeDefinition.Grade.C },
            { "SILVER", BuyBackGradeDefinition.Grade.D },
            { "BRONZE", BuyBackGradeDefinition.Grade.E },
            { "STALLONE", BuyBackGradeDefinition.Grade.F }
        };

        /// <summary>
        /// Keeps A, B and C unchanged and folds D, E and F into C, so the result is never below C.
        /// Unknown has no key, and indexing with it throws.
        /// </summary>
        public static Dictionary<BuyBackGradeDefinition.Grade, BuyBackGradeDefinition.Grade> sale = new Dictionary<BuyBackGradeDefinition.Grade, BuyBackGradeDefinition.Grade> {
            { BuyBackGradeDefinition.Grade.A, BuyBackGradeDefinition.Grade.A },
            { BuyBackGradeDefinition.Grade.B, BuyBackGradeDefinition.Grade.B },
            { BuyBackGradeDefinition.Grade.C, BuyBackGradeDefinition.Grade.C },
            { BuyBackGradeDefinition.Grade.D, BuyBackGradeDefinition.Grade.C },
            { BuyBackGradeDefinition.Grade.E, BuyBackGradeDefinition.Grade.C },
            { BuyBackGradeDefinition.Grade.F, BuyBackGradeDefinition.Grade.C }

        };
    }
}
