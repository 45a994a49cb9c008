/*
 * Handles point-of-sale device work around a sale: reading a stable weight from the scale,
 * cancelling or closing whatever document the fiscal printer (ECF) reports open, checking startup
 * state, and printing serial-number, top-up and exchange-voucher slips. Device calls return result
 * objects where Retorno.Codigo 1 means success; failures are logged and the operator is asked
 * whether to retry. Much of the flow goes through shared static state on bsPdv, such as Pdv
 * settings, VendaPdv and ListImpDual. CancelaDocAberto relies on VerificaCOOVenda and on
 * CancelaDocSistema, which matches the last sale in the local database against the printer's
 * current COO before cancelling it there.
 */
using Draberix.Framework.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using PDV.DL;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Simulador;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.TEF;
using Draberix.Solus.GB;
using Draberix.Automacao.SAT;
using Draberix.Framework.Data;
using Draberix.Automacao.SAT.Elgin;
using Draberix.Automacao.SAT.Daruma;
using Draberix.Automacao.SAT.Bematech;
using Draberix.Automacao.SAT.BematechGo;
using Draberix.Automacao.SAT.ControlID;
using Draberix.Automacao.SAT.Dimep;
using Draberix.Automacao.Balanca.Toledo;
using Draberix.Automacao.Balanca.Filizola;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Bematech;
using Draberix.Automacao.Dual.Daruma;
using Draberix.Automacao.Dual.Dascom;
using Draberix.Automacao.Dual.Bematech2100;
using Draberix.Automacao.Dual.Bematech2500;
using Draberix.Automacao.Dual.BematechEscPos;
using Draberix.Automacao.Dual.Dimep;
using Draberix.Automacao.Dual.Elgin;
using Draberix.Automacao.Dual.Epson88;
using Draberix.Automacao.Dual.Epson88V;
using Draberix.Automacao.Dual.Hprt;
using Draberix.Automacao.Dual.Perto;
using Draberix.Automacao.Dual.Tanca;
using Draberix.Automacao.Dual.Sweda;
using Draberix.Automacao.Dual.EscPos;
using Draberix.Automacao.Dual.DarumaEscPos;
using Draberix.Automacao.Dual.Simulador;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Leitor.Metrologic;
using System.Windows.Documents;
using System.Windows.Controls;
using Draberix.Framework.Core;

namespace PDV.BL
{
    public partial class FNC
    {
        /// <summary>
        /// Reads a weight from the configured scale while input is blocked. qtd is set to zero
        /// before the try, so it holds a value even if polling throws.
        /// </summary>
        /// <summary>Waits between two scale polls (realizaPesagem runs on a worker task).</summary>
        private static void DoEventsWait(int milissegundos)
        {
            System.Threading.Thread.Sleep(milissegundos);
        }

        /// <summary>
        /// Passes straight through to the framework's DecimalHelper.Truncate. realizaPesagem
        /// compares a raw reading with this two-decimal result, and only a reading that comes back
        /// unchanged counts as settled.
        /// </summary>
        private static decimal MathFloorTrunc(decimal valor, int casas)
        {
            return Draberix.Framework.Core.Helpers.DecimalHelper.Truncate(valor, casas);
        }

        /// <summary>
        /// Rounds to casas decimals, up (away from zero) only when the next digit is above limite.
        /// </summary>
        private static decimal MathRounds(decimal valor, int casas, int limite)
        {
            // Worked example with casas 2 and limite 4: 1.2350 becomes 123.50, truncado is 123 and
            // the next digit is 5, which is above 4, so the result is 124/100 = 1.24. For 1.2349
            // the digit is 4, so the result stays 1.23. For -1.235 the digit is also 5, and the
            // result is (-123 - 1)/100 = -1.24.
            decimal fator = (decimal)Math.Pow(10, casas);
            decimal truncado = Decimal.Truncate(valor * fator);
            // The fraction left after truncation is scaled by ten and truncated again to get the
            // single next digit. Abs keeps the digit positive for negative values, so the limite
            // comparison works the same on both sides of zero.
            int digito = (int)Math.Abs(Decimal.Truncate((valor * fator - truncado) * 10));
            // Math.Sign sends the step away from zero: +1 for positive values, -1 for negative
            // values, and 0 for zero, which leaves zero unchanged.
            return (digito > limite ? truncado + Math.Sign(valor) : truncado) / fator;
        }

        /// <summary>
        /// Opens the scale port, then polls readings on a worker task and blocks until the task
        /// ends. The accepted weight goes out through qtd after BsConversao converts it. The value
        /// returned is the result of opening communication, not of weighing, so a caller can get a
        /// successful return with qtd still 0 when no reading qualified.
        /// </summary>
        private static RetornoBP realizaPesagem(out decimal qtd)
        {
            // Keyboard and mouse input stays blocked for the whole weighing and is released only
            // in the finally block below.
            BlockInput(true);
            var tempBalanca = bsPdv.BALANCABLO.It_balanca;
            var retBal = tempBalanca.AbreComunicacao(bsPdv.Pdv.PortaBalanca);

            // A code of 0 from AbreComunicacao is logged, but polling still runs afterwards.
            if (retBal.Retorno.Codigo == 0)
                GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.BALANCABLO.It_balanca.AbreComunicacao", retBal.Erros);

            // qtd must be assigned before any path leaves the method, because it is an out
            // parameter. iQtde is captured by the lambda, so the task writes the accepted reading
            // into it.
            qtd = 0;
            decimal iQtde = 0;
            try
            {
                using (Task taTarefa = Task.Factory.StartNew(() =>
                {
                    // 50 attempts with a 100 ms pause each allow about five seconds of polling
                    // before the loop gives up.
                    var iTentativas = 0;
                    const int MAXTENTATIVAS = 50; // 5 segundos

                    // The condition is constant, so the loop only ends through one of the break
                    // statements: a qualifying reading on the last two branches, or the attempt
                    // cap.
                    while (12 + 12 == 24)
                    {
                        iTentativas++;
                        // The 100 ms pause comes before every read, including the first, so the
                        // scale has time to answer once the port is open.
                        DoEventsWait(100);

                        decimal iQtdTemp = 0;
                        // PegaPeso writes the raw reading into iQtdTemp. If the scale does not
                        // answer, the reading stays 0, which none of the branches below accept.
                        tempBalanca.PegaPeso(ref iQtdTemp);

                        // iQtdCompara is the reading in two-decimal form. A reading that equals it
                        // has no extra decimals and is treated as settled; for example, 1.753
                        // compares to 1.75 and is rejected.
                        var iQtdCompara = MathFloorTrunc(iQtdTemp, 2);
                        const decimal iReducao = 0.50M;
                        // For the TLPRIX3BP driver the comparison value comes from MathRounds with
                        // limite 4 instead, so a third decimal above 4 rounds the comparison value
                        // up.
                        if (tempBalanca is TLPRIX3BP)
                        {
                            iQtdCompara = MathRounds(iQtdTemp, 2, 4);
                        }
                        // For this model a reading is taken only when it already has two decimals
                        // and is above the 0.50 reduction; 0.50 is then subtracted. There is no
                        // break, so polling continues and the last qualifying reading before the
                        // attempt cap is kept.
                        if (bsPdv.Pdv.ItBalanca == bsPdv.BALANCABLO.TOLEDO_POWER_4100)
                        {
                            if (iQtdTemp == Math.Round(iQtdTemp, 2) && iQtdTemp > iReducao)
                            {
                                iQtde = Math.Round(iQtdTemp - iReducao, 2);
                            }
                        }
                        else if (bsPdv.Pdv.ItBalanca == bsPdv.BALANCABLO.TOLEDO_PRIX_3_FIT ||
                                bsPdv.Pdv.ItBalanca == bsPdv.BALANCABLO.TOLEDO_COMPRA_MAIS)
                        {
                            // Any positive reading is stored, rounded to two decimals, with no
                            // reduction. Because there is no break, this model and the one below
                            // always poll the full 50 attempts, and the last positive reading
                            // wins.
                            if (iQtdTemp > 0)
                            {
                                iQtde = Math.Round(iQtdTemp, 2);
                            }
                        }
                        else if (bsPdv.Pdv.ItBalanca == bsPdv.BALANCABLO.FILIZOLA_ID09)
                        {
                            if (iQtdTemp > 0)
                            {
                                iQtde = Math.Round(iQtdTemp, 2);
                            }
                        }
                        else if (bsPdv.Pdv.ItBalanca == bsPdv.BALANCABLO.TOLEDO_PRIX_4_EVOLUTION)
                        {
                            // The first settled reading above 0.50 ends polling, and 0.50 is
                            // removed with MathRounds. Example: 1.80 is accepted as
                            // MathRounds(1.30, 2, 4) = 1.30.
                            if (iQtdTemp == iQtdCompara && iQtdTemp > iReducao)
                            {
                                iQtde = MathRounds(iQtdTemp - iReducao, 2, 4);
                                break;
                            }
                        }
                        else
                        {
                            // For any other model the first settled reading above 0.50 ends
                            // polling, and 0.50 is subtracted without rounding. Example: 2.35
                            // gives 1.85, while 0.50 or less keeps the loop polling.
                            if (iQtdTemp == iQtdCompara && iQtdTemp > iReducao)
                            {
                                iQtde = iQtdTemp - iReducao;
                                break;
                            }
                        }
                        // The cap is checked after the model branches, so a reading taken on the
                        // 50th attempt is still considered before the loop stops.
                        if (iTentativas >= MAXTENTATIVAS)
                        {
                            break;
                        }
                    }
                }))
                {
                    // Blocks the caller until polling ends. GetResult rethrows an exception from
                    // the task directly rather than wrapped in an AggregateException; the finally
                    // block still releases input in that case.
                    taTarefa.GetAwaiter().GetResult();
                }

                // The raw weight is converted using the system's configured number of quantity
                // decimals and its IAT rule before it is handed to the caller.
                iQtde = BsConversao.ConverteValor(iQtde, bsPdv.SYS_NUM_DEC_QTDE, bsPdv.SYS_REGRA_IAT);

                qtd = iQtde;
            }
            finally
            {
                // Releasing input here means an exception thrown during polling or conversion
                // cannot leave the terminal locked.
                BlockInput(false);
            }
            return retBal;
        }
        /// <summary>
        /// Reads ECF status 33 and acts on the document it reports open: 118 is a fiscal coupon,
        /// 119 a non-fiscal receipt, 120 a CCD and 121 a management report. Any other code does
        /// nothing. exibeMensagem only controls the first notice to the operator; the COO-mismatch
        /// paths always show their message.
        /// </summary>
        public static void CancelaDocAberto(bool exibeMensagem, bool cancelaRv, bool recInfoRv = false)
        {
            var tempEcf = new RetornoIF();
            // The object created on the line above is replaced at once by this status read. Each
            // case below reuses tempEcf for later device results.
            tempEcf = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);

            bool lTentarNovamente = false;
            var lError = true;
            switch (tempEcf.Retorno.Codigo)
            {
                case 118: //cupom fiscal
                    do
                    {
                        // When VerificaCOOVenda is false, the else branch cancels the coupon on
                        // the ECF but does not cancel the sale in the database after a successful
                        // cancel.
                        if (VerificaCOOVenda())
                        {
                            if (exibeMensagem)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE A MENSAGEM NA TELA");
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                        new List<string>(new[] { "Existe um cupom aberto e será cancelado." }));
                            }

                            // Retries happen in this inner loop: choosing to try again leaves
                            // lError true, so the cancel is repeated right away. The outer
                            // do-while only re-checks lTentarNovamente after this loop ends, and
                            // by then every exit path has set it to false.
                            while (lError)
                            {
                                tempEcf = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();

                                // On success CancelaDocSistema(false) cancels the sale in the
                                // database only if the last stored COO equals the printer's
                                // current COO.
                                if (tempEcf.Retorno.Codigo == 1)
                                {
                                    CancelaDocSistema(false);
                                    lTentarNovamente = false;
                                    lError = false;
                                }
                                else if (tempEcf.Erros[0].Codigo != 162) // cupom não encontrado p/ cancelar
                                {
                                    // Error 162, checked just above, is excluded from this branch.
                                    // Any other error is logged, and the operator chooses whether
                                    // to retry.
                                    GravaLogInfo(
                                        "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal",
                                        tempEcf.Erros);

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                        bsPdv.TECBLO.MsgConfirmacao();

                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                            "Erro ao cancelar cupom" + Environment.NewLine + "Deseja tentar novamente?",
                                            true))
                                        lTentarNovamente = true;
                                    else
                                    {
                                        // When the operator gives up, the sale state is cleared
                                        // and the database sale is cancelled without the COO
                                        // check.
                                        Status.EmProcessoVenda = false;
                                        CupomAberto(false);
                                        bsPdv.FechaTelaProcesso();
                                        CancelaDocSistema(true);
                                        lTentarNovamente = false;
                                        lError = false;
                                    }
                                }
                                else
                                {
                                    // Error 162 means the printer has no coupon to cancel, so the
                                    // sale is closed locally at once and cancelled in the database
                                    // without the COO check.
                                    Status.EmProcessoVenda = false;
                                    CupomAberto(false);
                                    bsPdv.FechaTelaProcesso();
                                    lTentarNovamente = false;
                                    lError = false;
                                    CancelaDocSistema(true);
                                }
                            }
                        }
                        else // O PDV trava quando há uma divergência de COO entre ECF e Banco de Dados
                        {
                            // This notice appears even when exibeMensagem is false, and the COO
                            // mismatch is logged before the cancel is tried.
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string>(new[] { "Existe um cupom aberto e será cancelado " }));

                            GravaLogInfo(" A Recuperação retornou erro: A venda não foi cancelada no sistema diferença de COO entre ECF e banco de dados");

                            while (lError)
                            {
                                tempEcf = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();

                                // A successful cancel here only resets the sale state; the
                                // database sale stays as it is.
                                if (tempEcf.Retorno.Codigo == 1)
                                {
                                    lError = false;
                                    lTentarNovamente = false;

                                    Status.EmProcessoVenda = false;
                                    CupomAberto(false);
                                    bsPdv.FechaTelaProcesso();
                                }
                                else
                                {
                                    GravaLogInfo(
                                        "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal",
                                        tempEcf.Erros);

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                        bsPdv.TECBLO.MsgConfirmacao();

                                    // Refusing to retry in the mismatch path still cancels the
                                    // sale in the database with cancelado true, which skips the
                                    // COO comparison.
                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                            "Erro ao cancelar cupom" + Environment.NewLine + "Deseja tentar novamente?",
                                            true))
                                        lTentarNovamente = true;
                                    else
                                    {
                                        Status.EmProcessoVenda = false;
                                        CupomAberto(false);
                                        bsPdv.FechaTelaProcesso();
                                        CancelaDocSistema(true);
                                        lTentarNovamente = false;
                                        lError = false;
                                    }
                                }
                            }
                        }
                    } while (lTentarNovamente);
                    break;

                case 119: // comprovante não fiscal
                    do
                    {
                        // Unlike case 118, retries here go through the outer do-while, because
                        // CancelaCNF is called once per pass.
                        if (VerificaCOOVenda())
                        {
                            if (exibeMensagem)
                            {
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                        new List<string>(new[] { "Existe um comprovante não fiscal aberto e será cancelado." }));
                            }

                            // CancelaCNF does the cancelling and reports success as a bool; a
                            // failure leads to the retry question below.
                            if (bsPdv.VendaPdv.CancelaCNF(false, cancelaRv, recInfoRv))
                            {
                                lTentarNovamente = false;
                            }
                            else
                            {
                                GravaLogInfo(
                                    "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal",
                                    tempEcf.Erros);

                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                    bsPdv.TECBLO.MsgConfirmacao();

                                // Yes repeats the whole check, including VerificaCOOVenda and the
                                // on-screen notice when exibeMensagem is true.
                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                        "Erro ao cancelar comprovante não fiscal" + Environment.NewLine + "Deseja tentar novamente?",
                                        true))
                                {
                                    lTentarNovamente = true;
                                }
                                else
                                {
                                    lTentarNovamente = false;
                                }
                            }
                        }
                        else // O PDV trava quando há uma divergência de COO entre ECF e Banco de Dados
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string>(new[] { "Existe um comprovante não fiscal aberto e será cancelado " })
                                );

                            GravaLogInfo(" A Recuperação retornou erro: A venda não foi cancelada no sistema diferença de COO entre ECF e banco de dados");

                            // When COO does not match, the non-fiscal cancel is sent once, its
                            // result is not checked, and the sale state is reset regardless.
                            var tempEcfCc = bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal();
                            Status.EmProcessoVenda = false;
                            CupomAberto(false);
                            bsPdv.FechaTelaProcesso();
                        }
                    } while (lTentarNovamente);
                    break;

                case 120: // ccd aberto
                    // Unlike cases 118 and 119, the notice for cases 120 and 121 comes before the
                    // loop, so a retry does not show it again.
                    if (exibeMensagem)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string>(new[] { "Existe um CCD aberto e será encerrado." }));
                    }

                    do
                    {
                        // Status is read again on every pass, so if the CCD was closed in the
                        // meantime the loop ends without calling EncerraCcd.
                        tempEcf = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);
                        if ((tempEcf.Retorno.Codigo == 120))
                        {
                            tempEcf = bsPdv.ECFBLO.It_ecf.EncerraCcd();
                            if (tempEcf.Retorno.Codigo == 1) lTentarNovamente = false;
                            else
                            {
                                GravaLogInfo(
                                   "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCcd",
                                   tempEcf.Erros);

                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                    bsPdv.TECBLO.MsgConfirmacao();

                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                        "Erro ao encerrar CCD" + Environment.NewLine +
                                        "Deseja tentar novamente?", true))
                                    lTentarNovamente = true;
                                else
                                    lTentarNovamente = false;
                            }
                        }
                        else
                            lTentarNovamente = false;
                    } while (lTentarNovamente);
                    break;
                case 121: // rg aberto
                    if (exibeMensagem)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV,
                                new List<string>(new[] { "Existe um relatório gerencial aberto e será encerrado." }));
                    }

                    do
                    {
                        // The same pattern as the CCD case: the status is re-read and EncerraRG is
                        // called only while code 121 is still reported.
                        tempEcf = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);
                        if (tempEcf.Retorno.Codigo == 121)
                        {
                            tempEcf = bsPdv.ECFBLO.It_ecf.EncerraRG();
                            if (tempEcf.Retorno.Codigo == 1)
                                lTentarNovamente = false;
                            else
                            {
                                GravaLogInfo(
                                    "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraRG",
                                    tempEcf.Erros);

                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                    bsPdv.TECBLO.MsgConfirmacao();

                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                        "Erro ao encerrar relatório gerencial." + Environment.NewLine +
                                        "Deseja tentar novamente?", true))
                                    lTentarNovamente = true;
                                else
                                    lTentarNovamente = false;
                            }
                        }
                        else
                            lTentarNovamente = false;
                    } while (lTentarNovamente);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs only when the terminal uses an ECF and the status read succeeds. Depending on what
        /// bsPdv.CupomAberto reports, it either clears open documents and emits the Z report, or
        /// checks whether the Z report was already issued.
        /// </summary>
        public static void ValidarInicializacao()
        {

            if (bsPdv.Pdv.UsaEcf)
            {
                bool verificaStatus = bsPdv.VerificaStatusImpLeituraEcf();

                if (verificaStatus)
                {
                    // When CupomAberto(false) returns false, every open document is cancelled with
                    // all three flags set and EmitirRZ(true) is called. Any other result takes the
                    // Z-report check below.
                    var cupomAberto = bsPdv.CupomAberto(false);
                    if (cupomAberto == false)
                    {
                        CancelaDocAberto(true, true, true);
                        bsPdv.EmitirRZ(true);
                    }
                    else
                    {
                        //checa se o relatório z foi emitido
                        var retEcf = bsPdv.ECFBLO.It_ecf.RetornaStatus(11);
                        // Status 11 returns 266 when the Z report has been issued. Any other code,
                        // including the 0 that is logged next, counts as not issued.
                        bool lEmitidoRZ = retEcf.Retorno.Codigo == 266;
                        if (retEcf.Retorno.Codigo == 0){ GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(11)", retEcf.Erros); }

                        // When the Z report is not confirmed, the printer's own status message is
                        // shown to the operator under the ECF title.
                        if (!lEmitidoRZ)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgECF();

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string>(new[] { retEcf.Retorno.Mensagem }));
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Cancels the most recent local sale of this company and PDV in the database and writes a
        /// cancellation file. With cancelado false this only happens when the stored COO equals the
        /// COO the ECF reports now; with cancelado true the check is skipped. Any exception only
        /// produces a generic message.
        /// </summary>
        public static void CancelaDocSistema(bool cancelado)
        {
            // COO holds the value from the database and Coo the value from the printer. COO is
            // filled only in the cancelado false branch, so the cancelado true branch passes 0 to
            // GravaArquivoCancelamento.
            var COO = 0;
            int Coo;
            try
            {

                // The query takes the single row with the highest id_pdv_venda_cf, using
                // Firebird's first 1 syntax, so the latest sale is the one cancelled.
                string strSQLVendaCorrente = "select first 1 id_pdv_venda_cf, coo, datahora_emissao from pdv_venda_cf where id_empresa = " + bsPdv.Empresa.IdEmpresa + " and cod_pdv = " + bsPdv.Pdv.CodPdv.ToQuoted() + " order by id_pdv_venda_cf desc";
                var dsVendaCorrente = bsPdv.dbLocal.GetDataSet(strSQLVendaCorrente);

                if (dsVendaCorrente.Tables[0].Rows.Count > 0)
                {

                    if (!cancelado)
                    {

                        COO = dsVendaCorrente.GetRowCell<int>(0, "coo");

                        // LeCooAtual puts the printer's current COO into Coo. The sale is
                        // cancelled only when the read returns code 1 and the two numbers are
                        // equal; for example, 1520 in the database against 1521 on the ECF gives
                        // the warning instead.
                        var retornoECF = bsPdv.ECFBLO.It_ecf.LeCooAtual(out Coo);

                        if (retornoECF.Retorno.Codigo == 1 && Coo == COO)
                        {
                            var id_venda = dsVendaCorrente.GetRowCell<int>(0, "id_pdv_venda_cf");
                            // The cancellation file is written only when the database cancel
                            // reports success, with the emission time used as both date arguments.
                            var sucesso = BsVenda.CancelaCupomBanco(id_venda);
                            if (sucesso)
                            {
                                DateTime data = dsVendaCorrente.GetRowCell<DateTime>(0, "datahora_emissao");
                                BsVenda.GravaArquivoCancelamento("Cancelamento de Doc Aberto", COO, data, data, true);
                            }

                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(new List<String>(new[] { "A venda não pode ser cancelada no sistema." }));
                            GravaLogAviso("A venda não pode ser cancelada no sistema. O nº do último COO gravado no banco local não coincide com o cupom cancelado no ECF.");
                        }
                    }
                    else
                    {
                        var sucesso = BsVenda.CancelaCupomBanco(dsVendaCorrente.GetRowCell<int>(0, "id_pdv_venda_cf"));
                        if (sucesso)
                        {
                            DateTime data = dsVendaCorrente.GetRowCell<DateTime>(0, "datahora_emissao");
                            BsVenda.GravaArquivoCancelamento("Cancelamento de Doc Aberto", COO, data, data, true);
                        }
                    }
                }
                else
                {
                    // No stored sale for this company and PDV means there is nothing to cancel,
                    // and the operator is told so.
                    bsPdv.ExibirTelaMsg(new List<String>(new[] { "A venda não pode ser cancelada." }));
                }
            }
            catch
            {
                // Every exception, whether from the query, the row read or the cancel, ends up in
                // this one generic message and is not rethrown.
                bsPdv.ExibirTelaMsg(new List<String>(new[] { "Erro ao cancelar o cupom no banco." }));
            }

        }

        /// <summary>
        /// Returns true when the name is among the ECF's registered non-fiscal totalizers, compared
        /// without regard to case, or whenever the ECF driver is the simulator. An empty list gives
        /// false.
        /// </summary>
        public static bool VerificaTotalizadorECF(String totalizador)
        {

            bool status = false;

            string[] totNaoFiscais;
            // The list is read before the simulator check, so the device is queried even when the
            // result will be true anyway.
            bsPdv.ECFBLO.It_ecf.LeCadastroTotalizadoresNaoFiscais(out totNaoFiscais);

            if (bsPdv.ECFBLO.It_ecf is SIMUECF)
            {
                status = true;
            }
            else if (totNaoFiscais.ToList().ToUpper().Contains(totalizador.ToUpper()))
            {
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Prints a report listing serial numbers and prescription data for active sale items that
        /// require them. It uses a management report on the ECF, outside training mode, or the dual
        /// printer otherwise. Nothing prints if no item qualifies, and errors are logged without
        /// being rethrown.
        /// </summary>
        public static void ImprimeNrSerieReceita()
        {
            try
            {
                // The line width is 48 columns on an ECF, or the dual printer's normal-font width;
                // separators and centred titles follow this width.
                int lLarguraImpressao = bsPdv.Pdv.UsaDual ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : 48;
                int lLarguraTexto = lLarguraImpressao == 48 ? 27 : 19;
                List<string> lImprimir = new List<string>();

                // Items that need a serial number or prescription data and are not inactive are
                // picked once, and both sections below walk the same list.
                var produtos = bsPdv.VendaPdv.listaProd.FindAll(p => (p.produto.PedeNrSerie || p.produto.PedeReceita) && !p.produto.Inativo);
                if (produtos.Count > 0)
                {
                    string strFill = "";
                    // strFill is a full-width underscore rule and strFillT a full-width dash rule.
                    // They frame the headers and the ends of the sections.
                    strFill = strFill.Fill('_', lLarguraImpressao, FillingAlignment.ToLeft);
                    string strFillT = "";
                    strFillT = strFillT.Fill('-', lLarguraImpressao, FillingAlignment.ToLeft);

                    lImprimir.Add(strFillT);
                    lImprimir.Add("NUMERO DE SERIE DO(S) ITEM(NS)".FillRL(' ', lLarguraImpressao));
                    lImprimir.Add(strFill);
                    lImprimir.Add("CodBarra          Descricao");
                    lImprimir.Add("Nr.Serie");
                    lImprimir.Add(strFill);
                    foreach (var p in produtos)
                    {
                        if (p.produto.PedeNrSerie)
                        {
                            // Each item line is the barcode padded to 13 columns followed by the
                            // description padded to 27, for 40 characters in all.
                            lImprimir.Add(p.produto.CodBarra.Fill(' ', 13,
                                                              FillingAlignment.ToRight) + p.produto.DescricaoPDV.Fill(' ',
                                                              27, FillingAlignment.ToRight));
                            lImprimir.Add("Nr.Serie: " + p.NrSerie);
                        }
                    }
                    lImprimir.Add(strFillT);
                    // Both section headers are always printed once any item qualifies, so a
                    // section with no matching items appears with only its header and rules.
                    lImprimir.Add(" ");
                    lImprimir.Add(strFillT);
                    lImprimir.Add("INFORMACAO(OES) DA(S) RECEITA(S)".FillRL(' ', lLarguraImpressao));
                    lImprimir.Add(strFill);
                    lImprimir.Add("CodBarra          Descricao");
                    lImprimir.Add("Info. Receita");
                    lImprimir.Add(strFill);
                    foreach (var p in produtos)
                    {
                        if (p.produto.PedeReceita)
                        {
                            lImprimir.Add(p.produto.CodBarra.Fill(' ', 13,
                                                              FillingAlignment.ToRight) + p.produto.DescricaoPDV.Fill(' ',
                                                              27, FillingAlignment.ToRight));
                            lImprimir.Add("Info. Receita: " + p.NrReceita);
                        }
                    }
                    lImprimir.Add(strFillT);

                    // In training mode the ECF branch is skipped, and the report goes to the dual
                    // printer if one is configured.
                    if (bsPdv.Pdv.UsaEcf && Status.ModoTreinamentoAtivo == false)
                    {
                        var tempRetorno = new RetornoIF();
                        tempRetorno = bsPdv.ImprimeRG(lImprimir.ToArray(), true, false);
                        // Retries until ImprimeRG returns 1 or the operator declines. Input is
                        // released while the error is shown and the question asked, and blocked
                        // again before reprinting.
                        while (12 + 12 == 24)
                        {
                            if (tempRetorno.Retorno.Codigo == 1) break;

                            BlockInput(false);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgECF();

                            GravaLogInfo(
                                "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeRG",
                                tempRetorno.Erros);

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, tempRetorno.Erros);

                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgECF();

                            if (
                                !bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro na impressão. Tentar novamente?",
                                                         true)) break;
                            BlockInput(true);
                            tempRetorno = bsPdv.ImprimeRG(lImprimir.ToArray(), true, false);
                        }
                    }
                    else if (bsPdv.Pdv.UsaDual)
                    {
                        var tempRetorno = new RetornoDual();

                        // Each pass rebuilds ListImpDual from the report with line feeds added, so
                        // a retry sends the full report again.
                        while (12 + 12 == 24)
                        {
                            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, AvancoLinhasDual(lImprimir), false, false, false, true);
                            tempRetorno = Imprimir(bsPdv.ListImpDual, true);
                            if (tempRetorno.Retorno.Codigo == 1) break;

                            BlockInput(false);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgVerifiqueTela();
                            GravaLogInfo(
                            "A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeRG",
                                tempRetorno.Erros);

                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, tempRetorno.Erros);

                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                bsPdv.TECBLO.MsgConfirmacao();

                            if (
                                !bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro na impressão. Tentar novamente?",
                                                         true)) break;
                            BlockInput(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception goes to TratarErro and a fixed line is added to the log. The
                // operator gets no retry at this level.
                TratarErro(ex);
                GravaLogInfo("Falha ao imprimir nr.série ou receita no relatório gerencial!");
            }
        }

        /// <summary>
        /// Builds two identical top-up receipts marked 1a via and 2a via and prints them on the ECF
        /// as management reports, or on the dual printer when SAT or NFC-e is in use. It returns
        /// true only when the last print in the sequence succeeds, and false without printing when
        /// neither device setup applies.
        /// </summary>
        public static bool ImprimeComprovanteElsaVo(string operadora, string ddd, string fone, string valor, string nsu, string data)
        {
            var ok = false;
            List<String> impressao1via = new List<String>();
            List<String> impressao2via = new List<String>();

            try
            {
                // The amount string is formatted with two decimals by ToDecimalFormat. The store
                // name, purchase code and promo text come from the current sale's RV fields.
                impressao1via.Add("RECARGA");
                impressao1via.Add("");
                impressao1via.Add("Pdv: " + bsPdv.Pdv.CodPdv);
                impressao1via.Add("Operador: " + bsPdv.OperadorCaixa.IdOperador + " - " + bsPdv.OperadorCaixa.Nome);
                impressao1via.Add("");
                impressao1via.Add("Operadora:        " + operadora);
                var foneImp = "(" + ddd + ") " + fone;
                impressao1via.Add("DDD + Fone:       " + foneImp);
                impressao1via.Add("Valor:            R$" + valor.ToDecimalFormat(2));
                impressao1via.Add("Data/Hora:        " + data);
                impressao1via.Add("NSU:              " + nsu);
                impressao1via.Add("Nome da Loja:     " + bsPdv.VendaPdv.RvNomeLoja);
                impressao1via.Add("Codigo da Compra: " + bsPdv.VendaPdv.RvCodOnline);
                impressao1via.Add("\n");
                impressao1via.Add(bsPdv.VendaPdv.RvMensgPromo);
                impressao1via.Add("\n");

                if (bsPdv.Pdv.UsaEcf)
                {
                    impressao1via.Add("");
                    impressao1via.Add("");
                    var assFileVersion = bsPdv.AssFileVersion;
                    impressao1via.Add("DRABERIX SOLUS PDV - v" + assFileVersion);
                }

                // The second via is copied before either via gets its label, so the two lists
                // differ only in the line inserted next.
                foreach (var i in impressao1via)
                {
                    impressao2via.Add(i);
                }

                // Index 1 puts the via label right under the title RECARGA.
                impressao1via.Insert(1, "1a via");
                impressao2via.Insert(1, "2a via");
            }
            catch (Exception erro)
            {
                // If building the lines fails, the error is logged and printing still goes ahead
                // with whatever lines were added.
                GravaLogInfo("Falha ao gerar a impressão do comprovante de recarga!" +
                             Environment.NewLine + erro);
            }

            while (true)
            {
                if (bsPdv.Pdv.UsaEcf)
                {
                    var ret = new RetornoIF();
                    // The second via is printed only if the first succeeds. ret then holds the
                    // result of the last print tried, which decides ok.
                    ret = bsPdv.ImprimeRG(impressao1via.ToArray(), true, false);

                    if (ret.Retorno.Codigo == 1)
                    {
                        ret = bsPdv.ImprimeRG(impressao2via.ToArray(), true, false);
                    }

                    if (ret.Retorno.Codigo == 1)
                    {
                        ok = true;
                    }

                    if (!ok)
                    {

                        // Choosing to retry first cancels any open document on the ECF, then the
                        // loop prints both vias again from the start, even if the first one had
                        // already printed.
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                       "Erro de impressão." + Environment.NewLine + "Tentar novamente?", true))
                            CancelaDocAberto(false, true);
                        else
                        {
                            break;
                        }
                            
                    }
                    else
                    {
                        break;
                    }
                }
                else if (bsPdv.Pdv.UsaDual && (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE))
                {
                    // Each via is queued with the general NF footer. The extra feed lines are
                    // added only when the dual driver is not PRTGEN.
                    var ret = new RetornoDual();
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, impressao1via);
                    bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, RodapeGeralNF(""));
                    var avanco1via = new List<String>();
                    avanco1via = AvancoLinhasDual(avanco1via);
                    if (bsPdv.Pdv.ItDual == "PRTGEN")
                    {
                        ret = Imprimir(bsPdv.ListImpDual);                        
                    }
                    else
                    {
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, avanco1via, false, false, false, true);
                        ret = Imprimir(bsPdv.ListImpDual);
                    }
                    // The second via is sent only after the first one succeeds, and a retry starts
                    // again from the first via.
                    if (ret.Retorno.Codigo == 1)
                    {
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, impressao2via);
                        bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, RodapeGeralNF(""));
                        var avanco2via = new List<String>();
                        avanco2via = AvancoLinhasDual(avanco2via);
                        if (bsPdv.Pdv.ItDual == "PRTGEN")
                        {
                            ret = Imprimir(bsPdv.ListImpDual);                            
                        }
                        else
                        {
                            bsPdv.ListImpDual = MontaImpressao(bsPdv.ListImpDual, avanco2via, false, false, false, true);
                            ret = Imprimir(bsPdv.ListImpDual);
                        }
                    }

                    if (ret.Retorno.Codigo == 1)
                    {
                        ok = true;
                        break;
                    }
                    else
                    {
                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV,
                                        "Erro de impressão." + Environment.NewLine + "Tentar novamente?", true))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With no ECF and no dual printer in SAT or NFC-e mode, nothing prints and
                    // false is returned.
                    break;
                }
            }
            
            return ok;
        }

        /// <summary>
        /// Builds the exchange-voucher receipt for the current return and gives it back as two
        /// copies in one list. On an exception it logs the error and returns the single copy built
        /// up to that point.
        /// </summary>
        public static List<string> ComprovanteValeTroca()
        {
            var recibo = new List<string>();

            try
            {
                // via is fixed at 2 here. The clamp below keeps it between 1 and 10 if it ever
                // comes from elsewhere.
                var via = 2;

                var larguraImpressao = bsPdv.Pdv.UsaDual
                    ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal
                    : 48;



                //Linha separadora sublinhada
                string sublinha = "";
                sublinha = sublinha.Fill('_', larguraImpressao, FillingAlignment.ToLeft);
                //Linha separadora traços
                string linha1 = "";
                linha1 = linha1.Fill('-', larguraImpressao, FillingAlignment.ToLeft);

                if (via < 1) via = 1;
                if (via > 10) via = 10;


                recibo.Add(linha1);
                recibo.Add("CUPOM VALE TROCA".FillRL(' ', larguraImpressao));
                recibo.Add(" ");
                recibo.Add("PDV..........: " + bsPdv.Pdv.CodPdv + "  COO........: " + bsPdv.VendaPdv.coo);
                recibo.Add("Emissão......: " + bsPdv.PDVDAO.RetornaDataHoraBd().ToShortDateString());
                recibo.Add("Cliente......: " + bsPdv.VendaPdv.cadClienteVenda.Nome);
                // The voucher amount is what is left of the return after this sale uses its share;
                // for example, 150.00 remaining minus 100.00 needed gives 50.00.
                var valor = (bsPdv.VendaPdv.Devolucao.ValorRestanteOperacao - bsPdv.VendaPdv.Devolucao.ValorNecessarioOperacao);
                recibo.Add(linha1);
                recibo.Add("Numero......: " + bsPdv.VendaPdv.Devolucao.Codigo);
                // The format uses the current culture's group and decimal separators, so 1234.5
                // prints as 1,234.50 under an English culture.
                recibo.Add("Valor......: " + valor.ToString("#,##0.00"));


                // The four blank lines leave space at the end of each copy before the next one
                // starts.
                recibo.Add(" ");
                recibo.Add(" ");
                recibo.Add(" ");
                recibo.Add(" ");

                var lImp = new List<string>();
                // numLinhasComprovanteVenda1via is set to the length of one copy, 13 lines, while
                // the returned list holds every copy, 26 lines for two.
                for (int i = 0; i < via; i++)
                {
                    bsPdv.numLinhasComprovanteVenda1via = recibo.Count;
                    lImp.AddRange(recibo);
                }

                return lImp;

            }
            catch (Exception erro)
            {
                // Returning recibo here gives back only one copy, holding whatever lines were
                // added before the failure.
                TratarErro(erro);
                GravaLogInfo("Erro ao emitir o comprovante vale troca.");
            }
            return recibo;
        }

    }
}
