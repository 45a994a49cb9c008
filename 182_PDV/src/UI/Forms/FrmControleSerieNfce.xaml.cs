/*
 * Lets the operator choose the NFC-e series this PDV will use, and refuses any series that a PDV
 * already has on the server. The constructor asks the server for every distinct pair of PDV code
 * and series found in the exported NFC-e sales. Window_ContentRendered turns those rows into the
 * grid list, or closes the dialog with false if the query gave no table. The operator types up to
 * three digits in ucDisplayOperador, and Enter checks the number with ValidaSerie and writes it to
 * param_local in the local database, closing with true on success. Focus passes between the grid
 * and the input box on Tab, Esc and Enter, and with the reduced keyboard each step is also shown
 * on TECBLO's two text lines.
 */
using PDV.BL;
using PDV.UI.Information;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmControleSerieNfce.xaml
    /// </summary>
    public partial class FrmControleSerieNfce : Window
    {

        /// <summary>
        /// Rows shown in the grid, one per PDV and series pair from the server; ValidaSerie scans
        /// it and dtgOpcoes_SelectionChanged reads it by grid index.
        /// </summary>
        List<Opcoes> _opcoes = new List<Opcoes>();

        /// <summary>
        /// Result of the server query, filled in the constructor; Window_ContentRendered treats
        /// null or a DataSet with no tables as a failed query.
        /// </summary>
        DataSet dsSeriesPdvs = new DataSet();

        /// <summary>
        /// Owner window that was in GBL.TelaOwner before this form opened; it is put back when the
        /// dialog closes through Esc or a failed query.
        /// </summary>
        public Window TelaOwnerFocus;

        public FrmControleSerieNfce()
        {

            try
            {
                // The previous owner is saved before GBL.TelaOwner is replaced so that it can be
                // restored on exit.
                this.TelaOwnerFocus = GBL.TelaOwner;
                GBL.TelaOwner = this.frmControleSerieNfce;

                string strSQL = "Select distinct venda.cod_pdv, nfce.serie from exp_pdv_venda_cf venda, exp_pdv_venda_cf_nfce nfce where venda.id_pdv_venda_cf = nfce.id_pdv_venda_cf";
                // Any failure in the query is logged, and dsSeriesPdvs stays the empty DataSet
                // created with the field; ContentRendered then reports it and closes.
                this.dsSeriesPdvs = PDV.BL.bsPdv.dbServer.GetDataSet(strSQL);
            }
            catch (Exception ex)
            {
                PDV.BL.FNC.GravaLogInfo("Erro ao consultar séries dos PDVs FrmControleSerieNFCe: " + ex.Message);
            }


            // The query runs before InitializeComponent, so the grid is not filled here; its rows
            // are bound later in Window_ContentRendered.
            InitializeComponent();
        }

        /// <summary>
        /// Moves the keyboard into the grid and, when there are rows, selects the first row and
        /// makes its first column the current cell, so arrow keys start from the top.
        /// </summary>
        private void FocaGrid()
        {
            this.dtgOpcoes.Focus();
            if (this.dtgOpcoes.Items.Count > 0)
            {
                this.dtgOpcoes.SelectedItem = this.dtgOpcoes.Items[0];
                this.dtgOpcoes.CurrentCell = new System.Windows.Controls.DataGridCellInfo(this.dtgOpcoes.Items[0], this.dtgOpcoes.Columns[0]);
            }
        }

        /// <summary>
        /// Leaves the grid for the series input: clears the selection and focuses
        /// ucDisplayOperador, and on the reduced keyboard resets the second display line to the
        /// prompt.
        /// </summary>
        private void SaiGrid()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.ExibirTexto(PDV.BL.FNC.ReduzTexto("Escolha a opcao: ", true));
            }
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Builds one Opcoes per row of the first table, with id from cod_pdv and descricao holding
        /// the series text, and binds the list to the grid. Needs Tables[0] to exist, which
        /// Window_ContentRendered checks before calling.
        /// </summary>
        private void CarregaOpcoes()
        {
            foreach (DataRow dr in dsSeriesPdvs.Tables[0].Rows)
            {
                Opcoes op = new Opcoes();
                op.id = dr.GetCell<int>("cod_pdv");
                op.descricao = dr.GetCell<string>("serie");
                op.habilitado = false;
                _opcoes.Add(op);
            }

            this.dtgOpcoes.ItemsSource = _opcoes;
        }

        /// <summary>
        /// Accepts a series only in the range 1 to 889 and only when no loaded row has the same
        /// number. Example: with rows for series 1 and 2, input 3 returns true, 2 returns false
        /// because it is in use, and 0 or 890 return false because they are out of range.
        /// </summary>
        private bool ValidaSerie(int serie)
        {
            bool _return = true;

            if (serie > 0 && serie < 890)
            {
                foreach (var item in _opcoes)
                {
                    if (item.descricao.ToInt32() == serie)
                    {
                        _return = false;
                        break;
                    }
                }
            }
            else
            {
                _return = false;
            }
            
            return _return;

        }

        /// <summary>
        /// Reports a failed update. On the reduced keyboard the two display lines show the error
        /// while the screen message is up and are then set back to the series prompt; the screen
        /// message is shown with either keyboard.
        /// </summary>
        private void ErroAtualizarSerie()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Erro ao atualizar serie do PDV", "PRESSIONE "+"<ESC>"+" PARA CONTINUAR");

                PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao atualizar série do PDV" });

                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Controle de serie NFCe", "Digite a serie: ");
            }
            PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao atualizar série do PDV" });
        }


        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key resets the DescansoTela.Descanso counter, as every key and mouse handler in
            // this form does.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // Enter, whether the WPF key or the configured CodEnter code, is swallowed so that the
            // grid does not move to the next row.
            if ((e.Key == Key.Return) || (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value)))
            {
                e.Handled = true;
            }
                
            else if (e.Key == Key.Tab)
            {
                // Tab and Esc both send the operator back to the series input instead of leaving
                // or closing the form.
                SaiGrid();
                e.Handled = true;
            }
			
            else if ((e.Key == Key.Escape) || (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value)))
            {
                SaiGrid();
                e.Handled = true;
            }
        }

        /// <summary>
        /// On the reduced keyboard, shows the selected PDV code and series on the second line; the
        /// typed series is cleared in every case.
        /// </summary>
        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (this.dtgOpcoes.SelectedIndex >= 0)
                {
                    PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                    // Indexing _opcoes by SelectedIndex relies on the grid rows staying in the
                    // same order as the list.
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(this._opcoes[this.dtgOpcoes.SelectedIndex].id.ToString() + " " + this._opcoes[this.dtgOpcoes.SelectedIndex].descricao);
                }
            }

            ucDisplayOperador.txtDisplayInput.Text = "";

        }

        /// <summary>
        /// Lets the operator start typing a series while the grid has focus: a digit is appended to
        /// the input box and focus moves there, and any other text is blocked.
        /// </summary>
        private void dtgOpcoes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Text.IsNumber())
            {

                // A minus sign is blocked so that a negative series cannot be typed.
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido )
                    {
                        PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                        PDV.BL.bsPdv.TECBLO.ExibirTexto("Digite a serie: " + e.Text, 2, 0);
                    }
                    this.dtgOpcoes.SelectedIndex = -1;
                    ucDisplayOperador.txtDisplayInput.Text += e.Text;
                    this.ucDisplayOperador.Focus();
                    // The caret goes to the end so that the next digits follow the one just added.
                    ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
                }
            }
            else
            {
                e.Handled = true;
            }


        }

        /// <summary>
        /// Runs after the window is shown, which lets a failed query close the dialog by setting
        /// DialogResult.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (this.dsSeriesPdvs == null || this.dsSeriesPdvs.Tables.Count == 0)
            {
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                }
                PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao consultar séries dos PDVs" });
                GBL.TelaOwner = this.TelaOwnerFocus;
                this.DialogResult = false;
                return;
            }
            this.CarregaOpcoes();
            this.ucDisplayOperador.Focus();
            // Three digits cover the whole range that ValidaSerie accepts, 1 to 889.
            this.ucDisplayOperador.MaxLength = 3;
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Controle de serie NFCe", "Digite a serie: ");
            }

        }

        /// <summary>
        /// Handles keys in the series input. Enter on an empty box moves to the grid, Enter with
        /// digits validates and saves, Esc closes with false, and Tab moves to the grid.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.ExibirDigito(ucDisplayOperador, e, true, 0);
            if ((e.Key == Key.Return) || (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value)))
            {
                if (ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                {
                    this.FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    // Example: typed "12" gives serie 12, which is saved if no loaded row has
                    // series 12.
                    int serie = ucDisplayOperador.txtDisplayInput.Text.ToInt32();

                    if (ValidaSerie(serie))
                    {
                        try
                        {
                            // The update has no WHERE clause, so it sets serie_nfce on every
                            // param_local row; zero affected rows means there was nothing to
                            // update and is reported as an error.
                            if (PDV.BL.bsPdv.dbLocal.ExecuteNonQuery("update param_local set serie_nfce = " + serie.ToString()) < 1)
                            {
                                ErroAtualizarSerie();
                            }
                            else
                            {
                                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                                }

                                PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Série NFCe atualizada"});
                                // Success closes the dialog with true.
                                this.DialogResult = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            ErroAtualizarSerie();
                            PDV.BL.FNC.GravaLogInfo("Erro ao atualizar série do PDV FrmControleSerieNFCe: "+ ex.Message);
                            

                        }
                    }
                    else
                    {
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                            PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                            PDV.BL.bsPdv.TECBLO.ExibirTexto("Esta serie nao pode ser utilizada", "PRESSIONE " + "<ESC>" + " PARA CONTINUAR");
                            PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Esta série não pode ser utilizada ou já está em uso." });
                            PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                            PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                            PDV.BL.bsPdv.TECBLO.ExibirTexto("Controle de serie NFCe", "Digite a serie: ");
                        }
                        else
                        {
                            PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Esta série não pode ser utilizada ou já está em uso." });
                        }
                        
                    }

                    // After any Enter with digits, the box is cleared and refocused so that
                    // another series can be typed.
                    ucDisplayOperador.txtDisplayInput.Text = "";
                    this.ucDisplayOperador.Focus();

                }
            }
            else if ((e.Key == Key.Escape) || (e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value)))
            {
                // Restores the previous owner before closing with false.
                GBL.TelaOwner = this.TelaOwnerFocus;
                this.DialogResult = false;
            }
            else if (e.Key == Key.Tab)
            {
                this.FocaGrid();
                e.Handled = true;
            }
            // Every key is marked handled, so the input box's own key processing does not act on
            // it; the shown text depends on GBL.ExibirDigito and the assignments in this form.
            e.Handled = true;

        }

        /// <summary>
        /// Clicking the input clears the grid selection and puts focus back in the box.
        /// </summary>
        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            this.dtgOpcoes.SelectedIndex = -1;
            this.ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Mouse movement over the window also resets the Descanso counter.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// A mouse click anywhere in the window resets the Descanso counter as well.
        /// </summary>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
