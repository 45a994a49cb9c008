/*
 * Reads the fiscal printer's day totals, counters and dates through BemaFi calls and parses the
 * text buffers those calls fill into TotalizadoresFiscaisIF, TotalizadoresNaoFiscaisIF,
 * ContadoresIF and DateTime results. Each public method starts its RetornoIF as ACK, lets
 * TrataRetorno turn each library return code into a result, and turns any exception into NAK with
 * a RetornoInvalido error. When errors remain and none has code 258, most of them ask for a quick
 * status and report that instead, unless the status code is 283. LeContadoresDiaFiscal calls
 * LeTotalizadoresNaoFiscaisDiaFiscal to fill its CON part. The private static helpers split a
 * string of 14-digit totals into letter-keyed pairs and spread them over AliquotasIF slots and
 * running sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF;
using Draberix.Framework.IO;
using Enumeracoes = Draberix.Automacao.ECF.Enumeracoes;
using RetornoECF = Draberix.Automacao.ECF.Retorno;
using RetornoIF = Draberix.Automacao.ECF.RetornoIF;
using MensagemIF = Draberix.Automacao.ECF.MensagemIF;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;
using System.IO;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF2100 : BemaECF, IECF
    {
        /// <summary>
        /// Fills tfs only after every parse has succeeded, so any exception leaves the caller with
        /// a fresh empty TotalizadoresFiscaisIF.
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);
            tfs = new TotalizadoresFiscaisIF();

            string vlrCanlcMeioPagtoAcresDctoConta;
            string vlrIsentoNaoTributadoSubstituicao;
            string vlrGrandeTotal;
            int i;

            // 18-character buffers for the day's first and current grand totals; only the first 18
            // characters of retornoII are read below.
            StringBuilder retornoII = new StringBuilder(18);
            StringBuilder retornoIIII = new StringBuilder(18);
            StringBuilder vlrTotalizadoresParciais;

            try
            {
                vlrTotalizadoresParciais = new StringBuilder(889); //867 de validação e 22 de venda

                i = BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(vlrTotalizadoresParciais);
                // i is overwritten here, so TrataRetorno sees only the return code of this second
                // call.
                i = BemaFi.Bematech_FI_InicioFimGTsMFD(retornoII, retornoIIII);

                this.TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {
                    // The partial totals come back as one comma-separated string; fields 7 to 12
                    // are read as fixed-width amounts and field 17 as the grand total.
                    string[] listaTotalizadoresParciais = vlrTotalizadoresParciais.ToString().Split(',');

                    // Insert(12, ",") puts a comma before the last two digits of a 14-digit field,
                    // so "00000000012345" becomes "000000000123,45", which ToDecimal(2) reads as
                    // 123.45.
                    decimal Descontos = (listaTotalizadoresParciais[7].Insert(12, ",")).ToDecimal(2);
                    decimal Acrescimos = (listaTotalizadoresParciais[8].Insert(12, ",")).ToDecimal(2);
                    decimal Cancelamentos = (listaTotalizadoresParciais[9].Insert(12, ",")).ToDecimal(2);
                    decimal Isentos = (listaTotalizadoresParciais[10].Insert(12, ",")).ToDecimal(2);
                    decimal NaoTributados = (listaTotalizadoresParciais[11].Insert(12, ",")).ToDecimal(2);
                    decimal Sbtituicao = (listaTotalizadoresParciais[12].Insert(12, ",")).ToDecimal(2);

                    vlrCanlcMeioPagtoAcresDctoConta = (Descontos + Acrescimos + Cancelamentos).ToString();
                    vlrIsentoNaoTributadoSubstituicao = (Isentos + NaoTributados + Sbtituicao).ToString();
                    vlrGrandeTotal = listaTotalizadoresParciais[17].ToDecimal().ToString();

                    // The day's first grand total, from the first 18 characters of the start/end
                    // buffer; a shorter reply throws and is reported as RetornoInvalido.
                    decimal VlrGrandeTotalInicial = ECF.FormataDecimal(retornoII.ToString().Substring(0, 18));
                    decimal vlrGrandeTotalAtual = ECF.FormataDecimal(vlrGrandeTotal);
                    // Gross sales are the growth of the grand total since the day began, e.g.
                    // 1500.00 current minus 1000.00 initial gives 500.00.
                    decimal vlrVendaBruta = vlrGrandeTotalAtual - VlrGrandeTotalInicial;
                    // VlrTotalIcms and VlrTotalIssqn are never changed in this method, so they
                    // reach tfs and the net sale calculation as zero; the two taxed values are
                    // filled by reference below.
                    decimal VlrTotalIcms = 0.00M;
                    decimal VlrTotalIssqn = 0.00M;
                    decimal VlrIcmsTributado = 0.00M;
                    decimal VlrIssqnTributado = 0.00M;
                    AliquotasIF aliquotasIF = new AliquotasIF();

                    LeCadastroAliquotas(out aliquotasIF);
                    // AdicionaTotalizadoresFiscais receives aliquotasIF by reference, so
                    // tfs.Aliquotas gets the object as it leaves that call.
                    AliquotasIF aliquotasTotalizadas = AdicionaTotalizadoresFiscais(ref VlrIcmsTributado, ref VlrIssqnTributado, ref aliquotasIF);

                    // Net sales are derived from the gross amount together with cancellations,
                    // discounts, ISSQN total, substitution and exempt amounts.
                    decimal vlrVendaLiquida = ECF.CalculaVlrVendaLiquida(vlrVendaBruta, Cancelamentos, Descontos, VlrTotalIssqn, Sbtituicao, Isentos);

                    tfs.VlrGrandeTotalInicial = VlrGrandeTotalInicial;
                    tfs.VlrGrandeTotalAtual = vlrGrandeTotalAtual;
                    tfs.VlrVendaBruta = vlrVendaBruta;
                    tfs.VlrVendaLiquida = vlrVendaLiquida;
                    tfs.VlrTotalIcms = VlrTotalIcms;
                    tfs.VlrDescontoIcms = Descontos;
                    tfs.VlrAcrescimoIcms = Acrescimos;
                    tfs.VlrCancelamentoIcms = Cancelamentos;
                    tfs.VlrIcmsTributado = VlrIcmsTributado;
                    tfs.VlrTotalIssqn = VlrTotalIssqn;
                    tfs.VlrCancelamentoIssqn = Sbtituicao;
                    tfs.VlrIssqnTributado = VlrIssqnTributado;
                    tfs.Aliquotas = aliquotasIF;
                }

                // Runs whether or not the read succeeded: any error list without code 258 is
                // swapped for the converted quick-status result, except when that status is 283.
                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = this.RetornaStatus(RetornoECF.Operacao.EnvioRapidoStatus);
                    if (retornoStatus.Retorno.Codigo != 283) //fora do período de vendas
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }

            }
            catch (Exception ex)
            {

                // Keeps any errors already collected and adds one carrying the exception, such as
                // a too-short field or a failed parse.
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        /// <summary>
        /// tnfs starts as an empty object and is replaced only after both the partial totals and
        /// the non-fiscal counters have been parsed.
        /// </summary>
        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            tnfs = new TotalizadoresNaoFiscaisIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);

            int i;
            StringBuilder VlrTotalizadoresParciais;
            StringBuilder retorno86;
            string[] ListaRetorno;
            string[] cadastroTnfs;
            List<TotalizadorNaoFiscalIF> listaTNF;

            try
            {
                VlrTotalizadoresParciais = new StringBuilder(889); //867 de validação e 22 de venda

                i = BemaFi.Bematech_FI_VerificaTotalizadoresParciaisMFD(VlrTotalizadoresParciais);
                // Split before the return code is checked, so later reads index into whatever the
                // buffer holds.
                ListaRetorno = VlrTotalizadoresParciais.ToString().Split(',');

                TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {
                    // Reads the registered non-fiscal totalizer names that MontaListaTNFS pairs
                    // with the counters and values; this result is replaced by the TrataRetorno
                    // call further down.
                    retorno = this.LeCadastroTotalizadoresNaoFiscais(out cadastroTnfs);
                    retorno86 = new StringBuilder(149);

                    i = BemaFi.Bematech_FI_ContadoresTotalizadoresNaoFiscaisMFD(retorno86);

                    // Requires at least 149 characters in the counter buffer; a shorter reply
                    // throws and ends as RetornoInvalido.
                    string[] contTotalizadores = retorno86.ToString().Substring(0, 149).Split(',');

                    // Fields 14, 15 and 16 of the partial totals are passed as separate amounts
                    // alongside the full lists.
                    listaTNF = MontaListaTNFS(contTotalizadores, ListaRetorno, cadastroTnfs,
                                                ECF.FormataDecimal(ListaRetorno[14]),
                                                ECF.FormataDecimal(ListaRetorno[15]),
                                                ECF.FormataDecimal(ListaRetorno[16]));

                    tnfs = ECF.ConverteListaTotalizadoresNaoFiscais(listaTNF);

                    // The final result reflects the non-fiscal counters call made above.
                    TrataRetorno(i, out retorno);
                }

                if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                {
                    RetornoIF retornoStatus = this.RetornaStatus(RetornoECF.Operacao.EnvioRapidoStatus);
                    if (retornoStatus.Retorno.Codigo != 283) //fora do período de vendas
                    {
                        retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }

            }
            catch (Exception ex)
            {

                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Collects the day's counters in a fixed order: Z-reduction counts, the type 60 report
        /// file for CRO, first and last COO, a chain of counter reads, the managerial report list
        /// and finally the non-fiscal totals.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            contadores = new ContadoresIF();
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);

            int i = 0;

            try
            {
                StringBuilder nroReducaoRestante = new StringBuilder(4);
                // The return code of this call is not kept; its 4-digit buffer is only read after
                // the later checks pass.
                BemaFi.Bematech_FI_ReducoesRestantesMFD(nroReducaoRestante);

                // Pre-filled with four spaces so the library has room to write the reduction count
                // into the string by reference.
                string tempString = new string(' ', 4);
                i = BemaFi.Bematech_FI_NumeroReducoes(ref tempString);

                TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {
                    // The report's output is read back from RETORNO.TXT in the current working
                    // directory, so a different working directory means the file is not found.
                    i = BemaFi.Bematech_FI_RelatorioTipo60Mestre();

                    var diretorioAtual = Directory.GetCurrentDirectory();
                    var caminhoRetorno = diretorioAtual + @"\RETORNO.TXT";

                    if (!File.Exists(caminhoRetorno))
                    {
                        // A missing file is handled as library code 51 so the usual TrataRetorno
                        // mapping produces the error.
                        i = 51;
                        TrataRetorno(i, out retorno);
                    }
                    else
                    {
                        StreamReader texto = new StreamReader(caminhoRetorno, Encoding.ASCII);
                        List<string> arquivoRetorno = new List<string>();
                        string s = " ";
                        while ((s = texto.ReadLine()) != null)
                        {
                            arquivoRetorno.Add(s);
                        }

                        texto.Close();

                        // CRO is the last four characters of the file's 19th line; a file with
                        // fewer lines throws and is caught as RetornoInvalido.
                        contadores.CRO = arquivoRetorno[18].Substring(arquivoRetorno[18].Length - 4, 4).ToInt32();
                        // CRZ comes from the reduction count read earlier into tempString, before
                        // that variable is reused further down.
                        contadores.CRZ = tempString.ToInt32();
                        contadores.CRZ_Restante = nroReducaoRestante.ToString().Substring(0, 4).ToInt32();

                        StringBuilder retornoII = new StringBuilder(6);
                        StringBuilder retornoIIII = new StringBuilder(6);

                        // The return code of this call is not passed to TrataRetorno; the check
                        // below still tests the result set after NumeroReducoes.
                        i = BemaFi.Bematech_FI_InicioFimCOOsMFD(retornoII, retornoIIII);

                        if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                        {
                            // The second buffer holds the current COO and the first the day's
                            // initial COO, each as six digits.
                            contadores.COO = retornoIIII.ToString().Substring(0, 6).ToInt32();
                            contadores.COOi = retornoII.ToString().Substring(0, 6).ToInt32();

                            string nroOperacoesNaoFiscais = new string(' ', 6);
                            i = BemaFi.Bematech_FI_NumeroOperacoesNaoFiscais(ref nroOperacoesNaoFiscais);

                            StringBuilder nroCupomFiscal = new StringBuilder(6);
                            // Each read in this chain runs only while the previous one returned 1,
                            // so the first failing code is the one TrataRetorno sees; buffers
                            // skipped this way are never read because the ACK check then fails.
                            if (i == 1) i = BemaFi.Bematech_FI_ContadorCupomFiscalMFD(nroCupomFiscal);

                            StringBuilder nroFitaDetalhe = new StringBuilder(6);
                            if (i == 1) i = BemaFi.Bematech_FI_ContadorFitaDetalheMFD(nroFitaDetalhe);

                            StringBuilder nroOpera = new StringBuilder(4);
                            if (i == 1) i = BemaFi.Bematech_FI_ContadorOperacoesNaoFiscaisCanceladasMFD(nroOpera);

                            // tempString is reset to four spaces and reused for the cancelled
                            // coupon count, which becomes CFC.
                            tempString = new string(' ', 4);
                            if (i == 1) i = BemaFi.Bematech_FI_NumeroCuponsCancelados(ref tempString);

                            StringBuilder contRelGerencial = new StringBuilder(6);
                            if (i == 1) i = BemaFi.Bematech_FI_ContadorRelatoriosGerenciaisMFD(contRelGerencial);

                            StringBuilder contComprCredito = new StringBuilder(4);
                            if (i == 1) i = BemaFi.Bematech_FI_ContadorComprovantesCreditoMFD(contComprCredito);

                            TrataRetorno(i, out retorno);

                            if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                            {
                                contadores.GNF = nroOperacoesNaoFiscais.ToInt32();
                                contadores.CCF = nroCupomFiscal.ToString().Substring(0, 6).ToInt32();
                                contadores.GRG = contRelGerencial.ToString().Substring(0, 6).ToInt32();
                                contadores.CFD = nroFitaDetalhe.ToString().Substring(0, 6).ToInt32();
                                contadores.CDC = contComprCredito.ToString().Substring(0, 4).ToInt32();
                                contadores.NFC = nroOpera.ToString().Substring(0, 4).ToInt32();
                                contadores.CFC = tempString.ToInt32();

                                // 659-character buffer describing the managerial reports, handed
                                // to PreencherListaDeContadorRelatorioGerencial to fill the
                                // per-report counters.
                                StringBuilder descrGerencial = new StringBuilder(659);
                                i = BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(descrGerencial);
                                TrataRetorno(i, out retorno);

                                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                                {
                                    this.PreencherListaDeContadorRelatorioGerencial(descrGerencial.ToString(), ref contadores);

                                    TotalizadoresNaoFiscaisIF contCON;
                                    // The RetornoIF of this nested read is ignored; if it fails,
                                    // CON stays the empty object it starts with.
                                    this.LeTotalizadoresNaoFiscaisDiaFiscal(out contCON);
                                    contadores.CON = contCON;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Here the quick-status substitution happens only when reading the reduction
                    // count fails, not after the later steps.
                    if (retorno.Erros.Count > 0 && !retorno.Erros.Exists(e => e.Codigo == 258))
                    {
                        RetornoIF retornoStatus = this.RetornaStatus(RetornoECF.Operacao.EnvioRapidoStatus);
                        if (retornoStatus.Retorno.Codigo != 283) //fora do período de vendas
                        {
                            retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        public RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            int i = 0;
            dataHoraIF = DateTime.MinValue;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);

            try
            {
                // Six-space buffers give the library room to write date and time by reference;
                // they are joined into one 12-character string for ToDateTime.
                string dataImpressora = new string(' ', 6);
                string horaImpressora = new string(' ', 6);

                i = BemaFi.Bematech_FI_DataHoraImpressora(ref dataImpressora, ref horaImpressora);
                TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {

                    // If either buffer comes back blank, dataHoraIF stays DateTime.MinValue even
                    // though the result is ACK.
                    if (!string.IsNullOrWhiteSpace(dataImpressora) && !string.IsNullOrWhiteSpace(horaImpressora))
                    {
                        dataHoraIF = (dataImpressora + horaImpressora).ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        public RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            int i = 0;
            dataHoraRZ = DateTime.MinValue;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);

            try
            {
                // Same pattern as the printer clock read, but for the last Z reduction; blank
                // buffers leave DateTime.MinValue.
                string dataReducao = new string(' ', 6);
                string horaReducao = new string(' ', 6);

                i = BemaFi.Bematech_FI_DataHoraReducao(ref dataReducao, ref horaReducao);
                TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {

                    if (!string.IsNullOrWhiteSpace(dataReducao) && !string.IsNullOrWhiteSpace(horaReducao))
                    {
                        dataHoraRZ = (dataReducao + horaReducao).ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        public RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            int i = 0;
            dataMovimentoDia = DateTime.MinValue;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.ACK);

            try
            {
                // Only a 6-character date is read, so the result carries no time part; a blank
                // reply leaves DateTime.MinValue.
                string data = new string(' ', 6);

                i = BemaFi.Bematech_FI_DataMovimento(ref data);
                TrataRetorno(i, out retorno);

                if (retorno.Retorno.Codigo == RetornoECF.Operacao.ACK)
                {

                    if (!string.IsNullOrWhiteSpace(data))
                    {
                        dataMovimentoDia = data.ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem(RetornoECF.Operacao.NAK);
                retorno.Erros.Add(RetornoIF.RetornaMensagem(Enumeracoes.CodigosErroECF.RetornoInvalido, ex));
            }

            return retorno;
        }

        /// <summary>
        /// Builds exactly 22 key/value pairs: each registered ICMS rate prefixed with "T", padding
        /// of "S0000" up to 16 entries, then the six fixed keys TF1, TI1, TN1, SF1, SI1, SN1;
        /// values come from 22 consecutive 14-digit fields. With three rates "1800", "1200", "0700"
        /// the keys are T1800, T1200, T0700, thirteen S0000 and the six fixed keys.
        /// </summary>
        private static List<KeyPair<string, decimal>> PreencheAliquotas(string[] aliquotasIcms, string valoresTotalizadores)
        {
            var listaLetras = new List<string>();
            for (int iAliquota = 0; iAliquota < aliquotasIcms.Count(); iAliquota++)
            {
                // Writes the "T" prefix back into the caller's array, so the caller sees the
                // prefixed values afterwards.
                aliquotasIcms[iAliquota] = aliquotasIcms[iAliquota].Insert(0, "T");
                listaLetras.Add(aliquotasIcms[iAliquota]);
            }
            // More than 16 rates would yield over 22 keys, and the pairing below would then index
            // past the 22 values and throw.
            for (int i = aliquotasIcms.Count(); i < 16; i++)
            {
                var aliquotaRandom = "S0000";
                listaLetras.Add(aliquotaRandom);
            }
            var extraLetras = new[] { "TF1", "TI1", "TN1", "SF1", "SI1", "SN1" };
            for (int i = 0; i < extraLetras.Count(); i++)
            {
                listaLetras.Add(extraLetras[i]);
            }

            var listaValoresIcmsIssqn = new List<string>();
            // Substring(0, 14) runs before the length check, so valoresTotalizadores must hold at
            // least 22 × 14 = 308 characters; the check only guards the trimming.
            for (int i = 0; i < 22; i++)
            {
                listaValoresIcmsIssqn.Add(valoresTotalizadores.Substring(0, 14).Insert(12, ","));
                if (!string.IsNullOrEmpty(valoresTotalizadores) && valoresTotalizadores.Length >= 14)
                    valoresTotalizadores = valoresTotalizadores.Remove(0, 14);
            }

            // Pairs key i with value i, so order in both lists decides which amount belongs to
            // which rate.
            var listaAliquotasCompleta = listaLetras.Select(
                (t, i) => new KeyPair<string, decimal>(t, listaValoresIcmsIssqn[i].ToDecimal(2))).ToList();

            return listaAliquotasCompleta;
        }

        /// <summary>
        /// Maps list positions 0 to 15 onto TI01 to TI16; entries beyond position 15 are ignored,
        /// and the position is taken after earlier removals, not from the key.
        /// </summary>
        private static void AdicionarICMSTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < listaICMS.Count; i++)
            {
                // Strips every "T" and puts a comma after two digits: "T1800" becomes "18,00",
                // read as 18.00 percent.
                decimal percentualcIcms = listaICMS[i].Key.Replace("T", "").Insert(2, ",").ToDecimal(2);

                decimal vlrBaseCalculo = listaICMS[i].Value;
                decimal percentualICMS = percentualcIcms / 100;
                // Tax accumulated on the base, cut to cents without rounding: 123.45 × 0.07 =
                // 8.6415 gives 8.64.
                decimal vlrAcumulado = vlrBaseCalculo * percentualICMS;
                vlrAcumulado = vlrAcumulado.Truncate(2);

                switch (i)
                {
                    case 0:
                        aliquotasIf.TI01.Aliquota = percentualcIcms;
                        aliquotasIf.TI01.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI01.VlrAcumulado = vlrAcumulado;
                        break;

                    case 1:
                        aliquotasIf.TI02.Aliquota = percentualcIcms;
                        aliquotasIf.TI02.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI02.VlrAcumulado = vlrAcumulado;
                        break;

                    case 2:
                        aliquotasIf.TI03.Aliquota = percentualcIcms;
                        aliquotasIf.TI03.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI03.VlrAcumulado = vlrAcumulado;
                        break;

                    case 3:
                        aliquotasIf.TI04.Aliquota = percentualcIcms;
                        aliquotasIf.TI04.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI04.VlrAcumulado = vlrAcumulado;
                        break;

                    case 4:
                        aliquotasIf.TI05.Aliquota = percentualcIcms;
                        aliquotasIf.TI05.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI05.VlrAcumulado = vlrAcumulado;
                        break;

                    case 5:
                        aliquotasIf.TI06.Aliquota = percentualcIcms;
                        aliquotasIf.TI06.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI06.VlrAcumulado = vlrAcumulado;
                        break;

                    case 6:
                        aliquotasIf.TI07.Aliquota = percentualcIcms;
                        aliquotasIf.TI07.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI07.VlrAcumulado = vlrAcumulado;
                        break;

                    case 7:
                        aliquotasIf.TI08.Aliquota = percentualcIcms;
                        aliquotasIf.TI08.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI08.VlrAcumulado = vlrAcumulado;
                        break;

                    case 8:
                        aliquotasIf.TI09.Aliquota = percentualcIcms;
                        aliquotasIf.TI09.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI09.VlrAcumulado = vlrAcumulado;
                        break;

                    case 9:
                        aliquotasIf.TI10.Aliquota = percentualcIcms;
                        aliquotasIf.TI10.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI10.VlrAcumulado = vlrAcumulado;
                        break;

                    case 10:
                        aliquotasIf.TI11.Aliquota = percentualcIcms;
                        aliquotasIf.TI11.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI11.VlrAcumulado = vlrAcumulado;
                        break;

                    case 11:
                        aliquotasIf.TI12.Aliquota = percentualcIcms;
                        aliquotasIf.TI12.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI12.VlrAcumulado = vlrAcumulado;
                        break;

                    case 12:
                        aliquotasIf.TI13.Aliquota = percentualcIcms;
                        aliquotasIf.TI13.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI13.VlrAcumulado = vlrAcumulado;
                        break;

                    case 13:
                        aliquotasIf.TI14.Aliquota = percentualcIcms;
                        aliquotasIf.TI14.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI14.VlrAcumulado = vlrAcumulado;
                        break;

                    case 14:
                        aliquotasIf.TI15.Aliquota = percentualcIcms;
                        aliquotasIf.TI15.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI15.VlrAcumulado = vlrAcumulado;
                        break;

                    case 15:
                        aliquotasIf.TI16.Aliquota = percentualcIcms;
                        aliquotasIf.TI16.VlrBaseCalculo = vlrBaseCalculo;
                        aliquotasIf.TI16.VlrAcumulado = vlrAcumulado;
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the first keys containing TF, TI and TN into FI01, II01 and NI01 base values and
        /// removes each found pair from the list, which the caller relies on before mapping taxed
        /// rates.
        /// </summary>
        private static void AdicionarICMSNaoTributadoAliquotaIF(List<KeyPair<string, decimal>> listaICMS, ref AliquotasIF aliquotasIf)
        {
            for (int i = 0; i < 3; i++)
            {
                KeyPair<string, decimal> itemLista = null;
                switch (i)
                {
                    case 0:
                        // Find returns only the first match; a missing key leaves the slot
                        // untouched and nothing is removed.
                        itemLista = listaICMS.Find(x => x.Key.Contains("TF"));
                        if (itemLista != null) 
                            aliquotasIf.FI01.VlrBaseCalculo = itemLista.Value;
                        break;

                    case 1:
                        itemLista = listaICMS.Find(x => x.Key.Contains("TI"));
                        if (itemLista != null) 
                            aliquotasIf.II01.VlrBaseCalculo = itemLista.Value;
                        break;

                    case 2:
                        itemLista = listaICMS.Find(x => x.Key.Contains("TN"));
                        if (itemLista != null) 
                            aliquotasIf.NI01.VlrBaseCalculo = itemLista.Value;
                        break;
                }
                if (itemLista != null)
                    listaICMS.Remove(itemLista);
            }
        }

        /// <summary>
        /// Splits pairs by key letter: keys containing "T" go to the ICMS list, other keys
        /// containing "S" to the ISSQN list, and keys with neither are dropped.
        /// </summary>
        private static AliquotasIF PreencheClasseAliquotasIF(IEnumerable<KeyPair<string, decimal>> aliquotas)
        {
            var aliquotasIf = new AliquotasIF();
            var icmsTributadoLista = new List<KeyPair<string, decimal>>();
            var issqnTributadoLista = new List<KeyPair<string, decimal>>();

            foreach (KeyPair<string, decimal> aliquota in aliquotas)
            {
                if (aliquota.Key.Contains("T"))
                {
                    icmsTributadoLista.Add(new KeyPair<string, decimal>(aliquota.Key.AsString(), aliquota.Value));
                }
                else if (aliquota.Key.Contains("S"))
                {
                    issqnTributadoLista.Add(new KeyPair<string, decimal>(aliquota.Key.AsString(), aliquota.Value));
                }
            }

            // Must run first: with three rates the ICMS list is T1800, T1200, T0700, TF1, TI1,
            // TN1, and removing the last three leaves positions 0 to 2 for TI01 to TI03 instead of
            // TF1 landing in TI04.
            AdicionarICMSNaoTributadoAliquotaIF(icmsTributadoLista, ref aliquotasIf);

            AdicionarICMSTributadoAliquotaIF(icmsTributadoLista, ref aliquotasIf);

            return aliquotasIf;
        }

        /// <summary>
        /// Adds onto the values passed in rather than resetting them, so callers must start the
        /// four sums at zero.
        /// </summary>
        private static void ObterValoresTotaisTotalizadores(IEnumerable<KeyPair<string, decimal>> listaTotalizadores, ref decimal totalIcms,
            ref decimal totalIcmsTributado, ref decimal totalIssqn, ref decimal totalIssqnTributado)
        {

            foreach (KeyPair<string, decimal> keyValueTotalizador in listaTotalizadores)
            {
                // Keys with "T" count as ICMS, and as taxed ICMS unless they contain TF, TN or TI;
                // every other key counts as ISSQN, taxed unless it contains SF, SN or SI. For
                // T1800 = 500, TF1 = 100 and SN1 = 20, ICMS grows by 600, taxed ICMS by 500, ISSQN
                // by 20 and taxed ISSQN by 0.
                if (keyValueTotalizador.Key.Contains("T"))
                {
                    totalIcms += keyValueTotalizador.Value;
                    if (!keyValueTotalizador.Key.Contains("TF") && !keyValueTotalizador.Key.Contains("TN") && !keyValueTotalizador.Key.Contains("TI"))
                        totalIcmsTributado += keyValueTotalizador.Value;
                }
                else
                {
                    totalIssqn += keyValueTotalizador.Value;
                    if (!keyValueTotalizador.Key.Contains("SF") && !keyValueTotalizador.Key.Contains("SN") && !keyValueTotalizador.Key.Contains("SI"))
                        totalIssqnTributado += keyValueTotalizador.Value;
                }
            }
        }
    }
}
