/*
 * Runs a keyboard-driven NFCe menu with three options: change the note series, list pending notes
 * and void a range of note numbers. The options are loaded into dtgOpcoes when the window content
 * renders. The operator picks one either by typing its number in ucDisplayOperador and pressing
 * Enter or by choosing a grid row, and both paths end in SelecionaOpção, which validates the
 * number and dispatches it. When bsPdv.Pdv.UsaTecladoReduzido is set, prompts and messages are
 * also written to the reduced keyboard display through bsPdv.TECBLO. The series and pending-notes
 * options open modal child windows, while voiding reads the local pdv_nfce table and calls
 * bsPdv.NFCEBLO.InutilizaNFCe once per number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmNfce.xaml
    /// </summary>
    public partial class FrmNfce : System.Windows.Window
    {
        /// <summary>
        /// Backing list for the grid's ItemsSource; dtgOpcoes_SelectionChanged indexes it with the
        /// grid's SelectedIndex, so its order must match the rows shown.
        /// </summary>
        private List<Opcoes> _opcoes = new List<Opcoes>();
        
        public FrmNfce()
        {
            InitializeComponent();
        }

        // Abre tela para alterar a numeração da nota
        private void AlteracaoSerie()
        {
            // The series screen opens only when the server database reports a connection.
            // Otherwise a connection message is shown, and on the reduced keyboard the menu title
            // and prompt are written back after it.
            if (bsPdv.dbServer.IsConnected())
            {
                // The child window is shown modally through GBL.AtualizarTela and gets
                // GBL.GetOwnerWindow() as owner only when that returns a window.
                GBL.AtualizarTela(() =>
                {
                    FrmControleSerieNfce tela = new FrmControleSerieNfce();
                    var owner = GBL.GetOwnerWindow();
                    if (owner != null) tela.Owner = owner;
                    tela.ShowDialog();
                });
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Não foi possível conectar com o servidor." });

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("Menu NFCe", "Escolha a opção: ");
                }
            }
        }

        private void NotasPendentes()
        {
            // If VerificaConexao throws, the service proxy is rebuilt from the configured URL
            // through FNC.ConectaServicoSynoza, but status stays false. This attempt therefore
            // still reports a connection error, and the operator has to choose the option again.
            bool status = false;

            try { status = bsPdv.ServicoNFCe.VerificaConexao(); }
            catch
            {
                Exception erro;
                FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out erro);
                status = false;
            }

            if (status)
            {
                GBL.AtualizarTela(() =>
                {
                    FrmNFCePendentes tela = new FrmNFCePendentes();
                    var owner = GBL.GetOwnerWindow();
                    if (owner != null) tela.Owner = owner;
                    tela.ShowDialog();
                });
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro de conexão com o serviço de NFCe" });
            }
        }

        // Inutiliza a faixa de nota escolhida
        private void InutilizarNota()
        {
            // The method first reads the highest local number, then checks the service, asks for a
            // start and an end number, and voids the range one number at a time. The range is
            // checked against local rows of the current series, and a summary message is shown at
            // the end.
            bool status = false;
            int nf = 0;
            bool sucesso = false;

            // Verificar se independente da série a numeração já excedeu esse número
            try
            {
                // nf gets the highest number across all series. It is read only in the branch
                // where the range has no local rows, where it decides whether to ask for
                // confirmation. If this query fails, the error is logged and shown, but the method
                // goes on with nf at 0.
                string strSql = "select max(numero) as NUMERO from pdv_nfce";

                DataTable dList = bsPdv.dbLocal.GetDataTable(strSql);

                if (!(dList is null))
                {
                    if (dList.Rows.Count > 0)
                    {
                        nf = dList.Rows[0]["NUMERO"].ToString().ToInt32();
                    }
                }

            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("FrmNfce.InutilizarNota(): " + e.Message);
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string>() { "Erro ao inutilizar numeração" });
            }

            // Same check as in NotasPendentes: a check that throws rebuilds the proxy but still
            // counts as disconnected, so the method shows the connection error below.
            try { status = bsPdv.ServicoNFCe.VerificaConexao(); }
            catch
            {
                Exception erro;
                FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out bsPdv.ServicoNFCe, out erro);
                status = false;
            }

            if (status)
            {
                ParamPedeValor param = new ParamPedeValor();
                decimal nf_inicial = GBL.PedeValor("Inutilizar numeração", 0, Draberix.Framework.Windows.Enumerates.NumberType.Int, Draberix.Framework.Core.RoundingRule.Truncate, true, decimal.One, true, false, "Digite o número inicial", "", "", true);

                // A zero start or end number ends the method with no message.
                if (nf_inicial == 0)
                    return;

                decimal nf_final = GBL.PedeValor("Inutilizar numeração", 0, Draberix.Framework.Windows.Enumerates.NumberType.Int, Draberix.Framework.Core.RoundingRule.Truncate, true, nf_inicial, true, false, "Digite o número final", "", "", true);

                if (nf_final == 0)
                    return;

                // A reversed range, for example 20 to 15, is rejected before any lookup or service
                // call.
                if (nf_final < nf_inicial)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }

                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Número final deve ser maior ou igual ao número inicial" });
                }
                else
                {
                    try
                    {
                        string serie_atual = bsPdv.NFCEBLO.RetornaSerieAtual();

                        string strSql = "select * from pdv_nfce where numero between " + nf_inicial.ToString() + " and " + nf_final.ToString() + " and serie = " + serie_atual.ToInt32().ToString();
                        // Only rows of the current series that fall inside the range are read, so
                        // every row found shares serie_atual.
                        DataSet dsNota = bsPdv.dbLocal.GetDataSet(strSql);
                        bool erro_intervalo = false;
                        bool sucesso_inutilizacao = false;
                        int qtde_inutilizada = 0;
                        // Collects each number that has a local row, so the loop after the row
                        // scan sends only the numbers that have no row.
                        HashSet<int> numeros_existentes = new HashSet<int>();

                        // Verifica se a nota não está inutilizada e se já autorizada. Não pode inutilizar
                        if (dsNota.Tables[0].Rows.Count > 0)
                        {
                            // Rows with status I (already voided), D (denied) or A (used) each
                            // show their own message and mark the range as having an error,
                            // without stopping the loop. A row with any other status is voided
                            // with its own number and series. Example: for a range of 10 to 14,
                            // with row 11 in status A and row 12 in another status, a message is
                            // shown for 11, 12 is voided, and the next loop sends 10, 13 and 14.
                            foreach (DataRow dr in dsNota.Tables[0].Rows)
                            {
                                numeros_existentes.Add(dr.GetCell<int>("numero"));
                                if (dr.GetCell<string>("status").ToUpper() == "I")
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgVerifiqueTela();
                                    }

                                    bsPdv.ExibirTelaMsg(new List<string>() { "NFCe já inutilizada: " + dr.GetCell<int>("numero").ToString() + " serie: " + dr.GetCell<int>("serie").ToString() });
                                    erro_intervalo = true;
                                }
                                else if (dr.GetCell<string>("status").ToUpper() == "D")
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgVerifiqueTela();
                                    }

                                    bsPdv.ExibirTelaMsg(new List<string>() { "NFCe denegada: " + dr.GetCell<int>("numero").ToString() });
                                    erro_intervalo = true;
                                }
                                else if (dr.GetCell<string>("status").ToUpper() == "A")
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgVerifiqueTela();
                                    }

                                    bsPdv.ExibirTelaMsg(new List<string>() { "NFCe já utilizada: " + dr.GetCell<int>("numero").ToString() + " serie: " + dr.GetCell<int>("serie").ToString() });
                                    erro_intervalo = true;
                                }
                                else
                                {
                                    if (bsPdv.NFCEBLO.InutilizaNFCe(dr.GetCell<int>("numero"), dr.GetCell<int>("serie")))
                                    {
                                        sucesso_inutilizacao = true;
                                        qtde_inutilizada++;
                                    }
                                    else
                                    {
                                        erro_intervalo = true;
                                    }
                                }
                            }

                            // Numbers of the range with no row in the local table are sent to the service too.
                            for (int i = nf_inicial.ToInt32(); i <= nf_final.ToInt32(); i++)
                            {
                                // Here a failed number marks the error and the loop goes on, so
                                // every number without a row is attempted. This differs from the
                                // no-rows branch below, which stops at the first failure.
                                if (numeros_existentes.Contains(i))
                                    continue;

                                if (bsPdv.NFCEBLO.InutilizaNFCe(i, serie_atual.ToInt32()))
                                {
                                    sucesso_inutilizacao = true;
                                    qtde_inutilizada++;
                                }
                                else
                                {
                                    erro_intervalo = true;
                                }
                            }

                            // When there are both failures and successes, the message gives the
                            // count. When there are successes only, a plain success message is
                            // shown. When nothing was voided, neither message appears and only the
                            // per-row messages remain.
                            if (erro_intervalo & sucesso_inutilizacao)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.ExibirTexto("'" + qtde_inutilizada.ToString() + "' NFCe(s) inutilizada(s) com sucesso", "");
                                }

                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "'" + qtde_inutilizada.ToString() + "' NFCe(s) inutilizada(s) com sucesso" });
                            }
                            else if (!erro_intervalo & sucesso_inutilizacao)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.ExibirTexto("NFCe(s) inutilizada(s) com sucesso", "");
                                }

                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "NFCe(s) inutilizada(s) com sucesso." });
                            }
                        }
                        else // Faz a inutilização da nota
                        {
                            // Inutilizar a faixa de numeração com o webservice. Se a numeração for maior que a
                            // última emitida, pede confirmação antes de continuar
                            if (nf < nf_inicial)
                                sucesso = bsPdv.ExibirTelaPergunta("NFCe", "Numeração solicitada é maior que a ultima NFCe emitida.\n Deseja prosseguir? ", false);
                            else
                                sucesso = true;

                            // Segue com a inutilinzação
                            if (sucesso)
                            {
                                // This branch is reached without asking when nf is at or above
                                // nf_inicial. When nf is below it, for example last number 100 and
                                // range starting at 101, the operator must confirm first, and
                                // declining voids nothing and shows nothing. Numbers are voided in
                                // order with the current series, and the loop stops at the first
                                // failure. With a range of 30 to 34 that fails at 32, numbers 30
                                // and 31 stay voided and the count shown is 2. If 30 fails, no
                                // summary is shown.
                                for (int i = nf_inicial.ToInt32(); i <= nf_final.ToInt32(); i++)
                                {
                                    if (bsPdv.NFCEBLO.InutilizaNFCe(i, serie_atual.ToInt32()))
                                    {
                                        sucesso_inutilizacao = true;
                                        qtde_inutilizada++;
                                    }
                                    else
                                    {
                                        erro_intervalo = true;
                                        break; // Encerra o laço jogando o erro
                                    }
                                }

                                if (erro_intervalo & sucesso_inutilizacao)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto("'" + qtde_inutilizada.ToString() + "' NFCe(s) inutilizada(s) com sucesso", "");
                                    }

                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "'" + qtde_inutilizada.ToString() + "' NFCe(s) inutilizada(s) com sucesso" });
                                }
                                else if (!erro_intervalo & sucesso_inutilizacao)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto("NFCe(s) inutilizada(s) com sucesso", "");
                                    }

                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "NFCe(s) inutilizada(s) com sucesso." });
                                }
                            }
                        }

                        // The current sale object is replaced by a new BsVenda after the range is
                        // handled, whatever the outcome, unless an exception jumped to the catch
                        // below.
                        bsPdv.VendaPdv = new BsVenda();
                    }
                    catch (Exception e)
                    {
                        // Numbers voided before the exception stay voided, and no count is shown
                        // for them; the operator sees only the generic error.
                        FNC.GravaLogInfo("FrmNfce.InutilizarNota(): " + e.Message);
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }

                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_NFCE, new List<string>() { "Erro ao inutilizar numeração" });
                    }
                }
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }

                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro de conexão com o serviço de NFCe" });
            }
        }

        private void FocaGrid()
        {
            // Setting CurrentCell as well as SelectedItem puts keyboard navigation on the first
            // row. With an empty grid, only focus moves.
            dtgOpcoes.Focus();
            if (dtgOpcoes.Items.Count > 0)
            {
                dtgOpcoes.SelectedItem = dtgOpcoes.Items[0];
                dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
            }
        }

        private void SaiGrid()
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Escolha a opcao: ", true));
            }
            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        private void CarregaOpcoes()
        {
            // The ids 1 to 3 are both the numbers the operator types and the cases in
            // SelecionaOpção, so a new option needs a matching id and case.
            Opcoes opcao1 = new Opcoes();
            opcao1.id = 1;
            opcao1.descricao = "Alteração de série ";
            opcao1.habilitado = true;
            _opcoes.Add(opcao1);

            Opcoes opcao2 = new Opcoes();
            opcao2.id = 2;
            opcao2.descricao = "Notas pendentes";
            opcao2.habilitado = true;
            _opcoes.Add(opcao2);

            Opcoes opcao3 = new Opcoes();
            opcao3.id = 3;
            opcao3.descricao = "Inutilizar nota";
            opcao3.habilitado = true;
            _opcoes.Add(opcao3);

            dtgOpcoes.ItemsSource = _opcoes;
        }

        private bool ValidaOpcao(int opcao)
        {
            bool sucesso = false;

            // Valid numbers run from 1 up to the number of grid rows; with three options, 0 and 4
            // are both rejected. On the reduced keyboard, the menu title and prompt are written
            // back after the message.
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
                sucesso = true;

            return sucesso;
        }

        private void SelecionaOpção(int opcao)
        {
            bool sucesso = ValidaOpcao(opcao);

            if (sucesso)
            {
                // A number that passes ValidaOpcao but has no case here does nothing.
                switch (opcao)
                {
                    case 1:
                        AlteracaoSerie();
                        break;
                    case 2:
                        NotasPendentes();
                        break;
                    case 3:
                        InutilizarNota();
                        break;
                }
            }

            // Runs whether or not the option was valid. The reduced keyboard prompt, the cleared
            // selection and the focus on the input are restored after each choice, and SelectAll
            // lets the next digit replace the old text.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(1);
                bsPdv.TECBLO.ExibirTexto("Menu NFCe", "Escolha a opção: ");
            }
            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
            ucDisplayOperador.txtDisplayInput.SelectAll();
        }

        // Grava cupom no banco local
        public void GravaArquivoInutilizacao(int numero, int serie)
        {
            // Builds an Arquivo100 holding a model 65 document with zeroed counters, plus an NFCe
            // part with status 'I', the given number and series, and the company as issuer. It
            // then stores the record through FNC.GravarArquivoSqlLite. It reads
            // bsPdv.VendaPdv.vendaCf and bsPdv.AberturaCx, so both must be set before the call. On
            // failure it shows ExibirTelaMsg(80, -1) and returns nothing to the caller.
            bool sucesso = false;
            PDV.BL.Classes.Arquivo100 cupom = new PDV.BL.Classes.Arquivo100();

            PDV.BL.Classes.ArqPdvCf cf = new PDV.BL.Classes.ArqPdvCf();
            cf.ModeloDoc = "65";
            cf.Cancelado = 0;
            cf.Ccf = 0;
            cf.CodPDV = bsPdv.VendaPdv.vendaCf.cod_pdv;
            cf.Coo = 0;
            cf.DataMovto = bsPdv.AberturaCx.DataMovto.ToShortDateString();
            cf.DatahoraAlteracao = DateTime.Now.ToShortDateTimeString();
            cf.DatahoraEmissao = DateTime.Now.ToShortDateTimeString();
            cf.DatahoraInsercao = DateTime.Now.ToShortDateTimeString();
            cf.IdEmpresa = bsPdv.Empresa.IdEmpresa;

            cupom.Cf = cf;

            PDV.BL.Classes.ArqPdvCfNFCe nfce = new PDV.BL.Classes.ArqPdvCfNFCe();
            nfce.Ambiente = bsPdv.Pdv.AmbienteNFCe;
            nfce.Numero = numero;
            nfce.Serie = serie;
            nfce.Status = 'I';

            PDV.BL.Classes.ArqPdvCfNFCeEmitente emitente = new PDV.BL.Classes.ArqPdvCfNFCeEmitente();
            emitente.Cnpj = bsPdv.Empresa.Cnpj;
            emitente.EnderecoCompleto = bsPdv.Empresa.Logradouro + " " + bsPdv.Empresa.NumeroEndereco + " " + bsPdv.Empresa.Bairro + " " + bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF;
            emitente.Ie = bsPdv.Empresa.IE;
            emitente.RazaoSocial = bsPdv.Empresa.RazaoSocial;

            nfce.Emitente = emitente;
            cf.NFCe = nfce;

            sucesso = FNC.GravarArquivoSqlLite(cupom);

            if (!sucesso)
                bsPdv.ExibirTelaMsg(80, -1);
        }
        #region Camada de Visão 
        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the display drops any grid selection, so the next Enter is read from the
            // typed text and not from a row.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            dtgOpcoes.SelectedIndex = -1;
            ucDisplayOperador.Focus();
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.ExibirDigito(ucDisplayOperador, e, true, 0);

            // Enter is matched both as Key.Return and as the configured CodEnter key converted by
            // GBL.ConverteTeclas; Escape is matched the same way with CodEsc. An empty input moves
            // focus to the grid. Otherwise the text is read as the option number and cleared after
            // the option runs.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                if (ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                {
                    FocaGrid();
                    e.Handled = true;
                }
                else
                {
                    int opcao = ucDisplayOperador.txtDisplayInput.Text.ToInt32();
                    SelecionaOpção(opcao);
                    ucDisplayOperador.txtDisplayInput.Text = "";
                }
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Setting DialogResult closes a window opened with ShowDialog and returns false to
                // the caller.
                this.DialogResult = false;
            }
            else if (e.Key == Key.Tab)
            {
                FocaGrid();
                e.Handled = true;
            }

            // Every key that reaches this handler is marked handled, so the tunneling event does
            // not continue to the display's inner controls.
            e.Handled = true;
        }

        private void dtgOpcoes_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Enter runs the id of the selected row, and nothing happens when no row is selected.
            // Tab and Escape both hand control back to the display through SaiGrid.
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                Opcoes opcao = dtgOpcoes.SelectedItem as Opcoes;
                if (opcao != null)
                    SelecionaOpção(opcao.id);
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                SaiGrid();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                SaiGrid();
                e.Handled = true;
            }
        }

        private void dtgOpcoes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // SelectedIndex is used directly as an index into _opcoes, which works because
                // that list is the grid's ItemsSource. The index -1, set whenever the selection is
                // cleared, is skipped.
                if (dtgOpcoes.SelectedIndex >= 0)
                {
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto(_opcoes[dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[dtgOpcoes.SelectedIndex].descricao);
                }
            }

            // The typed option number is cleared on each selection change, so text in the display
            // and a grid choice are never combined.
            ucDisplayOperador.txtDisplayInput.Text = "";
        }

        private void dtgOpcoes_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // A digit typed while the grid has focus is appended to the display input with the
            // caret at the end. The grid selection is dropped and focus moves to the display, so
            // the operator can keep typing the option number. Other text is marked handled and
            // never reaches the grid.
            if (e.Text.IsNumber())
            {
                // Campo não deixa digitar números decimais. Essa parte deve ser por conta do sinal "-"
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                }
                else
                {
                    dtgOpcoes.SelectedIndex = -1;
                    ucDisplayOperador.txtDisplayInput.Text += e.Text;
                    ucDisplayOperador.Focus();
                    ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
                }
            }
            else
                e.Handled = true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The three options are built here, after the first render, and focus then goes to the
            // display for typed input.
            CarregaOpcoes();
            ucDisplayOperador.Focus();

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(1);
                bsPdv.TECBLO.ExibirTexto("Menu NFCe", "Escolha a opção: ");
            }
        }
        #endregion

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement and clicks anywhere in the window zero
            // GBL.FrmMainREF.DescansoTela.Descanso, the same value the key and text handlers zero.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
