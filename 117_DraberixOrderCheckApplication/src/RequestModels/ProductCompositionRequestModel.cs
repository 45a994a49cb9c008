/*
 * Pairs a product id with its composition members, given both as ids and as barcodes; nothing here
 * keeps the two sequences aligned.
 */
using System;
using System.Collections.Generic;

namespace Draberix.OrderCheck.Application.RequestModels
{
    public class ProductCompositionRequestModel
    {
        public Guid ProductId { get; set; }
        public IEnumerable<Guid> CompositionMemberIds { get; set; }
        public IEnumerable<string> CompositionMemberBarcodes { get; set; }
    }
}
