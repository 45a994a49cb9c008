/*
 * Declares the driver contract for an ECF: reading device data, counters and totals, printing
 * readings and reports, running fiscal coupons, non-fiscal coupons and CCD, and controlling the
 * drawer, cutter and serial link. Nearly every operation returns a RetornoIF and hands data back
 * through out parameters. Many operations come in pairs, where the shorter overload drops
 * arguments such as a consumer, a message or an adjustment value.
 */
using System;
using Draberix.Automacao.ECF.Structs;

namespace Draberix.Automacao.ECF
{
    public interface IECF
    {
        /// <summary>
        /// The property has both get and set, so the configuration object can be replaced on a live
        /// instance.
        /// </summary>
        ICFGECF Configuracao { get; set; }

        /// <summary>
        /// Turns a raw numeric return code into a RetornoIF, delivered through the out parameter,
        /// while also returning an int.
        /// </summary>
        int TrataRetorno(int numRetorno, out RetornoIF retorno);

        /// <summary>
        /// These three lookups each turn a number into a MensagemIF, with separate lookups for
        /// errors, warnings and methods.
        /// </summary>
        MensagemIF RetornaErro(int numErro);
        MensagemIF RetornaAviso(int numAviso);
        MensagemIF RetornaMetodo(int numMetodo);

        /// <summary>
        /// Each Le member below is a query whose result arrives only through its out parameter,
        /// next to the returned RetornoIF.
        /// </summary>
        RetornoIF LeInformacaoIF(out InformacaoIF infoIF);
        RetornoIF LeCadastroEmpresa(out EmpresaIF empresa);
        RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas);
        RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais);
        RetornoIF LeCadastroFormasPagto(out string[] formasPagto);
        RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais);
        RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs);
        RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs);
        RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores);
        RetornoIF LeDataHoraIF(out DateTime dataHoraIF);
        RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ);
        RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia);
        /// <summary>
        /// LeDadosUltimaRZ and GeraMapaResumo both take an int cooi. ImprimeReducaoZ(DateTime, out
        /// int) yields a value of that same name and type, so its output can be passed straight to
        /// them.
        /// </summary>
        RetornoIF LeDadosUltimaRZ(int cooi, out MapaResumoIF mapaResumo);
        RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal);
        RetornoIF LeVersaoDll(out string versaoDll);
        RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal);
        RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar);
        RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco);
        RetornoIF LeNumUltimoItemCupomFiscal(out int numItem);
        RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal);
        RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal);
        RetornoIF LePercMfdLivre(out decimal percMfdLivre);
        RetornoIF LeNumEcf(out int num);
        RetornoIF LeCooAtual(out int coo);

        RetornoIF RetornaStatus(int codStatus);

        RetornoIF ImprimeLeituraX();
        /// <summary>
        /// The two overloads select the memory read range either by dates or by CRZ numbers. Both
        /// use an LMF_IF to choose the read type.
        /// </summary>
        RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura);
        RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura);
        RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFpgto);
        RetornoIF ImprimeSangria(decimal vlrSangria);
        /// <summary>
        /// These overloads differ only in the type of their out parameter. One yields cooi, and the
        /// other yields a MapaResumoIF directly, skipping a separate GeraMapaResumo call.
        /// </summary>
        RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi);
        RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo);
        RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo);        
        RetornoIF ImprimeConfiguracaoIF();

        /// <summary>
        /// The RG text can be printed through separate open, text and close members. The ImprimeRG
        /// overloads instead take the whole text as a string array in a single call.
        /// </summary>
        RetornoIF AbreRGX();
        RetornoIF AbreRG(string nomeRG);
        RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida);
        RetornoIF EncerraRG();
        RetornoIF ImprimeRG(string nome, string[] texto);
        RetornoIF ImprimeRG(string[] texto, bool impressaoRapida);

        RetornoIF RetornaCcfCoo(out int ccf, out int coo);

        /// <summary>
        /// Both overloads report ccf and coo through out parameters, and the first one also takes a
        /// ConsumidorIF.
        /// </summary>
        RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo);
        RetornoIF AbreCupomFiscal(out int ccf, out int coo);

        /// <summary>
        /// The full form adds an IAD_IF and its value, and the six-argument form omits them.
        /// Quantity and unit value are decimal, not double.
        /// </summary>
        RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc);
        RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario);
        /// <summary>
        /// Item-level adjustments and cancellations address the item by its int number, the kind of
        /// value LeNumUltimoItemCupomFiscal returns.
        /// </summary>
        RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres);
        RetornoIF CancelaItemCupomFiscal(int numItem);
        RetornoIF CancelaDescontoItemCupomFiscal(int numItem);
        RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem);

        /// <summary>
        /// Takes acrescimo and desconto as two separate values. The overload without arguments
        /// passes none.
        /// </summary>
        RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc);
        RetornoIF TotalizaCupomFiscal();
        RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional);
        RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto);
        RetornoIF EncerraCupomFiscal();
        RetornoIF EncerraCupomFiscal(string[] msgPromo);
        RetornoIF IdentificaConsumidor(ConsumidorIF consumidor);
        RetornoIF CancelaCupomFiscal();

        RetornoIF ImprimeCupomFiscalAdicional();

        /// <summary>
        /// This mirrors the fiscal coupon set, but opening yields gnf instead of ccf, and items are
        /// identified by a tnf string.
        /// </summary>
        RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo);
        RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo);
        RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc);
        RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto);
        RetornoIF CancelaItemCupomNaoFiscal(int numItem);
        RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem);
        RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem);
        RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc);
        RetornoIF TotalizaCupomNaoFiscal();
        RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional);
        RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto);
        RetornoIF EncerraCupomNaoFiscal();
        /// <summary>
        /// Takes a single string, whereas EncerraCupomFiscal takes a string array.
        /// </summary>
        RetornoIF EncerraCupomNaoFiscal(string msgPromo);
        RetornoIF CancelaCupomNaoFiscal();

        /// <summary>
        /// A CCD can be produced either with open, text and close calls or with ImprimeCcd in one
        /// call. Both routes take the coo and the payment index.
        /// </summary>
        RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor);
        RetornoIF ImprimeTextoCcd(string texto);
        RetornoIF EncerraCcd();

        RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor);
        /// <summary>
        /// EstornaCcd has four overloads, ranging from no arguments to the full set of payment,
        /// both coo values and consumer. They are told apart only by their parameter lists.
        /// </summary>
        RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor);
        RetornoIF EstornaCcd();

        RetornoIF ImprimeSegundaViaCcd();
        RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo);
        RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor);
        
        /// <summary>
        /// Takes a target directory plus an inclusive-looking date range given as two DateTime
        /// values.
        /// </summary>
        RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final);

        RetornoIF AbreGaveta();
        RetornoIF AcionaGuilhotina(CORTE_IF corte);
        /// <summary>
        /// This overload takes no CORTE_IF, leaving the cut mode to the implementation.
        /// </summary>
        RetornoIF AcionaGuilhotina();

        /// <summary>
        /// One overload sets the port and speed, and the other reports them back through out
        /// parameters.
        /// </summary>
        RetornoIF AbreComunicacao(string porta, int velocidade);
        RetornoIF AbreComunicacao(out string porta, out int velocidade);
    }
}
