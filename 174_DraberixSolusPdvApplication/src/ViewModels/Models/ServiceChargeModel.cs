/*
 * Holds a service charge's id, name and configured value, the computed charge and resulting total,
 * and an optional product id.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ServiceChargeModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public double CalculatedValue { get; set; }
        public double CalculatedTotalValue { get; set; }
        public Nullable<Guid> ProductId { get; set; }
    }
}
