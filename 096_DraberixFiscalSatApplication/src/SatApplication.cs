/*
 * Builds fiscal coupon XML for sales and cancellations from the application's product, consumer,
 * payment, emitter and total models, hands it to an ISatService device binding, and turns the
 * pipe-separated replies into SatCoupons, SatStatus and SatResult objects. A sale runs
 * ConsultStatus to learn the device layout version, then FillsStructure validates and fills a
 * CFeXml section by section, ReturnSaleXml serializes and reshapes it, and
 * ReadReturnSaleCancellation decodes the reply; cancellations follow the same path through
 * FillsStructureCancellation and ReturnCancelXml. The string-argument ConfigureSat must run before
 * SendSale and CancelSale, which read the activation code, signature and PDV number from
 * Configuration. Outcomes travel as SatResult message codes, with code 1 treated as success by
 * every check in this class and most exceptions turned into code 2. The layout version and
 * manufacturer name are instance state shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Draberix.Fiscal.Application.Services;
using Draberix.Fiscal.Core.ConvertType;
using Draberix.Fiscal.Core.Enums;
using Draberix.Fiscal.Core.Extensions;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;
using Draberix.Fiscal.Sat.Application.Model;
using Draberix.Fiscal.Sat.Application.Model.Xml;

namespace Draberix.Fiscal.Sat.Application
{
    /// <summary>
    /// Holds mutable per-instance state (Configuration, _layoutVersionSat, _manufacturer,
    /// _cnPjSoftwareHouse) that its methods read and write without any locking, so concurrent calls
    /// on one instance share and overwrite it.
    /// </summary>
    public class SatApplication : ISatApplication
    {
        /// <summary>
        /// Device binding: supplies the library name and dependents checked by CheckDll, the
        /// manufacturer, and the sale, cancel, status, update and ping calls.
        /// </summary>
        private readonly ISatService _satService;
        /// <summary>
        /// Used to switch the working directory in StructureFolders and to create the scratch files
        /// canc.xml and venda.xml.
        /// </summary>
        private readonly IFiscalFileService _fileService;
        /// <summary>
        /// Layout version of the device; 0 until SendSale or ConsultStatus reads one from the
        /// status reply, and ReturnSaleXml turns a 0 into 0.08 for good. FillsInDetail writes CEST
        /// only from 0.08 upward, and FillsStructureCancellation copies the consumer document only
        /// below 0.07.
        /// </summary>
        private decimal _layoutVersionSat;
        /// <summary>
        /// Null until the string-argument ConfigureSat runs; that method replaces it with a new
        /// instance before validating, so even a failed call leaves it non-null. While it is null,
        /// ConsultStatus returns code 1 without calling the device, and ConfigureSat(out),
        /// UpgradeSoftware and ConsultSat return code 72.
        /// </summary>
        private SatConfiguration Configuration { get; set; }
        /// <summary>
        /// CNPJ written into the ide block of every sale and cancellation; the string-argument
        /// ConfigureSat replaces it only when given a non-empty value.
        /// </summary>
        private string _cnPjSoftwareHouse = "11222333000181";
        /// <summary>
        /// Text of _satService.SatManufacturer, captured by either ConfigureSat overload.
        /// StructureFolders uses it as the subfolder name, and ReadReturnSaleCancellation and
        /// ConsultStatus compare its lower-case form to decide on pipe trimming. Before any
        /// ConfigureSat call it is empty, so the folder switch targets the SAT folder itself.
        /// </summary>
        private string _manufacturer = "";

        public SatApplication(ISatService satService, IFiscalFileService fileService)
        {
            _satService = satService;
            _fileService = fileService;
        }

        /// <summary>
        /// Reformats a compact digit string. Fourteen characters are read as year, month, day,
        /// hour, minute, second, e.g. 12345678901234 with "/" gives 1234/56/78 90:12:34. Any other
        /// length from 2 up uses only the first eight characters joined with "-" whatever separator
        /// was passed, and lengths 2 to 7 make Substring throw. Length 0 or 1 returns an empty
        /// string, and null throws on the first Length read.
        /// </summary>
        public string DateFormat(string value, string separator)
        {
            var text = "";
            var complete = value.Length == 14;

            if (value.Length <= 1) return text;
            if (complete)
            {
                text = value.Substring(0, 4) + separator + value.Substring(4, 2) + separator + value.Substring(6, 2) +
                       " " + value.Substring(8, 2) + ":" + value.Substring(10, 2) + ":" + value.Substring(12, 2);
            }
            else
            {
                text = value.Substring(0, 4) + "-" + value.Substring(4, 2) + "-" + value.Substring(6, 2);
            }

            return text;
        }

        /// <summary>
        /// Trims the value and strips dots, dashes and slashes, e.g. 12.345.678/0001-90 becomes
        /// 12345678000190. Null and empty input come back unchanged.
        /// </summary>
        public string CleanCpfCnPjIeIm(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                value = value.Trim();
                value = value.Replace(".", "");
                value = value.Replace("-", "");
                value = value.Replace("/", "");
            }

            return value == null || value.Length > 0 ? value : "";
        }
        
        /// <summary>
        /// Upper-cases the text and applies compatibility decomposition (FormKD), which splits
        /// accented letters into a base letter plus combining marks; only space separators,
        /// uppercase letters and decimal digits pass the filter, so marks, punctuation and symbols
        /// drop out. For example "Ação-1" becomes "ACAO1". Null input throws.
        /// </summary>
        public string CleanSpecialCharacters(string text)
        {
            text = text.ToUpper();
            var asciiStr = text.Normalize(NormalizationForm.FormKD);
            var strbldr = new StringBuilder();

            foreach (var ch in asciiStr)
                switch (CharUnicodeInfo.GetUnicodeCategory(ch))
                {
                    case UnicodeCategory.SpaceSeparator:
                    case UnicodeCategory.UppercaseLetter:
                    case UnicodeCategory.DecimalDigitNumber:
                        strbldr.Append(ch);
                        break;
                }

            return strbldr.ToString();
        }

        /// <summary>
        /// Returns 0 through 999998, since Random.Next excludes its upper bound; a new Random is
        /// created per call and earlier numbers are not remembered.
        /// </summary>
        private static int SessionNumber()
        {
            var random = new Random();
            var sessionNumber = random.Next(0, 999999);

            return sessionNumber;
        }

        /// <summary>
        /// Moves the file service's working directory into Drivers\SAT\&lt;manufacturer&gt; under
        /// the executing assembly's folder (begin true) or back to that folder with the segment
        /// removed (begin false). Device methods call it with true before their work and false
        /// afterwards, so both calls must stay paired. When the assembly path already contains
        /// \Drivers the switch in is skipped, so the segment is never appended to a driver path.
        /// </summary>
        private void StructureFolders(bool begin, string manufacturer)
        {
            var currentDirectory =
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            const string folder = "\\Drivers\\SAT\\";

            try
            {
                if (begin)
                {
                    if (currentDirectory != null && !currentDirectory.Contains("\\Drivers"))
                    {
                        _fileService.SetCurrentDirectory(currentDirectory + folder + manufacturer);
                    }
                }
                else
                {
                    if (currentDirectory != null) _fileService.SetCurrentDirectory(currentDirectory.Replace(folder + manufacturer, ""));
                }
            }
            catch
            {
                // If switching fails, the file service's current directory is read and, when it
                // still contains the manufacturer segment, set to the same path without it.
                if (_fileService.GetCurrentDirectory().GetAwaiter().GetResult().Contains(folder + manufacturer))
                {
                    var subString = _fileService.GetCurrentDirectory().GetAwaiter().GetResult()
                        .Replace(folder + manufacturer, "");
                    _fileService.SetCurrentDirectory(subString);
                }
            }
        }

        /// <summary>
        /// Checks the CNPJ first and the IE only when that passes, returning the first failing
        /// result. The cleaned values stay local: ref only updates this method's own parameters.
        /// </summary>
        public SatResult ValidEmitter(string cnpj, string ie)
        {
            var returnResult = ValidCnpj(ref cnpj);
            if (returnResult.ResultMessage.Code == 1)
            {
                returnResult = ValidIe(ref ie);
            }

            return returnResult;
        }

        /// <summary>
        /// An empty or null CNPJ passes with code 1; a non-empty one must be exactly 14 characters
        /// after cleaning, else code 51. The cleaned value is written back through ref.
        /// </summary>
        private SatResult ValidCnpj(ref string cnpj)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            cnpj = CleanCpfCnPjIeIm(cnpj);

            if (!string.IsNullOrEmpty(cnpj) && cnpj.Length != 14)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(51, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Unlike the CNPJ and CPF checks, an empty IE fails: the cleaned value must be exactly 12
        /// characters, else code 60.
        /// </summary>
        private SatResult ValidIe(ref string ie)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            ie = CleanCpfCnPjIeIm(ie);

            if (ie.Length != 12)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(60, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Same shape as ValidCnpj: empty passes, otherwise exactly 11 characters after cleaning,
        /// else code 68.
        /// </summary>
        private SatResult ValidCpf(ref string cpf)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            cpf = CleanCpfCnPjIeIm(cpf);

            if (!string.IsNullOrEmpty(cpf) && cpf.Length != 11)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(68, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Shared length rule for text fields. Empty or null fails with messageNumber only when
        /// canNull is false. A value shorter than min fails; one longer than max is not rejected
        /// but cut to max characters and run through CleanSpecialCharacters, so only over-long
        /// values are cleaned here. E.g. with min 2 and max 60, "A" fails and a 70-character name
        /// passes as its first 60 characters upper-cased with accents and punctuation gone. The
        /// cleaned text can end shorter than min and still pass.
        /// </summary>
        private SatResult ValidGenericString(ref string str, bool canNull, int min, int max, int messageNumber)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            if (!string.IsNullOrEmpty(str))
            {
                if (str.Length < min)
                {
                    returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(messageNumber, "");
                }
                else if (str.Length > max)
                {
                    str = CleanSpecialCharacters(str.Substring(0, max));
                }
            }
            else if (!canNull)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(messageNumber, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Rounds through DecimalConvertType to two places with NearestAwayFromZero and writes the
        /// rounded value back before testing, so 0.004 becomes 0.00 and fails; anything at or below
        /// zero or above 999999999999 gives code 49.
        /// </summary>
        private static SatResult ValidPaymentValue(ref decimal value)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            value = DecimalConvertType.ToDecimal(value, 2, RoundingRule.NearestAwayFromZero);

            if (value <= 0 || value > 999999999999)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(49, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Requires a non-empty signature of at most 344 characters, else code 53; its content is
        /// not inspected.
        /// </summary>
        private static SatResult ValidSignatureAc(string signature)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            if (string.IsNullOrEmpty(signature) || signature.Length > 344)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(53, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Requires a number from 1 to 999 and left-pads it to three digits: "7" becomes "007" and
        /// "42" becomes "042", while a value already three or more characters long, such as "0042",
        /// stays as is. Empty gives code 59. Convert.ToInt32 accepts surrounding spaces, so
        /// trimming happens only after the range test; non-numeric text throws rather than
        /// returning 59.
        /// </summary>
        private static SatResult ValidPdvNumber(ref string pdvNumber)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            if (string.IsNullOrEmpty(pdvNumber) || Convert.ToInt32(pdvNumber) < 1 || Convert.ToInt32(pdvNumber) > 999)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(59, "");
            }
            else
            {
                pdvNumber = pdvNumber.Trim();
                switch (pdvNumber.Length)
                {
                    case 1:
                        pdvNumber = "00" + pdvNumber;
                        break;
                    case 2:
                        pdvNumber = "0" + pdvNumber;
                        break;
                }
            }

            return returnResult;
        }

        /// <summary>
        /// An empty card administrator code is normalised to null so cAdmC is left unset; more than
        /// three characters gives code 50.
        /// </summary>
        private static SatResult ValidateCredentialCodeCard(ref string codeNumber)
        {
            var returnResult = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            if (string.IsNullOrEmpty(codeNumber))
            {
                codeNumber = null;
            }
            else if (codeNumber.Length > 3)
            {
                returnResult.ResultMessage = ReturnMessageTable.ReturnMessage(50, "");
            }

            return returnResult;
        }

        /// <summary>
        /// Builds one det per product, numbered 1 upward in list order. Any exception is passed
        /// on to FillsStructure, which then returns false with code 2 and the exception message.
        /// </summary>
        private bool FillsInDetail(List<SatProduct> productList, ref CFeXml cfe, decimal layoutVersion)
        {
            try
            {
                // Replaces any earlier list, so items from a previous call on the same CFeXml do
                // not accumulate.
                cfe.infCFe.Detalhamento = new List<det>();

                var detail = 0;
                foreach (var satProduct in productList)
                {
                    var detalhamento = new det();
                    var prod = new Prod();
                    var imposto = new Imposto();
                    detail++;
                    prod.cEAN = satProduct.Gtin;
                    prod.CFOP = satProduct.Cfop;
                    prod.cProd = satProduct.BarCode;
                    // Looks only at the first character of RoundingIndicator's text: one starting
                    // with R maps to "A", anything else to "T".
                    prod.indRegra =
                        satProduct.RoundingIndicator.ToString().GetLeft(1) == "R"
                            ? "A"
                            : "T";
                    prod.NCM = satProduct.NcmCode;

                    // With _layoutVersionSat still 0 or otherwise below 0.08, CEST is left out.
                    if (layoutVersion >= 0.08M)
                    {
                        prod.CEST = satProduct.CestCode;
                    }

                    // Numbers are formatted by ToDecimalFormat with fixed places (quantity 4, unit
                    // value 3, money 2) and any comma becomes a dot, so a comma decimal separator
                    // in the current culture does not reach the XML: a quantity formatted as
                    // 1,5000 is written as 1.5000.
                    prod.qCom = satProduct.Quantity.ToDecimalFormat(4).Replace(",", ".");
                    prod.uCom = satProduct.Unity;
                    // Item discount and surcharge are written only when positive; zero or negative
                    // leaves them null.
                    prod.vDesc = satProduct.DiscountValue > 0
                        ? satProduct.DiscountValue.ToDecimalFormat(2).Replace(",", ".")
                        : null;
                    prod.vOutro = satProduct.IncreasedValue > 0
                        ? satProduct.IncreasedValue.ToDecimalFormat(2).Replace(",", ".")
                        : null;
                    prod.vUnCom = satProduct.UnitaryValue.ToDecimalFormat(3).Replace(",", ".");
                    // The description is cleaned with no length cut here.
                    prod.xProd = CleanSpecialCharacters(satProduct.Description);

                    // For CFOP 5656 with an "[ANP:" marker in the raw description, the text after
                    // the marker minus the description's final character becomes xTextoDet, which
                    // assumes the marker closes the description. E.g. "DIESEL [ANP:123456]":
                    // IndexOf finds 7, pos is 12, posFim is 19 - 12 - 1 = 6, giving "123456".
                    // xProd keeps the cleaned form "DIESEL ANP123456".
                    if (satProduct.Cfop == "5656" && satProduct.Description.Contains("[ANP:"))
                    {
                        prod.obsFiscoDet = new ObsFiscoDet { xCampoDet = "Cod. Produto ANP" };
                        var pos = satProduct.Description.IndexOf("[ANP:", StringComparison.Ordinal) + 5;
                        var posFim = satProduct.Description.Length - pos - 1;
                        prod.obsFiscoDet.xTextoDet = satProduct.Description.Substring(pos, posFim);
                    }

                    imposto.vItem12741 = satProduct.TaxesValue.ToDecimalFormat(2).Replace(",", ".");
                    imposto.ICMS = new ICMS();
                    // A non-empty CSOSN decides the ICMS group and the CST is not consulted: 102,
                    // 300, 400 and 500 give ICMSSN102, 900 gives ICMSSN900 with the aliquot, and
                    // other values leave ICMS without a group. Without a CSOSN, CST 00, 20 or 90
                    // gives ICMS00 with the aliquot and 40, 41 or 60 gives ICMS40. IcmsOriginCode
                    // goes through Convert.ToInt32, so non-numeric text throws out to
                    // FillsStructure.
                    if (!string.IsNullOrEmpty(satProduct.IcmsCsosnCode))
                    {
                        if (satProduct.IcmsCsosnCode == "102" || satProduct.IcmsCsosnCode == "300" || satProduct.IcmsCsosnCode == "400" ||
                            satProduct.IcmsCsosnCode == "500")
                        {
                            imposto.ICMS.ICMSSN102 = new ICMSSN102
                            {
                                CSOSN = satProduct.IcmsCsosnCode,
                                Orig = Convert.ToInt32(satProduct.IcmsOriginCode)
                            };
                        }
                        else if (satProduct.IcmsCsosnCode == "900")
                        {
                            imposto.ICMS.ICMSSN900 = new ICMSSN900
                            {
                                CSOSN = satProduct.IcmsCsosnCode,
                                Orig = Convert.ToInt32(satProduct.IcmsOriginCode),
                                pICMS = satProduct.IcmsAliquotPercentual.ToDecimalFormat(2).Replace(",", ".")
                            };
                        }
                    }
                    else
                    {
                        if (satProduct.IcmsCstCode == "00" || satProduct.IcmsCstCode == "20" || satProduct.IcmsCstCode == "90")
                        {
                            imposto.ICMS.ICMS00 = new ICMS00
                            {
                                CST = satProduct.IcmsCstCode,
                                Orig = Convert.ToInt32(satProduct.IcmsOriginCode),
                                pICMS = satProduct.IcmsAliquotPercentual.ToDecimalFormat(2).Replace(",", ".")
                            };
                        }
                        else if (satProduct.IcmsCstCode == "40" || satProduct.IcmsCstCode == "41" || satProduct.IcmsCstCode == "60")
                        {
                            imposto.ICMS.ICMS40 = new ICMS40
                            {
                                CST = satProduct.IcmsCstCode,
                                Orig = Convert.ToInt32(satProduct.IcmsOriginCode)
                            };
                        }
                    }
                    // The PIS group follows the CST: 01, 02 and 05 give PISAliq (05 adds PISST),
                    // 03 gives PISQtde from quantity and per-unit value, 04 and 06 to 09 give
                    // PISNT, 49 gives PISSN, and any other CST, null included, falls through to
                    // PISOutr.
                    imposto.PIS = new PIS();
                    if (satProduct.PisCstCode == "01" || satProduct.PisCstCode == "02" ||
                        satProduct.PisCstCode == "05") //entrada de dados normal (obrigatoria)
                    {
                        // A positive percentage is divided by 100 before formatting, so 1.65 is
                        // written as 0.0165; zero or a negative is written unchanged.
                        imposto.PIS.PISAliq = new PisAliq
                        {
                            CST = satProduct.PisCstCode,
                            pPIS = satProduct.PisAliquotPercentual > 0 ?
                                   (satProduct.PisAliquotPercentual / 100).ToDecimalFormat(4).Replace(",", ".") :
                                   satProduct.PisAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                            vBC = satProduct.PisBaseValue.ToDecimalFormat(2).Replace(",", ".")
                        };
                        if (satProduct.PisCstCode == "05")
                        {
                            imposto.PIS.PISST = new PISST
                            {
                                pPIS = satProduct.PisAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                                qBCProd = satProduct.Quantity.ToDecimalFormat(4).Replace(",", "."),
                                vAliqProd = satProduct.PisAliquotValue.ToDecimalFormat(4).Replace(",", "."),
                                vBC = satProduct.PisBaseValue.ToDecimalFormat(2).Replace(",", ".")
                            };
                        }
                    }
                    else if (satProduct.PisCstCode == "03") //entrada de dados com qtde (obrigatoria)
                    {
                        imposto.PIS.PISQtde = new PISQtde
                        {
                            CST = satProduct.PisCstCode,
                            qBCProd = satProduct.Quantity.ToDecimalFormat(4).Replace(",", "."),
                            vAliqProd = satProduct.PisAliquotValue.ToDecimalFormat(4).Replace(",", ".")
                        };
                    }
                    else if (satProduct.PisCstCode == "04" ||
                             satProduct.PisCstCode == "06" ||
                             satProduct.PisCstCode == "07" ||
                             satProduct.PisCstCode == "08" ||
                             satProduct.PisCstCode == "09") //entrada de dados sem o valor do PIS (obrigatoria)
                    {
                        imposto.PIS.PISNT = new PISNT
                        {
                            CST = satProduct.PisCstCode
                        };
                    }
                    else if (satProduct.PisCstCode == "49") //entrada de dados sem o valor do PIS (obrigatoria)
                    {
                        imposto.PIS.PISSN = new PISSN
                        {
                            CST = satProduct.PisCstCode
                        };
                    }
                    else
                    {
                        imposto.PIS.PISOutr = new PISOutr
                        {
                            CST = satProduct.PisCstCode,
                            pPIS = satProduct.PisAliquotPercentual > 0 ? 
                                   (satProduct.PisAliquotPercentual / 100).ToDecimalFormat(4).Replace(",", ".") : 
                                   satProduct.PisAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                            vBC = satProduct.PisBaseValue.ToDecimalFormat(2).Replace(",", ".")
                        };
                    }

                    // COFINS uses the same CST mapping and the same divide-by-100 rule for
                    // positive percentages as PIS above.
                    imposto.COFINS = new COFINS();
                    if (satProduct.CofinsCstCode == "01" || satProduct.CofinsCstCode == "02" || satProduct.CofinsCstCode == "05")
                    {
                        imposto.COFINS.COFINSAliq = new COFINSAliq
                        {
                            CST = satProduct.CofinsCstCode,
                            pCOFINS = satProduct.CofinsAliquotPercentual > 0 ? 
                                      (satProduct.CofinsAliquotPercentual / 100).ToDecimalFormat(4).Replace(",", ".") : 
                                      satProduct.CofinsAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                            vBC = satProduct.CofinsBaseValue.ToDecimalFormat(2).Replace(",", ".")
                        };
                        if (satProduct.CofinsCstCode == "05")
                        {
                            imposto.COFINS.COFINSST = new COFINSST
                            {
                                pCOFINS = satProduct.CofinsAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                                qBCProd = satProduct.Quantity.ToDecimalFormat(4).Replace(",", "."),
                                vAliqProd = satProduct.CofinsAliquotValue.ToDecimalFormat(4).Replace(",", "."),
                                vBC = satProduct.CofinsBaseValue.ToDecimalFormat(2).Replace(",", ".")
                            };
                        }
                    }
                    else if (satProduct.CofinsCstCode == "03") //entrada de dados com qtde (obrigatoria)
                    {
                        imposto.COFINS.COFINSQtde = new COFINSQtde
                        {
                            CST = satProduct.CofinsCstCode,
                            qBCProd = satProduct.Quantity.ToDecimalFormat(4).Replace(",", "."),
                            vAliqProd = satProduct.CofinsAliquotValue.ToDecimalFormat(4).Replace(",", ".")
                        };
                    }
                    else if (satProduct.CofinsCstCode == "04" ||
                             satProduct.CofinsCstCode == "06" ||
                             satProduct.CofinsCstCode == "07" ||
                             satProduct.CofinsCstCode == "08" ||
                             satProduct.CofinsCstCode == "09") //entrada de dados sem o valor do COFINS (obrigatoria)
                    {
                        imposto.COFINS.COFINSNT = new COFINSNT
                        {
                            CST = satProduct.CofinsCstCode
                        };
                    }
                    else if (satProduct.CofinsCstCode == "49") //entrada de dados com outras operações
                    {
                        imposto.COFINS.COFINSSN = new COFINSSN
                        {
                            CST = satProduct.CofinsCstCode
                        };
                    }
                    else
                    {
                        imposto.COFINS.COFINSOutr = new COFINSOutr
                        {
                            CST = satProduct.CofinsCstCode,
                            pCOFINS = satProduct.CofinsAliquotPercentual > 0 ? 
                                      (satProduct.CofinsAliquotPercentual / 100).ToDecimalFormat(4).Replace(",", ".") : 
                                      satProduct.CofinsAliquotPercentual.ToDecimalFormat(4).Replace(",", "."),
                            vBC = satProduct.CofinsBaseValue.ToDecimalFormat(2).Replace(",", ".")
                        };
                    }

                    // ISSQN is added only when FiscalIncentiveIndicator is positive; its amounts
                    // go through DecimalConvertType.ToDecimal with 2 places instead of the
                    // dot-formatted strings used elsewhere.
                    if (satProduct.FiscalIncentiveIndicator > 0)
                    {
                        imposto.ISSQN = new ISSQN
                        {
                            cNatOp = satProduct.IssqnNatureOperation,
                            indIncFisc = satProduct.FiscalIncentiveIndicator,
                            vAliq = DecimalConvertType.ToDecimal(satProduct.IssqnAliquotValue, 2),
                            vDeducISSQN = DecimalConvertType.ToDecimal(satProduct.IssqnBaseDeductionValue, 2)
                        };
                    }

                    // nItem is the running counter, so items are numbered 1, 2, 3 in list order;
                    // ReturnSaleXml later reorders det elements by this number.
                    detalhamento.nItem = detail;
                    detalhamento.prod = prod;
                    detalhamento.imposto = imposto;
                    cfe.infCFe.Detalhamento.Add(detalhamento);
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Validates CNPJ, CPF and then the optional name (2 to 60 characters, code 55), stopping
        /// at the first failure with that result and false. dest is set to an empty Destinatario
        /// first, so a failure leaves that empty element behind. Both CPF and CNPJ may be filled;
        /// nothing here makes them exclusive.
        /// </summary>
        private bool FulfillsConsumer(SatConsumer consumer, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            var resultStatus = false;

            try
            {
                var destinatario = new Destinatario();

                cfe.infCFe.dest = new Destinatario();
                if (consumer != null)
                {
                    var cnpj = consumer.Cnpj;
                    var cpf = consumer.Cpf;
                    var name = consumer.Name;

                    result = ValidCnpj(ref cnpj);
                    if (result.ResultMessage.Code == 1)
                    {
                        // Empty cleaned identifiers are stored as null so only supplied ones are
                        // set.
                        destinatario.CNPJ = string.IsNullOrEmpty(cnpj) ? null : cnpj;
                        result = ValidCpf(ref cpf);
                        if (result.ResultMessage.Code == 1)
                        {
                            destinatario.CPF = string.IsNullOrEmpty(cpf) ? null : cpf;
                            result = ValidGenericString(ref name, true, 2, 60, 55);
                            if (result.ResultMessage.Code == 1)
                            {
                                destinatario.xNome = !string.IsNullOrEmpty(name)
                                    ? CleanSpecialCharacters(name)
                                    : null;
                                cfe.infCFe.dest = destinatario;
                                resultStatus = true;
                            }
                        }
                    }
                }
                else
                {
                    // A null consumer returns true with a code 2 result; FillsStructure moves on
                    // and the next step overwrites result.
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(2, "");
                    resultStatus = true;
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }

            return resultStatus;
        }

        /// <summary>
        /// A null address returns true without an entrega element. Otherwise each field is checked
        /// in turn, stopping at the first failure with false: street 2-60 (38), number 1-60 (39),
        /// complement optional up to 60 (39), neighborhood 1-60 (40), country 2-60 (41), state
        /// exactly 2 (42). Values over the maximum are cut and cleaned by ValidGenericString, and
        /// the cut values are what get stored.
        /// </summary>
        private bool FillsDelivery(SatDeliveryAddress delivery, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            try
            {
                if (delivery != null)
                {
                    var entrega = new Entrega();

                    var street = delivery.Street;
                    var number = delivery.Number;
                    var complement = delivery.Complement;
                    var neighborhood = delivery.Neighborhood;
                    var country = delivery.Country;
                    var state = delivery.State;

                    result = ValidGenericString(ref street, false, 2, 60, 38);
                    if (result.ResultMessage.Code == 1)
                    {
                        result = ValidGenericString(ref number, false, 1, 60, 39);
                        if (result.ResultMessage.Code == 1)
                        {
                            result = ValidGenericString(ref complement, true, 0, 60, 39);
                            if (result.ResultMessage.Code == 1)
                            {
                                result = ValidGenericString(ref neighborhood, false, 1, 60, 40);
                                if (result.ResultMessage.Code == 1)
                                {
                                    result = ValidGenericString(ref country, false, 2, 60, 41);
                                    if (result.ResultMessage.Code == 1)
                                    {
                                        // With min and max both 2, a one-letter state fails with
                                        // code 42 and a three-letter one is cut to two.
                                        result = ValidGenericString(ref state, false, 2, 2, 42);
                                        if (result.ResultMessage.Code == 1)
                                        {
                                            entrega.xLgr = street;
                                            entrega.nro = number;
                                            entrega.xCpl = complement;
                                            entrega.xBairro = neighborhood;
                                            entrega.xMun = country;
                                            entrega.UF = state;
                                            cfe.infCFe.entrega = entrega;
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Accepts at most 10 payments; 11 or more give code 88. A payment failing value or
        /// card-code validation stops the call with that validation's result.
        /// </summary>
        private bool FillsPayments(List<SatPayment> paymentList, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            var pagamento = new Pagamento();

            // pgto is reset to an empty Pagamento before any check, so on failure the CFeXml holds
            // an empty payment group, not a partial one.
            cfe.infCFe.pgto = new Pagamento();
            try
            {
                if (paymentList.Count < 11)
                {
                    // An empty list passes with code 1 and no payment entries; a null list throws
                    // and gives code 2.
                    pagamento.MeiosPagamento = new List<MP>();
                    foreach (var satPayment in paymentList)
                    {
                        var meioPagamento = new MP();

                        // The method's integer value is written with two digits, e.g. 3 as "03";
                        // PaymentFormNameReturn maps these codes back when reading the reply.
                        meioPagamento.cMP = ((int)satPayment.Method).ToString("00");
                        var value = satPayment.Value;
                        var cardAdmininistratorCode = satPayment.CardAdmininistratorCode;

                        result = ValidPaymentValue(ref value);
                        if (result.ResultMessage.Code == 1)
                        {
                            meioPagamento.vMP = value.ToDecimalFormat(2).Replace(",", ".");
                            result = ValidateCredentialCodeCard(ref cardAdmininistratorCode);
                            if (result.ResultMessage.Code == 1)
                            {
                                meioPagamento.cAdmC = cardAdmininistratorCode;
                                pagamento.MeiosPagamento.Add(meioPagamento);
                            }
                        }

                        // The first invalid payment returns false at once; earlier valid entries
                        // are discarded with pagamento, which is never attached.
                        if (result.ResultMessage.Code != 1) return false;
                    }

                    cfe.infCFe.pgto = pagamento;
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                }
                else
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(88, "");
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }

            return result.ResultMessage.Code == 1;
        }

        /// <summary>
        /// Nets the order-level surcharge against the discount and writes only the difference.
        /// Equal values, both zero included, write no DescAcrEntr. E.g. surcharge 5 and discount 2
        /// give vAcresSubtot 3.00; surcharge 2 and discount 5 give vDescSubtot 3.00; a discount of
        /// 4 alone gives vDescSubtot 4.00. A null total returns true with an empty Total, and
        /// exceptions give code 90.
        /// </summary>
        private bool FillsTotals(SatTotal total, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            try
            {
                var totalizadorSales = new Total();
                var descAcr = new DescAcrTotal();

                cfe.infCFe.total = new Total();
                if (total != null)
                {
                    if (total.IncreasedValue > 0 || total.DiscountValue > 0)
                    {
                        if (total.IncreasedValue != total.DiscountValue)
                        {
                            cfe.infCFe.total.DescAcrEntr = new DescAcrTotal();
                            if (total.IncreasedValue > 0 && total.DiscountValue > 0)
                            {
                                if (total.IncreasedValue > total.DiscountValue)
                                {
                                    descAcr.vAcresSubtot =
                                        Math.Abs(total.IncreasedValue - total.DiscountValue).ToDecimalFormat(2)
                                            .Replace(",", ".");
                                }
                                else if (total.IncreasedValue < total.DiscountValue)
                                {
                                    descAcr.vDescSubtot =
                                        Math.Abs(total.DiscountValue - total.IncreasedValue).ToDecimalFormat(2)
                                            .Replace(",", ".");

                                }
                            }
                            else
                            {
                                descAcr.vDescSubtot = total.DiscountValue > 0
                                    ? Math.Abs(total.DiscountValue - total.IncreasedValue).ToDecimalFormat(2)
                                        .Replace(",", ".")
                                    : null;
                                descAcr.vAcresSubtot = total.IncreasedValue > 0
                                    ? Math.Abs(total.IncreasedValue - total.DiscountValue).ToDecimalFormat(2)
                                        .Replace(",", ".")
                                    : null;
                            }

                            totalizadorSales.DescAcrEntr = descAcr;
                        }
                    }

                    // The tax total is written whenever a total is given, zero included.
                    totalizadorSales.vCFeLei12741 = total.TaxValue.ToDecimalFormat(2).Replace(",", ".");
                }

                cfe.infCFe.total = totalizadorSales;
                return true;
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(90, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Validates and normalises the emitter, writing cleaned values back into the SatCompany
        /// passed in, so the caller's object changes even when a later check fails. The CNPJ uses
        /// ValidCnpj (empty passes), the IE must be 10 to 18 characters (code 60) and the IM is
        /// optional up to 20 characters (code 87). A null emitter throws and gives code 2.
        /// </summary>
        private bool FillsEmitter(SatCompany emitter, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            try
            {
                cfe.infCFe.emit = new Emitente();
                var cnpj = emitter.Cnpj;

                result = ValidCnpj(ref cnpj);
                if (result.ResultMessage.Code == 1)
                {
                    emitter.FantasyName = CleanSpecialCharacters(emitter.FantasyName);
                    emitter.BusinessName = CleanSpecialCharacters(emitter.BusinessName);
                    emitter.Address = CleanSpecialCharacters(emitter.Address);

                    emitter.Cnpj = cnpj;
                    cfe.infCFe.emit.CNPJ = CleanCpfCnPjIeIm(emitter.Cnpj);

                    var ie = emitter.Ie;

                    result = ValidGenericString(ref ie, false, 10, 18, 60);
                    if (result.ResultMessage.Code == 1)
                    {
                        emitter.Ie = ie;
                        // Dots are removed after the length check, so "123.456.789" (11
                        // characters) passes and is written as 123456789.
                        cfe.infCFe.emit.IE = emitter.Ie.Replace(".", "");
                        var im = emitter.Im;
                        result = ValidGenericString(ref im, true, 1, 20, 87);
                        if (result.ResultMessage.Code == 1)
                        {
                            emitter.Im = im;
                            cfe.infCFe.emit.IM = emitter.Im;
                            cfe.infCFe.emit.cRegTribISSQN = emitter.TaxationIssqnCode;
                            // indRatISSQN defaults to "N" when the model leaves it null.
                            cfe.infCFe.emit.indRatISSQN = emitter.IssqnApportionmentIndicator ?? "N";
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Creates a fresh infCFe, discarding anything earlier, so it must run before the other
        /// Fills steps, which all write into cfe.infCFe. The signature is checked by ValidSignature
        /// (code 53) and the PDV number by ValidPdvNumber, which pads it to three digits; the ide
        /// CNPJ comes from _cnPjSoftwareHouse.
        /// </summary>
        private bool FillsCfeInformation(string commercialAppSignature, int pdvNumber, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            try
            {
                cfe.infCFe = new InformacoesCFe { ide = new Ide() };

                result = ValidSignature(commercialAppSignature);
                if (result.ResultMessage.Code == 1)
                {
                    cfe.infCFe.ide.signAC = commercialAppSignature;
                    var numeroCaixa = pdvNumber.ToString();

                    result = ValidPdvNumber(ref numeroCaixa);
                    if (result.ResultMessage.Code == 1)
                    {
                        cfe.infCFe.ide.numeroCaixa = numeroCaixa;
                        cfe.infCFe.ide.CNPJ = _cnPjSoftwareHouse;
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Resets infAdic to an empty object and checks the text as optional, at least 1 character,
        /// with anything over 5000 cut and cleaned (code 89).
        /// </summary>
        private bool FillsAdditionalInformation(string additionalInformation, ref CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            cfe.infCFe.infAdic = new InformacoesAdicionais();
            result = ValidGenericString(ref additionalInformation, true, 1, 5000, 89);

            return result.ResultMessage.Code == 1;
        }

        /// <summary>
        /// Runs the Fills steps in a fixed order and stops at the first one returning false; true
        /// means all passed. result carries the outcome of the last step run. FillsInDetail has no
        /// result parameter and never returns false itself, so its exceptions reach this catch as
        /// code 2.
        /// </summary>
        public bool FillsStructure(List<SatProduct> productSatList, SatConsumer consumer, SatDeliveryAddress delivery, List<SatPayment> paymentList, SatCompany emitter, SatTotal total, string commercialAppSignature, int pdvNumber, string additionalInformation, out CFeXml cfe, out SatResult result)
        {
            result = new SatResult();
            cfe = new CFeXml();
            try
            {
                if (FillsCfeInformation(commercialAppSignature, pdvNumber, ref cfe, out result))
                {
                    if (FillsEmitter(emitter, ref cfe, out result))
                    {
                        if (FulfillsConsumer(consumer, ref cfe, out result))
                        {
                            if (FillsDelivery(delivery, ref cfe, out result))
                            {
                                if (FillsInDetail(productSatList, ref cfe, _layoutVersionSat))
                                {
                                    if (FillsPayments(paymentList, ref cfe, out result))
                                    {
                                        if (FillsTotals(total, ref cfe, out result))
                                        {
                                            // For the one SatManufacturer value singled out here
                                            // the additional-information step is skipped and the
                                            // method returns true right after the totals.
                                            if (_satService.SatManufacturer != SatManufacturer.ControliD)
                                            {
                                                if (FillsAdditionalInformation(additionalInformation, ref cfe, out result)) return true;
                                            }
                                            else
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds the cancellation body: ide with the PDV number formatted as three digits (7
        /// becomes "007"), _cnPjSoftwareHouse and the signature, plus an empty dest. An empty
        /// access key returns true with only an empty Cancelamento. The access key itself is not
        /// stored here; ReturnCancelXml adds it as the chCanc attribute.
        /// </summary>
        public bool FillsStructureCancellation(string accessKey, int pdvNumber, string cpfCnpj, string commercialAppSignature,
            out Cancelamento cancellation)
        {
            cancellation = new Cancelamento();
            try
            {

                if (!string.IsNullOrEmpty(accessKey))
                {
                    cancellation.infCFe = new InformacoesCancelamento
                    {
                        ide = new IdeCancelamento { numeroCaixa = pdvNumber.ToString("000"), CNPJ = _cnPjSoftwareHouse, signAC = commercialAppSignature },
                        dest = new DestCancelamento()
                    };

                    cpfCnpj = CleanCpfCnPjIeIm(cpfCnpj);
                    // The consumer document is copied only when the layout version is below 0.07,
                    // which includes 0 before any status read; after cleaning, 11 characters go to
                    // CPF, 14 to CNPJ, and any other non-empty length returns false.
                    if (_layoutVersionSat < 0.07M)
                    {
                        if (!string.IsNullOrEmpty(cpfCnpj))
                        {
                            if (cpfCnpj.Length == 11)
                            {
                                cancellation.infCFe.dest.CPF = cpfCnpj;
                            }
                            else if (cpfCnpj.Length == 14)
                            {
                                cancellation.infCFe.dest.CNPJ = cpfCnpj;
                            }
                            else return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes the cancellation to canc.xml under a CFeCanc root, loads it back and reshapes
        /// it: the root's attributes are removed (including the xsi and xsd declarations
        /// XmlSerializer writes), chCanc with the access key is set on the root's first child, and
        /// empty emit and total elements are appended. The node at index 1 of that child is moved
        /// to the end before total is added, so if the serializer writes ide then dest the order
        /// becomes ide, emit, dest, total. Any exception returns null, which CancelSale reports as
        /// code 73.
        /// </summary>
        public async Task<XmlDocument> ReturnCancelXml(Cancelamento strCancellation, string accessKey)
        {
            var xml = new XmlDocument();
            try
            {
                // The file is written empty through the file service and awaited before the
                // StreamWriter opens the same path and overwrites it.
                await _fileService.Write("canc.xml", "");

                using (TextWriter textWriter = new StreamWriter("canc.xml"))
                {
                    var ser = new XmlSerializer(strCancellation.GetType(), new XmlRootAttribute("CFeCanc"));
                    ser.Serialize(textWriter, strCancellation);
                }

                xml.Load("canc.xml");

                var attr = xml.SelectSingleNode("CFeCanc")?.Attributes;
                if (attr != null)
                {
                    attr.RemoveAll();
                    var chCanc = xml.CreateAttribute("chCanc");
                    chCanc.Value = accessKey;
                    var attributeCollection = xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].Attributes;
                    attributeCollection?.Append(chCanc);
                }

                var nameSpace = xml.NamespaceURI;
                var emit = xml.CreateNode(XmlNodeType.Element, "emit", nameSpace);
                xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].AppendChild(emit);

                var dest = xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].ChildNodes[1];
                if (dest != null)
                {
                    xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].RemoveChild(dest);
                    xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].AppendChild(dest);
                }

                var total = xml.CreateNode(XmlNodeType.Element, "total", nameSpace);
                xml.SelectSingleNode("CFeCanc")?.ChildNodes[0].AppendChild(total);

                xml.Save("canc.xml");
            }
            catch
            {
                xml = null;
            }

            return xml;
        }

        /// <summary>
        /// Serializes the sale to venda.xml under a CFe root, reloads it and reshapes the tree the
        /// serializer produced: root attributes give way to versaoDadosEnt on infCFe, the item
        /// wrapper and the payment wrapper are flattened so det and payment entries sit directly
        /// under their parents, and some sections are moved to the end of infCFe. The saved
        /// document is returned, or null on any exception, which SendSale reports as code 73.
        /// </summary>
        public XmlDocument ReturnSaleXml(CFeXml sale)
        {
            var xml = new XmlDocument();
            try
            {
                _fileService.Write("venda.xml", "");
                using (TextWriter textWriter = new StreamWriter("venda.xml"))
                {
                    var ser = new XmlSerializer(sale.GetType(), new XmlRootAttribute("CFe"));
                    ser.Serialize(textWriter, sale);
                }

                xml.Load("venda.xml");

                var childElement = xml.ChildNodes;

                // A version of 0 becomes 0.08 and stays in the field, so later calls on this
                // instance, such as FillsStructureCancellation, also see 0.08.
                if (_layoutVersionSat == 0.0M)
                {
                    _layoutVersionSat = 0.08M;
                }

                // versaoDadosEnt is written with the invariant culture, so 0.08 appears as "0.08".
                var attr = xml.SelectSingleNode("CFe");
                if (attr?.Attributes != null)
                {
                    attr.Attributes.RemoveAll();
                    var versaoDadosEnt = xml.CreateAttribute("versaoDadosEnt");
                    versaoDadosEnt.Value = _layoutVersionSat.ToString(CultureInfo.InvariantCulture).Replace(",", ".");
                    var attributeCollection = xml.SelectSingleNode("CFe")?.ChildNodes[0].Attributes;
                    attributeCollection?.Append(versaoDadosEnt);
                }

                var stop = false;
                // Walks down from the document: each pass scans the current sibling list, and when
                // it holds no Detalhamento, steps into the first node with children (the CFe root,
                // then infCFe) and scans again.
                do
                {
                    for (var i = 0; i < childElement.Count; i++)
                    {
                        // Flattens the Detalhamento wrapper the serializer writes around the
                        // items. A det's nItem child element becomes an nItem attribute and is
                        // removed, and the first child of an obsFiscoDet element the scan reaches
                        // becomes an xCampoDet attribute. The wrapper is then detached from infCFe
                        // and its det elements are moved under infCFe in nItem order.
                        if (childElement[i].Name == "Detalhamento")
                        {
                            var childCollection = childElement[i].ChildNodes;
                            var count = childCollection.Count;
                            for (var j = 0; j < count; j++)
                            {
                                childElement[i].AppendChild(childCollection[j]);

                                if (childElement[i].ChildNodes[j].Name != "det") continue;

                                for (var l = 0; l < childElement[i].ChildNodes[j].ChildNodes.Count; l++)
                                {
                                    if (childElement[i].ChildNodes[0].ChildNodes[1].ChildNodes[l].Name != "obsFiscoDet") continue;

                                    var nitem = xml.CreateAttribute("xCampoDet");
                                    nitem.Value = childElement[i].ChildNodes[0].ChildNodes[1].ChildNodes[l].ChildNodes[0]
                                        .InnerText;
                                    var attributes = childElement[i].ChildNodes[0].ChildNodes[1].ChildNodes[l].Attributes;
                                    attributes?.Append(nitem);

                                    childElement[i].ChildNodes[0].ChildNodes[1].ChildNodes[l]
                                        .RemoveChild(childElement[i].ChildNodes[0].ChildNodes[1].ChildNodes[l].ChildNodes[0]);
                                }

                                // nItem takes the text of the det's first child element, which
                                // FillsInDetail numbered from 1; the reordering loop below reads
                                // it back as the det's first attribute.
                                var nitemFinal = xml.CreateAttribute("nItem");
                                nitemFinal.Value = childElement[i].ChildNodes[j].ChildNodes[0].InnerText;
                                var attrFinal = childElement[i].ChildNodes[j].Attributes;
                                attrFinal?.Append(nitemFinal);
                                childCollection[j].RemoveChild(childElement[i].ChildNodes[j].ChildNodes[0]);
                            }
                            // Once Detalhamento is handled, the scan breaks after this index and
                            // the outer loop ends.
                            stop = true;

                            var childCollectionTwo = childElement[i].ChildNodes;
                            // xml.ChildNodes[1].ChildNodes[0] is infCFe: the serialized file
                            // begins with an XML declaration, so CFe is the document's second
                            // child and infCFe its first.
                            xml.ChildNodes[1].ChildNodes[0].RemoveChild(childElement[i]);

                            var nItemFinal = 1;

                            var incCollection = 0;

                            // Cycles through the detached wrapper, appending the det whose first
                            // attribute equals the next expected number; each append moves that
                            // det out, so the list shrinks to zero. E.g. with dets ordered 2, 1,
                            // 3, det 1 is taken at index 1, the index wraps to 0 for det 2, then
                            // wraps again for det 3.
                            while (childCollectionTwo.Count > 0)
                            {
                                if (incCollection + 1 > childCollectionTwo.Count)
                                {
                                    incCollection = 0;
                                }
                                var nItemReference = childCollectionTwo[incCollection].Attributes;
                                if (nItemReference != null && nItemReference[0].Value == nItemFinal.ToString())
                                {
                                    xml.ChildNodes[1].ChildNodes[0].AppendChild(childCollectionTwo[incCollection]);
                                    nItemFinal++;
                                }
                                incCollection++;
                            }
                        }

                        // total and infAdic, when the scan meets them, are detached and appended
                        // again at the end of infCFe.
                        if (childElement[i].Name == "total")
                        {
                            var total = childElement[i];
                            xml.ChildNodes[1].ChildNodes[0].RemoveChild(childElement[i]);
                            xml.ChildNodes[1].ChildNodes[0].AppendChild(total);
                        }

                        // Lifts payment entries out of the list wrapper that is pgto's first
                        // child: each of its children is appended to pgto, the emptied wrapper is
                        // removed, and pgto moves to the end of infCFe. E.g.
                        // <pgto><W><MP/><MP/></W></pgto> becomes <pgto><MP/><MP/></pgto>.
                        if (childElement[i].Name == "pgto")
                        {
                            var pgto = childElement[i].ChildNodes;

                            var countPgto = pgto[0].ChildNodes.Count;

                            for (var j = 0; j < countPgto; j++)
                            {
                                var childPgto = pgto[0].ChildNodes;
                                if (childPgto.Count > 0)
                                {
                                    childElement[i].AppendChild(childPgto[0]);
                                }
                            }

                            childElement[i].RemoveChild(pgto[0]);

                            var nodePagto = childElement[i];
                            xml.ChildNodes[1].ChildNodes[0].AppendChild(nodePagto);
                        }

                        if (childElement[i].Name == "infAdic")
                        {
                            var infAdc = childElement[i];
                            xml.ChildNodes[1].ChildNodes[0].RemoveChild(childElement[i]);
                            xml.ChildNodes[1].ChildNodes[0].AppendChild(infAdc);
                        }

                        if (stop)
                        {
                            break;
                        }
                    }

                    if (!stop)
                    {
                        for (var k = 0; k < childElement.Count; k++)
                        {
                            if (childElement[k].HasChildNodes)
                            {
                                childElement = childElement[k].ChildNodes;
                                break;
                            }
                        }
                    }
                } while (!stop);

                xml.Save("venda.xml");
            }
            catch
            {
                xml = null;
            }

            return xml;
        }

        /// <summary>
        /// Pulls totals out of the returned CFe text by plain substring search, not XML parsing, so
        /// it depends on exact tag adjacency and spelling. Numbers are parsed with the invariant
        /// culture, so the dot decimals in the XML read the same on any machine. Any exception is
        /// swallowed: fields filled so far are returned and the rest keep their defaults.
        /// </summary>
        private SatFileReturnCFe ReturnTotalCFeValues(string sale)
        {
            var informationReturn = new SatFileReturnCFe { Payments = new List<SatPaymentReturn>() };
            var result = new SatResult();
            try
            {

                const string subString = "</vICMS><vProd>";
                const string subStringTwo = "</vProd><vDesc>";
                // A marker at index 0 counts as missing. With both found, the text between the end
                // of the first and the start of the second is parsed, e.g.
                // "</vICMS><vProd>12.50</vProd><vDesc>" gives ItemsTotalValue 12.50.
                var posA = sale.IndexOf(subString, StringComparison.Ordinal);
                var posB = sale.IndexOf(subStringTwo, StringComparison.Ordinal);
                var tamPalavra = subString.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.ItemsTotalValue =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringThree = "<ICMSTot><vICMS>";
                const string subStringFour = "</vICMS><vProd>";
                posA = sale.IndexOf(subStringThree, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringFour, StringComparison.Ordinal);
                tamPalavra = subStringThree.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.IcmValue =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringFive = "</vProd><vDesc>";
                const string subStringSix = "</vDesc><vPIS>";
                posA = sale.IndexOf(subStringFive, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringSix, StringComparison.Ordinal);
                tamPalavra = subStringFive.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.DiscountValue =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                // These tags are matched at their first occurrence anywhere in the text; one
                // absent from the reply leaves its field at the default.
                const string subStringSeven = "<vDescSubtot>";
                const string subStringHeight = "</vDescSubtot>";
                posA = sale.IndexOf(subStringSeven, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringHeight, StringComparison.Ordinal);
                tamPalavra = subStringSeven.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.AverageDiscount =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringNine = "<vOutro>";
                const string subStringTen = "</vOutro>";
                posA = sale.IndexOf(subStringNine, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringTen, StringComparison.Ordinal);
                tamPalavra = subStringNine.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.IncreasedValue =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringEleven = "<vAcresSubtot>";
                const string subStringTwelve = "</vAcresSubtot>";
                posA = sale.IndexOf(subStringEleven, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringTwelve, StringComparison.Ordinal);
                tamPalavra = subStringEleven.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.IncreasedAverage =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringThirteenteen = "<vCFe>";
                const string subStringFourteen = "</vCFe>";
                posA = sale.IndexOf(subStringThirteenteen, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringFourteen, StringComparison.Ordinal);
                tamPalavra = subStringThirteenteen.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.CfeTotal =
                        Convert.ToDecimal(sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                // arq runs from <total> up to, not including, </total>. The PIS and COFINS totals
                // below are searched only there, so the same tags inside items are not matched. A
                // reply without <total> makes Substring throw, ending the parse.
                var arq = sale.Substring(sale.IndexOf("<total>", StringComparison.Ordinal),
                    sale.IndexOf("</total>", StringComparison.Ordinal) - sale.IndexOf("<total>", StringComparison.Ordinal));

                const string subStringFifteen = "<vPISST>";
                const string subStringSixteen = "</vPISST>";
                posA = arq.IndexOf(subStringFifteen, StringComparison.Ordinal);
                posB = arq.IndexOf(subStringSixteen, StringComparison.Ordinal);
                tamPalavra = subStringFifteen.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.PisStValue =
                        Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringSeventeen = "<vPIS>";
                const string subStringEighteen = "</vPIS>";
                posA = arq.IndexOf(subStringSeventeen, StringComparison.Ordinal);
                posB = arq.IndexOf(subStringEighteen, StringComparison.Ordinal);

                tamPalavra = subStringSeventeen.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.PisValue =
                        Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringNineteen = "<vCOFINSST>";
                const string subStringTwenty = "</vCOFINSST>";
                posA = arq.IndexOf(subStringNineteen, StringComparison.Ordinal);
                posB = arq.IndexOf(subStringTwenty, StringComparison.Ordinal);
                tamPalavra = subStringNineteen.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.CofinsStValue =
                        Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                const string subStringTwentyOne = "<vCOFINS>";
                const string subStringTwentyTwo = "</vCOFINS>";
                posA = arq.IndexOf(subStringTwentyOne, StringComparison.Ordinal);
                posB = arq.IndexOf(subStringTwentyTwo, StringComparison.Ordinal);
                tamPalavra = subStringTwentyOne.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.CofinsValue =
                        Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                }

                // The digest is searched in the whole text and kept as a string.
                const string subStringTwentyThree = "<DigestValue>";
                const string subStringTwentyFour = "</DigestValue>";
                posA = sale.IndexOf(subStringTwentyThree, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringTwentyFour, StringComparison.Ordinal);
                tamPalavra = subStringTwentyThree.Length;
                if (posA > 0 && posB > 0)
                {
                    informationReturn.DigestValue = sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra));
                }

                if (arq.IndexOf("<ISSQNtot>", StringComparison.Ordinal) > 0)
                {
                    const string subStringTwentyFive = "<vBC>";
                    const string subStringTwentySix = "</vBC>";

                    arq = arq.Substring(arq.IndexOf("<ISSQNtot", StringComparison.Ordinal));
                    posA = arq.IndexOf(subStringTwentyFive, StringComparison.Ordinal);
                    posB = arq.IndexOf(subStringTwentySix, StringComparison.Ordinal);
                    tamPalavra = subStringTwentyFive.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                    const string issqnSubStringTwentyFour = "<vISS>";
                    const string issqnSubStringTwentyFive = "</vISS>";
                    posA = arq.IndexOf(issqnSubStringTwentyFour, StringComparison.Ordinal);
                    posB = arq.IndexOf(issqnSubStringTwentyFive, StringComparison.Ordinal);
                    tamPalavra = issqnSubStringTwentyFour.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                    const string subStringTwentySeven = "<vPIS>";
                    const string subStringTwentyEight = "</vPIS>";
                    posA = arq.IndexOf(subStringTwentySeven, StringComparison.Ordinal);
                    posB = arq.IndexOf(subStringTwentyEight, StringComparison.Ordinal);
                    tamPalavra = subStringTwentySeven.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                    const string subStringTwentyNine = "<vCOFINS>";
                    const string subStringTrinta = "</vCOFINS>";
                    posA = arq.IndexOf(subStringTwentyNine, StringComparison.Ordinal);
                    posB = arq.IndexOf(subStringTrinta, StringComparison.Ordinal);
                    tamPalavra = subStringTwentyNine.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                    const string subStringTrintaEUm = "<vPISST>";
                    const string subStringTrintaEDois = "</vPISST>";
                    posA = arq.IndexOf(subStringTrintaEUm, StringComparison.Ordinal);
                    posB = arq.IndexOf(subStringTrintaEDois, StringComparison.Ordinal);
                    tamPalavra = subStringTrintaEUm.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                    const string subStringTrintaETres = "<vCOFINSST>";
                    const string subStringTrintaEQuatro = "</vCOFINSST>";
                    posA = arq.IndexOf(subStringTrintaETres, StringComparison.Ordinal);
                    posB = arq.IndexOf(subStringTrintaEQuatro, StringComparison.Ordinal);
                    tamPalavra = subStringTrintaETres.Length;
                    if (posA > 0 && posB > 0)
                    {
                        informationReturn.IssCbValue =
                            Convert.ToDecimal(arq.Substring((posA + tamPalavra), (posB - posA - tamPalavra)), CultureInfo.InvariantCulture);
                    }
                }

                // The pgto block, tags included, is cut out and parsed on its own. Every child but
                // the last is read as a payment, with the first grandchild's text as the method
                // code and the second's as the value; the last child's text becomes Change on the
                // final payment. E.g. <pgto><MP>..</MP><MP>..</MP><vTroco>1.50</vTroco></pgto>
                // gives two payments, the second with Change 1.50.
                const string subStringTrintaECinco = "<pgto>";
                const string subStringTrintaESeis = "</pgto>";
                posA = sale.IndexOf(subStringTrintaECinco, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringTrintaESeis, StringComparison.Ordinal);
                tamPalavra = subStringTrintaESeis.Length;
                if (posA > 0 && posB > 0)
                {
                    var pgto = sale.Substring(posA, posB - posA + tamPalavra);

                    // XmlResolver is null so loading resolves no external resources.
                    var xmlDoc = new XmlDocument { XmlResolver = null };
                    xmlDoc.LoadXml(pgto);

                    var node = xmlDoc.ChildNodes[0].ChildNodes;

                    for (var counter = 0; counter < node.Count - 1; counter++)
                    {
                        var payment = new SatPaymentReturn
                        {
                            Description = PaymentFormNameReturn(node[counter].ChildNodes[0].ChildNodes[0].Value),
                            Value = Convert.ToDecimal(node[counter].ChildNodes[1].ChildNodes[0].Value, CultureInfo.InvariantCulture)
                        };
                        if (counter + 1 == node.Count - 1)
                            payment.Change = Convert.ToDecimal(node[counter + 1].ChildNodes[0].Value, CultureInfo.InvariantCulture);
                        informationReturn.Payments.Add(payment);
                    }
                }

                const string subStringTrintaESete = "<pgto>";
                const string subStringTrintaEOito = "</pgto>";
                posA = sale.IndexOf(subStringTrintaESete, StringComparison.Ordinal);
                posB = sale.IndexOf(subStringTrintaEOito, StringComparison.Ordinal);
                tamPalavra = subStringTrintaEOito.Length;
                if (posA > 0 && posB > 0)
                {
                    var retornoInfoFisco = sale.Substring((posA + tamPalavra), (posB - posA - tamPalavra));
                    informationReturn.FiscoInformation = retornoInfoFisco.Contains("xTexto") ? "" : retornoInfoFisco;
                }

            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, "ReturnTotalCFeValues" + ex.Message);
            }
            return informationReturn;
        }

        /// <summary>
        /// Maps a two-digit payment code (01 to 05, 10 to 13, 99) back to a SatPaymentMethod name;
        /// any other code, null included, gives an empty string.
        /// </summary>
        private static string PaymentFormNameReturn(string number)
        {
            var name = "";
            switch (number)
            {
                case "01":
                    {
                        name = SatPaymentMethod.DINHEIRO.ToString();
                        break;
                    }
                case "02":
                    {
                        name = SatPaymentMethod.CHEQUE.ToString();
                        break;
                    }
                case "03":
                    {
                        name = SatPaymentMethod.CARTAO_DE_CREDITO.ToString();
                        break;
                    }
                case "04":
                    {
                        name = SatPaymentMethod.CARTAO_DE_DEBITO.ToString();
                        break;
                    }
                case "05":
                    {
                        name = SatPaymentMethod.CREDITO_LOJA.ToString();
                        break;
                    }
                case "10":
                    {
                        name = SatPaymentMethod.VALE_ALIMENTACAO.ToString();
                        break;
                    }
                case "11":
                    {
                        name = SatPaymentMethod.VALE_REFEICAO.ToString();
                        break;
                    }
                case "12":
                    {
                        name = SatPaymentMethod.VALE_PRESENTE.ToString();
                        break;
                    }
                case "13":
                    {
                        name = SatPaymentMethod.VALE_COMBUSTIVEL.ToString();
                        break;
                    }
                case "99":
                    {
                        name = SatPaymentMethod.OUTROS.ToString();
                        break;
                    }
            }
            return name;
        }

        /// <summary>
        /// Decodes the pipe-separated reply of a sale or cancellation into SatCoupons. Exactly six
        /// fields are required, otherwise false: Base64 CFe, emission timestamp, query key, total,
        /// consumer document and QR signature. The decoded CFe feeds ReturnTotalCFeValues, whose
        /// ICMS, PIS and COFINS totals are copied up. Digest and session number go to the Cancelled
        /// fields when isCancel is true and to the sale fields otherwise. Any exception, such as
        /// invalid Base64 or an empty reply, returns false.
        /// </summary>
        private bool ReadReturnSaleCancellation(string additionalInformation, int sessionNumber, bool isCancel, out SatCoupons informationReturn)
        {
            informationReturn = new SatCoupons();
            try
            {
                // For the one manufacturer named in this check, a single leading and a single
                // trailing pipe are removed so the split yields exactly the six fields.
                if (_manufacturer.ToLower() == "kriptus")
                {
                    if (additionalInformation[0].ToString() == "|") additionalInformation = additionalInformation.Remove(0, 1);
                    if (additionalInformation[additionalInformation.Length -1].ToString() == "|") additionalInformation = additionalInformation.Remove(additionalInformation.Length -1, 1);
                }
                var informations = additionalInformation.Split('|');
                if (informations.Length == 6)
                {
                    // The Base64 payload is decoded as UTF-8 into ReturnedFile.
                    var modelToDecode = Convert.FromBase64String(informations[0]);
                    informationReturn.ReturnedFile = Encoding.UTF8.GetString(modelToDecode);
                    informationReturn.EmissionDate = DateFormat(informations[1], "/");
                    // The first three characters of the query-key field are dropped.
                    informationReturn.QueryKey = informations[2].Substring(3);
                    informationReturn.CfeTotalValue = Convert.ToDecimal(informations[3], CultureInfo.InvariantCulture);
                    informationReturn.ConsumerCpfCnpj = informations[4];
                    informationReturn.QrCodeSignature = informations[5];
                    // CfeNumber is the first six of the key's last thirteen characters as returned
                    // by GetRight, e.g. a key ending ABCDEFGHIJKLM gives ABCDEF.
                    informationReturn.CfeNumber = informationReturn.QueryKey.GetRight(13).Substring(0, 6);
                    informationReturn.FileReturn = ReturnTotalCFeValues(informationReturn.ReturnedFile);
                    informationReturn.IcmValue = informationReturn.FileReturn.IcmValue;
                    informationReturn.PisValue = informationReturn.FileReturn.PisValue;
                    informationReturn.CofinsValue = informationReturn.FileReturn.CofinsValue;
                    if (isCancel)
                    {
                        informationReturn.CancelledDigestValue = informationReturn.FileReturn.DigestValue;
                        informationReturn.CancelledSessionNumber = sessionNumber;
                    }
                    else
                    {
                        informationReturn.DigestValue = informationReturn.FileReturn.DigestValue;
                        informationReturn.SessionNumber = sessionNumber;
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same rule as ValidSignatureAc: non-empty and at most 344 characters, else code 53.
        /// </summary>
        private static SatResult ValidSignature(string signature)
        {
            var result = new SatResult { ResultMessage = ReturnMessageTable.ReturnMessage(1, "") };

            if (string.IsNullOrEmpty(signature) || signature.Length > 344)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(53, "");
            }

            return result;
        }

        /// <summary>
        /// Decodes a raw ANSI string pointer from the device library into a SatResult. The text is
        /// split on '|': one field, or two with the first equal to ERRO in any case, gives code 12.
        /// Otherwise field 1 is numeroSessao, one more field is skipped when haveCccc is true, and
        /// the next is codigoRetorno. Exceptions become code 2.
        /// </summary>
        private static void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result)
        {
            result = new SatResult();
            try
            {
                var returnOriginal = Marshal.PtrToStringAnsi(returnPtr);
                if (returnOriginal != null)
                {
                    // The ANSI-decoded text is turned back into bytes with the default code page
                    // and re-read as UTF-8, so UTF-8 text from the library regains its accented
                    // characters where the default code page is single-byte.
                    var utf8ReturnOriginal = Encoding.Default.GetBytes(returnOriginal);
                    var returnString = Encoding.UTF8.GetString(utf8ReturnOriginal);
                    var returnArray = returnString.Split('|');
                    if (returnArray.Length == 1)
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        return;
                    }

                    if (returnArray.Length == 2)
                    {
                        if (returnArray[0].ToUpper() == "ERRO")
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                            return;
                        }
                    }

                    var i = 0;
                    returnString = returnString.Remove(0, (returnArray[i].Length) + 1);

                    var numeroSessao = returnArray[++i];
                    returnString = returnString.Remove(0, numeroSessao.Length + 1);

                    if (haveCccc)
                    {
                        var cc = returnArray[++i];
                        returnString = returnString.Remove(0, cc.Length + 1);
                    }

                    var codigoRetorno = returnArray[++i];
                    var length = codigoRetorno.Length + 1;
                    returnString = returnString.Length >= length ? returnString.Remove(0, length) : returnString.Remove(0, returnString.Length);

                    // numeroSessao equal to one of 04000 to 18000 in steps of 1000 gives code 1;
                    // any other value becomes the code itself with codigoRetorno as its message,
                    // e.g. "123|06001|Fail" gives code 6001 and message Fail.
                    if (numeroSessao == "04000" ||
                        numeroSessao == "05000" ||
                        numeroSessao == "06000" ||
                        numeroSessao == "07000" ||
                        numeroSessao == "08000" ||
                        numeroSessao == "09000" ||
                        numeroSessao == "10000" ||
                        numeroSessao == "11000" ||
                        numeroSessao == "12000" ||
                        numeroSessao == "13000" ||
                        numeroSessao == "14000" ||
                        numeroSessao == "15000" ||
                        numeroSessao == "16000" ||
                        numeroSessao == "17000" ||
                        numeroSessao == "18000")
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                    }
                    else
                    {
                        result.ResultMessage.Code = Convert.ToInt32(numeroSessao);
                        result.ResultMessage.Message = codigoRetorno;
                    }

                    // When more fields follow codigoRetorno, the next two are the warning code and
                    // the warning text.
                    if (returnArray.Length > i + 1)
                    {
                        var warning = returnArray[++i];
                        returnString = returnString.Remove(0, warning.Length + 1);

                        var warningMessage = returnArray[++i];

                        // A warning is recorded only if either warning field has content. A
                        // blank warning code leaves the code unset; a non-numeric one throws and
                        // overwrites the result with code 2.
                        if (!string.IsNullOrEmpty(warning.Trim()) || !string.IsNullOrEmpty(warningMessage.Trim()))
                        {
                            if (!string.IsNullOrEmpty(warning.Trim()))
                                result.WarningMessage.Code = Convert.ToInt32(warning);
                            result.WarningMessage.Message = warningMessage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Full sale: the status query runs first so _layoutVersionSat matches the device before
        /// the XML is built, then the structure is filled, serialized, sent with a fresh session
        /// number and its reply decoded into coupon. A failing Fills step returns that step's
        /// result, a null XML gives code 73, and a device code other than 1 is returned as the
        /// device gave it. Configuration must be set beforehand.
        /// </summary>
        public SatResult SendSale(List<SatProduct> products, SatConsumer consumer, SatDeliveryAddress deliveryAddress, List<SatPayment> payments,
                                     SatCompany emitter, SatTotal total, string information, out SatCoupons coupon)
        {
            coupon = new SatCoupons();
            
            ConsultStatus(out var status);
            StructureFolders(true, _manufacturer);
            // The status version replaces the field only when present and positive; otherwise the
            // earlier value, or 0, stays.
            if (!string.IsNullOrEmpty(status?.LayoutVersion) && Convert.ToDecimal(status.LayoutVersion) > 0.0M)
            {
                _layoutVersionSat = Convert.ToDecimal(status.LayoutVersion);
            }

            if (FillsStructure(products,
                               consumer,
                               deliveryAddress,
                               payments,
                               emitter,
                               total,
                               Configuration.CommercialApplicationSignature,
                               Convert.ToInt32(Configuration.PdvNumber),
                               information,
                               out CFeXml cfe,
                               out var result))
            {
                var xml = ReturnSaleXml(cfe);
                if (xml != null)
                {
                    var sessionNumber = SessionNumber();
                    result = _satService.SubmitSaleData(sessionNumber,
                                                        Configuration.ActivationCode,
                                                        xml.InnerXml,
                                                        out var statusInformation);
                    if (result.ResultMessage.Code == 1)
                    {
                        // When the reply cannot be decoded, the device's code 1 result is still
                        // returned and coupon holds only what was filled before the failure.
                        if (ReadReturnSaleCancellation(statusInformation, sessionNumber, false, out coupon))
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                        }
                    }
                }
                else
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(73, "");
                }
            }
            StructureFolders(false, _manufacturer);

            return result;
        }

        /// <summary>
        /// Cancels by access key, prefixing "CFe" to it first, so callers pass the key without that
        /// prefix. An empty key returns the unfilled new SatResult and never contacts the device. A
        /// false from FillsStructureCancellation gives 74, a null XML 73, and after a device code 1
        /// the reply is decoded with isCancel true, giving 1 when decoding works and 2 when not.
        /// The layout version is not refreshed here, so the consumer-document rule uses whatever
        /// version earlier calls left.
        /// </summary>
        public SatResult CancelSale(string accessKey, string clientCpfCnpj, out SatCoupons informationCFe)
        {
            var result = new SatResult();
            informationCFe = new SatCoupons();
            StructureFolders(true, _manufacturer);
            try
            {
                if (!string.IsNullOrEmpty(accessKey))
                {
                    accessKey = "CFe" + accessKey;

                    if (FillsStructureCancellation(accessKey,
                                                   Convert.ToInt32(Configuration.PdvNumber),
                                                   clientCpfCnpj,
                                                   Configuration.CommercialApplicationSignature,
                                                   out var cancellation))
                    {
                        // The async builder is waited on synchronously; its own catch turns
                        // failures into null.
                        var xml = ReturnCancelXml(cancellation, accessKey).GetAwaiter().GetResult();
                        if (xml != null)
                        {
                            var sessionNumber = SessionNumber();
                            result = _satService.CancelLastSale(sessionNumber,
                                                                Configuration.ActivationCode,
                                                                accessKey,
                                                                xml.InnerXml,
                                                                out var statusInformation);
                            if (result.ResultMessage.Code == 1)
                            {
                                result.ResultMessage = ReturnMessageTable.ReturnMessage((ReadReturnSaleCancellation(
                                                                                            statusInformation,
                                                                                            sessionNumber,
                                                                                            true,
                                                                                            out informationCFe))
                                                                                        ? 1
                                                                                        : 2,
                                                                                        "");
                            }
                        }
                        else
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(73, "");
                        }
                    }
                    else
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(74, "");
                    }
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, "CancelSale" + ex.Message);
            }
            StructureFolders(false, _manufacturer);

            return result;
        }

        /// <summary>
        /// Reads the device's operational status into SatStatus and refreshes _layoutVersionSat.
        /// CheckDll must pass before the device is called. The reply is split on '|' and fields 0
        /// to 21 are read by position, with an optional field 22 as the operation state; fields 18
        /// to 21 go through DateFormat with "-". A reply with fewer fields throws on indexing and
        /// ends as code 2; a device code other than 1 becomes code 12.
        /// </summary>
        public SatResult ConsultStatus(out SatStatus status)
        {
            var result = new SatResult();
            status = new SatStatus();
            StructureFolders(true, _manufacturer);
            try
            {
                // With no configuration the method reports code 1 and an empty status without
                // calling the device.
                if (Configuration == null)
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                }
                else
                {
                    result = CheckDll();
                    if (result.ResultMessage.Code == 1)
                    {
                        var statusInformation = "";

                        // For the activation code equal to the literal here, the query runs on a
                        // worker thread while this thread sleeps in one-second steps for up to ten
                        // seconds; if the wait runs out, result is forced to code 1 and the worker
                        // is aborted.
                        if (Configuration.ActivationCode == "123456789")
                        {
                            int count = 0;
                            Thread writeSendCOM = new Thread(() =>
                            {
                                result = _satService.ConsultOperationalStatus(SessionNumber(), Configuration.ActivationCode, out statusInformation);
                                count = 10;
                            });
                            writeSendCOM.Start();
                            // A finished worker sets count to 10, so the next increment makes it
                            // 11, the count == 10 test is skipped and the worker's result stands;
                            // otherwise the tenth sleep brings count to exactly 10 and forces code
                            // 1.
                            while (count < 10)
                            {
                                Thread.Sleep(1000);
                                count++;
                                if (count == 10)
                                {
                                    result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                                }
                            }
                            writeSendCOM.Abort();
                        }
                        else
                        {
                            result = _satService.ConsultOperationalStatus(SessionNumber(),
                            Configuration.ActivationCode,
                            out statusInformation);
                        }
                        

                        // For the one manufacturer named in this check, a single leading pipe is
                        // removed so the serial number lands in field 0.
                        if (_manufacturer.ToLower() == "kriptus")
                        {
                            if (statusInformation[0].ToString() == "|") statusInformation = statusInformation.Remove(0, 1);
                        }

                        if (result.ResultMessage.Code == 1)
                        {
                            var split = statusInformation?.Split('|');
                            if (split != null && split.Length != 0)
                            {
                                status.SerialNumber = split[0];
                                status.LanType = split[1];
                                status.LanIp = split[2];
                                status.LanMac = split[3];
                                status.LanMask = split[4];
                                status.LanGw = split[5];
                                status.LanDns1 = split[6];
                                status.LanDns2 = split[7];
                                status.LanStatus = split[8];
                                status.BatteryLevel = split[9];
                                status.TotalMemory = split[10];
                                status.UsedMemory = split[11];
                                status.CurrentDateTime = split[12];
                                status.SbVersion = split[13];
                                status.LayoutVersion = split[14];
                                status.LastCFe = split[15];
                                status.InitialList = split[16];
                                status.FinalList = split[17];
                                status.LastSefazCfeDateTime = DateFormat(split[18], "-");
                                status.LastSefazDateTime = DateFormat(split[19], "-");
                                status.Certificate = DateFormat(split[20], "-");
                                status.CertificateDue = DateFormat(split[21], "-");
                                // Field 22, when present, is parsed as an integer and cast to
                                // SatOperationState; when absent, the state is the enum's 0 value.
                                var pos = split.Length > 22 ? Convert.ToInt32(split[22]) : 0;
                                status.OperationState = (SatOperationState)pos;
                                status.LayoutVersion = status.LayoutVersion.Replace('.', ',');
                                decimal.TryParse(status.LayoutVersion, out _layoutVersionSat);
                                result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                            }
                        }
                        else
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

            StructureFolders(false, _manufacturer);

            return result;
        }

        /// <summary>
        /// Gives the caller a copy of the current configuration through CopyInstance, or code 72
        /// when none is set; it also refreshes _manufacturer from the service.
        /// </summary>
        public SatResult ConfigureSat(out SatConfiguration cfg)
        {
            cfg = new SatConfiguration();
            var result = new SatResult();
            _manufacturer = _satService.SatManufacturer.ToString();

            try
            {
                if (Configuration == null)
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(72, "");
                }
                else
                {
                    Configuration.CopyInstance(cfg);
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Asks the device to update its software with a fresh session number and decodes the
        /// returned string pointer with ReturnTreatment, without the extra field (haveCccc false).
        /// </summary>
        public SatResult UpgradeSoftware()
        {
            var result = new SatResult();
            
            try
            {
                if (Configuration == null)
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(72, "");
                }
                else
                {
                    var returnString = _satService.UpdateSatSoftware(SessionNumber(), Configuration.ActivationCode);
                    ReturnTreatment(returnString, false, out result);
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Pings the device with a fresh session number and returns its result; the reply text is
        /// discarded.
        /// </summary>
        public SatResult ConsultSat()
        {
            var result = new SatResult();

            try
            {
                if (Configuration == null)
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(72, "");
                }
                else
                {
                    result = _satService.ConsultSat(SessionNumber(), out _);
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Validates and stores the settings the device calls depend on. Configuration is replaced
        /// before any check, so a failed call leaves a partly filled one. Checks stop at the first
        /// failure: activation code 8 to 32 characters (code 18), signature (53), PDV number 1 to
        /// 999 (59), decimal places 2 or 3 (86). The PDV number is stored padded, e.g. "5" as
        /// "005". A non-empty cnpjSoftwareHouse is applied before the checks and kept even if they
        /// fail.
        /// </summary>
        public virtual SatResult ConfigureSat(string activationCode, string signatureAc, string pdvNumber, SatRoundingRule iat, int decimalPlaceNumber, string cnpjSoftwareHouse = null)
        {
            var result = new SatResult();
            Configuration = new SatConfiguration();
            _manufacturer = _satService.SatManufacturer.ToString();

            try
            {
                if (!string.IsNullOrEmpty(cnpjSoftwareHouse))
                {
                    _cnPjSoftwareHouse = cnpjSoftwareHouse;
                }

                // The length test is true only for 8 to 32 characters; with a null code the lifted
                // comparison is false, so null falls to code 18.
                var len = activationCode?.Length > 7 && activationCode.Length < 33;

                if (!string.IsNullOrEmpty(activationCode) & len)
                {
                    Configuration.ActivationCode = activationCode;
                    if (ValidSignatureAc(signatureAc).ResultMessage.Code == 1)
                    {
                        Configuration.CommercialApplicationSignature = signatureAc;
                        if (ValidPdvNumber(ref pdvNumber).ResultMessage.Code == 1)
                        {
                            Configuration.PdvNumber = pdvNumber;
                            if (decimalPlaceNumber == 2 || decimalPlaceNumber == 3)
                            {
                                Configuration.DecimalPlaceNumber = decimalPlaceNumber;
                                Configuration.RoundingIndicator = iat;
                                result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                            }
                            else
                            {
                                result.ResultMessage = ReturnMessageTable.ReturnMessage(86, "");
                            }
                        }
                        else
                        {
                            result.ResultMessage = ReturnMessageTable.ReturnMessage(59, "");
                        }
                    }
                    else
                    {
                        result.ResultMessage = ReturnMessageTable.ReturnMessage(53, "");
                    }
                }
                else
                {
                    result.ResultMessage = ReturnMessageTable.ReturnMessage(18, "");
                }
            }
            catch (Exception ex)
            {
                result.ResultMessage = ReturnMessageTable.ReturnMessage(2, "ConfigureSat" + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Reports the FileVersion of the device library named by _satService.Dll, looked up in
        /// Directory.GetCurrentDirectory() after StructureFolders(true). A missing file returns the
        /// fresh result with dllVersion left empty and no failure code.
        /// </summary>
        public SatResult ReadDllVersion(out string dllVersion)
        {
            var retorno = new SatResult();
            dllVersion = "";
            StructureFolders(true, _manufacturer);
            try
            {
                var appPath = Directory.GetCurrentDirectory();
                var diretoryFile = appPath + "\\" + _satService.Dll;
                var fileExist = File.Exists(diretoryFile);
                if (fileExist)
                {
                    var versionInFile = FileVersionInfo.GetVersionInfo(appPath + "\\" + _satService.Dll);
                    dllVersion = versionInFile.FileVersion;
                    retorno.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                }
            }
            catch (Exception ex)
            {
                retorno.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }
            StructureFolders(false, _manufacturer);

            return retorno;
        }

        /// <summary>
        /// Checks that the device library and every dependent library the service lists exist in
        /// the executing assembly's folder, not the manufacturer subfolder. A missing main library
        /// gives code 69 naming it in the message after the producer line; otherwise a missing
        /// dependent gives 69 naming a dependent; all present gives code 1.
        /// </summary>
        public SatResult CheckDll()
        {
            var retorno = new SatResult();

            try
            {
                var fileName = _satService.Dll;
                var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var fileExist = File.Exists(directory + "\\" + fileName);
                var childExist = true;
                string childNotFound = null;
                if (_satService.DependentsDlls?.Any() ?? false)
                {
                    foreach (var childName in _satService.DependentsDlls)
                    {
                        var childExists = File.Exists(directory + "\\" + childName);
                        if (!childExists)
                        {
                            childNotFound = childName + " ,";
                            childExist = false;
                        }
                    }
                }

                var messageFile = "\nProducer: " + _manufacturer + "\nArchive ";
                if (!fileExist)
                {
                    messageFile += fileName;
                    retorno.ResultMessage = ReturnMessageTable.ReturnMessage(69, messageFile);
                }
                else if (!childExist)
                {
                    // childNotFound ends with " ,", which is cut off before it is appended, e.g.
                    // "b.dll ," becomes "b.dll".
                    if (childNotFound.Length > 2)
                    {
                        childNotFound = childNotFound.Substring(0, childNotFound.Length - 2);
                    }
                    messageFile += childNotFound;
                    retorno.ResultMessage = ReturnMessageTable.ReturnMessage(69, messageFile);
                }
                else
                {
                    retorno.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
                }

            }
            catch (Exception ex)
            {
                retorno.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
            }

            return retorno;
        }
    }
}
