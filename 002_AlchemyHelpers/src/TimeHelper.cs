namespace Alchemy.Helpers
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using System.Threading;

    /// <summary> 
    /// Handles the time related operations
    /// </summary>
    public static class TimeHelper
    {
        /// <summary>
        /// Representing the dayAbbreviatedFormat string.
        /// </summary>
        public const string DayAbbreviatedFormat = "ddd";

        /// <summary>
        /// The day full name format
        /// </summary>
        public const string DayFullNameFormat = "dddd";

        /// <summary>
        /// The month abbreviated format
        /// </summary>
        public const string MonthAbbreviatedFormat = "MMM";

        /// <summary>
        /// The month full name format
        /// </summary>
        public const string MonthFullNameFormat = "MMMM";

        /// <summary>
        /// The unix epoc
        /// </summary>
        private static DateTime unixEpoc = new DateTime(1970, 1, 1);

        /// <summary>
        /// Formats the time span.
        /// </summary>
        /// <param name="span">The span.</param>
        /// <returns></returns>
        public static string FormatTimeSpan(TimeSpan span) 
        {
            // Only the Hours component is used, so whole days are dropped. One day, 2h 3m 4s
            // formats as "02:03:04".
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
        }

        /// <summary>
        /// Formats the time span MS.
        /// </summary>
        /// <param name="span">The span.</param>
        /// <returns></returns>
        public static string FormatTimeSpanMS(TimeSpan span)
        {
            // "00" pads milliseconds to at least two digits. 5 ms shows as "05", and 123 ms shows
            // as "123".
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00") + ":" + span.Milliseconds.ToString("00");
        }

        /// <summary>
        /// Gets the current UNIX timestamp.
        /// </summary>
        public static TimeSpan GetUnixTimeStamp
        {
            // Subtraction ignores DateTime.Kind. The epoch is taken as UTC here because UtcNow is
            // used.
            get { return (DateTime.UtcNow - unixEpoc); }
        }

        /// <summary>
        /// Gets the unix timestamp from datetime object.
        /// </summary>
        /// <param name="dt">The datetime object.</param>
        /// <returns>Returns unix timestamp as timespan.</returns>
        public static TimeSpan GetUnixTimeStampFromDateTime(DateTime dt)
        {
            // dt is used as given, whatever its Kind, so it must already be UTC for a true Unix
            // timestamp.
            return (dt - unixEpoc);
        }

        /// <summary>
        /// Gets the current UNIX timestamp.
        /// </summary>
        public static double GetUnixTimeStampAsDouble
        {
            // The result keeps fractional seconds.
            get { return ((DateTime.UtcNow - unixEpoc).TotalSeconds); }
        }

        /// <summary>
        /// Gets the unix timestamp from DateTime type.
        /// </summary>
        /// <param name="t">The DateTime type.</param>
        /// <returns>Represents the unix timestamp as double type</returns>
        public static double GetUnixTimeAsDoubleFromDateTime(DateTime t)
        {
            return (t - unixEpoc).TotalSeconds;
        }

        /// <summary>
        /// Gets the unix timestamp from date time as double.
        /// </summary>
        /// <param name="dt">The datetime object.</param>
        /// <returns></returns>
        public static double GetUnixTimestampFromDateTimeAsDouble(DateTime dt)
        {
            return (dt - unixEpoc).TotalSeconds;
        }

        /// <summary>
        /// Gets a DateTime object from UNIX timestamp.
        /// </summary>
        /// <param name="timeStamp">The unix timestamp.</param>
        /// <returns>Returns a DateTime object.</returns>
        public static DateTime GetDateTimeFromUnixTimeStamp(double timeStamp)
        {
            // TimeSpan.FromSeconds rounds to the nearest millisecond. For example, 1.5 gives
            // 1970-01-01 00:00:01.500, with Kind Unspecified, to be read as UTC.
            TimeSpan t = TimeSpan.FromSeconds(timeStamp);
            return unixEpoc + t;
        }

        /// <summary>
        /// Gets the current timestamp in DateTime format.
        /// </summary>
        public static DateTime GetTimeStamp
        {
            get { return DateTime.UtcNow; }
        }

        /// <summary>
        /// Gets today day name.
        /// </summary>
        /// <param name="format">The day format.</param>
        /// <returns></returns>
        public static string GetTodayName(string format)
        {
            // This uses local time. Pass DayAbbreviatedFormat or DayFullNameFormat to get the day
            // name in the current culture.
            return DateTime.Now.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets DayName from DateTime 
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="dt">The date time.</param>
        /// <returns></returns>
        public static string GetDayName(string format, DateTime dt)
        {
            return dt.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets day name from the current culture info.
        /// </summary>
        /// <param name="isAbbreviated">if set to <c>true</c> themday name will be abbreviated</param>
        /// <param name="day">Represents the day number</param>
        /// <returns>Returns the appropriate day name for the current language.</returns>
        public static string GetDayName(bool isAbbreviated, int day)
        {
            if (isAbbreviated)
            {
                // Index 0 is Sunday through 6 for Saturday, matching a cast of DayOfWeek. Other
                // values throw IndexOutOfRangeException.
                return Thread.CurrentThread.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[day];
            }

            return Thread.CurrentThread.CurrentCulture.DateTimeFormat.DayNames[day];
        }
        
        /// <summary>
        /// Gets the current month name.
        /// </summary>
        /// <param name="format">The month format.</param>
        /// <returns></returns>
        public static string GetCurrentMonthName(string format)
        {
            return DateTime.Now.ToString(format, CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Gets the DateTime month name.
        /// </summary>
        /// <param name="dt">Represents the DateTime object.</param>
        /// <param name="format">The month format.</param>
        /// <returns></returns>
        public static string GetMonthName(DateTime dt, string format)
        {
            return dt.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets the current year.
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentYear()
        {
            return DateTime.Now.Year;
        }    
    }

    /// <summary>
    /// Convert the month to MMM value
    /// </summary>
    public class MonthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be the string "True" or "False", in any case. Anything else
            // throws, which selects abbreviated or full names.
            if (Boolean.Parse((string)parameter))
            {
                // Month numbers are 1-12, and the minus one maps them to the zero-based array.
                // Names come from the thread culture, not the culture argument.
                return Thread.CurrentThread.CurrentCulture.DateTimeFormat.AbbreviatedMonthNames[(int)value - 1];
            }
            else
            {
                return Thread.CurrentThread.CurrentCulture.DateTimeFormat.MonthNames[(int)value - 1];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Boolean.Parse((string)parameter))
            {
                // The text must match the thread culture's abbreviated month name, as Convert
                // gives it, or ParseExact throws FormatException. Only the Month is returned.
                DateTime dt = DateTime.ParseExact((string)value, "MMM", Thread.CurrentThread.CurrentCulture);
                return dt.Month;
            }
            else
            { 
                return DateTime.ParseExact((string)value, "MMMM", Thread.CurrentThread.CurrentCulture).Month;
            }
        }
    }
}
