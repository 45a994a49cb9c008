/*
 * Links a product, by optional id or by barcode, to its composition members, which are listed both
 * as Guids and as barcodes.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Erp.Hub.Model.MenuService
{
    public class ProductComposition
    {
        public Guid? ProductId { get; set; }
        public string ProductBarcode { get; set; }
        public IEnumerable<Guid> CompositionMemberIds { get; set; }
        public IEnumerable<string> CompositionMemberBarcodes { get; set; }
    }
}
