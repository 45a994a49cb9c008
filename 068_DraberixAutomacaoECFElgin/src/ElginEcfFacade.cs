/*
 * Wraps ElginEcf so that every member declared here hides the base member with new and forwards
 * its arguments and out parameters unchanged to base, returning the base RetornoIF as is. The
 * exceptions are the two extra EstornaCcd overloads, which pass on only some of their arguments.
 * Because the class lists IECF again in its base list, IECF calls on an instance map to these
 * public members. Calls through an ElginEcf-typed reference, and calls made inside ElginEcf
 * itself, still bind to the base members. No state is kept here.
 */
using System;




using Draberix.Automacao.ECF;

using Draberix.Automacao.ECF.Elgin.Drivers;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;
using LmfMode = Draberix.Automacao.ECF.LMF_IF;

namespace Draberix.Automacao.ECF.Elgin
{
    public class ElginEcfFacade : ElginEcf, IECF
    {
        #region Propriedades

        /// <summary>
        /// Get and set go straight to base.Configuracao, so the wrapper keeps no configuration of
        /// its own and exposes it typed as IEcfConfig.
        /// </summary>
        public new IEcfConfig Configuracao
        {
            get { return base.Configuracao; }
            set { base.Configuracao = value; }
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Re-exposes the base translation of a driver return code: the int result and the filled
        /// RetornoIF both come from base unchanged.
        /// </summary>
        public new int TrataRetorno(int numRetorno, out RetornoIF retorno)
        {
            return base.TrataRetorno(numRetorno, out   retorno);
        }

        /// <summary>
        /// Like RetornaAviso and RetornaMetodo below, this turns a number into a MensagemIF purely
        /// by delegating to the base lookup.
        /// </summary>
        public new MensagemIF RetornaErro(int numErro)
        {
            return base.RetornaErro(numErro);
        }

        public new MensagemIF RetornaAviso(int numAviso)
        {
            return base.RetornaAviso(numAviso);
        }

        public new MensagemIF RetornaMetodo(int numMetodo)
        {
            return base.RetornaMetodo(numMetodo);
        }

        #endregion

        #region Metodos da Implementação da Interface IECF

        #region Métodos Herdados ECFVirtual


        #region Métodos de Inspeção

        /// <summary>
        /// Each inspection method returns whatever base reports; the out value is set only by the
        /// base call, with no default chosen here.
        /// </summary>
        public new RetornoIF LeInformacaoIF(out InformacaoIF infoIF)
        {
            return base.LeInformacaoIF(out infoIF);
        }

        public new RetornoIF LeCadastroEmpresa(out EmpresaIF empresa)
        {
            return base.LeCadastroEmpresa(out   empresa);
        }

        /// <summary>
        /// AbreComunicacao fills its cached table through ElginEcf's own LeCadastroAliquotas.
        /// Because of hiding, that call never reaches this wrapper, so changes here do not alter
        /// what is cached at connection time.
        /// </summary>
        public new RetornoIF LeCadastroAliquotas(out AliquotasIF aliquotas)
        {
            return base.LeCadastroAliquotas(out   aliquotas);
        }

        public new RetornoIF LeCadastroTotalizadoresNaoFiscais(out string[] totalizadoresNaoFiscais)
        {
            return base.LeCadastroTotalizadoresNaoFiscais(out   totalizadoresNaoFiscais);
        }

        public new RetornoIF LeCadastroFormasPagto(out string[] formasPagto)
        {
            return base.LeCadastroFormasPagto(out   formasPagto);
        }

        public new RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            return base.LeCadastroRelatoriosGerenciais(out   relatoriosGerenciais);
        }

        public new RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            return base.LeTotalizadoresFiscaisDiaFiscal(out   tfs);
        }

        public new RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            return base.LeTotalizadoresNaoFiscaisDiaFiscal(out   tnfs);
        }

        public new RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            return base.LeContadoresDiaFiscal(out   contadores);
        }

        public new RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            return base.LeDataHoraIF(out   dataHoraIF);
        }

        public new RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            return base.LeDataHoraReducaoZ(out   dataHoraRZ);
        }

        public new RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            return base.LeDataMovimentoDiaFiscal(out   dataMovimentoDia);
        }

        /// <summary>
        /// The cooi argument is passed through untouched, so any range or validity check on it is
        /// the base method's.
        /// </summary>
        public new RetornoIF LeDadosUltimaRZ(int cooi, out MapaResumoIF mapaResumo)
        {
            return base.LeDadosUltimaRZ(cooi, out   mapaResumo);
        }

        public new RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            return base.LeValorGrandeTotal(out   vlrGrandeTotal);
        }

        public new RetornoIF LeVersaoDll(out string versaoDll)
        {
            return base.LeVersaoDll(out   versaoDll);
        }

        public new RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            return base.LeVlrSubTotalCupomFiscal(out   vlrSubTotal);
        }

        public new RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            return base.LeVlrSaldoPagarCupomFiscal(out   vlrSaldoPagar);
        }

        public new RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            return base.LeVlrTrocoCupomFiscal(out   vlrTroco);
        }

        public new RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            return base.LeNumUltimoItemCupomFiscal(out   numItem);
        }

        public new RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            return base.LeVlrTotalUltimoItemCupomFiscal(out   vlrTotal);
        }

        public new RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            return base.LeVlrTotalCupomFiscal(out   vlrTotal);
        }

        public new RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            return base.LePercMfdLivre(out   percMfdLivre);
        }

        public new RetornoIF LeNumEcf(out int num)
        {
            return base.LeNumEcf(out   num);
        }
        #endregion

        #region Métodos Gerais

        /// <summary>
        /// This is the same status query that AcionaGuilhotina runs with code 27; the codStatus
        /// value reaches base unchanged.
        /// </summary>
        public new RetornoIF RetornaStatus(int codStatus)
        {
            return base.RetornaStatus(codStatus);
        }


        #endregion

        #region Métodos de Impressão

        #region Metodos de Impressão de Relatórios Gerenciais e Leituras
        public new RetornoIF ImprimeLeituraX()
        {
            return base.ImprimeLeituraX();
        }

        /// <summary>
        /// Reads fiscal memory by date range; the overload below reads by CRZ range. LmfMode is the
        /// using alias for LMF_IF, so both take the same enum.
        /// </summary>
        public new RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LmfMode tipoLeitura)
        {
            return base.ImprimeLeituraMemoriaFiscal(dataInicial, dataFinal, tipoLeitura);
        }

        public new RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LmfMode tipoLeitura)
        {
            return base.ImprimeLeituraMemoriaFiscal(crzInicial, crzFinal, tipoLeitura);
        }

        public new RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFpgto)
        {
            return base.ImprimeSuprimento(vlrSuprimento, idxFpgto);
        }

        public new RetornoIF ImprimeSangria(decimal vlrSangria)
        {
            return base.ImprimeSangria(vlrSangria);
        }

        /// <summary>
        /// The RZ data comes back through mapaResumo exactly as base fills it, alongside the
        /// RetornoIF.
        /// </summary>
        public new RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            return base.ImprimeReducaoZ(dataHora, out   mapaResumo);
        }


        #region Metodos do PAF sobre Mapa Resumo
        public new RetornoIF ImprimeConfiguracaoIF()
        {

            return base.ImprimeConfiguracaoIF();

        }

        #endregion
        #endregion

        #region Metodos do Relatorio Gerencial
        /// <summary>
        /// The gerencial-report methods in this region add no state between calls; any required
        /// order of open, print text and close is kept by base.
        /// </summary>
        public new RetornoIF AbreRGX()
        {
            return base.AbreRGX();
        }

        public new RetornoIF AbreRG(string nomeRG)
        {
            return base.AbreRG(nomeRG);
        }

        public new RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            return base.ImprimeTextoRG(texto, impressaoRapida);
        }

        public new RetornoIF EncerraRG()
        {
            return base.EncerraRG();
        }


        public new RetornoIF ImprimeRG(string nome, string[] texto)
        {
            return base.ImprimeRG(nome, texto);
        }

        public new RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            return base.ImprimeRG(texto, impressaoRapida);
        }
        #endregion

        #region Metodos do Cupom Fiscal


        /// <summary>
        /// The ccf and coo counters returned to the caller are the values base assigns during the
        /// open.
        /// </summary>
        public new RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            return base.AbreCupomFiscal(consumidor, out  ccf, out  coo);
        }

        public new RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            return base.AbreCupomFiscal(out  ccf, out  coo);
        }


        /// <summary>
        /// Both VendeItemCupomFiscal overloads map to the base overload with the same parameters,
        /// so the shorter one gets base's handling for the missing adjustment, not a default chosen
        /// here.
        /// </summary>
        public new RetornoIF VendeItemCupomFiscal(string  codigoItem, string descricao, string unidade, string  aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {
            return base.VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, indicadorAcresDesc, vlrAcresDesc);
        }

        public new RetornoIF VendeItemCupomFiscal(string  codigoItem,
 string descricao,
 string unidade,
 string  aliquota,
 decimal qtde,             
 decimal vlrUnitario)
        {
            return base.VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario);
        }

        public new RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            return base.LancaDescAcresItemCupomFiscal(numItem, iad, vlrDescAcres);
        }

        public new RetornoIF CancelaItemCupomFiscal(int numItem)
        {
            return base.CancelaItemCupomFiscal(numItem);
        }

        public new RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            return base.CancelaDescontoItemCupomFiscal(numItem);
        }

        public new RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            return base.CancelaAcrescimoItemCupomFiscal(numItem);
        }

        public new RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            return base.TotalizaCupomFiscal(vlrAcres, vlrDesc);
        }

        public new RetornoIF TotalizaCupomFiscal()
        {
            return base.TotalizaCupomFiscal();
        }

        public new RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            return base.EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto, msgAdicional);
        }

        public new RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return base.EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto);
        }

        public new RetornoIF EncerraCupomFiscal()
        {
            return base.EncerraCupomFiscal();
        }

        public new RetornoIF EncerraCupomFiscal(string[] msgPromo)
        {
            return base.EncerraCupomFiscal(msgPromo);
        }

        public new RetornoIF IdentificaConsumidor(ConsumidorIF consumidor)
        {
            return base.IdentificaConsumidor(consumidor);
        }

        public new RetornoIF CancelaCupomFiscal()
        {
            return base.CancelaCupomFiscal();
        }

        public new RetornoIF ImprimeCupomFiscalAdicional()
        {
            return base.ImprimeCupomFiscalAdicional();
        }

        #endregion

        #region Metodos do Cupom não Fiscal

        /// <summary>
        /// As with the fiscal receipt, gnf and coo are produced by base; the consumer-less overload
        /// below forwards to the matching base overload.
        /// </summary>
        public new RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
        {
            return base.AbreCupomNaoFiscal(consumidor, out  gnf, out  coo);
        }

        public new RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
        {
            return base.AbreCupomNaoFiscal(out  gnf, out  coo);
        }

        public new RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
        {
            return base.RecebeItemCupomNaoFiscal(tnf, vlrFpgto, iad, vlrAcresDesc);
        }

        public new RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
        {
            return base.RecebeItemCupomNaoFiscal(tnf, vlrFpgto); 
        }

        public new RetornoIF CancelaItemCupomNaoFiscal(int numItem)
        {
            return base.CancelaItemCupomNaoFiscal(numItem);
        }

        public new RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
        {
            return base.CancelaDescontoItemCupomNaoFiscal(numItem);
        }

        public new RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
        {
            return base.CancelaAcrescimoItemCupomNaoFiscal(numItem);
        }

        public new RetornoIF TotalizaCupomNaoFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            return base.TotalizaCupomNaoFiscal(vlrAcres, vlrDesc);
        }

        public new RetornoIF TotalizaCupomNaoFiscal()
        {
            return base.TotalizaCupomNaoFiscal();
        }

        public new RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
        {
            return base.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto, msgAdicional);
        }

        public new RetornoIF EfetuaPagamentoCupomNaoFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            return base.EfetuaPagamentoCupomNaoFiscal(idxFpgto, vlrFormaPagto);
        }

        public new RetornoIF EncerraCupomNaoFiscal()
        {
            return base.EncerraCupomNaoFiscal();
        }

        public new RetornoIF EncerraCupomNaoFiscal(string msgPromo)
        {
            return base.EncerraCupomNaoFiscal(msgPromo);
        }

        public new RetornoIF CancelaCupomNaoFiscal()
        {
            return base.CancelaCupomNaoFiscal();
        }

        #endregion

        #region Metodos do Comprovante não Fiscal Vinculado - CCD

        /// <summary>
        /// The CCD methods pass every argument through in the same order, including a consumidor
        /// that may be null, leaving all checks to base.
        /// </summary>
        public new RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
        {
            return base.ImprimeCcd(idxFpgto, coo, vlrFormaPagto, texto, consumidor);
        }

        public new RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
        {
            return base.EstornaCcd(coo, consumidor);
        }

        public new RetornoIF EstornaCcd()
        {
            return base.EstornaCcd();
        }

        public new RetornoIF ImprimeSegundaViaCcd()
        {
            return base.ImprimeSegundaViaCcd();
        }

        #endregion

        /// <summary>
        /// The directory and date range go to base unchanged; any files generated are produced
        /// entirely by base.
        /// </summary>
        public new RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
        {
            return base.GerarArquivoNFPaulista(diretorio, inicio, final);
        }
        #endregion

        #region Métodos de Comunicação Diversa

        /// <summary>
        /// Like the other device methods in this region, the drawer command's result is whatever
        /// base returns.
        /// </summary>
        public new RetornoIF AbreGaveta()
        {
            return base.AbreGaveta();
        }

        /// <summary>
        /// Only the overload taking a CORTE_IF is redeclared, so calling AcionaGuilhotina() with no
        /// argument on this type runs ElginEcf's version, which reads configuracao.corte.
        /// </summary>
        public new RetornoIF AcionaGuilhotina(CORTE_IF corte)
        {
            return base.AcionaGuilhotina(corte);
        }

        /// <summary>
        /// Both overloads forward to the ElginEcf versions, so the speed check, INI rewrite and
        /// port scan all happen there.
        /// </summary>
        public new RetornoIF AbreComunicacao(string porta, int velocidade)
        {
            return base.AbreComunicacao(porta, velocidade);
        }

        public new RetornoIF AbreComunicacao(out string porta, out int velocidade)
        {
            return base.AbreComunicacao(out porta, out velocidade);
        }

        #region Métodos de Comunicação Diversa


        /// <summary>
        /// Only coo reaches base, with a null consumidor, so idFpgto and vlrPgto have no effect on
        /// the outcome.
        /// </summary>
        public new RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
        {
            return base.EstornaCcd(coo, null);
        }

        /// <summary>
        /// Forwards just cooCCD and consumidor. idxFpgto, vlrFormaPagto and cooCF are not passed
        /// on, so the result depends only on the CCD number and consumer.
        /// </summary>
        public new RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
        {
            return base.EstornaCcd(cooCCD, consumidor);
        }

        #endregion
        #endregion


        #endregion
        #endregion
    }
}
