/*
 * Declares the NfCe contingency calls: sales are saved one at a time, listed, and deleted as a
 * list, each with an int result, and two helpers build a QR code string and an access key from
 * fiscal parts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface INfCeContingencyService
    {
        Task<int> SaveNfCeContingencySales(SaleModel sale);

        Task<IEnumerable<SaleModel>> GetNfCeContingencySales();

        Task<int> DeleteNfCeContingencySales(List<SaleModel> pendingSales);

        Task<string> ReturnQrCodeString(string accessKey, string idCodSegContributor, string codSegContributor, string urlQrCode);

        Task<string> GenerateAccessKey(int nfeIssuanceType, string cnpj, string stateCod, string documentSeries, int documentNumber);
    }
}
