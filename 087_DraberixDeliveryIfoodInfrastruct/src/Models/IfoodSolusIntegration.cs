/*
 * Holds a list of pairs, each pairing an IfoodDescription payment description with a matching
 * SolusDescription.
 */
using System.Collections.Generic;

namespace Draberix.Delivery.Ifood.Infrastructure.Models
{
    public class IfoodSolusIntegration
    {
        public List<IfoodSolusPaymentIntegration> IfoodSolusPayments { get; set; }
    }

    public class IfoodSolusPaymentIntegration
    {
        public string IfoodDescription { get; set; }
        public string SolusDescription { get; set; }
    }

    
}
