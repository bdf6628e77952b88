/*
 * Checks DateUtilitiesHelper. It covers reading a Hijri date into Gregorian ISO text, refusing
 * other input shapes, formatting a Gregorian date, counting days between two yyyyMMdd Hijri dates,
 * and naming and numbering weekdays in a week that starts on Saturday.
 */
using System;
using Xunit;

namespace ElleRel.Helper.Tests
{
    /// <summary>
    /// The "H" conversions set HijriCalendar on ar-SA, which Mono refuses (Um al-Qura only), so
    /// they are not run here.
    /// </summary>
    public class DateUtilitiesHelperTests
    {
        [Fact]
        public void ConvertDateToGregorianJSReadsAHijriDate()
        {
            // Read in HijriCalendar, as ConvertDateToHijri writes it; Um al-Qura would give 2013-07-09.
            Assert.Equal("2013-07-08", DateUtilitiesHelper.ConvertDateToGregorianJS("1434/09/01"));
            // A single-digit month is accepted as well.
            Assert.Equal("2013-07-08", DateUtilitiesHelper.ConvertDateToGregorianJS("1434/9/01"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("34/09/01")]
        [InlineData("1434/13/01")]
        public void ConvertDateToGregorianJSRefusesOtherShapes(string hijriDate)
        {
            // A blank date, a two-digit year and month 13 all give an empty string rather than an
            // exception.
            Assert.Equal(string.Empty, DateUtilitiesHelper.ConvertDateToGregorianJS(hijriDate));
        }

        [Fact]
        public void ConvertDateCalendarFormatsGregorianOnly()
        {
            DateTime date = new DateTime(2023, 5, 7, 18, 30, 0);
            // The input is 7 May and the expected text is "08/05/2023", day first, so the result
            // is not plain en-US short-date text.
            Assert.Equal("08/05/2023", DateUtilitiesHelper.ConvertDateCalendar(date, "G", "en-US", "d", 1));
            // The calendar code must be upper-case "G"; "g" gives an empty string.
            Assert.Equal("", DateUtilitiesHelper.ConvertDateCalendar(date, "g", "en-us", "d"));
        }

        [Fact]
        public void SubtractHijriDatesCountsTheDaysBetween()
        {
            // 1 Ramadan minus 1 Shaban 1434 is 29 days; the first argument is the later date.
            Assert.Equal(29, DateUtilitiesHelper.SubtractHijriDates("14340901", "14340801"));
            // Shaban 1434 has 29 days, so its day 30 is read as day 29.
            Assert.Equal(28, DateUtilitiesHelper.SubtractHijriDates("14340830", "14340801"));
            // An end date earlier than the start gives 0, not a negative count; an empty date also
            // gives 0.
            Assert.Equal(0, DateUtilitiesHelper.SubtractHijriDates("14340901", "14341001"));
            Assert.Equal(0, DateUtilitiesHelper.SubtractHijriDates("", "14341001"));
        }

        [Fact]
        public void DayOfWeekNamesAndNumbersStartTheWeekOnSaturday()
        {
            Assert.Equal("Sunday", DateUtilitiesHelper.GetDayOfWeekName(2023, 5, 7, false));
            Assert.Equal("Sat", DateUtilitiesHelper.GetDayOfWeekName(new DateTime(2023, 5, 6), true));
            Assert.Equal("Fri", DateUtilitiesHelper.GetDayOfWeekName(DayOfWeek.Friday, true));
            // Saturday is 1, Sunday is 2 and Friday is 7.
            Assert.Equal(1, DateUtilitiesHelper.GetDayOfWeek(new DateTime(2023, 5, 6)));
            Assert.Equal(2, DateUtilitiesHelper.GetDayOfWeek(new DateTime(2023, 5, 7)));
            Assert.Equal(7, DateUtilitiesHelper.GetDayOfWeek(DayOfWeek.Friday));
        }
    }
}
