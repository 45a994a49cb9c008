/*
 * Contract for an asynchronous operation that maps one DateTime to another.
 */
using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Core.Helpers
{
    public interface ITimeZoneConverter
    {
        Task<DateTime> ConvertDateTime(DateTime dateTime);
    }
}
