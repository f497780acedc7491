/*
 * Converts between a number of seconds and text for display and entry. TimeAsString formats
 * seconds either as h:mm:ss.ff or as decimal hours. TimeStringToSeconds reverses the first form:
 * it normalises loosely typed text into exactly that pattern, using FixDecimalPart for the
 * fraction, and then parses it with the same TimeFormat. Both directions therefore depend on one
 * shared format string.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeRel
{
    public class TimeDateClass
    {
        /// <summary>
        /// The backslashes make the colons and the period literal characters in the custom TimeSpan
        /// format. ParseExact below also relies on this pattern, so changing it affects both
        /// formatting and parsing.
        /// </summary>
        public static string TimeFormat = @"h\:mm\:ss\.ff";

        public static string TimeAsString(double seconds, bool useDecimal = false)
        {
            if (useDecimal)
            {
                // 5400 seconds is 1.5 hours, which prints as "1.50" because "F" uses the culture's
                // default number of decimal digits.
                return DecimalTimeFromSec(seconds).ToString("F");
            }
            else
            {
                return TimeSpan.FromSeconds(seconds).ToString(TimeFormat);
            }
        }

        public static decimal DecimalTimeFromSec(double seconds)
        {
            return Convert.ToDecimal(TimeSpan.FromSeconds(seconds).TotalHours);
        }

        /// <summary>
        /// Produces the two-digit fraction that the ff part of the format needs. "1.5" gives "50",
        /// "1." gives "00", and text with no period also gives "00".
        /// </summary>
        private static string FixDecimalPart(string decimalString)
        {
            string[] parts = decimalString.Split('.');
            if (parts.Count() > 1)
            {
                if (parts.Last().Length == 0)
                {
                    return "00";
                }
                else if (parts.Last().Length == 1)
                {
                    return parts.Last() + "0";
                }
                else
                {
                    return parts.Last().Truncate(2);
                }
            }
            else return "00";
        }
        public static float TimeStringToSeconds(string timeString)
        {
            // The fraction is taken from the whole input before the integer part is split off
            // below.
            string milliseconds = FixDecimalPart(timeString);
            string noDecimalTime = "";

            string[] parts = timeString.Split('.');
            if (parts.Count() > 1)
            {
                noDecimalTime = parts.First();
            }
            else
            {
                noDecimalTime = timeString;
            }

            // The number of colons decides how the fields are read: two means hours, minutes and
            // seconds, one means minutes and seconds, and none means a plain count of seconds.
            int colonCount = noDecimalTime.Count(x => x == ':');

            // A lone ":" becomes zero time, and a leading colon such as ":30" becomes "0:30" so
            // that the minutes field is not empty.
            if (colonCount == 1 && noDecimalTime.Length == 1)
            {
                noDecimalTime = "0:00:00";
            }
            else if (colonCount == 1 && noDecimalTime.IndexOf(':') == 0)
            {
                noDecimalTime = "0" + noDecimalTime;
            }

            string hours = "0";
            string minutes = "00";
            string seconds = "00";

            if (colonCount == 2)
            {
                string[] split = noDecimalTime.Split(':');

                // Hours
                if (split[0].Length > 0)
                {
                    hours = split[0].Truncate(1);
                }
                if (split.Count() > 1)
                {
                    // Minutes
                    if (split[1].Length == 1)
                    {
                        // Single-digit fields are padded to two digits, as in "5" to "05", so they
                        // match the mm and ss parts of the format.
                        minutes = "0" + split[1];
                    }
                    if (split[1].Length > 1)
                    {
                        minutes = split[1].Truncate(2);
                    }
                }
                if (split.Count() == 3)
                {
                    // Seconds
                    if (split[2].Length == 1)
                    {
                        seconds = "0" + split[2];
                    }
                    if (split[2].Length > 1)
                    {
                        seconds = split[2].Truncate(2);
                    }
                }
            }
            // If there is one colon
            else if (colonCount == 1)
            {
                hours = "0";

                string[] split = noDecimalTime.Split(':');

                // Minutes
                if (split[0].Length > 0)
                {
                    // Minutes
                    if (split[0].Length == 1)
                    {
                        minutes = "0" + split[0];
                    }
                    if (split[0].Length > 1)
                    {
                        minutes = split[0].Truncate(2);
                    }
                }
                if (split.Count() > 1)
                {
                    // Seconds
                    if (split[1].Length == 1)
                    {
                        seconds = "0" + split[1];
                    }
                    if (split[1].Length > 1)
                    {
                        seconds = split[1].Truncate(2);
                    }
                }
            }
            // If no colons
            else
            {
                if (noDecimalTime.Length >= 2)
                {
                    // Input with no colons is read as a total number of seconds and split into
                    // minutes and seconds; for example, "90" becomes minutes "01" and seconds
                    // "30".
                    int totalSeconds = Convert.ToInt32(noDecimalTime);
                    seconds = (totalSeconds % 60).ToString();
                    minutes = (totalSeconds / 60).ToString();
                    if (seconds.Length == 1)
                    {
                        seconds = "0" + seconds;
                    }
                    if (minutes.Length == 1)
                    {
                        minutes = "0" + minutes;
                    }
                }
                if (noDecimalTime.Length == 1)
                {
                    // A single digit such as "7" becomes seconds "07".
                    seconds = "0" + noDecimalTime;
                }
            }
            
            string time = hours + ":" + minutes + ":" + seconds + "." + milliseconds;
            // For example, "1:2:3.4" is rebuilt as "1:02:03.40", which parses to 3723.4 seconds.
            TimeSpan parsedTime = TimeSpan.ParseExact(time, TimeFormat, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.TimeSpanStyles.None);
            return Convert.ToSingle((parsedTime).TotalSeconds);
        }
    }
}
