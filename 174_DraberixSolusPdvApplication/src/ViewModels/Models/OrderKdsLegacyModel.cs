/*
 * Holds the header and lines of one legacy kitchen-display ticket. Its value-type fields are
 * nullable, so a missing chair, printing mode or emission date reads as null rather than zero or
 * MinValue.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class OrderKdsLegacyModel
    {
        public List<OrderKdsLegacyItemModel> Items { get; set; }
        public string Title { get; set; }
        public string Observation { get; set; }
        public string OriginDescription { get; set; }
        public string SalesmanDescription { get; set; }
        public int? ChairCode { get; set; }
        public bool? IsIndividualPrinting { get; set; }
        public DateTime? EmissionDate { get; set; }
        public string Password { get; set; }
    }
}
