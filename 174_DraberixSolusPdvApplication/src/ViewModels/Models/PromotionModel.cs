/*
 * Describes a promotion with optional start and end dates, the weekdays it runs on and its offers.
 * Null dates and collections are simply left unset.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PromotionModel
    {
        public Nullable<Guid> Id { get; set; }
        public string Name { get; set; }
        public Nullable<DateTime> StartDate { get; set; }
        public Nullable<DateTime> EndDate { get; set; }
        public IEnumerable<PromotionWeekdayModel> Weekdays { get; set; }
        public IEnumerable<PromotionOfferModel> Offers { get; set; }
    }
}
