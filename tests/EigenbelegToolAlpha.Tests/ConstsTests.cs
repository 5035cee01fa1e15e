/*
 * Covers the static lookup tables and date logic: grade codes translate both ways, colors come
 * from a per-model catalog, and the Back Market cycle dates are computed for a given day.
 */
using System;
using EigenbelegToolAlpha.Calculation;
using EigenbelegToolAlpha.ConstsAndEnums;
using Xunit;
using static EigenbelegToolAlpha.ConstsAndEnums.BuyBackGradeDefinition;

namespace EigenbelegToolAlpha.Tests
{
    public class ConstsTests
    {
        [Fact]
        public void GradeCodesTranslateBothWays()
        {
            // Every purchase entry must map back to its own key through gradeToText, so the two
            // tables stay inverse to each other.
            foreach (var pair in GradeCodeTranslation.purchase)
            {
                Assert.Equal(pair.Key, GradeCodeTranslation.gradeToText[pair.Value]);
            }
            Assert.Equal(Grade.A, GradeCodeTranslation.ConvertListingToGrade(1));
            Assert.Equal(Grade.C, GradeCodeTranslation.ConvertListingToGrade(3));
            // A listing number outside the known codes gives Grade.Unknown rather than an
            // exception.
            Assert.Equal(Grade.Unknown, GradeCodeTranslation.ConvertListingToGrade(9));
        }

        [Fact]
        public void ColorsComeFromTheModelCatalogAndUnknownModelsHaveNone()
        {
            var colors = ProductColors.GetColorsForModel("IPHONE 7");
            Assert.Contains(ProductColors.Jetblack, colors);
            Assert.Contains(ProductColors.Schwarz, colors);
            // A model not in the catalog gives an empty collection, not null.
            Assert.Empty(ProductColors.GetColorsForModel("Nokia 3310"));
        }

        [Fact]
        public void CycleOfADayBeforeTheSixthEndsOnTheSixth()
        {
            // A day early in the month, here the third, gives a cycle from the 26th of the
            // previous month to the 6th of the same month.
            var dates = BackMarketCycleLogic.CalculateDates(new DateTime(2026, 3, 3));

            Assert.Equal(new DateTime(2026, 2, 26), dates.StartDate);
            Assert.Equal(new DateTime(2026, 3, 6), dates.EndDate);
        }
    }
}
