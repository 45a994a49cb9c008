/*
 * Carries a consumer's CpfCnpj and name, with an optional CustomerId that may be null.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ConsumerModel
    {
        public string CpfCnpj { get; set; }
        public string Name { get; set; }

        public Guid? CustomerId { get; set; }
    }
}
