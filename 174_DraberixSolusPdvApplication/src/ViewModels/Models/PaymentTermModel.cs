/*
 * Describes a named payment term; its Installments list is null until set.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PaymentTermModel
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public IEnumerable<PaymentTermInstallmentModel> Installments { get; set; }
    }
}
