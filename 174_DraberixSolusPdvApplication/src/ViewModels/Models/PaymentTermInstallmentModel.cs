/*
 * Describes one installment of a payment term: its number, due day and quota, each nullable.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentTermInstallmentModel
    {
        public Guid? Id { get; set; }
        public int? Number { get; set; }
        public int? DueDay { get; set; }
        public double? Quota { get; set; }
    }
}
