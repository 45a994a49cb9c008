/*
 * Reads fiscal data from a Daruma fiscal printer (ECF) through DarumaFramework calls and turns the
 * fixed-width text it returns into the library's result objects: report names, fiscal and
 * non-fiscal totals, counters, dates, grand total, DLL version and the data of the last Z
 * reduction. Every public read returns a RetornoIF and hands its data back through an out
 * parameter that is preset to an empty, zero or minimum value, so a failed read still leaves a
 * defined value. Most methods bracket their work with EstruturaPastas(true, "Daruma") and
 * EstruturaPastas(false, "Daruma"), and the closing call sits after the catch, so it also runs
 * when an exception is caught. The multi-read methods chain their calls so that each next read
 * runs only while the code is RETORNO_SUCESSO_COMANDO. On failure a shared block asks
 * RetornaStatus whether the printer is busy reading and, if it is not free, replaces the result
 * with that status.
 */
using Draberix.Automacao.ECF.Daruma.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using Draberix.Framework.IO;
using System;
using System.Collections.Generic;
using System.IO;

namespace Draberix.Automacao.ECF.Daruma
{
    public partial class DRFRECF : ECF, IECF
    {

        /// <summary>
        /// Fills up to 20 report names from one fixed-width block. The driver is asked for
        /// information "128" into a 360-character buffer, and on success each 15-character slot is
        /// trimmed and stored in order.
        /// </summary>
        public RetornoIF LeCadastroRelatoriosGerenciais(out string[] relatoriosGerenciais)
        {
            // Created before anything else so the out parameter is assigned on every path; if the
            // command fails, the 20 entries stay null rather than empty strings.
            relatoriosGerenciais = new string[20];

            // Opened before the try and closed at the end after the catch, so the pair stays
            // balanced whether the read succeeds, fails or throws.
            ECF.EstruturaPastas(true, "Daruma");

            int retorno = 0;
            RetornoIF retornoIF = new RetornoIF();
            // This object also receives the catch block's messages if the driver call throws
            // before TrataRetorno replaces it.
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            try
            {
                // The driver writes into this string through ref, so its preset length of 360 is
                // the room given for the answer; 20 slots of 15 characters use the first 300 of
                // it.
                string retornoRelGerenciais = new string(' ', 360);

                // TrataRetorno turns the raw integer from the driver into a RetornoIF and replaces
                // the default result through its out parameter.
                retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma("128", ref retornoRelGerenciais);
                TrataRetorno(retorno, out retornoIF);

                // The buffer is sliced only after a successful command; on any other code its
                // contents are not read and the array keeps its nulls.
                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // Each pass reads the first 15 characters and then removes them, so the next
                    // slot always starts at index 0. Example: slot 0 is characters 0-14 of the
                    // original buffer, slot 1 is characters 15-29, and slot 19 is characters
                    // 285-299.
                    for (int pos = 0; pos < 20; pos++)
                    {
                        string retornoSubstring = retornoRelGerenciais.Substring(0, 15).Trim();
                        // A slot that is blank after trimming, or for which HasAllCharsOfFirst is
                        // true, is stored as string.Empty, so callers get an empty name instead of
                        // padding.
                        relatoriosGerenciais[pos] = !string.IsNullOrWhiteSpace(retornoSubstring) && !retornoSubstring.HasAllCharsOfFirst() ? retornoSubstring : string.Empty;
                        retornoRelGerenciais = retornoRelGerenciais.Remove(0, 15);
                    }
                }

                #region Tratamento para Caso dê Retorno de Erro.
                // Shared error path: when TrataRetorno recorded errors and none of them is
                // COD_DUMP_SEM_ESPACO_FAT, the printer is asked whether it is busy reading. An
                // error list that contains that code keeps its own message and is never replaced
                // by a status.
                if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    // RetornaStatus sends STATUS_IMPRESSORA_LEITURA_OCUPADA to
                    // RetornaStatusLeitura, and its answer decides whether the driver's error
                    // stands.
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    // If the printer answers CODIGO_IMPRESSORA_LIVRE, the driver's error is kept;
                    // any other status code replaces the whole result with the converted status.
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Any exception becomes RETORNO_ERRO_DESCONHECIDO, with the exception attached as
                // a RETORNO_ERRO_EX error, so it is reported through the RetornoIF and not
                // rethrown to the caller.
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            // Closes the folder structure opened at the start; because it follows the catch, it
            // also runs when an exception was turned into a result.
            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Builds the day's fiscal totals from six chained reads: the rate table, driver
        /// information 3, 2, 4 and 5, and the current grand total from LeValorGrandeTotal. Each
        /// read runs only if the one before it succeeded, and tfs is filled only when all of them
        /// did; otherwise it stays the new, empty TotalizadoresFiscaisIF.
        /// </summary>
        public RetornoIF LeTotalizadoresFiscaisDiaFiscal(out TotalizadoresFiscaisIF tfs)
        {
            RetornoIF retornoIF = new RetornoIF
                                      {
                                          Retorno =
                                              RetornoIF.RetornaMensagem(
                                                  (int)CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO)
                                      };
            // Assigned before the first read so the out parameter is defined even when the first
            // call fails.
            tfs = new TotalizadoresFiscaisIF();

            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                // The 150-character buffer is passed by ref to receive the list of tax rates; it
                // is later trimmed and split on the configured separator.
                string aliquotas = new string(' ', 150);
                int retorno = DarumaFramework.rLerAliquotas_ECF_Daruma(ref aliquotas);
                TrataRetorno(retorno, out retornoIF);

                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    string retornoVlrGrandeTotal;
                    // The text for information 3 is kept in retornoVlrGrandeTotal and used only at
                    // the end, together with the rate names, to build the per-rate totalizer list;
                    // the grand total itself comes from LeValorGrandeTotal.
                    retornoIF = RetornaInformacaoDaruma(3, out retornoVlrGrandeTotal);
                    if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                    {
                        string vlrGrandeTotalInicial;
                        retornoIF = RetornaInformacaoDaruma(2, out vlrGrandeTotalInicial);
                        if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                        {
                            // The initial grand total is parsed at once with FormataDecimal, so
                            // that it can be subtracted from the current grand total after the
                            // later reads.
                            decimal vlrGrandeTotalInic = ECF.FormataDecimal(vlrGrandeTotalInicial);

                            decimal vlrGrandeTotalAtual;
                            // LeValorGrandeTotal opens and closes its own EstruturaPastas pair
                            // inside the pair opened by this method. Its RetornoIF is kept, so a
                            // failure there stops the reads that follow.
                            retornoIF = LeValorGrandeTotal(out vlrGrandeTotalAtual);

                            // Preset to null and filled only by the read below; the Substring
                            // calls that use it sit on the path where that read succeeded.
                            string descAcrescCanc = null;
                            if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                                retornoIF = RetornaInformacaoDaruma(4, out descAcrescCanc);
                            if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                            {
                                string retornoIssqn;
                                retornoIF = RetornaInformacaoDaruma(5, out retornoIssqn);
                                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                                {
                                    // The gross sale is how much the grand total rose during the
                                    // day. Example: an initial total of 10000.00 and a current
                                    // total of 10750.50 give 750.50.
                                    decimal vlrVendaBruta = vlrGrandeTotalAtual - vlrGrandeTotalInic;
                                    // Trim drops the buffer's padding spaces before splitting, so
                                    // the last entry does not carry trailing blanks.
                                    string[] arrayAliquotas = aliquotas.Trim().Split(configuracao.CaracterSeparador);

                                    // Pairs each rate name with a value taken from the
                                    // information-3 text; both the sums and the AliquotasIF object
                                    // below are built from this list.
                                    List<KeyPair<string, decimal>> aliquotass = AdicionaTotalizadoresFiscais(retornoVlrGrandeTotal, arrayAliquotas);

                                    // The four accumulators start at zero and are passed by ref,
                                    // so ObterValoresTotaisTotalizadores hands back its ICMS and
                                    // ISSQN totals through them.
                                    decimal vlrIcms = 0.00m;
                                    decimal vlrIssqn = 0.00m;
                                    decimal vlrIcmsTributado = 0.00m;
                                    decimal vlrIssqnTributado = 0.00m;
                                    ObterValoresTotaisTotalizadores(aliquotass, ref vlrIcms, ref vlrIcmsTributado, ref vlrIssqn, ref vlrIssqnTributado);

                                    // Converts the same list into the AliquotasIF stored later in
                                    // tfs.Aliquotas.
                                    AliquotasIF aliquotasIF = PreencheClasseAliquotasIF(aliquotass);

                                    // The text of information 4 and the text of information 5 each
                                    // hold three 13-character values, so each gets its own
                                    // three-slot array.
                                    decimal[] arrayDAC = new decimal[3];
                                    decimal[] arrayDACIssqn = new decimal[3];
                                    int maxAcresDesc = 3;

                                    /*Preenche o array descricaoAcrescimoCanc - Tem posições Desconto[0], Acrescimo[1], Cancelamento[2] */
                                    for (int i = 0; i < maxAcresDesc; i++)
                                    {
                                        // Offset of the i-th 13-character field: i = 0, 1 and 2
                                        // give 0, 13 and 26, so each text must be at least 39
                                        // characters long; a shorter one makes Substring throw,
                                        // and the catch turns that into RETORNO_ERRO_DESCONHECIDO.
                                        decimal x = i * 13;
                                        arrayDAC[i] = ECF.FormataDecimal(descAcrescCanc.Substring(x > 0 ? (int) x : 0, 13));
                                        arrayDACIssqn[i] = ECF.FormataDecimal(retornoIssqn.Substring(x > 0 ? (int) x : 0, 13));

                                    }
                                    // The net sale is derived from the gross sale, the ICMS
                                    // cancellation arrayDAC[2] and discount arrayDAC[0], the ISSQN
                                    // total, and the ISSQN cancellation and discount; the
                                    // surcharges at index 1 are stored but not passed in.
                                    decimal vlrVendaLiquida = ECF.CalculaVlrVendaLiquida(vlrVendaBruta, arrayDAC[2], arrayDAC[0], vlrIssqn, arrayDACIssqn[2], arrayDACIssqn[0]);

                                    // tfs is filled only here, after every read succeeded; an
                                    // earlier failure leaves all of these values at their
                                    // defaults.
                                    tfs.VlrGrandeTotalInicial = vlrGrandeTotalInic;
                                    tfs.VlrGrandeTotalAtual = vlrGrandeTotalAtual;
                                    tfs.VlrVendaBruta = vlrVendaBruta;
                                    tfs.VlrVendaLiquida = vlrVendaLiquida;

                                    tfs.VlrTotalIcms = vlrIcms;
                                    tfs.VlrDescontoIcms = arrayDAC[0];
                                    tfs.VlrAcrescimoIcms = arrayDAC[1];
                                    tfs.VlrCancelamentoIcms = arrayDAC[2];
                                    tfs.VlrIcmsTributado = vlrIcmsTributado;

                                    tfs.VlrTotalIssqn = vlrIssqn;
                                    tfs.VlrDescontoIssqn = arrayDACIssqn[0];
                                    tfs.VlrAcrescimoIssqn = arrayDACIssqn[1];
                                    tfs.VlrCancelamentoIssqn = arrayDACIssqn[2];
                                    tfs.VlrIssqnTributado = vlrIssqnTributado;

                                    tfs.Aliquotas = aliquotasIF;
                                }
                            }
                        }
                    }
                }
                else
                {
                    #region Tratamento para Caso dê Retorno de Erro.
                    // Reached only when the rate-table read failed; when one of the later chained
                    // reads fails, its own RetornoIF is returned without this busy-printer check.
                    if (retornoIF.Erros.Count > 0 &&
                        !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                    {
                        RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                        if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                        {
                            retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those from a driver answer too short for the Substring
                // calls above, are reported as RETORNO_ERRO_DESCONHECIDO plus a RETORNO_ERRO_EX
                // error.
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Builds the day's non-fiscal totalizers from five driver reads: a names block (127),
        /// three value blocks (8, 9 and 10) and a counters block (43). It opens no EstruturaPastas
        /// pair of its own and does every read through RetornaInformacaoDaruma.
        /// </summary>
        public RetornoIF LeTotalizadoresNaoFiscaisDiaFiscal(out TotalizadoresNaoFiscaisIF tnfs)
        {
            tnfs = new TotalizadoresNaoFiscaisIF();
            var retornoIF = new RetornoIF
                                {Retorno = RetornoIF.RetornaMensagem((int) CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO)
                                };
            try
            {
                string nomes;
                // The names block is read first because the three fixed names appended later must
                // follow it.
                retornoIF = this.RetornaInformacaoDaruma(127, out nomes);
                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    string descricao;
                    retornoIF = this.RetornaInformacaoDaruma(8, out descricao);
                    if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                    {
                        string acrescimo;
                        retornoIF = this.RetornaInformacaoDaruma(9, out acrescimo);
                        if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                        {
                            string cancelamento;
                            retornoIF = this.RetornaInformacaoDaruma(10, out cancelamento);
                            if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                            {
                                string numeroTNFs;
                                retornoIF = this.RetornaInformacaoDaruma(43, out numeroTNFs);

                                // Appends three 15-character names, each 13 letters plus two
                                // spaces, so the name list grows by three entries of the same
                                // width as the names that came before.
                                nomes += "descnaofiscal  acrenaofiscal  cancnaofiscal  ";
                                // The three value blocks are joined in the order 8, 9, 10;
                                // MontaListaTNFS then reads names, values and counters side by
                                // side from these strings.
                                var valores = descricao + acrescimo + cancelamento;
                                // 13 is the width of each value field in these day reads;
                                // LeDadosUltimaRZ passes 14 for the fields of its own block.
                                var listaTotalizadoresConvertidos = MontaListaTNFS(nomes, valores, numeroTNFs, 13);
                                // Converts the list into the TotalizadoresNaoFiscaisIF handed back
                                // in tnfs; after any earlier failure tnfs stays the empty object
                                // created at the start.
                                tnfs = ECF.ConverteListaTotalizadoresNaoFiscais(listaTotalizadoresConvertidos);
                            }
                        }
                    }
                }
                else
                {
                    if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                    {
                        var retornoStatus = this.RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                        if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                            retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }
            return retornoIF;
        }

        /// <summary>
        /// Fills the day's counters from five fixed-width reads (20, 21, 22, 45 and 44) and then
        /// from the non-fiscal totalizers, each step running only after the one before it
        /// succeeded. The offsets in each block have to match the layout the driver returns: a
        /// shorter answer makes Substring throw, and the catch turns that into
        /// RETORNO_ERRO_DESCONHECIDO.
        /// </summary>
        public RetornoIF LeContadoresDiaFiscal(out ContadoresIF contadores)
        {
            contadores = new ContadoresIF();
            var retornoIF = new RetornoIF();

            retornoIF.Retorno =
                RetornoIF.RetornaMensagem(
                    (int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            try
            {
                string contadoresRetorno = null;
                retornoIF = this.RetornaInformacaoDaruma(20, out contadoresRetorno);
                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // Block 20 is read as three adjacent fields at offsets 0-2, 3-6 and 7-10, so
                    // it must be at least 11 characters long.
                    contadores.CRO = contadoresRetorno.Substring(0, 3).ToInt32(); // 3 bytes
                    contadores.CRZ = contadoresRetorno.Substring(3, 4).ToInt32(); // 4 bytes
                    contadores.CRZ_Restante = contadoresRetorno.Substring(7, 4).ToInt32(); // 4 bytes

                    string contadoresRetorno2 = null;
                    retornoIF = this.RetornaInformacaoDaruma(21, out contadoresRetorno2);
                    if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                    {
                        // Every field of block 21 is 6 characters wide, and each start offset has
                        // to match the driver layout exactly; the last field ends at 54 + 6 = 60
                        // characters.
                        contadores.COO = contadoresRetorno2.Substring(0, 6).ToInt32(); // 6 bytes
                        contadores.COOi = contadoresRetorno2.Substring(6, 6).ToInt32(); // 6 bytes
                        contadores.GNF = contadoresRetorno2.Substring(12, 6).ToInt32(); // 6 bytes
                        contadores.CCF = contadoresRetorno2.Substring(24, 6).ToInt32(); // 6 bytes
                        contadores.CVC = contadoresRetorno2.Substring(36, 6).ToInt32(); // 6 bytes
                        contadores.GRG = contadoresRetorno2.Substring(42, 6).ToInt32(); // 6 bytes
                        contadores.CFD = contadoresRetorno2.Substring(48, 6).ToInt32(); // 6 bytes
                        contadores.CBP = contadoresRetorno2.Substring(54, 6).ToInt32(); // 6 bytes

                        string contadoresRetorno3 = null;
                        retornoIF = this.RetornaInformacaoDaruma(22, out contadoresRetorno3);
                        if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                        {
                            // Block 22 holds six adjacent 4-character counters, covering offsets 0
                            // to 23.
                            contadores.NFC = contadoresRetorno3.Substring(0, 4).ToInt32(); // 4 bytes
                            contadores.CMV = contadoresRetorno3.Substring(4, 4).ToInt32(); // 4 bytes
                            contadores.CFC = contadoresRetorno3.Substring(8, 4).ToInt32(); // 4 bytes
                            contadores.CNC = contadoresRetorno3.Substring(12, 4).ToInt32(); // 4 bytes
                            contadores.CBC = contadoresRetorno3.Substring(16, 4).ToInt32(); // 4 bytes
                            contadores.NCN = contadoresRetorno3.Substring(20, 4).ToInt32(); // 4 bytes

                            string contadorDescontos = null;
                            retornoIF = this.RetornaInformacaoDaruma(45, out contadorDescontos);
                            if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                            {
                                // The whole answer of read 45 is converted as it is, without
                                // slicing.
                                contadores.CDC = contadorDescontos.ToInt32(); // 4 bytes

                                string contadorRelGerenciais = null;
                                retornoIF = this.RetornaInformacaoDaruma(44, out contadorRelGerenciais);
                                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                                {
                                    // Parses the read-44 text into the report-counter fields of
                                    // contadores, which is passed by ref so that this same object
                                    // keeps being filled.
                                    this.PreencherListaDeContadorDeRelatorioGerencial(contadorRelGerenciais, ref contadores);

                                    TotalizadoresNaoFiscaisIF ecfTotalizadoresNaoFiscaisListIF;
                                    // This nested read sets contadores.CON; its own RetornoIF is
                                    // not assigned, so the method's result stays the one from read
                                    // 44.
                                    LeTotalizadoresNaoFiscaisDiaFiscal(out ecfTotalizadoresNaoFiscaisListIF);
                                    contadores.CON = ecfTotalizadoresNaoFiscaisListIF;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Runs only when read 20 failed; when a later read fails, its RetornoIF is
                    // returned as it is.
                    if (retornoIF.Erros.Count > 0 &&
                        !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                    {
                        RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                        if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                        {
                            retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retornoIF.Retorno =
                    RetornoIF.RetornaMensagem(
                        (int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(
                    RetornoIF.RetornaMensagem(
                        (int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter a data e a hora do ECF.
        /// </summary>
        /// <param name="dataHoraIF"></param>
        /// <returns></returns>
        public RetornoIF LeDataHoraIF(out DateTime dataHoraIF)
        {
            int retorno = 0;

            // Stays DateTime.MinValue unless the read succeeds and the answer is not blank, so
            // MinValue marks a date that was not obtained.
            dataHoraIF = DateTime.MinValue;
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            ECF.EstruturaPastas(true, "Daruma");

            try
            {
                // The driver fills this 14-character buffer for information "66" through ref; an
                // all-blank answer leaves dataHoraIF at its preset value.
                string retornoDataHoraIF = new string(' ', 14);

                retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma("66", ref retornoDataHoraIF);
                TrataRetorno(retorno, out retornoIF);

                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // ToDateTime converts the text exactly as the driver returned it; this check
                    // keeps a blank answer from reaching the conversion.
                    if (!string.IsNullOrWhiteSpace(retornoDataHoraIF))
                        dataHoraIF = retornoDataHoraIF.ToDateTime();
                }

                #region Tratamento para Caso dê Retorno de Erro.
                // This block follows the success branch instead of sitting in an else, so it runs
                // whenever TrataRetorno recorded errors.
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter a data e a hora da última redução Z do ECF.
        /// </summary>
        /// <param name="dataHoraRZ"></param>
        /// <returns></returns>
        public RetornoIF LeDataHoraReducaoZ(out DateTime dataHoraRZ)
        {
            int retorno = 0;

            // Preset to DateTime.MinValue and replaced only when read "154" succeeds with a
            // non-blank answer.
            dataHoraRZ = DateTime.MinValue;
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            ECF.EstruturaPastas(true, "Daruma");

            try
            {
                // Same 14-character buffer size as in LeDataHoraIF; the driver writes its answer
                // to "154" into it through ref.
                string retornoDataHoraRZ = new string(' ', 14);

                retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma("154", ref retornoDataHoraRZ);
                TrataRetorno(retorno, out retornoIF);

                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // A blank answer is skipped, so the caller sees DateTime.MinValue instead of a
                    // conversion error.
                    if (!string.IsNullOrWhiteSpace(retornoDataHoraRZ))
                        dataHoraRZ = retornoDataHoraRZ.ToDateTime();
                }

                #region Tratamento para Caso dê Retorno de Erro.
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter a data de movimento do dia fiscal.
        /// </summary>
        /// <param name="dataMovimentoDia"></param>
        /// <returns></returns>
        public RetornoIF LeDataMovimentoDiaFiscal(out DateTime dataMovimentoDia)
        {
            int retorno = 0;

            // Preset to DateTime.MinValue, like the other date reads, for the failure and
            // blank-answer cases.
            dataMovimentoDia = DateTime.MinValue;
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            ECF.EstruturaPastas(true, "Daruma");

            try
            {
                // Only 8 characters here, against 14 in the date-and-time reads; the text still
                // goes through the same ToDateTime conversion.
                string retornoDataMovimentoDia = new string(' ', 8);

                retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma("70", ref retornoDataMovimentoDia);
                TrataRetorno(retorno, out retornoIF);

                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // A non-blank answer is required before conversion, the same rule as in the
                    // other date reads.
                    if (!string.IsNullOrWhiteSpace(retornoDataMovimentoDia))
                        dataMovimentoDia = retornoDataMovimentoDia.ToDateTime();
                }

                #region Tratamento para Caso dê Retorno de Erro.
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o valor do grande total do ECF.
        /// </summary>
        /// <param name="vlrGrandeTotal"></param>
        /// <returns></returns>
        public RetornoIF LeValorGrandeTotal(out decimal vlrGrandeTotal)
        {
            // Starts at zero, so a failed read reports a grand total of 0.
            vlrGrandeTotal = new decimal();

            ECF.EstruturaPastas(true, "Daruma");

            int retorno = 0;
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            try
            {
                // 18-character buffer for information "1", filled by the driver through ref.
                string retornoGrandeTotal = new string(' ', 18);
                retorno = DarumaFramework.rRetornarInformacao_ECF_Daruma("1", ref retornoGrandeTotal);
                TrataRetorno(retorno, out retornoIF);

                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    // FormataDecimal converts the padded text; LeTotalizadoresFiscaisDiaFiscal
                    // uses this value as the current grand total when it computes the gross sale.
                    vlrGrandeTotal = ECF.FormataDecimal(retornoGrandeTotal);
                }

                #region Tratamento para Caso dê Retorno de Erro.
                TrataRetorno(retorno, out retornoIF);
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter a versão da DLL do ECF.
        /// </summary>
        /// <param name="versaoDll"></param>
        /// <returns></returns>
        public RetornoIF LeVersaoDll(out string versaoDll)
        {
            int retorno = -1;
            // Preset to eight spaces, the buffer eVerificarVersaoDLL_Daruma writes into; if the
            // DLL check fails, those spaces are what the caller gets.
            versaoDll = new string(' ', 8);

            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            ECF.EstruturaPastas(true, "Daruma");
            try
            {
                // Validação se a DLL do Fabricante está presente no diretório atual
                retornoIF = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_DLL_FABRICANTE);
                // RetornaStatusDllFabricante answers with the RetornarInformacao_DLLInstalada code
                // only when DarumaFrameWork.dll exists in the current directory, and the driver is
                // called only in that case, so a missing file is reported as a status and no call
                // into the library is made.
                if (retornoIF.Retorno.Codigo == (int)INFORMACAO.RetornarInformacao_DLLInstalada)
                {
                    retorno = DarumaFramework.eVerificarVersaoDLL_Daruma(ref versaoDll);
                    TrataRetorno(retorno, out retornoIF);
                }
                else
                {
                    // On the other branch the DLL status is converted into the standard result
                    // form and returned in place of a driver result.
                    retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoIF);
                }
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter os dados da última redução Z do ECF.
        /// </summary>
        /// <param name="cooInicial"></param>
        /// <param name="mapaResumo"></param>
        /// <returns></returns>
        public RetornoIF LeDadosUltimaRZ(int cooInicial, out MapaResumoIF mapaResumo)
        {
            // Created before the reads so the out parameter is defined; its parts are assigned
            // only after both reads have succeeded.
            mapaResumo = new MapaResumoIF();
            ECF.EstruturaPastas(true, "Daruma");

            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO) };

            try
            {
                string nomes;
                // The names of the non-fiscal totalizers are read first because the totalizer list
                // built from the block needs them.
                retornoIF = this.RetornaInformacaoDaruma(127, out nomes);
                if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                {
                    string retorno;
                    // Information 140 returns one fixed-width block that is sliced below and must
                    // be at least 1164 characters long; a shorter block makes Substring throw,
                    // which the catch turns into RETORNO_ERRO_DESCONHECIDO.
                    retornoIF = this.RetornaInformacaoDaruma(140, out retorno);
                    if (retornoIF.Retorno.Codigo == (int)ECF.CODIGOS_RETORNO.RETORNO_SUCESSO_COMANDO)
                    {
                        var start = 0;
                        // inc adds s to start and returns s. C# evaluates arguments left to right,
                        // so each Substring(start, inc(n)) reads start before moving it. Example:
                        // the first call reads (0, 8) and leaves start at 8, and the next reads
                        // (8, 18) and leaves start at 26.
                        Func<int, int> inc = s => { start += s; return s; };

                        var retornoDataHoraRZ = retorno.Substring(start, inc(8)); // tamanho 08 posição 0
                        string retornoVlrGrandeTotal = retorno.Substring(start, inc(18)); // tamanho 18 posição 8
                        string retornoVlrGrandeTotalInic = retorno.Substring(start, inc(18)); // tamanho 18 posição 26
                        string retornoDesconto = retorno.Substring(start, inc(14)); // tamanho 14 posição 44
                        string retornoDescontoIssqn = retorno.Substring(start, inc(14)); // tamanho 14 posição 58
                        string retornoCancelamento = retorno.Substring(start, inc(14)); // tamanho 14 posição 72
                        string retornoCancelamentoIssqn = retorno.Substring(start, inc(14)); // tamanho 14 posição 86
                        string retornoAcrescimo = retorno.Substring(start, inc(14)); // tamanho 14 posição 100
                        string retornoAcrescimoIssqn = retorno.Substring(start, inc(14)); // tamanho 14 posição 114

                        // The ICMS and ISSQN rate blocks, 224 and 168 characters long, are later
                        // joined into one 392-character string for PreencheAliquotas.
                        string retornoAliquotasIcms = retorno.Substring(start, inc(224)); // tamanho 224 posição 128
                        string retornoAliquotasIssqn = retorno.Substring(start, inc(168));  // tamanho 168 posição 352
                        string retornoTotalizadoresNaoFiscais = retorno.Substring(start, inc(280)); // tamanho 280 posição 520
                        string retornoDescontoNaoFiscal = retorno.Substring(start, inc(14)); // tamanho 14 posição 800
                        string retornoAcrescimoNaoFiscal = retorno.Substring(start, inc(14)); // tamanho 14 posição 814
                        string retornoCancelamentoNaoFiscal = retorno.Substring(start, inc(14)); // tamanho 14 posição 828
                        string retornoAliquotas = retorno.Substring(start, inc(80)); // tamanho 80 posição 842

                        string retornoCRO = retorno.Substring(start, inc(4)); // tamanho 4 posição 922
                        string retornoCRZ = retorno.Substring(start, inc(4)); // tamanho 4 posição 926
                        string retornoCRZ_Restante = retorno.Substring(start, inc(4)); // tamanho 4 posição 930

                        var retornoCOO = retorno.Substring(start, inc(6)); // tamanho 6 posição 934
                        var retornoGNF = retorno.Substring(start, inc(6)); // tamanho 6 posição 940
                        var retornoCCF = retorno.Substring(start, inc(6)); // tamanho 6 posição 946
                        var retornoCVC = retorno.Substring(start, inc(6)); // tamanho 6 posição 952
                        var retornoGRG = retorno.Substring(start, inc(6)); // tamanho 6 posição 958
                        var retornoCFD = retorno.Substring(start, inc(6)); // tamanho 6 posição 964
                        var retornoCBP = retorno.Substring(start, inc(6)); // tamanho 6 posição 970

                        var retornoNFC = retorno.Substring(start, inc(4)); // tamanho 4 posição 976
                        var retornoCMV = retorno.Substring(start, inc(4)); // tamanho 4 posição 980
                        var retornoCFC = retorno.Substring(start, inc(4)); // tamanho 4 posição 984
                        var retornoCNC = retorno.Substring(start, inc(4)); // tamanho 4 posição 988
                        var retornoCBC = retorno.Substring(start, inc(4)); // tamanho 4 posição 992
                        var retornoNCN = retorno.Substring(start, inc(4)); // tamanho 4 posição 996

                        var retornoCDC = retorno.Substring(start, inc(4)); // tamanho 4 posição 1000
                        // The last slice ends at 1084 + 80 = 1164, which is the minimum length of
                        // the block.
                        var retornoContadoresNaoFiscais = retorno.Substring(start, inc(80)); // Contadores dos totalizadores não fiscais tamanho 80 posição 1004
                        var retornoContadoresGerenciais = retorno.Substring(start, inc(80)); // Contadores dos relatórios gerenciais tamanho 80 posição 1084

                        // Obtém a tabela de informações do ECF.
                        InformacaoIF informacaoEcf;
                        LeInformacaoIF(out informacaoEcf);
                        mapaResumo.Ecf = informacaoEcf;

                        // The first 8 characters are converted with ToDateTime and stored as the
                        // movement date of the fiscal day.
                        mapaResumo.DataMovimentoDiaFiscal = retornoDataHoraRZ.ToDateTime();

                        // Popula os totalizadores contadores.
                        var cont = new ContadoresIF
                                        {
                                            CRO = retornoCRO.ToInt32(),
                                            CRZ = retornoCRZ.ToInt32(),
                                            CRZ_Restante = retornoCRZ_Restante.ToInt32(),
                                            COO = retornoCOO.ToInt32(),
                                            COOi = cooInicial,
                                            GNF = retornoGNF.ToInt32(),
                                            CCF = retornoCCF.ToInt32(),
                                            CVC = retornoCVC.ToInt32(),
                                            GRG = retornoGRG.ToInt32(),
                                            CFD = retornoCFD.ToInt32(),
                                            CBP = retornoCBP.ToInt32(),
                                            NFC = retornoNFC.ToInt32(),
                                            CMV = retornoCMV.ToInt32(),
                                            CFC = retornoCFC.ToInt32(),
                                            CNC = retornoCNC.ToInt32(),
                                            CBC = retornoCBC.ToInt32(),
                                            NCN = retornoNCN.ToInt32(),
                                            CDC = retornoCDC.ToInt32()
                                        };
                        // Preenche os contadores relacionados a relatórios gerenciais.
                        this.PreencherListaDeContadorDeRelatorioGerencial(retornoContadoresGerenciais, ref cont);

                        // COOi in cont comes from the cooInicial argument, because none of the
                        // slices above is read for it.
                        mapaResumo.Contadores = cont;

                        // Monta a listas de nomes dos campos das descrições, acréscimo e cancelamento
                        nomes += "descnaofiscal  acrenaofiscal  cancnaofiscal  ";
                        // These are the same inputs as in LeTotalizadoresNaoFiscaisDiaFiscal, but
                        // taken from the block: 280 + 3 × 14 = 322 characters of values, with the
                        // 80-character counter slice in place of read 43.
                        var numeroTNFs = retornoContadoresNaoFiscais;
                        var valores = retornoTotalizadoresNaoFiscais + retornoDescontoNaoFiscal + retornoAcrescimoNaoFiscal + retornoCancelamentoNaoFiscal;
                        // The width here is 14, against 13 in the day read, to match this block's
                        // fields; for example the 280-character totalizer slice holds 20 fields of
                        // 14.
                        var tnfConvert = ECF.ConverteListaTotalizadoresNaoFiscais(MontaListaTNFS(nomes, valores, numeroTNFs, 14));
                        // The same converted object goes both into the counters as CON and into
                        // the map as TotalizadoresNaoFiscais.
                        cont.CON = tnfConvert;
                        mapaResumo.TotalizadoresNaoFiscais = tnfConvert;

                        // Popula os totalizadores gerais.
                        var tf = new TotalizadoresFiscaisIF
                                      {
                                          VlrGrandeTotalAtual = ECF.FormataDecimal(retornoVlrGrandeTotal),
                                          VlrGrandeTotalInicial = ECF.FormataDecimal(retornoVlrGrandeTotalInic),
                                          VlrDescontoIcms = ECF.FormataDecimal(retornoDesconto),
                                          VlrDescontoIssqn = ECF.FormataDecimal(retornoDescontoIssqn),
                                          VlrCancelamentoIcms = ECF.FormataDecimal(retornoCancelamento),
                                          VlrCancelamentoIssqn = ECF.FormataDecimal(retornoCancelamentoIssqn),
                                          VlrAcrescimoIcms = ECF.FormataDecimal(retornoAcrescimo),
                                          VlrAcrescimoIssqn = ECF.FormataDecimal(retornoAcrescimoIssqn)
                                      };
                        // The gross sale is derived from the two grand totals by
                        // CalculaVlrVendaBruta, while the day read subtracts them inline.
                        tf.VlrVendaBruta = ECF.CalculaVlrVendaBruta(tf.VlrGrandeTotalInicial, tf.VlrGrandeTotalAtual);

                        var vlrIcms = 0.00m;
                        var vlrIssqn = 0.00m;
                        var vlrIcmsTributado = 0.00m;
                        var vlrIssqnTributado = 0.00m;

                        string aliquotas = retornoAliquotasIcms + retornoAliquotasIssqn;
                        // PreencheAliquotas pairs the 80-character rate list with the
                        // 392-character ICMS plus ISSQN value text.
                        var listaAliquotas = PreencheAliquotas(retornoAliquotas, aliquotas);

                        // The accumulators start at zero and come back through ref, as in
                        // LeTotalizadoresFiscaisDiaFiscal.
                        ObterValoresTotaisTotalizadores(listaAliquotas, ref vlrIcms, ref vlrIcmsTributado, ref vlrIssqn, ref vlrIssqnTributado);

                        tf.Aliquotas = PreencheClasseAliquotasIF(listaAliquotas);
                        tf.VlrTotalIcms = vlrIcms;
                        tf.VlrTotalIssqn = vlrIssqn;
                        tf.VlrIcmsTributado = vlrIcmsTributado;
                        tf.VlrIssqnTributado = vlrIssqnTributado;

                        // Computed last, after VlrTotalIssqn has been set, since that value is one
                        // of its inputs.
                        tf.VlrVendaLiquida = ECF.CalculaVlrVendaLiquida(tf.VlrVendaBruta, tf.VlrCancelamentoIcms, tf.VlrDescontoIcms, tf.VlrCancelamentoIssqn, tf.VlrTotalIssqn, tf.VlrDescontoIssqn);

                        mapaResumo.TotalizadoresFiscais = tf;

                    }
                }
                #region Tratamento para Caso dê Retorno de Erro.
                else
                {
                    // Runs only when the names read (127) failed; when read 140 fails, its own
                    // result is returned as it is.
                    if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                    {
                        var retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                        if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                            retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o percentual de MFD Livre no ECF.
        /// </summary>
        /// <param name="percMfdLivre"></param>
        /// <returns></returns>
        public RetornoIF LePercMfdLivre(out decimal percMfdLivre)
        {
            percMfdLivre = 00.00m;

            // Like LeNumEcf and LeCooAtual, this read opens no EstruturaPastas pair of its own.
            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            try
            {
                string retornoPercMfdLivre = "";

                // The answer to 103 comes back as text and is converted with FormataDecimal right
                // after the call.
                retornoIF = RetornaInformacaoDaruma(103, out retornoPercMfdLivre);

                percMfdLivre = ECF.FormataDecimal(retornoPercMfdLivre);

                #region Tratamento para Caso dê Retorno de Erro.
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o numero do Ecf.
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public RetornoIF LeNumEcf(out int num)
        {
            // Starts at 0 and is replaced by the converted answer of read 107.
            num = 0;

            RetornoIF retornoIF = new RetornoIF();
            retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO);

            try
            {
                string retornoNumEcf = "";

                retornoIF = RetornaInformacaoDaruma(107, out retornoNumEcf);

                // ToInt32 converts the driver text into the number handed back in num.
                num = retornoNumEcf.ToInt32();

                #region Tratamento para Caso dê Retorno de Erro.
                if (retornoIF.Erros.Count > 0 &&
                    !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    RetornoIF retornoStatus = RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                    {
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o coo atual do Ecf.
        /// </summary>
        /// <param name="coo"></param>
        /// <returns></returns>
        public RetornoIF LeCooAtual(out int coo)
        {
            // Starts at 0 and is replaced by the converted answer of read 26.
            coo = 0;

            var retornoIF = new RetornoIF { Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_NAO_PROCESSADO) };

            try
            {
                string retornoCooAtual = "";

                // The text for read 26 comes back through the out parameter and is converted with
                // ToInt32 on the next line.
                retornoIF = this.RetornaInformacaoDaruma(26, out retornoCooAtual);

                coo = retornoCooAtual.ToInt32();

                #region Tratamento para Caso dê Retorno de Erro.
                if (retornoIF.Erros.Count > 0 && !retornoIF.Erros.Exists(e => e.Codigo == (int)ECF.CODIGO_RETORNODARUMA.COD_DUMP_SEM_ESPACO_FAT))
                {
                    var retornoStatus = this.RetornaStatus((int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA);
                    if (retornoStatus.Retorno.Codigo != (int)ECF.CODIGO_RETORNO_ECF.CODIGO_IMPRESSORA_LIVRE)
                        retornoIF = ECF.ConverteRetornoStatusEmRetornoPadrao(retornoStatus);
                }
                #endregion
            }
            catch (Exception ex)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o status do ECF.
        /// </summary>
        /// <param name="codStatus"></param>
        /// <returns></returns>
        public RetornoIF RetornaStatus(int codStatus)
        {
            // In each mapped case this object is replaced by the helper's own result; only the
            // default branch fills this instance.
            RetornoIF retornoIF = new RetornoIF();

            try
            {
                // Maps a CODIGOS_STATUS value to the helper that queries it. The read methods
                // above use the STATUS_IMPRESSORA_LEITURA_OCUPADA case in their error path, and
                // LeVersaoDll uses the STATUS_DLL_FABRICANTE case.
                switch (codStatus)
                {
                    case (int)ECF.CODIGOS_STATUS.STATUS_MFD_PRESENTE:
                        retornoIF = RetornaStatusMemoriaFiscalPresente();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_MF_ADICIONAL_PRESENTE:
                        retornoIF = RetornaStatusMemoriaFitaDetalhePresente();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_MF_ADICIONAL_DISPONIVEL:
                        retornoIF = RetornaStatusMemoriaFitaDetalheDisponivel();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_AUTENTICACAO_ACUMULADA:
                        retornoIF = RetornaStatusUsuarioProgramado();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_DIA_FISCAL:
                        retornoIF = RetornaStatusDiaFiscal();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_REDUCAO_Z:
                        retornoIF = RetornaStatusReducaoZ();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRSSORA_PAPEL_PRESENTE:
                        retornoIF = RetornaStatusPapelPresente();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_GAVETA_GUICHE_ABERTA:
                        retornoIF = RetornaStatusGavetaAberta();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LIGADA:
                        retornoIF = RetornaStatusEcfLigado();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_ERRO:
                        retornoIF = RetornaStatusECF();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_CUPOM_FISCAL_ABERTO:
                        retornoIF = RetornaStatusCupomFiscal();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_CUPOM_NAO_FISCAL_VINCULADO_ABERTO:
                        retornoIF = RetornaStatusCupomNaoFiscal();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_DLL_FABRICANTE:
                        retornoIF = RetornaStatusDllFabricante();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_MODO_FISCAL:
                        retornoIF = RetornaStatusModoFiscal();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_ONLINE:
                        retornoIF = RetornaStatusEcfOnline();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA:
                        retornoIF = RetornaStatusLeitura();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_LEITURA_OCUPADA_IMP_DOCUMENTO:
                        retornoIF = RetornaStatusLeituraDoc();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_INICIO_LEITURA:
                        retornoIF = RetornaStatusImpLeitura();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_INICIO_IMPRESSAO_DOCUMENTO:
                        retornoIF = RetornaStatusImpDoc();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_INICIALIZADA:
                        retornoIF = RetornaStatusIniciacao();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_INICIO_LEITURA_X:
                        retornoIF = RetornaStatusImpLeituraX();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_DOCUMENTO_ABERTO:
                        retornoIF = RetornaTipoDocumentoAtualECF();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_IMPRESSORA_FAZENDO_LEITURA_X:
                        retornoIF = RetornaStatusImpLeituraReduzido();
                        break;

                    case (int)ECF.CODIGOS_STATUS.STATUS_REDUCAO_Z_AUTOMATICA:
                        retornoIF = this.RetornaStatusReducaoZDia();
                        break;

                    default:
                        // An unmapped code gives RETORNO_ERRO_DESCONHECIDO with a
                        // CODIGO_STATUS_INVALIDO error, and no helper is called.
                        retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                        retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGO_RETORNO_ECF.CODIGO_STATUS_INVALIDO));
                        //DESCONHECIDO - Status não encontrado
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from any helper is turned into a result here as well, so the status
                // check inside the read methods' error path does not throw.
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_DESCONHECIDO);
                retornoIF.Erros.Add(RetornoIF.RetornaMensagem((int)ECF.CODIGOS_RETORNO.RETORNO_ERRO_EX, ex));
            }

            return retornoIF;
        }

        /// <summary>
        /// Método destinado a obter o status do Dll Fabricante.
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusDllFabricante()
        {
            // Only Retorno is set, to one of two INFORMACAO codes, which LeVersaoDll compares with
            // RetornarInformacao_DLLInstalada.
            RetornoIF retornoIF = new RetornoIF();
            
            ECF.EstruturaPastas(true, "Daruma");
            // The file is looked up in the process's current working directory, read after
            // EstruturaPastas(true) has run, which is not necessarily the executable's folder.
            string caminhoAtual = Directory.GetCurrentDirectory();

            // Only the file's presence is checked; the library is not loaded or called here.
            bool existeArquivoDll = File.Exists(caminhoAtual + "\\DarumaFrameWork.dll");
            if (existeArquivoDll)
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)INFORMACAO.RetornarInformacao_DLLInstalada);
            }
            else
            {
                retornoIF.Retorno = RetornoIF.RetornaMensagem((int)INFORMACAO.RetornarInformacao_DLLNaoInstalada);
            }
            ECF.EstruturaPastas(false, "Daruma");
            return retornoIF;
        }        
    }
}
