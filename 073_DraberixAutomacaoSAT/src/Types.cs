/*
 * Defines the data types that an SAT fiscal coupon (CF-e) automation layer passes around: the
 * buyer, the issuer and its company data, delivery address, device configuration, products with
 * their tax fields, payments, device status, the totals and return file of an issued coupon, and a
 * result wrapper. These are plain property bags with no behaviour, except RetornoSAT, which turns
 * an integer result code into a MensagemSAT carrying a Portuguese message. Several properties
 * attach a TestValue through the framework's test-tools attribute. No type here validates its own
 * values; the error texts in RetornoSAT.RetornaMensagem name the fields that other code rejects.
 */
using System;
using System.Collections.Generic;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
namespace Draberix.Automacao.SAT
{
    /// <summary>
    /// Buyer identification for a coupon. Cpf and Cnpj are independent properties, and nothing here
    /// stops both being set or both being left null. RetornaMensagem has separate codes for an
    /// invalid buyer CPF (68) and an invalid buyer name (55).
    /// </summary>
    [Serializable]
    public class ConsumidorSAT
    {
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "12345678909")]
            public string Cpf
        { get; set; }
        public string Cnpj
        { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "NOME CLIENTE DESTINATÁRIO")]
            public string RazaoSocial { get; set; }
    }
    /// <summary>
    /// Issuer tax identifiers kept as raw strings: CNPJ, state registration (IE), municipal
    /// registration (IM) and the two ISS-related indicators. Message 61 in RetornaMensagem expects
    /// IndRatISS to be S or N, and message 75 refers to a wrong issuer tax regime.
    /// </summary>
    public class EmitenteSAT
    {
        public string CNPJ { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string CodRegimeTribISS { get; set; }
        public string IndRatISS { get; set; }
    }
    /// <summary>
    /// Issuer company data used by ConfiguracaoSAT.EmpresaEmitente. Unlike EmitenteSAT it is marked
    /// Serializable and carries name, trade name and address. Cnpj is a formatted string, as its
    /// test value with dots, slash and dash shows, so no digits-only format is assumed here.
    /// </summary>
    [Serializable]
    public class EmpresaSAT
    {
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "RAZÃO SOCIAL EMITENTE")]
            public string RazaoSocial { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "FANTASIA EMITENTE")]
            public string Fantasia { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "Rua Exemplo, 100 ")]
            public string Endereco { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "11.111.111/1111-11")]
            public string Cnpj { get; set; }
        public string IM { get; set; }
        public string IE { get; set; }
    }
    /// <summary>
    /// Delivery address fields, all free text. Messages 38 to 42 in RetornaMensagem report an
    /// invalid street, number, neighbourhood, municipality and state, in that order.
    /// </summary>
    public class EntregaSAT
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Municipio { get; set; }
        public string Estado { get; set; }
    }

    /// <summary>
    /// Device-level settings shared by every coupon: the emitting company, activation code, AC
    /// signature, till number, rounding or truncation indicator and number of decimal places.
    /// EmpresaEmitente has no default, so it stays null until assigned. Related error texts are 18
    /// (activation code), 53 (SignAC), 59 (till number), 62 (indicator must be A or T) and 86
    /// (decimal places).
    /// </summary>
    public class ConfiguracaoSAT
    {
        public EmpresaSAT EmpresaEmitente { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "123456789")]
        public string CodigoAtivacao { get; set; }
          [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue="11111111111112222222222222211111111111111222222222222221111111111111122222222222222111111111111112222222222222211111111111111222222222222221111111111111122222222222222111111111111112222222222222211111111111111222222222222221111111111111222222222222221111111111111122222222222222111111111111112222222222222211111111111111222222222222221111111115")]
        public string AssinaturaAC { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue="001")]
        public string NumeroCaixa { get; set; }
        /// <summary>
        /// An enum member can be an attribute argument, so the test value is given as the IAT_SAT
        /// member itself rather than as a string.
        /// </summary>
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue=IAT_SAT.Arredondamento)]
        public IAT_SAT IndicadorAT { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue=2)]
        public int CasasDecimais { get; set; }
    }
    /// <summary>
    /// Summary of one issued coupon as returned by the device. Most fields stay text exactly as
    /// received, and only ValorTotalCFe is parsed to decimal. ArquivoRetorno holds the parsed
    /// detail of the returned file and is null until assigned.
    /// </summary>
    public class InfoRetornoCuponsSAT
    {
        public string ArquivoRetornado { get; set; }
        public string DataHoraEmissao { get; set; }
        public string ChaveConsulta { get; set; }
        public decimal ValorTotalCFe { get; set; }
        public string CpfCnpjConsumidor { get; set; }
        /// <summary>
        /// The lower-case name is part of the public surface and must stay spelled this way for any
        /// code that binds to it by name.
        /// </summary>
        public string assinaturaQRCode { get; set; }
        public string NumeroCFe { get; set; }
        public ArquivoCFeRetornoSAT ArquivoRetorno { get; set; }
        
    }
    /// <summary>
    /// One payment line as read back from a returned coupon. Troco is the change given for that
    /// form and VlrForma is the amount paid with it.
    /// </summary>
    public class PagamentoRetornoSAT
    {
        public string Descricao { get; set; }
        public decimal Troco { get; set; }
        public decimal VlrForma { get; set; }
    }
    /// <summary>
    /// One payment line sent when building a coupon. The method is a FPGTO_SAT enum value, and
    /// CodAdministradora is a free-text card-acquirer code. Message 88 says the device accepts at
    /// most ten payment forms, and message 50 covers an invalid acquirer code.
    /// </summary>
    public class PagamentoSAT
    {
        public Draberix.Automacao.SAT.FPGTO_SAT CodForma { get; set; }
        public decimal VlrPagamento { get; set; }
        public string CodAdministradora { get; set; }
    }
    /// <summary>
    /// Device status snapshot. Every field is kept as the raw text reported, including network
    /// settings, battery level, memory, timestamps and certificate dates, so callers must parse any
    /// number or date themselves. EstadoOperacao is the only field with a typed value.
    /// </summary>
    public class Status
    {
        public string Nserie { get; set; }
        public string TipoLan { get; set; }
        public string LanIp { get; set; }
        public string LanMac { get; set; }
        public string LanMask { get; set; }
        public string LanGw { get; set; }
        public string LanDns1 { get; set; }
        public string LanDns2 { get; set; }
        public string StatusLan { get; set; }
        public string NivelBateria { get; set; }
        public string MemoriaTotal { get; set; }
        public string MemoriaUsada { get; set; }
        public string DhAtual { get; set; }
        public string VersaoSB { get; set; }
        public string VersaoLayout { get; set; }
        public string UltimoCFe { get; set; }
        public string ListaInicial { get; set; }
        public string ListaFinal { get; set; }
        public string DhUltimoCFeSefaz { get; set; }
        public string DhUltimaComSefaz { get; set; }
        public string EmissaoCertificado { get; set; }
        public string VencimentoCertificado { get; set; }
        public Draberix.Automacao.SAT.Enumerados.EstadoOperacao EstadoOperacao { get; set; }

    }
    /// <summary>
    /// Coupon-level discount, surcharge and tax totals, all decimal and zero by default. Message 90
    /// reports an invalid total.
    /// </summary>
    public class TotalSat
    {
        public decimal VlrDesc { get; set; }
        public decimal VlrAcresc { get; set; }
        public decimal VlrTributos { get; set; }
        
    }
    /// <summary>
    /// Parsed detail of a returned coupon: discounts and surcharges, both direct and prorated, the
    /// item and coupon totals, payment lines, free-text info and PIS/COFINS/ISS amounts. FormasPgto
    /// has no initializer, so it is null rather than empty until someone assigns it.
    /// </summary>
    public class ArquivoCFeRetornoSAT
    {
        public decimal Desconto { get; set; }
        /// <summary>
        /// The property name is spelled "Deconto" and must stay that way for existing callers.
        /// </summary>
        public decimal DecontoRateio { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal AcrescimoRateio { get; set; }
        public decimal TotalItens { get; set; }
        public decimal TotalCFe { get; set; }
        public List<Draberix.Automacao.SAT.PagamentoRetornoSAT> FormasPgto { get; set; }
        public string InfoFisco { get; set; }
        public string InfoAdicional { get; set; }
        public decimal VlrPisSt { get; set; }
        public decimal VlrCofinsSt { get; set; }
        public decimal VlrIss { get; set; }
        public decimal VlrBcIss { get; set; }
        public decimal VlrPisIss { get; set; }
        public decimal VlrCofinsIss { get; set; }
        public decimal VlrPisStIss { get; set; }
        public decimal VlrCofinsStIss { get; set; }
    }
    /// <summary>
    /// A code-and-text pair. When built by RetornaMensagem, Codigo is either the known code passed
    /// in or -1, and -1 means the code was not recognised.
    /// </summary>
    public class MensagemSAT
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// One sale item with its fiscal data: identification (barcode, GTIN, NCM, CEST), description,
    /// unit, CFOP, price and quantity, discount or surcharge, and the ICMS, PIS, COFINS and ISSQN
    /// fields. Codes such as CST, CSOSN and origin are strings, so a value like "08" keeps its
    /// leading zero. With the test values, 5 per unit times 2 units gives a gross item value of 10
    /// before any discount.
    /// </summary>
    public class ProdutoSAT
    {
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "11111111")]
        public string CodigoBarra { get; set; }
        public string GTIN { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "% - PIS e COFINS cod 08 sem incidencia")]
        public string Descricao { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "Kg")]
        public string Unidade { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "5102")]
        public string Cfop { get; set; }
        /// <summary>
        /// Decimal is not allowed as an attribute argument type in C#, so the numeric test values
        /// for decimal properties are written as double literals such as 5d.
        /// </summary>
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 5d)]
        public decimal VlrUnitario { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 2d)]
        public decimal QtdeVenda { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = IAT_SAT.Arredondamento)]
        public IAT_SAT IndicadorAT { get; set; }
        /// <summary>
        /// indicadorAD chooses how the discount or surcharge amount is read, and its test value is
        /// the IAD_SAT.DESCVLR member. Message 48 reports an invalid discount or surcharge value.
        /// </summary>
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = IAD_SAT.DESCVLR)]
        public IAD_SAT indicadorAD { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal vlrDesc { get; set; }
        public decimal VlrAcres { get; set; }
        public string NCM { get; set; }
        public string CEST { get; set; }
        public string InfoAdic { get; set; }
        /// <summary>
        /// Approximate tax total for the item. Its lower-case name matches vlrDesc and indicadorAD,
        /// and any code that binds by name depends on that spelling.
        /// </summary>
        public decimal vlrTributos { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "0")]
        public string IcmsCodCst { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "0")]
        public string IcmsCodOrig { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal IcmsPercAliq { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "0")]
        public string IcmsCodCsosn { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "08")]
        public string PisCodCst { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal PisVlrBaseCalc { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal PisPercAliq { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal PisVlrAliq { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = "08")]
        public string CofinsCodCst { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal CofinsVlrBaseCalc { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal CofinsPercAliq { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal CofinsVlrAliq { get; set; }
        /// <summary>
        /// ISSQN fields apply to service items. Messages 66 and 67 reject an invalid nature of
        /// operation (IssqnNatOper) and an invalid tax-incentive indicator (IssqnIndIncFisc).
        /// </summary>
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal IssqnVlrDeducBaseCalc { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 0)]
        public decimal IssqnVlrAliq { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 7)]
        public int IssqnNatOper { get; set; }
        [Draberix.Framework.Core.TestTools.DraberixTestPropertyAttribute(TestValue = 2)]
        public int IssqnIndIncFisc { get; set; }
    }

    /// <summary>
    /// Result envelope for an SAT operation: one main message in Retorno plus separate lists of
    /// errors and warnings.
    /// </summary>
    public class RetornoSAT
    {
        /// <summary>
        /// The constructor never leaves this null. It starts as the "unidentified" message with
        /// code -1 until the caller replaces it.
        /// </summary>
        public MensagemSAT Retorno { get; set; }
        public List<MensagemSAT> Erros { get; set; }
        public List<MensagemSAT> Avisos { get; set; }

        /// <summary>
        /// Sets up a result whose state is "not yet known", so a caller that never sets Retorno
        /// still gets code -1 rather than a null reference. The lists start empty so callers can
        /// add to them without null checks.
        /// </summary>
        public RetornoSAT()
        {
            // -1 matches no case in RetornaMensagem, so this yields Codigo -1 and the text
            // "Retorno não identificado.".
            this.Retorno = RetornaMensagem(-1);
            this.Erros = new List<MensagemSAT>();
            this.Avisos = new List<MensagemSAT>();
        }

        /// <summary>
        /// Builds a message for a numeric result code. Codes 0 to 90 each have a fixed Portuguese
        /// text: 1 means success, 0 means an execution error, and most others name a specific
        /// failure. When the code matches, Codigo equals cod and infoAdicional, if not empty, is
        /// appended after one space. When nothing matches, the result is Codigo -1 with "Retorno
        /// não identificado." and infoAdicional is dropped. Example: (18, "x") gives Codigo 18 and
        /// "Código de ativação inválido. x", while (91, "x") gives Codigo -1 and only the fallback
        /// text.
        /// </summary>
        public static MensagemSAT RetornaMensagem(int cod, string infoAdicional = "")
        {
            var msg = new MensagemSAT();

            // The null text is the signal that the switch matched nothing. The check after the
            // switch relies on it staying null when no case matches.
            msg.Mensagem = null;
            msg.Codigo = -1;

            // The cases run contiguously from 0 to 90 with no default branch, so a negative or
            // larger code leaves Mensagem null. Codes 36 and 71 report that a DLL was found rather
            // than a failure, so not every nonzero code other than 1 is an error.
            switch (cod)
            {
                case 0:
                    msg.Mensagem = "Erro durante a execução.";
                    break;
                case 1:
                    msg.Mensagem = "Operação realizada com sucesso.";
                    break;
                case 2:
                    msg.Mensagem = "Erro do método";
                    break;
                case 3:
                    msg.Mensagem = "Estrutura inválida.";
                    break;
                case 4:
                    msg.Mensagem = "Tag obrigatória não informada.";
                    break;
                case 5:
                    msg.Mensagem = "Tag obrigatória não tem valor preenchido.";
                    break;
                case 6:
                    msg.Mensagem = "CFe aberto.";
                    break;
                case 7:
                    msg.Mensagem = "CFe não em fase de venda.";
                    break;
                case 8:
                    msg.Mensagem = "CFe não aberto.";
                    break;
                case 9:
                    msg.Mensagem = "CFe não em fase de totalização.";
                    break;
                case 10:
                    msg.Mensagem = "CFe não em fase de pagamento.";
                    break;
                case 11:
                    msg.Mensagem = "Não foi possível comunicar com a impressora não fiscal.";
                    break;
                case 12:
                    msg.Mensagem = "TimeOut, erro de comunicação com o SAT.";
                    break;
                case 13:
                    msg.Mensagem = "Impressora Off-Line.";
                    break;
                case 14:
                    msg.Mensagem = "Impressora sem papel.";
                    break;
                case 15:
                    msg.Mensagem = "CFe não em fase de encerramento.";
                    break;
                case 16:
                    msg.Mensagem = "Biblioteca auxiliar SAT.dll não foi encontrada/carregada.";
                    break;
                case 17:
                    msg.Mensagem = "Impressora inválida, o método só funciona com impressora Urmet Daruma DR700 ou superior, com SB versão 02.50.00 ou superior.";
                    break;
                case 18:
                    msg.Mensagem = "Código de ativação inválido.";
                    break;
                case 19:
                    msg.Mensagem = "SAT ainda não ativado.";
                    break;
                case 20:
                    msg.Mensagem = "SAT não vinculado ao AC.";
                    break;
                case 21:
                    msg.Mensagem = "Vinculação do AC não confere.";
                    break;
                case 22:
                    msg.Mensagem = "Tamanho do CFe superior a 1500KB.";
                    break;
                case 23:
                    msg.Mensagem = "SAT bloqueado pelo contribuinte.";
                    break;
                case 24:
                    msg.Mensagem = "SAT bloqueado pela SEFAZ.";
                    break;
                case 25:
                    msg.Mensagem = "SAT bloqueado por falta de comunicação.";
                    break;
                case 26:
                    msg.Mensagem = "SAT bloqueado, código de ativação incorreto.";
                    break;
                case 27:
                    msg.Mensagem = "Erro de validação do conteúdo.";
                    break;
                case 28:
                    msg.Mensagem = "SAT em processamento. Tente novamente.";
                    break;
                case 29:
                    msg.Mensagem = "Erro desconhecido na emissão.";
                    break;
                case 30:
                    msg.Mensagem = "Erro desconhecido no cancelamento.";
                    break;
                case 31:
                    msg.Mensagem = "SAT retornou erro, chame o método rUltimoErro_SAT_Daruma para verificar o erro.";
                    break;
                case 32:
                    msg.Mensagem = "Erro de comunicação com a SEFAZ.";
                    break;
                case 33:
                    msg.Mensagem = "Assinatura fora do padrão informado.";
                    break;
                case 34:
                    msg.Mensagem = "Erro desconhecido.";
                    break;
                case 35:
                    msg.Mensagem = "Parâmetro inválido ou ponteiro nulo de parâmetro.";
                    break;
                case 36:
                    msg.Mensagem = "DLL encontrada.";
                    break;
                case 37:
                    msg.Mensagem = "DLL DarumaFramework.dll não foi encontrada.";
                    break;
                case 38:
                    msg.Mensagem = "Logradouro inválido.";
                    break;
                case 39:
                    msg.Mensagem = "Número inválido.";
                    break;
                case 40:
                    msg.Mensagem = "Bairro inválido.";
                    break;
                case 41:
                    msg.Mensagem = "Município inválido.";
                    break;
                case 42:
                    msg.Mensagem = "Estado inválido.";
                    break;
                case 43:
                    msg.Mensagem = "Código do produto inválido.";
                    break;
                case 44:
                    msg.Mensagem = "Descrição do produto inválida.";
                    break;
                case 45:
                    msg.Mensagem = "Unidade do produto inválida.";
                    break;
                case 46:
                    msg.Mensagem = "CFOP inválido.";
                    break;
                case 47:
                    msg.Mensagem = "Valor unitário inválido.";
                    break;
                case 48:
                    msg.Mensagem = "Valor do desconto ou acréscimo inválido.";
                    break;
                case 49:
                    msg.Mensagem = "Valor da forma de pagamento inválido.";
                    break;
                case 50:
                    msg.Mensagem = "Código da credenciadora inválido.";
                    break;
                case 51:
                    msg.Mensagem = "CNPJ do emitente inválido.";
                    break;
                case 52:
                    msg.Mensagem = "CNPJ da Software House inválido";
                    break;
                case 53:
                    msg.Mensagem = "SignAC inválida";
                    break;
                case 54:
                    msg.Mensagem = "Encontrada Tag inválida.";
                    break;
                case 55:
                    msg.Mensagem = "Nome consumidor inválido";
                    break;
                case 56:
                    msg.Mensagem = "Quantidade inválida.";
                    break;
                case 57:
                    msg.Mensagem = "Cupom inválido.";
                    break;
                case 58:
                    msg.Mensagem = "DLLs DarumaFramework.dll e SAT.dll não foram encontradas.";
                    break;
                case 59:
                    msg.Mensagem = "Número do caixa inválido.";
                    break;
                case 60:
                    msg.Mensagem = "IE do emitente inválida.";
                    break;
                case 61:
                    msg.Mensagem = "Índice de rateio do ISSQN inválido utilize S ou N.";
                    break;
                case 62:
                    msg.Mensagem = "Índice de Arredondamento ou Truncamento inválido utilize A ou T.";
                    break;
                case 63:
                    msg.Mensagem = "Código de ICMS inválido.";
                    break;
                case 64:
                    msg.Mensagem = "Código de PIS inválido.";
                    break;
                case 65:
                    msg.Mensagem = "Código de COFINS inválido.";
                    break;
                case 66:
                    msg.Mensagem = "Natureza da Operação de ISSQN inválida.";
                    break;
                case 67:
                    msg.Mensagem = "Indicador deincentivo fiscaldo ISSQN inválido.";
                    break;
                case 68:
                    msg.Mensagem = "CPF do destinatário inválido.";
                    break;
                case 69:
                    msg.Mensagem = "DLL de dependência não foi encontrada.";
                    break;
                case 70:
                    msg.Mensagem = "Dll do fabricante não foi encontrada.";
                    break;
                case 71:
                    msg.Mensagem = "Dll encontrada.";
                    break;
                case 72:
                    msg.Mensagem = "Configuração não inicializada.";
                    break;
                case 73:
                    msg.Mensagem = "Erro na criação do xml.";
                    break;
                case 74:
                    msg.Mensagem = "Erro no preenchimento da estrutura.";
                    break;
                case 75:
                    msg.Mensagem = "Regime tributario do Emitente incorreto.";
                    break;
                case 76:
                    msg.Mensagem = "NCM inválido.";
                    break;
                case 77:
                    msg.Mensagem = "GTIN inválido.";
                    break;
                case 78:
                    msg.Mensagem = "Origem do ICMS inválido.";
                    break;
                case 79:
                    msg.Mensagem = "Percentual de alíquota do ICMS inválido.";
                    break;
                case 80:
                    msg.Mensagem = "Percentual de alíquota do PIS inválido.";
                    break;
                case 81:
                    msg.Mensagem = "Valor de alíquota do PIS inválido.";
                    break;
                case 82:
                    msg.Mensagem = "Valor Base de Cálculo do PIS inválido.";
                    break;
                case 83:
                    msg.Mensagem = "Percentual de alíquota do COFINS inválido.";
                    break;
                case 84:
                    msg.Mensagem = "Valor de alíquota do COFINS inválido.";
                    break;
                case 85:
                    msg.Mensagem = "Valor Base de Cálculo do COFINS inválido.";
                    break;
                case 86:
                    msg.Mensagem = "Número de casas decimais inválido.";
                    break;
                case 87:
                    msg.Mensagem = "IM do emitente inválido.";
                    break;
                case 88:
                    msg.Mensagem = "SAT não permite mais de dez formas de pagamento.";
                    break;
                case 89:
                    msg.Mensagem = "Informação adicional inválida.";
                    break;
                case 90:
                    msg.Mensagem = "Preenchimento do total inválido.";
                    break;

            }

            // Every case sets a non-empty literal, so this branch is taken only when cod is
            // outside 0 to 90.
            if (string.IsNullOrEmpty(msg.Mensagem))
            {
                msg.Mensagem = "Retorno não identificado.";
                msg.Codigo = -1;
            }
            else
            {
                // Only a recognised code is copied into Codigo, so a caller can test Codigo == -1
                // to tell that the code was not understood.
                msg.Codigo = cod;
                // IsNotNullOrEmpty comes from the framework's extension methods. With the default
                // "" nothing is appended and no trailing space is added.
                if (infoAdicional.IsNotNullOrEmpty())
                {
                    msg.Mensagem += " " + infoAdicional;
                }
            }

            return msg;
        }
    }
}
