/*
 * Runs a modal operator check for the point-of-sale screens. It asks for an operator code, then a
 * password, and checks the operator against the stored operator list and the permission flag that
 * matches the requested access. On success it records the action in the pdv_acoes table and in a
 * file. A string field, fluxo, holds the current step: "codigo", "senha" or "pedeSenha". Enter, in
 * SendEnterEvent, moves between the steps and ends the dialog through DialogResult. When
 * Pdv.UsaTecladoReduzido is set, each prompt is also sent through TECBLO alongside the on-screen
 * display.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using Draberix.Framework.IO;
using Draberix.Security;
using Draberix.Serialization;
using PDV.BL;
using PDV.UI.Helpers;
using PDV.UI;
using PDV.DL.Tabelas;
using System.Windows.Media;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using static PDV.BL.bsPdv;
using DisplayInputMode = PDV.UI.Helpers.Enumerates.DisplayInputMode;

namespace PDV.UI.Forms
{
    public partial class FrmPermOperador : Window
    {
        /// <summary>
        /// Current input step: "codigo" waits for the operator code, "senha" for the operator
        /// password, "pedeSenha" for a password compared against SenhaCliente. Enter and Esc act on
        /// this value, so every prompt method must set it.
        /// </summary>
        private string fluxo = "";
        /// <summary>
        /// Operator code parsed in the "codigo" step; Enter in that step only moves to the password
        /// step when this is not zero.
        /// </summary>
        private Int64 _codOperadorInserido = 0;
        /// <summary>
        /// Value of GBL.TelaOwner saved on Loaded, so that closing this dialog can hand ownership
        /// back to the previous screen.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Set on LeftAlt or a System key and cleared on Enter; while it is true, typed keys are
        /// not echoed through GBL.ExibirDigito in the reduced-keyboard code step.
        /// </summary>
        public bool codLeitor = false;

        public Int64 CodigoOperadorInserido
        {
            get { return _codOperadorInserido; }
            set { _codOperadorInserido = value; }
        }
        /// <summary>
        /// Permission the caller asks for; IdentificaPermissao maps it to an operator flag, and
        /// NENHUM skips the flag check.
        /// </summary>
        public TipoAcessoOperador Acesso { get; set; }
        /// <summary>
        /// Set only after a successful Permissao, so callers can see which operator authorised the
        /// action.
        /// </summary>
        public CadOperadorCaixa OperadorCaixaAutorizado { get; set; }
        /// <summary>
        /// When true, a failed check in the password step closes the dialog with DialogResult false
        /// instead of going back to the code prompt.
        /// </summary>
        public Boolean FechaTelaSeOperNaoAutorizado { get; set; }
        public Boolean ApertouEsc { get; set; }
        /// <summary>
        /// When true, ContentRendered starts in the "pedeSenha" step, and Enter compares the typed
        /// text with SenhaCliente instead of looking up an operator.
        /// </summary>
        public Boolean PedeSenha { get; set; }
        public String SenhaCliente { get; set; }
        /// <summary>
        /// Item or comanda number the caller supplies; it is only used to build the description
        /// text saved by GravarAcaoOperador.
        /// </summary>
        public Int32 idxItem { get; set; }
        public String Titulo { get; set; }

        /// <summary>
        /// Maps the requested access to the operator's matching permission flag and to the action
        /// type used for logging. The action is returned through acaoOp. For example,
        /// permite_fech_dia sets acaoOp to Fechamento_dia and reads PermiteFechDia. An access value
        /// with no case leaves acaoOp unchanged and the flag at 0.
        /// </summary>
        public bool IdentificaPermissao(CadOperadorCaixa operador, TipoAcessoOperador tipo,
            ref TipoAcaoOperador acaoOp)
        {
            Int16 permissaoTela = 0;

            switch (tipo)
            {
                case TipoAcessoOperador.permite_acesso_gerencia:
                    acaoOp = TipoAcaoOperador.Acesso_gerencia;
                    permissaoTela = operador.PermiteAcessoGerencia;
                    break;
                case TipoAcessoOperador.permite_abertura_gaveta:
                    acaoOp = TipoAcaoOperador.Abertura_gaveta;
                    permissaoTela = operador.PermiteAberturaGaveta;
                    break;
                case TipoAcessoOperador.permite_abrir_mapa_mesa:
                    acaoOp = TipoAcaoOperador.Abertura_mapa_mesa;
                    permissaoTela = operador.PermiteAcessoMapaMesa;
                    break;
                case TipoAcessoOperador.permite_outros_servicos:
                    acaoOp = TipoAcaoOperador.Acesso_outros_servicos;
                    permissaoTela = operador.PermiteOutrosServicos;
                    break;
                case TipoAcessoOperador.permite_aplica_desconto:
                    acaoOp = TipoAcaoOperador.Aplicacao_desconto;
                    permissaoTela = operador.PermiteAplicaDesconto;
                    break;
                case TipoAcessoOperador.permite_canc_cupom_fiscal:
                    acaoOp = TipoAcaoOperador.Cancelamento_cupom_fiscal;
                    permissaoTela = operador.PermiteCancCupomFiscal;
                    break;
                case TipoAcessoOperador.permite_canc_especial:
                    acaoOp = TipoAcaoOperador.Cancelamento_especial;
                    permissaoTela = operador.PermiteCancEspecial;
                    break;
                case TipoAcessoOperador.permite_canc_item:
                    acaoOp = TipoAcaoOperador.Cancelamento_item;
                    permissaoTela = operador.PermiteCancItem;
                    break;
                case TipoAcessoOperador.permite_fech_dia:
                    acaoOp = TipoAcaoOperador.Fechamento_dia;
                    permissaoTela = operador.PermiteFechDia;
                    break;
                case TipoAcessoOperador.permite_fech_pdv:
                    acaoOp = TipoAcaoOperador.Fechamento_pdv;
                    permissaoTela = operador.PermiteFechPdv;
                    break;
                case TipoAcessoOperador.permite_libera_cliente:
                    acaoOp = TipoAcaoOperador.Liberacao_cliente;
                    permissaoTela = operador.PermiteLiberaCliente;
                    break;
                case TipoAcessoOperador.permite_libera_desconto:
                    acaoOp = TipoAcaoOperador.Liberacao_desconto;
                    permissaoTela = operador.PermiteLiberaDesconto;
                    break;
                case TipoAcessoOperador.permite_desconto_item:
                    acaoOp = TipoAcaoOperador.Desconto_item;
                    permissaoTela = operador.PermiteDescontoItem;
                    break;
                case TipoAcessoOperador.permite_cancelar_item_mesa:
                    acaoOp = TipoAcaoOperador.Cancelamento_item_mesa;
                    permissaoTela = operador.PermiteCancItemComanda;
                    break;
                case TipoAcessoOperador.permite_cancelar_mesa:
                    acaoOp = TipoAcaoOperador.Cancelamento_mesa;
                    permissaoTela = operador.PermiteCancComanda;
                    break;
                case TipoAcessoOperador.permite_transferir_mesa:
                    acaoOp = TipoAcaoOperador.Transferencia_mesa;
                    permissaoTela = operador.PermiteTransferirComanda;
                    break;
                case TipoAcessoOperador.permite_bloquear_mesa:
                    acaoOp = TipoAcaoOperador.Bloqueio_mesa;
                    permissaoTela = operador.PermiteBloquearComanda;
                    break;
                case TipoAcessoOperador.permite_sair_mesa:
                    acaoOp = TipoAcaoOperador.Saida_mesa;
                    permissaoTela = operador.PermiteSairMesa;
                    break;
                case TipoAcessoOperador.permite_alter_pdv:
                    acaoOp = TipoAcaoOperador.Alter_pdv;
                    permissaoTela = operador.PermiteAlterPDV;
                    break;
                case TipoAcessoOperador.permite_renegociar_pedido:
                    acaoOp = TipoAcaoOperador.Renegociar_pedido;
                    permissaoTela = operador.PermiteRenegociarPedido;
                    break;
                case TipoAcessoOperador.permite_acesso_menu_operacao:
                    acaoOp = TipoAcaoOperador.Acesso_menu_operacao;
                    permissaoTela = operador.PermiteAcessoMenuOperacao;
                    break;
                // NENHUM reads no flag, so permissaoTela stays 0 and the method returns false;
                // Permissao skips the denial for NENHUM, so the false result does not block the
                // login.
                case TipoAcessoOperador.NENHUM:
                    acaoOp = TipoAcaoOperador.Abertura_pdv;
                    break;
            }
            // Only a flag value of exactly 1 grants access; 0 and any other number deny it.
            if (permissaoTela == 1) return true;
            else return false;
        }

        public FrmPermOperador()
        {

            this.InitializeComponent();

            // Operator codes are limited to 9 digits; the largest, 999999999, still fits the Int32
            // conversion used when the action is logged.
            ucDisplayOperador.MaxLength = 9;

            this.ApertouEsc = false;
            // Esc cannot close the dialog unless the caller sets PermiteEsc after construction.
            this.PermiteEsc = false;

            FechaTelaSeOperNaoAutorizado = false;

            // Clears the display fields and registers this instance in GBL.FrmPermOperadorREF
            // before any event handler can run.
            Iniciar_UI();

            this.Loaded += new RoutedEventHandler(FrmPermOperador_Loaded);
            this.ContentRendered += new EventHandler(FrmPermOperador_ContentRendered);
            this.PreviewKeyDown += new KeyEventHandler(frmPermOperador_PreviewKeyDown);
            this.KeyDown += new KeyEventHandler(frmPermOperador_KeyDown);
        }

        /// <summary>
        /// Shows the sale information grid only for client release requests whose title does not
        /// contain "Limite". The client and seller labels are hidden when the current sale has no
        /// client or seller, or a nameless one; otherwise the name text boxes are filled from
        /// VendaPdv.
        /// </summary>
        public void SetaGridInfoVenda()
        {
            if (this.Acesso == TipoAcessoOperador.permite_libera_cliente
                && !this.txtTitulo.Text.Contains("Limite"))
            {
                this.grdInfoVenda.Visibility = System.Windows.Visibility.Visible;

                if (VendaPdv.cadClienteVenda.IsNull()
                    || VendaPdv.cadClienteVenda.Nome.IsNullOrEmpty())
                {
                    this.txbCliente.Visibility = System.Windows.Visibility.Hidden;
                    this.txbNomeCliente.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.txbNomeCliente.Text = VendaPdv.cadClienteVenda.Nome;
                }

                if (VendaPdv.Vendedor.IsNull()
                    || VendaPdv.Vendedor.Nome.IsNullOrEmpty())
                {
                    this.txbNomeVendedor.Visibility = System.Windows.Visibility.Hidden;
                    this.txbVendedor.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.txbNomeVendedor.Text = VendaPdv.Vendedor.Nome;
                }
            }
            else
            {
                this.grdInfoVenda.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Makes the window borderless and fully see-through when TelaTransparente is set. WPF only
        /// accepts AllowsTransparency before the window is shown, so this must run before the
        /// window is displayed; an exception is reported through GBL.GravarErroExibirTela rather
        /// than thrown.
        /// </summary>
        public void SetTransparentBackground()
        {
            try
            {
                this.AllowsTransparency = false;

                if (TelaTransparente)
                {
                    // WPF requires WindowStyle.None whenever AllowsTransparency is true, so the
                    // style is set before transparency is turned on.
                    this.WindowStyle = WindowStyle.None;
                    this.ucLogoDraberix.Visibility = System.Windows.Visibility.Collapsed;
                    this.AllowsTransparency = true;

                    // A black brush with opacity 0.0 gives a fully transparent background while
                    // the window still draws its content.
                    Brush aBrush = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                    aBrush.Opacity = 0.0;
                    this.Background = aBrush;
                }
            }
            catch (Exception e)
            {
                GBL.GravarErroExibirTela(e);
            }
        }

        public Boolean TelaTransparente { get; set; }

        /// <summary>
        /// Switches the display to password entry and moves the flow to the "senha" step; errors
        /// are passed to FNC.TratarErro.
        /// </summary>
        private void MostraSenha()
        {
            try
            {
                this.SetaDisplayTL_UI("Senha Operador:");
                this.ucDisplayOperador.DInputMode = DisplayInputMode.Password;
                // Raises the input limit from the 9 digits used for the code to 120 characters for
                // the password.
                this.ucDisplayOperador.MaxLength = 120;
                this.fluxo = "senha";

                //teclado
                if (Pdv.UsaTecladoReduzido)
                {
                    TECBLO.It_teclado.Limpa(2);
                    TECBLO.It_teclado.PosicionaCursor(2, 0);
                    TECBLO.ExibirTexto("Senha Operador: ");
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Returns the display to numeric code entry and selects any existing text so the next
        /// digit replaces it. It also rewrites the reduced-keyboard display with the shortened
        /// title on row 0 and the prompt on row 2.
        /// </summary>
        private void MostraCodigo()
        {
            try
            {
                this.SetaDisplayTL_UI("Cód. Operador:");
                this.ucDisplayOperador.DInputMode = DisplayInputMode.Number;
                this.ucDisplayOperador.txtNumberInput.Focus();
                this.ucDisplayOperador.txtNumberInput.SelectAll();
                this.fluxo = "codigo";

                //teclado
                if (Pdv.UsaTecladoReduzido)
                {
                    TECBLO.LimpaDisplay();
                    TECBLO.ExibirTexto(FNC.ReduzTexto(this.txtTitulo.Text, false), 0, 0);
                    TECBLO.ExibirTexto("Cod. Operador: ", 2, 0);
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        public Boolean PermiteEsc { get; set; }

        /// <summary>
        /// Checks the entered code and password. The operator list is loaded and searched by
        /// id_operador. Unless Acesso is NENHUM, the permission flag must be set. The hashed
        /// password and the flag result then go to GBL.Autorizado. A success stores the operator
        /// and writes the audit record. Any failure shows a message and returns to the code prompt
        /// with the password cleared. An exception is reported and the method returns false.
        /// </summary>
        public Boolean Permissao()
        {
            Boolean autorizado = false;

            List<cad_operador_caixa> listaOperadores;
            cad_operador_caixa operador;
            TipoAcaoOperador acaoOperador;

            try
            {
                if (GBL.GravaLogTraceEnterBarra2)
                {
                    FNC.GravaLogInfo("trace-before->BL.bsPdv.PDVDAO.CarregaCadOperadorCaixa()-" + System.DateTime.Now.ToShortDateTimeString());
                }
                listaOperadores = bsPdv.PDVDAO.CarregaCadOperadorCaixa();
                if (GBL.GravaLogTraceEnterBarra2)
                {
                    FNC.GravaLogInfo("trace-after->BL.bsPdv.PDVDAO.CarregaCadOperadorCaixa()" + System.DateTime.Now.ToShortDateTimeString());
                }
                // Find returns null for an unknown code, which skips the checks below and falls
                // through to the "invalid code or password" message.
                operador = listaOperadores.Find(x => x.id_operador == CodigoOperadorInserido);
                
                // Default action, kept when Acesso is NENHUM, so a plain login is logged as PDV
                // start-up.
                acaoOperador = TipoAcaoOperador.Abertura_pdv;

                if (operador.IsNotNull())
                {
                    //identifica se operador tem a permissao de acesso a tela solicitada
                    CadOperadorCaixa op = FNC.Converte(operador);

                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->bool retorno = IdentificaPermissao(op, Acesso, ref acaoOperador);" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    Boolean retorno = IdentificaPermissao(op, Acesso, ref acaoOperador); 
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-after->bool retorno = IdentificaPermissao(op, Acesso, ref acaoOperador);" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    
                    // Missing permission is rejected before the password is checked, with its own
                    // message; NENHUM bypasses this check entirely.
                    if (Acesso != TipoAcessoOperador.NENHUM
                        && !retorno)
                    {
                        //teclado
                        if (Pdv.UsaTecladoReduzido)
                        {
                            TECBLO.LimpaDisplay();
                            TECBLO.ExibirTexto("Operador sem permissão.");
                        }
                        GBL.ExibirTelaMsg(new List<string>() { "Operador sem permissão." });
                        // Goes back to the code step with the reduced-keyboard prompt and clears
                        // the password field.
                        MostraCodigo();
                        SetaPwdBL_UI(null);
                        return false;
                    }

                    // Only the hashed form of the typed password reaches the authorisation call.
                    var senhaCryptografada = Criptografy.Crypto(ucDisplayOperador.pwdDisplayPassword.Password);
                    
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->autorizado = GBL.Autorizado" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    // The code goes in as a string, along with the permission result, so
                    // GBL.Autorizado decides the final outcome.
                    autorizado = GBL.Autorizado(CodigoOperadorInserido.ToString(), senhaCryptografada, Acesso, retorno);
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-after->autorizado = GBL.Autorizado" + System.DateTime.Now.ToShortDateTimeString());
                    }
                }
                
                if (autorizado)
                {
                    // The operator is converted again here, from the list entry found above.
                    OperadorCaixaAutorizado = FNC.Converte(operador);
                    
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->GravarAcaoOperador(acaoOperador, CodigoOperadorInserido.ToInt32())" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    // The code is narrowed to Int32 for the audit record; the 9-digit input limit
                    // keeps it within range.
                    GravarAcaoOperador(acaoOperador, CodigoOperadorInserido.ToInt32());
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->GravarAcaoOperador(acaoOperador, CodigoOperadorInserido.ToInt32())" + System.DateTime.Now.ToShortDateTimeString());
                    }
                }

                // Covers both an unknown code and a rejected password, with the same message.
                if (!autorizado)
                {
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->if (!autorizado)" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    //teclado
                    if (Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.LimpaDisplay();
                        TECBLO.MsgVerifiqueTela();
                    }
                    GBL.ExibirTelaMsg(new List<string>() { "Código de Operador e/ou senha inválidos." });
                    // Resets the on-screen display only, without the reduced-keyboard prompt;
                    // voltaCodigoOperador later restores that prompt on the next key press.
                    MostraCodigoSoDisplay();
                    SetaPwdBL_UI(null);
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-after->if (!autorizado)" + System.DateTime.Now.ToShortDateTimeString());
                    }
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
            // Returns false after an exception, because autorizado is only set by GBL.Autorizado.
            return autorizado;
        }

        /// <summary>
        /// Builds a description for the action, inserts a row into pdv_acoes, and on success writes
        /// the same data through BsVenda.GravaArquivoAcaoOperador. Description texts depend on the
        /// form title, the current sale, the open comanda and idxItem. An action with no case gets
        /// an empty description.
        /// </summary>
        public void GravarAcaoOperador(TipoAcaoOperador acaoOper, Int32 codigoOper)
        {
            var acaoOperador = "";
            switch (acaoOper)
            {
                case TipoAcaoOperador.Abertura_pdv:
                    // Abertura_pdv (NENHUM in TipoAcessoOperador) is logged as the PDV start-up, so the start-up login goes through
                    // this same audit path.
                    acaoOperador = "Inicialização do PDV";
                    break;
                case TipoAcaoOperador.Abertura_gaveta:
                    acaoOperador = "Abertura de gaveta.";
                    break;
                case TipoAcaoOperador.Abertura_mapa_mesa:
                    acaoOperador = "Abertura de Mapa Mesa.";
                    break;
                case TipoAcaoOperador.Acesso_gerencia:
                    // The title is checked in order and the first match wins; a title containing
                    // both "Pagamento" and "Gorjeta" is logged as the insufficient-change release.
                    if (frmPermOperador.txtTitulo.Text.Contains("Pagamento"))
                    {
                        acaoOperador = "Liberação de Troco Insuficiente";
                    }
                    else if (frmPermOperador.txtTitulo.Text.Contains("Multipla"))
                    {
                        acaoOperador = "Liberação de Venda Multipla";
                    }
                    else if (frmPermOperador.txtTitulo.Text.Contains("Gorjeta"))
                    {
                        acaoOperador = "Liberação de Troco para Gorjeta";
                    }
                    else if (frmPermOperador.txtTitulo.Text.Contains("Couvert"))
                    {
                        acaoOperador = "Retirando Couvert da Comanda";
                    }
                    else
                    {
                        acaoOperador = "Acesso a Gerencia.";
                    }
                    break;
                case TipoAcaoOperador.Acesso_outros_servicos:
                    acaoOperador = "Acesso outros serviços.";
                    break;
                case TipoAcaoOperador.Alter_pdv:
                    acaoOperador = "Alternando PDV.";
                    break;
                case TipoAcaoOperador.Aplicacao_desconto:
                    // A comanda number greater than zero on the open comanda screen is used in the
                    // description; when there is no comanda screen or number, the current sale
                    // number is used instead.
                    if (!GBL.FrmComandaREF.IsNull() && !GBL.FrmComandaREF.CodComanda.IsNull())
                    {
                        if (GBL.FrmComandaREF.CodComanda > 0)
                        {
                            acaoOperador = string.Concat("Aplicando desconto comanda : ", GBL.FrmComandaREF.CodComanda.ToString());
                        }
                    }
                    else
                    {
                        acaoOperador = string.Concat("Aplicando desconto venda : ", bsPdv.VendaPdv.NumeroVenda);
                    }
                    break;
                case TipoAcaoOperador.Bloqueio_mesa:
                    acaoOperador = string.Concat("Bloqueio comanda : ", idxItem.ToString());
                    break;
                case TipoAcaoOperador.Cancelamento_cupom_fiscal:
                    acaoOperador = "Cancelamento de venda ";
                    break;
                case TipoAcaoOperador.Cancelamento_especial:
                    acaoOperador = string.Concat("Cancelamento especial venda : ", bsPdv.VendaPdv.NumeroVenda);
                    break;
                case TipoAcaoOperador.Cancelamento_item:
                    acaoOperador = string.Concat("Cancelamento de item : ", idxItem.ToString(), 1, " ,venda : ", bsPdv.VendaPdv.NumeroVenda);
                    break;
                case TipoAcaoOperador.Cancelamento_item_mesa:
                    acaoOperador = string.Concat("Cancelamento do item : ", idxItem.ToString(), 1, ", comanda : ", GBL.FrmComandaREF.CodComanda.ToString());
                    break;
                case TipoAcaoOperador.Cancelamento_mesa:
                    acaoOperador = string.Concat("Cancelamento de comanda : ", idxItem.ToString());
                    break;
                case TipoAcaoOperador.Desconto_item:
                    acaoOperador = string.Concat("Desconto item : ", idxItem.ToString(), 1, ", venda : ", bsPdv.VendaPdv.NumeroVenda);
                    break;
                case TipoAcaoOperador.Fechamento_dia:
                    acaoOperador = "Fechamento de caixa.";
                    break;
                case TipoAcaoOperador.Fechamento_pdv:
                    acaoOperador = "Fechamento do PDV.";
                    break;
                case TipoAcaoOperador.Liberacao_cliente:
                    // With idxItem 3 and sale "125" the description is "Liberacao de cliente : 3,
                    // venda : 125"; with no sale number it is "Liberacao de cliente : 3".
                    if (VendaPdv.NumeroVenda.IsNullOrEmpty())
                    {
                        acaoOperador = string.Concat("Liberacao de cliente : ", idxItem.ToString());
                    }
                    else
                    {
                        acaoOperador = string.Concat("Liberacao de cliente : ", idxItem.ToString(), ", venda : ", VendaPdv.NumeroVenda);
                    }
                    break;
                case TipoAcaoOperador.Liberacao_desconto:
                    acaoOperador = string.Concat("Liberacao de desconto :", VendaPdv.NumeroVenda);
                    break;
                case TipoAcaoOperador.Renegociar_pedido:
                    acaoOperador = string.Concat("Renegociar pedido : ", idxItem.ToString(), ", venda : ", VendaPdv.NumeroVenda);
                    break;
                case TipoAcaoOperador.Transferencia_mesa:
                    acaoOperador = "Transferencia de comanda.";
                    break;
                case TipoAcaoOperador.Saida_mesa:
                    acaoOperador = "Saida menu comanda.";
                    break;
                case TipoAcaoOperador.Acesso_menu_operacao:
                    acaoOperador = "Acessso Menu Operacao.";
                    break;

            }
            // The next id is taken from the local database just before the insert, so the same id
            // is used for both the row and the file record.
            int idAcao = bsPdv.dbLocal.GetNextID("pdv_acoes", "id_acao");
            // The timestamp is written as text in year/month/day hours:minutes:seconds form, with
            // a 24-hour clock.
            string dataHoraAtual = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            // Values are positional in the pdv_acoes column order: id, PDV code, operator code,
            // action name, timestamp, description. The action enum is concatenated as its name,
            // and only the PDV code and the description go through EscapaSql.
            string executarOperador = string.Concat(new object[]
            {
                "insert into pdv_acoes values(",
                idAcao,
                ",'",
                EscapaSql(bsPdv.Pdv.CodPdv),
                "',",
                codigoOper,
                ",'",
                acaoOper,
                "','",
                dataHoraAtual,
                "','",
                EscapaSql(acaoOperador),
                "');"
            });
            // The file copy is written only when the insert reports at least one row affected;
            // otherwise only a log line is written.
            if (bsPdv.dbLocal.ExecuteNonQuery(executarOperador) < 1)
            {
                FNC.GravaLogInfo("Erro ao gravar liberação de operador, informação : " + acaoOperador);
            }
            else
            {
                BsVenda.GravaArquivoAcaoOperador(idAcao, codigoOper, acaoOper.ToString(), dataHoraAtual, acaoOperador);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal, e.g. a'b
        /// becomes a''b; a null value becomes an empty string.
        /// </summary>
        private static string EscapaSql(object valor)
        {
            return (Convert.ToString(valor) ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Same as MostraCodigo but leaves the reduced-keyboard display untouched, which Permissao
        /// needs after it has already written its own message there.
        /// </summary>
        private void MostraCodigoSoDisplay()
        {
            try
            {
                this.SetaDisplayTL_UI("Cód. Operador:");
                this.ucDisplayOperador.DInputMode = DisplayInputMode.Number;
                this.ucDisplayOperador.txtNumberInput.Focus();
                this.ucDisplayOperador.txtNumberInput.SelectAll();
                this.fluxo = "codigo";
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Lets a caller start the code prompt with the default "Permissão de acesso" title.
        /// </summary>
        public void MostraCaixa()
        {
            this.txtTitulo.Text = "Permissão de acesso";
            MostraCodigo();
        }

        /// <summary>
        /// Starts the code prompt; if that throws, the dialog is closed with DialogResult false.
        /// </summary>
        private void Processo()
        {
            try
            {
                this.MostraCodigo();
            }
            catch
            {
                this.DialogResult = false;
            }
        }

        private void SetaDisplayN_UI(string texto)
        {
            this.ucDisplayOperador.txtNumberInput.Text = texto;
        }

        private void SetaPwdBL_UI(string texto)
        {
            this.ucDisplayOperador.pwdDisplayPassword.Password = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            this.ucDisplayOperador.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            this.ucDisplayOperador.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            this.ucDisplayOperador.txtDisplayTopRight.Text = texto;
        }

        /// <summary>
        /// Runs after the first render so that focus can be placed on the input box. Without
        /// PedeSenha the code prompt starts; with it, only the step changes, and Enter then checks
        /// the password against SenhaCliente.
        /// </summary>
        private void FrmPermOperador_ContentRendered(object sender, EventArgs e)
        {
            if (!this.PedeSenha)
            {
                Processo();
                this.ucDisplayOperador.txtNumberInput.Focus();
            }
            else
            {
                this.fluxo = "pedeSenha";
            }
        }

        /// <summary>
        /// Registers frmPermOperador as the current owner screen, keeping the previous owner for
        /// restoring on close. It applies the Titulo property to the title, sets
        /// DescansoTela.Descanso to -1 once the PDV has started, and loads the info bar.
        /// </summary>
        private void FrmPermOperador_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPermOperador;
            this.txtTitulo.Text = Titulo;
            if (GBL.FrmVendaREF.PDVIniciado)
                GBL.FrmMainREF.DescansoTela.Descanso = -1;

            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        /// <summary>
        /// Clears the message and display fields and sets the owner window; it is called from the
        /// constructor, so nothing here can depend on properties set later by the caller.
        /// </summary>
        private void Iniciar_UI()
        {
            GBL.FrmPermOperadorREF = this;
            this.Owner = GBL.GetOwnerWindow(this);
            this.txtMensagem.Text = "";
            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);
        }

        /// <summary>
        /// Passes the key to GBL.KeyDownTela while input is blocked; the finally block unblocks
        /// input even if that call throws.
        /// </summary>
        private void frmPermOperador_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            try
            {
                FNC.BlockInput(true);
                try
                {
                    GBL.KeyDownTela(sender, e);
                }
                finally
                {
                    FNC.BlockInput(false);
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Restores DescansoTela.Descanso to 0 and the saved owner only when the PDV has started,
        /// then lets GBL.ClosingTela finish closing with that saved owner.
        /// </summary>
        private void frmPermOperador_Closing(object sender, CancelEventArgs e)
        {
            if (GBL.FrmVendaREF.PDVIniciado)
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.TelaOwner = TelaOwnerFocus;
            }
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Handles Enter and Esc through the key codes configured in bsPdv.Teclado. Enter advances
        /// the current step. Esc in the password step returns to the code step. In any other step
        /// Esc closes the dialog only when PermiteEsc is set. With the reduced keyboard, the code
        /// step also handles backspace and digit echo while input is blocked.
        /// </summary>
        private void frmPermOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            try
            {
                // The flag stays set until the next Enter, so every key in between is not echoed.
                if (e.Key == Key.LeftAlt
                    || e.Key == Key.System) this.codLeitor = true;

                // Configured codes are converted to WPF keys on each press, so a change in the
                // keyboard settings applies without reopening the form.
                if (e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEnter.Value))
                {
                    codLeitor = false;
                    SendEnterEvent(e);
                }
                else if (e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodEsc.Value))
                {
                    // Esc in the password step only goes back to the code prompt; the dialog stays
                    // open even when PermiteEsc is false.
                    if (fluxo == "senha")
                    {
                        MostraCodigo();
                        e.Handled = true;
                    }
                    else
                    {
                        if (PermiteEsc)
                        {
                            ApertouEsc = true;
                            DialogResult = false;
                            e.Handled = true;
                        }
                    }
                }

                // Input is blocked while the reduced-keyboard display is updated; the catch below
                // also unblocks it, so an exception cannot leave input blocked.
                if (Pdv.UsaTecladoReduzido)
                {

                    FNC.BlockInput(true);

                    if (fluxo == "codigo")
                    {
                        if (e.Key == Key.Back
                            || e.Key == GBL.ConverteTeclas((Int16)bsPdv.Teclado.CodBackspace.Value))
                        {
                            if (this.ucDisplayOperador.txtNumberInput.Text.Length > 0)
                            {
                                TECBLO.Apaga();
                            }
                        }
                        else
                        {
                            // Digits are echoed only when the codLeitor flag is not set.
                            if (!codLeitor)
                                GBL.ExibirDigito(this.ucDisplayOperador, e, true, 0);

                            // After a failed login, the first non-backspace key in the code step
                            // rewrites the reduced-keyboard code prompt once and then clears the
                            // flag.
                            if (voltaCodigoOperador)
                            {
                                MostraCodigo();
                                voltaCodigoOperador = false;
                            }
                        }
                    }

                    FNC.BlockInput(false);
                }
            }
            catch (Exception ex)
            {
                FNC.BlockInput(false);
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Set by SendEnterEvent when a login fails and the dialog stays open; it is read only in
        /// the reduced-keyboard code step.
        /// </summary>
        public Boolean voltaCodigoOperador = false;

        /// <summary>
        /// Advances the flow on Enter; e may be null when called from CodBarraLeitor, so every use
        /// is guarded. In "codigo" a nonzero code moves to the password step. In "senha" Permissao
        /// decides whether the dialog closes with true or false, or stays open. In "pedeSenha" a
        /// non-empty entry is compared with SenhaCliente.
        /// </summary>
        private void SendEnterEvent(KeyEventArgs e)
        {
            if (e.IsNotNull()) e.Handled = true;

            if (fluxo == "codigo")
            {
                // A code that parses as zero leaves the flow in the "codigo" step, so the password
                // prompt is never shown for it.
                CodigoOperadorInserido = this.ucDisplayOperador.DisplayNumber.ToInt64();
                if (CodigoOperadorInserido != 0)
                {
                    MostraSenha();
                    SetaPwdBL_UI(null);
                    ucDisplayOperador.pwdDisplayPassword.Focus();
                }
            }
            else if (fluxo == "senha")
            {
                if (GBL.GravaLogTraceEnterBarra2)
                {
                    FNC.GravaLogInfo("trace-before->if (Permissao())" + System.DateTime.Now.ToShortDateTimeString());
                }
                // Setting DialogResult closes the modal window, so a successful check ends the
                // dialog here.
                if (Permissao())
                {
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->this.DialogResult = true" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    this.DialogResult = true;
                    if (GBL.GravaLogTraceEnterBarra2)
                    {
                        FNC.GravaLogInfo("trace-before->this.DialogResult = true" + System.DateTime.Now.ToShortDateTimeString());
                    }
                    if (e.IsNotNull()) e.Handled = true;
                }
                else if (this.FechaTelaSeOperNaoAutorizado)
                {
                    // A failed check ends the dialog only when the caller asked for it; otherwise
                    // the form stays on the code prompt that Permissao restored.
                    DialogResult = false;
                    if (e.IsNotNull()) e.Handled = true;
                }

                else voltaCodigoOperador = true;
            }
            else if (fluxo == "pedeSenha")
            {
                // An empty password is ignored; a wrong one shows a message and clears the field
                // for another try.
                if (this.ucDisplayOperador.pwdDisplayPassword.Password != "")
                {
                    if (ConfereSenha(SenhaCliente, this.ucDisplayOperador.pwdDisplayPassword.Password))
                    {
                        DialogResult = true;
                        if (e.IsNotNull()) e.Handled = true;
                    }
                    else
                    {
                        GBL.ExibirTelaMsg(new List<string>() { "Senha inválida." });
                        this.ucDisplayOperador.pwdDisplayPassword.Password = "";
                    }
                }
            }
        }

        /// <summary>
        /// Chooses display colours from Parametros.RgbComponente. When the configured colour is
        /// strongly red (red at least 230, green and blue at most 30), the display becomes yellow
        /// with black text. Any other colour, or no setting, gives red with yellow text. The fill
        /// goes to both rectangles and the text colour to every display text element.
        /// </summary>
        public void Colorir()
        {
            String Cor = "";
            String RgbComponente = bsPdv.Parametros.RgbComponente;

            if (RgbComponente.IsNotNull())
            {
                String[] rgb = RgbComponente.Split(',');
                // For example, "240,10,20" matches and gives yellow with black text, while
                // "200,10,20" falls to red with yellow text.
                if (rgb[0].ToInt32() >= 230 && rgb[1].ToInt32() <= 30 && rgb[2].ToInt32() <= 30)
                {
                    RgbComponente = "255,255,0";
                    Cor = "0,0,0";
                }
                else
                {
                    RgbComponente = "255,0,0";
                    Cor = "255,255,0";
                }
            }
            else
            {
                RgbComponente = "255,0,0";
                Cor = "255,255,0";
            }

            try
            {
                // GBL.GetRGB receives a fallback colour alongside each string; any failure
                // building the brushes shows a message through GBL.ExibirTelaMsg instead of
                // propagating.
                Int32[] cores = GBL.GetRGB(RgbComponente, GBL.CORWINDOWDEFAULT);
                Int32[] coresOut = GBL.GetRGB(Cor, GBL.COROUTBOXDEFAULT);

                Brush aBrush = new SolidColorBrush(Color.FromRgb((Byte)cores[0], (Byte)cores[1], (Byte)cores[2]));
                Brush aBrushOut = new SolidColorBrush(Color.FromRgb((Byte)coresOut[0], (Byte)coresOut[1], (Byte)coresOut[2]));

                this.ucDisplayOperador.RectangleIn.Fill = aBrush;
                this.ucDisplayOperador.RectangleOut.Fill = aBrush;

                this.ucDisplayOperador.txtDisplayBottomRight.Foreground = aBrushOut;
                this.ucDisplayOperador.txtDisplayData.Foreground = aBrushOut;
                this.ucDisplayOperador.txtDisplayInput.Foreground = aBrushOut;
                this.ucDisplayOperador.txtDisplayTop.Foreground = aBrushOut;
                this.ucDisplayOperador.txtDisplayTopRight.Foreground = aBrushOut;
                this.ucDisplayOperador.txtNumberInput.Foreground = aBrushOut;
                this.ucDisplayOperador.pwdDisplayPassword.Foreground = aBrushOut;
            }
            catch
            {
                GBL.ExibirTelaMsg(69, -1);
            }
        }

        /// <summary>
        /// Hashes the typed text with the same Criptografy.Crypto call used in Permissao and
        /// compares the result with the given hash by string equality; the arguments are the stored
        /// hash first, then the typed text.
        /// </summary>
        private static Boolean ConfereSenha(String senha, String retorno)
        {
            Boolean tenhoPermissao = false;

            retorno = Criptografy.Crypto(retorno);

            if (senha == retorno)
                tenhoPermissao = true;

            return tenhoPermissao;
        }

        /// <summary>
        /// Puts a complete value into the display and submits it at once as if Enter had been
        /// pressed, passing no key event.
        /// </summary>
        public void CodBarraLeitor(String codigo)
        {
            this.ucDisplayOperador.DisplayInput = codigo;
            SendEnterEvent(null);
        }

        private void frmPermOperador_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        private void frmPermOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
        }

        /// <summary>
        /// Both overrides set DescansoTela.Descanso to -1 and forward the key to GBL.PreviewKeyDown
        /// before the base handling runs.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = -1;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
