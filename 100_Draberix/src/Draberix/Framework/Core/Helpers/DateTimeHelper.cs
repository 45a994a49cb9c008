/*
 * Small date calculations built on DateTime arithmetic.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    [DraberixTestClass]
    public class DateTimeHelper
    {
        [DraberixTestMethod]
        public static int AmountOfDaysBetween(DateTime firstDate, DateTime lastDate)
        {
            // Times of day are dropped first: 1 Jan 23:59 to 2 Jan 00:01 counts 1 day, and an
            // earlier lastDate gives a negative count.
            return (int)(lastDate.Date - firstDate.Date).TotalDays;
        }

        [DraberixTestMethod]
        public static string ToShortDateTimeString(DateTime datetime)
        {
            return datetime.ToShortDateString() + " " + datetime.ToShortTimeString();
        }

        [DraberixTestMethod]
        public static DateTime AddWeek(DateTime dateTime)
        {
            return dateTime.AddDays(7);
        }

        [DraberixTestMethod]
        public static long ToUnixTimestamp(DateTime date)
        {
            // The epoch takes date's own Kind and no conversion is done; the cast drops fractional
            // seconds.
            return (long)(date - new DateTime(1970, 1, 1, 0, 0, 0, date.Kind)).TotalSeconds;
        }
    }
}
