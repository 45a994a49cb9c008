/*
 * Shows an idle screen that rotates images from the configured folder and scrolls a waiting
 * message, while tracking which window to hand control back to. The constructor registers the form
 * in GBL, saves the current GBL.TelaOwner, starts bsPdv.TmrPDV and shows the first image; once
 * loaded, a five-second DispatcherTimer advances the images and the message animation starts. A
 * click, a second mouse move or a key press outside scanner mode restores the saved owner, resets
 * the idle counter and aborts GBL.newWindowThread. After Alt or System is pressed, keys are
 * treated as barcode-scanner input, and on Enter the code is passed through LeituraCodBarra to
 * whichever form owns the screen.
 */
using PDV.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;


namespace PDV.UI.Forms
{
    [Serializable]
    public partial class FrmDescanso : Window
    {
        /// <summary>
        /// The window that was GBL.TelaOwner before this one was built; every exit path writes it
        /// back to GBL.TelaOwner, so later routing such as LeituraCodBarra targets it again.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Full paths of every file in the image folder at the last ExibeImagem call, including
        /// files that fail to load.
        /// </summary>
        string[] imagens;
        /// <summary>
        /// Index into the list of loadable images, incremented after each display and wrapped
        /// inside ExibeImagem, e.g. with 3 images it shows 0, 1, 2, then 3 is reset to 0.
        /// </summary>
        private int numeroImagem { get; set; }
        /// <summary>
        /// The first PreviewMouseMove only sets this, so the window closes on a later move; tb1's
        /// mouse handlers clear it after the tunnelling preview event, so moves that stay over tb1
        /// never dismiss.
        /// </summary>
        public bool acessou = false;

        /// <summary>
        /// While true, keystrokes are not echoed through GBL.ExibirDigito; set on Alt or System and
        /// cleared on Enter.
        /// </summary>
        public bool codLeitor = false;
        /// <summary>
        /// Once set it stays true for this instance: other keys stop dismissing the screen, and on
        /// Enter the read text is forwarded through LeituraCodBarra.
        /// </summary>
        public bool LeuCodBarra = false;


        public FrmDescanso()
        {
            GBL.FrmDesacansoREF = this;
            // Save the current owner before replacing it, since every way out of this screen
            // restores TelaOwnerFocus.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmDescanso;
            this.InitializeComponent();
            
            // Both Loaded handlers rely on a finished layout: CarregaImagens starts the rotation
            // and frmDescanso_Loaded reads ActualHeight and ActualWidth for the marquee.
            this.Loaded += this.CarregaImagens;
            this.Loaded += frmDescanso_Loaded;
            ContentRendered += frmDescanso_ContentRendered;
            
            // Runs before the window is shown, so the first image is already in place and the
            // first timer tick five seconds later shows the next one.
            CarregarInicio();
        }


        /// <summary>
        /// Lists the folder, probes each file by building a 350-pixel-wide BitmapImage and reading
        /// its Format, and keeps only files where that does not throw. It then shows the valid file
        /// at numeroImagem. A missing or empty folder leaves the current image unchanged. If no
        /// file is valid, indexing imagens2[0] throws inside the inner try and is only logged.
        /// </summary>
        public void ExibeImagem()
        {
            // Marks the sale as paused while this screen shows; each exit path sets it back to
            // true.
            GBL.FrmVendaREF.PDVIniciado = false;
            bool exists = Directory.Exists(bsPdv.Pdv.DirImg);
            try
            {
                if (exists)
                {
                    imagens = Directory.GetFiles(bsPdv.Pdv.DirImg);
                    List<string> imagens2 = new List<string>();
                    if (imagens.Length > 0)
                    {
                        for (int i = 0; i < imagens.Length; i++)
                        {
                            try
                            {
                                BitmapImage bitmap = new BitmapImage();
                                bitmap.BeginInit();
                                bitmap.CacheOption = BitmapCacheOption.Default;
                                bitmap.CreateOptions = BitmapCreateOptions.DelayCreation;
                                bitmap.DecodePixelWidth = 350;
                                bitmap.UriSource = new Uri(imagens[i]);
                                bitmap.EndInit();
                                var pixel = bitmap.Format;
                                imagens2.Add(imagens[i]);
                            }
                            catch (Exception ) {/* Não faz nada*/ }
                        }
                        // Wraps to the first image when the index runs past the valid files, which
                        // also covers files removed between ticks.
                        if (numeroImagem >= imagens2.Count)
                        {
                            numeroImagem = 0;
                        }

                        BitmapImage bmp = new BitmapImage();
                        bmp.BeginInit();
                        try
                        {
                            bmp.CacheOption = BitmapCacheOption.Default;
                            bmp.CreateOptions = BitmapCreateOptions.DelayCreation;
                            bmp.DecodePixelWidth = 350;
                            bmp.UriSource = new Uri(imagens2[numeroImagem]);
                            bmp.EndInit();
                            ImgDescanso.Source = bmp;
                        }
                        catch (Exception erro)
                        {
                            FNC.GravaLogInfo("Ocorreu um erro na exibição da imagem: " + erro.Message);
                        }
                        
                    }
                }
            }
            catch (UnauthorizedAccessException )
            {
            }
            catch (Exception erro)
            {
                FNC.TratarErro(erro);
            }
        }

        /// <summary>
        /// Replaces bsPdv.TmrPDV with a new one-second, auto-resetting timer created disabled; no
        /// Elapsed handler is attached here.
        /// </summary>
        private static void ConfigurarTmrPdv()
        {
            bsPdv.TmrPDV = new System.Timers.Timer(1000d);
            bsPdv.TmrPDV.Enabled = false;
            bsPdv.TmrPDV.AutoReset = true;
        }

        /// <summary>
        /// Enables the timer and shows the first image only when the sale form exists, because
        /// ExibeImagem writes GBL.FrmVendaREF.PDVIniciado.
        /// </summary>
        public void CarregarInicio() 
        {
            ConfigurarTmrPdv();

            bsPdv.TmrPDV.Enabled = true;
            if (!GBL.FrmVendaREF.IsNull())
            {
                ExibeImagem();
                numeroImagem++;
            }
        }

        /// <summary>
        /// Each Loaded creates a new DispatcherTimer on the UI thread that calls ExibeImagem and
        /// advances the index every 5 seconds.
        /// </summary>
        private void CarregaImagens(object sender, RoutedEventArgs e)
        {
            DispatcherTimer _timer = new DispatcherTimer();
            _timer.Stop();
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Interval=TimeSpan.FromSeconds(5);
            _timer.Start();       
        }

        /// <summary>
        /// Does nothing when GBL.CodBarraLeitorUSB is blank. Otherwise it resets the idle counter
        /// on the main form's thread, then on the sale form's thread compares GBL.TelaOwner with
        /// each known form in turn and gives the code to the first match.
        /// </summary>
        public void LeituraCodBarra()
        {
            if(!string.IsNullOrWhiteSpace(GBL.CodBarraLeitorUSB))
            {
                 // Roda a UI Thread
                GBL.FrmMainREF.Dispatcher.Invoke(new Action(() =>
                {
                    GBL.FrmMainREF.DescansoTela.Descanso = 0;
                    GBL.FrmVendaREF.Dispatcher.Invoke(new Action(() => 
                    {
                        if(GBL.TelaOwner == GBL.FrmVendaREF)
                        {
                            GBL.FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Focus();
                            if (!String.IsNullOrWhiteSpace(GBL.CodBarraLeitorUSB))
                            {
                                // The scanned code is appended to what is already typed, e.g. "12"
                                // plus "3456" gives EnterBarra("123456").
                                string textAtual = GBL.FrmVendaREF.ucDisplayOperador.txtDisplayInputBarra.Text;
                                bool enterbarra = GBL.FrmVendaREF.EnterBarra(textAtual + GBL.CodBarraLeitorUSB);
                                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                                GBL.FrmVendaREF.ucDisplayOperador.Focus();
                            }
                        }
                        else if (GBL.FrmPesquisaPreco != null && GBL.TelaOwner == GBL.FrmPesquisaPreco)
                        {
                            GBL.FrmPesquisaPreco.ucDisplayCodigoBarras.txtDisplayInput.Focus();
                            GBL.FrmPesquisaPreco.CodLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmPedeStringREF != null && GBL.TelaOwner == GBL.FrmPedeStringREF)
                        {
                            GBL.FrmPedeStringREF.ucDisplayPedeString.Focus();
                            GBL.FrmPedeStringREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmPedeValorREF != null && GBL.TelaOwner == GBL.FrmPedeValorREF)
                        {
                            GBL.FrmPedeValorREF.ucDisplayPedeValor.Focus();
                            GBL.FrmPedeValorREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmConsultaComandaREF != null && GBL.TelaOwner == GBL.FrmConsultaComandaREF)
                        {
                            GBL.FrmConsultaComandaREF.ucDisplayConsComanda.Focus();
                            GBL.FrmConsultaComandaREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmComandaREF != null && GBL.TelaOwner == GBL.FrmComandaREF)
                        {
                            GBL.FrmComandaREF.ucDisplayOperador.Focus();
                            GBL.FrmComandaREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmDevolucaoProdutoREF != null && GBL.TelaOwner == GBL.FrmDevolucaoProdutoREF)
                        {
                            GBL.FrmDevolucaoProdutoREF.ucDisplayOperador.Focus();
                            GBL.FrmDevolucaoProdutoREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmMontagemItemREF != null && GBL.TelaOwner == GBL.FrmMontagemItemREF)
                        {
                            GBL.FrmMontagemItemREF.ucDisplayMontaItem.Focus();
                            GBL.FrmMontagemItemREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmFechComandasREF != null && GBL.TelaOwner == GBL.FrmFechComandasREF)
                        {
                            GBL.FrmFechComandasREF.ucDisplayFechComandas.Focus();
                            GBL.FrmFechComandasREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmMapaMesaREF != null && GBL.TelaOwner == GBL.FrmMapaMesaREF)
                        {
                            GBL.FrmMapaMesaREF.ucDisplayOperador.Focus();
                            GBL.FrmMapaMesaREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                        }
                        else if (GBL.FrmPesquisaProdutoREF != null && GBL.TelaOwner == GBL.FrmPesquisaProdutoREF)
                        {
                            // The product search only receives the code when
                            // GBL.TxtFrmPesquisaProdutoFocused says its text box had focus.
                            if (GBL.TxtFrmPesquisaProdutoFocused)
                            {
                                GBL.FrmPesquisaProdutoREF.txtValue.Focus();
                                GBL.FrmPesquisaProdutoREF.CodBarraLeitor(GBL.CodBarraLeitorUSB);
                            }
                        }
                        else if (GBL.FrmTransfItemComandaREF != null && GBL.TelaOwner == GBL.FrmTransfItemComandaREF)
                        {
                            // Sends the code to the origin or destination field depending on which
                            // text box GBL.TxtFocused holds; anything else drops it.
                            if(!GBL.TxtFocused.IsNull())
                            {
                                if (GBL.TxtFocused == GBL.FrmTransfItemComandaREF.txtOrigem)
                                    GBL.FrmTransfItemComandaREF.CodBarraLeitorOrigem(GBL.CodBarraLeitorUSB);
                                else if (GBL.TxtFocused == GBL.FrmTransfItemComandaREF.txtDestino)
                                    GBL.FrmTransfItemComandaREF.CodBarraLeitorDestino(GBL.CodBarraLeitorUSB);
                            }
                        }
                    }));
                    // Dispatcher.Invoke is synchronous, so this runs after the routing on the sale
                    // form's thread has returned.
                    FloatingPointReset._fpreset();
                }));
            }
            
        }

        #region Eventos
        private void frmDescanso_Loaded(object sender, RoutedEventArgs e)
        {
            // Marks the idle screen as active and keeps it above other windows.
            GBL.CarregaBarraInfo(grdBarraInfo);
            this.Topmost = true;
            GBL.TelaDescansoAtiva = true;

            //Letreiro
            var heightOfBox = canvasMsg.ActualHeight - tb1.ActualHeight;
            tb1.Margin = new Thickness(0, heightOfBox / 2, 0, 0);
            tb1.Content = bsPdv.Pdv.LetreiroEspera;
            // Width is chosen by message length: under 10 characters 160, under 20 240, under 60
            // 700, else 1350; e.g. 15 characters gives 240.
            tb1.Width = tb1.Content.ToString().Length < 10 ? 160 : tb1.Content.ToString().Length < 20 ? 240 : tb1.Content.ToString().Length < 60 ? 700 : 1350;

            DoubleAnimation DblAnimation = new DoubleAnimation();
            // Animating Canvas.Right from minus the width to the canvas width starts the text
            // fully off the right edge and ends it fully past the left edge, repeating every 20
            // seconds.
            DblAnimation.From = -tb1.Width;
            DblAnimation.To = canvasMsg.ActualWidth;
            DblAnimation.RepeatBehavior = RepeatBehavior.Forever;
            DblAnimation.Duration = new Duration(TimeSpan.FromSeconds(20));
            tb1.BeginAnimation(Canvas.RightProperty, DblAnimation);
        }
        /// <summary>
        /// Same show-then-advance order as CarregarInicio, so the index always points at the next
        /// image to show.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            ExibeImagem();
            numeroImagem++;
        }

        private void frmDescanso_Closing(object sender, CancelEventArgs e)
        {
            GBL.TelaOwner = TelaOwnerFocus;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaDescansoAtiva = false;
            GBL.FrmVendaREF.PDVIniciado = true;
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
            // The abort comes last so the owner, flags and idle counter are restored first.
            GBL.newWindowThread.Abort();
        }

        private void frmDescanso_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Only the second and later moves dismiss; see acessou.
            if (acessou)
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.TelaDescansoAtiva = false;
                GBL.FrmVendaREF.PDVIniciado = true;
                GBL.TelaOwner = TelaOwnerFocus;
                this.Hide();
                GBL.newWindowThread.Abort();
            }
            acessou = true;
        }

        private void frmDescanso_ContentRendered(object sender, EventArgs e)
        {
            // Focus goes to the hidden code box so scanner keystrokes land in it.
            ucDisplayCodigoBarras.txtDisplayInput.Focus();
        }

        private void ucDisplayCodigoBarras_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void frmDescanso_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key first resets the idle counter. Alt or System switches to scanner mode;
            // without it, any key dismisses the screen at once, before the Enter check.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.LeftAlt || e.Key == Key.System)
            {
                LeuCodBarra = true;
                codLeitor = true;
            }
            if (!LeuCodBarra)
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.FrmVendaREF.PDVIniciado = true;
                GBL.TelaDescansoAtiva = false;
                GBL.TelaOwner = TelaOwnerFocus;
                GBL.newWindowThread.Abort();
            }
            // Enter is either Return or the configured key mapped by GBL.ConverteTeclas.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                codLeitor = false;
                    // Takes the collected text as the scanned code before the screen is hidden.
                    GBL.CodBarraLeitorUSB = ucDisplayCodigoBarras.txtDisplayInput.Text;

                    GBL.FrmMainREF.DescansoTela.Descanso = 0;
                    GBL.FrmVendaREF.PDVIniciado = true;
                    GBL.TelaDescansoAtiva = false;
                    GBL.FrmDesacansoREF.Hide();
                    GBL.TelaOwner = TelaOwnerFocus;

                    // The owner was restored just above, so LeituraCodBarra routes the code to the
                    // window that was active before the idle screen.
                    if(LeuCodBarra)
                    LeituraCodBarra();

                    GBL.newWindowThread.Abort();
            }
            // Outside scanner mode the key is echoed into the code display; every key is then
            // passed to GBL.KeyDownTela.
            if (!codLeitor)
                GBL.ExibirDigito(ucDisplayCodigoBarras, e, true);
            
            GBL.KeyDownTela(sender, e);

        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key-up and key-down events both reach GBL.PreviewKeyDown with a null sender before
            // the base handling.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void tb1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Keeps mouse moves over the marquee from counting toward dismissal.
            acessou = false;
        }

        private void tb1_MouseMove(object sender, MouseEventArgs e)
        {
            acessou = false;
        }

        /// <summary>
        /// A click on the marquee dismisses the screen with the same steps as a mouse move.
        /// </summary>
        private void tb1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.TelaDescansoAtiva = false;
                GBL.FrmVendaREF.PDVIniciado = true;
                GBL.TelaOwner = TelaOwnerFocus;
                this.Hide();
            GBL.newWindowThread.Abort();
        }

        private void frmDescanso_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseDown tunnels, so a click anywhere, tb1 included, reaches this before
            // tb1_MouseDown and dismisses the screen.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.TelaDescansoAtiva = false;
                GBL.FrmVendaREF.PDVIniciado = true;
                GBL.TelaOwner = TelaOwnerFocus;
                this.Hide();
            GBL.newWindowThread.Abort();
        }
        #endregion



    }
}
