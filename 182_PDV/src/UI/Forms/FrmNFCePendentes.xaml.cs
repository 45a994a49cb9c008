/*
 * Lists NFC-e records from the local database whose status is R (shown as Rejeitada) or O (shown
 * as Pendente) and lets the operator act on them from the keyboard. CarregaOpcoes fills
 * nfcesPendentes once the content is rendered and binds the grid to that same list, so the grid's
 * SelectedIndex is used as an index into nfcesPendentes in every handler. In the grid, key 1
 * cancels a rejected note or voids the number of a pending one, key 2 resends the selected note
 * and key 3 resends every pending one; Escape closes with false and the arrow keys move the
 * selection. On a reduced keyboard the selected row is mirrored to its display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmNFCePendentes.xaml
    /// </summary>
    public partial class FrmNFCePendentes : Window
    {
        public FrmNFCePendentes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing list for dtgOpcoes; entries are only appended, so row order here matches grid
        /// order.
        /// </summary>
        List<PDV.UI.Forms.ModeloVisual.ModeloNFCesPendentes> nfcesPendentes = new List<PDV.UI.Forms.ModeloVisual.ModeloNFCesPendentes>();

        private void CarregaOpcoes()
        {
            string dataVenda, consulta;
            System.Data.DataSet dsResultado = new System.Data.DataSet();
            // Lower bound for the query: one day before AberturaCx.DataMovto, or one day before
            // the current time when DataMovto's text equals the unset DateTime text; written month
            // first as MM/dd/yyyy.
            dataVenda = ((PDV.BL.bsPdv.AberturaCx.DataMovto.ToString() != "01/01/0001 00:00:00") ? PDV.BL.bsPdv.AberturaCx.DataMovto.AddDays(-1).ToString("MM/dd/yyyy") : System.DateTime.Now.AddDays(-1).ToString("MM/dd/yyyy"));
            // Only notes that also have a row in pdv_venda_cf_nfce with the same numero and serie
            // are returned.
            consulta = "select pnfce.numero, pnfce.serie, pnfce.status from pdv_nfce pnfce inner join pdv_venda_cf_nfce vnfce on pnfce.numero = vnfce.numero and pnfce.serie = vnfce.serie where (status = 'R' or status = 'O') and datahora_autorizacao >= '" + dataVenda + "'";

            dsResultado = PDV.BL.bsPdv.dbLocal.GetDataSet(consulta);
            // Each row becomes one list entry with its status code replaced by the display text
            // that the key handlers later compare against.
            foreach (System.Data.DataRow linha in dsResultado.Tables[0].Rows)
            {
                ModeloVisual.ModeloNFCesPendentes nfceAvulsa = new PDV.UI.Forms.ModeloVisual.ModeloNFCesPendentes();

                nfceAvulsa.Numero = linha.GetCell<int>("numero");
                nfceAvulsa.Serie = linha.GetCell<int>("serie");
                nfceAvulsa.Status = RetornaStatusCompleto(linha.GetCell<string>("status"));


                nfcesPendentes.Add(nfceAvulsa);

            }
            // The grid is bound to the list itself; since CarregaOpcoes appends without clearing,
            // calling it a second time would list every note twice.
            dtgOpcoes.ItemsSource = nfcesPendentes;
        }


        /// <summary>
        /// Maps R to Rejeitada and O to Pendente; any other code yields an empty string, which
        /// matches neither branch of the key-1 handler.
        /// </summary>
        public string RetornaStatusCompleto(string status)
        {
            string statusCompleto = "";

            switch (status)
            {
                case "R": 
                    statusCompleto = "Rejeitada";
                    break;
                case "O":
                    statusCompleto = "Pendente";
                    break;
            }

            return statusCompleto;
        }

       

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            CarregaOpcoes();

            // Makes this window the current GBL.TelaOwner.
            GBL.TelaOwner = frmNFCePendentes;

            dtgOpcoes.Focus();

            // With rows, the first is selected and made the current cell so keyboard input starts
            // on it; on a reduced keyboard the display shows the title plus number, series and
            // status, for example "15 1 Pendente".
            if (dtgOpcoes.Items.Count > 0)
            {
                dtgOpcoes.Focus();
                dtgOpcoes.SelectedIndex = 0;
                dtgOpcoes.ScrollIntoView(dtgOpcoes.SelectedItem);
                dtgOpcoes.CurrentItem = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
                dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);

                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, nfcesPendentes[dtgOpcoes.SelectedIndex].Numero.ToString() + " " + nfcesPendentes[dtgOpcoes.SelectedIndex].Serie.ToString() + " " + nfcesPendentes[dtgOpcoes.SelectedIndex].Status);
                }
            }
            else
            {
                // With no rows, the reduced-keyboard display still shows the title, with an empty
                // second text.
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(txtTitulo.Text, "");
                }
            }
        }

        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key press in the grid writes 0 to the main form's Descanso value.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (dtgOpcoes.Items != null)
            {
                if (dtgOpcoes.Items.Count > 0)
                {
                    // Each action key is accepted either as its numeric-pad key or as the key
                    // mapped from the configured Teclado code.
                    if (e.Key == Key.NumPad1 || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodUm))
                    {
                        System.Data.DataSet dsRetorno = new System.Data.DataSet();
                        try
                        {
                            GBL.ExibirTelaProcesso(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { "Aguarde Cancelando NFCe..." });

                            // Looks up the sale id linked to the selected note; both branches
                            // below pass it to the cancellation calls.
                            string sql = "select id_pdv_venda_cf from pdv_venda_cf_nfce where numero = " + nfcesPendentes[dtgOpcoes.SelectedIndex].Numero + " and serie = " + nfcesPendentes[dtgOpcoes.SelectedIndex].Serie;

                            dsRetorno = PDV.BL.bsPdv.dbLocal.GetDataSet(sql);

                            // Branches on the display text produced by RetornaStatusCompleto, so
                            // the texts there and here must stay identical.
                            if (nfcesPendentes[dtgOpcoes.SelectedIndex].Status == "Rejeitada")
                            {
                                int idMotivoCancelamento = 0;

                                // A rejected note is cancelled through NFCEBLO and then its sale
                                // is cancelled in the system; the returned motive id is not used,
                                // and setting DialogResult closes the window with true.
                                PDV.BL.bsPdv.NFCEBLO.CancelamentoNFCe(dsRetorno.GetCell<int>("id_pdv_venda_cf"), false, out idMotivoCancelamento);

                                PDV.BL.bsPdv.VendaPdv.CancelaCupomSistema("NFCE Rejeitada", PDV.BL.FNC.RetornaDataHoraSistema(), dsRetorno.GetCell<int>("id_pdv_venda_cf"), "", "");

                                GBL.FechaTelaProcesso();
                                e.Handled = true;
                                this.DialogResult = true;
                            }
                            else if(nfcesPendentes[dtgOpcoes.SelectedIndex].Status == "Pendente")
                            {
                                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    PDV.BL.bsPdv.TECBLO.MsgConfirmacao();
                                }
                                // A pending note needs the operator's confirmation; the number is
                                // voided through InutilizaNFCe, and only when that returns true is
                                // the sale cancelled and the window closed.
                                if (PDV.BL.bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_PDV, "NFCe pendente, confirma o cancelamento no sistema e inutilização de sua numeração junto à Sefaz?", true))
                                {

                                   if( PDV.BL.bsPdv.NFCEBLO.InutilizaNFCe(nfcesPendentes[dtgOpcoes.SelectedIndex].Numero, nfcesPendentes[dtgOpcoes.SelectedIndex].Serie))
                                   {
                                       if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                                       {
                                           PDV.BL.bsPdv.TECBLO.ExibirTexto("NFCe(s) inutilizada(s) com sucesso", "");
                                       }
                                       PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string> { "NFCe(s) inutilizada(s) com sucesso" });
                                       PDV.BL.bsPdv.VendaPdv.CancelaCupomSistema("NFCe pendente inutilizada", PDV.BL.FNC.RetornaDataHoraSistema(), dsRetorno.GetCell<int>("id_pdv_venda_cf"), "", "");

                                       GBL.FechaTelaProcesso();
                                       e.Handled = true;
                                       this.DialogResult = true;
                                   }
                                   else
                                   {
                                       // When the void fails, the window stays open with the first
                                       // row reselected.
                                       dtgOpcoes.Focus();
                                       dtgOpcoes.SelectedIndex = 0;
                                       dtgOpcoes.ScrollIntoView(dtgOpcoes.SelectedItem);
                                       dtgOpcoes.CurrentItem = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
                                       dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
                                   }
                                }
                                else
                                {
                                    //o usuário quis cancelar e voltar para o pdv.
                                    dtgOpcoes.Focus();
                                    dtgOpcoes.SelectedIndex = 0;
                                    dtgOpcoes.ScrollIntoView(dtgOpcoes.SelectedItem);
                                    dtgOpcoes.CurrentItem = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
                                    dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during the lookup or cancellation closes the progress
                            // screen, is logged and shown, and leaves the window open.
                            GBL.FechaTelaProcesso();
                            PDV.BL.FNC.GravaLogInfo("Erro ao selecionar NFCe para cancelamento: " + ex.Message);
                            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                            }
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { "Erro ao selecionar NFCe para cancelamento." });
                        }
                        // Runs after both success and failure, so on paths that already closed the
                        // progress screen it is closed a second time.
                        GBL.FechaTelaProcesso();
                        e.Handled = true;
                    }
                    else if (e.Key == Key.NumPad2 || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodDois))
                    {
                        GBL.ExibirTelaProcesso(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { "Aguarde Reenviando NFCe..." });
                        bool nfcePendenteNegada = false;

                        // The window closes with true whether or not the resend succeeded; only
                        // success shows a message, and the negada flag is not checked here.
                        if (PDV.BL.bsPdv.NFCEBLO.ReenviarNFCe(nfcesPendentes[dtgOpcoes.SelectedIndex].Numero, nfcesPendentes[dtgOpcoes.SelectedIndex].Serie, out nfcePendenteNegada))
                        {
                            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                            }
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { "NFCe reenviada com sucesso!" });
                        }

                        GBL.FechaTelaProcesso();

                        e.Handled = true;
                        this.DialogResult = true;
                    }
                    else if (e.Key == Key.NumPad3 || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodTres))
                    {
                        GBL.ExibirTelaProcesso(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { " Aguarde Reenviando NFCe(s)..." });
                        bool nfcePendenteNegada = false;
                        bool reenviouTodasNFCes = true;

                        // Only Pendente entries are resent. A failure clears reenviouTodasNFCes,
                        // and when ReenviarNFCe also reports negada the loop stops: with three
                        // pending notes where the second fails with negada true, the third is
                        // never sent and no success message appears.
                        foreach (PDV.UI.Forms.ModeloVisual.ModeloNFCesPendentes itensTransporte in nfcesPendentes)
                        {
                            if (itensTransporte.Status == "Pendente")
                            {
                                if (!PDV.BL.bsPdv.NFCEBLO.ReenviarNFCe(itensTransporte.Numero, itensTransporte.Serie, out nfcePendenteNegada))
                                {
                                    reenviouTodasNFCes = false;
                                    if (nfcePendenteNegada)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // The success message appears only when no resend failed; the window
                        // closes with true either way.
                        if (reenviouTodasNFCes)
                        {
                            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                PDV.BL.bsPdv.TECBLO.MsgVerifiqueTela();
                            }
                            PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_NFCE, new List<string> { "NFCe(s) reenviada(s) com sucesso!" });
                        }

                        GBL.FechaTelaProcesso();

                        e.Handled = true;
                        this.DialogResult = true;
                    }
                }
            }

            // Checked even when the grid is empty, so Escape closes with false in every case.
            if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc))
            {
               
                this.DialogResult = false;
            }
            else if (e.Key == Key.Down || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaBaixo) || e.Key == Key.Up || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaCima))
            {
                // Arrow keys, including the mapped reduced-keyboard ones, move the selection here
                // and are then marked handled so the DataGrid does not move it a second time.
                if (dtgOpcoes.Items.Count > 0)
                {
                    // Example: SelectedIndex 0 with Down gives indice 1; with Up it gives -1,
                    // which fails the range check, so the selection stays but the key is still
                    // consumed.
                    bool desce = e.Key == Key.Down || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodSetaBaixo);
                    int indice = dtgOpcoes.SelectedIndex + (desce ? 1 : -1);
                    if (indice >= 0 && indice < dtgOpcoes.Items.Count)
                    {
                        dtgOpcoes.SelectedIndex = indice;
                        dtgOpcoes.ScrollIntoView(dtgOpcoes.SelectedItem);
                        dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[indice], dtgOpcoes.Columns[0]);
                    }
                }
                e.Handled = true;
            }
        }

        private void dtgOpcoes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                // SelectedIndex is -1 when nothing is selected, which is no valid index into
                // nfcesPendentes, so the display update is skipped then.
                if (dtgOpcoes.SelectedIndex >= 0)
                {
                    PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(nfcesPendentes[dtgOpcoes.SelectedIndex].Numero.ToString() + " " + nfcesPendentes[dtgOpcoes.SelectedIndex].Serie.ToString() + " " + nfcesPendentes[dtgOpcoes.SelectedIndex].Status);
                }
            }
        }

        /// <summary>
        /// Mouse activity writes 0 to Descanso, as key presses in the grid do.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
