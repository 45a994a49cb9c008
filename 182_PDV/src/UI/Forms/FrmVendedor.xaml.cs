/*
 * A WPF dialog that identifies a seller by numeric code and, when PedeSenha is set, then asks for
 * that seller's password. The Operacao string holds the current step, either "codigo" or "senha".
 * Input arrives two ways: the Enter key in ucDisplayVendedor_PreviewKeyDown, or a scanned code
 * passed to CodBarraLeitor. Both run the same steps: parse the code, look up the seller with
 * getVendedor, then either switch to the password step or call ValidaVendedor. In the password
 * step, the typed text is encrypted and compared with the stored senha, and a match closes the
 * dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PDV.UI.Helpers.Enumerates;
using Draberix.Framework.Windows.Enumerates;
using System.Windows.Input;
using PDV.DL.Tabelas;
using PDV.UI.Helpers;
using PDV.UI.Forms;
using PDV.BL;
using System.ComponentModel;
using Draberix.Security;
using PDV.BL.Enumerados;

namespace PDV.UI.Forms
{
    [Serializable]
    public partial class FrmVendedor : Window
    {
        #region Variaveis
        /// <summary>
        /// Holds the seller found by getVendedor. It becomes null after a failed lookup or after
        /// Esc in code mode.
        /// </summary>
        public cad_vendedor Vendedor { get { return _vendedor; } set { _vendedor = value; } }
        private cad_vendedor _vendedor = new cad_vendedor();
        /// <summary>
        /// Holds the GBL.TelaOwner that was current when this window loaded. It is passed back to
        /// GBL.ClosingTela when the window closes.
        /// </summary>
        public Window TelaOwnerFocus = null;
        /// <summary>
        /// When true, a seller who is found moves the dialog to the password step instead of going
        /// to ValidaVendedor.
        /// </summary>
        public bool PedeSenha { get; set; }
        /// <summary>
        /// Set by IniciaIdentificacao and IniciaIdentificacaoSenha. Both input handlers compare it
        /// with "codigo" and "senha" to choose what Enter and Esc do.
        /// </summary>
        public string Operacao { get; set; }
        public bool TelaTransparente { get; set; }
        /// <summary>
        /// Reads the live display text, so it returns whatever is typed, not the code of the seller
        /// that was found.
        /// </summary>
        public string Valor { get { return ucDisplayVendedor.txtDisplayInput.Text; } } 
        #endregion Variaveis

        /// <summary>
        /// Set when a System or LeftAlt key is seen and cleared on Enter. While it is set, keys are
        /// not echoed to the reduced keyboard.
        /// </summary>
        bool codLeitor = false;

        #region Construtores
        public FrmVendedor()
        {
            // The global reference is set before the window's components are built.
            GBL.FrmVendedorREF = this;
            InitializeComponent();
            // Iniciar_UI clears every display slot first, and IniciaIdentificacao then switches to
            // code entry.
            Iniciar_UI();
            IniciaIdentificacao();
        } 
        #endregion Construtores

        #region Métodos
        /// <summary>
        /// método para definir se a tela deve ser trasnparente ou não
        /// </summary>
        public void SetTransparentBackground()
        {
            // Reset first, so a call with TelaTransparente false leaves the window opaque.
            AllowsTransparency = false;
            if (TelaTransparente)
            {
                // WPF allows AllowsTransparency only with WindowStyle.None, and only before the
                // window is shown. The style is therefore set before transparency is turned on.
                WindowStyle = WindowStyle.None;
                ucLogoDraberix.Visibility = Visibility.Hidden;
                AllowsTransparency = true;
                // A black brush with opacity 0 makes the background fully see-through.
                System.Windows.Media.Brush b = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
                b.Opacity = 0;
                Background = b;
            }
        }


        /// <summary>
        /// Cria um texto e altera o Valor
        /// </summary>
        /// <param name="texto">Valor a ser exibido no Display</param>
        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplayVendedor.txtDisplayInput.Text = texto;
        }

        /// <summary>
        /// Cria um texto e altera o Valor
        /// </summary>
        /// <param name="texto">Valor a ser exibido no Display</param>
        private void SetaPwdBL_UI(string texto)
        {
            ucDisplayVendedor.pwdDisplayPassword.Password = texto;
        }

        /// <summary>
        /// Cria um texto e altera o Valor
        /// </summary>
        /// <param name="texto">Valor a ser exibido no Display</param>
        private void SetaDisplayBR_UI(string texto)
        {
            ucDisplayVendedor.txtDisplayBottomRight.Text = texto;
        }

        /// <summary>
        /// Cria um texto e altera o Valor
        /// </summary>
        /// <param name="texto">Valor a ser exibido no Display</param>
        private void SetaDisplayTL_UI(string texto)
        {
            ucDisplayVendedor.txtDisplayTop.Text = texto;
        }

        /// <summary>
        /// Cria um texto e altera o Valor
        /// </summary>
        /// <param name="texto">Valor a ser exibido no Display</param>
        private void SetaDisplayTR_UI(string texto)
        {
            ucDisplayVendedor.txtDisplayTopRight.Text = texto;
        }

        #region Diversos

        /// <summary> 
        /// Evento executado quando há leitura de código de barra 
        /// </summary>
        /// <param name="codigo">string Código capturado do Leitor</param>
        public void CodBarraLeitor(string codigo)
        {
            // The scanned code is written to the display first, because getVendedor reads its code
            // from DisplayInput.
            ucDisplayVendedor.DisplayInput = codigo;

            if (Operacao.Equals("codigo"))
            {
                // A non-numeric, empty or overflowing input leaves this at 0. For example, "12A"
                // makes the conversion throw, and the catch swallows it. Zero or a negative value
                // does nothing.
                Int64 codConvertido = 0;
                try
                {
                    codConvertido = Convert.ToInt64(ucDisplayVendedor.DisplayInput);
                }
                catch { }
                if (codConvertido > 0)
                {
                    getVendedor();
                    if (PedeSenha && Vendedor != null)
                    {
                        IniciaIdentificacaoSenha();
                    }
                    else {
                        ValidaVendedor();
                    }
                }
            }
            else if (Operacao.Equals("senha"))
            {
                if ((ucDisplayVendedor.pwdDisplayPassword.Password) != "")
                {
                    // Vendedor.senha is compared with the encrypted form of the typed text (see
                    // ConfereSenha).
                    if (ConfereSenha(Vendedor.senha, ucDisplayVendedor.pwdDisplayPassword.Password))
                    {
                        this.DialogResult = true;
                    }
                    else
                    {
                        GBL.ExibirTelaMsg(new List<string>() { "Senha inválida" });
                        // Clearing the password keeps the dialog in password mode for another try.
                        ucDisplayVendedor.pwdDisplayPassword.Password = "";
                    }
                }
            }
        } 
        #endregion Diversos
        #endregion Métodos

        #region Métodos Vendedor
        public cad_vendedor getVendedor()
        {
            string codVendedor = ucDisplayVendedor.DisplayInput;
            // Reloads the whole seller list on each call.
            List<cad_vendedor> cad_vendedor = PDV.BL.bsPdv.PDVDAO.CarregaCadVendedor();
            // Find returns the first seller whose id_vendedor equals the display text converted
            // with ToInt32, or null if there is none.
            Vendedor = cad_vendedor.Find(x => x.id_vendedor == codVendedor.ToInt32());
            return Vendedor;
        }

        /// <summary>
        /// Valida o Vendedor
        /// </summary>
        public void ValidaVendedor()
        {
            if (Vendedor == null)
            {
                // Shows message number 91 under the PDV title when no seller matched.
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 91);
                // The reduced keyboard's display also gets the text, except when ItTeclado is
                // "PCAT".
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido && PDV.BL.bsPdv.Pdv.ItTeclado != "PCAT")
                {
                    bsPdv.TECBLO.ExibirTexto("Código do vendedor inválido.");
                }
                // Returns to a cleared code entry so the user can try again.
                IniciaIdentificacao();
            }
            else
            {
                // A found seller closes the dialog with false. Only a verified password closes it
                // with true, and in both cases Vendedor stays set.
                this.DialogResult = false;
            }
        }
        #endregion Métodos Vendedor

        #region Métodos Inicia Identificacao

        public void IniciaIdentificacao()
        {
            try
            {
                // Code mode accepts integer text of at most 10 characters.
                ucDisplayVendedor.DInputMode = DisplayInputMode.Text;
                ucDisplayVendedor.MaxLength = 10;
                ucDisplayVendedor.txtDisplayInput.TextType = TextType.Integer;

                ucDisplayVendedor.LimparCampos();
                ucDisplayVendedor.DisplayTop = "Código:";
                ucDisplayVendedor.Focus();
                Operacao = "codigo";
                ucDisplayVendedor.Focus();
                // On the reduced keyboard, shows the seller-identification prompt.
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) PDV.BL.bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.IdentificaVendedor);
            }
            catch
            {
                // If anything in the setup throws, the fields are cleared and an invalid-code
                // message is shown instead of the prompt.
                ucDisplayVendedor.LimparCampos();
                ucDisplayVendedor.Focus();
                ucDisplayVendedor.DisplayTop = "O código inserido é inválido.";
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) PDV.BL.bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.IdentificaVendedor);
            }

        }

        private void IniciaIdentificacaoSenha()
        {
            ucDisplayVendedor.LimparCampos();
            ucDisplayVendedor.DisplayTop = "Senha:";
            // Password mode hides the input and accepts up to 120 characters.
            ucDisplayVendedor.DInputMode = DisplayInputMode.Password;
            this.ucDisplayVendedor.MaxLength = 120;
            Operacao = "senha";
            ucDisplayVendedor.Focus();
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) PDV.BL.bsPdv.TECBLO.ExibirTexto("SENHA");
        }

        #endregion Métodos Inicia Identificacao

        #region Componentes
        /// <summary>
        /// Inicia a Interface
        /// </summary>
        private void Iniciar_UI()
        {
            // Inicia Propriedades da Tela
            Owner = GBL.GetOwnerWindow(this);
            // Inicia Objetos da Tela
            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);
        }

        #endregion Componentes

        #region Senha
        private static bool ConfereSenha(string senha, string retorno)
        {
            // Returns true only when the encrypted typed password is an exact string match for the
            // stored value.
            bool conferido = false;
            retorno = Criptografy.Crypto(retorno);
            if (senha == retorno)
                conferido = true;
            return conferido;
        }
        #endregion
        #region Eventos
        #region Eventos UcTeclado
        private void ucDisplayVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // System is reported for key presses made while Alt is held.
            if (e.Key == Key.System || e.Key == Key.LeftAlt) codLeitor = true;
            // The Enter and Esc keys come from the configured keyboard codes, mapped to WPF keys
            // by GBL.ConverteTeclas.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                codLeitor = false;
                if (Operacao.Equals("codigo"))
                {
                    Int64 codConvertido = 0;
                    try
                    {
                        codConvertido = Convert.ToInt64(ucDisplayVendedor.DisplayInput);
                    }
                    catch { }
                    if (codConvertido > 0)
                    {
                        getVendedor();
                        if (PedeSenha && Vendedor != null)
                        {
                            IniciaIdentificacaoSenha();
                        }
                        else
                        {
                            ValidaVendedor();
                        }
                    }
                    else
                    {
                        // An invalid code marks the key as handled, and the dialog stays in code
                        // mode.
                        e.Handled = true;
                    }
                }
                else if (Operacao.Equals("senha"))
                {
                    if ((ucDisplayVendedor.pwdDisplayPassword.Password) != "")
                    {
                        if (ConfereSenha(Vendedor.senha, ucDisplayVendedor.pwdDisplayPassword.Password))
                        {
                            this.DialogResult = true;
                            // Marked as handled so the Enter that closed the dialog goes no
                            // further.
                            e.Handled = true;
                        }
                        else
                        {
                            GBL.ExibirTelaMsg(new List<string>() { "Senha inválida" });
                            ucDisplayVendedor.pwdDisplayPassword.Password = "";
                        }
                    }
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                if (Operacao.Equals("codigo"))
                {
                    // Esc during code entry cancels the dialog: no seller is set and the result is
                    // false.
                    Vendedor = null;
                    this.DialogResult = false;
                }
                else if (Operacao.Equals("senha"))
                {
                    // Esc during the password step goes back to code entry instead of closing.
                    IniciaIdentificacao();
                    e.Handled = true;
                }

            }
            // Every key, whether handled or not, is still passed to GBL.KeyDownTela.
            GBL.KeyDownTela(sender, e);
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                // Echoes the key to the reduced keyboard's display unless codLeitor is set.
                if (!codLeitor) GBL.ExibirDigito(ucDisplayVendedor, e, true, bsPdv.SYS_NUM_DEC_QTDE);
            }
        }

        #endregion Eventos UcTeclado

        #region Eventos de Tela
        private void frmVendedor_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous owner is saved before this form becomes GBL.TelaOwner, and the closing
            // handler restores it through TelaOwnerFocus.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmVendedor;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmVededor_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmVendedor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse press resets the main form's Descanso counter to 0.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Key-up events are also sent to GBL.PreviewKeyDown, with a null sender, before base
            // handling.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Key-down events go to the same GBL.PreviewKeyDown call before base handling.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion Eventos de Tela

        /// <summary>
        /// Handler with an empty body; mouse movement has no effect.
        /// </summary>
        private void frmVendedor_MouseMove(object sender, MouseEventArgs e)
        {
        }
        #endregion
    }
}
