/*
 * Collects locally stored fiscal XML files, sale files and cashier-closure files from a folder
 * under local application data, then either uploads them to Azure Blob Storage or sends them back
 * to the remote API. CheckSatFiscalFiles lists NFCe or CFe XML files newer than a stored watermark
 * date. It renames each file from its issue date and signature reference, uploads it through
 * UploadFile and GetCloudDirectory, and saves the newest issue date in the Akavache cache for the
 * next run. The reprocessing and recovery methods read JSON files from the last 30 days and either
 * pass them to the sync methods or rebuild in-memory lists. GetFilesFromDirectory is the file
 * lister shared by all of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json;
using Polly;
using Akavache;
using System.Linq;
using System.Xml;
using System.Reactive.Linq;
using Formatting = Newtonsoft.Json.Formatting;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    /// <summary>
    /// Holds no state besides the API service; every folder path is rebuilt from local application
    /// data on each call, and the upload watermark lives in the Akavache UserAccount cache.
    /// </summary>
    public class FiscalFilesJobService : IFiscalFilesJobService
    {
        /// <summary>
        /// Source of the UserInitiated client used for every remote call: fetching the last
        /// movements, sending sales and sending cashier balancings.
        /// </summary>
        private readonly IApiService _apiService;
      

        public FiscalFilesJobService(IApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// Uploads one file as a block blob under the virtual folder path inside the named
        /// container. Returns false without uploading when GetCloudDirectory yields null, which
        /// happens when the container neither exists nor can be created, or when folderPath is
        /// empty.
        /// </summary>
        public async Task<bool> UploadFile(CloudFile files, string folderPath, string containerName)
        {
            // Resolving the directory checks for the container synchronously and may create it, so
            // each upload makes its own round trips before sending data.
            var directory = GetCloudDirectory(containerName, folderPath);

            if (directory != null)
            {
                var filesList = new List<CloudFile>();
                filesList.Add(files);

                // The list always holds exactly the one file passed in, so this loop runs once.
                foreach (var file in filesList)
                {
                    var blockBlob = directory.GetBlockBlobReference(file.FileName);

                    // The blob name is the file's FileName under the directory prefix. Uploading a
                    // second time with the same name replaces the existing blob, so files that are
                    // listed again on a later run overwrite their earlier copies.
                    await blockBlob.UploadFromByteArrayAsync(file.FileBuffer, 0, file.FileBuffer.Length).ConfigureAwait(false);
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// Re-sends every sale file created in the last 30 days, one at a time and in listing
        /// order. Send failures are swallowed inside ReprocessingSyncSale. A file that cannot be
        /// read or parsed as JSON throws here instead and stops the remaining files from being
        /// processed.
        /// </summary>
        public async Task ReprocessingSales()
        {
            var userFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DRABERIX_FILES");
            // Only files inside subfolders of the sales folder are listed; see
            // GetFilesFromDirectory.
            var filesSales = GetFilesFromDirectory(userFilePath + "/sales", System.DateTime.Now.AddDays(-30));

            if (filesSales.Count > 0)
            {
                foreach (var fileSale in filesSales)
                {
                    // The whole file is one JSON-serialized SaleModel; deserialization errors are
                    // not caught in this method.
                    var salelocal = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(fileSale.FullName));

                    await ReprocessingSyncSale(salelocal).ConfigureAwait(false);
                }
            }
        }

        public Task ReprocessingCFes(int companyId, bool isNfCe, int posCode)
        {
            return null;
        }

        /// <summary>
        /// Same flow as ReprocessingSales, applied to the cashierClosure folder. The companyId and
        /// posCode arguments are not read; each closure carries its own identifiers into
        /// ReprocessingSyncCashierClosure.
        /// </summary>
        public async Task ReprocessingCashierClosures(int companyId, int posCode )
        {
            var userFilePath   = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DRABERIX_FILES");
            var filesSales = GetFilesFromDirectory(userFilePath + "/cashierClosure", System.DateTime.Now.AddDays(-30));

            if (filesSales.Count > 0)
            {
                foreach (var fileSale in filesSales)
                {
                    var cashierClosureLocal = JsonConvert.DeserializeObject<CashierClosureModel>(File.ReadAllText(fileSale.FullName));

                    await ReprocessingSyncCashierClosure(cashierClosureLocal).ConfigureAwait(false);
                }
            }
        }
        /// <summary>
        /// Rebuilds the sales of the cashier session that is still open. Among the local sales of
        /// the last 30 days, it takes the cashier-opening movement with the latest EmissionDate. If
        /// no local closure refers to that opening, it returns every sale carrying the same
        /// CashierOpeningId, the opening record included. For example, with openings A and B where
        /// B is the later one and has no closure, the sales of B are returned. It returns null when
        /// there are no files, no opening movement, or when the latest opening is already closed.
        /// </summary>
        public List<SaleModel> RecoverLocalSales(Guid cashierOpeningMovementId)
        {
            var sales = new List<SaleModel>();
            var userFilePath =Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DRABERIX_FILES");
            var filesSales = GetFilesFromDirectory(userFilePath + "/sales", System.DateTime.Now.AddDays(-30));

            if (filesSales.Count > 0)
            {
                foreach (var fileSale in filesSales)
                {
                    var salelocal = JsonConvert.DeserializeObject<SaleModel>(File.ReadAllText(fileSale.FullName));
                    sales.Add(salelocal);
                }
                
                // The cashierOpeningMovementId argument identifies which MovementTypeId marks a
                // cashier-opening record; null entries from files that deserialize to null are
                // skipped in this filter.
                if (sales.Where(x => x != null && x.MovementTypeId == cashierOpeningMovementId).Any())
                {
                    // OrderBy is stable, so when two openings share the latest EmissionDate, the
                    // one read later from disk wins.
                    var lastCashierOpening = sales.Where(x => x != null && x.MovementTypeId == cashierOpeningMovementId).ToList().OrderBy(n => n.EmissionDate).Last();

                    // Returns null when there are no closure files; the null-conditional on the
                    // next line turns that into a null closure, which counts as the session still
                    // being open.
                    var localCashierClosure = RecoverLocalCashierClosure();

                    var cashierClosure = localCashierClosure?.FirstOrDefault(n => n != null && n.CashierOpeningId == lastCashierOpening.CashierOpeningId);

                    if (cashierClosure == null && sales.Any(n=>n.CashierOpeningId == lastCashierOpening.CashierOpeningId))
                    {
                        return sales.Where(n => n != null && n.CashierOpeningId == lastCashierOpening.CashierOpeningId).ToList();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Loads every cashier-closure file from the last 30 days. Returns null, not an empty list,
        /// when no file is found, so callers must check for null.
        /// </summary>
        public List<CashierClosureModel> RecoverLocalCashierClosure()
        {
            var cashierClosures = new List<CashierClosureModel>();
            var userFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DRABERIX_FILES");
            var filesCashierClosure = GetFilesFromDirectory(userFilePath + "/cashierClosure", System.DateTime.Now.AddDays(-30));

            if (filesCashierClosure.Count > 0)
            {
                foreach (var file in filesCashierClosure)
                {
                    var cashierClosurelocal = JsonConvert.DeserializeObject<CashierClosureModel>(File.ReadAllText(file.FullName));

                    cashierClosures.Add(cashierClosurelocal);
                }

                return cashierClosures;
            }

            return null;
        }

        /// <summary>
        /// Moves the whole local files folder to a sibling folder whose name ends in an underscore.
        /// Afterwards every lister here sees a missing folder and returns an empty result.
        /// Directory.Move throws an IOException when the target folder already exists.
        /// </summary>
        public void RenamePathFiles()
        {
            var userFilePath =Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"DRABERIX_FILES");

            // Replace acts on the full path, so any other occurrence of the folder name higher up
            // the path would be renamed as well.
            var newPath = userFilePath.Replace("DRABERIX_FILES", "DRABERIX_FILES_");

            if (Directory.Exists(userFilePath))
            {
                Directory.Move(userFilePath, newPath);
            }
        }

        /// <summary>
        /// Converts the API's last movements for a company and point of sale into SaleModel
        /// objects. The caller-supplied fiscal settings are stamped onto every sale: NFC-e or SAT
        /// flag, receipt number and series. Payment-form names are looked up by id in paymentForms
        /// and stay null when no id matches.
        /// </summary>
        public List<SaleModel> RecoverCloudSales(int companyId, Guid pointOfSaleId, bool isNfCe, int nfCeNumber,
            string nfCeSeries, List<PaymentFormModel> paymentForms)
        {
            // Blocks the calling thread until the API answers. GetResult rethrows the original
            // exception rather than an AggregateException.
            var cloudSales = _apiService.UserInitiated.GetLastMovements(companyId, pointOfSaleId).GetAwaiter()
                .GetResult();

            // IsActive is set to the inverse of IsCancelled. Items and PaymentForms stay null when
            // the cloud movement has none, and each item takes its dates from the parent movement.
            return cloudSales.Select(n => new SaleModel
            {
                Id = n.Id,
                CompanyId = n.CompanyId,
                PointOfSaleVersion = n.PointOfSaleVersion,
                CashierOpeningId = n.CashierOpeningId,
                PointOfSaleId = n.PointOfSaleId,
                PdvSimplifiedId = n.PointOfSaleId ?? Guid.Empty,
                OperatorId = n.OperatorId,
                MovementTypeId = n.MovementTypeId,
                BuyValue = n.BuyValue,
                DiscountValue = n.DiscountValue,
                AdditionValue = n.AdditionValue,
                TotalValue = n.TotalValue,
                PaidValue = n.PaidValue,
                ChangeValue = n.ChangeValue,
                OperationOrderCode = n.OperationOrderCode,
                AccessKey = n.AccessKey,
                MovementDate = n.MovementDate,
                EmissionDate = n.EmissionDate,
                IsOrder = n.IsOrder,
                IsActive = !n.IsCancelled,
                IsCancelled = n.IsCancelled,
                CancelDate = n.CancelDate,
                CancelAccessKey = n.CancelAccessKey,
                CancelOperatorId = n.CancelOperatorId,
                Observation = n.Observation,
                DiscountPromotionValue = 0,
                IsNfce = isNfCe,
                IsSat = !isNfCe,
                NfceReceiptNumber = nfCeNumber,
                NfceReceiptSeries = nfCeSeries,
                NfceReturn = null,
                PasswordOrder = "",
                CpfCnpj = n.CpfCnpj,
                Name = n.Name,
                Items = n.Items?.Select(i => new SaleItemModel
                {
                    Id = i.Id,
                    Name = i.ProductName,
                    ProductId = i.ProductId,
                    ProductBarCode = i.ProductBarCode,
                    MarketingClassificationId = i.MarketingClassificationId,
                    Quantity = i.Quantity,
                    CostValue = i.CostValue,
                    SellValue = i.SellValue,
                    GrossValue = i.GrossValue,
                    AdditionValue = i.AdditionValue,
                    DiscountValue = i.DiscountValue,
                    TotalDiscountValue = i.DiscountValue,
                    TotalValue = i.TotalValue,
                    IsCancelled = i.IsCancelled,
                    EmissionDate = n.EmissionDate,
                    MovementDate = n.MovementDate,
                    ProductName = i.ProductName,
                    ProductUnitAcronym = i.ProductUnitAcronym,
                    ProductGoalName = i.ProductGoalName,
                    NcmCode = i.NcmCode,
                    CestCode = "",
                    FiscalRule = null
                }).ToList(),
                PaymentForms = n.PaymentForms?.Select(p => new SalePaymentFormModel
                {
                    Id = p.Id,
                    Name = paymentForms.FirstOrDefault(y => y.Id == p.PaymentFormId)?.Name,
                    PaymentFormId = p.PaymentFormId,
                    AdditionValue = p.AdditionValue,
                    ChangeValue = p.ChangeValue,
                    DiscountValue = p.DiscountValue,
                    PostExpenseFinanceAccount = p.PostExpenseFinanceAccount,
                    PostIncomeFinanceAccount = p.PostIncomeFinanceAccount,
                    Value = p.Value,
                    GrossValue = p.GrossValue
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Copies a locally stored sale into a fresh SaleModel and posts it. Any exception, whether
        /// raised during mapping or by the API, is swallowed, so the caller cannot tell whether the
        /// send succeeded.
        /// </summary>
        public async Task ReprocessingSyncSale(SaleModel sale)
        {
            try
            {
                var solusService = _apiService.UserInitiated;

                // The promotion discount is folded into DiscountValue; for example, 2.00 of
                // promotion plus 3.00 of discount is sent as 5.00. EmissionDate is converted to
                // UTC, and a value with Unspecified kind is treated as local time. For items,
                // DiscountValue takes TotalDiscountValue, and null items become placeholders with
                // empty ids and dates set to the current UTC time.
                var saleToSend = new SaleModel
                {
                    Id = sale.Id,
                    CompanyId = sale.CompanyId ?? 0,
                    PointOfSaleVersion = sale.PointOfSaleVersion,
                    IntegrationCode = sale.IntegrationCode,
                    Name = sale.Name,
                    CashierOpeningId = sale.CashierOpeningId,
                    PointOfSaleId = sale.PointOfSaleId,
                    PdvSimplifiedId = sale.PdvSimplifiedId,
                    OperatorId = sale.OperatorId,
                    MovementTypeId = sale.MovementTypeId,
                    BuyValue = sale.BuyValue,
                    DiscountValue = sale.DiscountPromotionValue + sale.DiscountValue,
                    AdditionValue = sale.AdditionValue,
                    TotalValue = sale.TotalValue,
                    PaidValue = sale.PaidValue,
                    ChangeValue = sale.ChangeValue,
                    OperationOrderCode = sale.OperationOrderCode,
                    AccessKey = sale.AccessKey,
                    MovementDate = sale.MovementDate,
                    EmissionDate = TimeZoneInfo.ConvertTimeToUtc(sale.EmissionDate),
                    IsOrder = sale.IsOrder,
                    IsActive = sale.IsActive,
                    IsCancelled = sale.IsCancelled,
                    CancelDate = sale.CancelDate,
                    CancelAccessKey = sale.CancelAccessKey,
                    CancelOperatorId = sale.CancelOperatorId,
                    Observation = sale.Observation,
                    OrderCheckCode = sale.OrderCheckCode,
                    CardId = sale.CardId,
                    IsCredit = sale.IsCredit,
                    CpfCnpj = sale.CpfCnpj,
                    OrderCheckCodes = sale.OrderCheckCodes,
                    HeadCount = sale.HeadCount,
                    OrderId = sale.OrderId, 
                    IcmsValue = sale.IcmsValue,
                    PisValue = sale.PisValue,
                    CofinsValue = sale.CofinsValue,
                    ServiceChargeId = sale.ServiceChargeId,
                    ServiceChargeProductId = sale.ServiceChargeProductId,
                    PlatformName = sale.PlatformName,
                    NonStopPaymentResponse = sale.NonStopPaymentResponse,
                    SaleFiscalType = sale.SaleFiscalType,
                    FiscalCouponXml = sale.FiscalCouponXml,
                    NfceReturn = sale.NfceReturn,
                    Coupon = sale.Coupon,
                    TipToWaiterValue = sale.TipToWaiterValue,
                    ServiceChargeValue = sale.ServiceChargeValue,
                    ServiceChargePercentage = sale.ServiceChargePercentage,
                    Items = sale.Items?.Select(n => new SaleItemModel
                    {
                        Id = n?.Id ?? Guid.Empty,
                        Name = n?.Name ?? string.Empty,
                        ProductId = n?.ProductId ?? Guid.Empty,
                        ProductBarCode = n?.ProductBarCode ?? string.Empty,
                        MarketingClassificationId = n?.MarketingClassificationId ?? Guid.Empty,
                        OwnerProductId = n?.OwnerProductId,
                        OrderCheckHistoryId = n?.OrderCheckHistoryId,
                        Quantity = n?.Quantity ?? 0,
                        CostValue = n?.CostValue,
                        SellValue = n?.SellValue ?? 0,
                        AdditionValue = n?.AdditionValue ?? 0,
                        DiscountValue = n?.TotalDiscountValue ?? 0,
                        TotalValue = n?.TotalValue ?? 0,
                        GrossValue = n?.GrossValue ?? 0,
                        IsCancelled = n?.IsCancelled ?? false,
                        EmissionDate = n?.EmissionDate ?? DateTime.UtcNow,
                        MovementDate = n?.MovementDate ?? DateTime.UtcNow,
                        ProductName = n?.ProductName ?? string.Empty,
                        ProductUnitAcronym = n?.ProductUnitAcronym ?? string.Empty,
                        ProductGoalName = n?.ProductGoalName ?? string.Empty,
                        NcmCode = n?.NcmCode,
                        FiscalRule = n?.FiscalRule,
                        IsSplitOnSale = n?.IsSplitOnSale ?? false,
                        ApplyServiceCharge = n?.ApplyServiceCharge ?? false,
                        OrderCheckCode = n?.OrderCheckCode ?? 0,
                        OperatorId = n?.OperatorId ?? Guid.Empty,
                        OperatorName = n?.OperatorName,
                        CestCode = n?.CestCode,
                        CofinsValue = n?.CofinsValue ?? 0
                    }).ToList(),
                    PaymentForms = sale.PaymentForms?.Select(n => new SalePaymentFormModel
                                        {
                                            Id = n.Id,
                                            PaymentFormId = n.PaymentFormId,
                                            AdditionValue = n.AdditionValue,
                                            DiscountValue = n.DiscountValue,
                                            ChangeValue = n.ChangeValue,
                                            Value = n.Value,
                                            GrossValue = n.GrossValue,
                                            PaymentTermName = n.PaymentTermName,
                                            PaymentTermId = n.PaymentTermId,
                                            Name = n.Name,
                                            CdNsu = n.CdNsu,
                                            AdministratorTefName = n.AdministratorTefName,
                                            TransactionId = n.TransactionId,
                                            PostExpenseFinanceAccount = n.PostExpenseFinanceAccount,
                                            PostIncomeFinanceAccount = n.PostIncomeFinanceAccount,
                                            PaymentGroupId = n.PaymentGroupId,
                                            PaymentGroupName = n.PaymentGroupName,
                                            Installments = n.Installments?.Select(i =>
                                                new PaymentTermInstallmentModel
                                                {
                                                    DueDay = i.DueDay,
                                                    Id = i.Id,
                                                    Number = i.Number,
                                                    Quota = i.Quota,
                                                }).ToList()
                                        }
                                    ).ToList()

                };

                // Sent through the same UserInitiated client that RecoverCloudSales uses.
                await solusService.SendPosSale(saleToSend).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Maps a local cashier closure to a balancing request and posts it. A null
        /// CashierBalancingPaymentForms list or a failed send raises an exception inside the try
        /// block, and that exception is swallowed.
        /// </summary>
        public async Task ReprocessingSyncCashierClosure(CashierClosureModel cashierClosure)
        {
            try
            {
                await _apiService.UserInitiated.SendPosCashierBalancing(new CashierBalancingRequestModel
                {
                    CashierOpeningId = cashierClosure.CashierOpeningId,
                    ClosingDate = cashierClosure.ClosingDate,
                    CompanyId = cashierClosure.CompanyId,
                    MovementDate = cashierClosure.MovementDate,
                    Id = cashierClosure.Id,
                    OperatorId = cashierClosure.OperatorId,
                    PointOfSaleId = cashierClosure.PointOfSaleId,
                    PaymentForms = cashierClosure.CashierBalancingPaymentForms.Select(n => new CashierBalancingPaymentForm
                    {
                        Id = n.Id,
                        PaymentFormId = n.PaymentFormId,
                        ReportedValue = n.ReportedValue
                    })
                }).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        
        /// <summary>
        /// Uploads NFC-e or SAT XML files created since the watermark date into the
        /// company-{companyId} container. Blobs are named from the issue date and the signature
        /// reference id, and stored under NFCe or SAT, then year, month and cash-register number.
        /// Files are processed in listing order. If any step throws, the loop stops and the issue
        /// date reached so far is still saved as the new watermark.
        /// </summary>
        public async Task CheckSatFiscalFiles(int companyId, bool isNfCe, int posCode, bool isReprocessing)
        {
            var date = "";

            string folderpath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            var userFilePath = Path.Combine(folderpath,"DRABERIX_FILES");

            // Marks that the try block ended with an exception, so the watermark can be saved
            // after the catch.
            var error = 0;
            try
            {
                // Reprocessing ignores the stored watermark and always looks back 60 days;
                // GetLastDate uses the same 60 days as its default.
                var lastDate = isReprocessing
                    ? DateTime.Now.AddDays(-60)
                    : await GetLastDate();

                // The watermark is a day with no time, and files are kept when CreationTime is at
                // or after it, so files from the last saved day are listed and uploaded again on
                // the next run.
                var filesCFe = isNfCe
                    ? GetFilesFromDirectory(userFilePath + "/NFCe", lastDate)
                    : GetFilesFromDirectory(userFilePath + "/CFe", lastDate);

                

                if (filesCFe.Count > 0)
                {
                    foreach (var fileSat in filesCFe)
                    {
                        // The file is read twice, once as bytes for upload and once below as XML.
                        // The bytes are uploaded unchanged; only the blob name is rebuilt.
                        var cloudFiles = new CloudFile
                        {
                            FileBuffer = File.ReadAllBytes(fileSat.FullName),
                            FileName = Path.GetFileName(fileSat.FullName)
                        };

                            var memoryStream = new MemoryStream(cloudFiles.FileBuffer);
                            memoryStream.Flush();
                            memoryStream.Position = 0;

                            // Load parses the file from disk. Malformed XML throws here and ends
                            // the run through the catch below.
                            var xmlParse = new XmlDocument();
                            xmlParse.Load(fileSat.FullName);

                            // The ns1 prefix maps to the XML-DSig namespace, so the XPath queries
                            // in the SAT branch can reach the Signature element.
                            var nsmgr = new XmlNamespaceManager(xmlParse.NameTable);
                            nsmgr.AddNamespace("ns1", "http://www.w3.org/2000/09/xmldsig#");

                            if (isNfCe)
                            {
                                // dhEmi is yyyy-MM-ddThh:mm:ssTZD: without its dashes it reads as yyyyMMdd.
                                var cfeDateIssue = xmlParse.GetElementsByTagName("ide")[0]["dhEmi"]?.InnerText?.Replace("-", "");

                                // Takes the URI attribute of the first signature Reference and
                                // drops its first four characters. A file without an ide or
                                // Signature element throws a NullReferenceException at these
                                // indexers and ends the run.
                                var idNfe = xmlParse.GetElementsByTagName("Signature")[0]["SignedInfo"]
                                    ?.GetElementsByTagName("Reference")?.Item(0)?.Attributes?["URI"]?.Value?.Substring(4);

                                if (cfeDateIssue != null)
                                {
                                    // Positions 0–3, 4–5 and 6–7 of the dashless text are the
                                    // year, month and day, rearranged to dd-MM-yyyy followed by an
                                    // underscore. For text beginning yyyyMMdd, the blob name
                                    // becomes dd-MM-yyyy_ followed by the id and the original
                                    // extension.
                                    var cfeDateIssueFormated = cfeDateIssue.Substring(6, 2) + "-" +
                                                               cfeDateIssue.Substring(4, 2) + "-" +
                                                               cfeDateIssue.Substring(0, 4) + "_";

                                    cloudFiles.FileName = cfeDateIssueFormated + idNfe + Path.GetExtension(fileSat.FullName);
                                    date = cfeDateIssue;
                                    var posCodeResult = posCode;

                                    // Year and month come from the same dashless text, so a
                                    // document is filed under NFCe/yyyy/MM/posCode. Here posCode
                                    // is the method argument, because the NFC-e branch never
                                    // overwrites it.
                                    await UploadFile(cloudFiles, $"NFCe/{cfeDateIssue.Substring(0, 4)}/{cfeDateIssue.Substring(4, 2)}/{posCodeResult}",
                                            $"company-{companyId}")
                                        .ConfigureAwait(false);
                                }
                            }
                            else
                            {
                                var cfeDateIssueFormated = "";
                                string cfeDateIssue;
                                
                                // A root element whose name contains CFeCanc is treated as a
                                // cancellation; every other SAT file is read with the CFe paths.
                                if (xmlParse.DocumentElement != null && xmlParse.DocumentElement.Name.Contains("CFeCanc"))
                                {
                                    cfeDateIssue = xmlParse.DocumentElement?.SelectSingleNode("/CFeCanc/infCFe/ide/dEmi")
                                        ?.InnerText;

                                    // Overwrites the posCode parameter with the register number
                                    // from the XML. Convert.ToInt32 of a null string gives 0, so a
                                    // missing numeroCaixa files the upload under register 0.
                                    posCode = Convert.ToInt32(xmlParse.DocumentElement?.SelectSingleNode("/CFeCanc/infCFe/ide/numeroCaixa")?.InnerText);

                                    // When dEmi is missing, the name is built without a date
                                    // prefix. That file is not uploaded, because the upload below
                                    // requires the date.
                                    var idCFe = xmlParse.DocumentElement?.SelectSingleNode("/CFeCanc/ns1:Signature/ns1:SignedInfo/ns1:Reference", nsmgr)?.Attributes?["URI"].Value
                                        .Substring(4);

                                    if (cfeDateIssue != null)
                                    {
                                         cfeDateIssueFormated = cfeDateIssue.Substring(6, 2) + "-" +
                                                                       cfeDateIssue.Substring(4, 2) + "-" +
                                                                       cfeDateIssue.Substring(0, 4) + "_";
                                    }
                                    
                                    // Cancellations carry a CA_ marker between the date prefix and
                                    // the id, which keeps them apart from the sale document they
                                    // cancel.
                                    cloudFiles.FileName = cfeDateIssueFormated + "CA_" + idCFe + Path.GetExtension(fileSat.FullName);

                                }
                                else
                                {
                                    // dEmi in a SAT file is read as yyyyMMdd with no separators,
                                    // which is why no dashes are removed in this branch.
                                    cfeDateIssue = xmlParse.DocumentElement?.SelectSingleNode("/CFe/infCFe/ide/dEmi")
                                        ?.InnerText;

                                    posCode = Convert.ToInt32(xmlParse.DocumentElement?.SelectSingleNode("/CFe/infCFe/ide/numeroCaixa")?.InnerText);

                                    var idCFe = xmlParse.DocumentElement?.SelectSingleNode("/CFe/ns1:Signature/ns1:SignedInfo/ns1:Reference", nsmgr)?.Attributes?["URI"].Value
                                        .Substring(4);
                                    
                                    if (cfeDateIssue != null)
                                    {
                                        cfeDateIssueFormated = cfeDateIssue.Substring(6, 2) + "-" +
                                                                cfeDateIssue.Substring(4, 2) + "-" +
                                                                cfeDateIssue.Substring(0, 4) + "_";
                                    }
                                    
                                    
                                    cloudFiles.FileName = cfeDateIssueFormated + idCFe +
                                                          Path.GetExtension(fileSat.FullName);
                                }

                                // Only a file with an issue date is uploaded and recorded in date.
                                // The SAT path mirrors the NFC-e one, using the register number
                                // read from this file.
                                if (cfeDateIssue != null)
                                {
                                    date = cfeDateIssue;
                                    var posCodeResult = posCode;
                                    await UploadFile(cloudFiles, $"SAT/{cfeDateIssue.Substring(0, 4)}/{cfeDateIssue.Substring(4, 2)}/{posCodeResult}",
                                            $"company-{companyId}")
                                        .ConfigureAwait(false);
                                }
                            }
                        }

                    // date holds the issue date of the last file that set it in listing order,
                    // which is not necessarily the latest one. It is rebuilt as day/month/year
                    // text and parsed with Convert.ToDateTime, then saved only when it moves the
                    // watermark forward.
                    if (!string.IsNullOrEmpty(date) &&
                        lastDate < Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" +
                                                      date.Substring(0, 4)))
                    {
                        await SaveLastDate(
                            Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" +
                                               date.Substring(0, 4))).ConfigureAwait(false);
                    }
                }
            }
            catch
            {
                error = 1;
            }

            // After a failure, the issue date of the last file reached is saved without comparing
            // it to the old watermark. date is assigned before each upload, so the failed file's
            // own day is included and the next run starts from there.
            if (error == 1 && !string.IsNullOrEmpty(date))
            {
                await SaveLastDate(Convert.ToDateTime(date.Substring(6, 2) + "/" + date.Substring(4, 2) + "/" +
                                                      date.Substring(0, 4))).ConfigureAwait(false);
            }
        }

        
        /// <summary>
        /// Lists files under path whose CreationTime is at or after minDate. Files sitting directly
        /// in path are skipped; only files inside its subfolders, at any depth, are returned. A
        /// missing folder yields an empty list.
        /// </summary>
        public List<FileInfo> GetFilesFromDirectory(string path, DateTime minDate, bool isReprocessing = false)
        {
            var files = new List<FileInfo>();

            if(!Directory.Exists(path))
            {
                return new List<FileInfo>();
            }

            // Subfolders whose full path contains Envio are excluded. Each folder's files are
            // sorted by creation time before being appended in folder enumeration order, so the
            // combined list is not sorted overall. The .zip test ignores case, while .rar is
            // compared exactly.
            files = Directory.GetDirectories(path, "*", SearchOption.AllDirectories)
                .Where(direct => !direct.Contains("Envio")).Select(direct => new DirectoryInfo(direct))
                .Aggregate(files, (current, directoryInfo) => current.Concat(directoryInfo.GetFiles("*")
                    .Where(n => n.CreationTime >= minDate && n.Extension.ToLower() != ".zip" && n.Extension != ".rar")
                    .OrderBy(n => n.CreationTime).ToList()).ToList());

            // With isReprocessing, the whole list is re-sorted with the newest file first.
            if (isReprocessing)
            {
                return files.OrderByDescending(n => n.CreationTime).ToList();
            }

            return files;
        }
        /// <summary>
        /// A single CfeLastDate key serves both NFC-e and SAT runs, so whichever runs last sets the
        /// starting point for the other.
        /// </summary>
        public async Task SaveLastDate(DateTime date)
        {
            await BlobCache.UserAccount.InsertObject("CfeLastDate", date);
        }
        
        /// <summary>
        /// Returns the stored watermark, or 60 days before now when no watermark has been saved
        /// yet.
        /// </summary>
        public async Task<DateTime> GetLastDate()
        {
            var lastDate = DateTime.Now.AddDays(-60);

            // Checking the key list first avoids the KeyNotFoundException that GetObject raises
            // for a missing key.
            var keys = await BlobCache.UserAccount.GetAllKeys().FirstOrDefaultAsync();

            if (keys != null && keys.Contains("CfeLastDate"))
                lastDate = await BlobCache.UserAccount.GetObject<DateTime>("CfeLastDate");

            return lastDate;
        }
        /// <summary>
        /// Builds a new blob client from the account connection string on every call and blocks
        /// while checking for the container or creating it. Returns null when the container is
        /// unavailable or folderPath is empty, which UploadFile reports as false.
        /// </summary>
        private CloudBlobDirectory GetCloudDirectory(string containerName, string folderPath)
        {
            var blobClient = CloudStorageAccount.Parse("DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>;EndpointSuffix=core.windows.net").CreateCloudBlobClient();

            var container = blobClient.GetContainerReference(containerName);

            // ExistsAsync short-circuits the check, so CreateIfNotExistsAsync is only called for a
            // missing container.
            if (container.ExistsAsync().GetAwaiter().GetResult() || container.CreateIfNotExistsAsync().GetAwaiter().GetResult())
            {
                if (!string.IsNullOrEmpty(folderPath))
                {
                    // Each slash-separated segment becomes one nested virtual directory; for
                    // example, SAT/yyyy/MM/3 gives the prefix SAT/yyyy/MM/3/ for blob names. An
                    // empty segment from a doubled slash is passed through as it is.
                    var p = folderPath.Split('/');

                    var directory = container.GetDirectoryReference(p[0]);

                    for (var i = 1; i < p.Length; i++)
                    {
                        directory = directory.GetDirectoryReference(p[i]);
                    }

                    return directory;
                }

            }

            return null;
        }
    }
}
