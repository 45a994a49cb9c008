/*
 * Describes a product's weekday time window; start and end are strings, so any range check must
 * parse them.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductAvailabilityPeriod
    {
        public Guid Id { get; set; }
        public int WeekdayCode { get; set; }
        public string WeekdayName { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
