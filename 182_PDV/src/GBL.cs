/*
 * Static helpers shared by the point-of-sale windows. They force WPF repaints and pump the
 * dispatcher so the screen stays current during long work, and start the companion executables
 * found in the working directory. They also write window-style and colour settings into the
 * application's merged resource dictionaries, and show modal dialogs for messages, progress and
 * numeric or text input. Error lists of each device message type become "[code] - text" lines that
 * funnel into one ExibirTelaMsg overload, which builds an FrmMensagem on the owner window's
 * dispatcher. The PedeValor overloads fill in defaults until one packs them into a ParamPedeValor
 * whose valor is read back after the dialog closes, and the progress dialog held in
 * TelaProcessoExecucao is opened by ExibirTelaProcesso and closed by FechaTelaProcesso.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Controls;
using System.IO;
using PDV.UI.Forms;
using PDV.BL;
using PDV.DL;
using Draberix.Framework.Windows.Controls;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Framework.Core;
using Draberix.Automacao.ECF;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Leitor.Classes;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.SAT;
using PDV.UI.Helpers;
using PDV.UI.Helpers.Enumerates;
using System.Threading;
using Draberix.Automacao.TEF;
using System.Runtime.Remoting.Contexts;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
namespace PDV
{
    public static partial class GBL
    {
        #region Variáveis e Propriedades
        /// <summary>
        /// Aborted by ExibirTelaProcesso when FrmDesacansoREF is set and TelaDescansoAtiva is true,
        /// so it must hold a thread by then or that call fails with a NullReferenceException.
        /// </summary>
        public static Thread newWindowThread;
        public static DraberixTextInput TxtFocused;
        public static List<Classes.ItemPromocao> lstItensPromo;
        /// <summary>
        /// Set by ClosingTela to the window passed as telaOwnerFocus on every closing attempt,
        /// including attempts that end up cancelled.
        /// </summary>
        public static Window TelaOwner;
        public static PDV.BL.CadCliente Cliente { get; set; }
        public static PDV.BL.CadProdutoPesquisa ProdutoPesquisa { get; set; }
        public static Decimal ValorDesconto { get; set; }
        public const Boolean DebugaPdvSrv = true;
        #endregion
        #region Funções Comuns

        /// <summary>
        /// Renderiza a janela.
        /// </summary>
        public static void Repaint()
        {
            Repaint(FrmMainREF);
        }

        /// <summary>
        /// Lowering Opacity by 0.01 and restoring it invalidates the visual. The empty Invoke at
        /// Render priority then blocks until the dispatcher has processed queued work of Render
        /// priority or higher, so the change is drawn before the method returns. Example: opacity
        /// 1.0 goes to 0.99 and back to 1.0.
        /// </summary>
        public static void Repaint(Control dialogWindow)
        {
            double opacity = dialogWindow.Opacity;
            double dummyOpacityValue = opacity - .01;
            // An opacity of 0 would give -0.01, so the dummy value becomes 0.01: still different
            // from the original and still inside the 0 to 1 range.
            if (dummyOpacityValue < 0.0)
            {
                dummyOpacityValue = .01;
            }

            dialogWindow.Opacity = dummyOpacityValue;
            dialogWindow.Opacity = opacity;
            dialogWindow.Dispatcher.Invoke(
                    DispatcherPriority.Render,
                    new Action(() => { /* Metodo que não faz nada estilo método nulo */ }));
        }

        /// <summary>
        /// Applies the same opacity nudge and Render-priority flush first to the given window, then
        /// to the application's main window. Any exception is swallowed, so a repaint never
        /// interrupts the caller.
        /// </summary>
        public static void Repaint(Window dialogWindow)
        {
            try
            {
                double opacity = dialogWindow.Opacity;
                double dummyOpacityValue = opacity - .01;
                if (dummyOpacityValue < 0.0)
                {
                    dummyOpacityValue = .01;
                }

                dialogWindow.Opacity = dummyOpacityValue;
                dialogWindow.Opacity = opacity;
                dialogWindow.Dispatcher.Invoke(
                        DispatcherPriority.Render,
                        new Action(() => { /* Metodo que não faz nada estilo método nulo */ }));

                // If Application.Current is not an App, or it has no MainWindow, the null that
                // follows throws and is swallowed by the empty catch below.
                Window main = (Application.Current as App).MainWindow;
                opacity = main.Opacity;
                dummyOpacityValue = opacity - .01;
                if (dummyOpacityValue < 0.0)
                {
                    dummyOpacityValue = .01;
                }

                main.Opacity = dummyOpacityValue;
                main.Opacity = opacity;
                main.Dispatcher.Invoke(
                        DispatcherPriority.Render,
                        new Action(() => { /* Metodo que não faz nada estilo método nulo */ }));
            }
            catch { }
        }

        /// <summary>
        /// Carrega a barra de informações da tela principal.
        /// </summary>
        /// <param name="grid"></param>
        public static void CarregaBarraInfo(Grid grid)
        {
            // Only the grid's first child is considered. If it is not an UcBarraInfo nothing
            // happens, and Invoke runs the work on the grid's own dispatcher, so this may be
            // called from a worker thread. On an empty grid, Children[0] throws inside the
            // delegate, Invoke rethrows it here, and it goes to FNC.TratarErro.
            try
            {
                if (grid != null)
                {
                    UcBarraInfo barra = null;
                    grid.Dispatcher.Invoke(new Action
                        (() =>
                        {
                            barra = grid.Children[0] as UcBarraInfo;
                            if (barra != null)
                                barra.CarregarBarra();
                        }
                        ));
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Runs a nested message loop on the calling thread's dispatcher until the callback queued
        /// at Render priority sets Continue to false. Everything already queued at that priority or
        /// higher is processed first. It refreshes the screen only when called from the UI thread,
        /// because it uses that thread's dispatcher.
        /// </summary>
        public static void AllowUIToUpdate()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Render,
                                   new DispatcherOperationCallback(delegate (object parameter)
                                   {
                                       frame.Continue = false;
                                       return null;
                                   }
                                   ), null);
            // Blocks here, pumping messages, until the callback above has run.
            Dispatcher.PushFrame(frame);

        }

        /// <summary>
        /// Runs the action synchronously on the dispatcher of the window chosen by GetOwnerWindow.
        /// If that returns null, reading Dispatcher in the overload below throws a
        /// NullReferenceException.
        /// </summary>
        public static void AtualizarTela(Action action)
        {
            Window janela = GetOwnerWindow();
            AtualizarTela(janela, action);
        }

        public static void AtualizarTela(UIElement control, Action action)
        {
            // Dispatcher.Invoke waits for the action to finish, and exceptions thrown inside it
            // propagate back to the caller.
            control.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// With Alt held, WPF reports F4 in SystemKey rather than Key, so that is the property
        /// tested. Because Modifiers is compared with ==, only plain Alt+F4 is suppressed;
        /// Alt+Shift+F4 is not.
        /// </summary>
        public static void KeyDownTela(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.F4)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cancels any close while DialogResult has no value, so these windows close only through
        /// code that sets DialogResult. The sender must be a Window, otherwise janela is null and
        /// the HasValue check throws.
        /// </summary>
        public static void ClosingTela(object sender, System.ComponentModel.CancelEventArgs e, Window telaOwnerFocus)
        {
            TelaOwner = telaOwnerFocus;

            Window janela = sender as Window;
            if (!janela.DialogResult.HasValue)
                e.Cancel = true;
        }

        public static void ExecutaPdvArq()
        {
            ExecutaPdvArq("");
        }

        /// <summary>
        /// A null argument means the helper process was just started, and each open form's
        /// connection indicator refreshes itself through the parameterless Atualizar. Any non-null
        /// value, true or false alike, calls Atualizar(false). Forms whose reference is null are
        /// skipped and any error is swallowed.
        /// </summary>
        public static void AtualizarUcConexao(bool? conexaoOk)
        {
            try
            {
                if (!conexaoOk.HasValue)
                {
                    if (FrmVendaREF != null)
                        FrmVendaREF.ucConexaoServidor.Atualizar();
                    if (FrmPagamentoREF != null)
                        FrmPagamentoREF.ucConexaoServidor.Atualizar();
                }
                else
                {
                    if (FrmVendaREF != null)
                    {
                        FrmVendaREF.ucConexaoServidor.Atualizar(false);
                    }
                    if (FrmPagamentoREF != null)
                    {
                        FrmPagamentoREF.ucConexaoServidor.Atualizar(false);
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// Looks for pdv.srv.exe in the process's current directory, which can differ from the
        /// folder of the running executable. When the file exists it is started as a separate
        /// process and the indicators refresh; when it is missing they get Atualizar(false). If
        /// Process.Start throws, the error goes to FNC.TratarErro and no indicator is updated.
        /// </summary>
        public static void ExecutaPdvSrv()
        {
            try
            {
                String nomeExe = Directory.GetCurrentDirectory() + "\\pdv.srv.exe";
                if (System.IO.File.Exists(nomeExe))
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        Process.Start(nomeExe);
                    }
                    else
                    {
                        Process.Start(nomeExe);
                    }
                    AtualizarUcConexao(null);
                }
                else
                {
                    AtualizarUcConexao(false);
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Follows the same pattern for pdv.arq.exe, passing oArgumento as its command line. With a
        /// debugger attached the file must still exist on disk, but Arq.Program.Main runs in this
        /// process on the calling thread instead. The caller then waits for it to finish, and its
        /// exceptions land in the catch below.
        /// </summary>
        public static void ExecutaPdvArq(string oArgumento)
        {
            try
            {
                String nomeExe = Directory.GetCurrentDirectory() + "\\pdv.arq.exe";
                if (System.IO.File.Exists(nomeExe))
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        Arq.Program.Main(new[] { oArgumento });
                    }
                    else
                    {
                        Process.Start(nomeExe, oArgumento);
                    }
                    AtualizarUcConexao(null);
                }
                else
                {
                    AtualizarUcConexao(false);
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Marks every key as handled in the tunnelling preview phase while bsPdv.TecladoBloqueado
        /// is true, so no control in the window receives keystrokes.
        /// </summary>
        public static void PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (bsPdv.TecladoBloqueado)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only with a debugger attached, this replaces the EstiloJanela and ModoDimensao values in
        /// the dictionary loaded from /UI/Styles/Window.xaml with a normal border and a resizable
        /// mode. If that dictionary is not found, rdWindow is null, the indexer throws, and the
        /// error goes to FNC.TratarErro.
        /// </summary>
        public static void ConfigurarTela()
        {
            try
            {
                ResourceDictionary rdWindow = Application.Current.Resources.MergedDictionaries.FirstOrDefault(p => p.Source.ToString().Equals("/UI/Styles/Window.xaml"));
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    rdWindow["EstiloJanela"] = WindowStyle.SingleBorderWindow;
                    rdWindow["ModoDimensao"] = ResizeMode.CanResize;
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        public static void ConfigurarCorPadrao()
        {
            ConfigurarCor(CORWINDOWDEFAULT, CORCONTROLFILLDEFAULT, COROUTBOXDEFAULT, CORINBOXDEFAULT);
        }

        /// <summary>
        /// Each argument is an "R,G,B" text parsed by GetRGB, falling back to the matching default
        /// constant. Both gradient stops are taken from rgbFormulario, so the window background
        /// gets one colour at both stops. The component and text colours become solid brushes.
        /// Values are cast to Byte without a range check.
        /// </summary>
        public static void ConfigurarCor(object rgbFormulario, object rgbComponente, object rgbTexto1, object rgbTexto2)
        {
            try
            {
                int[] arrRGBFrmInit = GetRGB(rgbFormulario, CORWINDOWDEFAULT);
                int[] arrRGBFrmEnd = GetRGB(rgbFormulario, CORWINDOWDEFAULT);
                int[] arrRGBComponente = GetRGB(rgbComponente, CORCONTROLFILLDEFAULT);
                int[] arrRGBTexto1 = GetRGB(rgbTexto1, COROUTBOXDEFAULT);
                int[] arrRGBTexto2 = GetRGB(rgbTexto2, CORINBOXDEFAULT);

                Color corFormularioInit = Color.FromRgb(
                    (Byte)arrRGBFrmInit[0],
                    (Byte)arrRGBFrmInit[1],
                    (Byte)arrRGBFrmInit[2]);

                Color corFormularioEnd = Color.FromRgb(
                   (Byte)arrRGBFrmEnd[0],
                   (Byte)arrRGBFrmEnd[1],
                   (Byte)arrRGBFrmEnd[2]);

                Brush bgText1 = new SolidColorBrush(Color.FromRgb(
                    (Byte)arrRGBTexto1[0],
                    (Byte)arrRGBTexto1[1],
                    (Byte)arrRGBTexto1[2]));

                Brush bgText2 = new SolidColorBrush(Color.FromRgb(
                    (Byte)arrRGBTexto2[0],
                    (Byte)arrRGBTexto2[1],
                    (Byte)arrRGBTexto2[2]));

                Brush bgComponente = new SolidColorBrush(Color.FromRgb(
                    (Byte)arrRGBComponente[0],
                    (Byte)arrRGBComponente[1],
                    (Byte)arrRGBComponente[2]));

                // WindowBackground must be a LinearGradientBrush with at least two stops.
                // Otherwise a null or index exception reaches FNC.TratarErro before any of the
                // four resources below has been replaced.
                ResourceDictionary rdWindow = Application.Current.Resources.MergedDictionaries.FirstOrDefault(x => x.Source.ToString().Equals("/UI/Styles/Colors.xaml"));
                LinearGradientBrush windowBackground = rdWindow["WindowBackground"] as LinearGradientBrush;
                LinearGradientBrush colors = new LinearGradientBrush();

                double offset1 = windowBackground.GradientStops[0].Offset;
                double offset2 = windowBackground.GradientStops[1].Offset;
                // The new brush copies the current gradient's direction and stop offsets, so only
                // the colours change.
                colors.StartPoint = windowBackground.StartPoint;
                colors.EndPoint = windowBackground.EndPoint;

                colors.GradientStops.Add(new GradientStop(corFormularioInit, offset1));
                colors.GradientStops.Add(new GradientStop(corFormularioEnd, offset2));

                rdWindow["WindowBackground"] = colors;
                rdWindow["DisplayBackground"] = bgComponente;
                rdWindow["OutBoxForeground"] = bgText1;
                rdWindow["InBoxForeground"] = bgText2;

            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Splits the text on commas and converts each part with ToInt32, for example "255,128,0"
        /// gives [255,128,0]. Fewer than three parts leave the rest at 0, so "10,20" gives
        /// [10,20,0]. Empty text, a null corDB, more than three parts, or any conversion exception
        /// falls back to parsing corDefault.
        /// </summary>
        public static int[] GetRGB(object corDB, object corDefault)
        {
            int[] retorno = new int[3];

            try
            {
                // A null corDB throws on ToString here and takes the catch path, which gives the
                // same fallback as empty text.
                if (corDB.ToString() != "")
                {
                    string[] corAplicacaoDB = corDB.ToString().Split(',');
                    for (int i = 0; i < corAplicacaoDB.Length; i++)
                        retorno[i] = corAplicacaoDB[i].ToInt32();
                }
                else
                {
                    // The recursive call passes null as its default, so the fallback goes at most
                    // one level deep. With no default, empty text returns [0,0,0].
                    if (corDefault != null)
                        retorno = GetRGB(corDefault, null);
                }

                return retorno;
            }
            catch
            {
                // With a null corDefault, an array partly filled before the failure is returned as
                // it stands. For example, "1,2,3,4" gives [1,2,3] once the fourth index overflows.
                if (corDefault != null)
                    retorno = GetRGB(corDefault, null);

                return retorno;
            }
        }

        /// <summary>
        /// Runs VerificaConexaoSitef on a thread-pool thread through the delegate's BeginInvoke,
        /// while the modeless progress dialog shows "Conectando SiTef...". The finally block closes
        /// that dialog whether the check returns or throws.
        /// </summary>
        public static RetornoTEF ExibeTelaVerificacaoConexaoSitef()
        {
            RetornoTEF ret = null;
            try
            {
                // ret is captured by the closure and written on the worker thread. It is only read
                // after EndInvoke, once that thread has finished.
                Action asynch = new Action(() =>
                {
                    ret = bsPdv.TEFBLO.It_tef.VerificaConexaoSitef();
                });
                IAsyncResult ar = asynch.BeginInvoke(null, null);
                GBL.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<String>() { "Conectando SiTef..." });
                // Returns only after the background call has finished, keeping the dialog drawn
                // meanwhile. An exception from the call is rethrown here.
                while (!ar.AsyncWaitHandle.WaitOne(50)) { AllowUIToUpdate(); }
                asynch.EndInvoke(ar);
                return ret;
            }
            finally
            {
                GBL.FechaTelaProcesso();
            }
        }        

        /// <summary>
        /// Closes the tracked progress dialog and clears the field, then closes every FrmInfo still
        /// open in the application, including ones not held in TelaProcessoExecucao. Each Close is
        /// wrapped on its own, so one failure does not stop the others, and the method never
        /// throws.
        /// </summary>
        public static void FechaTelaProcesso()
        {
            try
            {
                if(TelaProcessoExecucao != null)
                {
                    TelaProcessoExecucao.Close();
                    TelaProcessoExecucao = null;
                }

                List<Window> lstWindow = Application.Current.Windows.ConvertTo<List<Window>>();
                List<Window> lista = lstWindow.FindAll(p => p is FrmInfo);
                foreach (Window w in lista)
                {
                    try
                    {
                        w.Close();
                    }
                    catch{}
                }
            }
            catch{
                
            }
        }

        public static void ExibirTelaProcesso(String titulo, List<String> msgs)
        {
            ExibirTelaProcesso(titulo, msgs, 0);
        }

        
        public static void ExibirTelaProcesso(string titulo, List<string> msgs, double time)
        {
            ExibirTelaProcesso(titulo, msgs, time, new Point(0, 0));
        }
        /// <summary>
        /// If the rest screen is active, it is left first: the sale form is marked as started, the
        /// flag is cleared, and newWindowThread is aborted. This needs FrmVendaREF and FrmMainREF
        /// to be set. Descanso is set to -1 on every call, and earlier progress dialogs are closed
        /// so only one is shown at a time.
        /// </summary>
        public static void ExibirTelaProcesso(string titulo, List<string> msgs, double time,Point point)
        {
            if (FrmDesacansoREF != null)
            {
                if (TelaDescansoAtiva)
                {
                    FrmVendaREF.PDVIniciado = true;
                    TelaDescansoAtiva = false;
                    FrmMainREF.DescansoTela.Descanso = -1;
                    newWindowThread.Abort();
                }
            }

            FrmMainREF.DescansoTela.Descanso = -1;
            FechaTelaProcesso();

            // This first FrmInfo only serves as the argument to GetOwnerWindow. It is replaced
            // below by the instance that is actually shown.
            TelaProcessoExecucao = new FrmInfo();
            Window w = GetOwnerWindow(TelaProcessoExecucao);

            // A single message is shown as it is. Otherwise each message is followed by
            // Environment.NewLine, so ["A","B"] becomes "A", newline, "B", newline. An empty list
            // gives an empty text.
            if (msgs.Count == 1)
            {
                TelaProcessoExecucao = new FrmInfo(titulo, msgs[0]);
            }
            else
            {
                StringBuilder sbMsgs = new StringBuilder();
                foreach (String m in msgs)
                {
                    sbMsgs.Append(m);
                    sbMsgs.Append(Environment.NewLine);
                }
                String msg = sbMsgs.ToString();
                TelaProcessoExecucao = new FrmInfo(titulo, msg);
            }

            if (w != null)
                TelaProcessoExecucao.Owner = w;
            
            // A manual position is used only when both coordinates are positive. The default
            // (0,0), or a point such as (0,50), keeps the window's own startup placement.
            if(point.X > 0 && point.Y > 0)
            {
                TelaProcessoExecucao.WindowStartupLocation = WindowStartupLocation.Manual;
                TelaProcessoExecucao.Left = point.X;
                TelaProcessoExecucao.Top = point.Y;
           }

            // With a positive time the dialog gets PermiteSair and Tempo and is shown modally, so
            // this call blocks until it closes. With time 0 it is shown modelessly and the method
            // returns at once, leaving the caller to call FechaTelaProcesso later.
            if (time > 0)
            {
                TelaProcessoExecucao.PermiteSair = true;
                TelaProcessoExecucao.Tempo = time;
                TelaProcessoExecucao.ExibirTime();
                TelaProcessoExecucao.ShowDialog();
            }
            else
            {
                TelaProcessoExecucao.Show();
            }
        }

        public static void ExibirTelaMsg(int cod1, int cod2)
        {
            ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, cod1, cod2);
        }

        /// <summary>
        /// The second code is -1. It goes through BsMsg.RetornaMensagem like any other code, and
        /// its result is shown as a second line.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, int codMsg1)
        {
            ExibirTelaMsg(titulo, codMsg1, -1);
        }

        /// <summary>
        /// Both codes are turned into text by BsMsg.RetornaMensagem and shown as two lines.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, int codMsg1, int codMsg2)
        {
            String msg1 = BL.BsMsg.RetornaMensagem(codMsg1);
            String msg2 = BL.BsMsg.RetornaMensagem(codMsg2);
            ExibirTelaMsg(titulo, msg1, msg2);
        }

        public static void ExibirTelaMsg(string titulo, string msg)
        {
            ExibirTelaMsg(titulo, new List<string> { msg });
        }

        public static void ExibirTelaMsg(string titulo, string msg1, string msg2)
        {
            List<string> msgs = new List<string>();
            msgs.Add(msg1);
            msgs.Add(msg2);
            ExibirTelaMsg(titulo, msgs);
        }

        /// <summary>
        /// Each error becomes "[Codigo] - Mensagem", for example code 12 gives "[12] - " followed
        /// by its text. An empty list is replaced by one fixed line, so this dialog is never blank.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, List<MensagemIF> erros)
        {
            List<String> msgs = new List<String>();
            if (erros.Count > 0)
            {
                for (int i = 0; i < erros.Count; i++)
                {
                    msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
                }
            }
            else
                msgs.Add("Mensagem de erro do ECF vazia.");

            ExibirTelaMsg(titulo, msgs);
        }

        /// <summary>
        /// Unlike the ECF overload, an empty list is not replaced by a fixed line here, so the
        /// dialog opens with empty text. The same holds for the other device overloads below.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, List<MensagemDual> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            ExibirTelaMsg(titulo, msgs);
        }
        public static void ExibirTelaMsg(string titulo, List<MensagemLTR> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            ExibirTelaMsg(titulo, msgs);
        }

        public static void ExibirTelaMsg(string titulo, List<MensagemTEC> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            ExibirTelaMsg(titulo, msgs);
        }

        public static void ExibirTelaMsg(string titulo, List<MensagemBP> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            ExibirTelaMsg(titulo, msgs);
        }

        public static void ExibirTelaMsg(string titulo, List<MensagemTEF> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            ExibirTelaMsg(titulo, msgs);
        }

        /// <summary>
        /// When the reduced keyboard is in use, bsPdv.TECBLO.MsgSAT is called before the dialog
        /// opens.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, List<MensagemSAT> erros)
        {
            List<String> msgs = new List<String>();
            for (int i = 0; i < erros.Count; i++)
            {
                msgs.Add("[" + erros[i].Codigo.ToString() + "] - " + erros[i].Mensagem);
            }
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.MsgSAT();
            }
            ExibirTelaMsg(titulo, msgs);
        }

        public static void ExibirTelaMsg(List<string> msgs)
        {
            ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, msgs);
        }

        public static void ExibirTelaMsg(string titulo, List<string> msgs)
        {
            ExibirTelaMsg(titulo, msgs, TextAlignment.Center);
        }

        /// <summary>
        /// Beeps, then builds and shows FrmMensagem modally inside AtualizarTela, so the work runs
        /// on the owner window's dispatcher. Callers on any thread therefore wait until the user
        /// closes it. Messages are joined the same way as in ExibirTelaProcesso, and any exception
        /// while showing is swallowed, so callers never see a failure here.
        /// </summary>
        public static void ExibirTelaMsg(string titulo, List<string> msgs, TextAlignment align)
        {
            FrmMensagem dialog = null;
            try
            {
                AtualizarTela(new Action(() =>
                {
                    FNC.Beep();
                    FNC.MessageBeep();


                    Window w = GetOwnerWindow();
                    if (msgs.Count == 1)
                    {
                        dialog = new FrmMensagem(titulo, msgs[0], false, TextAlignment.Center);
                    }
                    else
                    {
                        StringBuilder sbMsgs = new StringBuilder();
                        for(int i = 0; i < msgs.Count;i++)
                        {
                            String m = msgs[i];
                            sbMsgs.Append(m);
                            sbMsgs.Append(Environment.NewLine);
                        }
                        String msg = sbMsgs.ToString();
                        dialog = new FrmMensagem(titulo, msg, false, TextAlignment.Center);
                    }

                    if (w != null)
                        dialog.Owner = w;

                    dialog.ShowDialog();
                }));
            }
            catch (Exception ex)
            {
                if (bsPdv.Pdv.ItEcf == "EGGEN")
                {
                    if (ex is System.Windows.Markup.XamlParseException)
                    {
                        /* a tentativa de exibir a tela gera erro de codigo porem ela é exibida... estranho */
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a value starting at 0 with 2 decimals. A cancelled dialog also returns 0, so it
        /// cannot be told apart from an entered 0.
        /// </summary>
        public static Decimal PedeValor(String titulo, String subTitulo, String textoSolicitacao, String mensagem)
        {
            decimal ret = new decimal();
            PedeValor(titulo, ref ret, subTitulo, textoSolicitacao, mensagem);
            return ret;
        }

        /// <summary>
        /// Starts from the given valor with 0 decimals and NumberType.Void, and allows Esc and
        /// editing. A vlrMinPermitido of 0 or more also puts that start value into the input
        /// display.
        /// </summary>
        public static Decimal PedeValor(String titulo, String subTitulo, String textoSolicitacao, String mensagem, Boolean transparente, decimal valor, decimal vlrMinPermitido)
        {
            PedeValor(titulo, ref valor, 0, NumberType.Void, RoundingRule.AwayFromZero, true, vlrMinPermitido, true, false, subTitulo, textoSolicitacao, mensagem, transparente);
            return valor;
        }

        public static Decimal PedeValor(String titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, String subTitulo, String textoSolicitacao, String mensagem)
        {
            decimal ret = new decimal();
            PedeValor(titulo, ref ret, qtdCasaDecimal, nType, rule, subTitulo, textoSolicitacao, mensagem);
            return ret;
        }

        public static Decimal PedeValor(String titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, String subTitulo, String textoSolicitacao, String mensagem)
        {
            decimal ret = new decimal();
            PedeValor(titulo, ref ret, qtdCasaDecimal, nType, rule, permiteEsc, subTitulo, textoSolicitacao, mensagem);
            return ret;
        }

        public static Decimal PedeValor(String titulo, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, Decimal vlrMinPermitido, Boolean permiteAlterarVlr, bool permiteTroco, String subTitulo, String textoSolicitacao, String mensagem, Boolean transparente)
        {
            decimal ret = new decimal();
            PedeValor(titulo, ref ret, qtdCasaDecimal, nType, rule, permiteEsc, vlrMinPermitido, permiteAlterarVlr, permiteTroco, subTitulo, textoSolicitacao, mensagem, transparente);
            return ret;
        }

        /// <summary>
        /// Defaults: 2 decimals, NumberType.Number and AwayFromZero rounding. The overloads below
        /// add Esc not allowed, vlrMinPermitido -1 (so the start value is not loaded into the
        /// input), editing allowed, no change, and a non-transparent window.
        /// </summary>
        public static Boolean PedeValor(String titulo, ref decimal valor, String subTitulo, String textoSolicitacao, String mensagem)
        {
            return PedeValor(titulo, ref valor, 2, NumberType.Number, RoundingRule.AwayFromZero, subTitulo, textoSolicitacao, mensagem);
        }

        public static Boolean PedeValor(String titulo, ref decimal valor, int qtdCasaDecimal, NumberType nType, RoundingRule rule, String subTitulo, String textoSolicitacao, String mensagem)
        {
            return PedeValor(titulo, ref valor, qtdCasaDecimal, nType, rule, false, subTitulo, textoSolicitacao, mensagem);
        }

        public static Boolean PedeValor(String titulo, ref decimal valor, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, String subTitulo, String textoSolicitacao, String mensagem)
        {
            return PedeValor(titulo, ref valor, qtdCasaDecimal, nType, rule, permiteEsc, -1, true, false, subTitulo, textoSolicitacao, mensagem, false);
        }

        public static Boolean PedeValor(String titulo, ref decimal valor, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, Decimal vlrMinPermitido, Boolean permiteAlterarVlr, bool permiteTroco, String subTitulo, String textoSolicitacao, String mensagem)
        {
                return PedeValor(titulo, ref valor, qtdCasaDecimal, nType, rule, permiteEsc, vlrMinPermitido, permiteAlterarVlr, permiteTroco, subTitulo, textoSolicitacao, mensagem, false);
        }

        /// <summary>
        /// Packs the arguments into a ParamPedeValor. Its other fields, such as funcao, the
        /// left-side messages and TamanhoMaximo, keep their default values. After the dialog, valor
        /// is overwritten with param.valor, which is 0 when the dialog was cancelled.
        /// </summary>
        public static Boolean PedeValor(String titulo, ref decimal valor, int qtdCasaDecimal, NumberType nType, RoundingRule rule, bool permiteEsc, Decimal vlrMinPermitido, Boolean permiteAlterarVlr, bool permiteTroco,
            String subTitulo, String textoSolicitacao, String mensagem, Boolean transparente)
        {

            ParamPedeValor param = new ParamPedeValor();

            param.titulo = titulo;
            param.valor = valor;
            param.qtdCasaDecimal = qtdCasaDecimal;
            param.nType = nType;
            param.rule = rule;
            param.permiteEsc = permiteEsc;
            param.vlrMinPermitido = vlrMinPermitido;
            param.permiteAlterarVlr = permiteAlterarVlr;
            param.permiteTroco = permiteTroco;
            param.subTitulo = subTitulo;
            param.textoSolicitacao = textoSolicitacao;
            param.mensagem = mensagem;
            param.Transparente = transparente;

            bool retorno = PedeValor(param, "valor:", 2);

            valor = param.valor;
            return retorno;
        }

        /// <summary>
        /// Configures FrmPedeValor from the parameters and mirrors the prompt on bsPdv.TECBLO when
        /// that object exists. It then loads and preselects the start value, may lock editing, and
        /// shows the dialog modally. Subtitulo and QtdDecimais affect only the TECBLO text, not the
        /// dialog.
        /// </summary>
        public static Boolean PedeValor(ParamPedeValor paramPedeValor, string Subtitulo, int QtdDecimais)
        {
            decimal valor = new decimal();
            Boolean dialogResult = false;

            decimal vlrEntradaValor = paramPedeValor.valor;

            FrmPedeValor dialog = new FrmPedeValor(paramPedeValor.textoSolicitacao);
            dialog.PermiteEsc = paramPedeValor.permiteEsc;
            dialog.txtTitulo.Text = paramPedeValor.titulo;
            dialog.txtSubTitulo.Text = paramPedeValor.subTitulo;
            dialog.txtMensagem.Text = paramPedeValor.mensagem;
            dialog.funcao = paramPedeValor.funcao;
            dialog.TelaTransparente = paramPedeValor.Transparente;
            dialog.Msg1Esq = paramPedeValor.Msg1Esq;
            dialog.Msg2Esq = paramPedeValor.Msg2Esq;
            dialog.TituloMsg1Esq = paramPedeValor.Titulo1Esq;
            dialog.TituloMsg2Esq = paramPedeValor.Titulo2Esq;
            dialog.SetTransparentBackground();
            dialog.TamanhoMaximo = paramPedeValor.TamanhoMaximo;
                    
            Window w = GBL.GetOwnerWindow();

            string sTitulo = "";
            string sMensagem = "";

            if(bsPdv.TECBLO != null)
            { 
                // The title shown is subTitulo unless it is blank. The second line is empty when
                // the start value is 0 or -5, "Numero do cupom:" plus the value when
                // textoSolicitacao contains "número do cupom", and otherwise Subtitulo plus the
                // value formatted with QtdDecimais. Both strings must be non-null here, because
                // Trim and Contains are called on them.
                sTitulo = paramPedeValor.subTitulo.Trim() == "" ? paramPedeValor.titulo : paramPedeValor.subTitulo;
                sMensagem = (vlrEntradaValor == 0 || vlrEntradaValor == -5) ? "" : paramPedeValor.textoSolicitacao.Contains("número do cupom") ? "Numero do cupom:" + vlrEntradaValor.ToString() : Subtitulo + vlrEntradaValor.ToDecimalFormat(QtdDecimais);
                bsPdv.TECBLO.ExibirTexto(sTitulo, sMensagem);

                // With an empty second line, the cursor is placed at position (2, 0).
                if (sMensagem == "") bsPdv.TECBLO.PosicionarCursor(2, 0);
            }

            dialog.Configura(paramPedeValor.qtdCasaDecimal, paramPedeValor.nType, paramPedeValor.rule);
            dialog.VlrMinPermitido = paramPedeValor.vlrMinPermitido;

            // The start value is written into the input only when vlrMinPermitido is 0 or more. In
            // Number mode it is formatted with qtdCasaDecimal; in other modes it is shown as an
            // integer, and -5 leaves the input empty.
            if (paramPedeValor.vlrMinPermitido >= 0)
            {
                dialog.VrlEntrada = vlrEntradaValor;

                if (paramPedeValor.nType == NumberType.Number)
                {
                    dialog.ucDisplayPedeValor.DisplayInput = vlrEntradaValor.ToDecimalFormat(paramPedeValor.qtdCasaDecimal);
                }
                else
                {
                    if(vlrEntradaValor == -5) 
                        dialog.ucDisplayPedeValor.DisplayInput = "";
                    else
                        dialog.ucDisplayPedeValor.DisplayInput = vlrEntradaValor.ToInt32().ToString();
                }

                // Selecting the whole input means the first keystroke replaces the shown value
                // instead of appending to it.
                switch (dialog.ucDisplayPedeValor.DInputMode)
                {
                    case DisplayInputMode.Number:
                        dialog.ucDisplayPedeValor.txtNumberInput.SelectAll();
                        break;
                    case DisplayInputMode.Password:
                        dialog.ucDisplayPedeValor.txtDisplayInput.SelectAll();
                        break;
                    case DisplayInputMode.Date:
                        dialog.ucDisplayPedeValor.txtDisplayData.SelectAll();
                        break;
                }
            }

            // On the payment screen, when order payment forms are shown, an order was imported and
            // change is not allowed, editing is forced off. This overrides the caller's
            // permiteAlterarVlr and also changes it in the passed object.
            if (!GBL.FrmPagamentoREF.IsNull())
            {
                if (GBL.FrmPagamentoREF.exibeFormasPedido && !paramPedeValor.permiteTroco && bsPdv.VendaPdv.importouPedido)
                    paramPedeValor.permiteAlterarVlr = false;
            }

            dialog.ucDisplayPedeValor.txtDisplayInput.IsEnabled = paramPedeValor.permiteAlterarVlr;
            dialog.ucDisplayPedeValor.txtNumberInput.IsEnabled = paramPedeValor.permiteAlterarVlr;

            if (w != null)
                dialog.Owner = w;

            // ShowDialog returns a nullable bool and only true counts as confirmed. On cancel
            // valor stays 0, and that 0 replaces the start value in paramPedeValor.valor.
            dialogResult = dialog.ShowDialog() == true;
            if (dialogResult) 
                valor = dialog.Valor;

            paramPedeValor.valor = valor;
            return dialogResult;
        }

        /// <summary>
        /// Asks for text without allowing Esc, with an empty message and a non-transparent window.
        /// It returns the entered text.
        /// </summary>
        public static String PedeString(String titulo, String textoSolicitacao)
        {
            String ret = "";
            ret = PedeString(titulo, textoSolicitacao, false);
            return ret;
        }

        /// <summary>
        /// Allows Esc and passes bloquearTeclas to PedeStringR as the text-input handler.
        /// ValorRetorno is converted with AsString.
        /// </summary>
        public static String PedeString(String titulo, String textoSolicitacao, TextCompositionEventHandler bloquearTeclas)
        {
            RetornoPedeObjeto ret = PedeStringR(titulo, textoSolicitacao, true, "", "", null, bloquearTeclas);
            return ret.ValorRetorno.AsString();
        }

        public static String PedeString(String titulo, String textoSolicitacao, TextCompositionEventHandler bloquearTeclas, KeyEventHandler atalhos, List<LegendaAtalhos> legendas)
        {
            return PedeString(titulo, textoSolicitacao, "", bloquearTeclas, atalhos, legendas);
        }

        /// <summary>
        /// Allows Esc, and passes the shortcut-key handler and its legends along with the
        /// text-input handler.
        /// </summary>
        public static String PedeString(String titulo, String textoSolicitacao, String mensagem, TextCompositionEventHandler bloquearTeclas, KeyEventHandler atalhos, List<LegendaAtalhos> legendas)
        {
            RetornoPedeObjeto ret = PedeStringR(titulo, textoSolicitacao, true, mensagem, null, bloquearTeclas, atalhos, legendas, false);
            return ret.ValorRetorno.AsString();
        }

        public static String PedeString(String titulo, String textoSolicitacao, bool permiteEsc)
        {
            String ret = "";
            PedeString(titulo, ref ret, textoSolicitacao, "", permiteEsc, false);
            return ret;
        }

        /// <summary>
        /// Writes the returned text into valor whatever the dialog result is. The return value is
        /// the dialog's result.
        /// </summary>
        public static Boolean PedeString(String titulo, ref String valor, String textoSolicitacao, String mensagem, bool permiteEsc, Boolean transparente)
        {
            RetornoPedeObjeto ret = PedeStringR(titulo, textoSolicitacao, permiteEsc, mensagem, transparente);
            valor = ret.ValorRetorno.AsString();
            return ret.DialogResult;
        }
        #endregion
    }
}
