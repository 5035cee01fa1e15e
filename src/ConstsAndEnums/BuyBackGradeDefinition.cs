using System;
using System.Collections.Generic;
using System.Linq;

namespace EigenbelegToolAlpha.ConstsAndEnums
{
    public static partial class BuyBackGradeDefinition
    {
        /// <summary>
        /// The names are stored as text (Grade.ToString(), Enum.Parse) and the numbers as ints
        /// (A=0 ... F=5, Unknown=6), so neither may change.
        /// </summary>
        public enum Grade { A, B, C, D, E, F, Unknown }

        /// <summary>
        /// Broken glass: the "CRACKED" part of the Back Market codes (D = FUNCTIONAL_CRACKED,
        /// F = NOT_FUNCTIONAL_CRACKED). Every other defect makes a device NOT_FUNCTIONAL (E, F).
        /// </summary>
        private static readonly string[] crackedDefects = { "Display Glas Bruch", "Backcover Glas", "Kameraglas" };

        /// <summary>
        /// True when the observed optical condition is worse than the listed grade allows (e.g. "Gut"
        /// on a "Sehr Gut" listing): A allows "Wie Neu", B "Sehr Gut", C "Gut", the entries 0 to 2 of
        /// OpticalConditions.possibleValues; D to F promise no optical condition. An unknown condition
        /// is no deviation.
        /// </summary>
        public static bool IsConditionDeviation(string opticalCondition, Grade listedGrade)
        {
            int observed = Array.IndexOf(OpticalConditions.possibleValues, opticalCondition);
            return observed >= 0 && listedGrade <= Grade.C && observed > (int)listedGrade;
        }

        /// <summary>
        /// True when the selected defect does not fit the listed grade: any defect on A to C, a
        /// functional defect on D (cracked but working), broken glass on E (not working, not cracked);
        /// F allows everything.
        /// </summary>
        public static bool IsCounterOfferRequired(string selectedDefect, Grade grade)
        {
            if (string.IsNullOrWhiteSpace(selectedDefect))
                return false;
            bool cracked = crackedDefects.Contains(selectedDefect);
            switch (grade)
            {
                case Grade.A:
                case Grade.B:
                case Grade.C:
                    return true;
                case Grade.D:
                    return !cracked;
                case Grade.E:
                    return cracked;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The grade a device really has: without defects the grade of its optical condition
        /// ("Akzeptabel" and unknown give C), with broken glass only D, with functional defects E,
        /// with both F.
        /// </summary>
        public static Grade GetDropdownGrade(List<string> repairDefects, string deviceCondition)
        {
            var defects = repairDefects ?? new List<string>();
            bool cracked = defects.Any(d => crackedDefects.Contains(d));
            bool functional = defects.Any(d => !crackedDefects.Contains(d));
            if (cracked && functional)
                return Grade.F;
            if (functional)
                return Grade.E;
            if (cracked)
                return Grade.D;

            int condition = Array.IndexOf(OpticalConditions.possibleValues, deviceCondition);
            return condition == 0 ? Grade.A : condition == 1 ? Grade.B : Grade.C;
        }
    }
}
