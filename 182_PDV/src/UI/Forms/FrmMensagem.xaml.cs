/*
 * Shows a message window with a title and text, coloured from the PDV parameters and closed by the
 * configured Escape key. On Loaded it records the previous GBL.TelaOwner and takes its place,
 * dismisses an active rest screen and lifts any keyboard block. Closing reverses these: it
 * restores the owner, sets Descanso to 0 when the sale screen is running and blocks input again.
 * In between, every key and mouse event sets GBL.FrmMainREF.DescansoTela.Descanso to -1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PDV.BL;
using Draberix.Automacao.TEF;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para frmMensagem.xaml
    /// </summary>
    public partial class FrmMensagem : Window
    {
        /// <summary>
        /// Set by ContentRendered or by the first key press. Until it is set, a key press is
        /// neither checked for Escape nor marked handled.
        /// </summary>
        bool passouUmaVez = false;
        private const int GWL_STYLE = -16; //WPF's Message code for Title Bar's Style
        private const int WS_SYSMENU = 0x80000; //Standard System Menu Style Constant to Hide CLOSE [X] button.
        private bool corPadrao = false;
        public System.Windows.Window TelaOwnerFocus;
        /// <summary>
        /// Records that input was blocked when the dialog loaded, so Closing can block it again.
        /// </summary>
        private bool _blooquearTeclado;
        public FrmMensagem()
        {
            InitializeComponent();
            this.Title = "";
            txtMensagem.Text = "";
            txtTitulo.Text = "";
            corPadrao = true;
        }
        /// <summary>
        /// Shows the given title and message. When corPadrao is true, corDialogo uses the parameter
        /// colours as they are instead of choosing a contrasting pair.
        /// </summary>
        public FrmMensagem(string titulo, string mensagem, bool corPadrao = false, TextAlignment align = TextAlignment.Center)
        {
            InitializeComponent();
            this.Title = "";
            txtTitulo.Text = titulo;
            txtMensagem.Text = mensagem;
            this.corPadrao = corPadrao;
            txtMensagem.TextAlignment = align;

            if (GBL.msgErroComanda)
            {
                this.Width = 618;
                this.Height = 300;
            }
        }
        /// <summary>
        /// Picks background and text colours as "r,g,b" strings, then applies them. With corPadrao
        /// the parameter colours are used unchanged. Otherwise a contrasting pair is chosen: if
        /// every component of RgbFormulario is at least 127, e.g. "200,180,150", the dialog becomes
        /// black with white text. Any other value, or missing parameters, gives white with black
        /// text.
        /// </summary>
        private void corDialogo()
        {
            string txtForeColor = "";
            string txtBackColor = "";

            if (corPadrao)
            {
                txtForeColor = bsPdv.Parametros.RgbTexto1;
                txtBackColor = bsPdv.Parametros.RgbFormulario;
            }
            else
            {
                if (bsPdv.Parametros != null && bsPdv.Parametros.RgbFormulario != null)
                {
                    var rgbFormulario = bsPdv.Parametros.RgbFormulario.Split(',');

                    if (rgbFormulario[0].ToInt32() >= 127 && rgbFormulario[1].ToInt32() >= 127 && rgbFormulario[2].ToInt32() >= 127)

                    {
                        txtBackColor = "0,0,0";
                        txtForeColor = "255,255,255";
                    }
                    else
                    {
                        txtBackColor = "255,255,255";
                        txtForeColor = "0,0,0";
                    }
                }
                else
                {
                    txtBackColor = "255,255,255";
                    txtForeColor = "0,0,0";
                }
            }

            // Any exception while building or applying the brushes is reported through
            // GBL.ExibirTelaMsg(69, -1).
            try
            {
                var listaBackColor = GetRGB(txtBackColor, GBL.CORWINDOWDEFAULT);
                var listaForeColor = GetRGB(txtForeColor, GBL.COROUTBOXDEFAULT);

                Brush bckColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)listaBackColor[0], (byte)listaBackColor[1], (byte)listaBackColor[2]));
                Brush fColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)listaForeColor[0], (byte)listaForeColor[1], (byte)listaForeColor[2]));

                this.Background = bckColor;
                txtMensagem.Foreground = fColor;
                txtTitulo.Foreground = fColor;
            }
            catch
            {
                GBL.ExibirTelaMsg(69, -1);
            }
        }
        /// <summary>
        /// Parses an "r,g,b" string into three ints; parts that are not given stay 0, so "10,20"
        /// gives [10,20,0]. An empty value, or one that throws (such as more than three parts
        /// overrunning the array), falls back to corDefault. The fallback is parsed with a null
        /// default, so it recurses only once. Without a default, an empty value yields [0,0,0] and
        /// a throwing one returns the parts filled so far.
        /// </summary>
        private int[] GetRGB(object corDB, object corDefault)
        {
            int[] color = new int[3];

            try
            {
                if (corDB.ToString() != "")
                {
                    string qtdRGB = corDB.ToString();
                    string[] retRGB = qtdRGB.Split(',');

                    for (int i = 0; i < retRGB.Length; i++)
                    {
                        color[i] = retRGB[i].ToInt32();
                    }
                }
                else
                {
                    if (corDefault != null)
                    {
                        color = GetRGB(corDefault, null);
                    }
                }

                return color;
            }
            catch
            {
                if (corDefault != null)
                {
                    color = GetRGB(corDefault, null);
                }

                return color;
            }
        }

        private void frmMensagem_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        /// <summary>
        /// Undoes Loaded. It restores the saved owner and sets Descanso to 0 only while the sale
        /// screen exists and has PDVIniciado. It blocks input again if Loaded unblocked it.
        /// </summary>
        private void frmMensagem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!GBL.FrmVendaREF.IsNull())
            {
                if (GBL.FrmVendaREF.PDVIniciado) GBL.FrmMainREF.DescansoTela.Descanso = 0;
            }
            if (_blooquearTeclado) FNC.BlockInput(true);

            GBL.TelaOwner = TelaOwnerFocus;
        }

        private void frmMensagem_ContentRendered(object sender, EventArgs e)
        {
            passouUmaVez = true;
            this.Focus();
        }

        /// <summary>
        /// Saves the current GBL.TelaOwner so Closing and Escape can restore it, then makes this
        /// dialog the owner.
        /// </summary>
        private void frmMensagem_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmMensagem;

            if (!GBL.FrmVendaREF.IsNull())
            {
                if (GBL.FrmVendaREF.PDVIniciado) GBL.FrmMainREF.DescansoTela.Descanso = -1;
            }

            // If the rest screen is showing, the message takes over: the sale screen is marked
            // started, the flag is cleared and the rest screen's thread is aborted.
            if (GBL.FrmDesacansoREF != null)
            {
                if (GBL.TelaDescansoAtiva)
                {
                    GBL.FrmVendaREF.PDVIniciado = true;
                    GBL.TelaDescansoAtiva = false;
                    GBL.FrmMainREF.DescansoTela.Descanso = -1;
                    GBL.newWindowThread.Abort();
                }
            }

            // Input is unblocked while the message is up so the user can dismiss it;
            // _blooquearTeclado records that input must be blocked again on close.
            if (FNC.TecladoBloqueado)
            {
                FNC.BlockInput(false);
                _blooquearTeclado = true;
            }

        }

        /// <summary>
        /// Keys are acted on only once passouUmaVez is set. With a keyboard map loaded, Escape is
        /// its CodEsc code converted by GBL.ConverteTeclas; without one, it is the plain Escape
        /// key. Either key clears the reduced keyboard display when that is in use, restores the
        /// owner and closes with DialogResult false. Setting DialogResult requires the window to
        /// have been opened with ShowDialog.
        /// </summary>
        private void frmMensagem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;

            if (!passouUmaVez)
            {
                passouUmaVez = true;
            }
            else
            {
                if (bsPdv.Teclado != null)
                {
                    if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido && !bsPdv.TECBLO.IsNull()) bsPdv.TECBLO.LimpaDisplay();
                        GBL.TelaOwner = TelaOwnerFocus;
                        this.DialogResult = false;
                        this.Close();
                    }
                }
                else
                {
                    if (e.Key == System.Windows.Input.Key.Escape)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido && !bsPdv.TECBLO.IsNull()) bsPdv.TECBLO.LimpaDisplay();
                        GBL.TelaOwner = TelaOwnerFocus;
                        this.DialogResult = false;
                        this.Close();
                    }
                }
                // Every key is swallowed here, so none reaches the dialog's controls.
                e.Handled = true;
            }
        }

        private void frmMensagem_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmMensagem_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }
    }

}
