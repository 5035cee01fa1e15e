/*
 * Static lookup tables translate between grade code strings, numeric listing values and the
 * BuyBackGradeDefinition.Grade enum. purchase and gradeToText are inverse maps over the same six
 * codes. buyBackGrades and saleConvertExcel map other spellings onto the same A to F scale. sale
 * narrows a grade down to A, B or C. Every table is a public, mutable static field, so a change
 * made by any caller is seen by all others.
 */
using System.Collections.Generic;
using EigenbelegToolAlpha.ConstsAndEnums;

namespace EigenbelegToolAlpha.Calculation
{
    public class GradeCodeTranslation
    {
        public static Dictionary<string, BuyBackGradeDefinition.Grade> purchase = new()
        {
            {"FUNCTIONAL_FLAWLESS", BuyBackGradeDefinition.Grade.A},
            {"FUNCTIONAL_GOOD", BuyBackGradeDefinition.Grade.B},
            {"FUNCTIONAL_USED", BuyBackGradeDefinition.Grade.C},
            {"FUNCTIONAL_CRACKED", BuyBackGradeDefinition.Grade.D},
            {"NOT_FUNCTIONAL_USED", BuyBackGradeDefinition.Grade.E},
            {"NOT_FUNCTIONAL_CRACKED", BuyBackGradeDefinition.Grade.F}
        };
        /// <summary>
        /// Only the three functional, uncracked codes have entries, so indexing with any other code
        /// throws KeyNotFoundException; callers must either use TryGetValue or pass one of these
        /// three.
        /// </summary>
        public static Dictionary<string, string> salesCodeToIxritorCode = new()
        {
            {"FUNCTIONAL_FLAWLESS", "Wie Neu"},
            {"FUNCTIONAL_GOOD", "Sehr Gut"},
            {"FUNCTIONAL_USED", "Gut"},
        };
        /// <summary>
        /// Exact inverse of purchase: for each of the six codes, gradeToText[purchase[code]]
        /// returns code, so both tables must be edited together.
        /// </summary>
        public static Dictionary<BuyBackGradeDefinition.Grade, string> gradeToText = new()
        {
            {BuyBackGradeDefinition.Grade.A, "FUNCTIONAL_FLAWLESS"},
            {BuyBackGradeDefinition.Grade.B, "FUNCTIONAL_GOOD"},
            {BuyBackGradeDefinition.Grade.C, "FUNCTIONAL_USED"},
            {BuyBackGradeDefinition.Grade.D, "FUNCTIONAL_CRACKED"},
            {BuyBackGradeDefinition.Grade.E, "NOT_FUNCTIONAL_USED"},
            {BuyBackGradeDefinition.Grade.F, "NOT_FUNCTIONAL_CRACKED"}
        };

        /// <summary>
        /// 0 and 1 both give A, 2 gives B, and 3 gives C. Every other value falls to C through the
        /// default branch, including negatives and numbers above 3, so the method never throws; for
        /// example, 7 gives C and -1 gives C.
        /// </summary>
        public static BuyBackGradeDefinition.Grade ConvertListingToGrade(int value)
        {
            switch (value)
            {
                case 0:
                    return BuyBackGradeDefinition.Grade.A;
                case 1:
                    return BuyBackGradeDefinition.Grade.A;
                case 2:
                    return BuyBackGradeDefinition.Grade.B;
                case 3:
                    return BuyBackGradeDefinition.Grade.C;
                default: 
                    return BuyBackGradeDefinition.Grade.C;
            }
        }


        /// <summary>
        /// Lookups are case-sensitive single capital letters, so "a" or "A " is not found.
        /// </summary>
        public static Dictionary<string, BuyBackGradeDefinition.Grade> saleConvertExcel = new()
        {
            {"A", BuyBackGradeDefinition.Grade.A},
            {"B", BuyBackGradeDefinition.Grade.B},
            {"C", BuyBackGradeDefinition.Grade.C},
            {"D", BuyBackGradeDefinition.Grade.D},
            {"E", BuyBackGradeDefinition.Grade.E},
            {"F", BuyBackGradeDefinition.Grade.F},
        };

        public static Dictionary<string, BuyBackGradeDefinition.Grade> buyBackGrades = new()
        {
            {"DIAMOND", BuyBackGradeDefinition.Grade.A},
            {"PLATINUM", BuyBackGradeDefinition.Grade.B},
            {"GOLD", BuyBackGradeDefinition.Grade.C},
            {"SILVER", BuyBackGradeDefinition.Grade.D},
            {"BRONZE", BuyBackGradeDefinition.Grade.E},
            {"STALLONE", BuyBackGradeDefinition.Grade.F}
        };

        /// <summary>
        /// A, B and C map to themselves, while D, E and F all map to C, so the result is never
        /// below C.
        /// </summary>
        public static Dictionary<BuyBackGradeDefinition.Grade, BuyBackGradeDefinition.Grade> sale = new()
        {
            {BuyBackGradeDefinition.Grade.A, BuyBackGradeDefinition.Grade.A},
            {BuyBackGradeDefinition.Grade.B, BuyBackGradeDefinition.Grade.B},
            {BuyBackGradeDefinition.Grade.C, BuyBackGradeDefinition.Grade.C},
            {BuyBackGradeDefinition.Grade.D, BuyBackGradeDefinition.Grade.C},
            {BuyBackGradeDefinition.Grade.E, BuyBackGradeDefinition.Grade.C},
            {BuyBackGradeDefinition.Grade.F, BuyBackGradeDefinition.Grade.C},
        };
    }
}
