/*
 * Takes a sale-level discount and addition plus the item list by ref, so implementations may
 * replace the list.
 */
using Draberix.Fiscal.Application.Model;
using System.Collections.Generic;

namespace Draberix.Fiscal.Application.Services
{
    public interface IDiscountAdditionSplitResource
    {
        void DiscountAdditionSplit(double discount, double additionValue, ref List<FiscalSaleItem> items);
    }
}
