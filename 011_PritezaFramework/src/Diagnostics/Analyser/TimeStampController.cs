/*
 * Static helpers that turn local clock ticks into an unpadded "year:month:day hour:minute:second"
 * text and parse that text back. ReadTimeStamp uses a pattern with single-letter, unpadded fields
 * that matches ConvertToTimeStamp, so a stamp from GetTimeStamp parses back at whole-second
 * precision.
 */
using System;
using System.Globalization;

namespace Priteza.Framework.Diagnostics.Analyser
{
    public class TimeStampController
    {
        #region Constructors

        private TimeStampController()
        {
        }

        #endregion

        #region Methods

        public static long GetTicks()
        {
            return DateTime.Now.Ticks;
        }

        public static long GetTicksMs()
        {
            // A DateTime tick is 100 ns, so dividing by 10,000 gives milliseconds; 25,000 ticks
            // become 2.
            return DateTime.Now.Ticks / 10000L;
        }

        public static string ConvertToTimeStamp(long ticksCount)
        {
            var dateTime = new DateTime(ticksCount);
            return "" + dateTime.Year + ":" + dateTime.Month + ":" + dateTime.Day + " " +
                   dateTime.Hour + ":" + dateTime.Minute + ":" + dateTime.Second;
        }

        public static string GetTimeStamp()
        {
            return ConvertToTimeStamp(GetTicks());
        }

        public static DateTime ReadTimeStamp(string timeStamp)
        {
            var formatInfo = new DateTimeFormatInfo();
            formatInfo.FullDateTimePattern = "yyyy':'M':'d H':'m':'s";
            return DateTime.ParseExact(timeStamp, formatInfo.FullDateTimePattern, formatInfo);
        }

        #endregion
    }
}
