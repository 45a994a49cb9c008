/*
 * Shows a two-row menu, 1 Gerência and 2 Operação. The operator picks a row by typing its number
 * in ucDisplayOperador and pressing Enter, or by moving through the grid and pressing Enter. Both
 * paths end in SelecionarOpcao, which asks bsPdv for the matching operator permission and, if it
 * is granted, opens the submenu as a modal dialog and then closes this menu through DialogResult.
 * With the reduced keyboard, selection, focus and closing also redraw the text on bsPdv.TECBLO. On
 * load the form saves the previous GBL.TelaOwner and takes its place, and on closing it hands the
 * saved window to GBL.ClosingTela.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Draberix.Framework.Core;
using PDV.BL;
using Draberix.Automacao.TEF;
using Draberix.Automacao.Dual;
using Draberix.Automacao.ECF;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Teclado.Gertec;
using Draberix.Automacao.Teclado;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.SAT;
using System.Windows.Automation;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for frmMenu.xaml
    /// </summary>
    public partial class FrmMenu : Window
    {
        public FrmMenu()
        {
            InitializeComponent();
            // The reduced-keyboard title is captured once, before any input, so
            // ucDisplayOperador_GotFocus can put it before the typed digits; otherwise titulo
            // stays empty and only the digits are drawn.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                titulo = ucDisplayOperador.txtDisplayTop.Text + " ";
            }
            // The grid is filled in the constructor, so FocarGrid and the arrow handlers already
            // find two rows when keys arrive.
            IniciarListaMenus();
        }

        #region PROPRIEDADES
        private string titulo = "";


        /// <summary>
        /// GBL.TelaOwner as it was when this window loaded; passed to GBL.ClosingTela on closing.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Row read by the last Enter press in the grid; its id is copied into the display and
        /// passed to SelecionarOpcao.
        /// </summary>
        private TipoMenus _menuSelecionado;

        /// <summary>
        /// Grid row: id is the number the operator types to choose it, and menu is the label shown.
        /// </summary>
        private class TipoMenus
        {
            public int id { get; set; }
            public string menu { get; set; }
        }
        /// <summary>
        /// dtgMenus_SelectionChanged indexes this list with the grid's SelectedIndex, so the grid
        /// must show the rows in the order they were added.
        /// </summary>
        private List<TipoMenus> _tipoMenus = new List<TipoMenus>();
        #endregion

        #region GERAL
        public int IdEmb = 0;
        public int IdMonta = 0;
        #endregion

        #region METODOS

        /// <summary>
        /// The ids 1 and 2 are the only numbers the display handler accepts and the codes
        /// SelecionarOpcao branches on.
        /// </summary>
        private void IniciarListaMenus()
        {
            TipoMenus go = new TipoMenus() { id = 1, menu = "Gerência" };
            TipoMenus op = new TipoMenus() { id = 2, menu = "Operação" };

            _tipoMenus.Add(go);
            _tipoMenus.Add(op);
            dtgMenus.ItemsSource = _tipoMenus;

        }

        /// <summary>
        /// Code 1 opens Gerência; any other value opens Operação, though callers pass only 1 or 2.
        /// On success the submenu is shown modally and this menu then closes with true. On refusal
        /// the reduced-keyboard sale prompt is restored and the menu closes with false.
        /// </summary>
        private void SelecionarOpcao(int codigo)
        {
            if (codigo == 1) //gerencia
            {
                try
                {
                    // The permission screen runs before the submenu is built, so a refused
                    // operator never creates FrmMenuGerencia.
                    if (bsPdv.ExibirTelaPermissaoOperador("Menu Gerência", TipoAcessoOperador.permite_acesso_gerencia, true, true))
                    {
                        var frmMenuGerencia = new FrmMenuGerencia();

                        try
                        {
                            // The submenu is owned by whatever GBL.GetOwnerWindow returns; when
                            // that is null it is shown with no owner.
                            Window _owner = GBL.GetOwnerWindow();

                            if (_owner != null)
                                frmMenuGerencia.Owner = _owner;

                            // TelaVendaFoco is cleared while the submenu is modal. After it
                            // returns, the sale form's display gets focus back and becomes
                            // GBL.TelaOwner before this menu closes.
                            GBL.TelaVendaFoco = false;
                            frmMenuGerencia.ShowDialog();
                            GBL.FrmVendaREF.ucDisplayOperador.Focus();
                            GBL.TelaOwner = GBL.FrmVendaREF;
                            GBL.TelaVendaFoco = true;
                            // Setting DialogResult on a window opened with ShowDialog closes it,
                            // so the menu ends only after the submenu has been dismissed.
                            DialogResult = true;
                        }
                        catch
                        {
                            // A failure while the submenu is shown closes it, marks this menu as
                            // failed and rethrows, so the outer catch reports the error through
                            // FNC.TratarErro.
                            frmMenuGerencia.Close();
                            DialogResult = false;
                            throw;
                        }
                    }
                    else
                    {
                        // The reduced-keyboard display goes back to the sale prompt for the
                        // trimmed PDV code, as the menu is about to close.
                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
                        DialogResult = false;
                    }
                }
                catch (Exception ex)
                {
                    FNC.TratarErro(ex);
                    DialogResult = false;
                }
            }
            else //operacao
            {
                try
                {
                    if (bsPdv.ExibirTelaPermissaoOperador("Menu Operação", TipoAcessoOperador.permite_acesso_menu_operacao, true, true))
                    {

                        var frmMenuOperacao = new FrmMenuOperacao();

                        try
                        {
                            Window _ownerOperacao = GBL.GetOwnerWindow();
                            
                            if(_ownerOperacao != null)
                                frmMenuOperacao.Owner = _ownerOperacao;

                            GBL.TelaVendaFoco = false;
                            frmMenuOperacao.ShowDialog();
                            GBL.FrmVendaREF.ucDisplayOperador.Focus();
                            GBL.TelaOwner = GBL.FrmVendaREF;
                            GBL.TelaVendaFoco = true;
                            DialogResult = true;
                        }
                        catch
                        {
                            frmMenuOperacao.Close();
                            DialogResult = false;
                            throw;
                        }
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
                        DialogResult = false;
                    }
                }
                catch (Exception ex)
                {
                    // This catch does not set DialogResult, so if the error comes before the inner
                    // try, DialogResult stays null and dtgMenus_PreviewKeyDown keeps the menu
                    // open.
                    FNC.TratarErro(ex);
                }
            }
        }

        /// <summary>
        /// Moves keyboard focus into the grid and selects the first row, with its first cell
        /// current; on an empty grid it does nothing.
        /// </summary>
        private void FocarGrid()
        {
            if (dtgMenus.Items.Count > 0)
            {
                System.Windows.Input.Keyboard.Focus(dtgMenus);
                dtgMenus.SelectedItem = dtgMenus.Items[0];
                dtgMenus.CurrentCell = new DataGridCellInfo(dtgMenus.Items[0], dtgMenus.Columns[0]);
            }
        }


        #endregion

        #region EVENTOS

        /// <summary>
        /// Key-up and key-down both go to the shared GBL.PreviewKeyDown before the base handling
        /// runs.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }
        private void frmMenu_ContentRendered(object sender, EventArgs e)
        {
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// With the reduced keyboard the sale prompt is restored on every close, whichever way the
        /// menu ends; then GBL.ClosingTela gets the owner saved at load.
        /// </summary>
        private void frmMenu_Closing(object sender, CancelEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
            }

            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Each key, each mouse move and the load handler set DescansoTela.Descanso on the main
        /// form to 0.
        /// </summary>
        private void frmMenu_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // The current owner is saved before frmMenu replaces it, so closing can hand the
            // earlier one to GBL.ClosingTela.
            TelaOwnerFocus = GBL.TelaOwner;

            GBL.TelaOwner = frmMenu;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        /// <summary>
        /// Tab moves to the grid. The configured Esc code closes the menu with false. The
        /// configured Enter code moves to the grid when the input is empty and otherwise reads the
        /// input as a menu number. Key codes come from bsPdv.Teclado and are mapped to WPF keys by
        /// GBL.ConverteTeclas.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                GBL.ExibirDigito(ucDisplayOperador, e, true);
            }

            //Focar tecla Tab
            if (e.Key == System.Windows.Input.Key.Tab)
            {
                FocarGrid();
                ucDisplayOperador.txtNumberInput.Text = "";
                e.Handled = true;

            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))//ESC
            {
                DialogResult = false;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (string.IsNullOrEmpty(ucDisplayOperador.DisplayInput))
                {
                    FocarGrid();
                    ucDisplayOperador.txtNumberInput.Text = "";
                    e.Handled = true;
                }
                else
                {
                    // Example: input "2" gives 2 and opens Operação, while "3" goes to the
                    // invalid-option branch.
                    var menuSelecionado = ConvertType.ToInt32(ucDisplayOperador.DisplayInput);
                    if (menuSelecionado == 1 || menuSelecionado == 2)
                    {
                        SelecionarOpcao(menuSelecionado);
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            // The reduced-keyboard display shows the error and the Esc prompt
                            // while the message window is up, then is cleared and redrawn with the
                            // shortened display title.
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("Opção inválida", FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true));
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida." });

                            var displayTop = FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto(displayTop);
                        }
                        else
                        {
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida." });
                        }

                        // The input is cleared and refocused so another number can be typed
                        // without leaving the menu.
                        ucDisplayOperador.DisplayInput = string.Empty;
                        ucDisplayOperador.Focus();
                    }

                    e.Handled = true;
                }

            }

        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.ExibirTexto(titulo + ucDisplayOperador.txtDisplayInput.Text);
            }
        }

        /// <summary>
        /// Tab and Esc return to the display and clear the selection, and Enter runs the selected
        /// row. The arrow keys are tested in a separate if afterwards and move the selection by one
        /// row, kept inside the grid.
        /// </summary>
        private void dtgMenus_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == System.Windows.Input.Key.Tab)
            {
                ucDisplayOperador.Focus();
                dtgMenus.SelectedIndex = -1;
                e.Handled = true;

            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                ucDisplayOperador.Focus();
                dtgMenus.SelectedIndex = -1;
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                _menuSelecionado = dtgMenus.SelectedValue as TipoMenus;
                // Enter with no row selected is swallowed and does nothing.
                if (_menuSelecionado == null)
                {
                    e.Handled = true;
                    return;
                }
                ucDisplayOperador.DisplayInput = _menuSelecionado.id.AsString();
                SelecionarOpcao(_menuSelecionado.id);

                // DialogResult is still null only when SelecionarOpcao did not close the menu; the
                // form then goes back to the display with an empty input and no row selected.
                if (DialogResult == null)
                {
                    ucDisplayOperador.Focus();
                    ucDisplayOperador.DisplayInput = "";
                    dtgMenus.SelectedIndex = -1;
                }
                e.Handled = true;
            }

            // Up from row 1 selects row 0, and with row 0 or no row selected (index -1) it also
            // selects row 0. CurrentCell is built after SelectedItem is assigned, so SelectedIndex
            // already points at the new row.
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtgMenus.SelectedIndex > 0)
                {
                    dtgMenus.Focus();
                    System.Windows.Input.Keyboard.Focus(dtgMenus);
                    dtgMenus.SelectedItem = dtgMenus.Items[dtgMenus.SelectedIndex - 1];
                    dtgMenus.ScrollIntoView(dtgMenus.SelectedItem);
                    dtgMenus.CurrentCell = new DataGridCellInfo(dtgMenus.Items[dtgMenus.SelectedIndex], dtgMenus.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgMenus.Focus();
                    System.Windows.Input.Keyboard.Focus(dtgMenus);
                    dtgMenus.SelectedItem = dtgMenus.Items[0];
                    dtgMenus.ScrollIntoView(dtgMenus.SelectedItem);
                    dtgMenus.CurrentCell = new DataGridCellInfo(dtgMenus.Items[dtgMenus.SelectedIndex], dtgMenus.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // With 2 rows: index -1 passes 2 > 0 and selects row 0, index 0 selects row 1, and
                // index 1 fails 2 > 2 and reselects row 1.
                if (dtgMenus.Items.Count > dtgMenus.SelectedIndex + 1)
                {
                    dtgMenus.Focus();
                    System.Windows.Input.Keyboard.Focus(dtgMenus);
                    dtgMenus.SelectedItem = dtgMenus.Items[dtgMenus.SelectedIndex + 1];
                    dtgMenus.ScrollIntoView(dtgMenus.SelectedItem);
                    dtgMenus.CurrentCell = new DataGridCellInfo(dtgMenus.Items[dtgMenus.SelectedIndex], dtgMenus.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtgMenus.Focus();
                    System.Windows.Input.Keyboard.Focus(dtgMenus);
                    dtgMenus.SelectedItem = dtgMenus.Items[dtgMenus.SelectedIndex];
                    dtgMenus.ScrollIntoView(dtgMenus.SelectedItem);
                    dtgMenus.CurrentCell = new DataGridCellInfo(dtgMenus.Items[dtgMenus.SelectedIndex], dtgMenus.Columns[0]);
                    e.Handled = true;
                }
            }
        }

        private void dtgMenus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (dtgMenus.SelectedIndex >= 0)
                {
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(_tipoMenus[dtgMenus.SelectedIndex].id + " " + _tipoMenus[dtgMenus.SelectedIndex].menu);
                }
            }

            // Every selection change, clearing included, empties the display input.
            ucDisplayOperador.txtDisplayInput.Text = "";
            ucDisplayOperador.DisplayInput = "";
        }

        /// <summary>
        /// Digits typed in the list go to the end of the display input, and focus moves there with
        /// the caret at the end. The selection is cleared first, as its handler empties the input,
        /// so Enter reads the typed number. "-" and non-numbers are dropped.
        /// </summary>
        private void dtgMenus_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                }
                else
                {
                    dtgMenus.SelectedIndex = -1;
                    ucDisplayOperador.txtDisplayInput.Text += e.Text;
                    ucDisplayOperador.Focus();
                    ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
                }
            }
            else
                e.Handled = true;
        }

        /// <summary>
        /// If a row was selected, clearing it here raises SelectionChanged, which also empties the
        /// input.
        /// </summary>
        private void ucDisplayOperador_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            ucDisplayOperador.Focus();
            dtgMenus.SelectedIndex = -1;
        }

        private void frmMenu_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        #endregion
    }
}
