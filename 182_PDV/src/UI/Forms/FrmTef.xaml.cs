/*
 * Runs a TEF card payment dialog on top of the CliSiTef client. The constructor gives CliSiTef a
 * set of callbacks, and once the window has rendered, IniciarOperacao starts the function chosen
 * by CodFuncao and then the interactive transaction. Each callback that needs an answer (a menu
 * choice, a typed value or a confirmation) fills the grid or the operator display. It then spins
 * ShowHandlerDialog, a dispatcher-pumping loop that ends only when a key handler sets _hideRequest
 * and leaves the result in Indice or _valor. The fields _etapas, _retorna and _exibiuErroOperador
 * count prompts, so step-dependent shortcuts such as auto-picking an option survive going back
 * with Esc and re-prompts after errors. Screens are mirrored on the reduced keyboard display when
 * bsPdv.Pdv.UsaTecladoReduzido is set, and the outcome is reported through DialogResult and
 * TransacaoTEF.
 */
using PDV.BL;
using PDV.UI.Helpers.Enumerates;
using PDV.UI.Information;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Draberix.Automacao.TEF.SoftwareExpress;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.ECF;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Framework.IO;

namespace PDV.UI.Forms
{
    public partial class FrmTef
    {
        #region Variaveis
        /// <summary>
        /// Options of the current menu as a DataTable, bound to DtGrdTef through its DefaultView.
        /// ConfigurarMenu rebuilds it, and its row count bounds the Down-arrow movement.
        /// </summary>
        private DataTable _exibir;
        /// <summary>
        /// False while a menu from MontarMenuPadrao is waiting and true while a typed value from
        /// ObtemInformacaoText is waiting. frmTef_PreviewKeyDown uses it to decide what Enter
        /// means.
        /// </summary>
        private bool _dados = false;
        /// <summary>
        /// Minimum input length requested by CliSiTef for the current text prompt. Enter is ignored
        /// until the typed text reaches it: with 4, a three-character entry stays on screen.
        /// </summary>
        private int _minLenght;
        /// <summary>
        /// Text captured on Enter for a text prompt, read by ObtemInformacaoText after the wait
        /// loop ends.
        /// </summary>
        private string _valor;
        /// <summary>
        /// Exit flag for ShowHandlerDialog. It is cleared when a wait starts and set by the key
        /// handlers or CancelarOperacao to release the waiting callback.
        /// </summary>
        private bool _hideRequest = false;
        /// <summary>
        /// Count of prompts seen in the current transaction, advanced by ControlaEtapas and reduced
        /// by RetornaMenu. Step 1 shows the card-type toggle and step 2 triggers the automatic
        /// card-entry choice.
        /// </summary>
        private int _etapas = 0;
        /// <summary>
        /// Set when the flow goes back (RetornaMenu, or Esc on command 23) so the next
        /// ControlaEtapas does not advance _etapas. MontarMenuPadrao reads it first to know that a
        /// menu is being shown again after going back.
        /// </summary>
        private bool _retorna = false;
        /// <summary>
        /// Set by ValidarErroNumeroParcelas when a CliSiTef message reports an installment-count
        /// error. The next installment prompt is then shown to the operator instead of being
        /// answered with NumParcelas, and the flag is cleared when that prompt opens.
        /// </summary>
        private bool _erroNumParcela = false;
        /// <summary>
        /// Transaction filled by reference in IniciaTransacaoSiTef and RetornaMenu. A null value
        /// after IniciaTransacaoSiTef is handled as a failed transaction.
        /// </summary>
        private TransacaoTEF _transacao;
        private const string MSG = "PRESSIONE <ESC> PARA CONTINUAR";
        /// <summary>
        /// Card-entry choice captured from txtTipoCartao when a menu option is confirmed: true when
        /// the label contains "chip", false for "Digitado". At step 2 it selects the filter "mag"
        /// or "digitado".
        /// </summary>
        private bool _cartaoMagnetico = false;
        /// <summary>
        /// Set by ExibMsgErro so that the prompt following an error message does not count as a new
        /// step in ControlaEtapas.
        /// </summary>
        private bool _exibiuErroOperador;
        
        #endregion
        /// <summary>
        /// Value of GBL.TelaOwner before this form loaded, passed to GBL.ClosingTela when the form
        /// closes.
        /// </summary>
        public Window TelaOwnerFocus;

        #region Propriedades
        /// <summary>
        /// TEF client taken from bsPdv.TEFBLO.It_tef in the constructor; its callbacks point at
        /// this form.
        /// </summary>
        public CliSiTef CliSiTef { get; set; }
        /// <summary>
        /// 1-based position of the chosen menu option, written by the key handlers or
        /// PermitirSelecaoOpcao and returned by MontarMenuPadrao.
        /// </summary>
        public int Indice { get; set; }
        /// <summary>
        /// Transaction returned by IniciaTransacaoSiTef, readable by the caller after the dialog
        /// closes.
        /// </summary>
        public TransacaoTEF TransacaoTEF { get; set; }
        /// <summary>
        /// Function code passed to IniciaFuncaoTef. Codes 0 and 2 share one parameter list and 3
        /// uses another; any other code starts with zero amount and empty data. Code 110 also
        /// prints receipt text and finalizes the transaction, and it disables the automatic menu
        /// and installment answers.
        /// </summary>
        public int CodFuncao { get; set; }
        /// <summary>
        /// Amount sent with codes 0, 2 and 3.
        /// </summary>
        public decimal ValorLiquido { get; set; }
        /// <summary>
        /// When true, the withdrawal amount prompt is shown with input disabled.
        /// </summary>
        public bool RealizouSaque { get; set; }
        /// <summary>
        /// When true, no additional parameter list is sent, and no menu choice or installment count
        /// is answered automatically.
        /// </summary>
        public bool Homologacao { get; set; }
        /// <summary>
        /// Installment count returned automatically at the installment prompt. The "vista"
        /// auto-choice on the payment-form menu applies only when it is 1 or less.
        /// </summary>
        public int NumParcelas { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Wires the CliSiTef callbacks to this form's methods; the cast throws
        /// InvalidCastException if It_tef is not a CliSiTef. The operator display starts disabled
        /// and is enabled only by prompts that need input. The operation begins in
        /// OnContentRendered, so the window is drawn before the blocking TEF calls run.
        /// </summary>
        public FrmTef()
        {
            InitializeComponent();
            ContentRendered += OnContentRendered;
            CliSiTef = (CliSiTef)bsPdv.TEFBLO.It_tef;
            CliSiTef.InformaOperador = InformarOperador;
            CliSiTef.InformaCliente = InformarCliente;
            CliSiTef.InformaOperadorCliente = InformarOperadorCliente;
            CliSiTef.MontaMenuPadrao = MontarMenuPadrao;
            CliSiTef.ObtemNumCartao = ObtemInformacaoText;
            CliSiTef.ExibeMsgErro = ExibMsgErro;
            CliSiTef.ExibirFrm = ExibirFrm;
            CliSiTef.ExibeMsgConf = ExibeMsgConf;
            ucDisplayOperador.IsEnabled = false;
        }
        #endregion

        #region Operação

        /// <summary>
        /// Runs on the UI thread after the first render and holds it for the whole transaction.
        /// Keyboard input stays blocked except while a prompt waits in ShowHandlerDialog. Result
        /// code 1 is success and 0 is logged as an error, the same convention used for the printer
        /// results below. When a transaction object comes back, the dialog closes with true; when
        /// the transaction call returns none, it closes with false.
        /// </summary>
        private void IniciarOperacao()
        {
            try
            {
                FNC.BlockInput(true);

                RetornoTEF retornoTef;

                // Codes 0 and 2 send the amount, a document identifier and the operator name. The
                // identifier comes from the SAT, NFC-e or ECF coo branch, checked in that order.
                if (CodFuncao == 0 || CodFuncao == 2)
                {
                    //Tratamento necessário para garantir o valor separado manualmente com casa decimal permanecendo na formatação correta.
                    decimal valorCortado = ValorLiquido.ToString("#,##0.00").ToDecimal();

                    String parametrosAdicionais = "";

                    // The bracketed list is sent only outside homologation. The {TipoTratamento=4}
                    // block is appended after it when enabled, or sent alone in homologation.
                    if (!Homologacao)
                        parametrosAdicionais = "[10;31;42]";

                    if (bsPdv.Pdv.UsaTefRedeCieloPremia)
                        parametrosAdicionais = parametrosAdicionais + "{TipoTratamento=4}";

                    if (bsPdv.Pdv.UsaSat)
                    {
                        if (bsPdv.VendaPdv.transacaoTefSatNFCe == 0)
                        {
                            // Created once per sale and reused while nonzero, so a retried payment
                            // for the same sale sends the same identifier. Layout: GetRight(5) of
                            // the SAT serial plus ddMMyyhhmmssff, 19 digits in all, where hh is
                            // the 12-hour clock. Above 9223372036854775807 the leading digit is
                            // dropped so the value fits in Int64.
                            var idTransacao = Convert.ToDecimal(bsPdv.Pdv.NumSerieSat.GetRight(5) + DateTime.Now.ToString("ddMMyyhhmmssff"));
                            bsPdv.VendaPdv.transacaoTefSatNFCe = Convert.ToInt64(idTransacao > long.MaxValue ? idTransacao % 1000000000000000000M : idTransacao);
                        }
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.transacaoTefSatNFCe,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }
                    else if (bsPdv.Pdv.UsaNFCE)
                    {
                        // Built from the next document number padded to 9 digits, the series
                        // padded to 3 and the 12-hour hhmmss time. Document 1234, series 1 at
                        // 10:05:07 gives 000001234001100507, stored as 1234001100507. Like the SAT
                        // identifier, it is kept while nonzero.
                        if (bsPdv.VendaPdv.transacaoTefSatNFCe == 0)
                        {
                            bsPdv.VendaPdv.transacaoTefSatNFCe = Convert.ToInt64(bsPdv.NFCEBLO.RetornaProximoNumDocumento().ToString().FillToLeft('0', 9) + bsPdv.NFCEBLO.RetornaSerieAtual().ToString().FillToLeft('0', 3) + DateTime.Now.ToString("hhmmss"));
                        }
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.transacaoTefSatNFCe,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }
                    else
                    {
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.coo,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }

                    // The error is only logged here; the code-1 check further down decides whether
                    // the interactive part starts.
                    if (retornoTef.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.IniciaFuncaoTef", retornoTef.Erros);
                }
                else if (CodFuncao == 3)
                {
                    // Same flow as the branch above, except that the bracketed parameter list has
                    // one more entry.
                    decimal valorCortado = ValorLiquido.ToString("#,##0.00").ToDecimal();

                    String parametrosAdicionais = "";

                    if (!Homologacao)
                        parametrosAdicionais = "[10;29;31;42]";

                    if (bsPdv.Pdv.UsaTefRedeCieloPremia)
                        parametrosAdicionais = parametrosAdicionais + "{TipoTratamento=4}";

                    if (bsPdv.Pdv.UsaSat)
                    {
                        if (bsPdv.VendaPdv.transacaoTefSatNFCe == 0)
                        {
                            // Same identifier rule and Int64 reduction as in the codes 0 and 2
                            // branch.
                            var idTransacao = Convert.ToDecimal(bsPdv.Pdv.NumSerieSat.GetRight(5) + DateTime.Now.ToString("ddMMyyhhmmssff"));
                            bsPdv.VendaPdv.transacaoTefSatNFCe = Convert.ToInt64(idTransacao > long.MaxValue ? idTransacao % 1000000000000000000M : idTransacao);
                        }
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.transacaoTefSatNFCe,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }
                    else if (bsPdv.Pdv.UsaNFCE)
                    {
                        if (bsPdv.VendaPdv.transacaoTefSatNFCe == 0)
                        {
                            bsPdv.VendaPdv.transacaoTefSatNFCe = Convert.ToInt64(bsPdv.NFCEBLO.RetornaProximoNumDocumento().ToString().FillToLeft('0', 9) + bsPdv.NFCEBLO.RetornaSerieAtual().ToString().FillToLeft('0', 3) + DateTime.Now.ToString("hhmmss"));
                        }
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.transacaoTefSatNFCe,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }
                    else
                    {
                        retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, valorCortado, bsPdv.VendaPdv.coo,
                            bsPdv.dbLocal.GetDateTimeServer(), bsPdv.OperadorCaixa.Nome, parametrosAdicionais);
                    }

                    if (retornoTef.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.IniciaFuncaoTef", retornoTef.Erros);
                }
                else
                {
                    // Other codes start without amount, document, operator or parameters, and use
                    // the local clock instead of the server's.
                    retornoTef = bsPdv.TEFBLO.It_tef.IniciaFuncaoTef(CodFuncao, 0.0M, 0, DateTime.Now, "", "");
                    if (retornoTef.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.IniciaFuncaoTef", retornoTef.Erros);
                }

                //Rotina que recarrega a tela nessa parte do código para evitar travamento da tela com exibição da tela CliSiTef antes
                //do tratamento da funçãoSiTefInterativo: Deve ter parâmetros diferentes de zero (Caso: cancelamento da janela 
                //de espera do Conveniencia), pois nesse caso estaria gerando uma infinita recursividade: 
                Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate {}));

                Thread.Sleep(500);

                if (retornoTef.Retorno.Codigo == 1)
                {
                    // Blocks until the interactive transaction ends. Meanwhile CliSiTef asks for
                    // menus, values and confirmations through the constructor's callbacks, each of
                    // which runs its own wait loop.
                    retornoTef = bsPdv.TEFBLO.It_tef.IniciaTransacaoSiTef(0, ref _transacao);
                    TransacaoTEF = _transacao;
                    //Tratamento para a transação da função 110 POSITIVO: ou seja, tratamento para a impressão do cddRelatorio Gerencial (imprimirCddRelGerencial)
                    if (_transacao != null)
                    {
                        // For code 110 with receipt text, the text is printed first, then the
                        // transaction is finalized with 1, the sale's coo and the system date and
                        // time.
                        if (CodFuncao == 110)
                        {
                            if (_transacao.TextoViaCliente != "" || _transacao.TextoViaLoja != "")
                            {
                                ImprimirCddRelGerencial(_transacao);
                                retornoTef = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(1, bsPdv.VendaPdv.coo, FNC.RetornaDataHoraSistema());
                                if (retornoTef.Retorno.Codigo == 0)
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef", retornoTef.Erros);
                            }
                        }
                        // DialogResult is set only while the window is loaded. Assigning it throws
                        // when the window was not opened as a dialog, and the empty catch swallows
                        // that.
                        if (IsLoaded)
                        {
                            try
                            {
                                DialogResult = true;
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        //Evita que exiba tela de erro quando a rede estiver em contingência!
                        if (retornoTef.Erros.FindIndex(x => x.Codigo == 25 || x.Codigo == 24 || x.Codigo == 19) == -1)
                            ExibirErroTef(retornoTef);
                        if (IsLoaded)
                        {

                            try
                            {
                                DialogResult = false;
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    if (IsLoaded)
                    {
                        DialogResult = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; execution continues to the line that releases the
                // input block.
                FNC.GravaLogInfo("IniciarOperacao: " + ex);
            }
            //Desbloqueia tudo para operador realizar a operação TEF
            FNC.BlockInput(false);
        }

        /// <summary>
        /// Imprimir o despejo do TEF no cessso de o tipo de requisição é:  110 (170 ANTIGO)Imprimir Cupom Gerencial e não finalizou transação. 
        /// </summary>
        private void ImprimirCddRelGerencial(TransacaoTEF transacao)
        {
            // On an ECF, the customer and store copies that have text are printed as a management
            // report. When both exist, one blank entry separates them, giving [cliente, " ",
            // loja].
            if (bsPdv.Pdv.UsaEcf)
            {
                List<string> lstImp = new List<string>();
                if (transacao.TextoViaCliente != "")
                    lstImp.Add(transacao.TextoViaCliente);
                if (transacao.TextoViaLoja != "")
                    lstImp.Add(transacao.TextoViaLoja);
                if (lstImp.Count == 2)
                    lstImp.InsertRange(1, new string[] { " " });
                RetornoIF retornoImp = bsPdv.ImprimeRG(lstImp.ToArray(), false, false);
                // 0 means the print failed. The error is shown and the operator may retry until a
                // print returns 1 or they answer No; input is unblocked only while the question is
                // on screen.
                if (retornoImp.Retorno.Codigo == 0)
                {
                    ExibirErroEcfTelaDisplayTec(retornoImp);
                    FNC.GravaLogInfo("Erro na função FrmTef.ImprimirCddRelGerencial");
                    bool imprime = true;
                    while (imprime)
                    {
                        FNC.BlockInput(false);
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. \n" +
                            "Deseja tentar novamente? (Sim/Não)", true))
                        {
                            FNC.BlockInput(true);
                            retornoImp = bsPdv.ImprimeRG(lstImp.ToArray(), false, false);
                            if (retornoImp.Retorno.Codigo == 1)
                                imprime = false;
                            else
                                ExibirErroEcfTelaDisplayTec(retornoImp);
                        }
                        else
                        {
                            imprime = false;
                        }
                        FNC.BlockInput(true);
                    }
                }
            }
            else if ((bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) && bsPdv.Pdv.UsaDual)
            {
                List<string> lstImpDual = new List<string>();
                bool fonteNormal = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena >= 56;
                lstImpDual.AddRange(FNC.CabecalhoNF(fonteNormal));
                if (transacao.TextoViaCliente != "")
                    lstImpDual.Add(transacao.TextoViaCliente);
                if (transacao.TextoViaLoja != "")
                    lstImpDual.Add(transacao.TextoViaLoja);
                if (lstImpDual.Count == 2)
                    lstImpDual.InsertRange(1, new string[] { " " });
                lstImpDual.AddRange(FNC.RodapeGeralNF("", fonteNormal));

                lstImpDual = FNC.AvancoLinhasDual(lstImpDual);

                int retorno;
                // Printing repeats while the three-button question returns 3; any other answer
                // leaves the loop.
                do
                {
                    bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, lstImpDual, false, false, false, true);
                    FNC.Imprimir(bsPdv.ListImpDual, true);
                    retorno = GBL.ExibeTelaPergunta3Btn(bsPdv.MSG_TITULO_PDV, "O cupom TEF foi impresso corretamente?", true, false);
                } while (retorno == 3);//esc
            }
        }

        /// <summary>
        /// Error callback. It flags installment errors and marks that an error was shown, so
        /// ControlaEtapas skips one increment. It then shows the text on the reduced display and in
        /// a message window.
        /// </summary>
        private void ExibMsgErro(string mensagem)
        {
            ValidarErroNumeroParcelas(mensagem);

            _exibiuErroOperador = true;

            //Caso haja ModuloFrente e/ou TecladoReduzido as informações são exibidas de 2 formas diferentes!
            ExibirDisplay(mensagem);
            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, mensagem, "");
        }

        private void ValidarErroNumeroParcelas(string mensagem)
        {
            // Compared in lower case, two phrasings match: one containing "excede" and "parcela",
            // or one containing "numero", "parcela" and "invalido".
            if (mensagem.ToLower().Contains("excede") && mensagem.ToLower().Contains("parcela") || (mensagem.ToLower().Contains("numero") && mensagem.ToLower().Contains("parcela") && mensagem.ToLower().Contains("invalido")))
            {
                _erroNumParcela = true;
            }
        }

        /// <summary>
        /// Confirmation callback that answers CliSiTef with a string. Messages longer than 70
        /// characters get a form size of 100; shorter ones pass 0.
        /// </summary>
        private string ExibeMsgConf(string mensagem)
        {
            // Respostas Válidas:
            // Positivo, confirmando a pergunta => 0
            // Negativo, não confirmando a pergunta => 1
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.MsgConfirmacao();
            }
            // No is the default, so a question that is not confirmed returns "1".
            string retorno = "1";
            double tamanhoFrm = 0;
            if (mensagem.Length > 70)
                tamanhoFrm = 100;
            if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, mensagem, true, tamanhoFrm))
                retorno = "0";

            return retorno;
        }

        private void ExibirDisplay(string mensagem)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                mensagem = mensagem.Replace("\n", " ");
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(mensagem, true), 0, 0);
                //Exibe mensagem Pressione ESC Continuar
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(MSG, true), 2, 0);
            }
        }

        /// <summary>
        /// Splits the ';'-separated options into trimmed entries and removes the first empty one,
        /// so a trailing separator adds no row: "A Vista;Parcelado;" gives two rows. With comboBox,
        /// every character other than ASCII letters, ';', '$' and '-' is first replaced by a space.
        /// </summary>
        private static DataTable MontarLista(string opcoes, bool comboBox)
        {
            if (comboBox)
            {
                Regex rgx = new Regex("[^a-zA-Z;$-]");
                opcoes = rgx.Replace(opcoes, " ");
            }
            var lista = opcoes.Split(';').ToList();
            for (int i = 0; i < lista.Count; i++)
                lista[i] = lista[i].Trim();

            var index = lista.FindIndex(x => x == "");
            if (index != -1)
            {
                lista.RemoveAt(index);
            }

            return lista.ToDataTable();
        }

        /// <summary>
        /// For the reduced display, all error messages are joined without separators; the message
        /// window receives the error list itself.
        /// </summary>
        private void ExibirErroTef(RetornoTEF retorno)
        {
            StringBuilder exib = new StringBuilder();
            //Caso haja ModuloFrente e/ou TecladoReduzido as informações são exibidas de 2 formas diferentes!
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                foreach (MensagemTEF erro in retorno.Erros)
                    exib.Append(erro.Mensagem);
                ExibirDisplay(exib.ToString());
            }
            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retorno.Erros);
        }

        /// <summary>
        /// Same pattern as ExibirErroTef for printer errors, titled with MSG_TITULO_ECF.
        /// </summary>
        private void ExibirErroEcfTelaDisplayTec(RetornoIF retorno)
        {
            StringBuilder exib = new StringBuilder();
            //Caso haja ModuloFrente e/ou TecladoReduzido as informações são exibidas de 2 formas diferentes!
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                foreach (MensagemIF erro in retorno.Erros)
                    exib.Append(erro.Mensagem);
                ExibirDisplay(exib.ToString());
            }
            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
        }

        /// <summary>
        /// Callback that hides the menu grid and disables input. It then pumps the dispatcher and
        /// waits half a second, so the cleared screen is drawn before control returns to CliSiTef.
        /// </summary>
        private void ExibirFrm()
        {
            DtGrdTef.Visibility = Visibility.Hidden;
            GBL.Repaint(this);
            ucDisplayOperador.IsEnabled = false;
            Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
            Thread.Sleep(500);
        }

        /// <summary>
        /// Message callback shown in both the title and the display's top line. A message
        /// containing "insira" and "cartao" also counts as a step, which is how the card-insertion
        /// prompt enters _etapas.
        /// </summary>
        private void InformarOperadorCliente(string informacao)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(informacao, true).ToUpper(), 0, 0);
                bsPdv.TECBLO.PosicionarCursor(2, 0);
            }
            if (informacao.ToLower().Contains("insira") && informacao.ToLower().Contains("cartao"))
                ControlaEtapas();
            ucDisplayOperador.IsEnabled = false;
            txtTitulo.Text = informacao;
            txtTitulo.Visibility = Visibility.Visible;
            ucDisplayOperador.txtDisplayTop.Text = informacao;
            GBL.Repaint(this);
            // Lets the text paint before returning to CliSiTef; informational messages use the
            // shorter 100 ms pause.
            Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
            Thread.Sleep(100);
        }

        /// <summary>
        /// Same as InformarOperadorCliente, but only the title is updated and no step is counted.
        /// </summary>
        private void InformarOperador(string informacao)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(informacao, true).ToUpper(), 0, 0);
                //Foi setado pra quando exibir apenas o titulo, ele posicionar o cursor em baixo!
                bsPdv.TECBLO.PosicionarCursor(2, 0);
            }
            ucDisplayOperador.IsEnabled = false;
            txtTitulo.Text = informacao;
            txtTitulo.Visibility = Visibility.Visible;
            GBL.Repaint(this);
            Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
            Thread.Sleep(100);
        }

        /// <summary>
        /// Updates only the display's top line, without the dispatcher pump and pause used by the
        /// other message callbacks.
        /// </summary>
        private void InformarCliente(string informacao)
        {
            ucDisplayOperador.IsEnabled = false;
            ucDisplayOperador.txtDisplayTop.Text = informacao;
            GBL.Repaint(this);
        }

        /// <summary>
        /// Método que trata itens exibidos no display Detalhe e display Reduzido
        /// </summary>
        /// <param name="titulo"></param>
        /// <param name="opcoes"></param>
        /// <returns></returns>
        private int MontarMenuPadrao(string titulo, string opcoes)
        {
            // Stays -1 if an exception is caught, so CliSiTef receives -1 in that case.
            int indice = -1;

            txtTitulo.Text = "";

            try
            {
                // Read before ControlaEtapas clears _retorna: true means this menu is being shown
                // again after going back.
                var primeiraTentativa = _retorna;
                ControlaEtapas();

                HabilitarSelecaoTipoCartao();

                // && binds tighter than ||. Outside homologation and code 110, the test passes
                // either with NumParcelas ≤ 1, a "selecione forma pagamento" title and an option
                // containing "vista", or at step 2. With options "A Vista;Parcelado" at the
                // payment-form title, the filter "vista" picks Indice 1 without showing the menu.
                if (!Homologacao && CodFuncao != 110 && NumParcelas <= 1 && ValidarEtapaFormaPgto(titulo) && opcoes.ToLower().Contains("vista") ||
                    !Homologacao && (CodFuncao != 110) && _etapas == 2)
                {
                    var formas = opcoes.Split(';').ToList();

                    if (formas.Count > 1)
                    {
                        var magnetico = _cartaoMagnetico ? "mag" : "digitado";

                        // Step 2 picks the card-entry option matching the operator's toggle;
                        // otherwise the "vista" option is picked.
                        var filtro = _etapas == 2 ? magnetico : "vista";

                        PermitirSelecaoOpcao(titulo, opcoes, filtro, formas, primeiraTentativa);
                    }
                    else
                    {
                        // A menu with one option is shown to the operator, not auto-answered.
                        ExibirTela(titulo, opcoes);
                    }

                }
                else
                {
                    ExibirTela(titulo, opcoes);
                }
                indice = Indice;

                ucDisplayOperador.Focus();

                // After the wait, the grid is hidden and its table emptied, so the next callback
                // starts from a blank screen.
                DtGrdTef.Visibility = Visibility.Hidden;
                _exibir.Clear();
                GBL.Repaint(this);
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("MontaMenuPadrao: " + ex);
            }

            return indice;
        }

        /// <summary>
        /// At step 1, shows which key toggles the card type and resets the label to
        /// "Magnético/Chip". At any other step the toggle is hidden, which also keeps
        /// TratamentoMenuPadrao from updating _cartaoMagnetico.
        /// </summary>
        private void HabilitarSelecaoTipoCartao()
        {
            if (_etapas == 1)
            {
                // bsPdv.TeclaForma holds a virtual-key code, which ConverteTeclas turns into a WPF
                // key name: 112 becomes F1.
                var teclaFormaPagamento = ConverteTeclas(Convert.ToInt32(bsPdv.TeclaForma));
                txtCartao.Text = teclaFormaPagamento + ":";
                txtTipoCartao.Text = "Magnético/Chip";
                grdTipoCartao.Visibility = Visibility.Visible;
            }
            else
            {
                grdTipoCartao.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Picks the first option whose lower-case text contains the filter; if none matches, the
        /// menu is shown. When the menu is being shown again after going back, it steps back once
        /// more instead, so Esc from the following step does not stop on an auto-answered menu.
        /// </summary>
        private void PermitirSelecaoOpcao(string titulo, string opcoes, string filtro, List<string> formas, bool retornouMenu)
        {
            var indiceFind = formas.FindIndex(x => x.ToLower().Contains(filtro));

            if (indiceFind > -1)
            {
                if (!retornouMenu)
                {
                    // FindIndex is zero-based while menu choices in this form are 1-based: a match
                    // at index 0 gives Indice 1.
                    indiceFind++;
                    
                    Indice = indiceFind;
                }
                else
                {
                    RetornaMenu(true);
                }
            }
            else
            {
                ExibirTela(titulo, opcoes);
            }
        }
    
        public string ConverteTeclas(int tecla)
        {
            return KeyInterop.KeyFromVirtualKey(tecla).ToString();
        }

        /// <summary>
        /// Shows a menu and blocks in ShowHandlerDialog until a choice is made. _dados false routes
        /// Enter to TratamentoMenuPadrao, and input is unblocked just before the wait.
        /// </summary>
        private void ExibirTela(string titulo, string opcoes)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(titulo, true).ToUpper(), 0, 0);
                //Foi setado pra quando exibir apenas o titulo, ele posicionar o cursor em baixo!
                bsPdv.TECBLO.PosicionarCursor(2, 0);
            }
            ConfigurarMenu(titulo, opcoes);
            GBL.Repaint(this);
            Show();
            _dados = false;
            FNC.BlockInput(false);
            ShowHandlerDialog();
        }

        /// <summary>
        /// Input is limited to three alphanumeric characters, which is room for an option number.
        /// The grid source is reset to null before rebinding, so the new table's view replaces the
        /// old one.
        /// </summary>
        private void ConfigurarMenu(string titulo, string opcoes)
        {
            ucDisplayOperador.IsEnabled = true;
            ucDisplayOperador.DInputMode = DisplayInputMode.Text;
            ucDisplayOperador.txtDisplayInput.TextType = TextType.Alfanum;
            ucDisplayOperador.txtDisplayInput.MaxLength = 3;
            ucDisplayOperador.Focus();
            ucDisplayOperador.txtDisplayTop.Text = titulo;
            ucDisplayOperador.DisplayInput = "";
            _exibir = MontarLista(opcoes, false);
            DtGrdTef.ItemsSource = null;
            DtGrdTef.ItemsSource = _exibir.DefaultView;
            DtGrdTef.Visibility = Visibility.Visible;
            DtGrdTef.IsEnabled = true;
        }

        /// <summary>
        /// True when the lower-case title contains "selecione", "forma" and "pagamento", in any
        /// order.
        /// </summary>
        private static bool ValidarEtapaFormaPgto(string titulo)
        {
            return titulo.ToLower().Contains("selecione") && titulo.ToLower().Contains("forma") && titulo.ToLower().Contains("pagamento");
        }

        /// <summary>
        /// Modal wait without ShowDialog: the dispatcher is pumped every 10 ms so key events reach
        /// the handlers that set _hideRequest. It also returns once the dispatcher starts shutting
        /// down. Because the loop runs inside the callback, the callback's return value is produced
        /// only after the operator answers.
        /// </summary>
        private void ShowHandlerDialog()
        {
            Visibility = Visibility.Visible;
            _hideRequest = false;
            while (!_hideRequest)
            {
                if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
                    return;
                Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate {}));
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Método que coleta informações dos displays Detalhe e Reduzido
        /// </summary>
        /// <param name="titulo"></param>
        /// <param name="maxLenght"></param>
        /// <param name="minLenght"></param>
        /// <param name="mascara"></param>
        /// <returns></returns>
        private string ObtemInformacaoText(string titulo, int maxLenght, int minLenght, bool mascara)
        {
            // Stays empty when ValidaEtpa filters the prompt out or an exception is caught, so
            // CliSiTef then receives "".
            var valorRetorno = "";

            txtTitulo.Text = "";

            // Line breaks become " \ " so the title is shown on one line.
            titulo = titulo.Replace("\n", " \\ ");
            
            try
            {
                ControlaEtapas();

                if (ValidaEtpa(titulo))
                {
                    // The installment prompt is answered with NumParcelas, for example "3". If the
                    // previous message reported an installment error, the operator types the count
                    // instead and the flag is cleared.
                    if (!Homologacao && CodFuncao != 110 && ValidarEtapaNumParcela(titulo) && !_erroNumParcela)
                    {
                        valorRetorno = NumParcelas.ToString();
                    }
                    else
                    {
                        _erroNumParcela = false;
                        ucDisplayOperador.IsEnabled = true;
                        _minLenght = minLenght;
                        ucDisplayOperador.txtDisplayTop.Text = titulo;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(titulo, true).ToUpper(), 0, 0);
                            bsPdv.TECBLO.PosicionarCursor(2, 0);
                        }
                        ConfigurarDisplayOperador(titulo, maxLenght, mascara);
                        GBL.Repaint(this);
                        Show();
                        // With _dados true, Enter stores the typed text in _valor, subject to
                        // _minLenght.
                        _dados = true;
                        FNC.BlockInput(false);
                        ShowHandlerDialog();
                        // Alteração para corrigir o formatação 0.#,0# dos DecimalPlaces!!!
                        // Alteração para impedir o saque de valor superior ao existente no caixa de dinheiro
                        if (ucDisplayOperador.txtNumberInput.NumberType == NumberType.Decimal)
                        {
                            // Only positive decimal entries are reparsed and reformatted before
                            // being returned.
                            if (_valor.ToDecimalOrDefault(0) > 0)
                                _valor = _valor.ToDecimal().ToString("0.#,0#;(0.#,0#)");
                            // Titles containing upper-case "SAQUE" are capped by the cash held for
                            // form 1. With 50.00 in cash, typing 80.00 returns "0" and warns the
                            // operator.
                            if (titulo.Contains("SAQUE"))
                            {
                                decimal vlr = FNC.getVlrCaixaForma(1);//forma Dinheiro
                                if (_valor.ToDecimal() > vlr)
                                {
                                    _valor = "0";
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "O valor do saque é superior ao existente no caixa em Dinheiro" });
                                }
                            }
                        }
                        valorRetorno = _valor;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("ObtemInformacaoText: " + ex);
            }
            return valorRetorno;
        }

        /// <summary>
        /// Masked prompts use password mode. Otherwise, titles containing "saque", "valor" or
        /// "taxa" take a two-decimal truncating number, and any other title takes alphanumeric
        /// text. The maximum length from CliSiTef is applied in every mode.
        /// </summary>
        private void ConfigurarDisplayOperador(string titulo, int maxLenght, bool mascara)
        {
            //Senha Cartão - Conveniencia
            if (mascara)
            {
                ucDisplayOperador.DInputMode = DisplayInputMode.Password;
                ucDisplayOperador.txtDisplayInput.TextType = TextType.Password;
                ucDisplayOperador.txtDisplayInput.MaxLength = maxLenght;
                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.pwdDisplayPassword.Focus();
            }
            //Valor do Saque
            else
            {
                if (titulo.ToLower().Trim().Contains("saque") || titulo.ToLower().Trim().Contains("valor") || titulo.ToLower().Trim().Contains("taxa"))
                {
                    ucDisplayOperador.DInputMode = DisplayInputMode.Number;
                    Configura(2, NumberType.Decimal, RoundingRule.Truncate, maxLenght);
                }
                else
                {
                    ucDisplayOperador.DInputMode = DisplayInputMode.Text;
                    ucDisplayOperador.txtNumberInput.NumberType = NumberType.Digits;
                    ucDisplayOperador.txtDisplayInput.TextType = TextType.Alfanum;
                }
                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.txtNumberInput.Text = "";
                ucDisplayOperador.txtNumberInput.Clear();
                ucDisplayOperador.Focus();

                // Once a withdrawal has been made, a new withdrawal prompt is shown with input
                // disabled.
                if (RealizouSaque)
                {
                    if (titulo.ToLower().Trim().Contains("saque"))
                        ucDisplayOperador.IsEnabled = false;
                }
            }
            ucDisplayOperador.txtDisplayInput.MaxLength = maxLenght;
            DtGrdTef.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Recognises the installment prompt by "forneca", "numero" and "parcela" in the lower-case
        /// title.
        /// </summary>
        private static bool ValidarEtapaNumParcela(string titulo)
        {
            return titulo.ToLower().Contains("forneca") && titulo.ToLower().Contains("numero") && titulo.ToLower().Contains("parcela");
        }

        /// <summary>
        /// For codes 0, 2 and 3, titles with "embarque", "servico" or "saque" are shown only if the
        /// matching PDV setting is on; "saque" also needs a payment form that allows change. The
        /// checks run in that order, so a title with both "embarque" and "saque" follows the
        /// embarque setting. Other titles and other codes return true.
        /// </summary>
        private bool ValidaEtpa(string titulo)
        {
            var retorno = true;
            //Caso seja sangria o aplicativo não tratava corretamente, por isso passou a exibir a tela novamente!
            if (CodFuncao == 0 || CodFuncao == 2 || CodFuncao == 3)
            {
                if (titulo.ToLower().Trim().Contains("embarque"))
                {
                    retorno = bsPdv.Pdv.UsaTaxaEmbarqueTEF;
                }
                else if (titulo.ToLower().Trim().Contains("servico"))
                {
                    retorno = bsPdv.Pdv.UsaTaxaServicoTEF;
                }
                else if (titulo.ToLower().Trim().Contains("saque"))
                {
                    retorno = bsPdv.Pdv.UsaSaqueTEF && bsPdv.VendaPdv.formaPermiteTroco;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Sets decimal places, number type, rounding rule and digit count on the number input;
        /// ConfigurarDisplayOperador uses 2 places with truncation.
        /// </summary>
        private void Configura(int qtdCasaDecimal, NumberType nType, RoundingRule rule, int lenght)
        {
            ucDisplayOperador.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            ucDisplayOperador.txtNumberInput.NumberType = nType;
            ucDisplayOperador.txtNumberInput.RoundingRule = rule;
            ucDisplayOperador.txtNumberInput.NumberLength = lenght;
        }

        #endregion

        #region Metodos de Controle

        /// <summary>
        /// Called for each menu or text prompt and for card-insertion messages. It advances _etapas
        /// by one unless the flow just went back or an error was just shown; whichever flag is
        /// found is cleared. At step 2, Esc calls RetornaMenu, which sets _etapas to 1 and sets
        /// _retorna; the menu shown next leaves the count at 1.
        /// </summary>
        private void ControlaEtapas()
        {
            if (!_retorna)
            {
                if (!_exibiuErroOperador)
                    _etapas++;
                else
                    _exibiuErroOperador = false;
            }
            else
            {
                _retorna = false;
            }
        }

        /// <summary>
        /// Asks before cancelling. On yes, the wait loop is released, the cancellation result from
        /// CliSiTef is shown and the dialog closes with false. On no, the reduced display is
        /// redrawn with the current title and any typed text.
        /// </summary>
        private void CancelarOperacao()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.MsgConfirmacao();
            }
            if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja cancelar a operação?", true))
            {
                _hideRequest = true;
                ExibirErroTef(bsPdv.TEFBLO.It_tef.CancelaTransacao());
                DialogResult = false;
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, true));
                    if (ucDisplayOperador.txtDisplayInput.Text.Trim() != "")
                        bsPdv.TECBLO.ExibirTexto(ucDisplayOperador.txtDisplayInput.Text, 2, 0);
                    else
                        bsPdv.TECBLO.PosicionarCursor(2, 0);
                }
            }
        }

        /// <summary>
        /// Operação Realizada quando é preenchido o Datagrid (Menu Padrão)
        /// </summary>
        private void TratamentoMenuPadrao()
        {
            // With nothing typed, the first Enter highlights row 0 and the next Enter confirms the
            // highlighted row as a 1-based Indice.
            if (ucDisplayOperador.DisplayInput == "")
            {
                if (DtGrdTef.SelectedIndex == -1)
                {
                    if (DtGrdTef.Items.Count > 0)
                    {
                        DtGrdTef.Focus();
                        DtGrdTef.SelectedIndex = 0;
                        if (bsPdv.Pdv.UsaTecladoReduzido && DtGrdTef.Items.Count > 0)
                        {
                            var row = (DataRowView)DtGrdTef.SelectedItem;
                            bsPdv.TECBLO.LimparLinha(2);
                            bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[0].ToString(), 2, 0);
                        }
                    }
                }
                else
                {
                    if (DtGrdTef.SelectedIndex != -1)
                    {
                        if (grdTipoCartao.Visibility == Visibility.Visible)
                            _cartaoMagnetico = txtTipoCartao.Text.ToLower().Contains("chip");
                        Indice = DtGrdTef.SelectedIndex + 1;
                        _hideRequest = true;
                    }
                }
                ucDisplayOperador.DisplayInput = "";
            }
            else
            {
                // A typed number must be between 1 and the row count. With three options, 3 is
                // accepted, while 0 or 4 shows "Código da operação inválida." and keeps the menu
                // open.
                int indice = ucDisplayOperador.DisplayInput.ToInt32();
                if (indice < DtGrdTef.Items.Count + 1 && indice > 0)
                {
                    if (grdTipoCartao.Visibility == Visibility.Visible)
                        _cartaoMagnetico = txtTipoCartao.Text.ToLower().Contains("chip");
                    _hideRequest = true;
                    ucDisplayOperador.DisplayInput = "";
                    Indice = indice;
                }
                else
                {
                    ExibirDisplay("Código da operação inválida.");
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Código da operação inválida.", "");
                    ucDisplayOperador.DisplayInput = "";
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, true), 0, 0);
                        if (ucDisplayOperador.txtDisplayInput.Text.Trim() != "")
                            bsPdv.TECBLO.ExibirTexto(ucDisplayOperador.txtDisplayInput.Text, 2, 0);
                        else
                            bsPdv.TECBLO.PosicionarCursor(2, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Steps CliSiTef back to its previous menu and removes one from the step count; _retorna
        /// keeps the next ControlaEtapas from adding it back. Errors are shown only when
        /// exibeMsgErro is true, the result is not 1 and at least one error code is not 25.
        /// </summary>
        private void RetornaMenu(bool exibeMsgErro)
        {
            _etapas--;
            _retorna = true;
            ucDisplayOperador.DisplayInput = "";
            var retorno = CliSiTef.RetornaMenu(ref _transacao);
            if (retorno.Retorno.Codigo != 1 &&
                retorno.Erros.Exists(x => x.Codigo != 25) && exibeMsgErro)
                ExibirErroTef(retorno);
        }

        #endregion

        #region Eventos

        private void OnContentRendered(object sender, EventArgs eventArgs)
        {
            // ContentRendered fires after the first render, so the window is visible before
            // IniciarOperacao holds the UI thread.
            IniciarOperacao();
        }

        private void frmTef_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // GBL.ClosingTela receives the owner saved in frmTef_Loaded.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Keys while the grid has focus: Enter confirms the selected row, and Esc closes with
        /// false and steps CliSiTef back. The arrows move the selection within the rows, and Tab
        /// returns focus to the operator display.
        /// </summary>
        private void dtGrdTef_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (DtGrdTef.SelectedIndex != -1)
                {
                    Indice = DtGrdTef.SelectedIndex + 1;
                    _hideRequest = true;
                }
                ucDisplayOperador.txtDisplayInput.Text = "";
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Closes the dialog first, then asks CliSiTef to step back; _etapas and _retorna
                // are not changed here.
                DialogResult = false;
                CliSiTef.RetornaMenu(ref _transacao);
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                //BUG 2823 - Ao selecionar formas de pagamento e usar teclas direcionais pode-se caaucsar Erro 7001!            
                if (DtGrdTef.SelectedIndex > 0 && DtGrdTef.Items.Count > 0)
                {
                    DtGrdTef.Focus();
                    Keyboard.Focus(DtGrdTef);
                    DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex - 1];
                    DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                    DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    DtGrdTef.Focus();
                    Keyboard.Focus(DtGrdTef);
                    DtGrdTef.SelectedItem = DtGrdTef.Items[0];
                    DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                    DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                    e.Handled = true;
                }
                if (bsPdv.Pdv.UsaTecladoReduzido && DtGrdTef.Items.Count > 0)
                {
                    var row = (DataRowView)DtGrdTef.SelectedItem;
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[0].ToString(), 2, 0);
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                if (_exibir != null && DtGrdTef.Items.Count > 0)
                {
                    //BUG 2823 - Ao selecionar formas de pagamento e usar teclas direcionais pode-se caaucsar Erro 7001!
                    if (_exibir.Rows.Count > DtGrdTef.SelectedIndex + 1)
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex + 1];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    else
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    if (bsPdv.Pdv.UsaTecladoReduzido && DtGrdTef.Items.Count > 0)
                    {
                        var row = (DataRowView)DtGrdTef.SelectedItem;
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[2].ToString(), 2, 0);
                    }
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab clears the grid selection and the typed input, and moves focus back to the
                // operator display.
                ucDisplayOperador.Focus();
                ucDisplayOperador.DisplayInput = "";
                DtGrdTef.SelectedIndex = -1;
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.LimparLinha(2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Main key handler for the form. Enter answers the pending prompt, and Delete and Esc
        /// cancel or go back depending on CliSiTef.Comando and the step. Tab switches focus between
        /// grid and display and the arrows move the menu selection. Other keys are echoed to the
        /// reduced display or toggle the card type.
        /// </summary>
        private void frmTef_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (!_dados)
                {
                    TratamentoMenuPadrao();
                    e.Handled = true;
                }
                else
                {
                    // Entries shorter than the minimum are swallowed and the prompt stays open.
                    if (ucDisplayOperador.DisplayInput.Length >= _minLenght)
                    {
                        _valor = ucDisplayOperador.DisplayInput;
                        _hideRequest = true;
                        ucDisplayOperador.DisplayInput = "";
                    }
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Delete || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.codDel.Value))
            {
                //Caso haja clique em deletar no menu que solicita o cliente para passar o cartão, sai da operação tef
                if (CliSiTef.Comando == 23)
                {
                    // Sets CliSiTef.Cancelado and releases the wait, without the confirmation
                    // question asked by CancelarOperacao.
                    CliSiTef.Cancelado = true;
                    _hideRequest = true;
                }
                else
                {
                    //Pressupõe-se que exista um erro, por isso será padrão chamar o método CancelarOperação
                    //e exibir a tela de erro para o operador tentar prosseguir ou não com a operação!
                    CancelarOperacao();
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                //Caso o processo de finalização de operação esteja em andamento, trataremos o ESC
                //com uma forma de cancelar a operação!
                if (CliSiTef.Comando == 23)
                {
                    // Same as Delete for command 23, but it also sets _retorna so the next prompt
                    // does not count as a new step.
                    CliSiTef.Cancelado = true;
                    _hideRequest = true;
                    _retorna = true;
                }
                else if (_etapas > 1)
                {
                    RetornaMenu(false);
                }
                else
                {
                    CancelarOperacao();
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                //Caso DataGrid não esteja preenchido ou used foi clicado fora do DataGrid (fora do menu Padrão), o foco positiva no DisplayOperador
                if (DtGrdTef.IsFocused || DtGrdTef.SelectedIndex > -1)
                {
                    // Tab while the grid is focused or has a selection clears the selection and
                    // moves focus to the operator display; otherwise focus goes to the grid with
                    // row 0 selected.
                    ucDisplayOperador.Focus();
                    DtGrdTef.SelectedIndex = -1;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.LimparLinha(2);
                }
                else
                {
                    //Posiciona foco e seleciona a linha no datagrid e Exibe a informação no Display Reduzido
                    DtGrdTef.Focus();
                    if (DtGrdTef.Items.Count > 0)
                    {
                        DtGrdTef.SelectedIndex = 0;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            var row = (DataRowView)DtGrdTef.SelectedItem;
                            bsPdv.TECBLO.LimparLinha(2);
                            bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[0].ToString(), 2, 0);
                        }
                    }
                    GBL.Repaint(this);
                }
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                // Same movement rules as the grid handler, applied only while the menu grid is
                // visible.
                if (DtGrdTef.Visibility == Visibility.Visible && DtGrdTef.Items.Count > 0)
                {
                    if (DtGrdTef.SelectedIndex > 0)
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex - 1];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    else
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[0];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    if (bsPdv.Pdv.UsaTecladoReduzido && DtGrdTef.Items.Count > 0)
                    {
                        var row = (DataRowView)DtGrdTef.SelectedItem;
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[0].ToString(), 2, 0);
                    }
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // With no selection (-1), Down moves to row 0; at the last row the selection stays
                // where it is.
                if (DtGrdTef.Visibility == Visibility.Visible && !_exibir.IsNull() && DtGrdTef.Items.Count > 0)
                {
                    if (_exibir.Rows.Count > DtGrdTef.SelectedIndex + 1)
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex + 1];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    else
                    {
                        DtGrdTef.Focus();
                        Keyboard.Focus(DtGrdTef);
                        DtGrdTef.SelectedItem = DtGrdTef.Items[DtGrdTef.SelectedIndex];
                        DtGrdTef.ScrollIntoView(DtGrdTef.SelectedItem);
                        DtGrdTef.CurrentCell = new DataGridCellInfo(DtGrdTef.Items[DtGrdTef.SelectedIndex], DtGrdTef.Columns[0]);
                        e.Handled = true;
                    }
                    if (bsPdv.Pdv.UsaTecladoReduzido && DtGrdTef.Items.Count > 0)
                    {
                        var row = (DataRowView)DtGrdTef.SelectedItem;
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.ExibirTexto(row.Row.ItemArray[0].ToString(), 2, 0);
                    }
                }
            }
            else
            {
                // While the operator display accepts input, typed keys are echoed to the reduced
                // display. Numeric prompts pass their decimal places, for example 2 for amounts.
                if (bsPdv.Pdv.UsaTecladoReduzido && ucDisplayOperador.IsEnabled)
                {
                    if (ucDisplayOperador.DInputMode != DisplayInputMode.Password)
                    {
                        var decimalPlaces = 0;
                        if (ucDisplayOperador.txtNumberInput.NumberType == NumberType.Decimal && ucDisplayOperador.txtNumberInput.DecimalPlaces > 0)
                        {
                            decimalPlaces = ucDisplayOperador.txtNumberInput.DecimalPlaces;
                        }
                        FNC.BlockInput(false);
                        GBL.ExibirDigito(ucDisplayOperador, e, true, decimalPlaces);
                    }
                    else
                    {
                        // For passwords, MaxLength is raised to 20 for the echo and reset to 0
                        // afterwards. Once 20 characters are typed, only Backspace passes and
                        // other keys are swallowed.
                        ucDisplayOperador.MaxLength = 20;
                        if (ucDisplayOperador.DisplayPassword.Length < 20 || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodBackspace.Value))
                        {
                            FNC.BlockInput(false);
                            GBL.ExibirDigito(ucDisplayOperador, e, true, 0, true);
                            FNC.PosicionarCursor(ucDisplayOperador.pwdDisplayPassword, ucDisplayOperador.pwdDisplayPassword.Password.Length);
                        }
                        else
                        {
                            e.Handled = true;
                        }
                        ucDisplayOperador.MaxLength = 0;
                    }
                    FNC.BlockInput(false);
                }
                // A key tied to the TEF payment form flips the label between "Magnético/Chip" and
                // "Digitado", at step 1 only.
                if (AlternaLabelTipoCartao(e) && _etapas == 1)
                {
                    txtTipoCartao.Text = txtTipoCartao.Text.ToLower().Contains("chip") ? "Digitado" : "Magnético/Chip";
                    e.Handled = true;
                }
                //Bloqueia sinal positivo e negativo quando foca na tela TEF
                if (e.Key == Key.Subtract || e.Key == Key.OemMinus)
                    e.Handled = true;
                
            }
        }

        /// <summary>
        /// Returns true when the pressed key is one of the six payment keys whose form id equals
        /// bsPdv.IdFormaTef. It also returns true for the CodOutros key when none of the six is the
        /// TEF form. Exceptions while reading the settings are logged and give false.
        /// </summary>
        private static bool AlternaLabelTipoCartao(KeyEventArgs e)
        {
            var retorno = false;

            var tecla = GBL.ConvertKeyShort(e).ToInt32();

            try
            {
                if (bsPdv.Teclado.CodFormaPgto1 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto1 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodFormaPgto2 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto2 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodFormaPgto3 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto3 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodFormaPgto4 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto4 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodFormaPgto5 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto5 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodFormaPgto6 == tecla)
                {
                    retorno = bsPdv.Parametros.IdFormaPgto6 == bsPdv.IdFormaTef;
                }
                else if (bsPdv.Teclado.CodOutros == tecla)
                {
                    if (bsPdv.Parametros.IdFormaPgto1 != bsPdv.IdFormaTef && bsPdv.Parametros.IdFormaPgto2 != bsPdv.IdFormaTef && bsPdv.Parametros.IdFormaPgto3 != bsPdv.IdFormaTef
                        && bsPdv.Parametros.IdFormaPgto4 != bsPdv.IdFormaTef && bsPdv.Parametros.IdFormaPgto5 != bsPdv.IdFormaTef && bsPdv.Parametros.IdFormaPgto6 != bsPdv.IdFormaTef)
                    {
                        retorno = true;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("AlternaLabelTipoCartao: " + ex);
            }
            return retorno;
        }

        private void frmTef_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous GBL.TelaOwner is kept in TelaOwnerFocus before this form becomes the
            // owner; GBL.ClosingTela gets the saved value on close.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmTef;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            ucDisplayOperador.LayoutInputBarra();
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmTef_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse and key events all reset GBL.FrmMainREF.DescansoTela.Descanso to 0 while this
            // form is active.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmTef_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        /// <summary>
        /// Class handlers run before instance handlers of the same routed event, so
        /// GBL.PreviewKeyDown sees each key before any PreviewKeyDown handler attached to this
        /// window. Key-up is forwarded to the same method.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void ucDisplayOperador_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Marking the mouse-up as handled stops it from travelling further to the operator
            // display's own handlers.
            e.Handled = true;
        }
        #endregion
    }
}
