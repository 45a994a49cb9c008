/*
 * Drives a SAT fiscal unit through one object, and SetaConfiguracao must succeed first: every
 * device operation returns code 72 while configuracao is null. Each public call draws a random
 * session number and calls the matching virtual method, either a driver override or the base stub
 * returning a null pointer. It then passes the reply to TrataRetorno, which yields a RetornoSAT
 * plus the trailing fields. ConsultaStatus stores the device layout version, which later decides
 * versaoDadosEnt, CEST output and the buyer's document in cancellations. Sales run MontaCFe,
 * XmlVenda, EnviarDadosVenda, LeRetornoVenda and LeTotais in that order.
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
using System.Xml;
using System.Xml.Serialization;
using Draberix.Automacao.SAT.Estrutura;

namespace Draberix.Automacao.SAT
{
    /// <summary>
    /// Base of every SAT driver. It turns the ISAT calls into the standard SAT calls (the virtual
    /// IntPtr methods each driver overrides), builds the CF-e XML from the Estrutura classes and
    /// reads the pipe-separated replies into RetornoSAT.
    /// </summary>
    public class SAT : ISAT
    {
        /// <summary>
        /// Static, so all instances share one value, set by each driver constructor; the last
        /// driver built names the manufacturer in every VerificarDlls message.
        /// </summary>
        public static string Fabricante { get; set; }

        /// <summary>
        /// Null until SetaConfiguracao runs, and the device methods return code 72 while it is
        /// null; each SetaConfiguracao call replaces it with a new object.
        /// </summary>
        private ConfiguracaoSAT configuracao;
        /// <summary>
        /// Written into ide of every sale and cancellation; SetaConfiguracao overwrites it only
        /// when handed a non-empty value.
        /// </summary>
        private string cnpjSoftwareHouse = "11222333000181";
        /// <summary>
        /// Filled only by a successful ConsultaStatus and 0 until then. At 0, XmlVenda sends 0.08
        /// as versaoDadosEnt, CEST is left out because 0 is below 0.08, and cancellations include
        /// the buyer's document because 0 is below 0.07.
        /// </summary>
        private decimal versaoLayout;

        #region Chamadas do equipamento (cada driver encaminha para a sua dll)
        /// <summary>
        /// Drivers override these with native calls. Here they return IntPtr.Zero, which
        /// Marshal.PtrToStringAnsi turns into null, so on a bare SAT instance TrataRetorno returns
        /// an unfilled RetornoSAT.
        /// </summary>
        public virtual IntPtr ConsultarSAT(int numeroSessao) { return IntPtr.Zero; }
        public virtual IntPtr ConsultarStatusOperacional(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        public virtual IntPtr AtivarSAT(int numeroSessao, int subComando, string codigoDeAtivacao, string CNPJ, int cUF) { return IntPtr.Zero; }
        public virtual IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda) { return IntPtr.Zero; }
        public virtual IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda) { return IntPtr.Zero; }
        public virtual IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento) { return IntPtr.Zero; }
        public virtual IntPtr AssociarAssinatura(int numeroSessao, string codigoDeAtivacao, string CNPJ, string assinaturaCNPJ) { return IntPtr.Zero; }
        public virtual IntPtr ConfigurarInterfaceDeRede(int numeroSessao, string codigoDeAtivacao, string dadosConfiguracao) { return IntPtr.Zero; }
        public virtual IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, string codigoDeAtivacao, string certificado) { return IntPtr.Zero; }
        public virtual IntPtr BloquearSAT(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        public virtual IntPtr DesbloquearSAT(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        public virtual IntPtr ExtrairLogs(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        public virtual IntPtr AtualizarSoftwareSAT(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        public virtual IntPtr ConsultarUltimaSessaoFiscal(int numeroSessao, string codigoDeAtivacao) { return IntPtr.Zero; }
        #endregion

        /// <summary>
        /// The base answer when no driver overrides it is code 70, the same code VerificarDlls
        /// gives for a missing main library.
        /// </summary>
        public virtual RetornoSAT VerificaDllFabricante()
        {
            return Retorno(70);
        }

        public virtual RetornoSAT LeVersaoDLL(out string versaoDll)
        {
            versaoDll = "";
            return Retorno(70);
        }

        /// <summary>
        /// Looks for the driver and its dependencies beside the executing assembly.
        /// </summary>
        protected RetornoSAT VerificarDlls(string dll, List<string> dependencias)
        {
            // Files are looked up in the folder of the assembly containing this class, not in the
            // working directory or on the system search path.
            string pasta = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!File.Exists(Path.Combine(pasta, dll)))
                return Retorno(70, "\nFabricante: " + Fabricante + "\nArquivo " + dll);
            // A null list counts as empty. LastOrDefault picks the last missing name in list
            // order, so when two files are missing only the later one is reported.
            string faltando = (dependencias ?? new List<string>()).LastOrDefault(d => !File.Exists(Path.Combine(pasta, d)));
            if (faltando != null)
                return Retorno(69, "\nFabricante: " + Fabricante + "\nArquivo " + faltando);
            return Retorno(1);
        }

        protected RetornoSAT LerVersaoDLL(string dll, out string versaoDll)
        {
            versaoDll = "";
            // A null dependency list skips the dependency checks, so the version is read whenever
            // the main library exists; any other code leaves versaoDll empty.
            RetornoSAT retorno = VerificarDlls(dll, null);
            if (retorno.Retorno.Codigo == 1)
                versaoDll = FileVersionInfo.GetVersionInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dll)).FileVersion;
            return retorno;
        }

        private static RetornoSAT Retorno(int codigo, string info = "")
        {
            // Sets only Retorno from RetornoSAT.RetornaMensagem and leaves Erros alone; callers
            // add the message to Erros themselves when it is an error.
            return new RetornoSAT { Retorno = RetornoSAT.RetornaMensagem(codigo, info) };
        }

        private static int NumeroSessao()
        {
            // Gives a value from 0 to 999998, because Next excludes its upper bound, and a fresh
            // value is drawn for every device call.
            return new Random().Next(0, 999999);
        }

        private static string Valor(decimal valor, int casas)
        {
            // Formats with fixed decimals and a dot separator regardless of thread culture; for
            // example, 3.5 with 4 places gives "3.5000".
            return valor.ToString("F" + casas, CultureInfo.InvariantCulture);
        }

        private static string LimpaDocumento(string valor)
        {
            // Trims the ends and drops dots, hyphens and slashes, so "123.456.789-01" becomes
            // "12345678901". Other characters such as inner spaces remain, and null stays null.
            return valor == null ? null : valor.Trim().Replace(".", "").Replace("-", "").Replace("/", "");
        }

        private static string LimpaCaracteres(string texto)
        {
            var sb = new StringBuilder();
            // Uppercasing followed by compatibility decomposition splits an accented letter into
            // its base letter and a combining mark. The loop keeps only spaces, uppercase letters
            // and decimal digits, so "José-1" becomes "JOSE1". Null input fails on ToUpper, so
            // callers test before calling.
            foreach (char c in texto.ToUpper().Normalize(NormalizationForm.FormKD))
            {
                UnicodeCategory cat = CharUnicodeInfo.GetUnicodeCategory(c);
                if (cat == UnicodeCategory.SpaceSeparator || cat == UnicodeCategory.UppercaseLetter || cat == UnicodeCategory.DecimalDigitNumber)
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private static string FormataData(string valor, string separador)
        {
            // Expects digits beginning with yyyyMMdd; null, empty or anything shorter than 8
            // characters gives an empty string.
            if (string.IsNullOrEmpty(valor) || valor.Length < 8) return "";
            string data = valor.Substring(0, 4) + separador + valor.Substring(4, 2) + separador + valor.Substring(6, 2);
            // Only a 14-character value gains the time part: with "-", yyyyMMddHHmmss becomes
            // yyyy-MM-dd HH:mm:ss. Any other length of 8 or more keeps just the date and drops the
            // rest.
            return valor.Length == 14 ? data + " " + valor.Substring(8, 2) + ":" + valor.Substring(10, 2) + ":" + valor.Substring(12, 2) : data;
        }

        /// <summary>
        /// Reads "sessao|EEEEE|[CCCC|]mensagem|cod|mensagemSEFAZ|..." and hands back what follows.
        /// Codes xx000 are success; any other EEEEE becomes the result code with the device text.
        /// </summary>
        private static RetornoSAT TrataRetorno(IntPtr ptr, bool temCCCC, out string complemento)
        {
            RetornoSAT retorno = new RetornoSAT();
            complemento = "";
            try
            {
                // Reads the reply as NUL-terminated ANSI text from memory the library owns. A null
                // pointer yields null, and the method then returns an untouched RetornoSAT.
                string texto = Marshal.PtrToStringAnsi(ptr);
                if (texto == null)
                    return retorno;
                string[] campos = texto.Split('|');
                // A reply with no pipe, or one of exactly two fields starting with ERRO, has no
                // result code to read and maps to code 12.
                if (campos.Length == 1 || (campos.Length == 2 && campos[0].ToUpper() == "ERRO"))
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(12);
                    return retorno;
                }
                // Field 0 echoes the session number and is not compared with the number sent.
                int i = 1;
                string eeeee = campos[i++];
                // Sale and cancellation replies carry CCCC after EEEEE; it is skipped, not stored.
                if (temCCCC) i++;
                string mensagem = campos.Length > i ? campos[i++] : "";
                // Success needs exactly five characters ending in 000, as in 06000. Any other
                // value is converted to the result code, and non-numeric text throws into the
                // catch, giving code 2.
                if (eeeee.Length == 5 && eeeee.EndsWith("000"))
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                }
                else
                {
                    retorno.Retorno = new MensagemSAT { Codigo = Convert.ToInt32(eeeee), Mensagem = mensagem };
                    retorno.Erros.Add(retorno.Retorno);
                }
                // The two fields after the message become a warning when either is non-blank, with
                // a blank code recorded as 0. Trace with temCCCC true:
                // "5|06000|0000|ok|||a|b|c|d|e|f" gives eeeee 06000 and mensagem "ok". It adds no
                // warning because fields 4 and 5 are empty, and leaves complemento "a|b|c|d|e|f".
                if (campos.Length > i + 1 && (campos[i].Trim().Length > 0 || campos[i + 1].Trim().Length > 0))
                    retorno.Avisos.Add(new MensagemSAT { Codigo = campos[i].Trim().Length > 0 ? Convert.ToInt32(campos[i]) : 0, Mensagem = campos[i + 1] });
                i += 2;
                // Everything after the warning pair is rejoined with pipes for the caller to
                // split; a reply that ends earlier leaves complemento empty.
                if (campos.Length > i)
                    complemento = string.Join("|", campos, i, campos.Length - i);
            }
            catch (Exception ex)
            {
                // Any exception while reading or converting becomes code 2 carrying the exception
                // text, and that message is also listed in Erros.
                retorno.Retorno = RetornoSAT.RetornaMensagem(2, ex.Message);
                retorno.Erros.Add(retorno.Retorno);
            }
            return retorno;
        }

        private RetornoSAT SemConfiguracao()
        {
            // Code 72 for calls made before any configuration; unlike Retorno, it also puts the
            // message in Erros.
            RetornoSAT retorno = Retorno(72);
            retorno.Erros.Add(retorno.Retorno);
            return retorno;
        }

        public RetornoSAT ValidaEmitente(string cnpj, string ie)
        {
            cnpj = LimpaDocumento(cnpj);
            // The CNPJ may be null or empty, but once given it must be 14 characters after
            // cleaning (code 51). The IE must be exactly 12 characters after cleaning, and a null
            // IE also fails with code 60.
            if (!string.IsNullOrEmpty(cnpj) && cnpj.Length != 14)
                return Retorno(51);
            ie = LimpaDocumento(ie);
            if (ie == null || ie.Length != 12)
                return Retorno(60);
            return Retorno(1);
        }

        #region "Configuração do SAT"
        public virtual RetornoSAT SetaConfiguracao(string codAtivacao, string assinaturaAC, string numCaixa, IAT_SAT iat, int CasasDecimaisValor, string cnpjSoftware = null)
        {
            RetornoSAT retorno;
            // configuracao is replaced before any check runs, and cnpjSoftware is stored even when
            // a later check fails.
            configuracao = new ConfiguracaoSAT();
            if (!string.IsNullOrEmpty(cnpjSoftware))
                cnpjSoftwareHouse = cnpjSoftware;
            int caixa;
            // Checks run in order and the first failure wins: activation code of 8 to 32
            // characters (18), non-empty AC signature (53), cashier number an integer from 1 to
            // 999 (59), and 2 or 3 value decimals (86).
            if (string.IsNullOrEmpty(codAtivacao) || codAtivacao.Length < 8 || codAtivacao.Length > 32)
                retorno = Retorno(18);
            else if (string.IsNullOrEmpty(assinaturaAC))
                retorno = Retorno(53);
            else if (!int.TryParse(numCaixa, out caixa) || caixa < 1 || caixa > 999)
                retorno = Retorno(59);
            else if (CasasDecimaisValor != 2 && CasasDecimaisValor != 3)
                retorno = Retorno(86);
            else
            {
                configuracao.CodigoAtivacao = codAtivacao;
                configuracao.AssinaturaAC = assinaturaAC;
                // Stored zero-padded to three digits, so "7" becomes "007"; surrounding spaces and
                // leading zeros accepted by int.TryParse disappear in the process.
                configuracao.NumeroCaixa = caixa.ToString("000");
                configuracao.IndicadorAT = iat;
                configuracao.CasasDecimais = CasasDecimaisValor;
                return Retorno(1);
            }
            retorno.Erros.Add(retorno.Retorno);
            return retorno;
        }

        public RetornoSAT LeConfiguracao(out ConfiguracaoSAT cfg)
        {
            cfg = configuracao;
            // cfg is null and code 72 is returned when nothing has been configured.
            return configuracao == null ? SemConfiguracao() : Retorno(1);
        }

        public RetornoSAT AssociaAssinaturaAC(string CNPJEmit, string CNPJSoft, string signAC)
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            // The CNPJ argument is the cleaned software-house CNPJ followed directly by the
            // cleaned emitter CNPJ, two 14-digit values making 28 characters; signAC is sent as
            // given.
            return TrataRetorno(AssociarAssinatura(NumeroSessao(), configuracao.CodigoAtivacao, LimpaDocumento(CNPJSoft) + LimpaDocumento(CNPJEmit), signAC), false, out nada);
        }

        public RetornoSAT AtivarSAT(string CNPJEmit, int cUF, int tipoCert)
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            // tipoCert is sent as subComando, and the emitter CNPJ loses its punctuation first.
            return TrataRetorno(AtivarSAT(NumeroSessao(), tipoCert, configuracao.CodigoAtivacao, LimpaDocumento(CNPJEmit), cUF), false, out nada);
        }
        #endregion

        public RetornoSAT ConsultarSAT()
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            return TrataRetorno(ConsultarSAT(NumeroSessao()), false, out nada);
        }

        public RetornoSAT ConsultaStatus(out Status status)
        {
            status = new Status();
            if (configuracao == null) return SemConfiguracao();
            string info;
            // On success, the complement after the header holds the status fields in a fixed order
            // and is read by position below.
            RetornoSAT retorno = TrataRetorno(ConsultarStatusOperacional(NumeroSessao(), configuracao.CodigoAtivacao), false, out info);
            if (retorno.Retorno.Codigo == 1)
            {
                string[] c = info.Split('|');
                // With fewer than 22 fields, the method returns code 12 in place of the device
                // result, and status keeps the defaults it was created with.
                if (c.Length < 22)
                    return Retorno(12);
                status.Nserie = c[0]; status.TipoLan = c[1]; status.LanIp = c[2]; status.LanMac = c[3];
                status.LanMask = c[4]; status.LanGw = c[5]; status.LanDns1 = c[6]; status.LanDns2 = c[7];
                status.StatusLan = c[8]; status.NivelBateria = c[9]; status.MemoriaTotal = c[10]; status.MemoriaUsada = c[11];
                status.DhAtual = c[12]; status.VersaoSB = c[13]; status.VersaoLayout = c[14]; status.UltimoCFe = c[15];
                status.ListaInicial = c[16]; status.ListaFinal = c[17];
                // Dates arrive as digit strings and are reformatted with "-" by FormataData; empty
                // or short values become empty strings.
                status.DhUltimoCFeSefaz = FormataData(c[18], "-"); status.DhUltimaComSefaz = FormataData(c[19], "-");
                status.EmissaoCertificado = FormataData(c[20], "-"); status.VencimentoCertificado = FormataData(c[21], "-");
                // Field 22 is optional: when missing or empty the state is 0, otherwise its
                // integer value is cast to the enum.
                status.EstadoOperacao = (Enumerados.EstadoOperacao)(c.Length > 22 && c[22].Length > 0 ? Convert.ToInt32(c[22]) : 0);
                // Keeps the reported layout for later sales and cancellations; text that does not
                // parse with a dot decimal sets versaoLayout to 0.
                decimal.TryParse(status.VersaoLayout, NumberStyles.Number, CultureInfo.InvariantCulture, out versaoLayout);
            }
            return retorno;
        }

        #region "Operações de Bloqueio"
        public RetornoSAT BloquearSAT()
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            return TrataRetorno(BloquearSAT(NumeroSessao(), configuracao.CodigoAtivacao), false, out nada);
        }

        public RetornoSAT DesbloquearSAT()
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            return TrataRetorno(DesbloquearSAT(NumeroSessao(), configuracao.CodigoAtivacao), false, out nada);
        }
        #endregion

        public RetornoSAT ExtrairLogs(out string logs)
        {
            logs = "";
            if (configuracao == null) return SemConfiguracao();
            RetornoSAT retorno = TrataRetorno(ExtrairLogs(NumeroSessao(), configuracao.CodigoAtivacao), false, out logs);
            if (retorno.Retorno.Codigo == 1 && logs.Length > 0)
                logs = Encoding.UTF8.GetString(Convert.FromBase64String(logs.Split('|')[0]));
            return retorno;
        }

        public RetornoSAT AtualizarSoftwareSAT()
        {
            if (configuracao == null) return SemConfiguracao();
            string nada;
            return TrataRetorno(AtualizarSoftwareSAT(NumeroSessao(), configuracao.CodigoAtivacao), false, out nada);
        }

        #region FiscalMethods
        /// <summary>
        /// cooUltimaVenda, chaveUltimaVenda and totalVendaAtual only tell which sale was sent last;
        /// the unit itself answers for each request.
        /// </summary>
        public RetornoSAT EnviaVenda(List<ProdutoSAT> listProduto, ConsumidorSAT consumidor,
            EntregaSAT entrega, List<PagamentoSAT> listPgto, EmitenteSAT emitente, TotalSat total,
            string ifoAdicional, out InfoRetornoCuponsSAT infoRetornoCFe, int cooUltimaVenda = 0,
            string chaveUltimaVenda = null, decimal totalVendaAtual = 0)
        {
            // infoRetornoCFe is always a fresh object, even when the call fails before reaching
            // the device.
            infoRetornoCFe = new InfoRetornoCuponsSAT();
            if (configuracao == null) return SemConfiguracao();
            RetornoSAT retorno;
            CFe cfe;
            // MontaCFe stops at the first invalid input and returns its code without any device
            // call.
            if (!MontaCFe(listProduto, consumidor, entrega, listPgto, emitente, total, ifoAdicional, out cfe, out retorno))
            {
                // MontaCFe sets only Retorno, so the message is copied into Erros here, and only
                // when Erros is empty so it is not listed twice.
                if (retorno.Erros.Count == 0) retorno.Erros.Add(retorno.Retorno);
                return retorno;
            }
            string xml = XmlVenda(cfe);
            string info;
            // Sale replies carry the CCCC field, so TrataRetorno is told to skip it.
            retorno = TrataRetorno(EnviarDadosVenda(NumeroSessao(), configuracao.CodigoAtivacao, xml), true, out info);
            // A device success whose complement lacks the six expected fields or fails to decode
            // becomes code 2 without an entry in Erros; infoRetornoCFe may then be partly filled.
            if (retorno.Retorno.Codigo == 1 && !LeRetornoVenda(info, infoRetornoCFe))
                retorno.Retorno = RetornoSAT.RetornaMensagem(2);
            return retorno;
        }

        public RetornoSAT CancelaVenda(string chaveAcesso, string cpfCnpj, out InfoRetornoCuponsSAT infoRetornoCFe)
        {
            infoRetornoCFe = new InfoRetornoCuponsSAT();
            if (configuracao == null) return SemConfiguracao();
            // An empty key is refused with code 74 before anything is sent.
            if (string.IsNullOrEmpty(chaveAcesso))
            {
                RetornoSAT erro = Retorno(74);
                erro.Erros.Add(erro.Retorno);
                return erro;
            }
            // The prefixed key is used both as the chCanc attribute and as the chave argument of
            // the native call.
            string chave = "CFe" + chaveAcesso;
            var canc = new Cancelamento
            {
                infCFe = new InformacoesCancelamento
                {
                    ide = new IdeCancelamento { CNPJ = cnpjSoftwareHouse, signAC = configuracao.AssinaturaAC, numeroCaixa = configuracao.NumeroCaixa },
                    dest = new DestCancelamento()
                }
            };
            cpfCnpj = LimpaDocumento(cpfCnpj);
            // The buyer's CPF (11 digits) or CNPJ (14 digits) is written only while versaoLayout
            // is below 0.07, which includes the unknown layout 0. Any other length is left out
            // without an error.
            if (versaoLayout < 0.07M && !string.IsNullOrEmpty(cpfCnpj))
            {
                if (cpfCnpj.Length == 11) canc.infCFe.dest.CPF = cpfCnpj;
                else if (cpfCnpj.Length == 14) canc.infCFe.dest.CNPJ = cpfCnpj;
            }
            // Serialised under the CFeCanc root, with infCFe as its first child.
            XmlDocument doc = Serializa(canc, "CFeCanc");
            XmlElement inf = (XmlElement)doc.DocumentElement.FirstChild;
            inf.SetAttribute("chCanc", chave);
            XmlNode dest = inf.SelectSingleNode("dest");
            // An empty emit is placed before dest and an empty total is appended last, elements
            // the cancellation classes do not produce themselves.
            inf.InsertBefore(doc.CreateElement("emit"), dest);
            inf.AppendChild(doc.CreateElement("total"));
            string info;
            // Only the root element's OuterXml is sent, so no XML declaration goes to the device.
            RetornoSAT retorno = TrataRetorno(CancelarUltimaVenda(NumeroSessao(), configuracao.CodigoAtivacao, chave, doc.DocumentElement.OuterXml), true, out info);
            if (retorno.Retorno.Codigo == 1 && !LeRetornoVenda(info, infoRetornoCFe))
                retorno.Retorno = RetornoSAT.RetornaMensagem(2);
            return retorno;
        }
        #endregion

        /// <summary>
        /// Reads "arquivoCFeBase64|timeStamp|CFe+chave|valorTotal|CPFCNPJ|assinaturaQRCODE".
        /// </summary>
        private static bool LeRetornoVenda(string info, InfoRetornoCuponsSAT cupom)
        {
            try
            {
                // Exactly six fields are required; any other count returns false before cupom is
                // touched.
                string[] c = info.Split('|');
                if (c.Length != 6) return false;
                // The first field is the whole returned CF-e in base64, decoded as UTF-8 and
                // parsed again by LeTotais.
                cupom.ArquivoRetornado = Encoding.UTF8.GetString(Convert.FromBase64String(c[0]));
                // The timestamp is reformatted with slashes, so yyyyMMddHHmmss becomes yyyy/MM/dd
                // HH:mm:ss.
                cupom.DataHoraEmissao = FormataData(c[1], "/");
                // Removes the three-character CFe prefix from the returned key.
                cupom.ChaveConsulta = c[2].Substring(3);
                cupom.ValorTotalCFe = Convert.ToDecimal(c[3], CultureInfo.InvariantCulture);
                cupom.CpfCnpjConsumidor = c[4];
                cupom.assinaturaQRCode = c[5];
                // Takes six characters starting 13 from the end of the key; for a 44-character
                // key, that is zero-based positions 31 to 36. A key shorter than 13 characters
                // throws, and the method returns false.
                cupom.NumeroCFe = cupom.ChaveConsulta.Substring(cupom.ChaveConsulta.Length - 13, 6);
                // An XML or number error inside LeTotais also reaches the catch, so the whole
                // reply is reported as unreadable.
                cupom.ArquivoRetorno = LeTotais(cupom.ArquivoRetornado);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static ArquivoCFeRetornoSAT LeTotais(string arquivo)
        {
            var ret = new ArquivoCFeRetornoSAT { FormasPgto = new List<PagamentoRetornoSAT>() };
            var doc = new XmlDocument();
            doc.LoadXml(arquivo);
            // Reads one total by XPath anywhere in the document. A missing or empty node counts as
            // 0, and text is parsed with a dot decimal.
            Func<string, decimal> v = caminho =>
            {
                XmlNode n = doc.SelectSingleNode(caminho);
                return n == null || n.InnerText.Length == 0 ? 0 : Convert.ToDecimal(n.InnerText, CultureInfo.InvariantCulture);
            };
            ret.TotalItens = v("//total/ICMSTot/vProd");
            ret.Desconto = v("//total/DescAcrEntr/vDescSubtot");
            ret.DecontoRateio = v("//total/ICMSTot/vDesc");
            ret.Acrescimo = v("//total/DescAcrEntr/vAcresSubtot");
            ret.AcrescimoRateio = v("//total/ICMSTot/vOutro");
            ret.TotalCFe = v("//total/vCFe");
            ret.VlrPisSt = v("//total/ICMSTot/vPISST");
            ret.VlrCofinsSt = v("//total/ICMSTot/vCOFINSST");
            ret.VlrIss = v("//total/ISSQNtot/vISS");
            ret.VlrBcIss = v("//total/ISSQNtot/vBC");
            ret.VlrPisIss = v("//total/ISSQNtot/vPIS");
            ret.VlrCofinsIss = v("//total/ISSQNtot/vCOFINS");
            ret.VlrPisStIss = v("//total/ISSQNtot/vPISST");
            ret.VlrCofinsStIss = v("//total/ISSQNtot/vCOFINSST");
            // The change amount appears once, so it is attached to the first payment only and
            // reset for the rest: with two payments and vTroco 5.00, the first gets Troco 5.00 and
            // the second 0.
            decimal troco = v("//pgto/vTroco");
            foreach (XmlNode mp in doc.SelectNodes("//pgto/MP"))
            {
                // Descricao is the FPGTO_SAT member name for the numeric cMP; a number with no
                // matching member gives null.
                ret.FormasPgto.Add(new PagamentoRetornoSAT
                {
                    Descricao = Enum.GetName(typeof(FPGTO_SAT), Convert.ToInt32(mp["cMP"].InnerText)),
                    VlrForma = Convert.ToDecimal(mp["vMP"].InnerText, CultureInfo.InvariantCulture),
                    Troco = troco
                });
                troco = 0;
            }
            XmlNode obs = doc.SelectSingleNode("//infAdic/infCpl");
            ret.InfoAdicional = obs == null ? null : obs.InnerText;
            XmlNode fisco = doc.SelectSingleNode("//infAdic/obsFisco");
            ret.InfoFisco = fisco == null ? null : fisco.InnerText;
            return ret;
        }

        private static XmlDocument Serializa(object estrutura, string raiz)
        {
            var doc = new XmlDocument();
            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding xsi
            // and xsd declarations to the root.
            ns.Add("", "");
            using (var sw = new StringWriter())
            {
                // XmlRootAttribute replaces the type's own root name with raiz. The text is
                // reloaded into an XmlDocument so callers can reshape it.
                new XmlSerializer(estrutura.GetType(), new XmlRootAttribute(raiz)).Serialize(sw, estrutura, ns);
                doc.LoadXml(sw.ToString());
            }
            return doc;
        }

        /// <summary>
        /// Serializes the sale and reshapes it into the CF-e layout: versaoDadosEnt on infCFe, each
        /// det straight under infCFe with nItem as attribute, and the MP entries straight under pgto.
        /// </summary>
        private string XmlVenda(CFe cfe)
        {
            XmlDocument doc = Serializa(cfe, "CFe");
            XmlElement inf = (XmlElement)doc.DocumentElement.FirstChild;
            // Uses the layout from ConsultaStatus, or 0.08 when none is known; invariant
            // formatting writes it with a dot, as "0.08".
            inf.SetAttribute("versaoDadosEnt", (versaoLayout == 0 ? 0.08M : versaoLayout).ToString(CultureInfo.InvariantCulture));
            XmlNode detalhamento = inf.SelectSingleNode("Detalhamento");
            // ToList copies the det nodes first, because each one is moved out of Detalhamento
            // inside the loop, which would otherwise change the node list being walked.
            foreach (XmlElement det in detalhamento.SelectNodes("det").Cast<XmlElement>().ToList())
            {
                XmlNode nItem = det.SelectSingleNode("nItem");
                // The nItem child becomes an attribute: <det><nItem>1</nItem><prod>…</prod></det>
                // turns into <det nItem="1"><prod>…</prod></det>.
                det.SetAttribute("nItem", nItem.InnerText);
                det.RemoveChild(nItem);
                // The same move applies to obsFiscoDet, whose xCampoDet child becomes an attribute
                // and leaves xTextoDet as its only child.
                XmlElement obs = (XmlElement)det.SelectSingleNode("prod/obsFiscoDet");
                if (obs != null)
                {
                    XmlNode campo = obs.SelectSingleNode("xCampoDet");
                    obs.SetAttribute("xCampoDet", campo.InnerText);
                    obs.RemoveChild(campo);
                }
                // Inserting each det just before Detalhamento keeps the original item order; the
                // emptied wrapper is removed afterwards.
                inf.InsertBefore(det, detalhamento);
            }
            inf.RemoveChild(detalhamento);
            XmlNode meios = inf.SelectSingleNode("pgto/MeiosPagamento");
            if (meios != null)
            {
                // MP entries are lifted the same way so they sit directly under pgto, and then the
                // MeiosPagamento wrapper is dropped.
                foreach (XmlNode mp in meios.SelectNodes("MP").Cast<XmlNode>().ToList())
                    meios.ParentNode.InsertBefore(mp, meios);
                meios.ParentNode.RemoveChild(meios);
            }
            // The root's OuterXml leaves out the XML declaration.
            return doc.DocumentElement.OuterXml;
        }

        private bool MontaCFe(List<ProdutoSAT> produtos, ConsumidorSAT consumidor, EntregaSAT entrega, List<PagamentoSAT> pagamentos,
            EmitenteSAT emitente, TotalSat total, string infoAdicional, out CFe cfe, out RetornoSAT retorno)
        {
            cfe = new CFe();
            retorno = Retorno(1);
            var inf = cfe.infCFe = new InformacoesCFe();
            // ide is filled before any validation and reads configuracao directly, so callers must
            // have checked it for null, as EnviaVenda does.
            inf.ide = new Ide { CNPJ = cnpjSoftwareHouse, signAC = configuracao.AssinaturaAC, numeroCaixa = configuracao.NumeroCaixa };

            if (emitente == null) { retorno = Retorno(51); return false; }
            string cnpj = LimpaDocumento(emitente.CNPJ);
            if (string.IsNullOrEmpty(cnpj) || cnpj.Length != 14) { retorno = Retorno(51); return false; }
            // The IE length is checked before cleaning, so dots and hyphens count toward the 10 to
            // 18 range; the cleaned value is the one stored.
            if (string.IsNullOrEmpty(emitente.IE) || emitente.IE.Length < 10 || emitente.IE.Length > 18) { retorno = Retorno(60); return false; }
            if (emitente.IM != null && emitente.IM.Length > 20) { retorno = Retorno(87); return false; }
            if (emitente.IndRatISS != null && emitente.IndRatISS != "S" && emitente.IndRatISS != "N") { retorno = Retorno(61); return false; }
            // An empty IM becomes null so no element is written, and a null IndRatISS, already
            // allowed by the check above, is written as "N".
            inf.emit = new Emitente { CNPJ = cnpj, IE = LimpaDocumento(emitente.IE), IM = string.IsNullOrEmpty(emitente.IM) ? null : emitente.IM, cRegTribISSQN = emitente.CodRegimeTribISS, indRatISSQN = emitente.IndRatISS ?? "N" };

            // dest is always created, so an empty dest element is sent when there is no consumer.
            inf.dest = new Destinatario();
            if (consumidor != null)
            {
                string cnpjDest = LimpaDocumento(consumidor.Cnpj), cpf = LimpaDocumento(consumidor.Cpf);
                if (!string.IsNullOrEmpty(cnpjDest) && cnpjDest.Length != 14) { retorno = Retorno(51); return false; }
                if (!string.IsNullOrEmpty(cpf) && cpf.Length != 11) { retorno = Retorno(68); return false; }
                if (!string.IsNullOrEmpty(consumidor.RazaoSocial) && consumidor.RazaoSocial.Length < 2) { retorno = Retorno(55); return false; }
                inf.dest.CNPJ = string.IsNullOrEmpty(cnpjDest) ? null : cnpjDest;
                inf.dest.CPF = string.IsNullOrEmpty(cpf) ? null : cpf;
                // The name is cut to 60 characters before LimpaCaracteres, so dropped punctuation
                // can leave it shorter than 60.
                inf.dest.xNome = string.IsNullOrEmpty(consumidor.RazaoSocial) ? null : LimpaCaracteres(consumidor.RazaoSocial.Length > 60 ? consumidor.RazaoSocial.Substring(0, 60) : consumidor.RazaoSocial);
            }

            if (entrega != null)
            {
                if (string.IsNullOrEmpty(entrega.Logradouro)) { retorno = Retorno(38); return false; }
                if (string.IsNullOrEmpty(entrega.Numero)) { retorno = Retorno(39); return false; }
                if (string.IsNullOrEmpty(entrega.Bairro)) { retorno = Retorno(40); return false; }
                if (string.IsNullOrEmpty(entrega.Municipio)) { retorno = Retorno(41); return false; }
                if (string.IsNullOrEmpty(entrega.Estado) || entrega.Estado.Length != 2) { retorno = Retorno(42); return false; }
                // UF must be exactly two characters and is uppercased. Street, complement,
                // district and city go through LimpaCaracteres, while the number is sent as given.
                inf.entrega = new Entrega { xLgr = LimpaCaracteres(entrega.Logradouro), nro = entrega.Numero, xCpl = string.IsNullOrEmpty(entrega.Complemento) ? null : LimpaCaracteres(entrega.Complemento), xBairro = LimpaCaracteres(entrega.Bairro), xMun = LimpaCaracteres(entrega.Municipio), UF = entrega.Estado.ToUpper() };
            }

            inf.Detalhamento = new List<det>();
            int item = 0;
            // Items are numbered from 1 in list order; XmlVenda turns that number into the nItem
            // attribute.
            foreach (ProdutoSAT p in produtos)
            {
                item++;
                // Quantity always has 4 decimals and unit price the configured 2 or 3. Discount
                // and surcharge are written with 2 decimals only when positive. CEST is written
                // only for layout 0.08 or later, and indRegra is "T" only for Truncamento.
                var prod = new Prod
                {
                    cProd = p.CodigoBarra, cEAN = string.IsNullOrEmpty(p.GTIN) ? null : p.GTIN,
                    xProd = p.Descricao == null ? null : LimpaCaracteres(p.Descricao),
                    NCM = string.IsNullOrEmpty(p.NCM) ? null : p.NCM,
                    CEST = versaoLayout >= 0.08M && !string.IsNullOrEmpty(p.CEST) ? p.CEST : null,
                    CFOP = p.Cfop, uCom = p.Unidade, qCom = Valor(p.QtdeVenda, 4),
                    vUnCom = Valor(p.VlrUnitario, configuracao.CasasDecimais),
                    indRegra = p.IndicadorAT == IAT_SAT.Truncamento ? "T" : "A",
                    vDesc = p.vlrDesc > 0 ? Valor(p.vlrDesc, 2) : null,
                    vOutro = p.VlrAcres > 0 ? Valor(p.VlrAcres, 2) : null
                };
                // For CFOP 5656 with "[ANP:" in the description, the text after that tag up to,
                // but not including, the last character becomes the observation. For example,
                // "ITEM [ANP:123456789]" gives "123456789".
                if (p.Cfop == "5656" && p.Descricao != null && p.Descricao.Contains("[ANP:"))
                {
                    int pos = p.Descricao.IndexOf("[ANP:", StringComparison.Ordinal) + 5;
                    prod.obsFiscoDet = new ObsFiscoDet { xCampoDet = "Cod. Produto ANP", xTextoDet = p.Descricao.Substring(pos, p.Descricao.Length - pos - 1) };
                }
                var imposto = new Imposto { vItem12741 = Valor(p.vlrTributos, 2), ICMS = new ICMS(), PIS = new PIS(), COFINS = new COFINS() };
                // An empty origin code is sent as 0.
                int orig = string.IsNullOrEmpty(p.IcmsCodOrig) ? 0 : Convert.ToInt32(p.IcmsCodOrig);
                // A CSOSN other than empty or "0" selects a CSOSN group: "900" uses ICMSSN900 with
                // the rate, and any other uses ICMSSN102 without one. Otherwise CST 00, 20 and 90
                // use ICMS00 with the rate, and every other CST, null included, uses ICMS40.
                if (!string.IsNullOrEmpty(p.IcmsCodCsosn) && p.IcmsCodCsosn != "0")
                {
                    if (p.IcmsCodCsosn == "900")
                        imposto.ICMS.ICMSSN900 = new ICMSSN900 { Orig = orig, CSOSN = p.IcmsCodCsosn, pICMS = Valor(p.IcmsPercAliq, 2) };
                    else
                        imposto.ICMS.ICMSSN102 = new ICMSSN102 { Orig = orig, CSOSN = p.IcmsCodCsosn };
                }
                else if (p.IcmsCodCst == "00" || p.IcmsCodCst == "20" || p.IcmsCodCst == "90")
                    imposto.ICMS.ICMS00 = new ICMS00 { Orig = orig, CST = p.IcmsCodCst, pICMS = Valor(p.IcmsPercAliq, 2) };
                else
                    imposto.ICMS.ICMS40 = new ICMS40 { Orig = orig, CST = p.IcmsCodCst };

                // The rate arrives as a percent and is sent as a fraction with 4 decimals: 1.65
                // becomes "0.0165", and zero or negative gives "0.0000".
                string pPis = Valor(p.PisPercAliq > 0 ? p.PisPercAliq / 100 : 0, 4);
                // The CST selects exactly one PIS group; any CST not listed, null included, falls
                // to PISOutr with base and rate.
                switch (p.PisCodCst)
                {
                    case "01": case "02": case "05":
                        imposto.PIS.PISAliq = new PisAliq { CST = p.PisCodCst, vBC = Valor(p.PisVlrBaseCalc, 2), pPIS = pPis };
                        if (p.PisCodCst == "05")
                            imposto.PISST = new PISST { vBC = Valor(p.PisVlrBaseCalc, 2), pPIS = Valor(p.PisPercAliq, 4) };
                        break;
                    case "03":
                        // CST 03 is per quantity: the sold quantity is the base and PisVlrAliq is
                        // the amount per unit.
                        imposto.PIS.PISQtde = new PISQtde { CST = p.PisCodCst, qBCProd = Valor(p.QtdeVenda, 4), vAliqProd = Valor(p.PisVlrAliq, 4) };
                        break;
                    case "04": case "06": case "07": case "08": case "09":
                        imposto.PIS.PISNT = new PISNT { CST = p.PisCodCst };
                        break;
                    case "49":
                        imposto.PIS.PISSN = new PISSN { CST = p.PisCodCst };
                        break;
                    default:
                        imposto.PIS.PISOutr = new PISOutr { CST = p.PisCodCst, vBC = Valor(p.PisVlrBaseCalc, 2), pPIS = pPis };
                        break;
                }
                // COFINS follows the PIS rules field for field, so 7.6 becomes "0.0760", and for
                // CST 05 COFINSST gets "7.6000".
                string pCofins = Valor(p.CofinsPercAliq > 0 ? p.CofinsPercAliq / 100 : 0, 4);
                switch (p.CofinsCodCst)
                {
                    case "01": case "02": case "05":
                        imposto.COFINS.COFINSAliq = new COFINSAliq { CST = p.CofinsCodCst, vBC = Valor(p.CofinsVlrBaseCalc, 2), pCOFINS = pCofins };
                        if (p.CofinsCodCst == "05")
                            imposto.COFINSST = new COFINSST { vBC = Valor(p.CofinsVlrBaseCalc, 2), pCOFINS = Valor(p.CofinsPercAliq, 4) };
                        break;
                    case "03":
                        imposto.COFINS.COFINSQtde = new COFINSQtde { CST = p.CofinsCodCst, qBCProd = Valor(p.QtdeVenda, 4), vAliqProd = Valor(p.CofinsVlrAliq, 4) };
                        break;
                    case "04": case "06": case "07": case "08": case "09":
                        imposto.COFINS.COFINSNT = new COFINSNT { CST = p.CofinsCodCst };
                        break;
                    case "49":
                        imposto.COFINS.COFINSSN = new COFINSSN { CST = p.CofinsCodCst };
                        break;
                    default:
                        imposto.COFINS.COFINSOutr = new COFINSOutr { CST = p.CofinsCodCst, vBC = Valor(p.CofinsVlrBaseCalc, 2), pCOFINS = pCofins };
                        break;
                }
                // ISSQN is written only when both IssqnIndIncFisc and the rate are positive.
                // Math.Round uses its default to-even rule here, so 2.345 becomes 2.34.
                if (p.IssqnIndIncFisc > 0 && p.IssqnVlrAliq > 0)
                    imposto.ISSQN = new ISSQN { vDeducISSQN = Math.Round(p.IssqnVlrDeducBaseCalc, 2), vAliq = Math.Round(p.IssqnVlrAliq, 2), cNatOp = p.IssqnNatOper, indIncFisc = p.IssqnIndIncFisc };
                inf.Detalhamento.Add(new det { nItem = item, prod = prod, imposto = imposto, infAdProd = string.IsNullOrEmpty(p.InfoAdic) ? null : p.InfoAdic });
            }

            // Payments are checked only after all items are built, and 1 to 10 entries are
            // required (code 88).
            if (pagamentos == null || pagamentos.Count == 0 || pagamentos.Count > 10) { retorno = Retorno(88); return false; }
            inf.pgto = new Pagamento { MeiosPagamento = new List<MP>() };
            foreach (PagamentoSAT pg in pagamentos)
            {
                // Rounded away from zero before the check, so 0.005 counts as 0.01 and passes,
                // while 0.004 rounds to 0 and fails with code 49.
                decimal valor = Math.Round(pg.VlrPagamento, 2, MidpointRounding.AwayFromZero);
                if (valor <= 0) { retorno = Retorno(49); return false; }
                if (!string.IsNullOrEmpty(pg.CodAdministradora) && pg.CodAdministradora.Length > 3) { retorno = Retorno(50); return false; }
                // cMP is the FPGTO_SAT number as two digits, so 3 becomes "03"; an empty
                // administrator code is left out.
                inf.pgto.MeiosPagamento.Add(new MP { cMP = ((int)pg.CodForma).ToString("00"), vMP = Valor(valor, 2), cAdmC = string.IsNullOrEmpty(pg.CodAdministradora) ? null : pg.CodAdministradora });
            }

            inf.total = new Total();
            if (total != null)
            {
                // Only the net of surcharge and discount is sent. Surcharge 5 and discount 2 give
                // vAcresSubtot "3.00", the reverse gives vDescSubtot "3.00", and equal values send
                // no DescAcrEntr.
                if (total.VlrAcresc != total.VlrDesc && (total.VlrAcresc > 0 || total.VlrDesc > 0))
                    inf.total.DescAcrEntr = total.VlrAcresc > total.VlrDesc
                        ? new DescAcrTotal { vAcresSubtot = Valor(total.VlrAcresc - total.VlrDesc, 2) }
                        : new DescAcrTotal { vDescSubtot = Valor(total.VlrDesc - total.VlrAcresc, 2) };
                // Without a total argument, this value is not set and total stays an empty
                // element.
                inf.total.vCFeLei12741 = Valor(total.VlrTributos, 2);
            }

            if (!string.IsNullOrEmpty(infoAdicional))
            {
                // Text over 5000 characters fails with code 89; empty text adds no infAdic, and
                // success leaves retorno at code 1.
                if (infoAdicional.Length > 5000) { retorno = Retorno(89); return false; }
                inf.infAdic = new InformacoesAdicionais { infCpl = infoAdicional };
            }
            return true;
        }
    }
}
