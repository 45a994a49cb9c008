/*
 * Collects cheque details for one installment of a payment in five steps: value, bank code,
 * agency, current account and cheque number, held as a step name in the fluxo field. Each Mostra*
 * method sets fluxo, prepares the operator display and echoes the prompt to the external keyboard
 * display, while frmCheque_PreviewKeyDown moves forward on Enter and back on Esc. The caller must
 * set Condicao, NumParcela, QtdTotalParcelas and the value limits before the window renders,
 * because ContentRendered reads them and starts at the value step. When the cheque number is
 * confirmed, the collected data goes into DadosCheque and DialogResult becomes true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.UI.Information;

namespace PDV.UI.Forms
{
    public partial class FrmCheque
    {
        #region Propriedades

        /// <summary>
        /// Holds the value of GBL.TelaOwner from before this window loaded; it is passed back to
        /// GBL.ClosingTela on close.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// When false, confirming the cancel question on the value step leaves the window open and
        /// the key unhandled.
        /// </summary>
        public bool PermiteEsc { get; set; }

        /// <summary>
        /// Value of this installment; it is replaced only by an accepted edit and reset to
        /// VlrInicialParcela after a rejected one.
        /// </summary>
        public decimal Valor { get; set; }

        public int CodBanco { get; set; }

        public string Agencia { get; set; }

        public string ContaCorrente { get; set; }

        public string NrCheque { get; set; }

        public int QtdTotalParcelas { get; set; }

        public int NumParcela { get; set; }

        public decimal VlrTotal { get; set; }

        public decimal Pago { get; set; }

        /// <summary>
        /// Suggested installment value; typing exactly this value skips the operator permission
        /// check.
        /// </summary>
        public decimal VlrInicialParcela { get; set; }

        /// <summary>
        /// Largest value accepted for this installment; the value step temporarily raises it by
        /// 0.01 only to build the rejection message.
        /// </summary>
        public decimal VlrMaxParcela { get; set; }

        public bool TelaTransparente { get; set; }

        public MdCondicaoPgto Condicao { get; set; }

        /// <summary>
        /// Filled only when the cheque number is confirmed; the caller reads it after DialogResult
        /// is true.
        /// </summary>
        public BsCheque DadosCheque { get; set; }

        /// <summary>
        /// Current step, one of "valor", "codbanco", "agencia", "contacorrente" or "nrcheque"; the
        /// key handler branches on this exact text.
        /// </summary>
        private String fluxo = "";

        #endregion

        #region Construtor

        public FrmCheque()
        {
            this.InitializeComponent();
            this.ucDisplayOperador.txtDisplayInput.FocusSelection = FocusSelection.Whole_text;
            this.ucDisplayOperador.txtNumberInput.FocusSelection = FocusSelection.Whole_text;

            // Runs in the constructor, before the caller can set NumParcela, so the default cheque
            // number here is always "1"; it is recomputed once the account step is confirmed.
            this.Iniciar_UI();
            this.Loaded += FrmCheque_Loaded;
            ContentRendered += FrmCheque_ContentRendered;
        }

        #endregion

        #region Metodos

        /// <summary>
        /// With TelaTransparente set, makes the window borderless, hides the logo and paints a
        /// fully transparent background. WPF only accepts AllowsTransparency with WindowStyle None
        /// and before the window is shown, so call this before Show or ShowDialog.
        /// </summary>
        public void SetTransparentBackground()
        {
            this.AllowsTransparency = false;
            if (this.TelaTransparente)
            {
                this.WindowStyle = WindowStyle.None;
                this.ucLogoDraberix.Visibility = Visibility.Hidden;
                this.AllowsTransparency = true;

                System.Windows.Media.Brush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                brush.Opacity = 0;

                this.Background = brush;
            }
        }

        private void SetaDisplayBL_UI(string texto)
        { this.ucDisplayOperador.DisplayInput = texto; }

        private void SetaDisplayBR_UI(string texto)
        { this.ucDisplayOperador.txtDisplayBottomRight.Text = texto; }

        private void SetaDisplayTL_UI(string texto)
        { this.ucDisplayOperador.txtDisplayTop.Text = texto; }

        private void SetaDisplayTR_UI(string texto)
        { this.ucDisplayOperador.txtDisplayTopRight.Text = texto; }

        private void Iniciar_UI()
        {
            this.Owner = GBL.GetOwnerWindow(this);
            this.txtTitulo.Text = String.Empty;
            this.txtMensagem.Text = String.Empty;

            this.SetaDisplayTL_UI(null);
            this.SetaDisplayTR_UI(null);
            this.SetaDisplayBL_UI(null);
            this.SetaDisplayBR_UI(null);
            // Defaults keep CodBanco positive, so the Mostra* steps show the stored values instead
            // of an empty input.
            this.CodBanco = 1;
            this.Agencia = "0";
            this.ContaCorrente = "0";
            this.NrCheque = (this.NumParcela + 1).ToString();
        }

        private void MostraNrCheque()
        {
            String texto = "Nr. Cheque:".ToUpper();
            this.SetaDisplayTL_UI(texto);

            ucDisplayOperador.DInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode.Text;
            ucDisplayOperador.txtDisplayInput.TextType = TextType.Text;
            this.fluxo = "nrcheque";
            // A stored value is shown only while the bank code is positive; with 0 the field
            // starts empty.
            SetaDisplayBL_UI((this.CodBanco > 0) ? this.NrCheque : "");

            ucDisplayOperador.txtDisplayInput.Focus();
            ucDisplayOperador.txtDisplayInput.SelectAll();

            ExibeDisplayTeclado(texto + this.NrCheque);
        }

        private void MostraContaCorrente()
        {
            String texto = "Conta corrente:".ToUpper();
            this.SetaDisplayTL_UI(texto);

            ucDisplayOperador.DInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode.Text;
            ucDisplayOperador.txtDisplayInput.TextType = TextType.Text;
            this.fluxo = "contacorrente";
            SetaDisplayBL_UI((this.CodBanco > 0) ? this.ContaCorrente : "");

            // If the input box already has focus, focus goes to the window first so the Focus call
            // below is a real change of focus.
            if (ucDisplayOperador.txtDisplayInput.IsFocused)
            {
                Focus();
            }
            ucDisplayOperador.txtDisplayInput.Focus();
            ucDisplayOperador.txtDisplayInput.SelectAll();

            ExibeDisplayTeclado(texto + this.ContaCorrente);
        }

        private void MostraAgencia()
        {
            String texto = "Agência:".ToUpper();
            this.SetaDisplayTL_UI(texto);

            ucDisplayOperador.DInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode.Text;
            ucDisplayOperador.txtDisplayInput.TextType = TextType.Text;
            this.fluxo = "agencia";
            SetaDisplayBL_UI((this.CodBanco > 0) ? this.Agencia : "");
            // Unlike the other text steps, agency input is limited to 20 characters.
            ucDisplayOperador.txtDisplayInput.MaxLength = 20;
            ucDisplayOperador.txtDisplayInput.Focus();
            ucDisplayOperador.txtDisplayInput.SelectAll();

            ExibeDisplayTeclado(texto + this.Agencia);
        }

        /// <summary>
        /// First step and the target of every value rejection; it switches the operator display to
        /// two-decimal number input.
        /// </summary>
        private void MostraValor()
        {
            String texto = "Valor:".ToUpper();
            SetaDisplayTL_UI("VALOR (R$):");

            ucDisplayOperador.DInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode.Number;
            ucDisplayOperador.txtNumberInput.NumberType = NumberType.Decimal;
            ucDisplayOperador.txtNumberInput.DecimalPlaces = 2;
            this.fluxo = "valor";
            // MaxLength 9 is applied only when a value exists; with Valor 0 the previous limit
            // stays.
            if (this.Valor > 0)
            {
                SetaDisplayBL_UI(this.Valor.ToDecimalFormat(2));
                ucDisplayOperador.MaxLength = 9;
            }
            else
            {
                SetaDisplayBL_UI("");
            }

            ucDisplayOperador.txtNumberInput.Focus();
            ucDisplayOperador.txtNumberInput.SelectAll();

            // The keyboard line shows the value rounded away from zero or truncated to two places,
            // following the system rounding rule SYS_REGRA_IAT.
            ExibeDisplayTeclado(texto + this.Valor.ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate).ToString());
            // NumParcela is zero-based, so with 3 installments the value becomes read-only at
            // NumParcela 2; the bank code step clears this flag again.
            if (this.NumParcela + 1 == this.QtdTotalParcelas)
            {
                ucDisplayOperador.txtNumberInput.IsReadOnly = true;
            }
        }

        private void MostraCodBanco()
        {
            String texto = "Cód. Banco:".ToUpper();
            this.SetaDisplayTL_UI(texto);

            ucDisplayOperador.DInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode.Number;
            ucDisplayOperador.txtNumberInput.NumberType = NumberType.Integer;
            ucDisplayOperador.MaxLength = 20;
            // Clears the read-only flag that MostraValor sets on the last installment, so the
            // number box is editable again.
            ucDisplayOperador.txtNumberInput.IsReadOnly = false;

            this.fluxo = "codbanco";
            SetaDisplayBL_UI((this.CodBanco > 0) ? this.CodBanco.ToString() : "");
            // The number box takes at most 3 digits for the bank code, although the display
            // MaxLength was set to 20 above.
            ucDisplayOperador.txtNumberInput.MaxLength = 3;

            ucDisplayOperador.txtNumberInput.Focus();
            ucDisplayOperador.txtNumberInput.SelectAll();

            ExibeDisplayTeclado(texto + this.CodBanco.ToString());
        }

        private void ExibeDisplayTeclado(String titulo)
        {
            if (bsPdv.TECBLO != null)
            {
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.ExibirTexto(titulo, 2, 0);
            }
        }

        #endregion

        #region Eventos KeyDown

        /// <summary>
        /// Enter stores the current input and goes to the next step, and Esc stores it and goes
        /// back one step. Any other key is echoed to the keyboard display. Keys are compared with
        /// the codes configured in bsPdv.Teclado, so Enter and Esc depend on the terminal setup.
        /// </summary>
        private void frmCheque_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key resets the idle counter kept on the main form.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEnter.Value))
            {
                if (this.fluxo == "valor")
                {
                    // A value of 0 or less falls through without setting Handled, so the step does
                    // not change.
                    decimal vlrDigitado = this.ucDisplayOperador.DisplayInput.ToDecimal();
                    if (vlrDigitado > 0)
                    {
                        // Example: with an initial value of 50.00, typing 50.00 goes straight to
                        // the bank code, while 40.00 needs operator permission if it is within
                        // VlrMaxParcela.
                        if (this.VlrInicialParcela != vlrDigitado)
                        {
                            if (vlrDigitado <= this.VlrMaxParcela)
                            {
                                // If permission is refused, Valor is left unchanged and the value
                                // prompt is shown again.
                                if (GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Alteração de parcela", TipoAcessoOperador.permite_libera_cliente, bsPdv.OperadorCaixa.PermiteLiberaCliente.ToBool(), "", true))
                                {
                                    this.Valor = vlrDigitado;
                                    this.MostraCodBanco();
                                    this.txtMensagem.Text = "";
                                }
                                else
                                {
                                    MostraValor();
                                    this.txtMensagem.Text = "";
                                }
                                e.Handled = true;
                            }
                            else
                            {
                                // Example: with VlrMaxParcela 100.00 and 150.00 typed, the message
                                // asks for a value below R$ 100.01, so 100.00 itself reads as
                                // allowed.
                                this.VlrMaxParcela += Convert.ToDecimal(0.01);
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    String val = this.VlrMaxParcela.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate);
                                    bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Vlr. deve ser menor que R$ " + val, true), "Pressione <ESC> para continuar");
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "O valor da parcela deve ser menor que R$ " + val });
                                    bsPdv.TECBLO.LimparLinha(1);
                                    string mensagem = "Condição " + this.Condicao.Descricao + " Parcela " + (this.NumParcela + 1).ToString() + " de " + this.QtdTotalParcelas.ToString();
                                    bsPdv.TECBLO.ExibirTexto(mensagem);
                                }
                                else
                                {
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "O valor da parcela deve ser menor que R$ " + this.VlrMaxParcela.ToDecimalFormat(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate) });
                                }

                                // Restores the limit changed above so later checks compare against
                                // the real maximum.
                                this.VlrMaxParcela -= Convert.ToDecimal(0.01);
                                // The rejected entry is discarded and the prompt shows the initial
                                // installment value again.
                                this.Valor = this.VlrInicialParcela;
                                MostraValor();
                                e.Handled = true;
                            }
                        }
                        else
                        {
                            this.txtMensagem.Text = "";
                            this.MostraCodBanco();
                            e.Handled = true;
                        }
                    }
                }
                else if (this.fluxo == "codbanco")
                {
                    // A bank code that converts to 0 keeps the user on this step.
                    this.CodBanco = this.ucDisplayOperador.DisplayInput.ToInt32();
                    if (this.CodBanco != 0)
                    {
                        this.MostraAgencia();
                        e.Handled = true;
                    }
                }
                else if (this.fluxo == "agencia")
                {
                    this.Agencia = this.ucDisplayOperador.DisplayInput;
                    if (!String.IsNullOrEmpty(this.Agencia))
                    {
                        this.MostraContaCorrente();
                        e.Handled = true;
                    }
                }
                else if (this.fluxo == "contacorrente")
                {
                    this.ContaCorrente = this.ucDisplayOperador.DisplayInput;
                    if (!String.IsNullOrEmpty(this.ContaCorrente))
                    {
                        // Recomputed here because NumParcela was still 0 when the constructor set
                        // the default.
                        this.NrCheque = (this.NumParcela + 1).ToString();
                        this.MostraNrCheque();
                        e.Handled = true;
                    }
                }
                else if (this.fluxo == "nrcheque")
                {
                    // An empty cheque number keeps the window open; a filled one ends the dialog.
                    this.NrCheque = this.ucDisplayOperador.DisplayInput;
                    if (!String.IsNullOrEmpty(this.NrCheque))
                    {
                        this.DadosCheque = new BsCheque();
                        MdConta conta = new MdConta { CodAgencia = this.Agencia, CodBanco = this.CodBanco.ToString(), CodConta = this.ContaCorrente };
                        this.DadosCheque.MdCheque.Conta = conta;
                        this.DadosCheque.MdCheque.NumCheque = this.NrCheque;
                        this.DadosCheque.MdCheque.Valor = this.Valor;
                        this.DadosCheque.NumParcela = this.NumParcela;
                        this.DadosCheque.Preenchido = true;
                        this.DadosCheque.QtdTotalParcelas = this.QtdTotalParcelas;
                        this.DadosCheque.VlrTotal = this.VlrTotal;
                        this.DadosCheque.Pago = this.Pago;
                        // Setting DialogResult closes a modal window, so this is the only path
                        // that returns collected data.
                        this.DialogResult = true;
                    }
                }
            }
            else if (e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEsc.Value))
            {
                // Going back keeps what was typed, so returning to a step shows the partial entry.
                if (this.fluxo == "nrcheque")
                {
                    this.NrCheque = this.ucDisplayOperador.DisplayInput;
                    this.MostraContaCorrente();
                    e.Handled = true;
                }
                else if (this.fluxo == "contacorrente")
                {
                    this.ContaCorrente = this.ucDisplayOperador.DisplayInput;
                    this.MostraAgencia();
                    e.Handled = true;
                }
                else if (this.fluxo == "agencia")
                {
                    this.Agencia = this.ucDisplayOperador.DisplayInput;
                    this.MostraCodBanco();
                    e.Handled = true;
                }
                else if (this.fluxo == "codbanco")
                {
                    this.CodBanco = this.ucDisplayOperador.DisplayInput.ToInt32();
                    this.MostraValor();
                    e.Handled = true;
                }
                else
                {
                    // Esc on the value step, or before any step has started, asks whether to
                    // abandon the whole payment.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }
                    if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Todas as operações realizadas deste pagamento serão perdidas. Deseja cancelar este pagamento?", false))
                    {
                        // A confirmed cancel closes the window only when PermiteEsc is set;
                        // otherwise the key is left unhandled.
                        if (PermiteEsc)
                            this.DialogResult = false;
                    }
                    else
                    {
                        // Declining the question restores the installment line and the value
                        // prompt on the keyboard display only when that device exists.
                        if (bsPdv.TECBLO != null)
                        {
                            string mensagem = "Condição " + this.Condicao.Descricao + " Parcela " + (this.NumParcela + 1).ToString() + " de " + this.QtdTotalParcelas.ToString();
                            bsPdv.TECBLO.LimparLinha(1);
                            bsPdv.TECBLO.ExibirTexto(mensagem, 1, 0);
                            MostraValor();
                        }
                        e.Handled = true;
                    }
                }

            }
            else
            {
                // Digits are echoed to the keyboard display unless its description is "PCAT".
                if (bsPdv.TECBLO != null && bsPdv.Teclado.Descricao != "PCAT")
                {
                    GBL.ExibirDigito(ucDisplayOperador, e, true, 2);
                }

            }

        }
        #endregion

        #region Eventos

        /// <summary>
        /// Runs after the caller has set the properties, so the title and the first step use the
        /// real Condicao and installment numbers.
        /// </summary>
        private void FrmCheque_ContentRendered(object sender, EventArgs e)
        {
            this.txtTitulo.Text = "Cheque - Condição " + Condicao.Descricao + " Parcela " + (this.NumParcela + 1).ToString() + " de " + this.QtdTotalParcelas.ToString();
            MostraValor();//PRIMEIRO ITEM A SER DIGITADO
            if (bsPdv.TECBLO != null)
            {
                string mensagem = "Condição " + this.Condicao.Descricao + " Parcela " + (this.NumParcela + 1).ToString() + " de " + this.QtdTotalParcelas.ToString();
                bsPdv.TECBLO.LimparLinha(1);
                bsPdv.TECBLO.ExibirTexto(mensagem, 1, 0);
                bsPdv.TECBLO.PosicionarCursor(2, ucDisplayOperador.DisplayInput.Length + 6);
            }
        }

        /// <summary>
        /// Saves the previous GBL.TelaOwner before registering this window, so the closing handler
        /// can hand focus back to it.
        /// </summary>
        private void FrmCheque_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmCheque;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmCheque_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);
        }

        /// <summary>
        /// Hands the window saved on load to GBL.ClosingTela.
        /// </summary>
        private void frmCheque_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        private void frmCheque_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmCheque_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmCheque_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Key-up events are also passed to GBL.PreviewKeyDown, with a null sender, before the base
        /// handling.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        #endregion
    }
}
