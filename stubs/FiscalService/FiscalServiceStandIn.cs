// Stands in for the remote fiscal REST services on 127.0.0.1: the NFC-e authorizer behind NfceService
// (/api/nfce/VendaNFCe, /api/nfce/CancelamentoNFCe) and another PDV's network fiscal service behind
// NetworkServiceFiscalService (/api/Fiscal/Complete, /api/Fiscal/Cancel), which issues through this
// machine's own fiscal stack.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using Draberix.Fiscal.Application.Enums;
using Draberix.Fiscal.Application.Model;
using Draberix.Fiscal.Infrastructure.Services;
using Draberix.Fiscal.NFCe.Infrastructure.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FiscalService
{
    public class FiscalServiceStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, PackagesModel.PacoteEnvioRequest> _authorized = new Dictionary<string, PackagesModel.PacoteEnvioRequest>();
        private readonly object _gate = new object();

        /// <param name="port">Port on 127.0.0.1.</param>
        /// <param name="fiscalType">Route this PDV uses when it serves /api/Fiscal requests.</param>
        /// <param name="satManufactory">SAT maker this PDV uses, when fiscalType is Sat.</param>
        public FiscalServiceStandIn(int port, FiscalType fiscalType = FiscalType.Sat, string satManufactory = "INMEMORY")
        {
            Address = "http://127.0.0.1:" + port;
            FiscalType = fiscalType;
            SatManufactory = satManufactory;
            _listener.Prefixes.Add(Address + "/");
        }

        public string Address { get; }
        public FiscalType FiscalType { get; }
        public string SatManufactory { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var status = 200;
            object reply;
            try
            {
                var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                switch (context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath)
                {
                    case "POST /api/nfce/VendaNFCe":
                        reply = Authorize(JsonConvert.DeserializeObject<PackagesModel.PacoteEnvioRequest>(body));
                        break;
                    case "POST /api/nfce/CancelamentoNFCe":
                        reply = Cancel(JObject.Parse(body));
                        break;
                    case "POST /api/Fiscal/Complete":
                        reply = Complete(JObject.Parse(body));
                        break;
                    case "POST /api/Fiscal/Cancel":
                        reply = CancelFiscal(JObject.Parse(body));
                        break;
                    default:
                        status = 404;
                        reply = Error("Not Found", "route", context.Request.Url.AbsolutePath);
                        break;
                }
            }
            catch (Exception ex)
            {
                status = 400;
                reply = Error("One or more validation errors occurred.", "error", ex.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static ApiResponseError Error(string title, string key, string message) =>
            new ApiResponseError { title = title, errors = new Dictionary<string, string[]> { { key, new[] { message } } } };

        /// <summary>
        /// Authorizes an NFC-e: builds the enviNFe with its totals, rejects one whose payments do
        /// not cover the total, and answers a number already authorized as a duplicate.
        /// </summary>
        private FiscalNfceReturn Authorize(PackagesModel.PacoteEnvioRequest package)
        {
            lock (_gate)
            {
                if (_authorized.Values.Any(n => n.CodPdv == package.CodPdv && n.Serie == package.Serie && n.NumDocumento == package.NumDocumento))
                {
                    return new FiscalNfceReturn { MensagemRetorno = "Rejeição: Duplicidade de NF-e", Sucesso = false };
                }

                // A missing CNPJ becomes fourteen zeros and a missing state code takes a fixed
                // default, where SEFAZ would reject the note instead.
                var cnpj = new string((package.Emitente?.Cnpj ?? "").Where(char.IsDigit).ToArray()).PadLeft(14, '0');
                var uf = (package.Emitente?.Endereco?.CodIbge ?? "35").PadRight(2, '5').Substring(0, 2);
                var key = Key(uf + package.DataHoraEmissao.ToString("yyMM") + cnpj + "65" + (package.Serie ?? "1").PadLeft(3, '0') +
                              package.NumDocumento.ToString("000000000") + "1" + new Random().Next(0, 99999999).ToString("00000000"));

                var items = package.Produtos ?? new List<PackagesModel.ItemRequest>();
                var vBC = items.Sum(n => n.Tributacao?.Icms?.VlrBaseIcms ?? 0);
                var vIcms = items.Sum(n => Math.Round((n.Tributacao?.Icms?.VlrBaseIcms ?? 0) * (n.Tributacao?.Icms?.PercAliquotaIcms ?? 0) / 100, 2));
                var vPis = items.Sum(n => Math.Round(n.VlrLiquido * (n.Tributacao?.Pis?.PercAliquota ?? 0) / 100, 2));
                var vCofins = items.Sum(n => Math.Round(n.VlrLiquido * (n.Tributacao?.Cofins?.PercAliquota ?? 0) / 100, 2));
                var total = package.Total ?? new PackagesModel.TotalRequest();
                var paid = (package.Pagamentos ?? new List<PackagesModel.FormaPgtoRequest>()).Sum(n => n.VlrFormapgto);

                var nfe = new StringBuilder("<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe" + key + "\" versao=\"4.00\">");
                nfe.Append("<ide><cUF>" + uf + "</cUF><mod>65</mod><serie>" + X(package.Serie) + "</serie><nNF>" + package.NumDocumento + "</nNF><dhEmi>" +
                           package.DataHoraEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhEmi><tpAmb>" + package.Ambiente + "</tpAmb></ide>");
                nfe.Append("<emit><CNPJ>" + cnpj + "</CNPJ><xNome>" + X(package.Emitente?.RazaoSocial) + "</xNome><IE>" + X(package.Emitente?.IE) + "</IE></emit>");
                var n1 = 0;
                foreach (var item in items)
                {
                    nfe.Append("<det nItem=\"" + ++n1 + "\"><prod><cProd>" + X(item.CodigoProduto) + "</cProd><xProd>" + X(item.Descricao) + "</xProd><NCM>" +
                               X(item.Tributacao?.CodNcm) + "</NCM><CFOP>" + X(item.Tributacao?.CodCfop) + "</CFOP><uCom>" + X(item.Und) + "</uCom><qCom>" +
                               F(item.Qtde) + "</qCom><vUnCom>" + F(item.VlrUnit) + "</vUnCom><vProd>" + F(item.VlrBruto) + "</vProd></prod></det>");
                }
                nfe.Append("<total><ICMSTot><vBC>" + F(vBC) + "</vBC><vICMS>" + F(vIcms) + "</vICMS><vICMSDeson>0.00</vICMSDeson><vProd>" + F(total.VlrSubtotal) +
                           "</vProd><vDesc>" + F(total.VlrDesconto) + "</vDesc><vIPIDevol>0.00</vIPIDevol><vPIS>" + F(vPis) + "</vPIS><vCOFINS>" + F(vCofins) +
                           "</vCOFINS><vOutro>" + F(total.VlrAcrescimo) + "</vOutro><vNF>" + F(total.VlrTotal) + "</vNF></ICMSTot></total>");
                nfe.Append("<pag>" + string.Concat((package.Pagamentos ?? new List<PackagesModel.FormaPgtoRequest>()).Select(p => "<detPag><xPag>" + X(p.Descricao) + "</xPag><vPag>" + F(p.VlrFormapgto) + "</vPag></detPag>")) +
                           "<vTroco>" + F(Math.Max(0, paid - total.VlrTotal)) + "</vTroco></pag></infNFe></NFe>");
                var xmlEnvio = "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><idLote>1</idLote><indSinc>1</indSinc>" + nfe + "</enviNFe>";

                // Apart from the duplicate check, this payment sum is the only test made. SEFAZ
                // also validates the signature, the schema and the issuer's registration, none of
                // which happen here.
                if (paid < total.VlrTotal)
                {
                    var message = "Rejeição: Total dos pagamentos (" + F(paid) + ") menor que o total da NFC-e (" + F(total.VlrTotal) + ")";
                    return new FiscalNfceReturn { ChaveAcesso = key, xmlEnvio = xmlEnvio, xmlErro = "<retEnviNFe><xMotivo>" + X(message) + "</xMotivo></retEnviNFe>", MensagemRetorno = message };
                }

                var now = DateTime.Now;
                var protocol = "1" + uf + now.ToString("yyMMddHHmmss") + new Random().Next(0, 99).ToString("00");
                var digest = Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(nfe.ToString())));
                _authorized[key] = package;
                return new FiscalNfceReturn
                {
                    ChaveAcesso = key,
                    ProtocoloAut = protocol,
                    DataHoraAut = now.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                    VerAplicacaoSefaz = "STANDIN-1.0",
                    DigestValue = digest,
                    xmlEnvio = xmlEnvio,
                    xmlRetorno = "<retEnviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><cStat>104</cStat><xMotivo>Lote processado</xMotivo><protNFe versao=\"4.00\"><infProt><chNFe>" + key +
                                 "</chNFe><dhRecbto>" + now.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhRecbto><nProt>" + protocol + "</nProt><digVal>" + digest +
                                 "</digVal><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></retEnviNFe>",
                    MensagemRetorno = "Autorizado o uso da NF-e",
                    Sucesso = true,
                    EmissionDate = package.DataHoraEmissao,
                    NfceReceiptNumber = package.NumDocumento,
                    NfceReceiptSeries = package.Serie
                };
            }
        }

        /// <summary>
        /// Cancels an NFC-e this service authorized; an unknown key is rejected.
        /// </summary>
        private FiscalCancelNfceReturn Cancel(JObject request)
        {
            var key = (string)request["ChaveAcesso"];
            lock (_gate)
            {
                var evento = "<envEvento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.00\"><idLote>1</idLote><evento versao=\"1.00\"><infEvento Id=\"ID110111" + X(key) +
                             "01\"><chNFe>" + X(key) + "</chNFe><tpEvento>110111</tpEvento></infEvento></evento></envEvento>";
                // Removing the key also frees its series and number for a new authorization here.
                // SEFAZ keeps cancelled notes and refuses reuse of that number.
                if (key == null || !_authorized.Remove(key))
                {
                    const string message = "Rejeição: NF-e não consta na base de dados da SEFAZ";
                    return new FiscalCancelNfceReturn { ChaveAcesso = key, XMLEnvio = evento, XMLErro = "<retEnvEvento><xMotivo>" + message + "</xMotivo></retEnvEvento>", MensagemRetorno = message };
                }

                var now = DateTime.Now;
                var protocol = "1" + key.Substring(0, 2) + now.ToString("yyMMddHHmmss") + "01";
                return new FiscalCancelNfceReturn
                {
                    ChaveAcesso = key,
                    XMLEnvio = evento,
                    XMLRetorno = "<retEnvEvento xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"1.00\"><retEvento versao=\"1.00\"><infEvento><cStat>135</cStat><xMotivo>Evento registrado e vinculado a NF-e</xMotivo><chNFe>" +
                                 key + "</chNFe><nProt>" + protocol + "</nProt></infEvento></retEvento></retEnvEvento>",
                    MensagemRetorno = "Evento registrado e vinculado a NF-e",
                    Sucesso = true,
                    CancelledDate = now,
                    CancelledAuthorizationProtocol = protocol,
                    CancelledDigestValue = Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(evento)))
                };
            }
        }

        /// <summary>
        /// Issues the sale through this PDV's own fiscal route (FiscalType / SatManufactory).
        /// </summary>
        private FiscalResult Complete(JObject request)
        {
            var configuration = Local(request["configuration"].ToObject<FiscalConfiguration>());
            var sale = request["sale"].ToObject<FiscalSale>();
            return new FiscalBaseService().CompleteSale(configuration, sale).GetAwaiter().GetResult();
        }

        private FiscalResult CancelFiscal(JObject request)
        {
            var configuration = Local(request["configuration"].ToObject<FiscalConfiguration>());
            return new FiscalBaseService().CancelSale(request["company"].ToObject<FiscalCompany>(), configuration,
                (string)request["accessKey"], (string)request["clientCpfCnpj"]).GetAwaiter().GetResult();
        }

        private FiscalConfiguration Local(FiscalConfiguration configuration)
        {
            configuration.FiscalType = FiscalType;
            configuration.SatManufactory = SatManufactory ?? configuration.SatManufactory;
            return configuration;
        }

        private static string Key(string key43)
        {
            var sum = 0;
            for (int i = key43.Length - 1, weight = 2; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1)
            {
                sum += (key43[i] - '0') * weight;
            }
            var rest = sum % 11;
            return key43 + (rest < 2 ? 0 : 11 - rest);
        }

        private static string F(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        private static string X(string value) => SecurityElement.Escape(value ?? "");
    }

    public static class Program
    {
        /// <summary>
        /// FiscalService.exe [port] [fiscalType] [satManufactory]: serves until Enter or end of input.
        /// </summary>
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var fiscalType = args.Length > 1 ? (FiscalType)Enum.Parse(typeof(FiscalType), args[1], true) : FiscalType.Sat;
            using (var service = new FiscalServiceStandIn(port, fiscalType, args.Length > 2 ? args[2] : "INMEMORY"))
            {
                service.Start();
                Console.WriteLine("Fiscal service stand-in listening on " + service.Address);
                if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
