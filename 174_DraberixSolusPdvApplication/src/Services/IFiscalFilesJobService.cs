/*
 * Uploads fiscal files to cloud storage and reprocesses sales, CFe documents and cashier closures
 * for a company and point of sale. Several members take an isNfce flag that switches between
 * document kinds, and SaveLastDate and GetLastDate keep a single stored date. Recovery comes from
 * two sources: local sales for a cashier opening movement, and cloud sales for a point of sale
 * with NFC-e number, series and payment forms.
 */
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IFiscalFilesJobService
    {
        Task<bool> UploadFile(CloudFile file, string folderPath, string containerName);
        Task ReprocessingSales();
        Task ReprocessingCFes(int companyId, bool isNfce, int posCode);
        Task ReprocessingCashierClosures(int companyId, int posCode);
        Task CheckSatFiscalFiles(int companyId, bool isNfce, int posCode, bool isReprocessing);
        /// <summary>
        /// Synchronous; returns FileInfo entries for a directory, given a minimum date and the
        /// reprocessing flag.
        /// </summary>
        List<System.IO.FileInfo> GetFilesFromDirectory(string path, DateTime minDate, bool isReprocessing);
        Task SaveLastDate(DateTime date);
        Task<DateTime> GetLastDate();
        Task ReprocessingSyncSale(SaleModel sale);
        Task ReprocessingSyncCashierClosure(CashierClosureModel cashierClosure);
        List<SaleModel> RecoverLocalSales(Guid cashierOpenningMovementId);

        List<SaleModel> RecoverCloudSales(int companyId, Guid pointOfSaleId, bool isNfCe, int nfCeNumber, string nfCeSeries, List<PaymentFormModel> paymentForms);
        
        List<CashierClosureModel> RecoverLocalCashierClosure();
        void RenamePathFiles();
    }
}
