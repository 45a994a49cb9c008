/*
 * Reads the fiscal printer's day-level figures through the BemaFi calls: fiscal and non-fiscal
 * totalizers, the operation counters, the printer clock, the time of the last Z reduction and the
 * movement date. Each public method starts its RetornoIF at ExceptionFatal and lets TrataRetorno
 * replace it after a native call. It fills its out object only on success and turns any exception
 * into MetodoLancouExcecao. Raw replies arrive as fixed-width text in a StringBuilder or a
 * preallocated string and are cut with Substring, Split and Insert, so a reply shorter than
 * expected throws and ends in that catch. LeContadoresDiaFiscal calls
 * LeTotalizadoresNaoFiscaisDiaFiscal to fill CON, and the private helpers turn a packed string of
 * rates and values into an AliquotasIF.
 */
using Draberix.Automacao;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        /// <summary>
        /// O Método LeTotalizadoresFiscaisDiaFiscal obtém os totalizadores fiscais.
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            // Starts at ExceptionFatal so the caller still sees a failure if nothing later
            // overwrites it; TrataRetorno replaces the whole object through its out parameter.
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);
            // tfs is created up front so the out value is never null, even when the printer calls
            // fail and its fields stay at their defaults.
            tfs = new TotalizadoresFiscaisIF();

            string vendaBruta;
            string grandeTotal;
            // Both buffers receive grand-total text from InicioFimGTsMFD; only the first 18
            // characters of TOT are read later.
            StringBuilder TOT = new StringBuilder(18); StringBuilder GRT = new StringBuilder(18);
            StringBuilder buffer = null;

            int Retorno = 0;

            try
            {
                //Metodo responsável por parâmetros fiscais registrados a partir de dezembro de 2013.
                buffer = new StringBuilder(889);
                // The buffer holds comma-separated totalizer fields, but the success check below
                // follows the InicioFimGTsMFD result, since Retorno is reassigned before
                // TrataRetorno runs.
                Retorno = BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(buffer);

                // TOT later becomes the initial grand total; this result code decides whether the
                // totalizer fields are parsed at all.
                Retorno = BemaFi.Bematech_FI_InicioFimGTsMFD(TOT, GRT);
                TrataRetorno(Retorno, out ret);
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)//Verifica o retorno do metodo de totalizadores parciais
                {
                    // Fields are addressed by position, so the split must yield at least 18
                    // entries; fewer makes an index throw into the catch.
                    var valoresTotalizadores = buffer.ToString().Split(',');
                    // Each monetary field is fixed-point text with two implied decimals:
                    // Insert(12, ",") places the comma before the last two digits of a 14-digit
                    // field, so 00000000012345 becomes 000000000123,45 before ToDecimal(2) reads
                    // it. A field shorter than 12 characters makes Insert throw.
                    var valorDescontoICMS = valoresTotalizadores[7].Insert(12, ",").ToDecimal(2);
                    var valorAcrescimoICMS = valoresTotalizadores[8].Insert(12, ",").ToDecimal(2);
                    var valorCancelamentoICMS = valoresTotalizadores[9].Insert(12, ",").ToDecimal(2);
                    var descontoISS = valoresTotalizadores[10].Insert(12, ",").ToDecimal(2);
                    var acrescimoISS = valoresTotalizadores[11].Insert(12, ",").ToDecimal(2);
                    var cancelamentoISS = valoresTotalizadores[12].Insert(12, ",").ToDecimal(2);

                    vendaBruta = (valorDescontoICMS + valorAcrescimoICMS + valorCancelamentoICMS).ToString();
                    var cancelamentoDescontoISS = (descontoISS + acrescimoISS + cancelamentoISS).ToString();

                    // Field 17 is parsed without an inserted comma, unlike the fields above, and
                    // is then passed through FormataDecimal below.
                    grandeTotal = valoresTotalizadores[17].ToDecimal().ToString();

                    //Converter os valores inicial e final de acordo com a padronização.
                    var vlrGrandeTotalInicial = ECF.FormataDecimal(TOT.ToString().Substring(0, 18));
                    var vlrGrandeTotalAtual = ECF.FormataDecimal(grandeTotal);
                    // Gross sales are the day's growth of the grand total: an initial total of
                    // 1000.00 and a current total of 1500.00 give 500.00.
                    var vlrVendaBruta = vlrGrandeTotalAtual - vlrGrandeTotalInicial;
                    // new decimal(0, 0, 0, false, 2) is zero with scale 2, that is 0.00, so these
                    // fields carry two decimal places even though no figure is read for them.
                    var vlrTotalIcms = new decimal(0, 0, 0, false, 2);//Não implementado pelo ECF.
                    var vlrTotalIssqn = new decimal(0, 0, 0, false, 2);//Não implementado pelo ECF.

                    //Preencher as Aliquotas.
                    var vlrIcmsTributado = new decimal(0, 0, 0, false, 2);
                    // Both accumulators start at 0.00 and go by ref to
                    // AdicionaTotalizadoresFiscais, so whatever that call adds is what ends up in
                    // VlrIcmsTributado and VlrIssqnTributado.
                    var vlrIssqnTributado = new decimal(0, 0, 0, false, 2);

                    var i = new AliquotasIF();
                    // LeCadastroAliquotas replaces i with the printer's registered rate table
                    // before it is passed by ref; the status it returns is not merged into ret.
                    LeCadastroAliquotas(out i);
                    var icms = AdicionaTotalizadoresFiscais(ref vlrIcmsTributado, ref vlrIssqnTributado, ref i);

                    // Net sales come from the gross growth, the ICMS cancellation and discount,
                    // the ISSQN total (0.00 here) and the ISS cancellation and discount read from
                    // the buffer.
                    var vlrVendaLiquida = ECF.CalculaVlrVendaLiquida(vlrVendaBruta, valorCancelamentoICMS, valorDescontoICMS, vlrTotalIssqn, cancelamentoISS, descontoISS);

                    //Preenchendo objeto de retorno
                    tfs.VlrGrandeTotalInicial = vlrGrandeTotalInicial;
                    tfs.VlrGrandeTotalAtual = vlrGrandeTotalAtual;
                    tfs.VlrVendaBruta = vlrVendaBruta;
                    tfs.VlrVendaLiquida = vlrVendaLiquida;
                    tfs.VlrTotalIcms = vlrTotalIcms;
                    tfs.VlrDescontoIcms = valorDescontoICMS;
                    tfs.VlrAcrescimoIcms = valorAcrescimoICMS;
                    tfs.VlrCancelamentoIcms = valorCancelamentoICMS;
                    tfs.VlrIcmsTributado = vlrIcmsTributado;
                    tfs.VlrTotalIssqn = vlrTotalIssqn;
                    tfs.VlrCancelamentoIssqn = cancelamentoISS;
                    tfs.VlrIssqnTributado = vlrIssqnTributado;
                    // Aliquotas receives the table as left by AdicionaTotalizadoresFiscais.
                    tfs.Aliquotas = i;
                }

                // Error fallback: a communication error is returned as it stands; for any other
                // error the printer status is queried through IF_JSwitch, and unless the printer
                // reports a task in progress, that status replaces ret.
                if (ret.Erros.Count > 0)
                {
                    if (ret.Erros.Exists(e => e.Codigo == eCodRetorno.ECF.Geral.ErroDeComunicacao)) return ret;

                    var retornoStatus = RetornaStatus(eCodPortaCOM.IF_JSwitch);

                    if (retornoStatus.Retorno.Codigo != eCodRetorno.ECF.Geral.TarefaEmAndamento)
                        ret = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including index and Insert failures from short replies, resets
                // the result to MetodoLancouExcecao and keeps the exception in Erros.
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        /// <summary>
        /// O Método LeTotalizadoresNaoFiscaisDiaFiscal obtém os totalizadores não fiscais.
        /// </summary>
        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            // Created before any call so that callers which ignore the status, such as
            // LeContadoresDiaFiscal, still get a non-null, empty object.
            tnfs = new TotalizadoresNaoFiscaisIF();
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);

            var Retorno = 0;
            StringBuilder buffer = null;

            try
            {
                //Metodo responsável por parâmetros fiscais registrados a partir de dezembro de 2013.
                buffer = new StringBuilder(889);
                Retorno = BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(buffer);
                // The split happens before the status check; fields 14, 15 and 16 are later passed
                // to MontaListaTNFS through FormataDecimal.
                var resultado = buffer.ToString().Split(',');

                TrataRetorno(Retorno, out ret);
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                {
                    string[] cadastroTnfs;
                    // The status from reading the registered non-fiscal totalizers stays in ret
                    // only until the TrataRetorno call after the counters read replaces it.
                    ret = LeCadastroTotalizadoresNaoFiscais(out cadastroTnfs);

                    var buffer2 = new StringBuilder(149);
                    Retorno = BemaFi.Bematech_FI_ContadoresTotalizadoresNaoFiscaisMFD(buffer2);
                    // The counters reply is cut to exactly 149 characters before splitting, so a
                    // shorter reply throws into the catch.
                    var contadores = buffer2.ToString().Substring(0, 149).Split(',');

                    // MontaListaTNFS combines the counters, the totalizer fields and the
                    // registered names into one list, which ConverteListaTotalizadoresNaoFiscais
                    // turns into the returned object.
                    var lista = MontaListaTNFS(contadores, resultado, cadastroTnfs, FormataDecimal(resultado[14]), FormataDecimal(resultado[15]), FormataDecimal(resultado[16]));
                    tnfs = ECF.ConverteListaTotalizadoresNaoFiscais(lista);

                    TrataRetorno(Retorno, out ret);
                }

                // Same status fallback as in LeTotalizadoresFiscaisDiaFiscal.
                if (ret.Erros.Count > 0)
                {
                    if (ret.Erros.Exists(e => e.Codigo == eCodRetorno.ECF.Geral.ErroDeComunicacao)) return ret;

                    var retornoStatus = RetornaStatus(eCodPortaCOM.IF_JSwitch);

                    if (retornoStatus.Retorno.Codigo != eCodRetorno.ECF.Geral.TarefaEmAndamento)
                        ret = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                }

            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        /// <summary>
        /// LeContadoresDiaFiscal
        /// O Método LeContadoresDiaFiscal obtém os contadores.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            // Created empty so the out value is non-null even when the chain of reads stops early.
            contadores = new ContadoresIF();
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);

            var Retorno = 0;

            try
            {
                // Filled without a status check; its first four characters become CRZ_Restante
                // only if the chain below gets that far.
                StringBuilder redRestante = new StringBuilder(4);
                BemaFi.Bematech_FI_ReducoesRestantesMFD(redRestante);

                // Preallocated to four spaces and passed by ref; red.ToInt32 later reads whatever
                // the call left there as CRZ.
                string red = new string(' ', 4);
                Retorno = BemaFi.Bematech_FI_NumeroReducoes(ref red);
                TrataRetorno(Retorno, out ret);
                // Only this first status chooses between the read chain and the fallback in the
                // else branch; failures further down return ret without that fallback.
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                {
                    // The report call writes RETORNO.TXT into the process's current directory,
                    // which is read right after; its return code is not checked, only whether the
                    // file exists.
                    Retorno = BemaFi.Bematech_FI_RelatorioTipo60Mestre();

                    //Pegar o relatório gerado no diretório corrente
                    var pathNoArquivo = Directory.GetCurrentDirectory();
                    // Built with a backslash separator, so the path follows Windows conventions; a
                    // different working directory makes the file appear missing.
                    var nomeEPath = pathNoArquivo + "\\RETORNO.TXT";

                    if (!File.Exists(nomeEPath))
                    {
                        // A missing file is reported by passing the LeituraMemoriaFiscalFalha code
                        // through TrataRetorno, and no counter is filled.
                        Retorno = eCodRetorno.ECF.Geral.LeituraMemoriaFiscalFalha;
                        TrataRetorno(Retorno, out ret);
                    }
                    else
                    {
                        // The whole report is read as ASCII lines into memory before any line is
                        // used.
                        var retorno = new StreamReader(nomeEPath, Encoding.ASCII);
                        var list = new List<string>();
                        var teste = " ";
                        while ((teste = retorno.ReadLine()) != null)
                        {
                            list.Add(teste);
                        }
                        // CRO then comes from the last four characters of the 19th line (index
                        // 18), so the report needs at least 19 lines and that line at least four
                        // characters.
                        retorno.Close();

                        //Obtendo o contador de reinício de operação
                        contadores.CRO = list[18].Substring(list[18].Length - 4, 4).ToInt32();

                        //Obtendo o contador de reduções Z
                        contadores.CRZ = red.ToInt32();

                        //Obtendo reduções restantes para o esgotamento da MF
                        contadores.CRZ_Restante = redRestante.ToString().Substring(0, 4).ToInt32();

                        // Six-character buffers for the day's first and last COO; g2 feeds COO and
                        // g1 feeds COOi, each cut to six characters.
                        var g1 = new StringBuilder(6);
                        var g2 = new StringBuilder(6);
                        Retorno = BemaFi.Bematech_FI_InicioFimCOOsMFD(g1, g2);
                        if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                        {
                            contadores.COO = g2.ToString().Substring(0, 6).ToInt32();
                            contadores.COOi = g1.ToString().Substring(0, 6).ToInt32();

                            // From here each read runs only if every earlier one succeeded, so the
                            // first failure skips the rest and leaves their buffers empty.
                            string z = new string(' ', 6);
                            Retorno = BemaFi.Bematech_FI_NumeroOperacoesNaoFiscais(ref z);
                            TrataRetorno(Retorno, out ret);

                            StringBuilder m1 = new StringBuilder(6);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_ContadorCupomFiscalMFD(m1);
                                TrataRetorno(Retorno, out ret);
                            }

                            var ccf = new StringBuilder(6);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_ContadorFitaDetalheMFD(ccf);
                                TrataRetorno(Retorno, out ret);
                            }

                            StringBuilder x1 = new StringBuilder(4);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_ContadorOperacoesNaoFiscaisCanceladasMFD(x1);
                                TrataRetorno(Retorno, out ret);
                            }

                            var y = new string(' ', 4);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_NumeroCuponsCancelados(ref y);
                                TrataRetorno(Retorno, out ret);
                            }

                            var rg = new StringBuilder(6);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_ContadorRelatoriosGerenciaisMFD(rg);
                                TrataRetorno(Retorno, out ret);
                            }

                            StringBuilder ccd = new StringBuilder(4);
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                Retorno = BemaFi.Bematech_FI_ContadorComprovantesCreditoMFD(ccd);
                                TrataRetorno(Retorno, out ret);
                            }
                            // Counters are written only when the whole chain succeeded; each
                            // Substring length equals its buffer's capacity, so a shorter reply
                            // throws into the catch. z and y came back by ref as strings and are
                            // parsed directly.
                            if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                            {
                                contadores.GNF = z.ToInt32();
                                contadores.CCF = m1.ToString().Substring(0, 6).ToInt32();
                                contadores.GRG = rg.ToString().Substring(0, 6).ToInt32();
                                contadores.CFD = ccf.ToString().Substring(0, 6).ToInt32();
                                contadores.CDC = ccd.ToString().Substring(0, 4).ToInt32();
                                contadores.NFC = x1.ToString().Substring(0, 4).ToInt32();
                                contadores.CFC = y.ToInt32();

                                //Buscando os totalizadores não fiscais.
                                //Alimentando os Totalizadores não fiscais com o último ERG
                                var buffer = new StringBuilder(659);

                                // The managerial report buffer is parsed by
                                // PreencherListaDeContadorRelatorioGerencial, which writes into
                                // contadores through ref.
                                Retorno = BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(buffer);
                                TrataRetorno(Retorno, out ret);
                                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                                {
                                    PreencherListaDeContadorRelatorioGerencial(buffer.ToString(), ref contadores);
                                    TotalizadoresNaoFiscaisIF TnfIf;
                                    // The non-fiscal totalizers are read again through the public
                                    // method; its status is discarded, so on failure CON receives
                                    // the empty object that method creates first.
                                    LeTotalizadoresNaoFiscaisDiaFiscal(out TnfIf);
                                    contadores.CON = TnfIf;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This fallback runs only when the reduction-count read failed, as in the
                    // other methods.
                    if (ret.Erros.Count > 0)
                    {
                        if (ret.Erros.Exists(e => e.Codigo == eCodRetorno.ECF.Geral.ErroDeComunicacao)) return ret;

                        var retornoStatus = RetornaStatus(eCodPortaCOM.IF_JSwitch);

                        if (retornoStatus.Retorno.Codigo != eCodRetorno.ECF.Geral.TarefaEmAndamento)
                            ret = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from missing lines, short buffers or file access end here; counters
                // already assigned stay in contadores.
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por retornar a data e a hora da impressora.
        /// </summary>
        public RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            int Retorno = 0;
            // MinValue is the out value whenever the read fails or the printer returns blank text.
            dataHoraIF = DateTime.MinValue;
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);

            try
            {
                // Two six-character strings are preallocated for the date and the time and passed
                // by ref.
                string DataString = new string(' ', 6);
                string HoraString = new string(' ', 6);
                Retorno = BemaFi.Bematech_FI_DataHoraImpressora(ref DataString, ref HoraString);
                TrataRetorno(Retorno, out ret);
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                {
                    // A successful call with a blank date or time keeps MinValue while ret still
                    // reports success.
                    if (!string.IsNullOrWhiteSpace(DataString) && !string.IsNullOrWhiteSpace(HoraString))
                    {
                        // The twelve characters, date first and then time, go to ToDateTime as one
                        // string.
                        dataHoraIF = (DataString + HoraString).ToDateTime();
                    }
                }

            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por retornar a data e a hora da última redução Z.
        /// </summary>
        public RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            int Retorno = 0;
            dataHoraRZ = DateTime.MinValue;
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);

            try
            {
                string DataString = new string(' ', 6);
                string HoraString = new string(' ', 6);
                // Same layout as LeDataHoraIF, but for the date and time of the last Z reduction.
                Retorno = BemaFi.Bematech_FI_DataHoraReducao(ref DataString, ref HoraString);
                TrataRetorno(Retorno, out ret);
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                {
                    if (!string.IsNullOrWhiteSpace(DataString) && !string.IsNullOrWhiteSpace(HoraString))
                    {
                        dataHoraRZ = (DataString + HoraString).ToDateTime();
                    }
                }

            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        /// <summary>
        /// Método responsável por retornar a data do movimento da Impressora Fiscal.
        /// </summary>
        public RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            int Retorno = 0;
            dataMovimentoDia = DateTime.MinValue;
            var ret = new RetornoIF();
            ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.ExceptionFatal);

            try
            {
                string data = new string(' ', 6);
                // Only a six-character date comes back; on blank text the out value stays MinValue
                // while ret reports success.
                Retorno = BemaFi.Bematech_FI_DataMovimento(ref data);
                TrataRetorno(Retorno, out ret);
                if (ret.Retorno.Codigo == eCodRetorno.ECF.Geral.Sucesso)
                {
                    if (!string.IsNullOrWhiteSpace(data))
                    {
                        dataMovimentoDia = data.ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Retorno = RetornoIF.RetornaMensagem(eCodRetorno.Geral.MetodoLancouExcecao);
                ret.Erros.Add(RetornoIF.RetornaMensagem(eCodRetorno.ECF.Geral.Excecao, ex));
            }

            return ret;
        }

        #region métodos privados
        /// <summary>
        /// Builds the key list: each ICMS rate gets a T prefix, the list is padded to 16 with S0000
        /// entries, and six fixed codes are appended, giving 22 keys when at most 16 rates are
        /// passed. The T prefix is also written back into the caller's array.
        /// </summary>
        private static List<KeyPair<string, decimal>> PreencheAliquotas(string[] aliquotasIcms, string valoresTotalizadores)
        {
            var aliquotaIcmsIssqn = new List<string>();
            for (var n = 0; n < aliquotasIcms.Count(); n++)
            {
                aliquotasIcms[n] = aliquotasIcms[n].Insert(0, "T");
                aliquotaIcmsIssqn.Add(aliquotasIcms[n]);
            }

            // Padding starts at the count of given rates, so five rates add eleven S0000 entries;
            // more than 16 rates add none, and the list grows past 22.
            for (var i = aliquotasIcms.Count(); i < 16; i++)
            {
                var x = "S0000";//Como o array de icms tem 16 posições, preenchemos as posições restantes (80 bytes no total)
                aliquotaIcmsIssqn.Add(x);
            }

            var outros = new string[] { "TF1", "TI1", "TN1", "SF1", "SI1", "SN1" };
            for (var i = 0; i < outros.Count(); i++)
            {
                aliquotaIcmsIssqn.Add(outros[i]);
            }


            List<string> listaValoresIcmsIssqn = new List<string>();
            //Valores Totalizadores
            for (var i = 0; i < 22; i++) //São vinte e dois totalizadores.
            {
                // Each value is a 14-character slice with a comma before its last two digits, then
                // cut off the front. The string needs at least 22 × 14 = 308 characters, because
                // Substring throws once fewer than 14 remain at a slice.
                listaValoresIcmsIssqn.Add(valoresTotalizadores.Substring(0, 14).Insert(12, ","));
                if (!string.IsNullOrEmpty(valoresTotalizadores) && valoresTotalizadores.Length >= 14)
                    valoresTotalizadores = valoresTotalizadores.Remove(0, 14);
            }

            // Keys and values are paired by position; with more than 22 keys, the index into the
            // 22 values throws.
            var map = aliquotaIcmsIssqn.Select((t, i) => new KeyPair<string, decimal>(t, listaValoresIcmsIssqn[i].ToDecimal(2))).ToList();
            return map;
        }

        /// <summary>
        /// A key such as T1800 loses its T and gets a comma after two digits (18,00), giving the
        /// rate 18.00. The tax is base × rate / 100, truncated rather than rounded to two places,
        /// so a base of 123.45 gives 22.221 and then 22.22. Position i selects TI01 to TI16, and
        /// entries past the 16th are ignored.
        /// </summary>
        private static void AdicionarICMSTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < listaICMS.Count; i++)
            {
                // Replace removes every T, so this expects keys made of T plus four digits; TF1,
                // TI1 and TN1 must already be gone, or the text would become F1, and similar.
                var aliquotaIcms = listaICMS[i].Key.Replace("T", "").Insert(2, ",").ToDecimal(2);
                var baseCalculoIcms = listaICMS[i].Value;
                var aliquotaICMSDecimal = aliquotaIcms / 100;
                var valorICMS = baseCalculoIcms * aliquotaICMSDecimal;
                valorICMS = Draberix.Framework.Core.Helpers.DecimalHelper.Truncate(valorICMS, 2);

                switch (i)
                {
                    case 0:
                        aliquotasIf.TI01.Aliquota = aliquotaIcms;
                        aliquotasIf.TI01.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI01.VlrAcumulado = valorICMS;
                        break;
                    case 1:
                        aliquotasIf.TI02.Aliquota = aliquotaIcms;
                        aliquotasIf.TI02.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI02.VlrAcumulado = valorICMS;
                        break;
                    case 2:
                        aliquotasIf.TI03.Aliquota = aliquotaIcms;
                        aliquotasIf.TI03.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI03.VlrAcumulado = valorICMS;
                        break;
                    case 3:
                        aliquotasIf.TI04.Aliquota = aliquotaIcms;
                        aliquotasIf.TI04.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI04.VlrAcumulado = valorICMS;
                        break;
                    case 4:
                        aliquotasIf.TI05.Aliquota = aliquotaIcms;
                        aliquotasIf.TI05.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI05.VlrAcumulado = valorICMS;
                        break;
                    case 5:
                        aliquotasIf.TI06.Aliquota = aliquotaIcms;
                        aliquotasIf.TI06.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI06.VlrAcumulado = valorICMS;
                        break;
                    case 6:
                        aliquotasIf.TI07.Aliquota = aliquotaIcms;
                        aliquotasIf.TI07.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI07.VlrAcumulado = valorICMS;
                        break;
                    case 7:
                        aliquotasIf.TI08.Aliquota = aliquotaIcms;
                        aliquotasIf.TI08.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI08.VlrAcumulado = valorICMS;
                        break;
                    case 8:
                        aliquotasIf.TI09.Aliquota = aliquotaIcms;
                        aliquotasIf.TI09.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI09.VlrAcumulado = valorICMS;
                        break;
                    case 9:
                        aliquotasIf.TI10.Aliquota = aliquotaIcms;
                        aliquotasIf.TI10.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI10.VlrAcumulado = valorICMS;
                        break;
                    case 10:
                        aliquotasIf.TI11.Aliquota = aliquotaIcms;
                        aliquotasIf.TI11.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI11.VlrAcumulado = valorICMS;
                        break;
                    case 11:
                        aliquotasIf.TI12.Aliquota = aliquotaIcms;
                        aliquotasIf.TI12.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI12.VlrAcumulado = valorICMS;
                        break;
                    case 12:
                        aliquotasIf.TI13.Aliquota = aliquotaIcms;
                        aliquotasIf.TI13.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI13.VlrAcumulado = valorICMS;
                        break;
                    case 13:
                        aliquotasIf.TI14.Aliquota = aliquotaIcms;
                        aliquotasIf.TI14.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI14.VlrAcumulado = valorICMS;
                        break;
                    case 14:
                        aliquotasIf.TI15.Aliquota = aliquotaIcms;
                        aliquotasIf.TI15.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI15.VlrAcumulado = valorICMS;
                        break;
                    case 15:
                        aliquotasIf.TI16.Aliquota = aliquotaIcms;
                        aliquotasIf.TI16.VlrBaseCalculo = baseCalculoIcms;
                        aliquotasIf.TI16.VlrAcumulado = valorICMS;
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the base values of the first keys containing TF, TI and TN into FI01, II01 and
        /// NI01, and removes each found entry from the caller's list so the taxed-rate loop no
        /// longer sees it. A missing key leaves the matching field unset.
        /// </summary>
        private static void AdicionarICMSNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < 3; i++)
            {
                KeyPair<string, decimal> retorno = null;
                switch (i)
                {
                    case 0:
                        retorno = listaICMS.Find(x => x.Key.Contains("TF"));
                        if (retorno != null)
                            aliquotasIf.FI01.VlrBaseCalculo = retorno.Value;
                        break;
                    case 1:
                        retorno = listaICMS.Find(x => x.Key.Contains("TI"));
                        if (retorno != null)
                            aliquotasIf.II01.VlrBaseCalculo = retorno.Value;
                        break;
                    case 2:
                        retorno = listaICMS.Find(x => x.Key.Contains("TN"));
                        if (retorno != null)
                            aliquotasIf.NI01.VlrBaseCalculo = retorno.Value;
                        break;
                }

                // Removal from the shared list is what keeps these codes away from the rate
                // parsing that follows.
                if (retorno != null) listaICMS.Remove(retorno);
            }
        }

        /// <summary>
        /// Keys containing T go to the ICMS list; otherwise a key containing S goes to the ISSQN
        /// list, and a key with neither is dropped.
        /// </summary>
        private static AliquotasIF PreencheClasseAliquotasIF(IEnumerable<KeyPair<string, decimal>> aliquotas)
        {
            var aliquotasIf = new AliquotasIF();
            var listaICMS = new List<KeyPair<string, decimal>>();
            var listaISSQN = new List<KeyPair<string, decimal>>();

            foreach (var aliquota in aliquotas)
            {
                if (aliquota.Key.Contains("T")) { listaICMS.Add(new KeyPair<string, decimal>(aliquota.Key.AsString(), aliquota.Value)); }
                else if (aliquota.Key.Contains("S")) { listaISSQN.Add(new KeyPair<string, decimal>(aliquota.Key.AsString(), aliquota.Value)); }
            }

            // The order matters: the non-taxed entries must be removed before the taxed loop
            // parses every remaining key as a rate.
            AdicionarICMSNaoTributadoAliquotaIF(listaICMS, ref aliquotasIf);
            AdicionarICMSTributadoAliquotaIF(listaICMS, ref aliquotasIf);
            return aliquotasIf;
        }

        private static void ObterValoresTotaisTotalizadores(IEnumerable<KeyPair<string, decimal>> listaTotalizadores, ref decimal totalIcms,
            ref decimal totalIcmsTributado, ref decimal totalIssqn, ref decimal totalIssqnTributado)
        {
            foreach (var totalizador in listaTotalizadores)
            {
                if (totalizador.Key.Contains("T"))
                {
                    totalIcms += totalizador.Value;
                    if (!totalizador.Key.Contains("TF") && !totalizador.Key.Contains("TN") && !totalizador.Key.Contains("TI")) totalIcmsTributado += totalizador.Value;
                }
                else
                {
                    totalIssqn += totalizador.Value;
                    if (!totalizador.Key.Contains("SF") && !totalizador.Key.Contains("SN") && !totalizador.Key.Contains("SI")) totalIssqnTributado += totalizador.Value;
                }
            }
        }

        #endregion
    }
}
