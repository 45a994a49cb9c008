/*
 * Runs the point-of-sale startup sequence behind a splash window with a progress bar and a list of
 * status lines. Loaded arms a one-shot 500 ms System.Timers.Timer, and its Elapsed handler runs
 * ProcessarInicializacao on a thread-pool thread, so every control update goes through
 * Dispatcher.Invoke. The sequence loads the configuration file (launching pdvconfig.exe while it
 * is missing), checks for an update package, connects the local and server databases, syncs the PC
 * clock and checks the license date. It then loads the PDV, parameter, keyboard and company
 * records, initializes the enabled devices and caches payment tables. Results are left in the
 * static bsPdv and GBL state, and setting DialogResult to true closes the splash.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ZENNETOR;

using PDV.BL;
using PDV.DL.Tabelas;

using Draberix.Automacao;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.TEF.Enumerados;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.Update.Properties;
using Draberix.Framework.Windows.Update;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmSplashScreen.xaml
    /// </summary>
    public partial class FrmSplashScreen : Window
    {

        /// <summary>
        /// Handed to GBL.ClosingTela when the window closes, as the window that should get focus
        /// back.
        /// </summary>
        public Window TelaOwnerFocus;
        #region Propriedades
        //Timer
        public System.Timers.Timer TimerInicio
        {
            // Returns the same field that IniciarAssincronamente arms. A timer assigned through
            // the setter before Loaded fires is the one that gets the Elapsed handler and is
            // stopped and disposed at the end of ProcessarInicializacao.
            get
            {
                return timerInicio;
            }
            set
            {
                timerInicio = value;
            }
        }
        //Qtd de Passos na progresso 
        private int qtdPassosBarProgresso = 8;

        //timerInicio
        private System.Timers.Timer timerInicio = new System.Timers.Timer(500);
        #endregion

        /// <summary>
        /// Construtor
        /// </summary>
        public FrmSplashScreen()
        {
            // The XAML controls must exist before Iniciar_UI writes to the progress bar and
            // labels. The startup work is hooked to Loaded rather than run here, so it only begins
            // once the window is on screen.
            InitializeComponent();

            // Insert code required on object creation below this point.
            this.Loaded += new RoutedEventHandler(frmSplashScreen_Loaded);

            //Iniciar componentes da tela.
            Iniciar_UI();
        }

        #region Métodos
        /// <summary>
        /// Registers this instance in GBL.FrmSplashREF so other code can reach the splash during
        /// startup, and fills the labels with whatever company data exists at construction time.
        /// </summary>
        private void Iniciar_UI()
        {
            //Inicializa barra de progresso
            prgCarregamento.Value = 0;

            //guarda instancia dessa tela na classe GBL.
            GBL.FrmSplashREF = this;

            //preenche label-tela-splash
            PreencherCamposSplash();
        }

        /// <summary>
        /// Called twice: once from the constructor, when bsPdv.Empresa may still be null, and again
        /// from CarregarDadosBdLocal after the company record is loaded. The second call comes from
        /// the timer thread, which is why the writes go through the window's dispatcher.
        /// </summary>
        private void PreencherCamposSplash()
        {
            frmSplashScreen.Dispatcher.Invoke(new System.Action(() =>
            {
                //Preenche os campos da tela
                lblEmpresaDesenvolvedora.Content = bsPdv.AssExe.Company;
                lblVersaoProduto.Content = "Versão " + bsPdv.AssFileVersion;
                lblNomeProduto.Content = bsPdv.AssExe.Product;
                txbDireitoAutoral.Text = bsPdv.AssExe.Copyright.FormatString(DateTime.Now.Year);

                // On the first call the company is usually not loaded yet, so the licensee label
                // stays empty until the second call fills it with the trimmed trade name.
                if (bsPdv.Empresa != null && bsPdv.Empresa.Fantasia != null)
                    lblEmpresaLicenciada.Content = "Sistema licenciado para " + bsPdv.Empresa.Fantasia.Trim();
                else
                    lblEmpresaLicenciada.Content = "";
            }));
        }
        /// <summary>
        /// Inicializa de forma assíncrona os processos de verificação de serviços instalados
        /// </summary>
        public void IniciarAssincronamente()
        {
            // AutoReset false makes the timer fire only once, so ProcessarInicializacao runs a
            // single time, 500 ms after this call, on a thread-pool thread and not on the UI
            // thread.
            timerInicio.AutoReset = false;
            timerInicio.Enabled = true;

            // Each call adds another Elapsed subscription. The window calls this method once, from
            // its Loaded handler.
            timerInicio.Elapsed += TimerInicio_OnTimeBeforeRefreshElapsed;

            timerInicio.Start();
        }

        /// <summary>
        /// Sends the given time to HoraCerta as text in the dd/MM/yyyy HH:mm:ss format. If that
        /// returns false or throws, message 17 is shown with 14.
        /// </summary>
        private static void AjustaHora(DateTime dataHora)
        {
            try
            {
                if (!DraberixW32.HoraCerta(dataHora.ToString("dd/MM/yyyy HH:mm:ss")))
                {
                    GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, 17, 14);
                }
            }
            catch
            {
                GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, 17, 14);
            }
        }

        /// <summary>
        /// Sets the local clock to the server's clock when the two differ by more than one minute
        /// in either direction. It is only called after the server database connection succeeds.
        /// Any exception goes to FNC.TratarErro and startup continues.
        /// </summary>
        public static void VerificarDataHoraPC()
        {
            try
            {
                double tolerancia_Min = 1.0;
                DateTime dataHora_Servidor = SystemTime.DataHoraServidor();
                DateTime dataHora_Pc = DateTime.Now;

                // The absolute difference in minutes is compared to the tolerance. For example,
                // server 10:00:00 and PC 10:02:30 give 2.5 > 1.0, so the clock is set; a 40-second
                // gap is left alone.
                TimeSpan timeResult = dataHora_Servidor.Subtract(dataHora_Pc);
                double resultado = Math.Abs(timeResult.TotalMinutes);

                if (resultado > tolerancia_Min)
                {
                    SystemTime.SYSTEMTIME stLocal;
                    stLocal = new SystemTime.SYSTEMTIME();
                    // GetLocalTime fills every field first, so wMilliseconds keeps the PC's
                    // current value while year through second are overwritten with the server's
                    // values.
                    NativeMethods.GetLocalTime(ref stLocal);
                    stLocal.wYear = (ushort)dataHora_Servidor.Year;
                    stLocal.wMonth = (ushort)dataHora_Servidor.Month;
                    stLocal.wDayOfWeek = (ushort)dataHora_Servidor.DayOfWeek;
                    stLocal.wDay = (ushort)dataHora_Servidor.Day;
                    stLocal.wHour = (ushort)dataHora_Servidor.Hour;
                    stLocal.wMinute = (ushort)dataHora_Servidor.Minute;
                    stLocal.wSecond = (ushort)dataHora_Servidor.Second;

                    // The decision below does not use this result. The clock is read again, and
                    // only a gap still over one minute after the attempt leads to message 17.
                    bool set =  NativeMethods.SetLocalTime(ref stLocal);



                    dataHora_Pc = DateTime.Now;
                    timeResult = dataHora_Servidor.Subtract(dataHora_Pc);
                    resultado = Math.Abs(timeResult.TotalMinutes);


                    if (resultado > tolerancia_Min)
                    {
                        GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, 17, 14);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Reads a license date from the legacy or local database and closes the application when
        /// it is too old. Any exception, such as an empty cad_empresa table on Rows[0], is only
        /// logged at the end, so startup then continues.
        /// </summary>
        public void VerificaInadimplencia()
        {
            bool execusaoDoBancoLocal = false;
            try
            {
                string dt_skv = "";
                string DT_ATUALIZACAO_VERSAO_INADIM = "";
                // The version-update date is read from the first row of cad_empresa. When it is
                // empty it is stamped with today's date, which starts the 15-day window checked
                // when no license date exists.
                string sqlDt_Inadim = "select DT_ATUALIZACAO_VERSAO_INADIM from cad_empresa ";
                var dtDt_Inadim = bsPdv.dbLocal.GetDataTable(sqlDt_Inadim);
                var dtDt_Inadim2 = dtDt_Inadim.Rows[0][0].ToString();
                if (string.IsNullOrEmpty(dtDt_Inadim2))
                {
                    DatabaseCommand db = new DatabaseCommand(bsPdv.dbLocal);
                    db.CommandText = "UPDATE CAD_EMPRESA SET  DT_ATUALIZACAO_VERSAO_INADIM = @DT_ATUALIZACAO_VERSAO_INADIM ";
                    db.Parameters["@DT_ATUALIZACAO_VERSAO_INADIM"] = DateTime.Now.Date;
                    db.ExecuteNonQuery();
                }
                // With the legacy database reachable, dt_skv is copied from its empresa table into
                // local cad_empresa. Otherwise both dt_skv and the stamped date are read from the
                // local copy, and the flag records that the local copy was used.
                if (FNC.TentarConectarDbLegacy(false))
                {
                    string sqlSkv = "select dt_skv from  empresa";
                    var dtSkv = bsPdv.dbLegacy.GetDataTable(sqlSkv);
                    dt_skv = dtSkv.Rows[0][0].ToString();
                    DatabaseCommand dbSkv = new DatabaseCommand(bsPdv.dbLocal);
                    dbSkv.CommandText = "update cad_empresa set dt_skv = @dt_skv";
                    dbSkv.Parameters["@dt_skv"] = dt_skv;
                    dbSkv.ExecuteNonQuery();
                }
                else
                {
                    // Only this branch fills DT_ATUALIZACAO_VERSAO_INADIM. On the legacy branch it
                    // stays an empty string.
                    string sqlSkv = "select dt_skv,DT_ATUALIZACAO_VERSAO_INADIM from  cad_empresa";
                    var dtSkv = bsPdv.dbLocal.GetDataTable(sqlSkv);
                    dt_skv = dtSkv.Rows[0][0].ToString();
                    DT_ATUALIZACAO_VERSAO_INADIM = dtSkv.Rows[0][1].ToString();
                    execusaoDoBancoLocal = true;
                }
                if (!string.IsNullOrEmpty(dt_skv.Trim()))
                {

                    // Characters at indexes 1, 2 and 3 each have 60 subtracted from their
                    // character code to give two-digit year, month and day. They are joined as
                    // yy/MM/dd and parsed with Convert.ToDateTime under the current culture. The
                    // character at index 0 is not used.
                    int ano = dt_skv[1] - 60;
                    int mes = dt_skv[2] - 60;
                    int dia = dt_skv[3] - 60;
                    DateTime data = Convert.ToDateTime(ano.ToString("00") + "/" + mes.ToString("00") + "/" + dia.ToString("00"));
                    // The application closes once 48 days have passed since the decoded date. For
                    // example, a decoded date of 1 March closes it from 18 April onward.
                    if (data.AddDays(48) <= DateTime.Now)
                    {
                        FNC.GravaLogAviso("Data da licença do SOLUS vencida a mais de 15 dias");
                        /*Caso a data da inadimplenccia seja 48 dias o sistema será fechado, caso contrario o sitema 
                         * estratégico ajuste o banco de dados e informará para qual data que deseja liberar
                         */
                        if (execusaoDoBancoLocal == true)
                        {
                            GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { "POR GENTILEZA, LIBERE A LICENÇA ATRAVES DO SGM/SGF E REABRA O PDV" });
                        }
                        else
                        {
                            GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { "POR GENTILEZA, LIBERE A LICENÇA ATRAVES DO SGM/SGF E REABRA O PDV" });
                        }
                        FNC.FecharAplicacao();
                    }
                    else
                    {
                        // Otherwise the due date is midnight one month after the decoded date.
                        // TimeSpan.Days truncates toward zero: decoded 10 January at 14:00 on 5
                        // February gives 4 days 10 hours, so 4, and the seven-day warning shows "4
                        // DIAS". Up to 24 hours on either side of the due midnight gives 0 and the
                        // "today" message. More than seven days left shows nothing.
                        DateTime nVencimento = data.AddMonths(1).Date;
                        int calcVencimento = (nVencimento - DateTime.Now).Days;
                        if (calcVencimento > 0 && calcVencimento <= 7)
                        {
                            GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { string.Format("A LICENÇA DO SISTEMA VENCERÁ EM {0} DIAS, ABRA O MODULO SGM OU SGF PARA EFETUAR A LIBERAÇÃO POR MAIS 30 DIAS.", calcVencimento) });
                        }
                        else if (calcVencimento == 0)
                        {
                            GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { "A LICENÇA DO SISTEMA VENCEU HOJE, ABRA O MODULO SGM OU SGF PARA EFETUAR A LIBERAÇÃO POR MAIS 30 DIAS." });
                        }
                        else if (calcVencimento < 0)
                        {
                            // A negative count is turned positive for the message. For example, -3
                            // becomes "VENCEU A 3 DIAS".
                            GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { string.Format("A LICENÇA DO SISTEMA VENCEU A {0} DIAS, ABRA O MODULO SGM OU SGF PARA EFETUAR A LIBERAÇÃO POR MAIS 30 DIAS.", (calcVencimento * -1)) });
                        }


                    }
                }
                else
                {
                    // With no license date at all, the application closes once 15 days have passed
                    // since the stamped update date.
                    if (DT_ATUALIZACAO_VERSAO_INADIM.ToDateTime().AddDays(15) <= DateTime.Now)
                    {
                        FNC.GravaLogAviso("Data da licença do SOLUS vencida a mais de 15 dias");
                        GBL.ExibirTelaMsg("ATENÇÃO", new List<string> { "POR GENTILEZA, LIBERE A LICENÇA ATRAVES DO SGM/SGF E REABRA O PDV" });
                        FNC.FecharAplicacao();
                    }
                }
            }
            catch (Exception ex)
            {
                // Both the check and any closing are skipped on an exception. Only a warning with
                // the exception text is written.
                FNC.GravaLogAviso("Erro ao validar licença SOLLUS EXCEÇÃO :" + ex.ToString());
            }
        }

        /// <summary>
        /// Adiciona uma mensagem na lista de processos executados.
        /// Aqui fixo qtde de caracteres na linha da mensagem
        /// </summary>
        /// <param name="codigo"></param>
        public void AdicionarMensagemLista(int codigo)
        {
            // Appends a status line whose text comes from BsMsg.RetornaMensagem for the code, with
            // the item width fixed at 400, and scrolls to it. Invoke is synchronous, so lines
            // appear in call order even though the caller runs on the timer thread.
            frmSplashScreen.Dispatcher.Invoke(new System.Action(() =>
            {
                ListBoxItem item = new ListBoxItem();
                item.Width = 400;
                item.Content = BsMsg.RetornaMensagem(codigo);

                lstInicializacao.Items.Add(item);
                lstInicializacao.ScrollIntoView(item);
            }));
        }

        /// <summary>
        /// Overwrites the last status line instead of adding one. CarregarDrivers uses it so each
        /// device step replaces the previous device line.
        /// </summary>
        public void TrocaMensagemLista(int codigo)
        {
            try
            {
                // Dispatcher.Invoke passes exceptions back to the caller, so an empty list (index
                // -1) or any other failure in the lambda ends in the empty catch below and the
                // line is left unchanged.
                frmSplashScreen.Dispatcher.Invoke(new System.Action(() =>
                {
                    // _fpreset is called before the new item is built, resetting the
                    // floating-point state on the UI thread.
                    FloatingPointReset._fpreset();
                    ListBoxItem item = new ListBoxItem();
                    item.Width = 400;
                    item.Content = BsMsg.RetornaMensagem(codigo);
                    lstInicializacao.Items[lstInicializacao.Items.Count - 1] = item;
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Atualiza a barra de progresso da tela
        /// </summary>
        /// <param name="valor">Valor a atualizar</param>
        private void AtualizarBarraPrg(double valor)
        {
            // Sets the bar value and a label with the value converted by ToInt16. Below 100 the
            // label is prefixed with "Aguarde... ", and at 100 or above only the percentage shows.
            frmSplashScreen.Dispatcher.Invoke(new System.Action(() =>
            {
                prgCarregamento.Value = valor;
                string porcento = string.Format("{0} %", valor.ToInt16());
                if (valor < 100)
                {
                    lblBarraPrg.Content = "Aguarde... " + porcento;
                }
                else
                {
                    lblBarraPrg.Content = porcento;
                }
            }));
        }

        /// <summary>
        /// Soma o passo atual e atualiza a barra de progresso exibida na tela.
        /// </summary>
        private void SomarBarraPrg()
        {
            //Total percentual
            double centesimoBarra = 100 / qtdPassosBarProgresso;
            //Trunca duas casas decimais
            centesimoBarra = centesimoBarra.Truncate(2);

            // 100 / qtdPassosBarProgresso is integer division: 100 / 8 = 12, so Truncate(2) leaves
            // 12.0. The eight calls in ProcessarInicializacao bring the bar to 96, and the final
            // AtualizarBarraPrg(100) sets it to 100.
            var total = 0.0;
            // The current value is read through the progress bar's dispatcher because this runs on
            // the timer thread. The new total is then written by a second, separate dispatcher
            // call in AtualizarBarraPrg.
            prgCarregamento.Dispatcher.Invoke(new System.Action(() =>
            {
                total = prgCarregamento.Value + centesimoBarra;
            }));

            //Atualizar campo de barra progresso
            AtualizarBarraPrg(total);
        }

        #region Drivers
        /// <summary>
        /// Inicializa o ECF e confere seus parâmetros com os do PDV.
        /// </summary>
        private bool CarregarDriversEcf()
        {
            // Returns true only when the fiscal printer answers, its serial number is linked to
            // this PDV and its IAT and decimal settings agree with the PDV parameters. A false
            // result makes CarregarDrivers return false, and ProcessarInicializacao then closes
            // the application.
            string[] formasPagtoEcf = null;
            bool carregado = false;
            Draberix.Automacao.ECF.RetornoIF retIF1 = null;
            try
            {
                // ComunicaECF runs on a thread-pool thread through delegate BeginInvoke. This
                // thread waits in EndInvoke until the call ends, and the finally always closes the
                // process screen.
                Action a = () => retIF1 = FNC.ComunicaECF();
                a.EndInvoke(a.BeginInvoke(null, null));
            }
            finally
            {
                GBL.FechaTelaProcesso();
            }

            // A Retorno.Codigo of 1 is treated as success here and in the other device methods of
            // this window.
            if (retIF1.Retorno.Codigo == 1)
            {
                Draberix.Automacao.ECF.InformacaoIF info = null;
                // The device information read here is stored in ECFBLO.InfoEcf and is used for the
                // serial check and the mismatch message below.
                retIF1 = bsPdv.ECFBLO.It_ecf.LeInformacaoIF(out info);

                #region Parametros Comuns - IAT, Decimais

                if (retIF1.Retorno.Codigo == 1)
                {
                    //informa que ECF foi inicializado na splashscreen
                    bsPdv.ECFBLO.InfoEcf = info;

                    bool NumSerieOK = FNC.VerificaNumSerieEcf();
                    if (NumSerieOK)
                    {
                        String msg = "";
                        bool IATOk = false;
                        // For the DRFRECF, SWCVECF and SIMUECF drivers, the PDV's IAT rule is
                        // written into the device configuration (T for Trunca, A otherwise), so
                        // IAT always passes. Any other driver must already hold the matching
                        // value.
                        if ((bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Daruma.DRFRECF) || (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Sweda.SWCVECF) || bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Simulador.SIMUECF)
                        {
                            IATOk = true;
                            if (bsPdv.SYS_REGRA_IAT == Draberix.Solus.GB.EnmIAT_SYS.Trunca)
                                bsPdv.ECFBLO.It_ecf.Configuracao.Iat = Draberix.Automacao.ECF.IAT_IF.T;
                            else //técnico equivalente
                                bsPdv.ECFBLO.It_ecf.Configuracao.Iat = Draberix.Automacao.ECF.IAT_IF.A;
                        }
                        else
                        {
                            if (bsPdv.SYS_REGRA_IAT == Draberix.Solus.GB.EnmIAT_SYS.Trunca)
                            {
                                IATOk = (bsPdv.ECFBLO.It_ecf.Configuracao.Iat == Draberix.Automacao.ECF.IAT_IF.T);
                            }
                            else //técnico equivalente
                            {
                                IATOk = (bsPdv.ECFBLO.It_ecf.Configuracao.Iat == Draberix.Automacao.ECF.IAT_IF.A);
                            }
                        }

                        bool DecQtdeOK = true;
                        // Quantity decimals: for EGFRECF the PDV value is written to the device;
                        // for SIMUECF the PDV takes the device's value; any other driver must
                        // already match.
                        if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Elgin.EGFRECF)
                        {
                            //Elgin - ou ajusta configuração do ECF ou do PDV
                            bsPdv.ECFBLO.It_ecf.Configuracao.NumDecQtde = bsPdv.SYS_NUM_DEC_QTDE.ToInt16();
                        }
                        else if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Simulador.SIMUECF)
                        {
                            //simulador - ou ajusta configuração do ECF ou do PDV
                            bsPdv.SYS_NUM_DEC_QTDE = bsPdv.ECFBLO.It_ecf.Configuracao.NumDecQtde;
                            DecQtdeOK = true;
                        }
                        else
                        {
                            DecQtdeOK = (bsPdv.SYS_NUM_DEC_QTDE == bsPdv.ECFBLO.It_ecf.Configuracao.NumDecQtde);
                        }

                        bool DecVlrOK = true;
                        // Value decimals: for both EGFRECF and SIMUECF the PDV value is written to
                        // the device; any other driver must already match.
                        if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Elgin.EGFRECF)
                        {
                            //Elgin 
                            bsPdv.ECFBLO.It_ecf.Configuracao.NumDecVlr = bsPdv.SYS_NUM_DEC_VLR.ToInt16();
                        }
                        else if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Simulador.SIMUECF)
                        {
                            //simulador - ou ajusta configuração do ECF ou do PDV
                            bsPdv.ECFBLO.It_ecf.Configuracao.NumDecVlr = bsPdv.SYS_NUM_DEC_VLR.ToInt16();
                            DecVlrOK = true;
                        }
                        else
                        {
                            DecVlrOK = (bsPdv.SYS_NUM_DEC_VLR == bsPdv.ECFBLO.It_ecf.Configuracao.NumDecVlr);
                        }

                        // A single mismatch shows a left-aligned PDV-versus-ECF table and returns
                        // false, before the payment forms are read or the configuration is saved.
                        if (!IATOk || !DecQtdeOK || !DecVlrOK)
                        {
                            string IAT_EQUIPAMENTO = bsPdv.ECFBLO.It_ecf.Configuracao.Iat.ToString();
                            string DECQTD_EQUIPAMENTO = bsPdv.ECFBLO.It_ecf.Configuracao.NumDecQtde.ToString();
                            string DECVLR_EQUIPAMENTO = bsPdv.ECFBLO.It_ecf.Configuracao.NumDecVlr.ToString();

                            msg = "Diferença nos parâmetros:".FillToLeft(' ', 25) + Environment.NewLine + Environment.NewLine;
                            msg += "PDV        ECF".FillToLeft(' ', 30) + Environment.NewLine;
                            // Only the first letter of each IAT name is compared on screen. For
                            // example, Trunca on the PDV and T on the device both show as "T".
                            msg += "IAT       : " + bsPdv.SYS_REGRA_IAT.ToString().GetLeft(1).FillToLeft(' ', 2) + IAT_EQUIPAMENTO.GetLeft(1).FillToLeft(' ', 13) + Environment.NewLine;
                            msg += "Dec Qtd: " + bsPdv.SYS_NUM_DEC_QTDE.ToString().FillToLeft(' ', 2) + DECQTD_EQUIPAMENTO.FillToLeft(' ', 13) + Environment.NewLine;   //registrar o resultado             
                            msg += "Dec Vlr:  " + bsPdv.SYS_NUM_DEC_VLR.ToString().FillToLeft(' ', 2) + DECVLR_EQUIPAMENTO.FillToLeft(' ', 13);

                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { msg }, System.Windows.TextAlignment.Left);
                            return false;
                        }

                        // Totalizador que indica se um PDV deverá utilizar Recarga
                        // Serão apresentados os botões 2 dígitos a partir do parâmetro USA_ELSAVO 
                        // e se o Totalizador (2003) existir na POZAREA da ultima Z do ECF

                        if (bsPdv.Pdv.UsaElsaVo && FNC.VerificaTotalizadorECF("recarga") == false)
                        {
                            // The recharge buttons are hidden when the PDV is flagged to use them
                            // but FNC.VerificaTotalizadorECF finds no "recarga" totalizer.
                            bsPdv.exibirRecarga = false;
                        }

                        #endregion


                        #region Cadastro de Formas de Pagto do ECF
                        // The payment forms are stored on ECFBLO even when empty. An empty or null
                        // list only shows a message and logs the errors; loading still counts as
                        // successful.
                        retIF1 = bsPdv.ECFBLO.It_ecf.LeCadastroFormasPagto(out formasPagtoEcf);
                        bsPdv.ECFBLO.formasPagtoEcf = formasPagtoEcf;
                        if (formasPagtoEcf.IsNullOrEmpty())
                        {
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { " Erro ao carregar formas de pagamento do ECF" });
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LeCadastroFormasPagto", retIF1.Erros);
                        }

                        carregado = true;

                        //Configuração de gaveta
                        bsPdv.ECFBLO.It_ecf.Configuracao.ModoGaveta = (bsPdv.Pdv.TipoGaveta.ToString() == "0") ? "0" : "1"; //0 e 2  - Fechada / 1 - Baixo / Cima - 3
                        // Salvar persists the device configuration, including the IAT and decimal
                        // values written above and the drawer mode, which is "0" when TipoGaveta
                        // is 0 and "1" for any other value.
                        bsPdv.ECFBLO.It_ecf.Configuracao.Salvar();
                        // The time of the last Z reduction is cached in bsPdv.dtHoraRZ once the
                        // printer is confirmed.
                        bsPdv.dtHoraRZ = bsPdv.DataHoraUltimaRZ();

                    }
                    else
                    {
                        // On a serial mismatch, carregado stays false, so the method returns false
                        // after this message.
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { "O número de série do ECF não está vinculado para uso neste PDV." + Environment.NewLine + "ECF: " + info.NumFabricacao + Environment.NewLine + "PDV: " + bsPdv.Pdv.NumSerieEcf });
                    }
                }
                else
                {
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LeInformacaoIF", retIF1.Erros);
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIF1.Erros);
                }
                #endregion
            }
            else
            {
                // When initialization fails, each error with code 258 gets its own message with
                // the configured ECF port appended. The full error list is shown only when no
                // error had that code.
                bool emitemsg = true;
                for (int i = 0; i < retIF1.Erros.Count; i++)
                {
                    if (retIF1.Erros[i].Codigo == 258)
                    {
                        emitemsg = false;
                        string erromsg = retIF1.Erros[i].Mensagem + Environment.NewLine + " Porta: " + bsPdv.Pdv.PortaEcf;
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { erromsg });
                    }
                }
                if (emitemsg)
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIF1.Erros);
                }
            }

            return carregado;
        }
        /// <summary>
        /// Carrega os dados do TEF do banco de dados.
        /// </summary>
        private bool CarregarDriversTef()
        {
            // Always returns true (or throws). TEF failures below only show messages and write
            // logs, so they never stop startup.
            bool carregado = true;
            FNC.ComunicaTef();

            System.Collections.Generic.IEnumerable<cad_tef> teff = bsPdv.PDVDAO.CarregaCadTef();

            if (teff != null && teff.Count() > 0)
            {
                IEnumerable<PDV.DL.Tabelas.cad_tef> listaTef = null;
                // With IdTef null or 0 every cad_tef row qualifies and the first one is used;
                // otherwise only the row with that id. No matching row shows message 115.
                if (bsPdv.Parametros.IdTef.IsNull() || bsPdv.Parametros.IdTef == 0)
                {
                    listaTef = from tef in teff.Cast<PDV.DL.Tabelas.cad_tef>() select tef;
                }
                else
                {
                    listaTef = teff.Cast<PDV.DL.Tabelas.cad_tef>().Where(tef => tef.id_tef == bsPdv.Parametros.IdTef);
                }



                if (listaTef.Count() > 0)
                {
                    bsPdv.Tef = FNC.Converte(listaTef.First());

                    Draberix.Automacao.TEF.Classes.ConfiguracaoTEF ctef = ConfiguraClassTEF();

                    string ip = bsPdv.Tef.ServidorIp;
                    int loja = bsPdv.Tef.CodLoja.ToInt32();
                    // The address is "SP" plus the PDV code padded to six digits, keeping the
                    // rightmost six. For example, 42 gives "SP000042" and 1234567 gives
                    // "SP234567".
                    string endereco = ("SP" + bsPdv.Pdv.CodPdv.ToInt32().ToString("000000").Trim().GetRight(6));
                    RetornoTEF retTef = bsPdv.TEFBLO.It_tef.ConfiguraTef(ip, loja.ToString(), endereco, ctef);

                    if (!(retTef.Retorno.Codigo == 1))
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retTef.Erros);
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.ConfiguraTef", retTef.Erros);
                    }

                    try
                    {
                        // Errors with code 26 get a message with the pinpad port appended. Other
                        // errors are shown as a list, and all are logged.
                        RetornoTEF retornoPinpad = bsPdv.TEFBLO.It_tef.VerificaPresencaPinPad();
                        if (!(retornoPinpad.Retorno.Codigo == 1))
                        {
                            var emitemsg = true;
                            for (int i = 0; i < retornoPinpad.Erros.Count; i++)
                            {
                                if (retornoPinpad.Erros[i].Codigo == 26)
                                {
                                    emitemsg = false;
                                    string erromsg = retornoPinpad.Erros[i].Mensagem + Environment.NewLine + "Porta: " + bsPdv.Pdv.PortaPinpad;
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, new List<string> { erromsg });
                                }
                            }
                            if (emitemsg)
                            {
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retornoPinpad.Erros);
                            }
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.VerificaPresencaPinPad", retornoPinpad.Erros);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The process screen is closed even when the pinpad check throws; the
                        // exception still propagates to ProcessarInicializacao.
                        GBL.FechaTelaProcesso();
                    }

                    // Pending transactions are resolved before the connection check, and even when
                    // ConfiguraTef failed.
                    VerificarTransPendenteTEF();

                    if (retTef.Retorno.Codigo == 1)
                    {
                        RetornoTEF retorno = null;
                        try
                        {
                            // Same blocking pattern as the printer: the check runs on a
                            // thread-pool thread while this thread waits in EndInvoke.
                            Action b = () => retorno = bsPdv.TEFBLO.It_tef.VerificaConexaoSitef();
                            b.EndInvoke(b.BeginInvoke(null, null));
                        }
                        finally
                        {
                            GBL.FechaTelaProcesso();
                        }
                        // The connection check runs only when ConfiguraTef succeeded, so retorno
                        // is only read on that path.
                        if (!(retorno.Retorno.Codigo == 1))
                        {
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retorno.Erros);
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.VerificaConexaoSitef", retorno.Erros);
                        }
                    }

                }
                else
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 115);
                }
            }
            else
            {
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 115);
            }

            return carregado;
        }

        /// <summary>
        /// Takes the most recent non-cancelled sale from the CF or CNF tables and resolves any TEF
        /// transaction left pending for its coo. Pending transactions are confirmed when the sale
        /// is closed and cancelled when it is not or when the sale had no TEF payment. Does nothing
        /// when no sale exists.
        /// </summary>
        private static void VerificarTransPendenteTEF()
        {
            var join1 = ValidaTabelaVendaCfCnf();

            if (join1 != null && join1.Rows.Count > 0)
            {
                var coo = join1.GetCell<int>("coo");

                // The tef column comes from the left-joined payment table, whose join only matches
                // rows with tef = 1, so it marks a sale paid through TEF.
                if (join1.Rows.GetCell<bool>("tef"))
                {
                    // For a TEF sale, the stored transaction time is used for the lookup. A sale
                    // without TEF uses its movement date instead.
                    DateTime data = join1.GetCell<DateTime>("tef_datahora_transacao");
                    var retorno = bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes(data, Convert.ToInt64(coo), out int retornoQtdePendente);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        if (retornoQtdePendente > 0)
                        {
                            // Only a closed sale is confirmed, and the operator is then asked to
                            // reprint. An open sale's pending transaction is cancelled.
                            if (join1.GetCell<bool>("encerrado"))
                            {
                                ConfirmaTransPendenteTef(coo, data, join1);
                            }
                            else
                            {
                                CancelaTransPendenteTef(coo, data);
                            }
                        }
                    }
                    else
                    {
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes", retorno.Erros);
                    }
                }
                else
                {
                    DateTime data = join1.GetCell<DateTime>("data_movto");
                    var retorno = bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes(data, Convert.ToInt64(coo), out int retornoQtdePendente);

                    if (retorno.Retorno.Codigo == 1)
                    {
                        if (retornoQtdePendente > 0)
                        {
                            CancelaTransPendenteTef(coo, data);
                        }
                    }
                    else
                    {
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.RetornaTransacoesPendentes", retorno.Erros);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the latest non-cancelled CF or CNF sale, each left-joined to its TEF payment
        /// rows, so a sale with several TEF payments yields several rows. Returns an empty table,
        /// not null, when neither has rows or when a query throws.
        /// </summary>
        private static System.Data.DataTable ValidaTabelaVendaCfCnf()
        {
            DataTable dt = new DataTable();

            try
            {
                string sql = "select * from pdv_venda_cf cf left join pdv_venda_cf_pgto pgto on pgto.id_pdv_venda_cf = cf.id_pdv_venda_cf and pgto.tef = 1 " +
                                "where cf.id_pdv_venda_cf = (select max(id_pdv_venda_cf ) from pdv_venda_cf where cancelado = 0)";
                var dt1 = bsPdv.dbLocal.GetDataTable(sql);

                sql = "select * from pdv_venda_cnf cnf left join pdv_venda_cnf_pgto pgtoCnf on pgtoCnf.id_pdv_venda_cnf = cnf.id_pdv_venda_cnf and pgtoCnf.tef = 1 " +
                                "where cnf.id_pdv_venda_cnf = (select max(id_pdv_venda_cnf ) from pdv_venda_cnf where cancelado = 0)";
                var dt2 = bsPdv.dbLocal.GetDataTable(sql);

                if (dt1 != null && dt1.Rows.Count > 0 && dt2 != null && dt2.Rows.Count > 0)
                {
                    // When both exist, the later DATAHORA_INSERCAO wins. Equal times pick the CNF
                    // sale.
                    if (dt1.GetCell<DateTime>("DATAHORA_INSERCAO") > dt2.GetCell<DateTime>("DATAHORA_INSERCAO"))
                        dt = dt1;
                    else
                        dt = dt2;
                }
                else if (dt1 != null && dt1.Rows.Count > 0)
                {
                    dt = dt1;
                }
                else if (dt2 != null && dt2.Rows.Count > 0)
                {
                    dt = dt2;
                }

            }
            catch
            {
            }

            return dt;
        }
        /// <summary>
        /// Carrega os dados do Teclado do banco de dados.
        /// </summary>
        private bool CarregarDriversTeclado()
        {
            // Returns false only when the reduced keyboard is in use and ComunicaTeclado does not
            // return 1. The process screen is closed on every path.
            bool carregado = true;
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    var retTecl = FNC.ComunicaTeclado();
                    if (!(retTecl.Retorno.Codigo == 1))
                    {
                        carregado = false;
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TECLADO, retTecl.Erros);
                        FNC.GravaLogInfo("Erro na função FNC.ComunicaTeclado() ", retTecl.Erros);
                    }
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                GBL.FechaTelaProcesso();
            }
            return carregado;
        }

        /// <summary>
        /// Carrega os dados da Dual do banco de dados.
        /// </summary>
        private bool CarregarDriversDual()
        {
            // Returns false when the DUAL is not enabled or communication fails. CarregarDrivers
            // only lets that result stop startup when SAT or NFCe is in use.
            bool carregado = false;
            if (bsPdv.Pdv.UsaDual)
            {
                try
                {
                    var retDual = FNC.ComunicaDual();
                    bool emitemsg = true;
                    if (!(retDual.Retorno.Codigo == 1))
                    {

                        // Errors with code 35 each get a message with the DUAL port appended and
                        // are logged. Only when none matched is the full list shown.
                        for (int i = 0; i < retDual.Erros.Count; i++)
                        {
                            if (retDual.Erros[i].Codigo == 35)
                            {
                                emitemsg = false;
                                string erromsg = retDual.Erros[i].Mensagem + Environment.NewLine + "Porta: " + bsPdv.Pdv.PortaDual;
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, new List<string> { erromsg });
                                FNC.GravaLogInfo("Erro na função FNC.ComunicaDual()", retDual.Erros);
                            }
                        }
                        if (emitemsg)
                        {
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, retDual.Erros);

                            // When the first error has code 130 the application is closed right
                            // after the list is shown.
                            if(retDual.Erros[0].Codigo == 130)
                                FNC.FecharAplicacao();
                        }
                        
                    }
                    else
                    {
                        carregado = true;

                        //Configuração de gaveta - somente para DR Gênesis
                        if (bsPdv.Pdv.ItDual.ToUpper().Equals("DRGEN") || (bsPdv.Pdv.ItDual.ToUpper().Contains("BMMP") && !bsPdv.Pdv.ItDual.ToUpper().Contains("BMMP2500") && !bsPdv.Pdv.ItDual.ToUpper().Contains("BMMP4200")))
                        {
                            // The drawer mode is written only for DRGEN or for models containing
                            // BMMP other than BMMP2500 and BMMP4200. For example, BMMP4000
                            // qualifies and BMMP2500 does not. The mode is "0" when TipoGaveta is
                            // 0 and "1" otherwise.
                            bsPdv.DUALBLO.It_ecnf.Configuracao.ModoGaveta = (bsPdv.Pdv.TipoGaveta.ToString() == "0") ? "0" : "1"; //0 e 2  - Fechada / 1 - Baixo / Cima - 3
                            bsPdv.DUALBLO.It_ecnf.Configuracao.Salvar();
                        }

                        // Runs only after communication returned 1.
                        FNC.executaComandoPdvDual();
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    GBL.FechaTelaProcesso();
                }
            }
            return carregado;
        }

        /// <summary>
        /// Carrega os dados do Leitor do banco de dados.
        /// </summary>
        private bool CarregarDriverLeitor()
        {
            // Always returns true. A failure with code 6 adds the reader port to its message;
            // other failures show the list. Nothing here is logged.
            bool carregado = true;
            if (bsPdv.Pdv.UsaLeitor)
            {
                try
                {
                    var retLeitor = FNC.ComunicaLeitor();
                    bool emitemsg = true;
                    if (!(retLeitor.Retorno.Codigo == 1))
                    {
                        for (int i = 0; i < retLeitor.Erros.Count; i++)
                        {
                            if (retLeitor.Erros[i].Codigo == 6)
                            {
                                emitemsg = false;
                                string erromsg = retLeitor.Erros[i].Mensagem + Environment.NewLine + "Porta: " + bsPdv.Pdv.PortaLeitor;
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_LEITOR, new List<string> { erromsg });
                            }
                        }
                        if (emitemsg)
                        {
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_LEITOR, retLeitor.Erros);
                        }
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    GBL.FechaTelaProcesso();
                }
            }
            return carregado;
        }

        /// <summary>
        /// Carrega os dados da Balança do banco de dados.
        /// </summary>
        private bool CarregarDriverBalanca()
        {
            // Always returns true. Communication runs on the main window's dispatcher while this
            // timer thread waits, so GBL.FrmMainREF must already exist.
            bool carregado = true;
            if (bsPdv.Pdv.UsaBalanca)
            {
                try
                {
                    GBL.FrmMainREF.Dispatcher.Invoke(new System.Action(() =>
                    {
                        var retBalanca = FNC.ComunicaBalanca();
                        if (!(retBalanca.Retorno.Codigo == 1))
                        {
                            bool emitemsg = true;
                            for (int i = 0; i < retBalanca.Erros.Count; i++)
                            {
                                // Codes 5 and 10 each show and log a message with the scale port
                                // appended. Other failures show the full list without logging.
                                if (retBalanca.Erros[i].Codigo == 5 || retBalanca.Erros[i].Codigo == 10)
                                {
                                    emitemsg = false;
                                    string erromsg = retBalanca.Erros[i].Mensagem + Environment.NewLine + " Porta: " + bsPdv.Pdv.PortaBalanca;
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_BALANCA, new List<string> { erromsg });
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.BALANCABLO.It_balanca.ComunicaBalanca" + erromsg);
                                }
                            }
                            if (emitemsg)
                            {
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_BALANCA, retBalanca.Erros);
                            }
                        }
                    }));
                }
                catch
                {
                    throw;
                }
                finally
                {
                    GBL.FechaTelaProcesso();
                }
            }
            return carregado;
        }


        /// <summary>
        /// Carrega os dados do SAT do banco de dados.
        /// </summary>
        private bool CarregarDriversSAT()
        {
            // Only a Retorno.Codigo of 0 counts as failure here, so any other non-1 code still
            // returns true.
            bool carregado = true;
            try
            {
                if (bsPdv.Pdv.UsaSat)
                {
                    var retSAT = FNC.ComunicaSat();
                    if (retSAT.Retorno.Codigo == 0)
                    {
                        carregado = false;
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, retSAT.Erros);
                        FNC.GravaLogInfo("Erro na função FNC.ComunicaSat() ", retSAT.Erros);
                    }
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                GBL.FechaTelaProcesso();
            }
            return carregado;
        }


        /// <summary>
        /// Inicializa os drivers dos equipamentos habilitados para o PDV.
        /// </summary>
        private bool CarregarDrivers()
        {
            // The business objects for printer, DUAL, reader, keyboard and scale are created
            // first, so later code can reference them even when the device is disabled.
            bool carregado = true;

            //Camada de negócio ECF
            bsPdv.ECFBLO = new BsEcf();
            //Camada de negócio DUAL
            bsPdv.DUALBLO = new BsDual();

            //Camada de negócio Leitor
            bsPdv.LEITORBLO = new BsLeitor();

            //Camada de negócio Teclado
            bsPdv.TECBLO = new BsTeclado(bsPdv.Teclado);
            //Camada de negócio Balanca:como é configuração unica, sempre instancia a classe
            bsPdv.BALANCABLO = new BsBalanca();

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                TrocaMensagemLista(118);
                // The steps run in this order: keyboard, scale and reader, TEF, printer, SAT,
                // NFCe, DUAL. Each later step is skipped once carregado is false.
                carregado &= CarregarDriversTeclado();
            }

            if (carregado)
            {
                TrocaMensagemLista(120);
                // The scale and reader results are ignored, so those devices never stop startup.
                CarregarDriverBalanca();
                TrocaMensagemLista(122);
                CarregarDriverLeitor();
            }

            if (carregado && bsPdv.Pdv.UsaTef)
            {
                TrocaMensagemLista(119);
                carregado &= CarregarDriversTef();
            }

            if (carregado && bsPdv.Pdv.UsaEcf)
            {
                TrocaMensagemLista(123);
                carregado &= CarregarDriversEcf();
            }

            //Inicializa componentes SAT quando habilitado
            if (carregado && bsPdv.Pdv.UsaSat)
            {
                TrocaMensagemLista(126);
                carregado &= CarregarDriversSAT();
            }

            if (carregado && bsPdv.Pdv.UsaNFCE)
            {
                TrocaMensagemLista(131);
                //Instancia classe bsNFCE para webservices
                bsPdv.NFCEBLO = new bsNfce();
                // NFCe loading succeeds only when InicializaWebService returns true.
                carregado &= bsPdv.NFCEBLO.InicializaWebService();
            }

            if (carregado && bsPdv.Pdv.UsaDual)
            {
                TrocaMensagemLista(121);
                // The DUAL result counts only when SAT or NFCe is enabled; otherwise it runs just
                // for its messages.
                if (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) //Comunicação com a DUAL - Somente para emissão do SAT ou NFCe.
                    carregado &= CarregarDriversDual();
                else
                    //Para verificar se a instalacao da todas as mensagens necessárias
                    CarregarDriversDual(); //Não precisa parar a inicialização do PDV
            }

            // SAT without DUAL always fails, even after the SAT step itself succeeded, and
            // ProcessarInicializacao then closes the application.
            if (!bsPdv.Pdv.UsaDual && bsPdv.Pdv.UsaSat)
            {
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "SAT requer dual instalada." });
                carregado = false;
            }

            return carregado;
        }

        private static void ConfirmaTransPendenteTef(int coo, DateTime data, System.Data.DataTable tabelaPdvCf)
        {
            // FinalizaTransacaoTef with 1 confirms the pending transaction, where
            // CancelaTransPendenteTef passes 0. A Retorno.Codigo of 0 is only logged.
            var retTransPendente = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(1, Convert.ToInt64(coo), data);
            if (retTransPendente.Retorno.Codigo == 0) FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef", retTransPendente.Erros);
            // The keyboard display is written only when a keyboard driver was created, asking the
            // operator to read the screen and press ESC.
            if (bsPdv.TECBLO.It_teclado != null)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto("VERIF. MENSAGEM NA TELA");
                bsPdv.TECBLO.ExibirTexto("PRESSIONE <ESC> PARA CONTINUAR", 2, 0);
            }

            string mensagemQtdMax = "";

            // IndexOf returns -1 when TEF_BANDEIRA is absent, and then no NSU lines are added to
            // the message.
            var qtdCol = tabelaPdvCf.Columns.IndexOf("TEF_BANDEIRA");
            if (qtdCol != -1)
            {
                foreach (var row in tabelaPdvCf.Rows)
                {
                    // Each joined payment row adds one NSU line. Rows whose brand contains the
                    // checked text keep only the last six characters of tef_nsu_host; others keep
                    // the whole value, and a null gives an empty line.
                    if (((DataRow)row).ItemArray[qtdCol].ToString().ToLower().Contains("visa"))
                        mensagemQtdMax = mensagemQtdMax + "\nNSU: " + ((DataRow)row).GetCell("tef_nsu_host").ToString().GetRight(6);
                    else
                        mensagemQtdMax = mensagemQtdMax + "\nNSU: " + ((DataRow)row).GetCell("tef_nsu_host")?.ToString();
                }
            }

            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Transação TEF efetuada.\nFavor reimprimir último cupom.\nCaso Cielo utilizar apenas 6 últimos dígitos." + mensagemQtdMax, "");
        }

        private static void CancelaTransPendenteTef(int coo, DateTime data)
        {
            // Cancels the pending transaction, logs a Retorno.Codigo of 0 and asks the operator to
            // keep the receipt.
            var retTransPendente = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(0, Convert.ToInt64(coo), data);
            if (retTransPendente.Retorno.Codigo == 0) FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef", retTransPendente.Erros);
            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Última transação TEF não foi efetuada.\n Favor reter o Cupom.", "");
        }

        private static ConfiguracaoTEF ConfiguraClassTEF()
        {
            // Built from the PDV flags and the loaded TEF message, with cellphone recharge always
            // off. bsPdv.Tef must already be set.
            Draberix.Automacao.TEF.Classes.ConfiguracaoTEF Ctef = new ConfiguracaoTEF
            {
                CieloPremia = bsPdv.Pdv.UsaTefRedeCieloPremia == true,
                HabilitarRecargaCelular = false,
                MensagemPinpad = bsPdv.Tef.MsgPinpad,
                HabilitarEcopag = bsPdv.Pdv.UsaEcopag
            };
            try
            {
                // The pinpad port is parsed only when PortaPinpad is not blank. A parse failure,
                // or a null PortaPinpad throwing on Trim, goes to TratarErro, and the
                // configuration is returned without a port.
                if (!String.IsNullOrEmpty(bsPdv.Pdv.PortaPinpad.Trim()))
                    Ctef.Porta = bsPdv.Pdv.PortaPinpad.ConvertTo<PortaPinPad>();
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
                return Ctef;
            }
            return Ctef;
        }

        /// <summary>
        /// Blocks until the configuration process with the same Id has exited or pdvconfig.xml
        /// exists. The loop re-reads the process list without pausing, and any exception, such as
        /// ProcessName on an exited process, ends the wait at once.
        /// </summary>
        private static void VerificarProcessoConfig(Process processoConfig)
        {
            try
            {
                if (!processoConfig.IsNull())
                {

                    var processoName = processoConfig.ProcessName;
                    if (!processoConfig.IsNull())
                    {
                        // The process is looked up by name and then matched on Id, so other
                        // instances with the same name do not keep the loop going.
                        var procConfig = Process.GetProcessesByName(processoName).FirstOrDefault(p => p.Id == processoConfig.Id);

                        while (procConfig != null && !CriouArqConfigPdv())
                        {
                            procConfig = Process.GetProcessesByName(processoName).FirstOrDefault(p => p.Id == processoConfig.Id);
                        }

                    }
                }

            }
            catch
            {


            }

        }

        /// <summary>
        /// Checks for pdvconfig.xml in DiretorioArqConfigPdv. Returns false when the file is
        /// missing or the check throws.
        /// </summary>
        private static bool CriouArqConfigPdv()
        {
            bool path = false;
            try
            {
                string caminhoArqConfig = (bsPdv.DiretorioArqConfigPdv + "\\pdvconfig.xml");
                path = System.IO.File.Exists(caminhoArqConfig);
            }
            catch
            {


            }

            return path;
        }

        /// <summary>
        /// Loads the PDV, parameters, keyboard and company into bsPdv and returns true. A required
        /// record that is missing calls FecharAplicacao. An exception goes to TratarErro and
        /// returns false, which ProcessarInicializacao answers with message 11 and closing.
        /// </summary>
        private bool CarregarDadosBdLocal(bool conectouBdServidor)
        {
            bool retorno = false;
            try
            {
                if (conectouBdServidor)
                {
                    // With the server reachable, this PDV code must have a row in imp_cad_pdv. No
                    // row means the PDV is not installed, and the application is closed.
                    var dt = bsPdv.dbServer.GetDataTable("select * from imp_cad_pdv where cod_pdv = " + bsPdv.ArqConfigPdv.CodigoPdv.ToQuoted());

                    if (!dt.IsNull())
                    {
                        if (dt.Rows.Count <= 0)
                        {
                            FNC.GravaLogAviso("PDV não instalado e sera encerrado");
                            GBL.ExibirTelaMsg("PDV", new List<string> { "PDV não instalado!" + "Para utiliza-lo, configure-o como instalado no cadastro de PDV." });
                            FNC.FecharAplicacao();
                        }
                    }
                }
                // ExecutaPdvSrv runs right after the first local read, whatever that read
                // returned.
                var pdv = bsPdv.PDVDAO.CarregaCadPdv(bsPdv.ArqConfigPdv.CodigoPdv);
                FNC.ExecutaPdvSrv();

                // A missing local PDV record is read once more after a process screen when the
                // server is reachable. Still missing shows message 42 and closes the application.
                if (pdv == null)
                {
                    if (conectouBdServidor)
                    {
                        var texto = new List<string>() { "Não foi possível carregar os dados do PDV " + bsPdv.ArqConfigPdv.CodigoPdv + " realizando carga inicial automática..." };
                        GBL.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, texto, 20);

                        pdv = bsPdv.PDVDAO.CarregaCadPdv(bsPdv.ArqConfigPdv.CodigoPdv);
                    }
                    if (pdv == null)
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 42, 25);
                        FNC.FecharAplicacao();
                    }
                }
                else
                {
                    // When the record was found, it is read again after a 3.5-second pause.
                    System.Threading.Thread.Sleep(3500);

                    pdv = bsPdv.PDVDAO.CarregaCadPdv(bsPdv.ArqConfigPdv.CodigoPdv);

                }


                cad_teclado teclado = null;
                // An empty it_teclado or "pcat" in any case means the standard keyboard. For
                // example, "PCAT" gives false and the PCAT keyboard row is loaded by name.
                var usaTecladoReduzido = !string.IsNullOrEmpty(pdv.it_teclado) && !pdv.it_teclado.AsString().ToLower().Equals("pcat");
                if (usaTecladoReduzido)
                {
                    teclado = bsPdv.PDVDAO.CarregaCadTeclado(pdv.id_teclado);
                }
                else
                {
                    teclado = bsPdv.PDVDAO.CarregaCadTeclado("PCAT");
                    // The standard keyboard's id is written onto the PDV record before conversion,
                    // so bsPdv.Pdv.IdTeclado points to it.
                    pdv.id_teclado = teclado.id_teclado;
                }

                bsPdv.Pdv = FNC.Converte(pdv);
                bsPdv.Pdv.UsaTecladoReduzido = usaTecladoReduzido;

                var paramPdv = bsPdv.PDVDAO.CarregaParamPdv(bsPdv.Pdv.IdEmpresa);
                // Parameters are looked up by the PDV's company. Missing parameters show message
                // 18 and close the application.
                if (paramPdv == null)
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 18, 25);
                    FNC.FecharAplicacao();
                }

                bsPdv.Parametros = FNC.Converte(paramPdv);

                // Must run before VerificaPastas, which compares these local folders with the
                // server ones.
                CarregarPatasLocaisNFPCFe();

                FNC.ExecutaPdvArq("send");


                // DM 001.1: Coletar Parâmetros de criacao do PDV - Inicio

                if (bsPdv.Parametros.RgbComponente == null)
                {
                    // Any null color falls back to a GBL default; SetarCor later applies the four
                    // values.
                    bsPdv.Parametros.RgbComponente = GBL.CORCONTROLFILLDEFAULT;
                }
                if (bsPdv.Parametros.RgbFormulario == null)
                {
                    bsPdv.Parametros.RgbFormulario = GBL.CORWINDOWDEFAULT;
                }
                if (bsPdv.Parametros.RgbTexto1 == null)
                {
                    bsPdv.Parametros.RgbTexto1 = GBL.COROUTBOXDEFAULT;
                }
                if (bsPdv.Parametros.RgbTexto2 == null)
                {
                    bsPdv.Parametros.RgbTexto2 = GBL.CORINBOXDEFAULT;
                }

                if (string.IsNullOrEmpty(bsPdv.Parametros.HoraMinFechCaixa))
                {
                    // An empty register-closing time defaults to 04:00:00.
                    bsPdv.Parametros.HoraMinFechCaixa = "04:00:00";
                }

                bsPdv.SYS_NUM_DEC_QTDE = paramPdv.num_digito_qtde;
                bsPdv.SYS_NUM_DEC_VLR = paramPdv.num_digito_vlr;
                // Only "T" gives Trunca; any other value, null included, gives Arredonda.
                // CarregarDriversEcf compares this rule with the printer.
                bsPdv.SYS_REGRA_IAT = (paramPdv.regra_iat == "T") ? Draberix.Solus.GB.EnmIAT_SYS.Trunca : Draberix.Solus.GB.EnmIAT_SYS.Arredonda;
                // DM 001.1: Coletar Parâmetros de criacao do PDV - Fim

                if (teclado == null)
                {
                    teclado = bsPdv.PDVDAO.CarregaCadTeclado(bsPdv.Pdv.IdTeclado);
                }

                if (teclado == null)
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 21, 25);
                    FNC.FecharAplicacao();
                }

                bsPdv.Teclado = FNC.Converte(teclado);

                cad_empresa emp = bsPdv.PDVDAO.CarregaCadEmpresa(bsPdv.Pdv.IdEmpresa);
                if (emp == null)
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 19, 25);
                    FNC.FecharAplicacao();
                }

                bsPdv.Empresa = FNC.Converte(emp);

                // Refreshes the splash labels now that bsPdv.Empresa is set.
                PreencherCamposSplash();
                if (!(bsPdv.Pdv.TempoEspera > 0))
                {
                    // A TempoEspera of zero or less only shows message 43; loading still succeeds.
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 43, -1);
                }

                retorno = true;
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Estabelece as cores da janela de acordo com os parâmetros
        /// </summary>
        private void SetarCor()
        {
            // Failure to apply the colors is logged and message 69 shown; startup continues with
            // the current colors.
            try
            {
                GBL.ConfigurarCor(bsPdv.Parametros.RgbFormulario, bsPdv.Parametros.RgbComponente, bsPdv.Parametros.RgbTexto1, bsPdv.Parametros.RgbTexto2);
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
                GBL.ExibirTelaMsg(69, -1);
            }
        }

        /// <summary>
        /// Runs once on the timer thread. Each stage adds a status line and advances the bar, and
        /// any unhandled exception shows message 60. Whatever happens, the splash then sets
        /// DialogResult and stops its timer.
        /// </summary>
        private void ProcessarInicializacao()
        {
            try
            {
                AdicionarMensagemLista(0);
                SomarBarraPrg();

                // Without a configuration file, the loop shows message 10 and starts pdvconfig.exe
                // from the application folder. It waits until that process ends or writes
                // pdvconfig.xml, then asks whether to retry. Yes reloads and repeats until loading
                // succeeds; no closes the application.
                bool carregadoDados = FNC.CarregarArqConfigPdv();

                if (!carregadoDados)
                {
                    bool tentar = true;
                    while (tentar == true)
                    {
                        GBL.ExibirTelaMsg(10, -1);

                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.Verb = "runas";
                        startInfo.UseShellExecute = false;
                        startInfo.FileName = DirectoryHelper.GetCurrentDirectoryPath() + "pdvconfig.exe";
                        startInfo.WorkingDirectory = DirectoryHelper.GetCurrentDirectoryPath();

                        Process processoConfig =  Process.Start(startInfo);

                        VerificarProcessoConfig(processoConfig);
                        bool pergunta = GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Tentar carregar o arquivo de configuração novamente?");
                        if (pergunta)
                        {
                            carregadoDados = FNC.CarregarArqConfigPdv();
                            tentar = !carregadoDados;
                        }
                        else
                        {
                            FNC.FecharAplicacao();
                        }
                    }
                }

                // The PDV code from the configuration file is copied to bsPdv.Pdv.
                bsPdv.Pdv.CodPdv = bsPdv.ArqConfigPdv.CodigoPdv;
                FNC.GravaLogAviso("Iniciou aplicação FrmMain() às " + DateTime.Now.ToShortDateTimeString());

                AdicionarMensagemLista(112);
                SomarBarraPrg();
                try
                {
                    //Obtém os dados do executável principal
                    AppPackage packageData = new AppPackage(bsPdv.AssExe);
                    string pathUpd = bsPdv.ArqConfigPdv.DiretorioUpdate;
                    FNC.VerificaBarraDir(ref pathUpd);
                    bsPdv.ArqConfigPdv.DiretorioUpdate = pathUpd;

                    // The update check never goes online and downloads to the configured update
                    // folder.
                    var updateSetting = new UpdateSetting
                    {
                        CHECK_UPDATE_ONLINE = false,//garante que nao consultara online
                        UPDATE_DOWNLOAD_PATH = bsPdv.ArqConfigPdv.DiretorioUpdate
                    };

                    //Verificar se o diretorio de update é válido
                    bool exist = false;

                    var path = bsPdv.ArqConfigPdv.DiretorioUpdate;
                    bool verificou = false;
                    // The folder check runs on a background thread so an unreachable network path
                    // cannot block startup. The loop waits up to three one-second sleeps; if the
                    // check has not finished, the thread is aborted and exist stays false.
                    Thread trd = new Thread(() =>
                    {
                        try
                        {
                            exist = new DirectoryInfo(path).Exists;
                            verificou = true;
                        }
                        catch
                        {

                        }

                    });
                    trd.IsBackground = true;
                    trd.Start();
                    int tent = 3;
                    while (tent > 0 && !verificou)
                    {
                        Thread.Sleep(1000);
                        tent--;
                    }
                    if (trd.IsAlive)
                    {
                        trd.Abort();
                    }

                    // A missing folder is only logged, and the update check below still runs with
                    // the settings already built.
                    if (!exist)
                    {
                        FNC.GravaLogAviso("O caminho de destino do pacote de atualização é inválido!");
                    }
                    else
                    {
                        updateSetting.UPDATE_DOWNLOAD_PATH = bsPdv.ArqConfigPdv.DiretorioUpdate;
                    }

                    var updater = new WindowsUpdateHandler(updateSetting);

                    //Atualiza os dados disponíveis no UpdateFile(path no server posicionado (IMP_CAD_ATUALIZACAO))
                    updater.UpdateCheck(ref packageData);

                    // The install is offered when the download is finished and the server version
                    // text differs from the current one in any way, ignoring case, not only when
                    // it is higher.
                    if (packageData.IsDownloadFinished && !packageData.ServerVersion.Equals(packageData.Version, StringComparison.CurrentCultureIgnoreCase))
                    {
                        //Pede confirmação para atualizar
                        bool confirmarUpdate = GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Uma nova atualização do sistema está disponível." + Environment.NewLine + "Versão: " + packageData.ServerVersion + Environment.NewLine + "Deseja atualizar agora?");

                        if (confirmarUpdate)
                        {
                            ProcessStartInfo pInstall = updater.InitializeInstaller(packageData.ProcessFileLocation);
                            if (pInstall != null)
                            {
                                // Accepting starts the installer and ends this process with exit
                                // code 0; declining continues startup.
                                Process.Start(pInstall);
                                Environment.Exit(0);
                            }
                            else
                            {
                                GBL.ExibirTelaMsg("Aviso", "Não foi possível iniciar a atualização!");
                                //Não encerra o PDV
                            }
                        }
                    }
                    else
                    {
                        if (packageData != null)
                        {
                            string msgAviso = "IsDownloadFinished=" + packageData.IsDownloadFinished + ", ServerVersion: " + packageData.ServerVersion + ", Version: " + packageData.Version;
                            FNC.GravaLogAviso(msgAviso);
                        }

                    }
                }
                catch (Exception exep)
                {
                    // Any error in the update step is replaced with a generic message, shown and
                    // recorded, and startup continues.
                    exep = new Exception("Ocorreu um erro ao ler o arquivo de atualização no servidor");
                    GBL.GravarErroExibirTela(exep);
                }

                AdicionarMensagemLista(1);
                SomarBarraPrg();
                // Akavache uses the application name to place its cache storage, so it is set
                // before the database and DAO setup.
                Akavache.BlobCache.ApplicationName = "DraberixPdv8";
                // Without the local database nothing else can load: message 11 is shown and the
                // application is closed.
                if (FNC.TentarConectarDbLocal(bsPdv.ArqConfigPdv))
                {
                    // The DAOs are created right after the local connection and before any
                    // bsPdv.PDVDAO call.
                    FNC.InstanciarDAO();

                    AdicionarMensagemLista(2);
                    SomarBarraPrg();

                    // The server connection is optional. Success syncs the PC clock; failure shows
                    // two messages and continues, and the flag is passed to CarregarDadosBdLocal.
                    bool conectou = FNC.TentarConectarDbServidor(bsPdv.ArqConfigPdv);
                    if (conectou)
                    {
                        VerificarDataHoraPC();
                    }

                    if (!conectou)
                    {
                        GBL.ExibirTelaMsg(12, 14);
                        GBL.ExibirTelaMsg(63, -1);
                    }

                    // GBL.CarregaBarraInfo fills grdBarraInfo; it is called again after the PDV
                    // records and after the drivers load.
                    GBL.CarregaBarraInfo(grdBarraInfo);
                    GBL.CarregaBarraInfo(grdBarraInfo);


                    AdicionarMensagemLista(3);
                    SomarBarraPrg();
                    string error = "";
                    // A failed script run shows the error with message 14 only when error text
                    // came back; startup continues either way.
                    var execBdLocal = FNC.TentarExecutarScriptDbLocal(out error);
                    if (!execBdLocal)
                    {
                        var list = new System.Collections.Generic.List<string>();
                        var l = BsMsg.RetornaMensagem(14);
                        if (!string.IsNullOrEmpty(error))
                        {
                            list.Add(error);
                            list.Add(l);
                            GBL.ExibirTelaMsg(list);
                        }


                    }
                    // The license check may close the application before the PDV records are
                    // loaded.
                    VerificaInadimplencia();
                    AdicionarMensagemLista(4);
                    SomarBarraPrg();
                    if (CarregarDadosBdLocal(conectou))
                    {
                        GBL.CarregaBarraInfo(grdBarraInfo);

                        SetarCor();

                        AdicionarMensagemLista(5);
                        SomarBarraPrg();

                        //Faz uma condição, pra, caso PDV não esteja configurado para emissão de ECF,SAT nem NFC-e ele finaliza.
                        //,pois caso o contrário ao vender , o mesmo tentará fazer mapeamento do cupom fiscal mas ,todas as impressoras(caso mesa esteja emitindo NFC-e) estarao desabilitadas
                        if ((!bsPdv.Pdv.UsaEcf && !bsPdv.Pdv.UsaSat && !bsPdv.Pdv.UsaNFCE))
                        {
                            // A PDV with no printer, SAT or NFCe enabled is closed before any
                            // driver loads.
                            FNC.GravaLogAviso("Não existe emissor fiscal habilitado (ECF, SAT, NFCe)! O PDV sera encerrado");
                            GBL.ExibirTelaMsg("PDV", new List<string>() { "Não existe emissor fiscal habilitado (ECF, SAT, NFCe)!", "O PDV será encerrado." });
                            FNC.FecharAplicacao();
                        }
                        // A false result from any required device closes the application.
                        if (CarregarDrivers())
                        {
                            AdicionarMensagemLista(132);
                            SomarBarraPrg();
                            // Folder problems only show messages and write logs here; they do not
                            // stop startup.
                            VerificaPastas();
                            GBL.CarregaBarraInfo(grdBarraInfo);

                            AtualizarBarraPrg(100);
                            //Para não precisar apertar F10 para o pdv reconhecer o leitor
                            FloatingPointResetterHelper.Reset();
                            GBL.CapturarCodBarra();



                            // These payment and cancellation tables are cached in bsPdv for use
                            // after the splash closes.
                            bsPdv.FormasPagto = bsPdv.PDVDAO.CarregaCadFormaPgto();
                            bsPdv.CondPagto = bsPdv.PDVDAO.CarregaCadCondPgto();
                            bsPdv.FormaCondPagto = bsPdv.PDVDAO.CarregaCadFormaCondPgto();
                            bsPdv.CondPagtoParcelas = bsPdv.PDVDAO.CarregaCadCondPgtoParcela();
                            bsPdv.Administradoras = bsPdv.PDVDAO.CarregaCadAdministradora();
                            bsPdv.ObjSimulacaoPgto = FNC.CarregaDtSimulacaoPgto();
                            bsPdv.cad_justficativa_cancelamento = bsPdv.PDVDAO.CarregaJustificativaCancelamento();
                        }
                        else
                        {
                            FNC.FecharAplicacao();
                        }
                    }
                    else
                    {
                        GBL.ExibirTelaMsg(11, 14);
                        FNC.FecharAplicacao();
                    }
                }
                else
                {
                    GBL.ExibirTelaMsg(11, 14);
                    FNC.FecharAplicacao();
                }
            }
            catch (Exception ex)
            {
                // Any exception reaching here shows message 60 and is logged, and execution still
                // falls through to close the splash.
                GBL.ExibirTelaMsg(60, -1);
                FNC.TratarErro(ex);
            }

            frmSplashScreen.Dispatcher.Invoke(new System.Action(() =>
            {
                // DialogResult is set on the UI thread. Setting it throws when the window was not
                // opened with ShowDialog, so that case is ignored.
                try { DialogResult = true; } catch { }
            })); //data fechar a tela passando para o frmMain

            // After the single run the timer is no longer needed and is released.
            timerInicio.Stop();
            timerInicio.Dispose();
        }
        #endregion

        /// <summary>
        /// Fills the local CFe and sintegra folders on bsPdv.Parametros from FNC.TrataDirCFeLocal
        /// and FNC.TrataDirNfpLocal.
        /// </summary>
        public void CarregarPatasLocaisNFPCFe()
        {
            bsPdv.Parametros.DirArqCfeLocal = FNC.TrataDirCFeLocal();
            bsPdv.Parametros.DirArqNfpLocal = FNC.TrataDirNfpLocal();
        }

        /// <summary>
        /// Checks the folders of each enabled feature and only shows messages, and for some cases
        /// writes logs. Nothing here stops startup.
        /// </summary>
        public void VerificaPastas()
        {

            if (bsPdv.Pdv.UsaSat)
            {
                if (bsPdv.Parametros.DirArqCfe.IsNotNullOrEmpty())
                {
                    // The server and local CFe folders are compared after ToAlphaNumericString and
                    // ToUpper, so case differences do not keep the same folder from being reported
                    // as configured twice.
                    if (bsPdv.Parametros.DirArqCfe.ToAlphaNumericString().ToUpper() == bsPdv.Parametros.DirArqCfeLocal.ToAlphaNumericString().ToUpper())
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Foi configurado o mesmo diretório, local e servidor para os arquivos de CFe , ocorrerão erros na movimentação de arquivos." });
                        FNC.GravaLogInfo("Foi configurado o mesmo diretório, local e servidor para os arquivos de CFe , ocorrerão erros na movimentação de arquivos.");
                    }

                    // A folder fails when it is missing or FNC.VerificaPermissaoEscritaPasta
                    // reports no write permission.
                    if (!Directory.Exists(bsPdv.Parametros.DirArqCfe) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqCfe))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório servidor de arquivos CFe" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqCfe });
                    }

                    if (!Directory.Exists(bsPdv.Parametros.DirArqCfeLocal) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqCfeLocal))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório local de arquivos CFe" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqCfeLocal });
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Diretório servidor de arquivos CFe não configurado" });
                }

            }

            if (bsPdv.Pdv.UsaNFCE)
            {
                // Only the local NFCe folder is checked, and an empty setting shows no message.
                if (bsPdv.Parametros.DirArqNfceLocal.IsNotNullOrEmpty())
                {
                    if (!Directory.Exists(bsPdv.Parametros.DirArqNfceLocal) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqNfceLocal))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório servidor de arquivos NFCe" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqNfceLocal });
                    }
                }
            }

            if (bsPdv.Pdv.UsaEcf)
            {
                if (bsPdv.Parametros.DirArqNfp.IsNotNullOrEmpty())
                {
                    // The sintegra folders get the same same-folder, existence and write checks as
                    // the CFe folders.
                    if (bsPdv.Parametros.DirArqNfp.ToAlphaNumericString().ToUpper() == bsPdv.Parametros.DirArqNfpLocal.ToAlphaNumericString().ToUpper())
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Foi configurado o mesmo diretório, local e servidor para os arquivos sintegra , ocorrerão erros na movimentação de arquivos." });
                        FNC.GravaLogInfo("Foi configurado o mesmo diretório, local e servidor para os arquivos aintegra , ocorrerão erros na movimentação de arquivos.");
                    }

                    if (!Directory.Exists(bsPdv.Parametros.DirArqNfp) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqNfp))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório servidor de arquivos sintegra" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqNfp });
                    }

                    if (!Directory.Exists(bsPdv.Parametros.DirArqNfpLocal) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqNfpLocal))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório local de arquivos sintegra" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqNfpLocal });
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Diretório servidor de arquivos sintegra não configurado" });
                }
            }

            if (bsPdv.Pdv.UsaMesa)
            {
                // For table service, the print-file folder must be set, exist and be writable; an
                // empty setting shows a message.
                if (bsPdv.Parametros.DirArqImpressao.IsNotNullOrEmpty())
                {
                    if (!Directory.Exists(bsPdv.Parametros.DirArqImpressao) || !FNC.VerificaPermissaoEscritaPasta(bsPdv.Parametros.DirArqImpressao))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao acessar diretório de arquivos de impressão" + Environment.NewLine +
                                                                              bsPdv.Parametros.DirArqImpressao });
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Diretório de arquivos de impressão não configurado" });
                }
            }
        }
        #endregion

        #region EventosTela
        /// <summary>
        /// Processa o evento Ocorrido depois do InitializeComponents.
        /// </summary>
        private void TimerInicio_OnTimeBeforeRefreshElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs the whole startup on the timer's thread-pool thread, so the UI stays responsive
            // while the window is updated through the dispatcher.
            ProcessarInicializacao();
        }

        private void frmSplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // Starting from Loaded ensures the window is shown before the timer is armed.
            IniciarAssincronamente();
        }

        private void frmSplashScreen_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses on the splash go to the shared handler in GBL.
            GBL.KeyDownTela(sender, e);
        }

        private void frmSplashScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // GBL.ClosingTela receives TelaOwnerFocus, which may be null if no owner was assigned.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key-up events are also sent to GBL.PreviewKeyDown, so that handler sees both key
            // down and key up before the base class runs.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Every preview key-down goes to the shared GBL handler with a null sender before
            // normal processing.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion


    }
}
