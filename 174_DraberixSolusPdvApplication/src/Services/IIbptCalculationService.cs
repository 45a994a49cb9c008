/*
 * Declares asynchronous IBPT operations whose types chain: a sale item gives a FiscalIbpt list,
 * that list gives a ProductIbpt, sale items give an IbptCalculation, which FillMessageIbPt turns
 * into text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IIbptCalculationService
    {
        Task<List<FiscalIbpt>> FillFiscalIbPt(SaleItemModel saleItem);

        Task<ProductIbpt> FillProductIbPt(List<FiscalIbpt> fiscalIbptList);

        Task<IbptCalculation> IbPtTaxesCalculation(List<SaleItemModel> saleItems);

        Task<double> TaxValueCalculation(FiscalIbpt fiscalIbpt);

        Task<string> FillMessageIbPt(IbptCalculation fiscalIbpt);
    }
}
