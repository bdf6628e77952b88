using System;
using System.Globalization;
using Models.Base.Resources;

namespace ElleRel.Helper
{
    /// <summary>
    /// A utilities to deals with date 
    /// </summary>
    public class DateUtilitiesHelper
    {
        #region "Convert Date Calendar"
        /// <summary>
        /// Convert date calendar
        /// </summary>
        /// <param name="dateTime">date needs to convert</param>
        /// <param name="calendar">the required calendar</param>
        /// <param name="culture">the required culture ar-sa or en-us</param>
        /// <param name="format">the required format</param>
        /// <param name="hijriDateDifference">Number of days required to increase or decrease</param>
        /// <returns>date converted</returns>
        public static string ConvertDateCalendar(DateTime dateTime, string calendar, string culture, string format, int hijriDateDifference = 0)
        {
            // calendar is case-sensitive: only "H" and "G" are accepted. Anything else returns an
            // empty string, and a null culture throws.
            culture = culture.ToLower();
            if (calendar == "H")
            {
                // an English culture can't carry the Hijri calendar, so switch to ar-sa for Hijri formatting
                if (culture.StartsWith("en-"))
                {
                    culture = "ar-sa";
                }
            }
            // Passing false ignores user overrides, so the output depends only on the culture's
            // defaults.
            DateTimeFormatInfo dateTimeFormat = new CultureInfo(culture, false).DateTimeFormat;
            switch (calendar)
            {
                case "H":
                    dateTimeFormat.Calendar = new HijriCalendar();
                    break;
                case "G":
                    dateTimeFormat.Calendar = new GregorianCalendar();
                    break;
                default:
                    return "";
            }
            //  to set format at all times due to solve problems occur when use weekday name with ar-sa as all day will be Saturday 
            dateTimeFormat.ShortDatePattern = "dd/MM/yyyy";

            // The offset is added in Gregorian days before formatting, so it shifts the Hijri date
            // for the branch's local sighting. For example, -1 gives the previous day.
            return dateTime.Date.AddDays(hijriDateDifference).ToString(format, dateTimeFormat);
        }

        /// <summary>
        /// Convert Gregorian Date To Hijri Date
        /// </summary>
        /// <param name="dateTime">date needs to convert</param>
        /// <param name="hijriDateDifference">Numbers of days required to increase of decrease </param>
        /// <returns> converted Hijri date</returns>
        public static string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            string currentDate = ConvertDateCalendar(dateTime, "H", "ar-sa", "d", hijriDateDifference);
            // Relies on "d" producing dd/MM/yyyy, as set above. For example, "25/05/1434" becomes
            // "1434/05/25".
            return currentDate.Substring(6, 4) + '/' + currentDate.Substring(3, 2) + '/' + currentDate.Substring(0, 2);
        }

        /// <summary>
        /// Convert Gregorian Date To Hijri full month name DateFormat
        /// </summary>
        /// <param name="dateTime">date needs to convert</param>
        /// <param name="hijriDateDifference">Numbers of days required to increase of decrease </param>
        /// <returns> converted Hijri date</returns>
        public static string ConvertDateToHijriMonth(DateTime dateTime, int hijriDateDifference = 0)
        {
            return ConvertDateCalendar(dateTime, "H", "ar-sa", "MMMM", hijriDateDifference);
        }

        /// <summary>
        /// Convert Gregorian Date To Hijri four digits Year
        /// </summary>
        /// <param name="dateTime">date needs to convert</param>
        /// <param name="hijriDateDifference">Numbers of days required to increase of decrease </param>
        /// <returns> converted Hijri year</returns>
        public static short ConvertYearToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            // Throws if the formatted year is not all ASCII digits.
            return Convert.ToInt16(ConvertDateCalendar(dateTime, "H", "ar-sa", "yyyy", hijriDateDifference));
        }

        /// <summary>
        /// Convert Hijri to Gregorian Date
        /// hijriDate must be in the following format 1434/05/25
        /// </summary>
        /// <param name="hijridate">must be in the following format 1434/05/25</param>
        /// <returns>Gregorian Date in JavaScript format</returns>
        public static string ConvertDateToGregorianJS(string hijridate)
        {
            if (string.IsNullOrEmpty(hijridate))
                return string.Empty;
            int index = hijridate.IndexOf("/");
            int secondIndex = hijridate.LastIndexOf("/");
            // Accepts only a 4-digit year with a 1 or 2 digit month, for example 1434/5/25 or
            // 1434/05/25. Any other shape or an invalid date returns an empty string.
            if (index == 4)
            {
                if (secondIndex == 6 || secondIndex == 7)
                {
                    try
                    {
                        int year = Convert.ToInt32(hijridate.Substring(0, 4));
                        int month = Convert.ToInt32(hijridate.Substring(index + 1, secondIndex - index - 1));
                        int day = Convert.ToInt32(hijridate.Substring(secondIndex + 1));
                        // The parts are read as a date in the Hijri calendar that ConvertDateToHijri
                        // writes, and then written in Gregorian as yyyy-MM-dd.
                        return ConvertDateCalendar(new DateTime(year, month, day, new HijriCalendar()), "G", "en-us", "yyyy-MM-dd", 0);
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Convert Gregorian To Hijri date and time 
        /// </summary>
        /// <param name="dateTime">Gregorian date time</param>
        /// <returns>Hijri date time</returns>
        public static string ConvertDateTimeToHijri(DateTime dateTime)
        {
            string currentDate = ConvertDateCalendar(dateTime, "H", "ar-sa", "d", 0);
            string hijri = currentDate.Substring(6, 4) + '/' + currentDate.Substring(3, 2) + '/' + currentDate.Substring(0, 2);
            // Time parts are not zero-padded, for example 9:5:3.
            string time = dateTime.Hour + ":" + dateTime.Minute + ":" + dateTime.Second;
            return string.Format("{0} {1}", hijri, time);
        }
        #endregion

        /// <summary>
        /// Gets the Hijri Date Difference in days
        /// </summary>
        /// <param name="firstHijriDate"></param>
        /// <param name="secondHijriDate"></param>
        /// <returns></returns>
        public static int SubtractHijriDates(string firstHijriDate, string secondHijriDate)
        {
            if (string.IsNullOrEmpty(firstHijriDate) || string.IsNullOrEmpty(secondHijriDate))
            {
                return 0;
            }
            int firstHijriDatevalue = Convert.ToInt32(firstHijriDate);
            int secondHijriDatevalue = Convert.ToInt32(secondHijriDate);
            CultureInfo arCult = new CultureInfo("ar-sa");
            DateTime firstDateTime;
            try
            {
                // For example, 14340525 gives year 1434, month 05 and day 25.
                firstDateTime = new DateTime(firstHijriDatevalue / 10000, firstHijriDatevalue % 10000 / 100, firstHijriDatevalue % 10000 % 100,
                            arCult.Calendar);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Retried one day earlier so that day 30 of a 29-day Hijri month still parses. A
                // day 1 value would become day 0 and throw again.
                firstHijriDatevalue--;
                firstDateTime = new DateTime(firstHijriDatevalue / 10000, firstHijriDatevalue % 10000 / 100, firstHijriDatevalue % 10000 % 100,
                           arCult.Calendar);
            }


            DateTime secondDateTime;
            try
            {
                secondDateTime = new DateTime(secondHijriDatevalue / 10000, secondHijriDatevalue % 10000 / 100, secondHijriDatevalue % 10000 % 100,
                           arCult.Calendar);
            }
            catch (ArgumentOutOfRangeException)
            {
                secondHijriDatevalue--;
                secondDateTime = new DateTime(secondHijriDatevalue / 10000, secondHijriDatevalue % 10000 / 100, secondHijriDatevalue % 10000 % 100,
                           arCult.Calendar);
            }
            try
            {
                if (firstDateTime <= secondDateTime)
                    return 0;

                return (firstDateTime - secondDateTime).Days;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #region"Get Day of Week"

        public static string GetDayOfWeekName(int year, int month, int day, bool isShortName)
        {
            return GetDayOfWeekName(new DateTime(year, month, day), isShortName);
        }

        public static string GetDayOfWeekName(DateTime date, bool isShortName)
        {
            return GetDayOfWeekName(date.DayOfWeek, isShortName);
        }

        public static string GetDayOfWeekName(DayOfWeek day, bool isShortName)
        {
            switch (day)
            {
                case DayOfWeek.Sunday:
                    return isShortName ? CommonRes.DayOfWeekShortNameSunday : CommonRes.DayOfWeekNameSunday;
                case DayOfWeek.Monday:
                    return isShortName ? CommonRes.DayOfWeekShortNameMonday : CommonRes.DayOfWeekNameMonday;
                case DayOfWeek.Tuesday:
                    return isShortName ? CommonRes.DayOfWeekShortNameTuesday : CommonRes.DayOfWeekNameTuesday;
                case DayOfWeek.Wednesday:
                    return isShortName ? CommonRes.DayOfWeekShortNameWednesday : CommonRes.DayOfWeekNameWednesday;
                case DayOfWeek.Thursday:
                    return isShortName ? CommonRes.DayOfWeekShortNameThursday : CommonRes.DayOfWeekNameThursday;
                case DayOfWeek.Friday:
                    return isShortName ? CommonRes.DayOfWeekShortNameFriday : CommonRes.DayOfWeekNameFriday;
                case DayOfWeek.Saturday:
                    return isShortName ? CommonRes.DayOfWeekShortNameSaturday : CommonRes.DayOfWeekNameSaturday;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Numbers the week from Saturday as 1 through Friday as 7, so Sunday gives 2.
        /// </summary>
        public static int GetDayOfWeek(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday
                 ? 1
                 : ((int)date.DayOfWeek + 2);
        }

        public static int GetDayOfWeek(DayOfWeek dayOfWeek)
        {
            return dayOfWeek == DayOfWeek.Saturday
                 ? 1
                 : ((int)dayOfWeek + 2);
        }
        #endregion
    }
}
