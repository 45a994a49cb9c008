/*
 * Talks to a remote NFC-e HTTP service to issue and cancel consumer fiscal documents, and maps the
 * service's JSON replies onto FiscalResult. CompleteSale turns a FiscalSale into a
 * PacoteEnvioRequest with FillsForNfceSale and posts it up to three times. It then hands a
 * successful reply to the file service's SaveXml and reads the ICMS, PIS and COFINS totals from
 * the sent XML with ReturnTotalCFeValues. CancelSale posts an access key with a similar
 * three-attempt loop. Both build their endpoint from the static ServiceAddress, which every
 * instance shares. They catch all exceptions and report Code 1 for success, Code 0 for a
 * service-reported error and Code -1 for communication or unexpected failures.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Application.Services;
using Draberix.Fiscal.NFCe.Infrastructure.Model;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Extensions;

namespace Draberix.Fiscal.NFCe.Infrastructure.Services
{
    public class NfceService : IFiscalService
    {
        /// <summary>
        /// Read only by CompleteSale, to persist a successful reply and obtain the XML stored back
        /// as xmlRetorno.
        /// </summary>
        private readonly IFiscalFileService _fileService;
        private readonly IDiscountAdditionSplitResource _discountAdditionSplitResource;
        public NfceService(FiscalConfiguration fiscalConfiguration, IFiscalFileService fileService, IDiscountAdditionSplitResource discountAdditionSplitResource)
        {
            _fileService = fileService;
            _discountAdditionSplitResource = discountAdditionSplitResource;
            FiscalConfiguration = fiscalConfiguration;
        }

        /// <summary>
        /// Set once in the constructor. The methods here take their configuration as a parameter
        /// and do not read this property.
        /// </summary>
        public FiscalConfiguration FiscalConfiguration { get; }

        /// <summary>
        /// Base address of the NFC-e service (scheme, host and port, no trailing slash).
        /// </summary>
        public static string ServiceAddress { get; set; } = "https://fiscal-service.example";
        
        /// <summary>
        /// Returns a FiscalResult instead of throwing. The cancellation body is built from the
        /// configuration argument and accessKey.
        /// </summary>
        public async Task<FiscalResult> CancelSale(FiscalCompany company, FiscalConfiguration configuration, string accessKey, string clientCpfCnPj, bool isNetworkService = false)
        {
            FiscalResult response = null;
            try
            {
                // Attempt counter capping the loop below at three posts.
                var count = 0;
                var client = new RestClient(ServiceAddress + "/api/nfce/CancelamentoNFCe");

                var request = new RestRequest();
                // Replaced by the parsed error body on each failed attempt. A null result from
                // deserializing an empty body makes the fallback message below throw into the
                // catch.
                var responseError = new ApiResponseError();
                request.Method = Method.POST;
                // The anonymous body is attached once and the same request is resent on every
                // attempt.
                request.AddJsonBody(new
                {
                    CompanyId = configuration.CompanyId,
                    CodPdv = configuration.PdvNumber,
                    ChaveAcesso = accessKey
                });

                // Loops until three attempts have been made or a Code 1 result exists, so a Code 0
                // reply is retried too. A non-OK attempt does not clear an earlier parsed result.
                // For example, a Code 0 reply followed by two non-OK statuses still returns that
                // Code 0 result.
                while (count < 3 && (response == null || response.Code != 1))
                {
                    var result = await client.ExecuteAsync(request);
                    // Any status other than 200 counts as a failed attempt. It waits half a second
                    // before the next try and keeps the parsed error body for the fallback
                    // message.
                    if (result.StatusCode != HttpStatusCode.OK)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.5));
                        responseError = JsonConvert.DeserializeObject<ApiResponseError>(result.Content);
                    }
                    else
                    {
                        // The cancel-specific reply is copied field by field into a
                        // FiscalNfceReturn because FiscalResult.NfceReturn holds that type.
                        var resp = JsonConvert.DeserializeObject<FiscalCancelNfceReturn>(result.Content);
                        // Success is judged only by an empty XMLErro; resp.Sucesso is just copied
                        // across and does not affect the outcome.
                        if (string.IsNullOrEmpty(resp.XMLErro))
                        {
                            var nfCeReturn = new FiscalNfceReturn
                            {
                                ChaveAcesso = resp.ChaveAcesso,
                                MensagemRetorno = resp.MensagemRetorno,
                                xmlEnvio = resp.XMLEnvio,
                                xmlErro = resp.XMLErro,
                                xmlRetorno = resp.XMLRetorno,
                                Sucesso = resp.Sucesso,
                                CancelledDigestValue = resp.CancelledDigestValue,
                                CancelledAuthorizationProtocol = resp.CancelledAuthorizationProtocol,
                                CancelledDate = resp.CancelledDate
                            };

                            response = new FiscalResult
                            {
                                Code = 1,
                                Completed = true,
                                NfceReturn = nfCeReturn
                            };
                        }
                        else
                            response = new FiscalResult
                            {
                                Code = 0,
                                Message = resp.MensagemRetorno,
                                Completed = false
                            };
                    }

                    count++;
                }

                // Response is null only when every attempt got a non-OK status. The message is
                // then the error title plus the first entry under the "error" key, and a missing
                // key or null body throws into the catch.
                return response ?? new FiscalResult
                {
                    Code = -1,
                    ErrorMessage = responseError.title + ", Error : " + responseError.errors["error"].FirstOrDefault(),
                    Message = responseError.title + ", Error : " + responseError.errors["error"].FirstOrDefault(),
                    Completed = false
                };
            }
            catch (Exception)
            {
                // Any exception from the network call, deserialization or the fallback lookup
                // becomes this fixed Code -1 result, and the exception detail is not kept.
                return new FiscalResult
                {
                    Code = -1,
                    Message = "Endereço do Serviço inválido ou sem comunicação",
                    Completed = false
                };
            }
        }
        
        /// <summary>
        /// Builds the package once and posts the same request on each attempt. On success the
        /// result carries the reply, the sale and tax totals read from the sent XML.
        /// </summary>
        public async Task<FiscalResult> CompleteSale(FiscalConfiguration configuration, FiscalSale sale, bool isNetworkService = false)
        {
            FiscalResult response = null;
            // Kept outside the try so the catch can report the last parsed reply's
            // MensagemRetorno. Its null-conditional read covers a reply that deserialized to null.
            var resp = new FiscalNfceReturn();
            // Replaced by the parsed body on each non-OK attempt, and null when that body was
            // empty, which selects the generic message further down.
            var responseError = new ApiResponseError();
            
            try
            {
                var client = new RestClient(ServiceAddress + "/api/nfce/VendaNFCe");

                var request = new RestRequest {Method = Method.POST};
                
                // The sale is passed by ref, but the builder only reads it, so the same sale
                // object ends up in the successful result.
                var package = FillsForNfceSale(ref sale, configuration);
                request.AddJsonBody(package);
                var count = 0;
                // Stops after three attempts, on Code 1, or on a Code 0 reply whose Message
                // contains "Rejeição"; other Code 0 replies are retried. A Code 0 result with a
                // null MensagemRetorno makes the Contains call throw into the catch.
                while (count < 3 && (response == null || (response.Code != 1 && !response.Message.Contains("Rejeição"))))
                {
                    var packageJson =  JsonConvert.SerializeObject(package, Formatting.Indented);
                    var result = await client.ExecuteAsync(request);
                    if (result.StatusCode != HttpStatusCode.OK)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(0.5));
                        responseError = JsonConvert.DeserializeObject<ApiResponseError>(result.Content); 
                    }
                    else
                    {
                        resp = JsonConvert.DeserializeObject<FiscalNfceReturn>(result.Content);
                        // An empty xmlErro is the success path; a non-empty one yields Code 0
                        // carrying the service's MensagemRetorno.
                        if (string.IsNullOrEmpty(resp.xmlErro))
                        {
                            // A success reply without xmlEnvio is reported as a duplicate and ends
                            // the loop at once, without saving anything or reading totals.
                            if (string.IsNullOrEmpty(resp.xmlEnvio))
                            {
                                response = new FiscalResult
                                {
                                    Code = 0,
                                    Message = "Duplicidade de NFCe",
                                    Completed = false
                                };
                                break;
                            }
                            // The whole reply, the PDV number and the platform flag go to SaveXml.
                            // Its return value replaces xmlRetorno, so callers receive what the
                            // file service returns.
                            var xmlProc = await _fileService.SaveXml(resp, configuration.PdvNumber, configuration.IsAndroidPlatform);
                            resp.xmlRetorno = xmlProc;
                            response = new FiscalResult
                            {
                                Code = 1,
                                Completed = true,
                                NfceReturn = resp,
                                Sale = sale
                            };
                        }
                        else
                            response = new FiscalResult
                            {
                                Code = 0,
                                Message = resp.MensagemRetorno,
                                Completed = false
                            };
                    }

                    count++;
                }

                // Null here means every attempt got a non-OK status.
                if (response == null)
                {
                    var errors = "";

                    if (responseError != null)
                    {
                        // Concatenates the first message of each non-empty key with no separator.
                        // For example, errors {"Serie": ["a"], "CodPdv": ["b"]} gives "ab". A null
                        // errors dictionary or an empty array under a key throws into the catch.
                        foreach (var error in responseError.errors)
                        {
                            if (string.IsNullOrEmpty(error.Key)) continue;

                            var hasValue = responseError.errors.TryGetValue(error.Key, out var errorValue);
                            errors += hasValue ? errorValue[0] : "";
                        }

                        return new FiscalResult
                        {
                            Code = -1,
                            ErrorMessage = errors,
                            Message = responseError.title + ", Errors : " + errors,
                            Completed = false
                        };
                    }

                    return new FiscalResult
                    {
                        Code = -1,
                        ErrorMessage = "Falha na comunicação com o serviço",
                        Message = "Falha na comunicação com o serviço",
                        Completed = false
                    };
                }

                // Only success results carry NfceReturn. The tax totals come from the XML that was
                // sent, and the receipt number and series are echoed from the configuration.
                if (response.NfceReturn != null && !string.IsNullOrEmpty(response.NfceReturn.xmlEnvio))
                {
                    // This throws when the XML has no <total> element, which turns an otherwise
                    // successful result into the catch's Code -1 result.
                    var fiscalNfCeReturn = ReturnTotalCFeValues(response.NfceReturn.xmlEnvio);
                    response.NfceReturn.IcmsValue = fiscalNfCeReturn.IcmsValue;
                    response.NfceReturn.CofinsValue = fiscalNfCeReturn.CofinsValue;
                    response.NfceReturn.PisValue = fiscalNfCeReturn.PisValue;
                    response.NfceReturn.NfceReceiptNumber = configuration.NfceReceiptNumber;
                    response.NfceReturn.NfceReceiptSeries = configuration.NfceReceiptSeries;
                }

                return response;
            }
            catch (Exception)
            {
                // The message prefers the last parsed reply's MensagemRetorno over the fixed text,
                // and ErrorMessage stays unset.
                return new FiscalResult
                {
                    Code = -1,
                    Message = string.IsNullOrEmpty(resp?.MensagemRetorno)
                        ? "Endereço do Serviço inválido ou sem comunicação"
                        : resp.MensagemRetorno,
                    Completed = false
                };
            }
        }
        
        /// <summary>
        /// Maps the sale and configuration onto a request tree without contacting the service. The
        /// issuer's names, registrations and address come from sale.Company, whose CompanyAddress
        /// must be non-null, and the issuer phone is a fixed literal.
        /// </summary>
        public PackagesModel.PacoteEnvioRequest FillsForNfceSale(ref FiscalSale sale, FiscalConfiguration configuration)
        {
            // Sums the per-item DiscountValue, rounds it to cents with banker's rounding, and
            // makes it positive so that negative stored discounts are still subtracted below. For
            // example, -1.125 and -2.000 sum to -3.125, which rounds to -3.12 and gives 3.12.
            var totalDiscount = Math.Abs(Math.Round(sale.SaleItems.Sum(n => n.DiscountValue), 2,
                MidpointRounding.ToEven));
            // Each sale item becomes one ItemRequest, with TotalValue also used as the ICMS base.
            // Each item's FiscalRule must be non-null, since most of its members are read without
            // a null check.
            var saleItems = sale.SaleItems.AsEnumerable();
            // Each payment becomes one FormaPgtoRequest, in the same order as sale.Payments.
            var payments = sale.Payments.AsEnumerable();
            
            // VlrTotal is the sum of item totals, minus totalDiscount, plus
            // FiscalTotal.AdditionValue, rounded and made non-negative; items 10.00 and 5.00 with
            // discount 3.12 and addition 1.00 give 12.88. VlrDesconto and VlrAcrescimo come from
            // sale.FiscalTotal rather than from the item sums. A null consumer CpfCnpj fails both
            // length tests, so Cnpj and Cpf are both empty strings.
            return new PackagesModel.PacoteEnvioRequest
            {
                CompanyId = configuration.CompanyId.ToString(),
                CodPdv = Convert.ToInt32(configuration.PdvNumber),
                NumDocumento = configuration.NfceReceiptNumber,
                Serie = configuration.NfceReceiptSeries,
                DataHoraEmissao = DateTime.Now,
                Contingencia = false,
                JustificativaContingencia = "",
                Emitente = new PackagesModel.EmitenteRequest
                {
                    RazaoSocial = sale.Company.TradingName,
                    Fantasia = sale.Company.Name,
                    Cnpj = sale.Company.Cnpj,
                    IE = sale.Company.StateRegistration,
                    IM = sale.Company.MunicipalRegistration,
                    Telefone = "9999-9999",
                    Endereco = new PackagesModel.EnderecoRequest
                    {
                        Rua = sale.Company.CompanyAddress.AddressLine1,
                        Numero = sale.Company.CompanyAddress.AddressNumber.ToString(),
                        Bairro = sale.Company.CompanyAddress.Neighborhood,
                        CodIbge = sale.Company.CompanyAddress.CityCode,
                        Cidade = sale.Company.CompanyAddress.CityName,
                        UF = sale.Company.CompanyAddress.StateAcronym,
                        Cep = sale.Company.CompanyAddress.ZipCode,
                        CodBacen = sale.Company.CompanyAddress.CountryCode,
                        Pais = sale.Company.CompanyAddress.CountryName,
                        Complemento = ""
                    }
                },
                Destinatario = new PackagesModel.DestinatarioRequest
                {
                    NomeCliente = sale.Consumer.Name,
                    Cnpj = sale.Consumer.CpfCnpj?.Length > 14
                        ? System.Text.RegularExpressions.Regex.Replace(sale.Consumer.CpfCnpj, "[^\\d]", "")
                        : "",
                    Cpf = sale.Consumer.CpfCnpj?.Length < 15 ? sale.Consumer.CpfCnpj : "",
                    IE = null,
                    IM = null,
                    DocEstrangeiro = null,
                    Email = null,
                    Suframa = null,
                    Telefone = null,
                    Endereco = new PackagesModel.EnderecoRequest()
                    {
                        Rua = null,
                        Numero = null,
                        CodIbge = null,
                        Bairro = null,
                        Cidade = null,
                        Pais = null,
                        Complemento = null,
                        UF = null,
                        CodBacen = null,
                        Cep = null
                    }
                },
                Produtos = saleItems.Select(n => new PackagesModel.ItemRequest
                {
                    CodigoProduto = n.ProductBarCode,                    
                    CodBarra = "SEM GTIN",
                    Descricao = n.Name,
                    Und = n.ProductUnitAcronym,
                    VlrUnit = Convert.ToDecimal(n.SellValue),
                    Qtde= Convert.ToDecimal(n.Quantity),
                    Iat = "T",//APROX. TRIBUTOS: TRIBUTÁVEL
                    VlrBruto = Convert.ToDecimal(n.TotalValue),
                    VlrDesconto = Convert.ToDecimal(n.DiscountValue),
                    VlrAcrescimo = Convert.ToDecimal(n.AdditionValue),
                    VlrAcrescimoTotal = Convert.ToDecimal(n.AdditionValue),
                    VlrDescontoTotal = Convert.ToDecimal(n.DiscountValue),
                    VlrLiquido = Convert.ToDecimal(n.TotalValue),
                    VlrLiquidoTotal = Convert.ToDecimal(n.TotalValue),
                    NumReceita = "",
                    NumSerie = "",
                    VlrTaxa = Convert.ToDecimal(0),
                    Tributacao = new PackagesModel.ItemTributacaoRequest
                    {
                        CodCfop = n.FiscalRule.CfopCode,
                        VlrTotalTributos = Convert.ToDecimal(0),
                        PercTotalTributos = Convert.ToDecimal(0),
                        CodNcm = n.NcmCode,
                        CodCEST = n.CestCode,
                        Icms = new PackagesModel.ItemTributacaoIcmsRequest
                        {
                            CodOrigemIcms = Convert.ToInt32(n.FiscalRule.FiscalScenarioCstOriginCode),
                            CodTributacao = n.FiscalRule.CstIcmsCode,
                            VlrPautaIcms = Convert.ToDecimal(0),
                            ModalidadeBcIcms = n.FiscalRule.IcmsDeterminationMethodCode.ToString(CultureInfo.InvariantCulture),
                            PercAliquotaReducaoBcIcms = Convert.ToDecimal(n.FiscalRule.IcmsReduction),
                            VlrReducaoBcIcms = Convert.ToDecimal(0),
                            VlrBaseIcms = Convert.ToDecimal(n.TotalValue),
                            PercAliquotaIcms = (Convert.ToDecimal(n.FiscalRule.IcmsAliquot)),
                            VlrIcms = Convert.ToDecimal(0),
                            PercAliquotaIcmsDesonerado = Convert.ToDecimal(n.FiscalRule?.IcmsExemptionPercentage),
                            VlrIcmsDesonerado = Convert.ToDecimal(0),
                            MotivoDesoneracao = n.FiscalRule.IcmsExemptionReasonCode,
                            PercFCP = Convert.ToDecimal(n.FiscalRule?.IcmsFcp),
                            PercFCPST = Convert.ToDecimal(0),
                            ValorBaseCalculoFCP = Convert.ToDecimal(0),
                            ValorBaseCalculoFCPST = Convert.ToDecimal(0),
                            ValorFCP = Convert.ToDecimal(0),
                            ValorFCPST = Convert.ToDecimal(0)
                        },
                        Pis = new PackagesModel.ItemTributacaoPisCofinsRequest
                        {
                            CodCst = n.FiscalRule.CstPisCode,
                            PercAliquota = Convert.ToDecimal(n.FiscalRule.PisAliquot),
                            VlrBase = Convert.ToDecimal(0),
                            Vlr = Convert.ToDecimal(0)
                        },
                        Cofins = new PackagesModel.ItemTributacaoPisCofinsRequest
                        {
                            CodCst = n.FiscalRule.CstCofinsCode,
                            PercAliquota = Convert.ToDecimal(n.FiscalRule.CofinsAliquot),
                            VlrBase = Convert.ToDecimal(0),
                            Vlr = Convert.ToDecimal(0)
                        }
                    }
                }).ToList(),
                Total = new PackagesModel.TotalRequest()
                {
                    VlrTotalTributos = Convert.ToDecimal(0),
                    VlrSubtotal = Math.Abs(Math.Round(Convert.ToDecimal(sale.SaleItems.Sum(n => n.TotalValue)), 2, MidpointRounding.ToEven)),
                    VlrTotal = Math.Abs(Math.Round(Convert.ToDecimal(sale.SaleItems.Sum(n => n.TotalValue) - totalDiscount + sale.FiscalTotal.AdditionValue), 2, MidpointRounding.ToEven)),
                    VlrDesconto = Math.Abs(Math.Round(Convert.ToDecimal(sale.FiscalTotal.DiscountValue), 2, MidpointRounding.ToEven)),
                    VlrAcrescimo = Math.Abs(Math.Round(Convert.ToDecimal(sale.FiscalTotal.AdditionValue), 2, MidpointRounding.ToEven))
                },
                Pagamentos = payments.Select(n => new PackagesModel.FormaPgtoRequest
                {
                    Descricao = n.Description,
                    VlrFormapgto = n.Value,
                    VlrRecebidoCliente = n.Value,
                    Troco = n.ChangeValue
                }).ToList(),
                Ambiente = 1,
                Denegado = false
            };
        }
  
        /// <summary>
        /// Reads totals by plain string search rather than XML parsing, so it depends on exact tag
        /// adjacency. A value whose delimiters are not both found is left unset. For example,
        /// "&lt;/vBC&gt;&lt;vICMS&gt;12.34&lt;/vICMS&gt;&lt;vICMSDeson&gt;" yields 12.34, parsed
        /// with the invariant culture so the dot is the decimal separator.
        /// </summary>
        private FiscalNfceReturn ReturnTotalCFeValues(string sale)
        {
            var nfceReturn = new FiscalNfceReturn();
            // A missing "<total>" or "</total>" makes the Substring arguments invalid and throws;
            // CompleteSale's catch handles that.
            var pFrom = sale.IndexOf("<total>", StringComparison.Ordinal);
            var pTo = sale.IndexOf("</total>", StringComparison.Ordinal);
            var vIcms = sale.Substring(pFrom, pTo - pFrom);

            //APURAÇÃO DO ICMS, COFINS E PIS 
            pFrom = vIcms.IndexOf("</vBC><vICMS>", StringComparison.Ordinal);
            pTo = vIcms.IndexOf("</vICMS><vICMSDeson>", StringComparison.Ordinal);
            var lenString = ("</vBC><vICMS>").Length;
            // The ICMS slice starts with "<total>", so a match can never sit at index 0, and this
            // test only filters out the -1 not-found case.
            if (pFrom > 0 && pTo > 0)
            {                
                nfceReturn.IcmsValue = Convert.ToDecimal(vIcms.Substring(pFrom + lenString, pTo - pFrom - lenString), CultureInfo.InvariantCulture);
            }

            // PIS and COFINS are searched in the whole XML rather than the <total> slice, so the
            // first matching occurrence anywhere wins.
            pFrom = sale.IndexOf("</vIPIDevol><vPIS>", StringComparison.Ordinal);
            pTo = sale.IndexOf("</vPIS><vCOFINS>", StringComparison.Ordinal);
            lenString = ("</vIPIDevol><vPIS>").Length;
            if (pFrom > 0 && pTo > 0)
            {
                nfceReturn.PisValue = Convert.ToDecimal(sale.Substring(pFrom + lenString, pTo - pFrom - lenString), CultureInfo.InvariantCulture);
            }

            // COFINS begins where PIS ends, reusing the "</vPIS><vCOFINS>" marker as its opening
            // delimiter.
            pFrom = sale.IndexOf("</vPIS><vCOFINS>", StringComparison.Ordinal);
            pTo = sale.IndexOf("</vCOFINS><vOutro>", StringComparison.Ordinal);
            lenString = ("</vPIS><vCOFINS>").Length;
            if (pFrom > 0 && pTo > 0)
            {
                nfceReturn.CofinsValue = Convert.ToDecimal(sale.Substring(pFrom + lenString, pTo - pFrom - lenString), CultureInfo.InvariantCulture);
            }

            return nfceReturn;
        }
    }
}
