/*
 * Holds a price record's entry, margin, cost and sell figures. Each is nullable, so a missing
 * figure differs from 0.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductPriceModel
    {
        public Nullable<Guid> Id { get; set; }
        public Nullable<double> Entry { get; set; }
        public Nullable<double> ParameterMargin { get; set; }
        public Nullable<double> Cost { get; set; }
        public Nullable<double> GrossMargin { get; set; }
        public Nullable<double> Sell { get; set; }
    }
}
