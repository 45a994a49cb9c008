/*
 * Starts and checks the point-of-sale peripherals (ECF, DUAL, keyboard, reader, TEF, scale and
 * SAT) and sets up error handling and logging for the shared bsPdv state. Each Comunica method
 * builds a new holder in a bsPdv field and loads the driver named by the matching interpreter
 * setting in bsPdv.Pdv. It then opens communication and returns a result whose Retorno.Codigo is 1
 * on success or 0 on failure, with details in Erros. Simulated drivers ask the operator to confirm
 * first. The public static delegates are hooks that other code assigns, so this class can open
 * screens without referencing them. DefinirTrataErro must run before TratarErro, since TratarErro
 * uses bsPdv.TrataErro.
 */
using Akavache;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Simulador;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Simulador;
using Draberix.Automacao.Leitor.Classes;
using Draberix.Automacao.SAT;
using Draberix.Automacao.SAT.Emulador;
using Draberix.Automacao.SAT.Enumerados;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.Teclado;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Srv.Imp;
using Draberix.Sql_Assistant;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web.Services;
using System.Windows;

namespace PDV.BL
{
    /// <summary>
    /// Funções para atender ao Windows (FNC = Funções PDV)
    /// </summary>
    public partial class FNC
    {

        #region Acesso a Dados Local / Cache

        /// <summary>
        /// Akavache blob cache kept as a private static, so it is shared by every part of this
        /// partial class and reachable only from inside it.
        /// </summary>
        private static IBlobCache UserBlobCache;

        #endregion


        /// <summary>
        /// Exibe a tela de pesagem
        /// </summary>
        public static Func<MdBuscaProd, RetornoPedeObjeto> REFERENCIA_ExibeTelaPesagem;

        /// <summary>
        /// Exibe a tela do Display TL
        /// </summary>
        public static Action<object> SetaFrmVendaDisplayTL_UI;

        /// <summary>
        /// Exibe a tela do Display TR
        /// </summary>
        public static Action<object> SetaFrmVendaDisplayTR_UI;

        /// <summary>
        /// Exibe a tela do Display BL
        /// </summary>
        public static Action<object> SetaFrmVendaDisplayBL_UI;

        /// <summary>
        /// Exibe a tela do Display BR
        /// </summary>
        public static Action<object> SetaFrmVendaDisplayBR_UI;

        /// <summary>
        /// Executa a rotina no servidor para fechar o caixa e faz a impressão no servidor.
        /// </summary>
        public static Action ExecutaPdvSrv;

        /// <summary>
        /// Executa a rotina de fechamento do caixa a partir de um arquivo.
        /// </summary>
        public static Action<string> ExecutaPdvArq;

        /// <summary>
        /// Pede a digitação do cliente
        /// </summary>
        public static Func<bool> PedeCli;

        /// <summary>
        /// Exibe o Frame do Cliente
        /// </summary>
        public static Func<bool> PedeFrmCliente;

        /// <summary>
        /// Exibe o a comanda no display
        /// </summary>
        public static Action<object> SetaFrmComandaDisplayTL_UI;

        /// <summary>
        /// Exibe a tela do Display TL
        /// </summary>
        public static Action<object> SetaFrmPagamentoDisplayTL_UI;

        /// <summary>
        /// Exibe a tela de pagamento   
        /// </summary>
        public static Action<int> ExibeTelaPagamento;

        /// <summary>
        /// Exibe a tela com as simulações para pagamento
        /// </summary>
        // The owner is typed DependencyObject (WindowsBase) so FNC loads where WPF is absent (Mono); the screens pass their Window.
        public static Func<cad_forma_pgto, decimal, bool, bool, DependencyObject, MdCondicaoPgto> ExibeTelaSimulacaoPgto;

        /// <summary>
        /// Exibe a tela com as formas de pagamento para pagamento
        /// </summary>
        public static Func<List<cad_forma_pgto>, cad_forma_pgto> ExibeListaFormaPgto;

        /// <summary>
        /// Exibe a tela com as administradoras de cartão para pagamento
        /// </summary>
        public static Func<List<cad_administradora>, cad_administradora> ExibeListaAdministradoras;

        /// <summary>
        /// Exibe a tela Pergunta do Desconto Fidelidade ou Promocional, para aplicar ou não na venda
        /// </summary>
        public static Func<TipoAplicacao> ExibeTelaPerguntaDesconto;

        /// <summary>
        /// Retorna o valor para aplicação do desconto de fidelidade/promocional
        /// </summary>
        public static Func<ParamPedeDesconto, decimal> VlrDesconto;

        /// <summary>
        /// Exibe uma tela Pergunta para validar um desconto cartão fidelidade
        /// </summary>
        public static Func<ParamPedeDesconto, decimal, decimal> ValidarDescontoCartaoPromo;

        /// <summary>
        /// Exibe a tela que faz a captura do cheque para uma forma de pagamento do tipo
        /// cheque parcelado
        /// </summary>
        public static Func<MdCondicaoPgto, int, decimal, decimal, decimal, BsCheque> ExibeTelaCheque;

        /// <summary>
        /// Exibe a tela que faz a captura do cheque para uma forma de pagamento do tipo
        /// multi cheque
        /// </summary>
        public static Func<List<BsCheque>, MdCondicaoPgto, decimal, bool> ExibeListaCheque;

        /// <summary>
        /// Exibe a tela para informar a data de vencimento
        /// </summary>
        public static Func<string, DateTime, int, DateTime> ExibeDataVencimento;

        /// <summary>
        /// Exibe a tela de pesquisa de cliente
        /// </summary>
        public static Func<bool> ExibePesquisaCliente;

        /// <summary>
        /// Exibe a tela que pede a senha
        /// </summary>
        public static Func<string, bool> ExibeTelaPedeSenha;

        /// <summary>
        /// Exibe a tela de pesquisa de cliente do banco e retorna o devido cliente
        /// </summary>
        public static Func<string, string, string> PedeCliBanco;

        /// <summary>
        /// Exibe a tela de TEF
        /// </summary>
        public static Func<int, MdCondicaoPgto, bool, TransacaoTEF> ExibeTelaTef;

        /// <summary>
        /// Move um arquivo
        /// </summary>
        public static Action<string, bool, string, object, bool, bool, bool> MoverArquivo;

        /// <summary>
        /// Mostra a etapa
        /// </summary>
        public static Action<string, string, string> MostrarEtapa;



        /// <summary>
        /// Stores the given assembly in bsPdv and copies its file version into
        /// bsPdv.AssFileVersion.
        /// </summary>
        public static void CarregarAssExe(Assembly ass)
        {
            // AssExe has to be assigned before the next line, because the file version is read
            // from it.
            bsPdv.AssExe = new Draberix.Framework.Core.Reflection.AssemblyData(ass);
            bsPdv.AssFileVersion = bsPdv.AssExe.FileVersion;
        }

        /// <summary>
        /// Plain static flags with no logic of their own. Each holds one value shared by every
        /// caller in the process.
        /// </summary>
        public static bool TecladoBloqueado { get; set; }
        public static bool ComandaImportacaoItens { get; set; }

        /// <summary>
        /// Comunica com o ECF
        /// </summary>
        public static RetornoIF ComunicaECF()
        {
            // A new BsEcf replaces any earlier one on every call, so a second call reloads the
            // driver from scratch.
            bsPdv.ECFBLO = new BsEcf();

            // Default result, returned as is only if the auto-detect branch throws before
            // AbreComunicacao gives back a value.
            RetornoIF retornoIF = new RetornoIF();

            //Verifica se possui ecf configurado para o terminal
            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItEcf))
            {
                // Loads the driver named by the interpreter setting. If that fails, It_ecf stays
                // null and the error 44 branch below runs.
                bsPdv.ECFBLO.CarregarDriver(bsPdv.Pdv.ItEcf);

                // A simulated ECF needs operator confirmation (message 129) before use.
                if (bsPdv.ECFBLO.It_ecf is SIMUECF)
                {
                    // With the reduced keyboard, TECBLO.MsgPDV runs before the question is shown.
                    // TECBLO is built in ComunicaTeclado, which therefore must have run by this
                    // point.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.MsgPDV();

                    string msg = BsMsg.RetornaMensagem(129);
                    // A "no" answer ends the method with code 0 and message 130. No code is set on
                    // that error entry.
                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_ECF, msg, false))
                    {
                        retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                        MensagemIF mens = new MensagemIF();
                        mens.Mensagem = BsMsg.RetornaMensagem(130);
                        retornoIF.Erros.Add(mens);

                        return retornoIF;
                    }
                }

                //Verifica se foi criado a instancia do ecf
                if (bsPdv.ECFBLO.It_ecf != null && bsPdv.Pdv.UsaEcf)
                {
                    //Verificar se o ECF tem porta e velocidade configurado,
                    //caso não ache vai tentar descobrir pela I.F
                    if (!string.IsNullOrEmpty(bsPdv.Pdv.PortaEcf) && bsPdv.Pdv.VelocidadeEcf > 0)
                    {
                        //Correção para quando o ecf for Elgin famBR e possuir apenas comunicação USB
                        if (bsPdv.Pdv.ItEcf.ToLower().Contains("epgen") &&
                            bsPdv.Pdv.PortaEcf.ToLower().Equals("usb"))
                        {
                            // When the interpreter name contains "epgen" and the port reads "usb"
                            // in any letter case, the port becomes COM0. The change is made in
                            // memory only and is not saved back to the record.
                            bsPdv.Pdv.PortaEcf = "COM0";
                            //<--- esse valor 0 é aceito pela Elgin
                        }

                        // The speed goes through ToString and ToInt32 to become the int that
                        // AbreComunicacao takes.
                        retornoIF = bsPdv.ECFBLO.It_ecf.AbreComunicacao(bsPdv.Pdv.PortaEcf,
                            bsPdv.Pdv.VelocidadeEcf.ToString().ToInt32());
                        // Code 0 means failure. The error list is only logged here, not returned
                        // differently, so the caller decides what to do with it.
                        if (retornoIF.Retorno.Codigo == 0)
                            GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreComunicacao",
                                retornoIF.Erros);
                    }
                    else
                    {
                        //Exibe a tela de processo enquanto procura a porta e a velocidade do ecf
                        if (!(bsPdv.ECFBLO.It_ecf is SIMUECF))
                        {
                            // The progress screen is skipped for the simulator, but the
                            // FechaTelaProcesso call below runs in both cases.
                            bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_ECF,
                                new List<string> { "Encontrando porta e velocidade do ECF..." });
                        }

                        // Any exception from auto-detection is swallowed. retornoIF then keeps
                        // whatever value it held before the call.
                        try
                        {
                            // Both outs are filled by the driver when it finds a working port and
                            // speed.
                            string porta = "";
                            int velocidade = 0;
                            retornoIF = bsPdv.ECFBLO.It_ecf.AbreComunicacao(out porta, out velocidade);
                            // The detected port is trimmed before it is saved, so stray spaces
                            // never reach the PDV record.
                            porta = porta.AsString().Trim();

                            // On success the found port and speed are saved against this PDV's
                            // code. The next call then takes the configured branch above and skips
                            // detection.
                            if (retornoIF.Retorno.Codigo == 1)
                            {
                                //Grava no cadastro do ecf do pdv a porta e a velocidade de comunicação
                                bsPdv.PDVDAO.AtualizaCadPdvEcf(bsPdv.Pdv.CodPdv, porta, velocidade);
                            }
                            else
                            {
                                // Detection failure is logged with the driver's error list.
                                GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.AbreComunicacao",
                                    retornoIF.Erros);
                            }
                        }
                        catch
                        {
                        }

                        //Fecha a tela de processo
                        bsPdv.FechaTelaProcesso();
                    }
                }
                else
                {
                    // Reached when the driver could not be created or UsaEcf is off. Both cases
                    // report error 44 with the interpreter name in quotes on the same line.
                    retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                    MensagemIF mens = new MensagemIF();
                    mens.Mensagem = BsMsg.RetornaMensagem(44) + " " +
                                    bsPdv.Pdv.ItEcf.AsString().ToDoubleQuoted();
                    mens.Codigo = 44;
                    retornoIF.Erros.Add(mens);
                }
            }
            else
            {
                // No interpreter configured: error 44, with the quoted interpreter name placed on
                // a new line after "Interpretador:".
                retornoIF.Retorno = RetornoIF.RetornaMensagem(0);
                MensagemIF mens = new MensagemIF();
                mens.Mensagem = BsMsg.RetornaMensagem(44) + Environment.NewLine +
                                "Interpretador: " + bsPdv.Pdv.ItEcf.AsString().ToDoubleQuoted();
                mens.Codigo = 44;
                retornoIF.Erros.Add(mens);
            }

            // Every path, including the simulator refusal, returns a RetornoIF, so callers only
            // need to check Retorno.Codigo and Erros.
            return retornoIF;
        }

        /// <summary>
        /// Comunica com o DUAL
        /// </summary>
        public static RetornoDual ComunicaDual()
        {
            // As with the ECF, a new BsDual replaces any previous holder on every call.
            bsPdv.DUALBLO = new BsDual();
            RetornoDual retornoDual = new RetornoDual();

            //Inicializa o DUAL
            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItDual))
            {
                // Loads the DUAL driver named by ItDual. On failure It_ecnf stays null and error
                // 45 is reported below.
                bsPdv.DUALBLO.CarregarDriver(bsPdv.Pdv.ItDual);

                // A simulated DUAL needs the same operator confirmation as the simulated ECF.
                if (bsPdv.DUALBLO.It_ecnf is SIMUDUAL)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.MsgPDV();

                    string msg = BsMsg.RetornaMensagem(129);
                    // On refusal the method returns code 0 with message 130, this time also
                    // setting Codigo to 130.
                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_DUAL, msg, false))
                    {
                        retornoDual.Retorno = RetornoDual.RetornaMensagem(0);
                        MensagemDual eee = new MensagemDual();
                        eee.Mensagem = BsMsg.RetornaMensagem(130);
                        eee.Codigo = 130;
                        retornoDual.Erros.Add(eee);

                        return retornoDual;
                    }
                }

                //Verifica se foi criado a instancia do DUAL
                if (bsPdv.DUALBLO.It_ecnf != null)
                {
                    // Unlike the ECF, there is no auto-detect branch: the configured port and
                    // speed are always used.
                    retornoDual = bsPdv.DUALBLO.It_ecnf.AbreComunicacao(bsPdv.Pdv.PortaDual,
                        bsPdv.Pdv.VelocidadeDual.ToString().ToInt32());
                    // A failed open is logged, but the status check below still runs unless error
                    // 247 was returned.
                    if (retornoDual.Retorno.Codigo == 0)
                        GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.DUALBLO.It_ecnf.AbreComunicacao",
                            retornoDual.Erros);

                    // Error 247 as the first entry returns at once, skipping the status query and
                    // its timeout.
                    if (retornoDual.Erros.Count > 0)
                    {
                        if (retornoDual.Erros[0].Codigo == 247)
                            return retornoDual;
                    }

                    //Consulta o status do DUAL em outra thread, com tempo limite
                    int t = 0;
                    // Upper limit of the wait loop below, counted in one-second sleeps, which
                    // gives about 25 seconds.
                    const int maxTime = 25;
                    // The status query runs on its own thread so that a device that never answers
                    // can be cut off by the main thread after maxTime seconds.
                    var tr = new Thread(() =>
                        {
                            // retornoDual and t are captured variables shared by both threads.
                            // Whatever the worker assigns is what the method returns, unless the
                            // timeout step overwrites it.
                            try
                            {
                                // Status query with argument 6. Its result replaces the earlier
                                // open result.
                                retornoDual = bsPdv.DUALBLO.It_ecnf.RetornaStatus(6);
                                // Status code 264 is turned into success (code 1), and t is set to
                                // maxTime so that the wait loop stops at its next check.
                                if (retornoDual.Retorno.Codigo == 264)
                                {
                                    // Setting t from this thread is the only way the wait loop
                                    // ends before its full 25 seconds.
                                    t = maxTime;
                                    // Only the Retorno is replaced here. Any entries already in
                                    // Erros are kept.
                                    retornoDual.Retorno = RetornoDual.RetornaMensagem(1);
                                }

                                // Any other code 0 status is logged with the driver's error list.
                                if (retornoDual.Retorno.Codigo == 0)
                                    GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.DUALBLO.It_ecnf.RetornaStatus(6)",
                                        retornoDual.Erros);
                            }
                            catch (Exception e)
                            {
                                // ThreadAbortException is raised by the tr.Abort call below and is
                                // ignored here, so aborting does not overwrite the result.
                                if (!(e is ThreadAbortException))
                                {
                                    // Any other exception marks the result as failed and adds
                                    // message 2.
                                    retornoDual.Retorno = RetornoDual.RetornaMensagem(0);
                                    // The added entry is the object RetornaMensagem(2) returns.
                                    retornoDual.Erros.Add(RetornoDual.RetornaMensagem(2));
                                }
                            }
                        }
                    );

                    // The thread starts only after the lambda is built, and the main thread then
                    // polls t instead of joining.
                    tr.Start();

                    //Mantem a thread em execução por no máximo 25 segundos
                    while (t < maxTime)
                    {
                        // Each pass sleeps one second before counting. For example, if the worker
                        // sets t to 25 during the third sleep, the loop condition fails and the
                        // loop exits after about 3 seconds.
                        Thread.Sleep(1000);
                        // This increment runs on the main thread while the worker may also write
                        // t. If t jumps past maxTime, the equality test below is skipped and the
                        // loop ends.
                        t++;

                        // When the count reaches maxTime by itself, with no code 264 from the
                        // worker, the result is forced to code 0.
                        if (t == maxTime)
                        {
                            retornoDual.Retorno = RetornoDual.RetornaMensagem(0);

                            // The first error entry, if any, is dropped before timeout message 35
                            // is appended. The remaining entries are kept.
                            if (retornoDual.Erros.Count > 0)
                            {
                                retornoDual.Erros.RemoveRange(0, 1);
                            }

                            retornoDual.Erros.Add(RetornoDual.RetornaMensagem(35));
                        }
                    }

                    // Aborta a thread
                    tr.Abort();
                }
                else
                {
                    // No driver instance: error 45 with the quoted interpreter name on the same
                    // line.
                    retornoDual.Retorno = RetornoDual.RetornaMensagem(0);

                    MensagemDual msg = new MensagemDual();
                    msg.Mensagem = BsMsg.RetornaMensagem(45) + " " +
                                   bsPdv.Pdv.ItDual.AsString().ToDoubleQuoted();
                    msg.Codigo = 45;

                    retornoDual.Erros.Add(msg);
                }
            }
            else
            {
                // No DUAL interpreter configured: error 45 with the interpreter name on a new line
                // after "Interpretador:".
                retornoDual.Retorno = RetornoDual.RetornaMensagem(0);
                MensagemDual msg = new MensagemDual();
                msg.Mensagem = BsMsg.RetornaMensagem(45) + Environment.NewLine +
                               "Interpretador: " + bsPdv.Pdv.ItDual.AsString().ToDoubleQuoted();
                msg.Codigo = 45;

                retornoDual.Erros.Add(msg);
            }

            return retornoDual;
        }

        /// <summary>
        /// Comunica com o teclado
        /// </summary>
        public static RetornoTEC ComunicaTeclado()
        {
            // The default RetornoTEC is returned as is only when TestaPorta supplies the result.
            // Both failure branches set code 0 themselves.
            RetornoTEC retornoTec = new RetornoTEC();

            // TECBLO is built from bsPdv.Teclado before the interpreter is checked, so it exists
            // even when the driver fails to load. ComunicaECF, ComunicaDual and ComunicaSat call
            // its MsgPDV.
            bsPdv.TECBLO = new BsTeclado(bsPdv.Teclado);
            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItTeclado))
            {
                // Loads the keyboard driver named by ItTeclado into the holder just created.
                bsPdv.TECBLO.CarregarDriver(bsPdv.Pdv.ItTeclado);

                if (bsPdv.TECBLO.It_teclado != null)
                {
                    // With a driver loaded, the result comes entirely from TestaPorta on the
                    // holder.
                    retornoTec = bsPdv.TECBLO.TestaPorta();
                }
                else
                {
                    // Driver not created: error 46 with the quoted interpreter name on the same
                    // line.
                    retornoTec.Retorno = RetornoTEC.RetornaMensagem(0);
                    Draberix.Automacao.Teclado.MensagemTEC msg = new Draberix.Automacao.Teclado.MensagemTEC();
                    msg.Mensagem = BsMsg.RetornaMensagem(46) + " " +
                                   bsPdv.Pdv.ItTeclado.AsString().ToDoubleQuoted();
                    msg.Codigo = 46;

                    retornoTec.Erros.Add(msg);
                }
            }
            else
            {
                // No keyboard interpreter configured: error 46 with the interpreter name on a new
                // line.
                retornoTec.Retorno = RetornoTEC.RetornaMensagem(0);
                Draberix.Automacao.Teclado.MensagemTEC msg = new Draberix.Automacao.Teclado.MensagemTEC();
                msg.Mensagem = BsMsg.RetornaMensagem(46) + Environment.NewLine +
                               "Interpretador: " + bsPdv.Pdv.ItTeclado.AsString().ToDoubleQuoted();
                msg.Codigo = 46;

                retornoTec.Erros.Add(msg);
            }

            return retornoTec;
        }

        /// <summary>
        /// Comunica com o leitor
        /// </summary>
        public static RetornoLTR ComunicaLeitor()
        {
            // Same pattern as the other devices: a fresh result and a fresh BsLeitor on every
            // call.
            RetornoLTR retornoLtr = new RetornoLTR();

            bsPdv.LEITORBLO = new BsLeitor();
            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItLeitor))
            {
                // Loads the reader driver named by ItLeitor.
                bsPdv.LEITORBLO.CarregarDriver(bsPdv.Pdv.ItLeitor);

                if (bsPdv.LEITORBLO.It_leitor != null)
                {
                    // Only the port is passed to the reader; there is no speed parameter.
                    retornoLtr = bsPdv.LEITORBLO.It_leitor.AbreComunicacao(bsPdv.Pdv.PortaLeitor);
                    // Unlike the ECF, DUAL and keyboard methods, the reader logs every failure,
                    // including the two configuration errors below.
                    if (retornoLtr.Retorno.Codigo == 0)
                    {
                        GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.LEITORBLO.It_leitor.AbreComunicacao",
                            retornoLtr.Erros);
                    }
                }
                else
                {
                    // Driver not created: error 48 with the quoted interpreter name, also written
                    // to the log.
                    retornoLtr.Retorno = RetornoLTR.RetornaMensagem(0);
                    MensagemLTR msg = new MensagemLTR();
                    msg.Mensagem = BsMsg.RetornaMensagem(48) + " " +
                                   bsPdv.Pdv.ItLeitor.AsString().ToDoubleQuoted();
                    msg.Codigo = 48;

                    retornoLtr.Erros.Add(msg);

                    GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.LEITORBLO.It_leitor.AbreComunicacao",
                        retornoLtr.Erros);
                }
            }
            else
            {
                // No reader interpreter configured: error 48 with the interpreter name on a new
                // line, also logged.
                retornoLtr.Retorno = RetornoLTR.RetornaMensagem(0);
                MensagemLTR msg = new MensagemLTR();
                msg.Mensagem = BsMsg.RetornaMensagem(48) + Environment.NewLine +
                               "Interpretador: " + bsPdv.Pdv.ItLeitor.AsString().ToDoubleQuoted();
                msg.Codigo = 48;

                retornoLtr.Erros.Add(msg);

                GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.LEITORBLO.It_leitor.AbreComunicacao",
                    retornoLtr.Erros);
            }

            return retornoLtr;
        }

        /// <summary>
        /// Comunica com o TEF.
        /// </summary>
        public static void ComunicaTef()
        {
            // TEF setup only replaces the holder and loads its driver. It returns nothing and
            // reports no errors to the caller.
            bsPdv.TEFBLO = new BsTef();
            bsPdv.TEFBLO.CarregarDriver();
        }

        /// <summary>
        /// Comunica com a balança.
        /// </summary>
        public static RetornoBP ComunicaBalanca()
        {
            // The scale result starts at code 1, so success needs no further step.
            RetornoBP retornoBp = new RetornoBP();
            retornoBp.Retorno = RetornoBP.RetornaMensagem(1);

            // A fresh BsBalanca replaces any earlier holder.
            bsPdv.BALANCABLO = new BsBalanca();
            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItBalanca))
            {
                // Loads the scale driver named by ItBalanca.
                bsPdv.BALANCABLO.CarregarDriver(bsPdv.Pdv.ItBalanca);

                // When the driver loads, the result keeps the code 1 set above and no port is
                // opened.
                if (bsPdv.BALANCABLO.It_balanca != null)
                {
                    // CODIGO EXCLUIDO PARA A BALANÇA NÃO TRAVAR
                }
                else
                {
                    // Driver not created: code 0 and error 47 with the quoted interpreter name.
                    retornoBp.Retorno = RetornoBP.RetornaMensagem(0);
                    MensagemBP msg = new MensagemBP();
                    msg.Mensagem = BsMsg.RetornaMensagem(47) + " " +
                                   bsPdv.Pdv.ItBalanca.AsString().ToDoubleQuoted();
                    msg.Codigo = 47;

                    retornoBp.Erros.Add(msg);
                }
            }
            else
            {
                // No scale interpreter configured: error 47 with the interpreter name on a new
                // line.
                retornoBp.Retorno = RetornoBP.RetornaMensagem(0);
                MensagemBP msg = new MensagemBP();
                msg.Mensagem = BsMsg.RetornaMensagem(47) + Environment.NewLine +
                               "Interpretador: " + bsPdv.Pdv.ItBalanca.AsString().ToDoubleQuoted();
                msg.Codigo = 47;

                retornoBp.Erros.Add(msg);
            }

            return retornoBp;
        }

        /// <summary>
        /// Sets up the SAT with its activation code, signature and CNPJ, then checks status, device
        /// and serial number. The result is 1 only when every step passes; the operator is warned,
        /// without failing, after four days without SEFAZ contact.
        /// </summary>
        public static RetornoSAT ComunicaSat()
        {
            // Default result, carried through to the end only on the success path.
            RetornoSAT retornoSat = new RetornoSAT();

            // A fresh bsSat holder replaces any earlier one.
            bsPdv.SATBLO = new bsSat();

            if (!string.IsNullOrEmpty(bsPdv.Pdv.ItSAT))
            {
                // Loads the SAT driver named by ItSAT. On failure It_sat stays null and error 125
                // is reported.
                bsPdv.SATBLO.CarregarDriver(bsPdv.Pdv.ItSAT);

                //Verifica se foi criado a instancia do sat
                if (!bsPdv.SATBLO.It_sat.IsNull())
                {
                    Draberix.Automacao.SAT.Status status = new Draberix.Automacao.SAT.Status();

                    // The stored activation code is decrypted through bsSeguranca before use. The
                    // cases below may replace it.
                    string codigoAtivacao = bsSeguranca.Decriptar(bsPdv.Pdv.CodAtivacaoSat);
                    // IAT_Contra_CERTICAMARA in the system rule selects IATContraCertificadora.
                    // Every other value selects IATAplicativo.
                    IAT_SAT iat = bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.IAT_Contra_CERTICAMARA
                        ? IAT_SAT.IATContraCertificadora
                        : IAT_SAT.IATAplicativo;

                    // cnpj stays null unless one of the branches below sets it, and it is passed
                    // to SetaConfiguracao as is.
                    string assAc = "";
                    string cnpj = null;

                    //Carrega a assinatura de ativação
                    if (bsPdv.SATBLO.It_sat is EmuladorSAT)
                    {
                        // The emulator gets a fixed signature string.
                        assAc =
                            "DRABERIX1234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890";
                        // The emulator's fixed CNPJ and IE are also written into bsPdv.Empresa,
                        // replacing the company data in memory for every later reader.
                        cnpj = "11111111111111";
                        bsPdv.Empresa.Cnpj = "11111111111111";
                        bsPdv.Empresa.IE = "111111111111";

                        // The same reduced-keyboard notice and operator confirmation as the ECF
                        // and DUAL simulators.
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.MsgPDV();

                        string msg = BsMsg.RetornaMensagem(129);
                        // A refusal returns code 0 with message 130 before SetaConfiguracao is
                        // called.
                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_SAT, msg, false))
                        {
                            retornoSat.Retorno = RetornoSAT.RetornaMensagem(0, "");
                            MensagemSAT eee = new MensagemSAT();
                            eee.Mensagem = BsMsg.RetornaMensagem(130);
                            retornoSat.Erros.Add(eee);

                            return retornoSat;
                        }
                    }
                    else
                    {
                        // The company CNPJ goes through LimpaCPFCNPJ and is compared with fixed
                        // values. A match replaces the signature, activation code, CNPJ and
                        // company IE with that case's fixed values.
                        switch (LimpaCPFCNPJ(bsPdv.Empresa.Cnpj))
                        {
                            case "45170289000125": //Daruma
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "DS100iSDK";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "688023460111"; // Daruma
                                break;
                            case "61099008000141": // ControlID
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "123456789";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "88979042000167": // Dimep
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "12345678";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "08723218000186": // Elgin
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "12345678";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "149626224113"; // Elgin
                                break;
                            case "14200166000166": // Bematech
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "987654321";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "82373077000171": //DUMMY
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "bema1234";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "05761098000113": // Perto
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "99999999";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "10261693000120": // Sweda
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "12345678";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "111111111111";
                                break;
                            case "03654119000176": // Tanca
                                assAc = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT";
                                codigoAtivacao = "12345678";
                                cnpj = "16716114000172"; // SafeNet
                                bsPdv.Empresa.IE = "000052619494";
                                break;
                            // With no match, the PDV's configured signature is used, the decrypted
                            // activation code is kept, and cnpj stays null.
                            default:
                                assAc = bsPdv.Pdv.AssinaturaAc;
                                break;
                        }
                    }

                    // Sends the activation code, signature, PDV code, IAT mode, value digit count
                    // and CNPJ to the driver.
                    retornoSat = bsPdv.SATBLO.It_sat.SetaConfiguracao(codigoAtivacao, assAc,
                        bsPdv.Pdv.CodPdv, iat,
                        bsPdv.Parametros.NumDigitoVlr, cnpj);

                    // The steps are chained: ConsultaStatus runs only after a successful
                    // configuration, and ConsultarSAT only after a successful status query. The
                    // first failure carries through.
                    if (retornoSat.Retorno.Codigo == 1)
                    {
                        // ConsultaStatus fills status, which the serial number and operating state
                        // checks below read.
                        retornoSat = bsPdv.SATBLO.It_sat.ConsultaStatus(out status);
                    }

                    if (retornoSat.Retorno.Codigo == 1)
                    {
                        retornoSat = bsPdv.SATBLO.It_sat.ConsultarSAT();
                    }

                    // Any failure in the chain is logged under one fixed label and skips every
                    // check below.
                    if (retornoSat.Retorno.Codigo == 0)
                    {
                        GravaLogInfo("A função retornou erro: BL.bsPdv.SATBLO.It_sat.ConsultaStatus", retornoSat.Erros);
                    }
                    else
                    {
                        // Only the first warning is shown, with its code joined directly to its
                        // message with no separator.
                        if (retornoSat.Avisos.Count > 0)
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT,
                                new List<string>
                                {
                                    retornoSat.Avisos[0].Codigo + retornoSat.Avisos[0].Mensagem
                                });
                        }

                        //Verifica se o número de série do SAT que esta sendo utilizado corresponde ao cadastrado no PDV.
                        var ok = VerificaNumSerieSat(status.Nserie);
                        // Reaching this point means all three calls returned 1, so status holds
                        // what ConsultaStatus wrote.
                        if (ok)
                        {
                            //Verifica se o SAT está liberado para uso
                            if (status.EstadoOperacao == EstadoOperacao.SAT_em_funcionamento_normal)
                            {
                                // The last SEFAZ contact time is converted with ToDateTime, and
                                // the elapsed time is measured against the local clock.
                                DateTime data = new DateTime();
                                data = status.DhUltimaComSefaz.ToDateTime();

                                TimeSpan dif = DateTime.Now.Subtract(data);
                                int qtdDias = 0;
                                // A negative difference, meaning the last contact is in the
                                // future, makes the DateTime constructor throw. qtdDias then stays
                                // 0 and no warning is shown.
                                try
                                {
                                    // The elapsed ticks become a date counted from year 1, so
                                    // DayOfYear is the whole days plus one. For example, 5 days 3
                                    // hours gives January 6 and qtdDias 6.
                                    DateTime dt = new DateTime(dif.Ticks);
                                    qtdDias = dt.DayOfYear;
                                }
                                catch
                                {
                                }

                                // Because of the plus one, the warning appears once at least four
                                // full days have passed. It is shown and logged but does not
                                // change the result code.
                                if (qtdDias > 4)
                                {
                                    var msg = "Faz " + qtdDias +
                                              " dias que o SAT não se comunica com a SEFAZ" + Environment.NewLine +
                                              "Verifique a conexão com a Internet!";
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT,
                                        new List<string> { msg });
                                    GravaLogInfo(msg);
                                }
                            }
                            else
                            {
                                // Any operating state other than normal operation fails with code
                                // 127, and the state name is included in the message.
                                retornoSat.Retorno = RetornoSAT.RetornaMensagem(0, "");
                                var msg = new MensagemSAT();
                                msg.Mensagem = @"SAT bloqueado: " + status.EstadoOperacao;
                                msg.Codigo = 127;
                                retornoSat.Erros.Add(msg);
                            }
                        }
                        else
                        {
                            // Serial number mismatch fails with code 128. Both serials are trimmed
                            // and shown so the operator can compare them.
                            retornoSat.Retorno = RetornoSAT.RetornaMensagem(0, "");
                            var msg = new MensagemSAT();
                            msg.Mensagem = BsMsg.RetornaMensagem(128) + Environment.NewLine +
                                           "SAT: " + status.Nserie.Trim() + Environment.NewLine +
                                           "PDV: " + bsPdv.Pdv.NumSerieSat.Trim();
                            msg.Codigo = 128;
                            retornoSat.Erros.Add(msg);
                        }
                    }
                }
                else
                {
                    // Driver not created: error 125 with the interpreter name on a new line.
                    retornoSat.Retorno = RetornoSAT.RetornaMensagem(0, "");
                    var msg = new MensagemSAT();

                    msg.Mensagem = BsMsg.RetornaMensagem(125) + Environment.NewLine +
                                   "Interpretador: " + bsPdv.Pdv.ItSAT.AsString().ToDoubleQuoted();
                    msg.Codigo = 125;
                    retornoSat.Erros.Add(msg);
                }
            }
            else
            {
                // No SAT interpreter configured: the same error 125 text as a missing driver.
                retornoSat.Retorno = RetornoSAT.RetornaMensagem(0, "");

                var msg = new MensagemSAT();
                msg.Mensagem = BsMsg.RetornaMensagem(125) + Environment.NewLine +
                               "Interpretador: " + bsPdv.Pdv.ItSAT.AsString().ToDoubleQuoted();
                msg.Codigo = 125;
                retornoSat.Erros.Add(msg);
            }

            return retornoSat;
        }

        /// <summary>
        /// Runs the configured DUAL start command through CMD.exe /C and blocks the caller until
        /// that process exits. An empty or null setting does nothing.
        /// </summary>
        public static void executaComandoPdvDual()
        {
            if (bsPdv.Pdv.ComandoIniciaDual.IsNotNullOrEmpty())
            {
                string arguments = @"/C " + bsPdv.Pdv.ComandoIniciaDual;
                Process.Start("CMD.exe", arguments).WaitForExit();
            }
        }

        /// <summary>
        /// Builds the exception handler. Output always goes to a text file, and Windows output is
        /// added only when no debugger is attached.
        /// </summary>
        private static ExceptionHandler DefineTrataErro()
        {
            ExceptionHandler ex = new ExceptionHandler();

            HandlerOutput hout = new HandlerOutput();
            hout.WriteInTextFile = true;

            if (!Debugger.IsAttached)
            {
                hout.WriteInWindows = true;
            }

            // The output settings are passed in before the policy name is set to "Base".
            ex.AddDraberixHandlerPolicies(hout, null);
            ex.Settings.POLICY = "Base";

            return ex;
        }

        /// <summary>
        /// Must run before TratarErro, which calls Handle on bsPdv.TrataErro.
        /// </summary>
        public static void DefinirTrataErro()
        {
            bsPdv.TrataErro = DefineTrataErro();
        }

        public static void TratarErro(Exception excecao)
        {
            // Every exception goes through the "base" policy with an empty third argument.
            bsPdv.TrataErro.Handle(excecao, "base", "");
        }

        /// <summary>
        /// Builds the log writer. It writes only to text files, one per date, in a Logs folder
        /// under the current directory, and writes entries of every level.
        /// </summary>
        private static LogWriter DefineLog()
        {
            LogWriter log = new LogWriter();
            log.Settings.CREATE_LOG_BY_DATE = true;
            // The folder path is joined directly to the current directory path with no separator
            // added.
            log.Settings.LOG_EVENT_FILE_DIRECTORY = DirectoryHelper.GetCurrentDirectoryPath() + @"Logs\";
            log.Settings.USE_DATABASE_TRACE = false;
            log.Settings.USE_TEXT_FILE_TRACE = true;

            // The Windows log is turned off only under a debugger. Otherwise the writer's own
            // default applies.
            if (Debugger.IsAttached)
            {
                log.Settings.USE_WIN_LOG_TRACE = false;
            }

            log.Settings.USE_XML_FILE_TRACE = false;

            log.Settings.WRITE_LOG_ON_ERROR_ENTRY = true;
            log.Settings.WRITE_LOG_ON_FAILURE_ENTRY = true;
            log.Settings.WRITE_LOG_ON_INFO_ENTRY = true;
            log.Settings.WRITE_LOG_ON_SUCCESS_ENTRY = true;
            log.Settings.WRITE_LOG_ON_WARNING_ENTRY = true;

            return log;
        }

        public static void DefinirLog()
        {
            // Replaces bsPdv.Log with a newly configured writer.
            bsPdv.Log = DefineLog();
        }

        /// <summary>
        /// Writes the message at Warning level through GravaLog.
        /// </summary>
        public static void GravaLogAviso(string msg)
        {
            GravaLog(TraceLogEventType.Warning, msg);
        }

        /// <summary>
        /// Writes the message at Information level through GravaLog.
        /// </summary>
        public static void GravaLogInfo(string msg)
        {
            GravaLog(TraceLogEventType.Information, msg);
        }

        /// <summary>
        /// Builds one log entry from a heading and the ECF errors. For example, heading "X" and
        /// errors 44 and 130 give "X", "44 = ...", "130 = ..." on separate lines, logged at
        /// Information level.
        /// </summary>
        public static void GravaLogInfo(string msg, List<MensagemIF> erros)
        {
            StringBuilder sb = new StringBuilder();
            // An empty or null heading is left out, so the entry starts with the first error.
            if (!string.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }

            foreach (MensagemIF item in erros)
            {
                sb.Append(item.Codigo);
                sb.Append(" = ");
                sb.Append(item.Mensagem);
                sb.Append(Environment.NewLine);
            }

            GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Same layout as the ECF overload, for DUAL error entries.
        /// </summary>
        public static void GravaLogInfo(string msg, List<MensagemDual> erros)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }

            foreach (MensagemDual item in erros)
            {
                sb.Append(item.Codigo);
                sb.Append(" = ");
                sb.Append(item.Mensagem);
                sb.Append(Environment.NewLine);
            }

            GravaLogInfo(sb.AsString());
        }

        /// <summary>
        /// Same layout as the ECF overload, for reader error entries. ComunicaLeitor uses it on
        /// every failure path.
        /// </summary>
        public static void GravaLogInfo(string msg, List<MensagemLTR> erros)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(msg))
            {
                sb.Append(msg);
                sb.Append(Environment.NewLine);
            }

            foreach (MensagemLTR item in erros)
            {
                sb.Append(item.Codigo);
                sb.Append(" = ");
                sb.Append(item.Mensagem);
                sb.Append(Environment.NewLine);
            }

            // The finished text goes to the single-string GravaLogInfo, so all three list
            // overloads end at Information level.
            GravaLogInfo(sb.AsString());
        }

    }
}
