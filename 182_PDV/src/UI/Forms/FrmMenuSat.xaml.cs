/*
 * Shows a two-entry SAT menu and runs the chosen action. The choice comes either as a number typed
 * into ucDisplayOperador and confirmed with Enter, or as a row picked in dtgOpcoes. Both paths end
 * in SelecionaOpção, which checks the number against the grid's row count and dispatches to
 * ConsultaStatusSat or AtualizaFirmwareSat. _opcoes is the grid's ItemsSource, so several handlers
 * index _opcoes by the grid's SelectedIndex and rely on the two keeping the same order. When
 * UsaTecladoReduzido is set, prompts and errors are also written to TECBLO alongside the on-screen
 * messages.
 */
using Draberix.Automacao.Leitor;
using Draberix.Automacao.SAT;
using PDV.BL;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    public partial class FrmMenuSat : Window
    {
        public FrmMenuSat()
        {
            InitializeComponent();
        }

        #region Variaveis
        /// <summary>
        /// Rows shown in dtgOpcoes, filled by CarregaOpcoes and bound as the grid's ItemsSource, so
        /// an index into this list equals the grid's SelectedIndex.
        /// </summary>
        private List<Opcoes> _opcoes = new List<Opcoes>();
        #endregion

        #region Funcoes

        /// <summary>
        /// Moves focus into the grid and, when it has rows, selects the first row and makes its
        /// first column the current cell, so Enter acts on a row at once; with no rows only the
        /// focus moves.
        /// </summary>
        private void FocaGrid()
        {
            dtgOpcoes.Focus();

            if (dtgOpcoes.Items.Count > 0)
            {
                dtgOpcoes.SelectedItem = dtgOpcoes.Items[0];
                dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
            }
        }

        /// <summary>
        /// Leaves the grid for the numeric input by clearing the selection and refocusing
        /// ucDisplayOperador, after writing the prompt again on TECBLO when UsaTecladoReduzido is
        /// set.
        /// </summary>
        private void SaiGrid()
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Escolha a opcao: ", true));
            }

            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// The ids 1 and 2 given here are the values the switch in SelecionaOpção matches on.
        /// </summary>
        private void CarregaOpcoes()
        {
            Opcoes opcao = new Opcoes();
            opcao.id = 1;
            opcao.descricao = "Consultar status SAT";
            opcao.habilitado = true;
            _opcoes.Add(opcao);

            Opcoes opcao2 = new Opcoes();
            opcao2.id = 2;
            opcao2.descricao = "Atualizar Firmware SAT";
            opcao2.habilitado = true;
            _opcoes.Add(opcao2);

            dtgOpcoes.ItemsSource = _opcoes;
        }

        /// <summary>
        /// Accepts only 1 through the grid's row count: with the two loaded rows, 2 passes, while
        /// 0, a negative or 3 shows "Opção inválida" and returns false. On the UsaTecladoReduzido
        /// path, TECBLO shows the error first and then gets the menu prompt back once the message
        /// screen has been shown.
        /// </summary>
        private bool ValidaOpcao(int opcao)
        {
            bool retorno = false;

            if (opcao > dtgOpcoes.Items.Count || !(opcao > 0))
            {
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.ExibirTexto("Opcao invalida", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida" });
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, FNC.ReduzTexto("Escolha a opcao: ", true));
                }
                else
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string>() { "Opção inválida" });
            }
            else
                retorno = true;

            return retorno;
        }

        /// <summary>
        /// Whether or not the number was valid, this resets the TECBLO prompt, clears the grid
        /// selection and returns focus to the input with its text selected.
        /// </summary>
        private void SelecionaOpção(int opcao)
        {
            bool valida;
            valida = ValidaOpcao(opcao);

            if (valida)
            {
                switch (opcao)
                {
                    case 1:
                        ConsultaStatusSat();
                        break;
                    case 2:
                        AtualizaFirmwareSat();
                        break;        
                    default:
                        break;
                }
            }

            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu Sat", "Escolha a opção: ");
            }

            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
            ucDisplayOperador.txtDisplayInput.SelectAll();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Asks the SAT to update its software and reacts only to a return code other than 1 by
        /// showing ret.Erros. On the UsaTecladoReduzido path, TECBLO is then rewritten with the
        /// selected row's "id descricao", or with the "Menu Sat" prompt when no row is selected.
        /// Exceptions are logged with the method name and swallowed, so the menu stays open.
        /// </summary>
        private void AtualizaFirmwareSat()
        {
            try
            {
                Draberix.Automacao.SAT.RetornoSAT ret = new Draberix.Automacao.SAT.RetornoSAT();

                ret = bsPdv.SATBLO.It_sat.AtualizarSoftwareSAT();

                if (ret.Retorno.Codigo != 1)
                {
                    if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);

                        if (dtgOpcoes.SelectedIndex > -1)
                        {
                            PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                            PDV.BL.bsPdv.TECBLO.ExibirTexto(_opcoes[dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[dtgOpcoes.SelectedIndex].descricao);
                        }
                        else
                        {
                            PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                            PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu Sat", "Digite a opção: ");
                        }
                    }
                    else
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Menu Sat - AtualizaFirmwareSat: " + ex.Message);
            }
        }

        /// <summary>
        /// Queries the SAT and, on code 1, opens FrmStatusSat modally through GBL.AtualizarTela.
        /// The dialog is owned by GBL.GetOwnerWindow() when that returns a window. A failure shows
        /// ret.Erros the same way AtualizaFirmwareSat does, but exceptions here are not caught.
        /// </summary>
        private void ConsultaStatusSat()
        {
            Draberix.Automacao.SAT.RetornoSAT ret = new Draberix.Automacao.SAT.RetornoSAT();

            ret = bsPdv.SATBLO.It_sat.ConsultarSAT();

            if (ret.Retorno.Codigo == 1)
            {
                GBL.AtualizarTela(() =>
                {
                    FrmStatusSat FrmStatusSat = new FrmStatusSat();
                    Window WindowRef = GBL.GetOwnerWindow();
                    if (WindowRef != null)
                        FrmStatusSat.Owner = WindowRef;
                    FrmStatusSat.ShowDialog();
                });

                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                    PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu Sat", "Digite a opção: ");
                }
            }
            else
            {
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);

                    if (dtgOpcoes.SelectedIndex > -1)
                    {
                        PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                        PDV.BL.bsPdv.TECBLO.ExibirTexto(_opcoes[dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[dtgOpcoes.SelectedIndex].descricao);
                    }
                    else
                    {
                        PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                        PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu Sat", "Digite a opção: ");
                    }
                }
                else
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);
                }
            }
        }

        #endregion

        #region Eventos
        /// <summary>
        /// A click on the input zeroes the Descanso counter and drops the grid selection, so the
        /// input, not a row, is the active target.
        /// </summary>
        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Enter on an empty input moves into the grid. Enter with text converts it with ToInt32,
        /// runs SelecionaOpção and empties the input. Escape or the configured CodEsc key closes
        /// the dialog with DialogResult false, and Tab moves into the grid. GBL.ExibirDigito runs
        /// first for every key, and every key ends marked handled.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.ExibirDigito(ucDisplayOperador, e, true);

            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas(PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                if (ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                {
                    FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    int opcao;
                    opcao = ucDisplayOperador.txtDisplayInput.Text.ToInt32();
                    SelecionaOpção(opcao);
                    ucDisplayOperador.txtDisplayInput.Text = "";
                }
            }
            else if (e.Key == System.Windows.Input.Key.Escape || e.Key == GBL.ConverteTeclas(PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                this.DialogResult = false;
            }
            else if (e.Key == System.Windows.Input.Key.Tab)
            {
                FocaGrid();
                e.Handled = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Enter runs the selected row's id through SelecionaOpção and does nothing without a
        /// selection. Tab and Escape both leave the grid through SaiGrid instead of closing the
        /// window. Other keys, such as arrows, are left to the grid.
        /// </summary>
        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas(PDV.BL.bsPdv.Teclado.CodEnter.Value))
            {
                Opcoes opcoes = dtgOpcoes.SelectedItem as Opcoes;
                if (opcoes != null) SelecionaOpção(opcoes.id);
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                SaiGrid();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas(PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                SaiGrid();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes the newly selected row to TECBLO as "id descricao", indexing _opcoes by
        /// SelectedIndex, and skips this when the selection was cleared to -1. The input is emptied
        /// on every change, including clears made by other handlers.
        /// </summary>
        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (dtgOpcoes.SelectedIndex >= 0)
                {
                    PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(_opcoes[dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[dtgOpcoes.SelectedIndex].descricao);
                }
            }
            ucDisplayOperador.txtDisplayInput.Text = "";
        }

        /// <summary>
        /// Text that passes IsNumber is appended to the input, focus follows, and the caret goes to
        /// the end. A "-" inside that branch is swallowed, and any other text is blocked.
        /// </summary>
        private void dtgOpcoes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                    return;
                }

                // A digit typed while the grid has focus goes into the numeric input, and the grid
                // selection is dropped first, as its handler empties that input.
                dtgOpcoes.SelectedIndex = -1;
                ucDisplayOperador.txtDisplayInput.Text = ucDisplayOperador.txtDisplayInput.Text + e.Text;
                ucDisplayOperador.Focus();
                ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Options are loaded here rather than in the constructor, and focus starts on the numeric
        /// input.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            CarregaOpcoes();
            ucDisplayOperador.Focus();

            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Menu Sat", "Escolha a opção: ");
            }
        }

        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #endregion
    }
}
