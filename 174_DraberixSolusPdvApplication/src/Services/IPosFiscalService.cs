/*
 * Declares fiscal completion of a sale, with an optional promotion discount that defaults to 0. It
 * also declares cancellation, which needs only company, POS, an access key and an optional client
 * document.
 */
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPosFiscalService
    {
        Task<FiscalResult> CompleteSale(CompanyModel company, PosModel pos, SaleModel sale, ConsumerModel consumer, double discountPromotionValue = 0);

        Task<Fiscal.Application.Model.FiscalResult> CancelSale(CompanyModel company, PosModel pos, string accessKey, string clientCpfCnpj = null);
    }
}
