/*
 * Converts a DateTime to the machine's local time and returns it as an already completed task, so
 * no asynchronous work takes place.
 */
using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Core.Helpers
{
    public class TimeZoneConverter : ITimeZoneConverter
    {
        public Task<DateTime> ConvertDateTime(DateTime dateTime)
        {
            return Task.FromResult(TimeZone.CurrentTimeZone.ToLocalTime(dateTime));
        }
    }
}
