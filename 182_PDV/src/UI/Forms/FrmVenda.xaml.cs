/*
 * Runs the point-of-sale sales window. It plugs its UI setters into the bsPdv and FNC callback
 * delegates. Once the content is rendered, it runs the cash-register opening/closing check and
 * sale recovery. It then turns keystrokes into sale actions. Keys arrive through a hosted Windows
 * Forms text box: KeyDown stores the raw key in teclaPress, and KeyPress converts it through
 * AdicionarKey, then either sells the typed code via EnterBarra or filters it through
 * ExibirDigito. lstVenda is bound to itemSource, whose rows stay parallel to
 * bsPdv.VendaPdv.listaProd, and volume and subtotal are recomputed on each change.
 */
using Akavache;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.SAT;
using Draberix.Automacao.TEF;
using Draberix.Automacao.Teclado.Gertec;
using Draberix.Framework.Core;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Framework.Windows.Management;
using Draberix.Serialization;
using Draberix.Solus.Comanda;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Srv.Imp;
using PDV.BL;
using Status = PDV.BL.Status;
using PDV.BL.Classes;
using PDV.DL;
using PDV.UI.Forms.ModeloVisual;
using PDV.UI.Helpers;
using PDV.UI.Helpers.Enumerates;
using PDV.UI.Information;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Thread = System.Threading.Thread;
using Timer = System.Timers.Timer;
using Window = System.Windows.Window;

namespace PDV.UI.Forms
{
	public partial class FrmVenda : Window
    {
        /// <summary>
        /// Index into the list of decodable images. ExibeImagem wraps it back to 0 once it reaches
        /// the count, and CarregarInicial and each timer tick advance it after a display.
        /// </summary>
        private int numeroImagem { get; set; }

        /// <summary>
        /// GBL.TelaOwner as it was when this window loaded; it is handed to GBL.ClosingTela when
        /// the window closes.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Raw file list read from bsPdv.Pdv.DirImg, before files that do not decode as images are
        /// filtered out.
        /// </summary>
        private string[] imagens;

        /// <summary>
        /// Time used by PermiteExibirMenu for its 100 ms gate. It is set on the first check and
        /// again after each code sold with Enter.
        /// </summary>
        private DateTime lastUserInput = DateTime.MinValue;

        /// <summary>
        /// Product whose description is sent to the reduced keyboard display when the drawer key is
        /// pressed during a sale.
        /// </summary>
        private Produto lastProdInput = new Produto();

        /// <summary>
        /// Guards the KeyPress handler body against reentry. It is reset both at the end of the
        /// body and in its catch, so one failing key does not lock input.
        /// </summary>
        private bool insideDisplayInput_KeyDown = false;

        /// <summary>
        /// Set by VerificarInicio when an unfinished sale must be restored; read once by
        /// CarregarInicial.
        /// </summary>
        private bool realizaRecuperacao = false;

        /// <summary>
        /// Last Windows Forms KeyDown arguments, stored by PermiteComandoTecla and read by the
        /// KeyPress that follows. Navigation and Delete keys are consumed at KeyDown and do not
        /// replace it.
        /// </summary>
        private System.Windows.Forms.KeyEventArgs teclaPress;

        /// <summary>
        /// WPF key arguments built by AdicionarKey from teclaPress and stored by
        /// txtDisplayInput_KeyDown. The KeyPress handler, the menus and ExibirDigito all read them.
        /// </summary>
        private KeyEventArgs keyEventArgs;

        /// <summary>
        /// Stage counter for ExibeImagem. At 0 it only seeds the folder and shows nothing; at 1 it
        /// seeds again and shows; at 2 and above it only shows.
        /// </summary>
        private int DirImagemTentativas = 0;

        /// <summary>
        /// Set when the start-up sequence in CarregarInicial reaches its end or opens the table
        /// screen.
        /// </summary>
        public bool PDVIniciado = false;

        /// <summary>
        /// Rows bound to lstVenda, one per displayed product, in the order of
        /// bsPdv.VendaPdv.listaProd. Null or empty means the next grid update starts and binds a
        /// new list.
        /// </summary>
        public List<ModeloProdutoVenda> itemSource = null;

        /// <summary>
        /// Running unit count of the current sale shown in txbVolume. Fractional products count 1;
        /// the others count their quantity as an integer.
        /// </summary>
        public int volume = 0;

        /// <summary>
        /// Builds the window in a fixed order: controls first, then the business-layer state and
        /// callbacks, then the screen reset, and only then the hooks on the hosted barcode text
        /// box. Input in that box is capped at 20 characters.
        /// </summary>
        public FrmVenda()
        {
            this.InitializeComponent();
            this.ucDisplayOperador.DInputMode = DisplayInputMode.CodBarra;
            // CarregaImagens runs on Loaded and starts the rotation timer. The first image call
            // itself happens in CarregarInicial, after ContentRendered.
            this.Loaded += this.CarregaImagens;
            this.Iniciar();
            this.Iniciar_UI(false);
            // KeyDown records the key, and KeyPress acts on it, so both must stay attached.
            // MouseDown leaves any item-selection mode.
            this.ucDisplayOperador.txtDisplayInputBarra.KeyDown += this.txtDisplayInputBarra_KeyDown;
            this.ucDisplayOperador.txtDisplayInputBarra.KeyPress += this.txtDisplayInputBarra_KeyPress;
            this.ucDisplayOperador.txtDisplayInputBarra.MouseDown += this.txtDisplayInputBarra_MouseDown;
            this.ucDisplayOperador.MaxLength = 20;
        }

        /// <summary>
        /// Starts a new sale object and points the bsPdv REFERENCIA_ delegates and the FNC display
        /// delegates at this window, so business code that changes the sale redraws this screen. It
        /// must run before any code invokes those delegates. It also subscribes the Loaded and
        /// ContentRendered handlers with +=, so each extra call adds another subscription.
        /// </summary>
        public void Iniciar()
        {
            bsPdv.VendaPdv = new BsVenda();
            Status.EmProcessoVenda = false;
            bsPdv.VendaPdv.Valores = new Valores();
            bsPdv.REFERENCIA_AtualizaVendaUI = new Action(this.AtualizaVendaUI);
            bsPdv.REFERENCIA_SetaGridHoraOperVenda = new Action<string, string, string>(this.SetaGridHoraOperVenda_UI);
            bsPdv.REFERENCIA_AtualizaGridVolumeSubtotal = new Action<int, bool, bool, bool>(this.AtualizaGridVolumeSubtotal);
            bsPdv.REFERENCIA_SetaVendedor_UI = new Action<string>(this.SetaVendedor_UI);
            bsPdv.REFERENCIA_SetaCliente_UI = new Action<string>(this.SetaCliente_UI);
            bsPdv.REFERENCIA_LimpaGridHoraOperVenda = new Action(this.LimpaGridHoraOperVenda);
            FNC.SetaFrmVendaDisplayBL_UI = new Action<object>(this.SetaDisplayBL_UI);
            FNC.SetaFrmVendaDisplayBR_UI = new Action<object>(this.SetaDisplayBR_UI);
            FNC.SetaFrmVendaDisplayTL_UI = new Action<object>(this.SetaDisplayTL_UI);
            FNC.SetaFrmVendaDisplayTR_UI = new Action<object>(this.SetaDisplayTR_UI);
            // Clearing itemSource and volume makes the next AtualizaGridVolumeSubtotal start a new
            // row list and count from zero.
            this.itemSource = null;
            this.volume = 0;
            bsPdv.VendaPdv.Devolucao = new DadosDevolucao();
            this.SetaValeTroca_UI(decimal.Zero);
            this.Loaded += this.frmVenda_Loaded;
            ContentRendered += FrmVenda_ContentRendered;
            MemoryManagement.FlushMemory();
        }

        /// <summary>
        /// Runs once the window has been drawn. It hides the hour/operator/sale labels until a sale
        /// sets them, lays out the barcode box, and then runs the start-up sequence, so its dialogs
        /// appear over a visible sales screen.
        /// </summary>
        private void FrmVenda_ContentRendered(object sender, EventArgs e)
        {
            this.txtHora.Visibility = Visibility.Hidden;
            this.txtVenda.Visibility = Visibility.Hidden;
            this.txtOper.Visibility = Visibility.Hidden;
            this.ucDisplayOperador.LayoutInputBarra();

            this.CarregarInicial();
        }

        /// <summary>
        /// Tints the item list with the colour in bsPdv.Parametros.RgbComponente when the setup is
        /// non-fiscal. That means SAT with the emulator or FNC.SdkSAT(), an ECF set to the
        /// emulator, or NFC-e with AmbienteNFCe 2. Any failure while reading or converting the
        /// colour is swallowed and leaves the current brushes.
        /// </summary>
        public void VerificaPDVNaoFiscal()
        {
            bool pdvnaofiscal = false;
            if (bsPdv.Pdv.UsaSat && (bsPdv.Pdv.ItSAT.ToLower() == "emulador" || FNC.SdkSAT()))
            {
                pdvnaofiscal = true;
            }
            else if (bsPdv.Pdv.UsaEcf && bsPdv.Pdv.ItEcf.ToLower() == "emulador")
            {
                pdvnaofiscal = true;
            }
            else if (bsPdv.Pdv.UsaNFCE && bsPdv.Pdv.AmbienteNFCe == 2)
            {
                pdvnaofiscal = true;
            }

            if (pdvnaofiscal)
            {
                try
                {
                    BrushConverter c = new BrushConverter();

                    // RgbComponente is read as 'r,g,b'. For '200,180,160' the list gets #ffc8b4a0,
                    // and the outer rectangle, 20 darker per channel, gets #ffb4a08c.
                    string[] rgb = bsPdv.Parametros.RgbComponente.Split(',');
                    System.Drawing.Color color;
                    color = System.Drawing.Color.FromArgb(rgb[0].ToInt32(), rgb[1].ToInt32(), rgb[2].ToInt32());
                    // Color.Name of a colour built from components is its ARGB hex string, so
                    // prefixing '#' gives a value BrushConverter accepts.
                    System.Windows.Media.Brush br = (System.Windows.Media.Brush)c.ConvertFromString("#" + color.Name);

                    this.rctLstVenda.Fill = br;
                    this.lstVenda.Background = br;

                    // A channel below 20 makes this value negative and FromArgb throws. The catch
                    // then keeps the list tint without the darker frame.
                    color = System.Drawing.Color.FromArgb(rgb[0].ToInt32() - 20, rgb[1].ToInt32() - 20, rgb[2].ToInt32() - 20);
                    br = (System.Windows.Media.Brush)c.ConvertFromString("#" + color.Name);
                    this.rctLstVendaMaior.Fill = br;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows the fiscal mode label (ECF first, then NFC-e with its environment, then SAT). It
        /// also moves bsPdv.Pdv.CodPdv between its normal and training ranges by an offset of 100.
        /// </summary>
        public void SetaTipoPDV()
        {
            int val = 0;
            if (bsPdv.Pdv.UsaEcf == true)
            {
                this.txbTipoPDV.Text = "ECF";
            }
            else
            {
                if (bsPdv.Pdv.UsaNFCE == true)
                {
                    if (bsPdv.Pdv.AmbienteNFCe == 1)
                    {
                        this.txbTipoPDV.Text = "NFCe";
                    }
                    else
                    {
                        this.txbTipoPDV.Text = "NFCe Homolog.";
                    }
                }
                else if (bsPdv.Pdv.UsaSat == true)
                {
                    this.txbTipoPDV.Text = "SAT";
                }
            }

            if (Status.ModoTreinamentoAtivo == true)
            {
                
                // In training, a code of 5 becomes '105', and a code already above 100 is kept.
                // Outside training, 105 returns to '5'. A code of exactly 100 stays 100 outside
                // training and becomes 200 in training.
                val = bsPdv.Pdv.CodPdv.ToInt32();
                bsPdv.Pdv.CodPdv = val > 100 ? val.ToString() : (val + 100).ToString();

                this.txbModoTreinamento.Visibility = Visibility.Visible;
                this.txbModoTreinamento.Text = "MODO TREINAMENTO";
            }
            else
            {
                val = bsPdv.Pdv.CodPdv.ToInt32();
                bsPdv.Pdv.CodPdv = val > 100 ? (val - 100).ToString() : val.ToString();
                this.txbModoTreinamento.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Resets every label, display and the item list to the empty-sale state, then reapplies
        /// the mode label and tint. Pass true when a finished sale is being cleared: the current
        /// Owner is kept and ItemsSource is detached before clearing.
        /// </summary>
        public void Iniciar_UI(bool finalizandoVenda = false)
        {
            if (!finalizandoVenda)
            {
                this.Owner = GBL.GetOwnerWindow(this);
            }
            GBL.FrmVendaREF = this;
            this.SetaVersao_UI();
            this.SetaCliente_UI(null);
            this.SetaVendedor_UI(null);
            this.SetaDisplayTL_UI(null);
            this.SetaDisplayTR_UI(null);
            this.SetaDisplayBL_UI(null);
            this.SetaDisplayBR_UI(null);
            this.SetaValeTroca_UI(decimal.Zero);
            this.grdImagemOEM.Visibility = Visibility.Collapsed;
            this.txbSubTotal.Text = "";
            this.txbVolume.Text = "";
            if (finalizandoVenda)
            {
                // WPF throws on Items.Clear while ItemsSource is set, so the binding is dropped
                // first.
                this.lstVenda.ItemsSource = null;
            }
            this.lstVenda.Items.Clear();
            GBL.ComandaVinculada = false;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
            this.SetaTipoPDV();
            this.VerificaPDVNaoFiscal();
        }

        /// <summary>
        /// Null keeps the old text and hides the client labels. An empty string writes 'Sem nome'
        /// but still hides them, because visibility follows IsNullOrEmpty. Any other name is shown.
        /// </summary>
        public void SetaCliente_UI(string nome)
        {
            if (!nome.IsNull())
            {
                if (nome.Equals(""))
                {
                    this.txbNomeCliente.Text = "Sem nome";
                }
                else
                {
                    // Names of 25 characters or more are cut: a 30-character name becomes its
                    // first 22 characters plus '...', 25 in total.
                    this.txbNomeCliente.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";
                }
            }

            Visibility visible = (!string.IsNullOrEmpty(nome)) ? Visibility.Visible : Visibility.Collapsed; ;
            this.txbCliente.Visibility = visible;
            this.txbNomeCliente.Visibility = visible;
        }

        /// <summary>
        /// Uses the same length rule as the client label. Null or empty clears the text and hides
        /// both seller labels.
        /// </summary>
        public void SetaVendedor_UI(string nome)
        {
            this.txbNomeVendedor.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";

            Visibility visible = (!string.IsNullOrEmpty(nome)) ? Visibility.Visible : Visibility.Collapsed; ;
            this.txbVendedor.Visibility = visible;
            this.txbNomeVendedor.Visibility = visible;
        }

        /// <summary>
        /// The pattern groups thousands with the current culture's separators and keeps two
        /// decimals; 1234.5 shows as 1,234.50 under an English culture.
        /// </summary>
        public void SetaSubTotal_UI(decimal subtotal)
        {
            this.txbSubTotal.Text = subtotal.ToString("###,###,##0.00");
        }

        /// <summary>
        /// The pre-discount panel shows only for a positive value; this method always collapses the
        /// partial payment grid.
        /// </summary>
        public void SetaValeTroca_UI(decimal valor)
        {
            this.gPreDesconto.Visibility = valor <= decimal.Zero ? Visibility.Collapsed : Visibility.Visible;
            this.gridPgtoParcial.Visibility = Visibility.Collapsed;
            this.txbPreDesconto.Text = valor.ToString("###,###,##0.00");
        }

        public void SetaVolume_UI(int volume)
        {
            this.txbVolume.Text = volume.ToString("###,###,##0");
        }

        /// <summary>
        /// The four SetaDisplay setters fill the operator display's input, bottom-right, top and
        /// top-right areas. Iniciar also exposes them to business code through the FNC delegates.
        /// </summary>
        public void SetaDisplayBL_UI(object texto)
        {
            this.ucDisplayOperador.DisplayInput = texto.ConvertTo<string>();
        }

        public void SetaDisplayBR_UI(object texto)
        {
            this.ucDisplayOperador.txtDisplayBottomRight.Text = texto.ConvertTo<string>();
        }

        public void SetaDisplayTL_UI(object texto)
        {
            this.ucDisplayOperador.txtDisplayTop.Text = texto.ConvertTo<string>();
        }

        public void SetaDisplayTR_UI(object texto)
        {
            this.ucDisplayOperador.txtDisplayTopRight.Text = texto.ConvertTo<string>();
        }

        public void SetaVersao_UI()
        {
            this.txbVersao.Text = "v" + bsPdv.AssFileVersion;
        }

        /// <summary>
        /// All three texts are always written, but the operator label is made visible only with
        /// ECF.
        /// </summary>
        public void SetaGridHoraOperVenda_UI(string hora, string oper, string venda)
        {
            if (bsPdv.Pdv.UsaEcf)
                this.txtOper.Visibility = Visibility.Visible;
            this.txtVenda.Visibility = Visibility.Visible;
            this.txtHora.Visibility = Visibility.Visible;
            this.txtHora.Text = "Hora: " + hora;
            this.txtOper.Text = "Operador: " + oper;
            this.txtVenda.Text = "Venda: " + venda;
        }

        /// <summary>
        /// Besides hiding the labels, this resets volume and drops itemSource. That is what makes
        /// the next sale's first item rebuild the grid list from scratch.
        /// </summary>
        public void LimpaGridHoraOperVenda()
        {
            this.txtHora.Text = "";
            this.txtOper.Text = "";
            this.txtVenda.Text = "";
            this.txtHora.Visibility = Visibility.Hidden;
            this.txtOper.Visibility = Visibility.Hidden;
            this.txtVenda.Visibility = Visibility.Hidden;

            this.volume = 0;
            this.itemSource = null;
        }

        /// <summary>
        /// Shows the current rotation image from bsPdv.Pdv.DirImg in grdImagemOEM. The first call
        /// only ensures the folder exists and, when it is empty, seeds it from the Docs folder
        /// under the working directory. The second call seeds again and displays; later calls only
        /// display. Every call rereads the folder, so files added or removed take effect on the
        /// next tick.
        /// </summary>
        public void ExibeImagem()
        {
            try
            {
                // At stage 0 nothing is displayed on this call, even if the folder already holds
                // images.
                if (this.DirImagemTentativas == 0)
                {
                    FNC.CriaDiretorioInexistente(bsPdv.Pdv.DirImg);

                    //0) Verifica se diretório existe e tem imagens
                    this.DirImagemTentativas++;
                    var currentFolder = Directory.GetCurrentDirectory() + @"\Docs";
                    if (Directory.Exists(currentFolder) && Directory.Exists(bsPdv.Pdv.DirImg))
                    {
                        imagens = Directory.GetFiles(bsPdv.Pdv.DirImg); //Carrega a lista das imagens
                        if (imagens.Count() < 1)
                        {
                            // Files are copied only when both folders exist and the image folder
                            // holds no files; existing copies would be overwritten.
                            File.Copy(currentFolder + @"\kcmslogo.jpg", bsPdv.Pdv.DirImg + @"\kcmslogo.jpg", true);
                            File.Copy(currentFolder + @"\kcmsfrase.jpg", bsPdv.Pdv.DirImg + @"\kcmsfrase.jpg", true);
                        }
                    }
                }
                else
                {
                    //1) Verifica se diretório existe e tem imagens
                    bool err = Directory.Exists(bsPdv.Pdv.DirImg);
                    try
                    {
                        // err holds whether the image folder exists. When it does not, nothing is
                        // shown and the grid keeps its current visibility.
                        if (err)
                        {
                            // Stage 1 repeats the seeding in case the folder was still empty on
                            // the first pass, then moves on to stage 2 for good.
                            if (this.DirImagemTentativas == 1)
                            {
                                this.DirImagemTentativas++;
                                var currentFolder = Directory.GetCurrentDirectory() + @"\Docs";
                                if (Directory.Exists(currentFolder) && Directory.Exists(bsPdv.Pdv.DirImg))
                                {
                                    imagens = Directory.GetFiles(bsPdv.Pdv.DirImg); //Carrega a lista das imagens
                                    if (imagens.Count() < 1)
                                    {
                                        File.Copy(currentFolder + @"\kcmslogo.jpg", bsPdv.Pdv.DirImg + @"\kcmslogo.jpg", true);
                                        File.Copy(currentFolder + @"\kcmsfrase.jpg", bsPdv.Pdv.DirImg + @"\kcmsfrase.jpg", true);
                                    }
                                }
                            }

                            //2) Carrega as imagens da pasta
                            imagens = Directory.GetFiles(bsPdv.Pdv.DirImg); //Carrega a lista das imagens
                                                                            //3)Se existir imagens válidas , exibe-as
                            List<string> listImagensCarregaveis = new List<string>();
                            // An empty folder leaves the grid and the current image as they were.
                            if (imagens.Length != 0)
                            {
                                for (int i = 0; i < imagens.Length; i++)
                                {
                                    BitmapImage bitmap;
                                    try
                                    {
                                        bitmap = new BitmapImage();
                                        bitmap.BeginInit();
                                        bitmap.CacheOption = BitmapCacheOption.Default;
                                        bitmap.CreateOptions = BitmapCreateOptions.DelayCreation;
                                        // Decoding at 350 pixels wide keeps memory low for a small
                                        // preview.
                                        bitmap.DecodePixelWidth = 350;
                                        bitmap.UriSource = new Uri(imagens[i]); // Retorna exception se não for um formato válido
                                        bitmap.EndInit();
                                        // DelayCreation postpones decoding, and reading Format
                                        // forces it. A file that is not an image therefore throws
                                        // here and is left out of the list.
                                        var pixelformat = bitmap.Format;
                                        listImagensCarregaveis.Add(imagens[i]);
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                                
                                // Wraps the rotation: with 3 decodable images the index runs 0, 1,
                                // 2 and back to 0. When none decode, the index becomes 0 and the
                                // lookup below falls into the catch, which only logs.
                                var tmpCount = listImagensCarregaveis.Count;
                                if (numeroImagem >= tmpCount)
                                {
                                    numeroImagem = 0;
                                }

                                this.grdImagemOEM.Visibility = Visibility.Visible;

                                BitmapImage bi = new BitmapImage();
                                bi.BeginInit();
                                try
                                {
                                    bi.CacheOption = BitmapCacheOption.Default;
                                    bi.CreateOptions = BitmapCreateOptions.DelayCreation;
                                    bi.DecodePixelWidth = 350;
                                    bi.UriSource = new Uri(listImagensCarregaveis[numeroImagem]);
                                    bi.EndInit();
                                    imgImagem.Source = bi;
                                }
                                catch (Exception exc)
                                {
                                    FNC.GravaLogInfo("Ocorreu um erro na exibição da imagem: " + exc.Message);
                                }
                            }
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // If the process may not read the folder, the image area is hidden without
                        // logging.
                        this.grdImagemOEM.Visibility = Visibility.Collapsed;
                    }
                    catch (System.Exception exc)
                    {
                        FNC.TratarErro(exc);
                        this.grdImagemOEM.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
                this.grdImagemOEM.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Decides at start-up whether FrmAbertFechCaixa opens in opening or closing mode and
        /// whether an open sale is restored. It then shows that dialog modally, and cancelling it
        /// closes the application. Its results are the two dialog flags and realizaRecuperacao.
        /// </summary>
        public void VerificarInicio()
        {
            try
            {
                DataSet ds = new DataSet();

                FNC.VerificaOperadorAberturaCaixa();
                GBL.CarregaBarraInfo(this.grdBarraInfo);

                // No operator on the register means it must be opened, and in that case the
                // closing flag is also set true further down.
                bool aberturaCaixaAtiva = bsPdv.OperadorCaixa.IdOperador == 0;
                bool fecharCaixaAtivo = false;
                bool existeVendaAberta = false;
                DateTime dt;

                // With an ECF, start-up ends here by closing the application when EmitirRZ(false)
                // returns false.
                if (bsPdv.Pdv.UsaEcf)
                {
                    //Sai Do Sistema se a Rz não for emitida (somente ECF)                    
                    if (!bsPdv.EmitirRZ(false))
                        FNC.FecharAplicacao();
                }

                // An open sale in the local database counts as open at once when its training flag
                // is 1. Otherwise a real ECF is asked whether its receipt is open, and every other
                // setup goes by the database alone.
                if (FNC.VerificaVendaAbertaBanco(out ds))
                {
                    if (!ds.IsNull() && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.GetCell<int>("treinamento") == 1)
                        existeVendaAberta = true;
                    else
                    {
                        if (bsPdv.Pdv.UsaEcf && bsPdv.Pdv.ItEcf != "Emulador")
                            existeVendaAberta = bsPdv.CupomAberto(false);
                        else
                            existeVendaAberta = true;
                    }
                }

                if (!aberturaCaixaAtiva)
                {
                    dt = FNC.RetornaDataHoraSistema();
                    if (bsPdv.AberturaCx != null)
                    {
                        // A movement date of today or later allows closing normally. An earlier
                        // date means a closing from a previous day is pending.
                        if (bsPdv.AberturaCx.DataMovto.Date >= dt.Date)
                            fecharCaixaAtivo = true;
                        else
                        {
                            // With an open sale, the operator is only told the old movement date
                            // stays in use. fecharCaixaAtivo stays false here, but the recovery
                            // rule below sets it true.
                            if (existeVendaAberta)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                    bsPdv.TECBLO.MsgVerifiqueTela();
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "O fechamento de caixa está pendente e continuará a trabalhar com a data de movimento " + bsPdv.AberturaCx.DataMovto.ToString("dd/MM/yyyy") });
                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                    bsPdv.TECBLO.MsgPDV();
                                // Without an open sale the operator chooses. Answering no keeps
                                // the dialog out of closing mode; answering yes shows the notice
                                // and enables closing.
                                if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Fechamento de caixa pendente." + Environment.NewLine + "A data atual é diferente da data de movimento " + bsPdv.AberturaCx.DataMovto.ToString("dd/MM/yyyy") + "." + Environment.NewLine + "Deseja realizar o fechamento?", true) == false)
                                    fecharCaixaAtivo = false;
                                else
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                        bsPdv.TECBLO.MsgVerifiqueTela();
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "O fechamento de caixa está pendente e continuará a trabalhar com a data de movimento " + bsPdv.AberturaCx.DataMovto.ToString("dd/MM/yyyy") });
                                    fecharCaixaAtivo = true;
                                }
                            }
                        }
                    }
                }
                else
                    fecharCaixaAtivo = true;

                // Recovery runs whenever the register is not closed, an operator is on it and a
                // sale is open. Example: register opened yesterday and an open sale found, so
                // fecharCaixaAtivo is false; the second branch then forces it true and marks
                // recovery.
                if (!Status.CaixaFechado && fecharCaixaAtivo && !aberturaCaixaAtiva && existeVendaAberta)
                {
                    realizaRecuperacao = true;
                }
                else if (!Status.CaixaFechado && existeVendaAberta && !fecharCaixaAtivo && !aberturaCaixaAtiva)
                {
                    fecharCaixaAtivo = true;
                    realizaRecuperacao = true;
                }

                // A new dialog instance is stored in GBL.FrmAbertFechCaixaREF on every call and
                // carries both flags. With no operator, Abertura and Fechamento are both true.
                GBL.FrmAbertFechCaixaREF = new FrmAbertFechCaixa();

                GBL.FrmAbertFechCaixaREF.Fechamento = fecharCaixaAtivo;
                GBL.FrmAbertFechCaixaREF.Abertura = aberturaCaixaAtiva;
                if (!ds.IsNull() && ds.Tables.Count > 0
                    && ds.Tables[0].Rows.Count > 0 && ds.GetCell<int>("treinamento") == 1)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Venda em modo treinamento, informe um operador com permissão de alternar PDV para recuperá-la." });
                }

                Window own = GBL.GetOwnerWindow();
                if (own != null)
                    GBL.FrmAbertFechCaixaREF.Owner = own;

                // Only a true dialog result continues, and it also starts the reduced keyboard's
                // sale screen. A false or null result closes the application.
                if (GBL.FrmAbertFechCaixaREF.ShowDialog() == true)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                }
                else
                {
                    FNC.FecharAplicacao();
                }
                GBL.CarregaBarraInfo(this.grdBarraInfo);
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Start-up sequence run from ContentRendered, where order matters. The server status and
        /// the 1-second PDV timer come first, and the first image call seeds the image folder.
        /// VerificarInicio then decides opening/closing and recovery, and only after that is the
        /// sale restored or the table screen opened. An exception is logged and shown, and skips
        /// the remaining steps.
        /// </summary>
        public void CarregarInicial()
        {
            try
            {
                this.ucConexaoServidor.Atualizar();
                ConfigurarTmrPdv();
                bsPdv.TmrPDV.Enabled = true;

                this.numeroImagem = 0;

                this.ExibeImagem();
                // The index is advanced after the seeding call, so the first timer tick asks for
                // image 1; with a single image it wraps back to 0.
                numeroImagem++;

                this.VerificarInicio();

                bool fezRecup = false;
                if (this.realizaRecuperacao)
                {
                    // fezRecup reports whether items were actually restored, and the sale object
                    // keeps the same value.
                    this.RealizarRecuperacao(out fezRecup);
                    bsPdv.VendaPdv.fezRecup = fezRecup;
                }

                // In table mode the table screen opens unless a sale was just restored, so a
                // restored sale stays on this screen.
                if (!fezRecup && bsPdv.Pdv.UsaMesa)
                {
                    this.PDVIniciado = true;
                    GBL.FrmMainREF.DescansoTela.Descanso = 0;
                    GBL.TelaVendaFoco = false;
                    GBL.AbrirTelaMesa();
                }

                // These final steps also run after the table screen call returns, giving focus
                // back to the operator display.
                this.ucDisplayOperador.Focus();
                GBL.TelaOwner = this;
                this.PDVIniciado = true;
                GBL.TelaVendaFoco = true;
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Restores the interrupted sale through FNC.RecuperarInformacoesFalha and refreshes the
        /// reduced keyboard display. fezRecuperacao starts true and turns false only when the
        /// restored list is empty. An exception is logged and shown, and leaves it true.
        /// </summary>
        private void RealizarRecuperacao(out bool fezRecuperacao)
        {
            fezRecuperacao = true;

            try
            {
                FNC.RecuperarInformacoesFalha();

                if (bsPdv.VendaPdv.listaProd.Count > 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        // The last item is echoed to the keyboard: quantity 2 at 3.50 sends 7.00,
                        // with the subtotal parsed back from the txbSubTotal text.
                        int cEm = bsPdv.VendaPdv.listaProd.Count - 1;
                        decimal vl = bsPdv.VendaPdv.listaProd[cEm].produto.QtdeVenda * bsPdv.VendaPdv.listaProd[cEm].produto.VlrPrecoVenda;

                        bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[cEm].produto.Descricao, txbSubTotal.Text.ToDecimal(), vl);
                    }
                    else
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else
                    fezRecuperacao = false;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread every 1000 ms while
        /// AutoReset is on. It is created disabled, so the caller decides when it starts.
        /// </summary>
        private static void ConfigurarTmrPdv()
        {
            bsPdv.TmrPDV = new Timer(1000);
            bsPdv.TmrPDV.Enabled = false;
            bsPdv.TmrPDV.AutoReset = true;
        }

        /// <summary>
        /// Sells a code at a price the operator typed. UltrapassouDescontoPermitido decides: if it
        /// reports the price exceeds the allowed discount, a message refuses the sale. Otherwise
        /// VlrProduto carries the price into VendeProdutoPDV and is reset to 0 afterwards, so later
        /// items are not sold at it.
        /// </summary>
        private void VendeProdutoOutroPreco(string barra, decimal precoVenda)
        {
            bool passaSenha = false;
            if (bsPdv.VendaPdv.UltrapassouDescontoPermitido(barra, precoVenda))
            {
                passaSenha = false;
            }
            else
            {
                passaSenha = true;
            }
            if (passaSenha)
            {
                bsPdv.VendaPdv.IdVdaComb = 0;
                bsPdv.VendaPdv.VlrProduto = precoVenda;
                bsPdv.VendaPdv.VendePeloTotal = false;
                bsPdv.VendaPdv.VendeProdutoPDV(false, false, false, -1);
                GBL.TelaOwner = this;
                bsPdv.VendaPdv.VlrProduto = 0;
            }
            else
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Valor do produto não permitido." });
            }
        }

        /// <summary>
        /// Feeds scanner readings into EnterBarra one by one. Blank readings are skipped, and the
        /// loop stops at the first reading that does not give a sale.
        /// </summary>
        public void CodBarraLeitor(string[] barras)
        {
            foreach (string dadoDigitado in barras)
            {
                if (!string.IsNullOrWhiteSpace(dadoDigitado))
                {
                    // Text already in the box is prepended, so typing '3*' and then scanning
                    // 7891234 sells '3*7891234'.
                    string texto1 = this.ucDisplayOperador.txtDisplayInputBarra.Text;
                    bool venda = this.EnterBarra(texto1 + dadoDigitado);
                    GBL.FrmMainREF.DescansoTela.Descanso = 0;
                    GBL.TelaOwner = this;
                    ucDisplayOperador.Focus();
                    if (!venda)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the entry [price:][quantity*]code[,ids], sells it and returns whether
        /// VendeProdutoPDV reported a sale. The price path goes through VendeProdutoOutroPreco and
        /// always returns false. Exceptions are logged and shown and also return false.
        /// GBL.TelaOwner is reset to this window in every case.
        /// </summary>
        public bool EnterBarra(string dadoDigitado)
        {
            bool venda = false;
            try
            {
                string preco = "";
                string barra = dadoDigitado;
                string quantidade = "";
                // The price comes before ':'. For '12,50:7891234' the price is '12,50' and the
                // code '7891234'. For '10:2*789' the price is '10', and '2*789' goes on to the
                // quantity step.
                bool indexOf = dadoDigitado.IndexOf(":") != -1;
                if (indexOf)
                {
                    preco = dadoDigitado.Substring(0, dadoDigitado.IndexOf(":"));
                    barra = dadoDigitado.Substring(dadoDigitado.IndexOf(":") + 1, dadoDigitado.Length - dadoDigitado.IndexOf(":") - 1);
                }
                // The '*' is searched for in the whole entry but cut from the code part, so
                // '2*789' gives quantity '2' and code '789'.
                bool isNoFraction = dadoDigitado.IndexOf("*") != -1;
                if (isNoFraction)
                {
                    quantidade = barra.Substring(0, barra.IndexOf("*"));
                    // A quantity above 1 needs a management permission when PedeSenhaVendaMultipla
                    // is set; refusing it returns false without selling. GBL.thrdBarra2 is started
                    // before the permission dialog and aborted after it on both outcomes.
                    if (quantidade.ToInt32() > 1)
                    {
                        FNC.GravaLogInfo("trace-before->bsPdv.Parametros.PedeSenhaVendaMultipla.ToBool()" + DateTime.Now.ToShortDateTimeString());
                        if (bsPdv.Parametros.PedeSenhaVendaMultipla.ToBool())
                        {
                            GBL.GravaLogTraceEnterBarra2 = true;
                            GBL.IniciaThreadBarra2();
                            if (!GBL.ExibeTelaPermissaoOperador("Venda Multipla", TipoAcessoOperador.permite_acesso_gerencia, true, true))
                            {
                                GBL.GravaLogTraceEnterBarra2 = false;
                                FNC.GravaLogInfo("trace-before->1GBL.thrdBarra2.Abort();" + DateTime.Now.ToShortDateTimeString());
                                GBL.thrdBarra2.Abort();
                                FNC.GravaLogInfo("trace-after->1GBL.thrdBarra2.Abort();" + DateTime.Now.ToShortDateTimeString());
                                return false;
                            }
                            GBL.GravaLogTraceEnterBarra2 = false;
                            FNC.GravaLogInfo("trace-before->2GBL.thrdBarra2.Abort();" + DateTime.Now.ToShortDateTimeString());
                            GBL.thrdBarra2.Abort();
                            FNC.GravaLogInfo("trace-before->2GBL.thrdBarra2.Abort();" + DateTime.Now.ToShortDateTimeString());
                        }
                        FNC.GravaLogInfo("trace-after->bsPdv.Parametros.PedeSenhaVendaMultipla.ToBool()" + DateTime.Now.ToShortDateTimeString());
                        quantidade = barra.Substring(0, barra.IndexOf("*"));
                    }
                    barra = barra.Substring(barra.IndexOf("*") + 1, barra.Length - barra.IndexOf("*") - 1);
                }
                // Everything after the code's first comma goes to idsMultObsItem, so '789,3,5'
                // sells '789' with '3,5'. This runs after the price split, so a comma in the price
                // is never taken for it.
                if (barra.IndexOf(",") != -1)
                {
                    bsPdv.VendaPdv.idsMultObsItem = barra.Substring(barra.IndexOf(",") + 1, barra.Length - barra.IndexOf(",") - 1);
                    barra = barra.Substring(0, barra.IndexOf(","));
                }
                bsPdv.VendaPdv.CodBarra = barra;
                bsPdv.VendaPdv.Qtde = quantidade.ToDecimal();
                bsPdv.VendaPdv.QtdeInfo = isNoFraction;
                bsPdv.VendaPdv.ProdImportado = false;
                bsPdv.VendaPdv.ProdMontado = false;
                // BsVenda.UtilizaCartaoPromocao is called only before the first item of a sale.
                if (bsPdv.VendaPdv.listaProd.Count == 0)
                    BsVenda.UtilizaCartaoPromocao();
                if (!indexOf)
                {
                    venda = bsPdv.VendaPdv.VendeProdutoPDV(false, false, false, -1);
                    // The observation fields are cleared after a normal sale so they do not attach
                    // to the next item.
                    bsPdv.VendaPdv.idsMultObsItem = "";
                    bsPdv.VendaPdv.MultObservacaoItem = "";
                }
                else
                {
                    this.VendeProdutoOutroPreco(barra, preco.ToDecimal());
                }
                BsVenda.verificouEmb = false;
                // When there was no sale, AtualizaVendaUI redraws from the last item of listaProd,
                // or just clears the input when the list is empty.
                if (!venda)
                {
                    this.AtualizaVendaUI();
                }
            }
            catch (Exception e)
            {
                GBL.GravarErroExibirTela(e);
            }
            GBL.TelaOwner = this;
            return venda;
        }

        /// <summary>
        /// Keeps the grid rows, volume and subtotal in step with bsPdv.VendaPdv.listaProd. Each
        /// call handles one case: a new last item (all flags false), or the cancellation, discount
        /// or observation of the row at idItem. idItem indexes both itemSource and listaProd.
        /// Afterwards volume and subtotal are recomputed, the list is rebound and refreshed, and
        /// the view scrolls to the row just added.
        /// </summary>
        public void AtualizaGridVolumeSubtotal(int idItem, bool cancelamento, bool desconto, bool observacao)
        {
            this.SetaDisplayBL_UI("");
            GBL.Repaint(this);
            List<Produto> listaProduto = bsPdv.VendaPdv.listaProd;
            // An empty list is also replaced, so after LimpaGridHoraOperVenda the first item
            // builds and binds a new row list.
            if (this.itemSource.IsNullOrEmpty())
            {
                this.itemSource = new List<ModeloProdutoVenda>();
                this.lstVenda.ItemsSource = this.itemSource;
            }
            
            //Caso seja adição de novo item
            ModeloProdutoVenda mpv = null;
            // A row is added only while listaProd is longer than itemSource, so a repeated call
            // with no new product adds nothing.
            if ((!cancelamento && !desconto && !observacao) && (listaProduto.Count > 0 && listaProduto.Count > this.itemSource.Count))
            {
                int itemListaProdutoVenda = listaProduto.Count - 1;

                int indexItemSource = this.itemSource.Count;
                // Checks whether the last row already shows the last product, so the same product
                // never gets two rows.
                bool existsProdTaxa = this.itemSource.Count > 0 ? this.itemSource[indexItemSource-1].IndiceListaProdVenda == itemListaProdutoVenda : false;

                // A fee product (prodTaxa) gets a row only when vlrProdTaxa is positive; ordinary
                // products always get one.
                if ((listaProduto[itemListaProdutoVenda].prodTaxa && listaProduto[itemListaProdutoVenda].vlrProdTaxa > 0
                    && !existsProdTaxa) || (!listaProduto[itemListaProdutoVenda].prodTaxa && !existsProdTaxa))
                {
                    mpv = new ModeloProdutoVenda();
                    mpv.CodBarra = listaProduto[itemListaProdutoVenda].produto.CodBarra;
                    mpv.Descricao = listaProduto[itemListaProdutoVenda].produto.Descricao;
                    // Indice numbers rows from 1, so the fourth row gets 4.
                    mpv.Indice = (indexItemSource) + 1;
                    mpv.Mesa = listaProduto[itemListaProdutoVenda].codComanda.ToInt32();
                    mpv.IndiceListaProdVenda = itemListaProdutoVenda;
                    if (!listaProduto[itemListaProdutoVenda].Inativo)
                    {
                        // Fractional items add 1 unit and others add their quantity: 3 units of
                        // one product add 3, while 0.750 of a weighed product adds 1. Inactive
                        // items add nothing.
                        volume += listaProduto[itemListaProdutoVenda].produto.PermiteFraciona ? 1 : listaProduto[itemListaProdutoVenda].produto.QtdeVenda.ToInt32();
                    }
                    mpv.Cancelado = listaProduto[itemListaProdutoVenda].Inativo;
                    mpv.Quantidade = listaProduto[itemListaProdutoVenda].produto.QtdeVenda;
                    mpv.Unidade = listaProduto[itemListaProdutoVenda].produto.UndVenda;
                    // Fee rows show vlrProdTaxa as both their unit price and their subtotal.
                    mpv.VlrPrecoUnitario = listaProduto[itemListaProdutoVenda].prodTaxa ? listaProduto[itemListaProdutoVenda].vlrProdTaxa : listaProduto[itemListaProdutoVenda].produto.VlrPrecoVenda;
                    mpv.Observacao = listaProduto[itemListaProdutoVenda].ObsItemVenda;
                    mpv.VlrDesconto = listaProduto[itemListaProdutoVenda].VlrDesconto;
                    mpv.Tributo = FNC.FormataST(listaProduto[itemListaProdutoVenda].produto.Tributacao);
                    mpv.ValorSubTotal = listaProduto[itemListaProdutoVenda].prodTaxa ? listaProduto[itemListaProdutoVenda].vlrProdTaxa : listaProduto[itemListaProdutoVenda].Prod.VlrBruto;
                    // Each row's subtotal is cut to two decimals with RoundingRule.Truncate.
                    mpv.ValorSubTotal = mpv.ValorSubTotal.ToDecimal(2, RoundingRule.Truncate);
                    this.itemSource.Add(mpv);
                }
            }
            else if (cancelamento)
            {
                // Cancelling marks the row cancelled and subtracts the same unit count the row
                // added.
                this.itemSource[idItem].Cancelado = true;
                volume -= listaProduto[idItem].produto.PermiteFraciona ? 1 : listaProduto[idItem].produto.QtdeVenda.ToInt32();
                // Cancelling a fee product makes every fee product in the sale inactive.
                if (listaProduto[idItem].prodTaxa)
                {
                    for (int i = 0; i < listaProduto.Count; i++)
                    {
                        if (listaProduto[i].prodTaxa)
                            listaProduto[i].Inativo = true;
                    }
                }
            }
            else if (desconto)
            {
                this.itemSource[idItem].VlrDesconto = listaProduto[idItem].VlrDesconto;
            }
            else if (observacao)
            {
                this.itemSource[idItem].Observacao = listaProduto[idItem].ObsItemVenda;
            }

            //Calcular subtotal
            this.SetaVolume_UI(volume);
            // Only active items count: gross values of 10.00 and 5.00 with a 1.00 discount and no
            // surcharge give 14.00, which is stored in vlr_subtotal and shown.
            List<Produto> lstBruto = bsPdv.VendaPdv.listaProd.FindAll(p => !p.Inativo);
            
            decimal somaBruto = lstBruto != null ? lstBruto.Sum(p => p.produto.VlrBruto) : 0;
            decimal somaDesconto = lstBruto != null ? lstBruto.Sum(p => p.VlrDesconto) : 0;
            decimal somaAcrescimo = lstBruto != null ? lstBruto.Sum(p => p.VlrAcrescimo) : 0;
            decimal subtotal = somaBruto - somaDesconto + somaAcrescimo;
            bsPdv.VendaPdv.vlr_subtotal = subtotal;

            this.SetaSubTotal_UI(bsPdv.VendaPdv.vlr_subtotal);

            // Rebinding and Items.Refresh make edits to existing rows (cancelled, discount,
            // observation) appear. mpv is still null unless a row was added.
            this.lstVenda.ItemsSource = this.itemSource;
            this.lstVenda.Items.Refresh();
            lstVenda.ScrollIntoView(mpv);
        }

        /// <summary>
        /// Marks item number IDItem as cancelled in the local database and stamps the change with
        /// the database time. Returns true when at least one row changed. Any exception shows a
        /// message and returns false.
        /// </summary>
        private bool CancelaItemBanco(int IDItem)
        {
            string comando;
            bool ret;

            try
            {
                // The target sale is the highest id_pdv_venda_cf found among the item rows, which
                // is the newest sale that has items.
                comando = @"UPDATE PDV_VENDA_CF_ITEM SET CANCELADO = 1, DATAHORA_ALTERACAO = " +
                            bsPdv.dbLocal.GetStrDbValue(DbType.DateTime, bsPdv.PDVDAO.RetornaDataHoraBd()) +
                            " WHERE NUMERO_ITEM = " + IDItem.ToString() +
                            " and id_pdv_venda_cf = (select first 1 id_pdv_venda_cf from pdv_venda_cf_item order by id_pdv_venda_cf DESC)";
                ret = bsPdv.dbLocal.ExecuteNonQuery(comando) > 0;
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Erro ao cancelar o item no banco." });
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Appends a two-line description of item idItem to mensagem for the permission screen,
        /// taken from the comanda list when comanda is true and from the current sale otherwise.
        /// When cancelling an item with IdEmbalagem above 0, the product is looked up by its
        /// package barcode and only the code and description are written.
        /// </summary>
        public void FormataProdutoTelaPermissao(ref string mensagem, int idItem, bool comanda)
        {
            BsBuscaProd bsBuscaProd = new BsBuscaProd(bsPdv.dbLocal)
            {
                SYS_NUM_DEC_QTDE = bsPdv.SYS_NUM_DEC_QTDE,
                SYS_NUM_DEC_VLR = bsPdv.SYS_NUM_DEC_VLR,
                QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca,
                PdvOnline = false,
                PermiteInativo = false
            };
            Produto produtoPermissao = new Produto();
            string cod = "";

            int idEmbalagem = 0;

            if (comanda)
            {
                idEmbalagem = FrmMenuComanda.ListaComanda[idItem].IdEmbalagem;

                if (idEmbalagem > 0 && Status.EmProcessoCancelamento)
                {
                    cod = FrmMenuComanda.ListaComanda[idItem].produto.CodBarraEmbal;
                    bsBuscaProd.TentaBuscar(cod, ref produtoPermissao.produto, false);
                }
                else
                {
                    cod = FrmMenuComanda.ListaComanda[idItem].produto.CodBarra;
                    produtoPermissao = FrmMenuComanda.ListaComanda[idItem];
                }
            }
            else
            {
                idEmbalagem = bsPdv.VendaPdv.listaProd[idItem].IdEmbalagem;

                if (idEmbalagem > 0 && Status.EmProcessoCancelamento)
                {
                    cod = bsPdv.VendaPdv.listaProd[idItem].produto.CodBarraEmbal;
                    bsBuscaProd.TentaBuscar(cod, ref produtoPermissao.produto, false);
                }
                else
                {
                    cod = bsPdv.VendaPdv.listaProd[idItem].produto.CodBarra;
                    produtoPermissao = bsPdv.VendaPdv.listaProd[idItem];
                }
            }
            var item = idItem + 1;
            var flagCancelaItemEmbalagem = true;
            if (Status.EmProcessoCancelamento)
            {
                flagCancelaItemEmbalagem = idEmbalagem <= 0;
            }
            // Item numbers are 1-based and zero-padded, so idItem 4 prints '005'; package items
            // get blanks instead.
            mensagem += flagCancelaItemEmbalagem ? item.ToString("000") + "  " : "  ";
            // Fixed widths of 25 and 40 characters line the columns up in a monospaced box.
            mensagem += produtoPermissao.produto.CodBarra.PadRight(25, ' ');
            mensagem += produtoPermissao.produto.Descricao.PadRight(40, ' ') + Environment.NewLine;
            if (flagCancelaItemEmbalagem)
            {
                mensagem += produtoPermissao.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE).PadRight(10, ' ');
                mensagem += produtoPermissao.produto.UndVenda.PadRight(3, ' ') + "   X   ";
                mensagem += produtoPermissao.produto.VlrPrecoVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).PadRight(12, ' ');
                string tribut = "";
                tribut = FNC.FormataST(produtoPermissao.produto.Tributacao);

                mensagem += "   " + tribut + "   ";
                // The letter mirrors bsPdv.SYS_REGRA_IAT, which also picks the rounding of the
                // line total below.
                mensagem += bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? "   A   " : "   T   ";
                decimal vlrSubTotalShow = 0m;
                vlrSubTotalShow = produtoPermissao.produto.QtdeVenda * produtoPermissao.produto.VlrPrecoVenda;
                // For 3 × 3.335 = 10.005, the rounding rule gives 10.01 and the truncating rule
                // 10.00.
                vlrSubTotalShow = vlrSubTotalShow.ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                mensagem += vlrSubTotalShow.ToString("#,##0.00").PadLeft(12, ' ');
            }
        }

        /// <summary>
        /// True while any item-selection mode (cancel, discount or observation) is on.
        /// lstVenda_SelectionChanged allows a selection only then.
        /// </summary>
        public bool EmFuncao()
        {
            bool funcao = false;
            bool EmProcessoCancelamento = Status.EmProcessoCancelamento;
            bool EmProcessoDesconto = Status.EmProcessoDesconto;
            bool EmProcessoObs = Status.EmProcessoObs;
            if (EmProcessoCancelamento | EmProcessoDesconto | EmProcessoObs)
                funcao = true;
            return funcao;
        }

        /// <summary>
        /// Applies one key to the operator display dsp; digitos is the number of decimals allowed
        /// and ecoaBarra turns the keyboard echo on. Digits are only echoed, because KeyPress lets
        /// numeric characters reach the text box itself. ',', '*' and ':' are appended here under
        /// the entry-format rules, and backspace trims the last character. Apart from removing a
        /// selection, every edit needs bsPdv.TECBLO; without it only the cursor moves.
        /// </summary>
        private static void ExibirDigito(UcDisplay dsp, KeyEventArgs e, bool ecoaBarra, int digitos)
        {
            long key = GBL.ConvertKeyShort(e);
            WinFormsKey tecla = (WinFormsKey)key;
            long keyvalue = (int)tecla;

            // A full display accepts only backspace. Any other key ends the method here without
            // marking the event handled.
            if (dsp.txtDisplayInput.MaxLength == dsp.DisplayInput.Length && (keyvalue != (long)bsPdv.Teclado.CodBackspace))
            {
            }
            else
            {
                // Selected text is removed first, and the reduced keyboard gets one delete per
                // removed character.
                if (dsp.SelectionLength > 0)
                {
                    if (bsPdv.TECBLO != null)
                    {
                        for (int i = dsp.SelectionLength; i > 0; i--)
                        {
                            bsPdv.TECBLO.Apaga();
                        }
                    }
                    dsp.DisplayInput = dsp.DisplayInput.Remove(dsp.SelectionStart, dsp.SelectionLength);
                }

                // Limits digits on displays of length 10, 12 or 15; lengths 9, 11, 13 and 14 pass
                // this test but get no limit, and the sales display set to 20 is outside it. With
                // MaxLength 10 and 2 decimals, '123,45' takes no more digits. '123456' (10 − 4 = 6
                // digits, dots ignored) also takes none until a comma is typed.
                if ((digitos >= 2) && (dsp.MaxLength >= 9 && dsp.MaxLength <= 15) && dsp.SelectionLength == 0 &&
                    keyvalue != (long)bsPdv.Teclado.CodBackspace &&
                    keyvalue != (long)bsPdv.Teclado.CodVirgula &&
                    keyvalue != (long)bsPdv.Teclado.CodVezes)
                {
                    var maxlength = dsp.MaxLength;
                    var tempdigit = dsp.DisplayInput.Replace(".", "");
                    switch (maxlength)
                    {
                        case 10:
                        case 12:
                        case 15:
                            {
                                if (tempdigit.IndexOf(',') > -1)
                                {
                                    int right = tempdigit.Split(',')[1].Length;
                                    if (right == digitos)
                                        return;
                                }
                                else
                                {
                                    int left = tempdigit.Length;
                                    if (left == maxlength - 4)
                                        return;
                                }
                            }
                            break;
                    }
                }

                if (bsPdv.TECBLO != null)
                {
                    if (keyvalue == (long)bsPdv.Teclado.CodBackspace)
                    {
                        if (dsp.DisplayInput.Trim() != "")
                        {
                            // For a GT55TEC keyboard, the backspace echo is skipped while the
                            // input has 33 to 39 characters.
                            if (bsPdv.TECBLO.It_teclado is GT55TEC && (dsp.DisplayInput.Length < 33 || dsp.DisplayInput.Length >= 40))
                            {
                                if (ecoaBarra) bsPdv.TECBLO.Apaga();
                            }
                            dsp.DisplayInput = dsp.DisplayInput.Substring(0, dsp.DisplayInput.Length - 1);
                        }
                    }
                    else
                    {
                        if (dsp.DisplayInput.Length < dsp.MaxLength)
                        {
                            // Digits and numpad digits are matched against the configured key
                            // codes and only echoed; DisplayInput is not changed here.
                            if (keyvalue == (long)bsPdv.Teclado.CodZero || tecla == WinFormsKey.NumPad0)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("0", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodUm || tecla == WinFormsKey.NumPad1)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("1", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodDois || tecla == WinFormsKey.NumPad2)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("2", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodTres || tecla == WinFormsKey.NumPad3)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("3", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodQuatro || tecla == WinFormsKey.NumPad4)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("4", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodCinco || tecla == WinFormsKey.NumPad5)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("5", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodSeis || tecla == WinFormsKey.NumPad6)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("6", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodSete || tecla == WinFormsKey.NumPad7)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("7", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodOito || tecla == WinFormsKey.NumPad8)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("8", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodNove || tecla == WinFormsKey.NumPad9)
                            {
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("9", dsp.txtDisplayInput);
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodVirgula)
                            {
                                // A comma is never accepted right after ',' or '*'.
                                var text = dsp.DisplayInput;
                                if (text.EndsWith(",") || text.EndsWith("*"))
                                {
                                    e.Handled = true;
                                    return;
                                }
                                else if (text.IndexOf('*') != -1 && text.IndexOf(",") != -1)
                                {
                                    // Once both '*' and ',' are present, further commas are
                                    // accepted.
                                    if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                                    dsp.DisplayInput += ",";
                                }
                                else
                                {
                                    // Otherwise a comma is accepted when none exists yet. It is
                                    // also accepted when exactly one exists, a ':' is present and
                                    // no '.' was typed, so '12,50:789' can still take the comma
                                    // that starts the ids part.
                                    bool containsComma = text.IndexOf(',') >= 0;
                                    if (containsComma)
                                    {
                                        text = text.Remove(text.IndexOf(','), 1);
                                    }
                                    bool containsComma2 = text.IndexOf(',') >= 0 || text.IndexOf(',') > text.IndexOf(':');
                                    text = dsp.DisplayInput;
                                    if (!containsComma || ((text.IndexOf(':') != -1 && !containsComma2) && dsp.DisplayInput.IndexOf('.') == -1))
                                    {
                                        if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput(",", dsp.txtDisplayInput);
                                        dsp.DisplayInput += ",";
                                    }
                                }
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodVezes && dsp.DisplayInput.IndexOf("*") == -1)
                            {
                                // '*' is accepted only once.
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput("*", dsp.txtDisplayInput);
                                dsp.DisplayInput += "*";
                            }
                            else if (keyvalue == (long)bsPdv.Teclado.CodDoisPontos && dsp.DisplayInput.IndexOf(":") == -1 && dsp.DisplayInput.IndexOf("*") == -1)
                            {
                                // ':' is accepted once and only before any '*', so a price always
                                // comes before the quantity.
                                if (ecoaBarra) bsPdv.TECBLO.ExibirTextoImput(":", dsp.txtDisplayInput);
                                dsp.DisplayInput += ":";
                            }
                            else
                            {
                                // Any other key on a PCAT keyboard in barcode mode returns without
                                // moving the cursor or marking the key handled.
                                if (dsp.DInputMode == DisplayInputMode.CodBarra && bsPdv.Teclado != null && bsPdv.Teclado.Descricao.Equals("PCAT", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
                // Moves the cursor to the end and consumes the key.
                dsp.SelectionStart = dsp.DisplayInput.Length;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lets a key open a menu only when at least 100 ms have passed since lastUserInput, so one
        /// keystroke seen by both the screen's and the sale's handlers opens one menu. On the first
        /// check, or when the stored time is on a later date, lastUserInput is set to now and the
        /// menu is allowed.
        /// </summary>
        private bool PermiteExibirMenu()
        {
            DateTime now = DateTime.Now;
            bool retorno;
            if (this.lastUserInput == DateTime.MinValue || this.lastUserInput.Date > now.Date)
            {
                this.lastUserInput = now;
                retorno = true;
            }
            else
            {
                // Example: a sale by Enter at 10:00:00.000 and a key at 10:00:00.040 are 40 ms
                // apart, so no menu opens.
                retorno = (now.Subtract(this.lastUserInput).TotalMilliseconds >= 100.0);
            }
            return retorno;
        }

        /// <summary>
        /// Turns the Windows Forms key in teclaPress into a WPF KeyEventArgs, mapping the virtual
        /// key through KeyInterop with timestamp 0 and KeyDownEvent. It hands the result straight
        /// to txtDisplayInput_KeyDown, which stores it in keyEventArgs. The source is the
        /// keyboard's active source, else this window's; with neither, keyEventArgs keeps its
        /// previous value.
        /// </summary>
        private void AdicionarKey(object sender)
        {
            System.Windows.Input.Key key = System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)this.teclaPress.KeyCode);
            if (System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource != null)
            {
                System.Windows.Input.KeyEventArgs e2 = new System.Windows.Input.KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource, 0, key)
                {
                    RoutedEvent = System.Windows.Input.Keyboard.KeyDownEvent
                };
                this.txtDisplayInput_KeyDown(sender, e2);
            }
            else
            {
                System.Windows.PresentationSource presentationSource = System.Windows.PresentationSource.FromVisual(this);
                if (presentationSource != null)
                {
                    System.Windows.Input.KeyEventArgs e = new System.Windows.Input.KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, presentationSource, 0, key)
                    {
                        RoutedEvent = System.Windows.Input.Keyboard.KeyDownEvent
                    };
                    this.txtDisplayInput_KeyDown(sender, e);
                }
            }
        }

        /// <summary>
        /// Handles the hosted text box KeyDown: arrows move through the sold items, and other keys
        /// are recorded for KeyPress. Exceptions are swallowed, so one key cannot stop the input
        /// chain.
        /// </summary>
        private void PermiteComandoTecla(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                System.Windows.Forms.TextBox textboxWinForms = sender as System.Windows.Forms.TextBox;
                // Selected text is deleted before the key is processed.
                if (textboxWinForms.SelectionLength > 0)
                {
                    textboxWinForms.Text = textboxWinForms.Text.Remove(textboxWinForms.SelectionStart, textboxWinForms.SelectionLength);
                }

                WinFormsKey tecla = (WinFormsKey)e.KeyCode;

                // Verificação da seta para baixo
                if (tecla == WinFormsKey.Down)
                {
                    // Down steps through the sold items, filling the display with each barcode,
                    // and clears the display once past the last one. With 3 items at index 2, Down
                    // moves to index 3 and clears; a further Down stays at 3.
                    if (bsPdv.VendaPdv.listaProd.Count > 0)
                    {
                        int newIndice = bsPdv.VendaPdv.IndiceProdutoSetaUpDown + 1;
                        if (bsPdv.VendaPdv.listaProd.Count > newIndice)
                        {
                            bsPdv.VendaPdv.IndiceProdutoSetaUpDown++;
                            this.ucDisplayOperador.DisplayInput = bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.IndiceProdutoSetaUpDown].Prod.CodBarra;
                        }
                        else
                        {
                            if (bsPdv.VendaPdv.listaProd.Count >= newIndice)
                            {
                                bsPdv.VendaPdv.IndiceProdutoSetaUpDown++;
                            }
                            this.ucDisplayOperador.DisplayInput = "";
                        }
                        textboxWinForms.SelectionStart = textboxWinForms.TextLength;
                        e.Handled = true;
                    }
                }
                else if (tecla == WinFormsKey.Up)
                {
                    if (bsPdv.VendaPdv.listaProd.Count > 0)
                    {
                        int newIndice = bsPdv.VendaPdv.IndiceProdutoSetaUpDown - 1;
                        // Up never goes below 0: at index 0 it shows item 0 again, and from the
                        // cleared position 3 it shows item 2.
                        if (bsPdv.VendaPdv.listaProd.Count > newIndice && newIndice >= 0)
                        {
                            bsPdv.VendaPdv.IndiceProdutoSetaUpDown--;
                            this.ucDisplayOperador.DisplayInput = bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.IndiceProdutoSetaUpDown].Prod.CodBarra;
                        }
                        else
                        {
                            this.ucDisplayOperador.DisplayInput = bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.IndiceProdutoSetaUpDown].Prod.CodBarra;
                        }
                        textboxWinForms.SelectionStart = textboxWinForms.TextLength;
                        e.Handled = true;
                    }
                }
                else
                {
                    // Navigation and Delete keys are consumed without editing. Up and Down reach
                    // this branch only when the sale has no items.
                    if (e.KeyCode == System.Windows.Forms.Keys.Left
                        || e.KeyCode == System.Windows.Forms.Keys.Up
                        || e.KeyCode == System.Windows.Forms.Keys.Right
                        || e.KeyCode == System.Windows.Forms.Keys.Down
                        || e.KeyCode == System.Windows.Forms.Keys.Delete)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        // Every other key is kept for the KeyPress that follows.
                        this.teclaPress = e;
                    }
                    textboxWinForms.SelectionStart = textboxWinForms.TextLength;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves the previous GBL.TelaOwner for closing, takes ownership and focus, and redraws the
        /// barcode box and the info bar.
        /// </summary>
        private void frmVenda_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;
            ucDisplayOperador.Focus();
            this.ucDisplayOperador.LayoutInputBarra();
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        /// <summary>
        /// Shows the image at the current index, then advances it; ExibeImagem wraps the index once
        /// it passes the count.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            this.ExibeImagem();
            numeroImagem++;
        }

        /// <summary>
        /// Starts a 5-second DispatcherTimer for the image rotation; its ticks run on the UI
        /// thread.
        /// </summary>
        private void CarregaImagens(object sender, RoutedEventArgs e)
        {
            DispatcherTimer _timer = new DispatcherTimer();
            _timer.Stop();
            _timer.Tick += _timer_Tick;
            _timer.Interval = TimeSpan.FromSeconds(5);
            _timer.Start();
        }

        /// <summary>
        /// Window-level key handler that swallows every key while FNC.ComandaImportacaoItens is
        /// set. Otherwise it swallows Tab and opens menus through GBL.ExibirMenu behind the 100 ms
        /// gate. The drawer key refreshes the reduced keyboard display, and the client label is
        /// resynchronised with the sale. Payment keys start a payment when no menu took the key.
        /// </summary>
        private void frmVenda_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!FNC.ComandaImportacaoItens)
            {
                //Verifica tempo descanso de tela
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.KeyDownTela(sender, e);

                long key = GBL.ConvertKeyShort(e);

                if (e.Key == Key.Tab)
                {
                    e.Handled = true;
                }
                else
                {
                    bool menuexibido = false;

                    //Evita que o menu seja exibido se menos de 100ms.
                    //Exemplo: CTRL+M --> Chamará as teclas do Menu (tela) e pela Venda
                    bool permiteExibirMenu = PermiteExibirMenu();

                    if (permiteExibirMenu)
                    {
                        menuexibido = GBL.ExibirMenu(sender, e, key);

                        if (permiteExibirMenu)
                        {
                            // Focus returns to the display except after the item cancel, item
                            // discount and item observation keys. Those flows continue in
                            // lstVenda_KeyDown with the list focused.
                            GBL.CarregaBarraInfo(this.grdBarraInfo);

                            //Coloca cursor no displayinput do form, exceto após escolher uma dessas opções.
                            if (e.Key != GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto) && e.Key != GBL.ConverteTeclas((short)bsPdv.Teclado.CodDescontoItem) && e.Key != GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto))
                                ucDisplayOperador.Focus();
                            GBL.TelaOwner = this;
                        }
                    }

                    if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodGaveta))
                    {
                        // Verifica se tem que exibir para os displays do teclado
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            // During a sale the keyboard shows the product and Qtde × VlrProduto
                            // (2 × 4.50 = 9.00) along with the subtotal from txbSubTotal.
                            // Otherwise it returns to the start-of-sale screen.
                            if (Status.EmProcessoVenda)
                            {
                                bsPdv.TECBLO.LimparLinha(1);
                                bsPdv.TECBLO.LimparLinha(2);

                                decimal vl = bsPdv.VendaPdv.Qtde * bsPdv.VendaPdv.VlrProduto;

                                bsPdv.TECBLO.ExibirProduto(lastProdInput.produto.Descricao, this.txbSubTotal.Text.ToDecimal(), vl);
                            }
                            else
                            {
                                bsPdv.TECBLO.LimparLinha(1);
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                        }
                    }

                    // For a blank name, the label shows the consumer's RazaoSocial when both
                    // document and RazaoSocial exist, 'Sem nome' for a registered client
                    // (IdCliente above 0), and is cleared otherwise. 'CONSUMIDOR' with no id and
                    // no document is also cleared. Any other name is shown.
                    if (bsPdv.VendaPdv.cadClienteVenda != null)
                    {
                        if (bsPdv.VendaPdv.cadClienteVenda.Nome.Equals(""))
                        {
                            if ((bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNotNullOrEmpty()) && (bsPdv.VendaPdv.Consumidor.RazaoSocial.IsNotNullOrEmpty()))
                            {
                                this.SetaCliente_UI(bsPdv.VendaPdv.Consumidor.RazaoSocial);
                            }
                            else if (bsPdv.VendaPdv.cadClienteVenda.IdCliente > 0)
                            {
                                this.txbNomeCliente.Text = "Sem nome";
                                this.SetaCliente_UI("Sem nome");
                            }
                            else
                            {
                                bsPdv.SetaCliente_UI("");
                            }
                        }
                        else if (bsPdv.VendaPdv.cadClienteVenda.Nome.Equals("CONSUMIDOR") &&
                                 bsPdv.VendaPdv.cadClienteVenda.IdCliente < 1 &&
                                 bsPdv.VendaPdv.Consumidor.CpfCnpj.IsNullOrEmpty())
                        {
                            bsPdv.SetaCliente_UI("");
                        }
                        else
                        {
                            this.txbNomeCliente.Text = bsPdv.VendaPdv.cadClienteVenda.Nome;
                            this.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                        }
                    }

                    // Payment keys act only when no menu consumed the key; a consumed key is
                    // marked handled.
                    if (!menuexibido)
                    {
                        
                        if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto1) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto4) ||
                            e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto2) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto3) ||
                            e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto5) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodFormaPgto6) ||
                            e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodOutros) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodDesconto))
                        {
                            GBL.ExecutarPagamento(key, menuexibido);
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// Main input path for the barcode box. For each character it rebuilds the WPF key from the
        /// preceding KeyDown. Then, under a reentry guard, it opens a menu, sells the entry on
        /// Enter, or passes the key to ExibirDigito. When no sale is in progress, the
        /// hour/operator/sale panel and the grid state are reset afterwards.
        /// </summary>
        private void txtDisplayInputBarra_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!FNC.ComandaImportacaoItens)
            {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;

                AdicionarKey(sender);

                // Key.None means the key could not be mapped, and the character is dropped.
                if (keyEventArgs.Key != Key.None)
                {
                    // teclaPress is the key PermiteComandoTecla recorded at KeyDown, so KeyDown
                    // must run before KeyPress for these checks.
                    if (teclaPress.KeyCode == System.Windows.Forms.Keys.Tab)
                    {
                        e.Handled = true;
                        return;
                    }

                    if (!insideDisplayInput_KeyDown)
                    {
                        insideDisplayInput_KeyDown = true;
                        long key = GBL.ConvertKeyShort(keyEventArgs);
                        bool menuexibido = false;

                        bool permiteExibirMenu = PermiteExibirMenu();
                        if (permiteExibirMenu)
                        {
                            menuexibido = GBL.ExibirMenu(sender, keyEventArgs, key);
                        }

                        // Enter with a non-blank entry sells it if GBL.PermiteEditarVenda allows
                        // adding items; otherwise the entry is cleared and a message is shown.
                        if (teclaPress.KeyCode == System.Windows.Forms.Keys.Return
                            && this.ucDisplayOperador.DisplayInput.Trim() != "")
                        {
                            if (GBL.PermiteEditarVenda(TipoAcaoOperador.Vende_Item))
                            {
                                this.EnterBarra(this.ucDisplayOperador.DisplayInput);
                                // Setting menuexibido skips ExibirDigito. The new lastUserInput
                                // holds menus off for 100 ms, so this Enter does not also act as a
                                // menu key.
                                menuexibido = true; //Suprime o segundo teclado
                                lastUserInput = DateTime.Now;
                            }
                            else
                            {
                                this.ucDisplayOperador.DisplayInput = "";
                                GBL.ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                            }
                        }
                        if (!menuexibido)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                // With the reduced keyboard, the UI thread sleeps DelayLeitorPS2
                                // milliseconds before each key is handled.
                                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                                {
                                    Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                                }
                            }

                            ExibirDigito(ucDisplayOperador, keyEventArgs, true, bsPdv.SYS_NUM_DEC_QTDE);
                            // Digits pass on to the text box, which inserts them. Other characters
                            // are consumed, because ExibirDigito appends the allowed ones itself.
                            if (!e.KeyChar.ToString().ToNumericString().IsNumber())
                                e.Handled = true;
                        }
                        else
                        {
                            e.Handled = true;
                        }
                        insideDisplayInput_KeyDown = false;
                    }

                    // Between sales, the hour/operator/sale labels are hidden and itemSource and
                    // volume are reset, so the next sale's first item starts a new grid list.
                    if (!Status.EmProcessoVenda)
                    {
                        this.LimpaGridHoraOperVenda();
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch
            {
                // Resetting the guard keeps one failed key from blocking all later input.
                insideDisplayInput_KeyDown = false;
            }
            }
            else
                e.Handled=true;
        }

        /// <summary>
        /// Clicking the barcode box clears the list selection and all three item-selection modes.
        /// </summary>
        private void txtDisplayInputBarra_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.lstVenda.SelectedIndex = -1;
            GBL.TelaOwner = this;
            Status.EmProcessoCancelamento = false;
            Status.EmProcessoObs = false;
            Status.EmProcessoDesconto = false;
        }

        /// <summary>
        /// Only stores the arguments for the KeyPress handler; AdicionarKey calls it directly.
        /// </summary>
        private void txtDisplayInput_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.keyEventArgs = e;
        }

        private void txtDisplayInputBarra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            PermiteComandoTecla(sender, e);
        }

        /// <summary>
        /// Redraws from the last item of listaProd: the code goes bottom left, the gross value
        /// bottom right, and 'quantity unit X description' on top. It then updates the grid, volume
        /// and subtotal. With no items, only the input is cleared.
        /// </summary>
        private void AtualizaVendaUI()
        {
            if (bsPdv.VendaPdv.listaProd.Count > 0)
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                int cEm = bsPdv.VendaPdv.listaProd.Count;
                Produto produto = bsPdv.VendaPdv.listaProd[cEm - 1];

                this.SetaDisplayBL_UI(produto.produto.CodBarra);
                this.SetaDisplayBR_UI(produto.produto.VlrBruto.ToString("#,###,##0.00"));
                // Whole quantities print plainly ('2 UN X ...'); fractional ones use
                // SYS_NUM_DEC_QTDE decimals. The description is cut to 30 characters.
                if (produto.produto.QtdeVenda.SubstractDecimalPart() == decimal.Zero)
                {
                    this.SetaDisplayTL_UI(produto.produto.QtdeVenda.ToString() + " " + produto.produto.UndVenda + " X " + produto.produto.Descricao.Truncate(30));
                }
                else
                {
                    this.SetaDisplayTL_UI(produto.produto.QtdeVenda.ToDecimalFormat(bsPdv.SYS_NUM_DEC_QTDE) + " " + produto.produto.UndVenda + " X " + produto.produto.Descricao.Truncate(30));
                }

                // All flags false means 'new last item', and the grid adds a row only if listaProd
                // has grown.
                this.AtualizaGridVolumeSubtotal(0, false, false, false);

                // The repaint is skipped while clienteSemSaldoLiberado is set.
                if (!bsPdv.VendaPdv.clienteSemSaldoLiberado)
                    GBL.Repaint(this);
            }
            else
            {
                this.ucDisplayOperador.DisplayInput = "";
                GBL.Repaint(this);
            }
        }

        /// <summary>
        /// Outside cancel, discount or observation mode, any selection is undone and focus returns
        /// to the display, so rows can be selected only in those modes. Inside a mode, the reduced
        /// keyboard shows the chosen row (index 4 as '005 description') followed by the ESC/ENTER
        /// prompt.
        /// </summary>
        private void lstVenda_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (EmFuncao())
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    if (lstVenda.SelectedIndex >= 0 && lstVenda.SelectedIndex < lstVenda.Items.Count)
                    {
                        bsPdv.TECBLO.LimparLinha(1);
                        bsPdv.TECBLO.LimparLinha(2);

                        bsPdv.TECBLO.PosicionarCursor(1, 0);
                        string item = (lstVenda.SelectedIndex + 1).ToString().FillToLeft('0', 3);
                        bsPdv.TECBLO.ExibirTexto(item + " " + bsPdv.VendaPdv.listaProd[lstVenda.SelectedIndex].produto.Descricao);
                        bsPdv.TECBLO.PosicionarCursor(2, 0);
                        bsPdv.TECBLO.ExibirTexto("<ESC> CANCELA OU <ENTER> CONFIRMA");
                        e.Handled = true;
                    }
                }
            }
            else
            {
                this.lstVenda.SelectedIndex = -1;
                ucDisplayOperador.Focus();
                GBL.TelaOwner = this;
            }
        }

        /// <summary>
        /// Item-list key handler, run as a two-step flow for item cancel, discount and observation.
        /// The first press with nothing selected selects and focuses the last row, or leaves the
        /// mode when every item is inactive. A second press opens GBL.PedeValor to ask for the item
        /// number, while Enter applies the action to the selected row. Esc leaves all modes, and
        /// any other key goes to the menus.
        /// </summary>
        public void lstVenda_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    // With nothing selected, typed digits still reach the operator display through
                    // GBL.ExibirDigito.
                    if (lstVenda.SelectedIndex == -1)
                        GBL.ExibirDigito(ucDisplayOperador, e, true, bsPdv.SYS_NUM_DEC_QTDE);
                }

                // Each mode key acts only during a sale and only while the other two modes are
                // off.
                if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto) && Status.EmProcessoVenda && !Status.EmProcessoDesconto && !Status.EmProcessoObs)
                {
                    if (this.lstVenda.SelectedItem == null)
                    {
                        int teste = 0;
                        for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                        {
                            if (bsPdv.VendaPdv.listaProd[i].Inativo)
                                teste++;
                        }
                        // With 5 items of which all 5 are inactive, the mode is left; with 4
                        // inactive, the last row is selected.
                        if (teste < bsPdv.VendaPdv.listaProd.Count)
                        {
                            // A quantidade de cancelados é diferente ao total de itens
                            int count = lstVenda.Items.Count - 1;
                            lstVenda.SelectedItem = lstVenda.Items.GetItemAt(count);
                            this.lstVenda.ScrollIntoView(lstVenda.SelectedItem);

                            //get the ListViewItem instance and set focus
                            ((ListViewItem)lstVenda.ItemContainerGenerator.ContainerFromItem(lstVenda.SelectedItem)).Focus();
                        }
                        else
                        {
                            Status.EmProcessoCancelamento = false;
                        }
                    }
                    else
                    {
                        this.lstVenda.SelectedIndex = -1;

                        ucDisplayOperador.Focus();
                        GBL.TelaOwner = this;
                        // The item-number prompt runs BsVenda.CancelaItem through
                        // GBL.CriaFuncaoNumItem. The list selection is cleared before and after
                        // the prompt.
                        Func<string, string, bool> acao = (a, b) => { return BsVenda.CancelaItem(a.ToInt32(), b); };
                        Func<string, bool> funcao = GBL.CriaFuncaoNumItem(acao, false);

                        ParamPedeValor parCancela = new ParamPedeValor()
                        {
                            titulo = "Cancelar item",
                            valor = -5,
                            qtdCasaDecimal = 0,
                            nType = NumberType.NUMBER_INTEGER,
                            rule = RoundingRule.Truncate,
                            textoSolicitacao = "N° do Item",
                            funcao = funcao,
                            Transparente = true
                        };
                        GBL.PedeValor(parCancela, "NR. DO ITEM:", parCancela.qtdCasaDecimal);

                        this.lstVenda.SelectedIndex = -1;

                        ucDisplayOperador.Focus();
                        GBL.TelaOwner = this;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }

                        e.Handled = true;
                        Status.EmProcessoCancelamento = false;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodDescontoItem) && Status.EmProcessoVenda && !Status.EmProcessoCancelamento && !Status.EmProcessoObs)
                {
                    if (this.lstVenda.SelectedItem == null)
                    {
                        int teste = 0;
                        for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                        {
                            if (bsPdv.VendaPdv.listaProd[i].Inativo)
                                teste++;
                        }
                        if (teste < bsPdv.VendaPdv.listaProd.Count)
                        {
                            // A quantidade de cancelados é diferente ao total de itens
                            
                            int count = lstVenda.Items.Count - 1;
                            lstVenda.SelectedItem = lstVenda.Items.GetItemAt(count);
                            this.lstVenda.ScrollIntoView(lstVenda.SelectedItem);

                            //get the ListViewItem instance and set focus
                            ((ListViewItem)lstVenda.ItemContainerGenerator.ContainerFromItem(lstVenda.SelectedItem)).Focus();
                        }
                        else
                        {
                            Status.EmProcessoDesconto = false;
                            this.lstVenda.SelectedIndex = -1;

                            ucDisplayOperador.Focus();
                            GBL.TelaOwner = this;
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                        }
                    }
                    else
                    {
                        // Follows the same flow as cancelling, with VendaPdv.DescontoItem as the
                        // action.
                        Func<string, string, bool> acao = (a, b) => { return bsPdv.VendaPdv.DescontoItem(a.ToInt32(), b); };
                        Func<string, bool> funcao = GBL.CriaFuncaoNumItem(acao, false);

                        ParamPedeValor parDeconto = new ParamPedeValor()
                        {
                            titulo = "Desconto no item",
                            valor = -5,
                            qtdCasaDecimal = 0,
                            nType = NumberType.NUMBER_INTEGER,
                            rule = RoundingRule.Truncate,
                            textoSolicitacao = "N° do Item",
                            funcao = funcao,
                            Transparente = true
                        };
                        GBL.PedeValor(parDeconto, "NR DO ITEM:", parDeconto.qtdCasaDecimal);

                        this.lstVenda.SelectedIndex = -1;

                        ucDisplayOperador.Focus();
                        GBL.TelaOwner = this;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }

                        e.Handled = true;
                        Status.EmProcessoDesconto = false;
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodAdicionaObsProduto) && Status.EmProcessoVenda && !Status.EmProcessoDesconto && !Status.EmProcessoCancelamento)
                {
                    if (this.lstVenda.SelectedItem == null)
                    {
                        int teste = 0;
                        for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                        {
                            if (bsPdv.VendaPdv.listaProd[i].Inativo)
                                teste++;
                        }
                        if (teste < bsPdv.VendaPdv.listaProd.Count)
                        {
                            // A quantidade de cancelados é diferente ao total de itens
                            int count = lstVenda.Items.Count - 1;
                            lstVenda.SelectedItem = lstVenda.Items.GetItemAt(count);
                            this.lstVenda.ScrollIntoView(lstVenda.SelectedItem);

                            //get the ListViewItem instance and set focus
                            ((ListViewItem)lstVenda.ItemContainerGenerator.ContainerFromItem(lstVenda.SelectedItem)).Focus();
                        }
                        else
                        {
                            Status.EmProcessoObs = false;
                            this.lstVenda.SelectedIndex = -1;

                            ucDisplayOperador.Focus();
                            GBL.TelaOwner = this;
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                        }
                    }
                    else
                    {
                        // The observation prompt opens only without the reduced keyboard; with it,
                        // the second press does nothing.
                        if (!bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            Func<string, bool> acao = (a) => { return GBL.PedeObservacaoItem(a.ToInt32()); };
                            Func<string, bool> funcao = GBL.CriaFuncaoNumItemObs(acao, false);
                            ParamPedeValor parDeconto = new ParamPedeValor()
                            {
                                titulo = "Observação no Item",
                                valor = -5,
                                qtdCasaDecimal = 0,
                                nType = NumberType.NUMBER_INTEGER,
                                rule = RoundingRule.Truncate,
                                textoSolicitacao = "N° do Item",
                                funcao = funcao,
                                Transparente = true
                            };
                            GBL.PedeValor(parDeconto, "NR. DO ITEM:", parDeconto.qtdCasaDecimal);

                            this.lstVenda.SelectedIndex = -1;

                            ucDisplayOperador.Focus();
                            GBL.TelaOwner = this;
                            Status.EmProcessoObs = false;
                            e.Handled = true;
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                            Status.EmProcessoObs = false;
                        }
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter) && lstVenda.SelectedIndex >= 0 && Status.EmProcessoCancelamento)
                {
                    // Enter cancels the selected row directly through BsVenda.CancelaItem, passing
                    // its list index.
                    bool venda = BsVenda.CancelaItem(lstVenda.SelectedIndex, "");
                    this.lstVenda.SelectedIndex = -1;

                    ucDisplayOperador.Focus();
                    GBL.TelaOwner = this;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter) && lstVenda.SelectedIndex >= 0 && Status.EmProcessoDesconto)
                {
                    bool venda = bsPdv.VendaPdv.DescontoItem(lstVenda.SelectedIndex, "");
                    Status.EmProcessoDesconto = false;
                    this.lstVenda.SelectedIndex = -1;

                    ucDisplayOperador.Focus();
                    GBL.TelaOwner = this;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter) && lstVenda.SelectedIndex >= 0 && Status.EmProcessoObs)
                {
                    GBL.PedeObservacaoItem(lstVenda.SelectedIndex);
                    Status.EmProcessoObs = false;
                    this.lstVenda.SelectedIndex = -1;

                    ucDisplayOperador.Focus();
                    GBL.TelaOwner = this;
                    e.Handled = true;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
                {
                    // Esc clears all three modes and returns focus to the display.
                    Status.EmProcessoCancelamento = false;
                    Status.EmProcessoDesconto = false;
                    Status.EmProcessoObs = false;

                    this.lstVenda.SelectedIndex = -1;

                    ucDisplayOperador.Focus();
                    GBL.TelaOwner = this;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                else
                {
                    // Any other key is offered to the menus and always consumed.
                    long key = GBL.ConvertKeyShort(e);
                    GBL.ExibirMenu(sender, e, key);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Closing is delegated to GBL.ClosingTela, together with the owner saved at load.
        /// </summary>
        private void frmVenda_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Resets DescansoTela.Descanso. The OemOpenBrackets and OemQuotes keys are swallowed here,
        /// before any control sees them.
        /// </summary>
        private void frmVenda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == System.Windows.Input.Key.Back || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodBackspace))
            {
            }
            switch (e.Key)
            {
                case Key.OemOpenBrackets:
                    e.Handled = true;
                    break;
                case Key.OemQuotes:
                    e.Handled = true;
                    break;
            }
        }

        private void frmVenda_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Key-up is also passed to GBL.PreviewKeyDown, with a null sender, before the base
        /// handling.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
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

        /// <summary>
        /// Clicking the display focuses it and clears the list selection and all item-selection
        /// modes, as a click on the barcode box does.
        /// </summary>
        private void ucDisplayOperador_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            ucDisplayOperador.Focus();
            this.lstVenda.SelectedIndex = -1;
            GBL.TelaOwner = this;
            Status.EmProcessoCancelamento = false;
            Status.EmProcessoObs = false;
            Status.EmProcessoDesconto = false;
        }

        /// <summary>
        /// Any click resets DescansoTela.Descanso and makes this window GBL.TelaOwner.
        /// </summary>
        private void frmVenda_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaOwner = this;
        }
    }

}
