/*
 * Drives online recharge selection in a modal window that lists either carriers (Operadoras) or
 * products (Produtos), whichever list the caller filled before showing it. Choosing a carrier, by
 * typing its code or pressing Enter on the grid, stores it on bsPdv.VendaPdv. It then loads that
 * carrier's products from bsPdv.ServicoElsaVo and opens a second instance of this same window with
 * Produtos set. Choosing a product records its code and price, asks for a value when the price is
 * variable, asks for the phone number and its confirmation, and finally opens
 * FrmConfirmacaoRecarga. Results travel back through DialogResult and the forceClose field, so the
 * outcome in the inner window can close the outer one too. Key and mouse activity resets
 * GBL.FrmMainREF.DescansoTela.Descanso to 0.
 */
using Draberix.Framework.Core;
using Draberix.ElsaVo.Business;
using PDV.BL;
using PDV.UI.Helpers;
using PDV.UI.Helpers.Enumerates;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmListasRecarga.xaml
    /// </summary>
    public partial class FrmListasRecarga : Window
    {
        #region Variáveis Públicas
        /// <summary>
        /// Holds the GBL.TelaOwner that was active before this window loaded; it is handed back to
        /// GBL.ClosingTela when the window closes.
        /// </summary>
        public Window TelaOwnerFocus;
        #endregion

        #region Variáveis Privadas
        /// <summary>
        /// Becomes true once the confirmation screen has been reached; a parent instance reads it
        /// from the product window after that window returns false, and then closes itself as well.
        /// </summary>
        private bool forceClose = false;
        #endregion

        #region Construtores

        public FrmListasRecarga()
        {
            // Marks a recharge as in progress from construction on; frmListasRecargas_Closing
            // clears the flag again.
            Status.EmProcessoRV = true;
            InitializeComponent();
        }
        #endregion
        #region Propriedades

        /// <summary>
        /// Filled by the caller before ShowDialog; which of the two lists is non-null decides what
        /// the grid shows and what a selection does.
        /// </summary>
        public List<clsOperadoras> Operadoras { get; set; }
        public List<clsProdutos> Produtos { get; set; }

        /// <summary>
        /// propriedade para identificar se a grid esta recebendo produtos ou operadoras
        /// 0-Operadoras
        /// 1-Produtos
        /// </summary>
        private int tipoLista
        {
            // Operadoras is tested first, so if both lists are set the window behaves as the
            // carrier list. With neither set, the value is -1: frmListasRecargas_ContentRendered
            // then closes the window, and SelecionarItem and the grid's Enter key do nothing.
            get
            {
                if (Operadoras != null)
                {
                    return 0;
                }
                else if (Produtos != null)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the phone prompt on the reduced keyboard's display and does nothing when that
        /// keyboard is not in use. It is called before the phone prompt and again after each failed
        /// validation, so the prompt is restored.
        /// </summary>
        private void InformeTelefoneDisplayTec()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                string displayTec = "INFORME O TELEFONE";
                string displayVisorTec = FNC.ReduzTexto("(xx) + xxxxxxxxx: ", true);
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(displayTec, displayVisorTec);
            }
        }
        /// <summary>
        /// Reports a typed code that matched nothing. With the reduced keyboard, the message also
        /// appears on its display while the dialog is open. Afterwards the display is rewritten
        /// with the window's current top text.
        /// </summary>
        private void ExibeOpcaoInvalida()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                string displayTec = "Opção inválida";
                string displayVisorTec = FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true);
                bsPdv.TECBLO.ExibirTexto(displayTec, displayVisorTec);
                bsPdv.ExibirTelaMsg("Aviso", new List<string>() { "Opção inválida." });
                string displayTec2 = FNC.ReduzTexto(this.ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(displayTec2);
            }
            else GBL.ExibirTelaMsg("Aviso", new List<string>() { "Opção inválida." });
        }
        /// <summary>
        /// Moves keyboard focus to the grid and selects its first row and first cell; on an empty
        /// grid only the focus moves. The typed code is cleared so it is not left pending alongside
        /// the grid selection.
        /// </summary>
        private void FocarGrid()
        {
            Keyboard.Focus(this.dtgListasRecarga);
            if (this.dtgListasRecarga.Items.Count == 0) return;
            this.dtgListasRecarga.SelectedItem = this.dtgListasRecarga.Items[0];
            this.dtgListasRecarga.CurrentCell = new DataGridCellInfo(this.dtgListasRecarga.Items[0], this.dtgListasRecarga.Columns[0]);
            if (ucDisplayOperador.DisplayInput.IsNotNullOrEmpty()) this.ucDisplayOperador.DisplayInput = "";
        }
        /// <summary>
        /// Matches the typed code against the ids of the current list by exact string comparison.
        /// For a carrier whose id_operadora_pdv is 5, "5" matches but "05" does not. A match
        /// continues the flow (carrier to product list, product to value and phone). A miss shows
        /// the invalid-option message and clears the input for another try.
        /// </summary>
        private void SelecionarItem(string codigo)
        {
            switch (this.tipoLista)
            {
                case 0:
                    var operadora = Operadoras.FirstOrDefault(o => o.id_operadora_pdv.ToString().Equals(codigo));
                    if (operadora != null)
                    {
                        // Both the carrier object and its code are kept on the sale, because
                        // SelecionarProduto queries products with the carrier's codigoOperadora.
                        bsPdv.VendaPdv.operadoraRecarga = operadora;
                        bsPdv.VendaPdv.codigoOperadora = operadora.codigoOperadora;

                        SelecionarProduto();
                    }
                    else
                    {
                        this.ExibeOpcaoInvalida();
                        ucDisplayOperador.DisplayInput = string.Empty;
                        ucDisplayOperador.Focus();
                    }
                    break;
                case 1:
                    var produto = Produtos.FirstOrDefault(p => p.id_produto_pdv.ToString().Equals(codigo));
                    if (produto != null)
                    {
                        bsPdv.VendaPdv.produtoRecarga = produto;
                        ValidarProduto();
                    }
                    else
                    {
                        this.ExibeOpcaoInvalida();
                        ucDisplayOperador.DisplayInput = string.Empty;
                        ucDisplayOperador.Focus();
                    }
                    break;
            }
        }
        /// <summary>
        /// Fetches the chosen carrier's products and shows them in a new instance of this window;
        /// only Produtos is set there, so that instance runs as a product list. An exception, or a
        /// non-empty message from the service, stops here without showing the list.
        /// </summary>
        private void SelecionarProduto()
        {
            var msg = "";
            var telaPdv = new FrmListasRecarga();
            try
            {
                // The carrier code is passed through ToQuoted; msg receives any error text the
                // service returns.
                telaPdv.Produtos = bsPdv.ServicoElsaVo.ListaProdutosOnLineOperadora(bsPdv.VendaPdv.operadoraRecarga.codigoOperadora.ToQuoted(), out msg);
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
                bsPdv.ExibirTelaMsg(114, 14);
                return;
            }
            var ownerWindow = GBL.GetOwnerWindow();
            telaPdv.Owner = ownerWindow;
            if (!string.IsNullOrEmpty(msg))
            {
                GBL.ExibirTelaMsg("Erro", new List<string>() { msg });
            }
            else
            {
                telaPdv.ShowDialog();
                // When the product window returns true, this carrier window also sets its
                // DialogResult to true.
                if (telaPdv.DialogResult.Value) this.DialogResult = true;
                else
                {
                    // A false result means either that the user backed out of the product list,
                    // and this window stays open for another choice, or that the confirmation
                    // screen was reached, in which case the child's forceClose closes this window
                    // too.
                    ucDisplayOperador.DisplayInput = string.Empty;
                    ucDisplayOperador.Focus();
                    forceClose = telaPdv.forceClose;
                    if (forceClose)
                    {
                        this.DialogResult = false;
                        this.Close();
                    }
                    else if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        var displayTec = FNC.ReduzTexto(this.ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(displayTec);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the chosen product's code and sale price onto the sale. For a variable-price
        /// product it then prompts until the typed value lies within vlrMinimo and vlrMaximo and is
        /// a multiple of vlrIncremento. Cancelling that prompt closes this window without reaching
        /// the phone step.
        /// </summary>
        private void ValidarProduto()
        {
            bsPdv.VendaPdv.codigoProduto = bsPdv.VendaPdv.produtoRecarga.codigoProduto;
            bsPdv.VendaPdv.valorRecarga = ConvertType.ToDecimal(bsPdv.VendaPdv.produtoRecarga.vlrPrecoVenda);
            if (bsPdv.VendaPdv.produtoRecarga.vlrPrecoVariavel)
            {
                decimal minimo = ConvertType.ToDecimal(bsPdv.VendaPdv.produtoRecarga.vlrMinimo);
                decimal maximo = ConvertType.ToDecimal(bsPdv.VendaPdv.produtoRecarga.vlrMaximo);
                decimal valorDigitado = 0;
                bool loopValor = false;
                // The loop ends only when PedeValor returns true and neither check below resets
                // loopValor. Example with minimum 10, maximum 100 and increment 5: 12 fails the
                // remainder test (12 % 5 = 2) and the prompt repeats, while 15 passes. Both checks
                // run on every pass, so 3 shows both error messages.
                while (loopValor == false)
                {
                    loopValor = GBL.PedeValor("Recarga Online", ref valorDigitado, 2, Draberix.Framework.Windows.Enumerates.NumberType.Decimal,
                        (RoundingRule)2, true, minimo, false, false, "", "Valor da Recarga: (" + bsPdv.VendaPdv.produtoRecarga.vlrMinimo
                        + " - " + bsPdv.VendaPdv.produtoRecarga.vlrMaximo + ")", "");
                    // A false return means the value prompt was cancelled. The reduced keyboard
                    // display is rewritten with the current top text and input, the input is
                    // selected, and the window closes.
                    if (loopValor == false)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            var displayTec = FNC.ReduzTexto(this.ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(displayTec + this.ucDisplayOperador.txtDisplayInput.Text);
                        }
                        this.ucDisplayOperador.txtDisplayInput.SelectAll();
                        this.Close();
                        return;
                    }
                    if (minimo > valorDigitado || valorDigitado > maximo)
                    {
                        GBL.ExibirTelaMsg("Erro", new List<string>() { "Insira um valor dentro do intervalo (" + bsPdv.VendaPdv.produtoRecarga.vlrMinimo + " - "
                            + bsPdv.VendaPdv.produtoRecarga.vlrMaximo + ")" });
                        loopValor = false;
                    }
                    decimal vlrIncremento = ConvertType.ToDecimal(bsPdv.VendaPdv.produtoRecarga.vlrIncremento);
                    if ((valorDigitado % vlrIncremento) != 0)
                    {
                        GBL.ExibirTelaMsg("Erro", new List<string>() { "O valor inserido deve obedecer uma progressão de R$ " + bsPdv.VendaPdv.produtoRecarga.vlrIncremento });
                        loopValor = false;
                    }
                }
                // Reached only after a value passed both checks; it replaces the fixed sale price
                // copied at the start of the method.
                bsPdv.VendaPdv.valorRecarga = valorDigitado;
            }
            this.InformarTelefone();
        }
        /// <summary>
        /// Asks for area code and number in one entry, with ValidacaoTelefone as the validator and
        /// SomenteNumeros filtering keystrokes. On success the first two digits become dddRecarga
        /// and the rest become telefoneRecarga, so 11987654321 gives 11 and 987654321; the
        /// confirmation screen then opens. On cancel, the display is reset so another item can be
        /// chosen in this window.
        /// </summary>
        private void InformarTelefone()
        {
            var telefone = "";
            InformeTelefoneDisplayTec();
            var ret = GBL.PedeStringR("Recarga Online", "Informe o código de área e o telefone (xx) + xxxxxxxxx:", true, "", "telefone", ValidacaoTelefone, SomenteNumeros);
            if (ret.DialogResult)
            {
                telefone = ret.ValorRetorno.AsString();
                // An empty return leaves the sale's phone fields untouched, yet the confirmation
                // screen still opens.
                if (!telefone.Equals(""))
                {
                    bsPdv.VendaPdv.dddRecarga = telefone.Substring(0, 2);
                    bsPdv.VendaPdv.telefoneRecarga = telefone.Substring(2);
                }

                ConfirmacaoDados();
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    var displayTec = FNC.ReduzTexto(this.ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(displayTec);
                }
                ucDisplayOperador.DisplayInput = string.Empty;
                ucDisplayOperador.Focus();
            }
        }
        /// <summary>
        /// Marks any typed text that IsNumber rejects as handled, so only numeric input reaches the
        /// prompt box.
        /// </summary>
        private void SomenteNumeros(object sender, TextCompositionEventArgs e)
        {
            if (!e.Text.IsNumber())
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Validator for the phone prompt: the value must pass ValidarTelefone and then be typed a
        /// second time identically. The second prompt is skipped when TEF is in use and
        /// Status.ValorDigitadoPeloPinPad is set. Each failing path restores the reduced keyboard
        /// prompt and returns false.
        /// </summary>
        private bool ValidacaoTelefone(string valor)
        {
            var telefone2 = "";
            if (ValidarTelefone(valor))
            {
                if (bsPdv.Pdv.UsaTef && PDV.BL.Status.ValorDigitadoPeloPinPad) return true;
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    string displayTec = "CONFIRME O TELEFONE";
                    string displayVisorTec = FNC.ReduzTexto("(xx) + xxxxxxxxx: ", true);
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(displayTec, displayVisorTec);
                }
                var ret = GBL.PedeStringR("Recarga Online", "Confirme o telefone (xx) + xxxxxxxxx:", true, "", "telefone", null, SomenteNumeros);
                // Cancelling the confirmation prompt returns false, the same result as a failed
                // check.
                if (ret.DialogResult == false)
                {
                    this.InformeTelefoneDisplayTec();
                    return ret.DialogResult;
                }
                telefone2 = ret.ValorRetorno.AsString();
                // The repeated number is checked on its own, so a malformed second entry reports
                // the format error rather than a mismatch.
                if (ValidarTelefone(telefone2))
                {
                    if (!valor.Equals(telefone2))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            string displayTec = FNC.ReduzTexto("Números informados não correspondem.".ToUpper(), true);
                            string displayVisorTec = FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true);
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(displayTec, displayVisorTec);
                        }
                        GBL.ExibirTelaMsg("Erro", new List<string>() { "Os números informados não correspondem." });
                        this.InformeTelefoneDisplayTec();
                        return false;
                    }
                }
                else
                {
                    this.InformeTelefoneDisplayTec();
                    return false;
                }
            }
            else
            {
                this.InformeTelefoneDisplayTec();
                return false;
            }
            return true;
        }
        /// <summary>
        /// forceClose is set before the confirmation dialog opens, so a parent carrier window will
        /// close whatever that dialog returns. This window's DialogResult is set to the
        /// confirmation dialog's result.
        /// </summary>
        private void ConfirmacaoDados()
        {
            var telaPdv = new FrmConfirmacaoRecarga();
            var ownerWindow = GBL.GetOwnerWindow();
            telaPdv.Owner = ownerWindow;
            forceClose = true;
            telaPdv.ShowDialog();
            this.DialogResult = telaPdv.DialogResult.Value;
        }
        /// <summary>
        /// Accepts only strings that pass IsNumber and have 10 or 11 characters, which gives a
        /// two-digit area code plus 8 or 9 digits. For example, 119876543 (9 characters) is
        /// rejected. With the reduced keyboard, the error is also written to its display.
        /// </summary>
        private bool ValidarTelefone(string tel)
        {
            if (!tel.IsNumber())
            {
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Não foi inserido um número válido.", true), FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                GBL.ExibirTelaMsg("Erro", new List<string>() { "Não foi inserido um número válido." });
                return false;
            }
            else if (tel.Length < 10 || tel.Length > 11)
            {
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Não foi inserido um número válido.", true), FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                GBL.ExibirTelaMsg("Erro", new List<string>() { "Não foi inserido um número válido." });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Key-up and key-down both reset Descanso and forward the event to GBL.PreviewKeyDown
        /// before normal routing continues.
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

        #region EventHandlers

        /// <summary>
        /// The list is bound when content is first rendered, so lists assigned after construction
        /// but before ShowDialog are used. Only the columns that belong to the current list kind
        /// are shown, and the typed-code display gets focus with numeric input.
        /// </summary>
        private void frmListasRecargas_ContentRendered(object sender, EventArgs e)
        {
            switch (this.tipoLista)
            {
                case 0://operadoras
                    this.dtgListasRecarga.ItemsSource = this.Operadoras;
                    this.dtgcCodigoOperadora.Visibility = Visibility.Visible;
                    this.dtgcNomeOperadora.Visibility = Visibility.Visible;
                    this.dtgcNomeProduto.Visibility = Visibility.Hidden;
                    this.dtgcValorProduto.Visibility = Visibility.Hidden;
                    this.dtgcCodigoProduto.Visibility = Visibility.Hidden;
                    this.ucDisplayOperador.DisplayTop = "Selecione a operadora:";
                    this.ucDisplayOperador.DInputMode = DisplayInputMode.Number;
                    this.ucDisplayOperador.Focus();
                    break;
                case 1://produtos
                    this.dtgListasRecarga.ItemsSource = this.Produtos;
                    this.dtgcCodigoOperadora.Visibility = Visibility.Hidden;
                    this.dtgcNomeOperadora.Visibility = Visibility.Hidden;
                    this.dtgcNomeProduto.Visibility = Visibility.Visible;
                    this.dtgcValorProduto.Visibility = Visibility.Visible;
                    this.dtgcCodigoProduto.Visibility = Visibility.Visible;
                    this.ucDisplayOperador.DisplayTop = "Selecione o produto:";
                    this.ucDisplayOperador.DInputMode = DisplayInputMode.Number;
                    this.ucDisplayOperador.Focus();
                    break;
                case -1:
                    this.Close();
                    break;
            }
            // The reduced keyboard mirrors the top text chosen above.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                var display = FNC.ReduzTexto(this.ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(display);
            }
        }

        /// <summary>
        /// Clears the in-progress flag set in the constructor and lets GBL.ClosingTela restore the
        /// owner saved in frmListasRecargas_Loaded.
        /// </summary>
        private void frmListasRecargas_Closing(object sender, CancelEventArgs e)
        {
            PDV.BL.Status.EmProcessoRV = false;
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmListasRecargas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Tab moves to the grid, and the Esc key configured in bsPdv.Teclado sets DialogResult to
        /// true. The configured Enter selects by the typed code or, when nothing was typed, moves
        /// to the grid. Configured key codes are compared after conversion with GBL.ConverteTeclas.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (bsPdv.Pdv.UsaTecladoReduzido) GBL.ExibirDigito(ucDisplayOperador, e);
            if (e.Key == Key.Tab)
            {
                FocarGrid();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                this.DialogResult = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (string.IsNullOrEmpty(ucDisplayOperador.DisplayInput)) this.FocarGrid();
                else
                {
                    var codigo = ucDisplayOperador.DisplayInput;
                    if (!string.IsNullOrEmpty(codigo)) this.SelecionarItem(codigo);
                    else this.FocarGrid();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Tab and Esc hand focus back to the typed-code display, whose GotFocus handler clears the
        /// grid selection. Enter acts on the selected row the same way a typed code would.
        /// </summary>
        private void dtgListasRecarga_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Tab)
            {
                ucDisplayOperador.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                ucDisplayOperador.Focus();
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (this.dtgListasRecarga.Items.Count > 0)
                {
                    switch (this.tipoLista)
                    {
                        case 0://operadoras
                            // SelectedValue is cast to the list's item type; the carrier code is
                            // copied only when that cast yields a carrier.
                            bsPdv.VendaPdv.operadoraRecarga = this.dtgListasRecarga.SelectedValue as clsOperadoras;
                            if (bsPdv.VendaPdv.operadoraRecarga != null) bsPdv.VendaPdv.codigoOperadora = bsPdv.VendaPdv.operadoraRecarga.codigoOperadora;
                            SelecionarProduto();
                            break;
                        case 1://produtos
                            bsPdv.VendaPdv.produtoRecarga = this.dtgListasRecarga.SelectedValue as clsProdutos;
                            ValidarProduto();
                            break;
                    }
                }
                e.Handled = true;
            }
            // The arrow keys sit in a separate if, outside the Tab/Esc/Enter chain, and move the
            // selection by hand. Up from the first row, or with nothing selected, lands on the
            // first row. Down from the last row stays there, and with nothing selected (index -1)
            // Down moves to row 0.
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                if (this.dtgListasRecarga.SelectedIndex > 0)
                {
                    this.dtgListasRecarga.Focus();
                    Keyboard.Focus(this.dtgListasRecarga);
                    this.dtgListasRecarga.SelectedItem = this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex - 1];
                    this.dtgListasRecarga.ScrollIntoView(this.dtgListasRecarga.SelectedItem);
                    // CurrentCell is set from the new SelectedIndex so the focused cell follows
                    // the selected row.
                    this.dtgListasRecarga.CurrentCell = new DataGridCellInfo(this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex], this.dtgListasRecarga.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    this.dtgListasRecarga.Focus();
                    Keyboard.Focus(this.dtgListasRecarga);
                    this.dtgListasRecarga.SelectedItem = this.dtgListasRecarga.Items[0];
                    this.dtgListasRecarga.ScrollIntoView(this.dtgListasRecarga.SelectedItem);
                    this.dtgListasRecarga.CurrentCell = new DataGridCellInfo(this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex], this.dtgListasRecarga.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                if (this.dtgListasRecarga.Items.Count > (this.dtgListasRecarga.SelectedIndex + 1))
                {
                    this.dtgListasRecarga.Focus();
                    Keyboard.Focus(this.dtgListasRecarga);
                    this.dtgListasRecarga.SelectedItem = this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex + 1];
                    this.dtgListasRecarga.ScrollIntoView(this.dtgListasRecarga.SelectedItem);
                    this.dtgListasRecarga.CurrentCell = new DataGridCellInfo(this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex], this.dtgListasRecarga.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    this.dtgListasRecarga.Focus();
                    Keyboard.Focus(this.dtgListasRecarga);
                    this.dtgListasRecarga.SelectedItem = this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex];
                    this.dtgListasRecarga.ScrollIntoView(this.dtgListasRecarga.SelectedItem);
                    this.dtgListasRecarga.CurrentCell = new DataGridCellInfo(this.dtgListasRecarga.Items[dtgListasRecarga.SelectedIndex], this.dtgListasRecarga.Columns[0]);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Picking a row clears any typed code; together with ucDisplayOperador_GotFocus, this
        /// keeps a typed code and a grid selection from both being pending.
        /// </summary>
        private void dtgListasRecarga_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ucDisplayOperador.DisplayInput = "";
        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the display drops the grid selection, so Enter on the display acts only on
            // the typed code.
            this.dtgListasRecarga.SelectedIndex = -1;
        }

        /// <summary>
        /// Saves the current GBL.TelaOwner, registers this window as the new owner, and fills the
        /// info bar; the saved owner is restored on closing.
        /// </summary>
        private void frmListasRecargas_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmListasRecargas;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        /// <summary>
        /// A click on the display keeps focus there, which in turn clears the grid selection
        /// through ucDisplayOperador_GotFocus.
        /// </summary>
        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.ucDisplayOperador.Focus();
        }

        private void frmListasRecargas_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmListasRecargas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmListasRecargas_MouseMove_1(object sender, MouseEventArgs e)
        {

        }
        #endregion


    }
}
