/*
 * One weekday entry of a promotion. Its start and end times are held as text and are not parsed
 * here.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PromotionWeekdayModel
    {
        public Nullable<Guid> Id { get; set; }
        public Nullable<int> WeekdayNumber { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
