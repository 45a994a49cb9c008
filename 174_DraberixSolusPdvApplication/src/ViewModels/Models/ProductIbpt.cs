/*
 * Groups a product's fiscal tax entries with its tax total. Each FiscalIbpt decides, from its
 * origin code, whether it counts as national.
 */
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductIbpt
    {
        public List<FiscalIbpt> FiscalIbptList { get; set; }

        public double TaxesTotalValue { get; set; }
    }

    public class FiscalIbpt
    {
        public int IcmsOrigin;

        public bool National
        {
            // True only when IcmsOrigin is 0, 3, 4 or 5, so an origin of 3 gives true and 1 gives
            // false. The list is rebuilt on each read.
            get { return new List<int> { 0, 3, 4, 5 }.Contains(IcmsOrigin) ? true : false; }
        }

        public FiscalTypeIbpt FiscalType { get; set; }

        public double ProductValue { get; set; }

        public double TaxBurden { get; set; }

        public double TaxValue { get; set; }
    }
}
