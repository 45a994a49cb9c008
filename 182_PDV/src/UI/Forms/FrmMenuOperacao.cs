/*
 * Shows a one-entry menu whose option opens the cash register or closes it, depending on whether
 * the current operator's id is 0. The operator types the option number into ucDisplayOperador and
 * presses Enter, or tabs into dtgOpcoes and presses Enter on a row. Both paths reach
 * SelecionaOpcao, which checks the number against the grid's item count, the enabled flag and
 * training mode before running AberturaFechamento. When the reduced keyboard is in use, each step
 * also writes prompts to its display through bsPdv.TECBLO. Key, mouse and load handlers reset
 * DescansoTela.Descanso, and Loaded swaps GBL.TelaOwner so the previous owner can be restored on
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PDV.BL;
using Draberix.Automacao.ECF;
using Draberix.Framework.Data;
using ZENNETOR;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmMenuOperacao.xaml
    /// </summary>
    public partial class FrmMenuOperacao : Window
    {
        /// <summary>
        /// Stays true when no OperadorCaixa is set, so the option is then "Abertura de caixa"; the
        /// constructor sets it false when the operator id is nonzero.
        /// </summary>
        private bool abreCaixa = true;        
        private RetornoIF retorno = new RetornoIF();

        /// <summary>
        /// Holds the GBL.TelaOwner value found at Loaded; it is handed to GBL.ClosingTela when this
        /// window closes.
        /// </summary>
        public System.Windows.Window TelaOwnerFocus;

        /// <summary>
        /// Same list instance as the grid's ItemsSource, so a grid row index is also an index into
        /// this list, which dtgOpcoes_SelectionChanged relies on.
        /// </summary>
        private List<Opcoes> _opcoes = new List<Opcoes>();

        public FrmMenuOperacao()
        {
            InitializeComponent();
        
            if (bsPdv.OperadorCaixa != null)
            {
                // An id of 0 means no operator has the register open, so the menu offers opening;
                // any other id makes it offer closing.
                abreCaixa = bsPdv.OperadorCaixa.IdOperador == 0;
            }
        }

        #region Métodos

        private bool redZPendente = false;

        private void AberturaFechamento()
        {
            try
            {
                // Only closing is checked for open orders or tables; opening skips this test.
                if (!abreCaixa && !FrmMenuComanda.PodeFecharCaixa())
                {
                    GBL.ExibirTelaMsg(new List<string>() { "Existem Comandas / Mesas abertas, portanto o Fechamento de Caixa não pode ser realizado." });
                    return;
                }

                if (bsPdv.Pdv.UsaNFCE)
                {
                    // With NFC-e enabled, a false result from the pending-note check stops the
                    // flow before the dialog opens.
                    if (!bsPdv.NFCEBLO.VerificaEnviaNFCesPendentes(true))
                        return;
                }

                FrmAbertFechCaixa frm = new FrmAbertFechCaixa();
                frm.NaoExibePendencia = true;
                frm.ExecutadoPeloGerencia = true;

                System.Windows.Window owner = GBL.GetOwnerWindow();
                if (owner != null) frm.Owner = owner;
                // Only a true result from the opening/closing dialog closes this menu; any other
                // result leaves the menu open.
                if (frm.ShowDialog() == true) this.DialogResult = true;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void ExibeMenuGerenciaDisplayTeclado()
        {
            bsPdv.TECBLO.ExibirTexto("Menu de Gerencia", "Digite a opção: ");
            if (dtgOpcoes.SelectedIndex > -1)
            {
                // Called with null arguments, which the selection handler never reads, just to
                // rewrite the selected row on the keyboard display.
                dtgOpcoes_SelectionChanged(null, null);
            }
        }

        private void SaiGrid()
        {
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Escolha a opcao: ", true));
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }

            // Kept as a separate try so that a keyboard display failure above still lets the
            // selection clear and the focus move.
            try
            {
                dtgOpcoes.SelectedIndex = -1;
                ucDisplayOperador.Focus();
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void FocaGrid()
        {
            dtgOpcoes.Focus();
            // With items, the first row gets both SelectedItem and CurrentCell so arrow keys start
            // there; with none, only focus moves.
            if (dtgOpcoes.Items.Count > 0)
            {
                dtgOpcoes.SelectedItem = dtgOpcoes.Items[0];
                dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
            }
        }

        private void SelecionaOpcao(int opcao)
        {
            bool validaOpcao = ValidaOpcao(opcao);
            // ValidaOpcao already shows its own message for a bad number, so a false result just
            // ends here.
            if (validaOpcao)
            {
                // ValidaOpcao accepts 1 to Items.Count, and the only id CarregaOpcoes adds is 1,
                // so the lookup finds an entry for every accepted number.
                if (_opcoes.FirstOrDefault(o => o.id == opcao).habilitado)
                {
                    // In training mode any option above 1 is refused, and option 1 only when it
                    // means opening; e.g. with abreCaixa false, option 1 falls through to
                    // AberturaFechamento.
                    if (Status.ModoTreinamentoAtivo 
                        && (opcao > 1 || opcao == 1 && abreCaixa)
                        )
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Nao disponivel no modo treinamento", false), "Pressione <ESC> para continuar");
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Função não disponível no modo treinamento" });
                            // After the message, the menu prompt is written back to the keyboard
                            // display.
                            bsPdv.TECBLO.ExibirTexto("Menu de Gerencia", "Digite a opção: ");
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Função não disponível no modo treinamento" });
                        }
                        
                        // Clearing the selection and focusing the display returns input to typed
                        // digits.
                        dtgOpcoes.SelectedIndex = -1;
                        ucDisplayOperador.Focus();
                    }
                    else
                    {
                        if (opcao == 1)
                        {
                            AberturaFechamento();
                        }
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Opcao desabilitada.", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção desabilitada." });
                        bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, FNC.ReduzTexto("Escolha a opcao: ", true));
                        if (dtgOpcoes.SelectedIndex >= 0)
                            dtgOpcoes_SelectionChanged(null, null);
                    }
                    else
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção desabilitada." });
                }
            }
        }

        private void CarregaOpcoes()
        {
            try
            {
                Opcoes opt = new Opcoes();
                opt.id = 1;
                // The label follows abreCaixa, which the constructor fixed before this runs.
                if (abreCaixa)
                { 
                    opt.descricao = "Abertura de caixa"; 
                }
                else
                { 
                    opt.descricao = "Fechamento de caixa"; 
                }
                opt.habilitado = true;

                _opcoes.Add(opt);

                // Binding the list itself keeps grid indices and _opcoes indices aligned.
                dtgOpcoes.ItemsSource = _opcoes;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private bool ValidaOpcao(int opcao)
        {
            bool ret = false;
            try
            {
                // Range is 1 to Items.Count inclusive; with one item, 0 and 2 are rejected and 1
                // passes.
                if (opcao > dtgOpcoes.Items.Count || opcao <= 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Opcao invalida", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida" });
                        bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, FNC.ReduzTexto("Escolha a opcao: ", true));
                    }
                    else
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida" });
                }
                else
                    ret = true;
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
            // An exception leaves ret false, so the option is treated as invalid.
            return ret;
        }

        #endregion

        #region Eventos

        private void frmMenuOperacao_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                // Options load here, after the constructor has set abreCaixa.
                CarregaOpcoes();
                ucDisplayOperador.Focus();
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("Menu de Operacao", "Digite a opção: ");
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void frmMenuOperacao_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // On closing, the reduced keyboard is sent back to the sale screen with the
                // trimmed PDV code before GBL.ClosingTela runs.
                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
            }
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmMenuOperacao_KeyDown(object sender, KeyEventArgs e)
        {
            // Each key press resets DescansoTela.Descanso to zero.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                GBL.ExibirDigito(ucDisplayOperador, e);

                // Enter matches both the WPF Return key and the configured CodEnter mapped through
                // GBL.ConverteTeclas.
                if ((e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter)))
                {
                    // Enter on an empty input moves to the grid instead of selecting an option.
                    if (ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                    {
                        FocaGrid();
                        e.Handled = true;
                    }
                    else
                    {
                        int opcao = ucDisplayOperador.txtDisplayInput.Text.ToInt32();

                        SelecionaOpcao(opcao);

                        // The input is cleared after each attempt, whether or not the option ran.
                        ucDisplayOperador.txtDisplayInput.Text = "";
                    }
                }
                else if ((e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc)))
                {
                    // Escape closes the menu with a false result.
                    this.DialogResult = false;
                }
                else if ((e.Key == Key.Tab))
                {
                    FocaGrid();
                    e.Handled = true;
                }

                // Every key is marked handled after GBL.ExibirDigito, so the display's own input
                // handling does not also process it.
                e.Handled = true;
                
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
                {
                    Opcoes opcao = dtgOpcoes.SelectedItem as Opcoes;

                    SelecionaOpcao(opcao.id);
                    // After Enter in the grid, SaiGrid always returns focus to the typed input,
                    // whether or not the option ran.
                    SaiGrid();
                    e.Handled = true;
                }
                else if ((e.Key == Key.Tab))
                {
                    // Tab and Escape both leave the grid the same way; Escape here does not close
                    // the window.
                    SaiGrid();
                    e.Handled = true;
                }
                else if ((e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc)))
                {
                    SaiGrid();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    if (dtgOpcoes.SelectedIndex > -1)
                    {
                        
                        bsPdv.TECBLO.LimparLinha(2);
                        // Writes the id and label of the selected row, e.g. "1 Fechamento de
                        // caixa", read from _opcoes by the grid index.
                        bsPdv.TECBLO.ExibirTexto(_opcoes[dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[dtgOpcoes.SelectedIndex].descricao);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Key up and key down both pass through GBL.PreviewKeyDown with a null sender before
            // the base handling.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        #endregion

        private void frmMenuOperacao_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            // This window becomes the global owner; the saved value goes back through
            // GBL.ClosingTela on closing.
            GBL.TelaOwner = frmMenuOperacao;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            ucDisplayOperador.Focus();
            // Clicking the display clears the grid selection so that Enter then acts on typed
            // input.
            dtgOpcoes.SelectedIndex = -1;
        }

        private void frmMenuOperacao_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement also resets DescansoTela.Descanso.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }


    }
}
