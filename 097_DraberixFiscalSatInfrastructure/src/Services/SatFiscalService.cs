/*
 * Issues and cancels SAT fiscal coupons. Each sale or cancel call first runs ConfigureSat, which
 * picks a device service from the configured model name and stores a new SatApplication in a
 * field. The following sale or cancel step uses that stored object, so ConfigureSat must have run
 * before SendSale. Sale data is mapped through FillsForSatSale and the device result is copied
 * into a FiscalResult. Any returned CF-e XML is written by SaveCfe to a working-directory tree and
 * a per-user backup tree, and in network-service mode a file sync job runs after a successful
 * operation, with its errors ignored.
 */
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using System.Diagnostics;
using Draberix.Fiscal.Core.Files;
using Draberix.Fiscal.NFCe.Infrastructure.Services;
using Draberix.Fiscal.Sat.Application.Enums;
using Draberix.Fiscal.Sat.Application.Model;
using Draberix.Fiscal.Sat.Application.Model.Xml;
using Draberix.Fiscal.Sat.Infrastructure.Bematech;
using Draberix.Fiscal.Sat.Infrastructure.BematechGo;
using Draberix.Fiscal.Sat.Infrastructure.Bematechll;
using Draberix.Fiscal.Sat.Infrastructure.ControliD;
using Draberix.Fiscal.Sat.Infrastructure.Custom;
using Draberix.Fiscal.Sat.Infrastructure.Daruma;
using Draberix.Fiscal.Sat.Infrastructure.Dimep;
using Draberix.Fiscal.Sat.Infrastructure.Elgin;
using Draberix.Fiscal.Sat.Infrastructure.ElginSmart;
using Draberix.Fiscal.Sat.Infrastructure.Epson;
using Draberix.Fiscal.Sat.Infrastructure.Gertec;
using Draberix.Fiscal.Sat.Infrastructure.InMemory;
using Draberix.Fiscal.Sat.Infrastructure.Kriptus;
using Draberix.Fiscal.Sat.Infrastructure.Nitere;
using Draberix.Fiscal.Sat.Infrastructure.Sweda;
using Draberix.Fiscal.Sat.Infrastructure.Tanca;

namespace Draberix.Fiscal.Sat.Infrastructure.Services
{
    public class SatFiscalService : IFiscalService
    {
        /// <summary>
        /// Replaced on every ConfigureSat call, so SendSale and CancelSale use whatever the latest
        /// configuration built.
        /// </summary>
        private ISatApplication _satApplication;
        private ISatService _satService;
        private IFilesJobService _filesJobService;
        /// <summary>
        /// Software CNPJ and signature that replace the configured ones when ConfigureSat runs in
        /// SDK mode.
        /// </summary>
        private const string SatSdkCnPjSoftware = "16716114000172";
        private const string SatDeviceSignAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
        /// <summary>
        /// Passed to the device services that take a platform flag; it stays false unless the bool
        /// constructor is used.
        /// </summary>
        private readonly bool _isLinux;
        /// <summary>
        /// ConfigureSat only ever changes this to the SDK value and nothing here resets it, so once
        /// an SDK-mode call has run, later calls also send the SDK CNPJ.
        /// </summary>
        private string _cnPjSoftware = "00000000000000";
        /// <summary>
        /// Keeps the configuration and prepares a file sync job for its SimplifiedId; the platform
        /// flag stays false.
        /// </summary>
        public SatFiscalService(FiscalConfiguration fiscalConfiguration)
        {
            FiscalConfiguration = fiscalConfiguration;
            _filesJobService = new FilesJobService(fiscalConfiguration.SimplifiedId);
        }
        /// <summary>
        /// Sets only the platform flag; FiscalConfiguration and the sync job stay null until a
        /// network-service call creates the job.
        /// </summary>
        public SatFiscalService(bool isLinux)
        {
            _isLinux = isLinux;
        }

        public FiscalConfiguration FiscalConfiguration { get; }


        public async Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale, bool isNetworkService = false)
        {
            // The result starts at Code 1, the success code that every later step checks, and it
            // is replaced by the failing step's result on error.
            var result = new FiscalResult { Code = 1 };

            var cnpjList = new[]
            {
                "45.170.289/0001-25", "61.099.008/0001-41", "88.979.042/0001-67",
                "08.723.218/0001-86", "14.200.166/0001-66", "82.373.077/0001-71",
                "05.761.098/0001-13", "10.261.693/0001-20"
            };
            // A company CNPJ in the list, or the one extra value, switches on SDK mode, which
            // makes ConfigureSat swap in the SDK software CNPJ and signature.
            var satSdk = cnpjList.Contains(sale.Company.Cnpj) || sale.Company.Cnpj == "03.654.119/0001-76";
            // Rounding is applied per item, with three decimal places.
            var resultSat = ConfigureSat(satSdk, configuration.SatManufactory, configuration.SatActivationCode,
                configuration.SatSignatureAc, configuration.PdvNumber, SatRoundingRule.Item, 3);

            if (resultSat.Code == 1)
            {
                // The check is case-insensitive: any tax regime name containing SIMPLES routes the
                // ICMS code into the CSOSN field.
                var simpleNational = sale.Company.TaxRegimeName.ToUpper().Contains("SIMPLES");
                var satProducts = FillsForSatSale.FillSatProducts(sale.SaleItems, simpleNational);

                var satConsumer = FillsForSatSale.FillSatConsumer(sale.Consumer);
                var satPayments = FillsForSatSale.FillSatPayments(sale.Payments);
                var satTotal = FillsForSatSale.FillSatTotal(sale.FiscalTotal);
                var satCompany = FillsForSatSale.FillSatCompany(sale.Company);
                // In SDK mode the emitter's state registration is replaced by a fixed value chosen
                // by CNPJ; a CNPJ without a case keeps the company's own value.
                if (satSdk)
                {
                    switch (satCompany.Cnpj)
                    {
                        case "03.654.119/0001-76":
                            satCompany.Ie = "000052619494";
                            break;
                        case "35.578.117/0001-31":
                            satCompany.Ie = "688513468114";
                            break;
                        case "61.099.008/0001-41":
                        case "10.261.693/0001-20":
                        case "14.200.166/0001-66":
                            satCompany.Ie = "111111111111";
                            break;
                        case "45.170.289/0001-25":
                            satCompany.Ie = "688.023.460.111";
                            break;
                        case "08.238.299/0001-29":
                            satCompany.Ie = "149392863111";
                            break;
                        case "32.165.209/0001-00":
                            satCompany.Ie = "122062481118";
                            break;
                        case "08.723.218/0001-86":
                            satCompany.Ie = "149626224113";
                            break;

                    }
                }

                // No delivery address and empty additional information are sent, and the PDV
                // number names the POS folder that SaveCfe writes to.
                var resultSale =
                    await SendSale(satProducts, satConsumer, null, satPayments, satCompany, satTotal, "", configuration.PdvNumber);
                if (resultSale.Code == 1)
                {
                    result.Coupon = resultSale.Coupon;
                    result.Sale = resultSale.Sale;
                    result.Completed = true;
                    // Syncing runs only after a completed sale, and any exception from it is
                    // swallowed, so a sync problem never turns a completed sale into a failure.
                    if (isNetworkService)
                    {
                        try
                        {
                            //sync the files
                            _filesJobService = new FilesJobService(configuration.SimplifiedId);
                            await Task.Run(() => _filesJobService.RunSyncManager().ConfigureAwait(false)).ConfigureAwait(false);
                        }
                        catch { /*ignored*/ }
                    }
                    return result;
                }
                // On a failed sale the device result itself is returned, with Completed false and
                // ErrorMessage combining code and message, e.g. Code 6 and Message "timeout" give
                // "6 timeout".
                result = resultSale;
                result.Completed = false;
                result.ErrorMessage = $"{resultSale.Code} {resultSale.Message}";
            }
            else
            {
                // A configuration failure is reported the same way, and no sale is sent.
                result = resultSat;
                result.Completed = false;
                result.ErrorMessage = $"{resultSat.Code} {resultSat.Message}";
            }
            return result;
        }

        /// <summary>
        /// Uses the same SDK-mode selection and configuration as CompleteSale, then asks the device
        /// to cancel the coupon identified by accessKey.
        /// </summary>
        public async Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnpj, bool isNetworkService = false)
        {
            var cnpjList = new[]
            {
                "45.170.289/0001-25", "61.099.008/0001-41", "88.979.042/0001-67",
                "08.723.218/0001-86", "14.200.166/0001-66", "82.373.077/0001-71",
                "05.761.098/0001-13", "10.261.693/0001-20"
            };
            var satSdk = cnpjList.Contains(company.Cnpj) || company.Cnpj == "03.654.119/0001-76";
            var resultSat = ConfigureSat(satSdk, configuration.SatManufactory, configuration.SatActivationCode, configuration.SatSignatureAc, configuration.PdvNumber,
                SatRoundingRule.Item, 3);
            var result = new FiscalResult { Code = 1 };
            if (resultSat.Code == 1)
            {
                // The cancel result's code and message are copied first, so a rejected
                // cancellation returns them with Completed left unset.
                var resultCancel = _satApplication.CancelSale(accessKey, clientCpfCnpj, out var satCoupon);
                result.Message = resultCancel.ResultMessage.Message;
                result.Code = resultCancel.ResultMessage.Code;

                if (resultCancel.ResultMessage.Code == 1)
                {
                    // Besides the usual coupon fields, the cancellation digest and session number
                    // are copied.
                    result.Coupon = new FiscalCoupon
                    {
                        CfeNumber = satCoupon.CfeNumber,
                        CfeTotalValue = satCoupon.CfeTotalValue,
                        ConsumerCpfCnpj = satCoupon.ConsumerCpfCnpj,
                        EmissionDate = satCoupon.EmissionDate,
                        QrCodeSignature = satCoupon.QrCodeSignature,
                        QueryKey = satCoupon.QueryKey,
                        ReturnedFile = satCoupon.ReturnedFile,
                        SessionNumber = satCoupon.SessionNumber,
                        CancelledDigestValue = satCoupon.CancelledDigestValue,
                        CancelledSessionNumber = satCoupon.CancelledSessionNumber,
                    };
                    if (!string.IsNullOrEmpty(satCoupon.ReturnedFile))
                    {
                        // Saved with cancellation true, which gives the file name an ADC prefix
                        // instead of AD.
                        SaveCfe(satCoupon, true, configuration.PdvNumber);
                    }
                    if (isNetworkService)
                    {
                        try
                        {
                            //sync the files
                            _filesJobService = new FilesJobService(configuration.SimplifiedId);
                            await Task.Run(() => _filesJobService.RunSyncManager().ConfigureAwait(false)).ConfigureAwait(false);
                        }
                        catch { /*ignored*/ }
                    }
                    return result;
                }

            }
            else
            {
                result = resultSat;
                result.Completed = false;
                result.ErrorMessage = $"{resultSat.Code} {resultSat.Message}";
            }
            return result;
        }

        public FiscalResult ConfigureSat(bool satSdk, string satModel, string activationCode, string signatureAc, string pdvNumber, SatRoundingRule iat, int decimalPlaceNumber)
        {
            // In SDK mode the software CNPJ field and the passed signature are overridden before
            // the device is configured.
            if (satSdk)
            {
                _cnPjSoftware = SatSdkCnPjSoftware;
                signatureAc = SatDeviceSignAc;
            }

            // Model names match case-insensitively; a null or unknown name selects no new service
            // and leaves _satService as it was, which is null on a first call.
            switch (satModel?.ToUpper())
            {
                case "BEMATECH":
                    _satService = new BematechSatService();
                    break;

                case "BEMATECHGO":
                    _satService = new BematechGoSatService();
                    break;

                case "BEMATECH2":
                    _satService = new BematechllSatService();
                    break;

                case "CONTROLID":
                    _satService = new ControliDSatService(_isLinux);
                    break;

                case "CUSTOM":
                    _satService = new CustomSatService();
                    break;

                case "DARUMA":
                    _satService = new DarumaSatService(_isLinux);
                    break;

                case "DIMEP":
                    _satService = new DimepSatService();
                    break;

                case "ELGIN":
                    _satService = new ElginSatService();
                    break;

                case "ELGINSMART":
                    _satService = new ElginSmartSatService(_isLinux);
                    break;

                case "EPSON":
                    _satService = new EpsonSatService();
                    break;

                case "GERTEC":
                    _satService = new GertecSatService();
                    break;

                case "KRIPTUS":
                    _satService = new KriptusSatService();
                    break;

                case "NITERE":
                    _satService = new NitereSatService();
                    break;

                case "SWEDA":
                    _satService = new SwedaSatService(_isLinux);
                    break;

                case "TANCA":
                    _satService = new TancaSatService(_isLinux);
                    break;

                case "INMEMORY":
                    _satService = new InMemorySatService();
                    break;
            }
            // A new SatApplication wraps the chosen service each time. The device is then
            // configured with the activation code, signature, PDV number, rounding rule, decimal
            // places and software CNPJ, and only its code and message are returned.
            _satApplication = new SatApplication(_satService, new FileService());
            var resultConfigure =
                _satApplication.ConfigureSat(activationCode, signatureAc, pdvNumber, iat, decimalPlaceNumber, _cnPjSoftware);
            var result = new FiscalResult
            {
                Code = resultConfigure.ResultMessage.Code,
                Message = resultConfigure.ResultMessage.Message
            };
            return result;
        }

        /// <summary>
        /// Runs synchronously and wraps the result in a completed task; ConfigureSat must have set
        /// _satApplication first.
        /// </summary>
        public Task<FiscalResult> SendSale(List<SatProduct> products, SatConsumer consumer, SatDeliveryAddress deliveryAddress, List<SatPayment> payments, SatCompany emitter, SatTotal total,
            string additionalInformation, string posCode)
        {
            var result = new FiscalResult();
            var resultSend = _satApplication.SendSale(products, consumer, deliveryAddress, payments, emitter, total, additionalInformation, out var satCoupon);
            result.Message = resultSend.ResultMessage.Message;
            result.Code = resultSend.ResultMessage.Code;
            // The coupon is copied whatever the result code, so failed sales also carry the
            // device's coupon data.
            result.Coupon = new FiscalCoupon
            {
                CfeNumber = satCoupon.CfeNumber,
                CfeTotalValue = satCoupon.CfeTotalValue,
                ConsumerCpfCnpj = satCoupon.ConsumerCpfCnpj,
                EmissionDate = satCoupon.EmissionDate,
                QrCodeSignature = satCoupon.QrCodeSignature,
                QueryKey = satCoupon.QueryKey,
                ReturnedFile = satCoupon.ReturnedFile,
                IcmValue = satCoupon.IcmValue,
                CofinsValue = satCoupon.CofinsValue,
                PisValue = satCoupon.PisValue,
                SessionNumber = satCoupon.SessionNumber,
                DigestValue = satCoupon.DigestValue
            };

            // Any returned XML is saved, even when the code is not 1.
            if (!string.IsNullOrEmpty(satCoupon.ReturnedFile))
            {
                SaveCfe(satCoupon, false, posCode);
            }
            // Only a successful sale with XML is parsed back; if parsing fails, ConvertFileReturn
            // gives null and Sale stays null.
            if (resultSend.ResultMessage.Code == 1 && !string.IsNullOrEmpty(satCoupon.ReturnedFile))
            {

                var itensCfe = ConvertFileReturn(satCoupon.ReturnedFile);
                if (itensCfe != null)
                {

                    // The rebuilt sale takes payment values and per-item amounts from the device's
                    // XML, not from the request. Additions sum vOutro and vRatAcr, e.g. 1.50 +
                    // 0.25 = 1.75, while vRatDesc and vDesc fill the shared discount and the item
                    // discount.
                    result.Sale = new FiscalSale
                    {
                        Payments = itensCfe.infCFe.pgto.MP.Select(n => new FiscalPayments
                        {
                            Value = n.vMP
                        }).ToList(),
                        SaleItems = itensCfe.infCFe.det.Select(i => new FiscalSaleItem
                        {
                            TotalValue = Convert.ToDouble(i.prod.vItem),
                            AdditionValue = Convert.ToDouble(i.prod.vOutro + i.prod.vRatAcr),
                            DiscountValue = Convert.ToDouble(i.prod.vRatDesc),
                            DiscountItemValue = Convert.ToDouble(i.prod.vDesc)
                        }).ToList()
                    };
                }
            }

            return Task.FromResult(result);

        }

        /// <summary>
        /// Writes the same XML twice: under the working directory and under
        /// LocalApplicationData/DRABERIX_FILES, both as
        /// CFe/year/Month/POS&lt;id&gt;/dd_MM_yyyy_AD&lt;key&gt;.xml, or ADC for cancellation.
        /// </summary>
        public void SaveCfe(SatCoupons satCoupon, bool cancellation, string posId)
        {
            // The per-user folder is created first and, off Windows, restricted to mode 700 by
            // Chmod.
            var localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var directoryPath = Path.Combine(localData, "DRABERIX_FILES");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    Chmod(directoryPath, "700", false);
                }
            }
            // When the marker file is not found, GetSpecificDirectory searches the application
            // folders and copies earlier CFe and sales files into the backup folder.
            if (!File.Exists(directoryPath + "BkpOK.txt"))
            {
                GetSpecificDirectory();
            }
            var resultSale = new XmlDocument();
            // No resolver is set, so loading the device XML does not fetch external resources.
            resultSale.XmlResolver = null;
            resultSale.LoadXml(satCoupon.ReturnedFile);

            // The month folder uses the current culture's month name with its first letter
            // capitalized, e.g. march becomes March.
            var mesName = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(DateTime.Now.Month);
            var yearPath = Path.DirectorySeparatorChar + DateTime.Now.Year.ToString();
            var monthPath = Path.DirectorySeparatorChar + mesName?.Substring(0, 1).ToUpper() + mesName?.Substring(1);
            var saleKey = satCoupon.QueryKey;
            // The working-directory copy goes under CFe, then year, then month, then POS followed
            // by the posId.
            var pathAmdAttempt = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "CFe" + yearPath + monthPath + Path.DirectorySeparatorChar + "POS" + posId;
            var dateTimeNow = DateTime.Now.ToString("dd_MM_yyyy_");
            if (!Directory.Exists(pathAmdAttempt))
            {
                Directory.CreateDirectory(pathAmdAttempt);
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    Chmod(directoryPath, "700", false);
                }
            }
            // The file name is the day prefix in dd_MM_yyyy_ form, then AD, or ADC for a
            // cancellation, then the query key; Save replaces an existing file of that name.
            pathAmdAttempt += cancellation ? Path.DirectorySeparatorChar + dateTimeNow + "ADC" + saleKey + ".xml" : Path.DirectorySeparatorChar + dateTimeNow + "AD" + saleKey + ".xml";
            resultSale.Save(pathAmdAttempt);
            // The same document is then written to the identical sub-path under the per-user
            // folder.
            directoryPath = directoryPath + Path.DirectorySeparatorChar + "CFe" + yearPath + monthPath + Path.DirectorySeparatorChar + "POS" + posId;
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    Chmod(directoryPath, "700", false);
                }
            }

            directoryPath += cancellation ? Path.DirectorySeparatorChar + dateTimeNow + "ADC" + saleKey + ".xml" : Path.DirectorySeparatorChar + dateTimeNow + "AD" + saleKey + ".xml";
            resultSale.Save(directoryPath);

        }

        /// <summary>
        /// Deserializes the XML as UTF-8 into the CFe model; any failure returns null instead of
        /// throwing.
        /// </summary>
        private CFe ConvertFileReturn(string sale)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(CFe));
                var memStream = new MemoryStream(Encoding.UTF8.GetBytes(sale));
                var dados = (CFe)serializer.Deserialize(memStream);
                memStream.Dispose();
                return dados;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts at Apps\2.0 under LocalApplicationData and creates it when absent. Only the first
        /// subfolder whose name does not end in Data is handed to GetDirectory.
        /// </summary>
        public void GetSpecificDirectory()
        {
            var location = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Apps\\2.0";
            location = location.Replace("\\\\", "\\");
            if (!Directory.Exists(location))
            {
                Directory.CreateDirectory(location);
            }
            var directoryDataName = Directory.GetDirectories(location);
            foreach (var directory in directoryDataName)
            {
                if (directory.Substring(directory.Length - 4, 4) != "Data")
                {
                    GetDirectory(directory);
                    break;
                }
            }
        }

        /// <summary>
        /// Recursively searches for folders whose names contain the given text and copies their CFe
        /// and sales trees into DRABERIX_FILES, stopping after the second match at this level.
        /// </summary>
        public void GetDirectory(string directory)
        {
            var directories = Directory.GetDirectories(directory).ToList();
            var localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var directoryPath = Path.Combine(localData, "DRABERIX_FILES");
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            // Only matching folders count toward the limit of two; non-matching folders are
            // searched recursively, each with its own count.
            var count = 0;
            foreach (var dir in directories)
            {
                if (dir.Contains("draberix..tion_"))
                {
                    count += 1;
                    if (!Directory.Exists(directoryPath))
                        Directory.CreateDirectory(directoryPath);
                    // The marker file and the CFe and sales folders are created on the first
                    // match; later matches only copy.
                    if (!File.Exists(directoryPath + "BkpOK.txt"))
                    {
                        File.Create(directoryPath + "BkpOK.txt");
                        Directory.CreateDirectory(directoryPath + "\\CFe");
                        if (!Directory.Exists(directoryPath + "\\sales"))

                            Directory.CreateDirectory(directoryPath + "\\sales");
                    }
                    // Copies both the CFe tree and the sales tree of the matched folder into the
                    // backup folder.
                    Files.CopyFilesAndDirectories(dir + "\\CFe", directoryPath + "\\CFe");
                    Files.CopyFilesAndDirectories(dir + "\\sales", directoryPath + "\\sales");

                    if (count == 2)
                    {
                        break;
                    }
                }
                else
                {
                    GetDirectory(dir);
                }
            }

        }
        /// <summary>
        /// Runs chmod through bash and returns true only on exit code 0; any exception or a failed
        /// process start gives false.
        /// </summary>
        public bool Chmod(string filePath, string permissions = "700", bool recursive = false)
        {
            // Inputs containing a double quote are refused, because the whole command is wrapped
            // in double quotes for bash -c.
            if ((filePath?.Contains("\"") ?? false) || (permissions?.Contains("\"") ?? false))
            {
                return false;
            }
            // The recursive option adds -R, and both arguments are single-quoted by ShellQuote.
            var chmodCmd = recursive ? $"chmod -R {ShellQuote(permissions)} {ShellQuote(filePath)}" : $"chmod {ShellQuote(permissions)} {ShellQuote(filePath)}";

            try
            {
                using (var prc = Process.Start("/bin/bash", $"-c \"{chmodCmd}\""))
                {
                    if (prc == null) return false;
                    prc.WaitForExit();
                    return prc.ExitCode == 0;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Wraps the value in single quotes and turns each inner quote into '\'' so it ends the
        /// quote, adds a literal quote and reopens it: a'b becomes 'a'\''b', and null gives ''.
        /// </summary>
        private static string ShellQuote(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }
    }
}
