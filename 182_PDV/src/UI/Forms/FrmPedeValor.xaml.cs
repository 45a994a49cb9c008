/*
 * Shows a modal prompt for a single number, entered by keyboard or passed in by CodBarraLeitor.
 * Callers set the public properties and may call Configura to change the decimal places, number
 * type and maximum length. The constructor has already applied two decimals with ToEven rounding.
 * Enter validates the entry: an empty entry is ignored, and an entry below VlrMinPermitido shows a
 * message and restores VrlEntrada. Otherwise the optional funcao validator decides whether the
 * window closes with DialogResult true. The caller reads the result through Valor.
 * GBL.FrmPedeValorREF points at the instance being built, and key and mouse input also drive
 * DescansoTela.Descanso and the optional external display bsPdv.TECBLO.
 */
using PDV.BL;
using PDV.BL.Enumerados;
using PDV.UI.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPedeValor.xaml
    /// </summary>
    public partial class FrmPedeValor : Window
    {
        /// <summary>
        /// Holds the owner recorded on Loaded. It is restored to GBL.TelaOwner on closing when the
        /// PDV has started, and it is always passed to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;

        public string TituloMsg1Esq { get; set; }
        public string TituloMsg2Esq { get; set; }
        public string Msg1Esq { get; set; }
        public string Msg2Esq { get; set; }
        public bool PermiteEsc { get; set; }
        /// <summary>
        /// Holds the fallback value. After a rejected Enter it is written back into the input,
        /// formatted with CasaDecimais for the decimal type. When it is nonzero it also forms the
        /// second line on the external display.
        /// </summary>
        public decimal VrlEntrada { get; set; }
        /// <summary>
        /// A minimum check applies only when this is above zero. An entry equal to the minimum is
        /// accepted.
        /// </summary>
        public decimal VlrMinPermitido { get; set; }
        /// <summary>
        /// An optional validator that receives the display text. When it returns true the window
        /// closes with DialogResult true, and when it returns false the entry is reset and the
        /// window stays open.
        /// </summary>
        public Func<string, bool> funcao { get; set; }
        /// <summary>
        /// Read only inside Configura, so a value set after construction takes effect only when
        /// Configura is called again.
        /// </summary>
        public int TamanhoMaximo { get; set; }

        public bool TelaTransparente { get; set; }

        /// <summary>
        /// The constructor calls this while TelaTransparente still has its default false, so a
        /// transparent look needs the property set and this method called again before the window
        /// is shown. WPF rejects changing AllowsTransparency after showing, and rejects true unless
        /// WindowStyle is None, which is why WindowStyle is set first.
        /// </summary>
        public void SetTransparentBackground()
        {
            this.AllowsTransparency = false;
            if (TelaTransparente)
            {
                this.WindowStyle = WindowStyle.None;
                this.ucLogoDraberix.Visibility = Visibility.Hidden;
                this.AllowsTransparency = true;
                // A black brush at zero opacity makes the window background fully see-through.
                Brush _brush = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                _brush.Opacity = 0;
                this.Background = _brush;
            }

        }
        //Responsável por pegar o valor inserido na tela
        public decimal Valor => this.ucDisplayPedeValor.txtNumberInput.NumericValue;
        
        /// <summary>
        /// Sets the decimal places used both by the input and by this form's own formatting. A
        /// nonzero TamanhoMaximo wins for the maximum length. Without it, the length is 13 for the
        /// Decimal type and 9 for any other type.
        /// </summary>
        public void Configura(int qtdCasaDecimal, Draberix.Framework.Windows.Enumerates.NumberType nType, Draberix.Framework.Core.RoundingRule rule)
        {
            this.CasaDecimais = qtdCasaDecimal;
            this.ucDisplayPedeValor.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            this.ucDisplayPedeValor.txtNumberInput.NumberType = nType;
            this.ucDisplayPedeValor.txtNumberInput.RoundingRule = rule;
            if(this.TamanhoMaximo!=0)
            {
                this.ucDisplayPedeValor.MaxLength = this.TamanhoMaximo;
            }
            else if (nType == Draberix.Framework.Windows.Enumerates.NumberType.Decimal)
            {
                this.ucDisplayPedeValor.MaxLength = 13;
            }
            else
                this.ucDisplayPedeValor.MaxLength = 9;
        }

        /// <summary>
        /// Also builds the format used in the minimum message. With 2 it becomes "#,##0.00", so a
        /// minimum of 1500 prints as 1,500.00, with separators following the current culture.
        /// </summary>
        private int CasaDecimais = 2;
        private string textoSolicitacao = "Valor: ";
        /// <summary>
        /// Set to true when a System or LeftAlt key arrives and cleared on Enter. While it is true,
        /// typed keys are not echoed to the external display.
        /// </summary>
        public bool codLeitor = false;
        
        /// <summary>
        /// A null or empty prompt keeps the default "Valor: ". The text reaches the screen only on
        /// ContentRendered, through Processo.
        /// </summary>
        public FrmPedeValor(string textoSolicitacao = null)
        {
            GBL.FrmPedeValorREF = this;
            InitializeComponent();
            SetTransparentBackground();

            this.ucDisplayPedeValor.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;

            if (!String.IsNullOrEmpty(textoSolicitacao))
            {
                this.textoSolicitacao = textoSolicitacao;
            }
            Iniciar_UI();
            
            this.Loaded += FrmPedeValor_Loaded;
            this.ContentRendered += FrmPedeValor_ContentRendered;
        }
        
        /// <summary>
        /// A scanned code is placed in the display and, when funcao exists, judged at once. If the
        /// code is accepted the window closes, and if it is rejected the input is cleared for
        /// another attempt. Without funcao the code is only selected, and the window stays open
        /// until Enter.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            this.ucDisplayPedeValor.DisplayInput = codigo;
            if (!(funcao is null))
            {
                if(funcao(this.ucDisplayPedeValor.DisplayInput))
                {
                    this.DialogResult = true;
                }
                else
                {
                    this.ucDisplayPedeValor.txtNumberInput.Text = string.Empty;
                    this.ucDisplayPedeValor.Focus();
                }    
            }
            else
            {
                this.ucDisplayPedeValor.Focus();
                this.ucDisplayPedeValor.txtNumberInput.SelectAll();
            }
        }

        public void SetaTitulo2_UI(string nome)
        {
            // A name shorter than 25 characters is shown whole, and a longer one is cut to 22
            // characters plus "...", so a 30-character name shows as 25. The label and the name
            // are hidden when the name is null or empty.
            this.txbNomeVendedor.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";
            Visibility _visibility = !String.IsNullOrEmpty(nome) ? Visibility.Visible : Visibility.Hidden;
            this.txbVendedor.Visibility = _visibility;
            this.txbNomeVendedor.Visibility = _visibility;
            GBL.Repaint(this);
        }

        /// <summary>
        /// Uses the same truncation and visibility rule as SetaTitulo2_UI, here for the client
        /// label and name.
        /// </summary>
        public void SetaTitulo1_UI(string nome)
        {
            bool a = !string.IsNullOrEmpty(nome);
            if (!a)
            {
                this.txbCliente.Visibility = Visibility.Hidden;
                this.txbNomeCliente.Visibility = Visibility.Hidden;
            }
            else
            {
                this.txbCliente.Visibility = Visibility.Visible;
                this.txbNomeCliente.Visibility = Visibility.Visible;
            }
            this.txbNomeCliente.Text = nome.IsNotNullOrEmpty() ? nome.Length < 25 ? nome : nome.Truncate(22) + "..." : "";
            GBL.Repaint(this);
        }

        #region funcoes  

        /// <summary>
        /// The prompt is written here and not in the constructor, and any failure closes the dialog
        /// with false.
        /// </summary>
        private void Processo()
        {
            try
            {
                SetaDisplayTL_UI(textoSolicitacao);
            }
            catch
            {
                DialogResult = false;
            }
        }

        private void SetaDisplayBL_UI(string texto)
        {
            this.ucDisplayPedeValor.txtNumberInput.Clear();
            this.ucDisplayPedeValor.txtNumberInput.NumericValue = (texto).ConvertTo<decimal>();
        }

        private void SetaPwdBL_UI(string texto)
        {
            this.ucDisplayPedeValor.pwdDisplayPassword.Password = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            this.ucDisplayPedeValor.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            this.ucDisplayPedeValor.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            this.ucDisplayPedeValor.txtDisplayTopRight.Text = texto;
        }

        #endregion funcoes  

        #region Eventos

        private void FrmPedeValor_ContentRendered(object sender, EventArgs e)
        {
            Processo();
            ucDisplayPedeValor.txtNumberInput.Focus();
        }

        /// <summary>
        /// The owner is swapped before anything else. Screen rest is disabled only once the PDV has
        /// started. Msg1Esq fills the second title line and Msg2Esq the first, and a null message
        /// becomes "", which hides its labels.
        /// </summary>
        private void FrmPedeValor_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmPedeValor;
            //Desabilita descanso de tela.
            if (GBL.FrmVendaREF.PDVIniciado) GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.CarregaBarraInfo(this.grdBarraInfo);

            string Aux1 = "";
            string Aux2 = "";

            if (this.Msg1Esq != null)
            {
                Aux2 = this.Msg1Esq;
            }

            if (this.Msg2Esq != null)
            {
                Aux1 = this.Msg2Esq;
            }

            this.SetaTitulo2_UI(Aux2);
            this.SetaTitulo1_UI(Aux1);
        }

        private void Iniciar_UI()
        {
            // Iniciar_UI sets the owner and alignment, applies the default configuration and
            // clears every display field, including the password box.
            this.Owner = GBL.GetOwnerWindow(this);
            this.ucDisplayPedeValor.txtNumberInput.HorizontalContentAlignment = HorizontalAlignment.Left;
            Configura(2, Draberix.Framework.Windows.Enumerates.NumberType.Decimal, Draberix.Framework.Core.RoundingRule.ToEven);
            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);
            GBL.FrmPedeValorREF = this;
        }

        private void frmPedeValor_KeyDown(object sender, KeyEventArgs e)
        {
            //Desabilita descanso de tela.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.KeyDownTela(sender, e);
        }

        private void frmPedeValor_Closing(object sender, CancelEventArgs e)
        {
            // The global owner is restored here only when the PDV has started. In every case
            // GBL.ClosingTela then receives the saved owner.
            if (GBL.FrmVendaREF.PDVIniciado)
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.TelaOwner = this.TelaOwnerFocus;
            }

            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        private void frmPedeValor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // With the reduced keyboard and a positive DelayLeitorPS2, each key press waits
                // that many milliseconds before it is handled.
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }

            // The subtitle is used as the external-display title unless it is blank, in which case
            // the main title is used. The second line is empty when VrlEntrada is zero.
            String titulo = this.txtSubTitulo.Text.Trim() == "" ? this.txtTitulo.Text : this.txtSubTitulo.Text;
            String text = this.VrlEntrada == decimal.Zero ? "" : "valor:" + this.VrlEntrada.ToDecimalFormat(CasaDecimais);

            //Desabilita descanso de tela.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            if (e.Key == Key.System || e.Key == Key.LeftAlt) this.codLeitor = true;
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                this.codLeitor = false;
                // This formatted fallback is what a rejected entry is replaced with, as a decimal
                // with CasaDecimais places or as plain text for other number types.
                var a = this.ucDisplayPedeValor.txtNumberInput.NumberType == Draberix.Framework.Windows.Enumerates.NumberType.Decimal ? VrlEntrada.ToDecimalFormat(CasaDecimais) : VrlEntrada.ToString();
                // An empty input accepts nothing, and Enter still only selects the text and is
                // marked handled.
                if (ucDisplayPedeValor.txtNumberInput.Text.Length == 0)
                {
                }
                else if (VlrMinPermitido > decimal.Zero)
                {
                    // With a minimum of 5.00, an entry of 4.99 is rejected here and 5.00 moves on
                    // to the validator.
                    if (VlrMinPermitido > this.ucDisplayPedeValor.DisplayInput.ToDecimal())
                    {
                        ucDisplayPedeValor.txtDisplayInput.IsEnabled = false;


                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            // The external display gets a shortened message with an Esc hint. Then
                            // the full message appears on screen, and the title line and the
                            // cursor position are restored afterwards.
                            string Msg = FNC.ReduzTexto("Vlr deve ser maior/igual a " + VlrMinPermitido.ToString("#,##0." + new string('0', CasaDecimais)), true);
                            bsPdv.TECBLO.ExibirTexto(Msg, FNC.ReduzTexto("Pressione <esc> para continuar", true));
                            List<string> Msg2 = new List<string>();
                            Msg2.Add("Valor deve ser maior ou igual a " + VlrMinPermitido.ToString("#,##0." + new string('0', CasaDecimais)) + "!");
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, Msg2);
                            bsPdv.TECBLO.ExibirTexto(titulo, text);
                            bsPdv.TECBLO.PosicionarCursor(2, 0);
                        }
                        else
                        {
                            List<string> Msg2 = new List<string>();
                            Msg2.Add("Valor deve ser maior ou igual a " + VlrMinPermitido.ToString("#,##0." + new string('0', CasaDecimais)) + "!");
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, Msg2);
                        }

                        this.ucDisplayPedeValor.txtNumberInput.Text = a;
                    }
                    else
                    {
                        if (!(funcao is null))
                        {
                            if (funcao(this.ucDisplayPedeValor.DisplayInput))
                            {
                                this.DialogResult = true;
                            }
                            else
                            {
                                this.ucDisplayPedeValor.txtNumberInput.Text = a;
                                if (bsPdv.Pdv.UsaTecladoReduzido && bsPdv.Pdv.ItTeclado != "PCAT")
                                {
                                    bsPdv.TECBLO.ExibirTexto(titulo, text);
                                }
                            }
                        }
                        else
                        {
                            // With no validator, any entry that meets the minimum closes the
                            // dialog as accepted.
                            this.DialogResult = true;
                            GBL.Repaint(this);
                        }
                    }
                }
                else
                {
                    // With no minimum set, the same validator rules apply. On rejection, though,
                    // the external display shows only the title with an empty second line.
                    if (!(funcao is null))
                    {
                        if (funcao(this.ucDisplayPedeValor.DisplayInput))
                        {
                            this.DialogResult = true;
                        }
                        else
                        {
                            this.ucDisplayPedeValor.txtNumberInput.Text = a;
                            if (bsPdv.Pdv.UsaTecladoReduzido && bsPdv.Pdv.ItTeclado != "PCAT")
                            {
                                bsPdv.TECBLO.ExibirTexto(titulo, "");
                                bsPdv.TECBLO.PosicionarCursor(2, 0);
                            }
                        }
                    }
                    else
                    {
                        this.DialogResult = true;
                    }
                }
                // Selecting all text means the next digits typed replace whatever is now in the
                // input.
                this.ucDisplayPedeValor.txtNumberInput.SelectAll();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                // When PermiteEsc is false, Esc is left unhandled and the window stays open.
                if (PermiteEsc == true)
                {
                    e.Handled = true;
                    DialogResult = false;
                }
            }
            else
            {
                // Other keys are echoed to the external display only when it exists, the keyboard
                // description is not "PCAT", no scanner sequence is in progress and the input is
                // enabled.
                if (!(bsPdv.TECBLO is null) && (bsPdv.Teclado.Descricao != "PCAT"))
                {
                    if (!this.codLeitor)
                    {
                        if (this.ucDisplayPedeValor.txtNumberInput.IsEnabled)
                        {
                            GBL.ExibirDigito(this.ucDisplayPedeValor, e, true, CasaDecimais);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mouse movement and clicks write -1 to DescansoTela.Descanso, while the key-preview
        /// overrides below write 0.
        /// </summary>
        private void frmPedeValor_MouseMove(object sender, MouseEventArgs e)
        {
            //Desabilita descanso de tela.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPedeValor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //Desabilita descanso de tela.
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }
        /// <summary>
        /// Key-up previews are forwarded to GBL.PreviewKeyDown in the same way as key-down
        /// previews, before the base handling runs.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            //Habilita descanso de tela quando o teclado(teclado geral do PDV) entra com algum comando em alguma tela que este evento não funcionava
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            //isso aqui faz com que o evento tratado em todas as telas funcione em nível geral.. zoeira
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //Habilita descanso de tela quando o teclado(teclado geral do PDV) entra com algum comando em alguma tela que este evento não funcionava
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }

        #endregion Eventos
    }
}
