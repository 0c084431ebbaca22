/*
 * Checks the static helpers of Methods on fixed values. These cover period dates for monthly and
 * four-weekly declarations, decimal hours turned into hours and minutes, the pension age window
 * and the leaving check on ddMMyyyy strings. They also cover the per-period unlock code and the
 * building of an SQL IN condition. Each assertion pins one worked case, so a change in rounding,
 * date arithmetic or string format shows up here.
 */
using System;
using Melviria.EvriroXML;
using Xunit;

namespace EvriroSchoonmaak.Tests
{
    public class MethodsTests
    {
        static DateTime Date(Enums.DeclarationTypes type, Enums.DateType which, int year, int period) =>
            Methods.DeterminePeriodeDates(type, which, year, period);

        [Fact]
        public void PeriodDatesOfMonthlyAndFourWeeklyYears()
        {
            Assert.Equal(new DateTime(2014, 2, 1), Date(Enums.DeclarationTypes.Month, Enums.DateType.StartDate, 2014, 2));
            // February 2014 is not in a leap year, so the end date is the 28th.
            Assert.Equal(new DateTime(2014, 2, 28), Date(Enums.DeclarationTypes.Month, Enums.DateType.EndDate, 2014, 2));
            Assert.Equal(new DateTime(2024, 12, 31), Date(Enums.DeclarationTypes.Month, Enums.DateType.EndDate, 2024, 12));

            // ISO week 1 of 2025 starts on Monday 30-12-2024; period 2 is weeks 5 to 8.
            Assert.Equal(new DateTime(2024, 12, 30), Date(Enums.DeclarationTypes.FourWeeks, Enums.DateType.StartDate, 2025, 1));
            // Period 2 starts four weeks after week 1: 30-12-2024 plus 28 days is 27-01-2025. It
            // ends 27 days later, on 23-02-2025.
            Assert.Equal(new DateTime(2025, 1, 27), Date(Enums.DeclarationTypes.FourWeeks, Enums.DateType.StartDate, 2025, 2));
            Assert.Equal(new DateTime(2025, 2, 23), Date(Enums.DeclarationTypes.FourWeeks, Enums.DateType.EndDate, 2025, 2));
            // Period 13 closes the year, period 14 does not throw.
            Assert.Equal(new DateTime(2025, 12, 28), Date(Enums.DeclarationTypes.FourWeeks, Enums.DateType.EndDate, 2025, 13));
            Date(Enums.DeclarationTypes.FourWeeks, Enums.DateType.EndDate, 2025, 14);
        }

        [Fact]
        public void HoursBecomeHoursAndMinutes()
        {
            // In these cases the result has four digits: the whole hours padded to two, then the
            // fraction times 60 as minutes. So 38,5 gives 38 and 30, and 7.75 gives 07 and 45.
            // Both comma and dot are read as the decimal sign.
            Assert.Equal("3800", Methods.ToUUMM("38"));
            Assert.Equal("3830", Methods.ToUUMM("38,5"));
            Assert.Equal("0745", Methods.ToUUMM("7.75"));
            Assert.Equal("0000", Methods.ToUUMM("0"));
        }

        [Fact]
        public void PensionAgeWindowFromTwentyOneToEindPensioenGerechtigd()
        {
            DateTime born = new DateTime(1990, 3, 15);
            // The window starts on 01-03-2011.
            Assert.Equal(Enums.PayperiodType.Withoutpension, Methods.CheckPeriodWithinPension(born, new DateTime(2011, 1, 1), new DateTime(2011, 1, 31), 2011));
            // A period that starts before the window and ends inside it counts as partly with
            // pension.
            Assert.Equal(Enums.PayperiodType.PartlyWithpension, Methods.CheckPeriodWithinPension(born, new DateTime(2011, 2, 15), new DateTime(2011, 3, 14), 2011));
            Assert.Equal(Enums.PayperiodType.WithPension, Methods.CheckPeriodWithinPension(born, new DateTime(2011, 3, 1), new DateTime(2011, 3, 31), 2011));

            // It ends before 01-03 of the year the employee turns EindPensioenGerechtigd.
            int end = 1990 + Methods.EindPensioenGerechtigd(2057);
            // The window's last year is the birth year plus what EindPensioenGerechtigd returns
            // for 2057. February of that year still lies inside the window.
            Assert.Equal(Enums.PayperiodType.WithPension, Methods.CheckPeriodWithinPension(born, new DateTime(end, 2, 1), new DateTime(end, 2, 28), end));
            Assert.Equal(Enums.PayperiodType.PartlyWithpension, Methods.CheckPeriodWithinPension(born, new DateTime(end, 2, 15), new DateTime(end, 3, 14), end));
            Assert.Equal(Enums.PayperiodType.Withoutpension, Methods.CheckPeriodWithinPension(born, new DateTime(end, 3, 1), new DateTime(end, 3, 31), end));
        }

        [Fact]
        public void RetiredOnlyWhenLeftBeforeThePeriod()
        {
            // Only a second date strictly before the first gives true. The same day or an empty
            // string gives false.
            Assert.True(Methods.Retired("01022024", "31012024"));
            Assert.False(Methods.Retired("01022024", "01022024"));
            Assert.False(Methods.Retired("01022024", ""));
        }

        [Fact]
        public void UnlockCodeIsFixedPerPeriodAndNeverTheApprovalWord()
        {
            // The code depends only on the period number: the same number gives the same lowercase
            // code, and another number gives a different one.
            string code = Methods.Unlock_Code(3);
            Assert.Equal(code, Methods.Unlock_Code(3));
            Assert.Equal(code.ToLower(), code);
            Assert.NotEqual(code, Methods.Unlock_Code(4));
            Assert.NotEqual("akkoord", code);
        }

        [Fact]
        public void SelectionBecomesAnInCondition()
        {
            Assert.Equal("LoonNr IN (101,102)", Methods.InStateFromList("LoonNr", new System.Collections.Generic.List<string> { "101", "102" }));
            // A null list gives an empty condition rather than an empty IN clause. Values are
            // joined with commas and no quotes.
            Assert.Equal("", Methods.InStateFromList("LoonNr", null));
        }
    }
}
