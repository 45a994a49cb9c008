/*
 * Shows the point-of-sale management menu: a grid of ten numbered options whose enabled flags
 * depend on the terminal setup (ECF, SAT, NFC-e, TEF) and on whether the cash is open, and runs
 * the handler behind a chosen number. An option arrives either as a number typed into the operator
 * display or as Enter on a grid row, and both paths go through SelecionaOpcao, which checks range,
 * enabled flag and training-mode limits before the switch. The constructor sets abreCaixa;
 * ContentRendered sets redZPendente before calling CarregaOpcoes, which reads both, so that order
 * matters. When the reduced keyboard is in use, most handlers rewrite its display after finishing.
 * Key and mouse handlers reset the DescansoTela.Descanso counter.
 */
#pragma warning disable 1591

namespace PDV.UI.Forms {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using PDV.UI;
    using PDV.UI.Information;
    using PDV.BL;

    using Draberix.Srv.Imp;
    using Draberix.Automacao.ECF;
    using Draberix.Automacao.Dual;

    /// <summary>
    /// Interaction logic for frmMenuGerencia.xaml
    /// </summary>
    public partial class FrmMenuGerencia : Window
    {
        /// <summary>
        /// True means option 1 opens the cash, false means it closes it. It stays true when there
        /// is no operator session object. It also disables Suprimento and Sangria and limits
        /// options 1 and 2.
        /// </summary>
        private bool abreCaixa = true;
        /// <summary>
        /// Holds the last ECF return from LeituraX; ReducaoZ declares its own local of the same
        /// name instead of using this field.
        /// </summary>
        private RetornoIF retorno = new RetornoIF();        
        /// <summary>
        /// Bound as the grid's ItemsSource in insertion order, so row index N holds id N+1;
        /// dtgOpcoes_SelectionChanged indexes it by SelectedIndex and relies on that.
        /// </summary>
        private List<Opcoes> _opcoes = new List<Opcoes>();
        /// <summary>
        /// Set from ECF status code 128 in ContentRendered. It must be set before CarregaOpcoes,
        /// which uses it to disable Suprimento and Sangria.
        /// </summary>
        private bool redZPendente = false;

        /// <summary>
        /// The GBL.TelaOwner that was current when this window loaded; it is handed back to
        /// GBL.ClosingTela on closing.
        /// </summary>
        public Window TelaOwnerFocus;
        public FrmMenuGerencia()
        {
            InitializeComponent();

            if (bsPdv.OperadorCaixa != null)
            {
                // An operator id of 0 is read as no cashier session, so the menu offers opening;
                // any other id offers closing.
                this.abreCaixa = bsPdv.OperadorCaixa.IdOperador == 0;
            }
        }

        #region Metodos

        private void AberturaFechamento()
        {
            try
            {
                // Only closing is blocked by open tabs or tables; an opening skips this check.
                if (!abreCaixa && !FrmMenuComanda.PodeFecharCaixa())
                {
                    GBL.ExibirTelaMsg(new List<String> { "Existem Comandas / Mesas abertas, portanto o Fechamento de Caixa " +
                    "não pode ser realizado." } );
                    return;
                }
                if (bsPdv.Pdv.UsaNFCE)
                {
                    // For NFC-e terminals, pending documents must be handled first; a false result
                    // leaves the menu without opening the dialog or showing a message here.
                    if (!bsPdv.NFCEBLO.VerificaEnviaNFCesPendentes(true))
                        return;
                }
                FrmAbertFechCaixa tela = new FrmAbertFechCaixa();
                tela.NaoExibePendencia = true;
                tela.ExecutadoPeloGerencia = true;
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;
                // Setting DialogResult closes this menu too, but only when the open/close dialog
                // returns true. A cancelled dialog keeps the menu open.
                if (tela.ShowDialog() == true)
                    this.DialogResult = true;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void LeituraX()
        {
            try
            {
                // Caso utilize teclado reduzido, atualiza informacao no display
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("LEITURA X");
                    bsPdv.TECBLO.LimparLinha(2);
                }

                // The paper warning is checked before printing and the ECF notices are shown from
                // the returned value after it.
                bsPdv.CapturaExibePapelAcabandoEcf();
                retorno = bsPdv.ECFBLO.It_ecf.ImprimeLeituraX();
                bsPdv.CapturaExibeAvisoEcf(retorno);

                // Here code 1 counts as success. Any other code is logged with its errors, shown
                // to the operator, and focus goes back to the display with no grid row selected.
                if (retorno.Retorno.Codigo != 1)
                {
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeLeituraX", retorno.Erros);
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgECF();
                    }
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                    this.ucDisplayOperador.Focus();
                    this.dtgOpcoes.SelectedIndex = -1;
                }

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    ExibeMenuGerenciaDisplayTeclado();
                }

            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }        

        /// <summary>
        /// Prints a Leitura X on a non-ECF terminal. FechamentoCego (last argument false) fills the
        /// report sections, then the loja, pdv and geral sections go to the Dual printer in that
        /// order.
        /// </summary>
        private void LeituraX_SAT_NFCE()
        {
            List<string> loja = new List<string>();
            List<string> pdv = new List<string>();
            List<string> dinheiroMoeda = new List<string>();
            List<string> geral = new List<string>();
            List<string> gavetaFormas = new List<string>();
            List<string> gavetaTotais = new List<string>();
            GBL.FrmAbertFechCaixaREF.FechamentoCego(ref loja, ref pdv, ref dinheiroMoeda, ref geral, ref gavetaFormas, ref gavetaTotais, false);

            bool impLoja = true, impPdv = true, impGeral = true;
            bool boolContinua = true;

            RetornoDual _retorno = new RetornoDual();

            // Each pass queries status 7, and only code 286 leads to printing. Each section flag
            // stays true until that section prints with code 0, so a retry resumes at the first
            // unprinted section. Example: loja returns 0 and pdv returns an error; impLoja becomes
            // false and impPdv stays true, so geral is skipped. On retry, loja is skipped and pdv
            // is printed again.
            while (boolContinua)
            {
                _retorno = bsPdv.DUALBLO.It_ecnf.RetornaStatus(7);

                if (_retorno.Retorno.Codigo == 286)
                {
                    GBL.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string> { "LEITURA X." });

                    if (impLoja)
                    {
                        if (loja.Count > 0)
                        {
                            // The lines are padded by AvancoLinhasDual and then merged into
                            // bsPdv.ListImpDual by MontaImpressao. That list is printed as a
                            // whole.
                            loja = FNC.AvancoLinhasDual(loja);
                            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, loja, false, false);
                            _retorno = FNC.Imprimir(bsPdv.ListImpDual);

                            impLoja = _retorno.Retorno.Codigo == 0 ? false : true;
                        }
                        else
                        {
                            // An empty section counts as printed, so the following sections are
                            // not held back.
                            impLoja = false;
                        }
                    }

                    if (!impLoja && impPdv)
                    {
                        if (pdv.Count > 0)
                        {
                            pdv = FNC.AvancoLinhasDual(pdv);
                            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, pdv, false, false);
                            _retorno = FNC.Imprimir(bsPdv.ListImpDual);

                            impPdv = _retorno.Retorno.Codigo == 0 ? false : true;
                        }
                        else
                        {
                            impPdv = false;
                        }
                    }

                    if (!impLoja && !impPdv && impGeral)
                    {
                        if (geral.Count > 0)
                        {
                            geral = FNC.AvancoLinhasDual(geral);
                            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, geral, false, false);
                            _retorno = FNC.Imprimir(bsPdv.ListImpDual);

                            impGeral = _retorno.Retorno.Codigo == 0 ? false : true;
                        }
                        else
                        {
                            impGeral = false;
                        }
                    }

                    // If any section is still pending, the operator chooses whether to retry.
                    // Answering no ends the loop and leaves those sections unprinted.
                    if (impLoja || impPdv || impGeral)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão.\n Tentar novamente?"))
                        {
                            boolContinua = false;
                        }
                    }
                    else
                    {
                        boolContinua = false;
                    }
                }
                else
                {
                    // A status other than 286 prints nothing on this pass. The device message is
                    // added to the retry question.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }
                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão.\n" + _retorno.Retorno.Mensagem + "Tentar novamente?"))
                    {
                        boolContinua = false;
                    }
                }
            }

            // Runs once the loop ends, whether everything printed or the operator gave up.
            GBL.FechaTelaProcesso();
        }

        private void ReducaoZ()
        {
            try
            {
                RetornoIF retorno = new RetornoIF();
                bool bSat;

                // Any open document is cancelled before the receipt state is read, so CupomFechado
                // sees the state after cancellation.
                FNC.CancelaDocAberto(true, true, false);

                bool redReducao = true;

                // The out flag chooses the branch. When true, the Z reduction is emitted and its
                // result goes into redReducao. When false with no errors, "Cupom Aberto" is shown.
                // When false with errors, nothing is shown and redReducao stays true.
                retorno = bsPdv.CupomFechado(out bSat);

                if (bSat)
                {
                    redReducao = bsPdv.EmitirRZ(false);
                }
                else if (retorno.Erros.Count <= 0 && !bSat) //Cupom aberto
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Cupom Aberto" } );
                    this.ucDisplayOperador.Focus();
                    this.dtgOpcoes.SelectedIndex = -1;
                }

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    ExibeMenuGerenciaDisplayTeclado();
                }

                // redReducao is false only when EmitirRZ returned false. Focus then returns to the
                // display and the reduced-keyboard line for the selected row is redrawn.
                if (!redReducao)
                {
                    this.ucDisplayOperador.Focus();
                    if (this.dtgOpcoes.SelectedIndex > -1)
                    {
                        dtgOpcoes_SelectionChanged(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void Suprimento()
        {
            try
            {
                FrmSuprimento tela = new FrmSuprimento();
                // The dialog is told to record the supply itself.
                tela.GravarSuprimento = true;
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;
                // Only an explicit false result resets focus and selection; true keeps the current
                // grid selection.
                if (tela.ShowDialog() == false)
                {
                    this.ucDisplayOperador.Focus();
                    this.dtgOpcoes.SelectedIndex = -1;
                }

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    ExibeMenuGerenciaDisplayTeclado();
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void Sangria()
        {
            try
            {
                FrmSangria tela = new FrmSangria();
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;

                // As with Suprimento, only an explicit false result resets focus and selection.
                if (tela.ShowDialog() == false)
                {
                    this.ucDisplayOperador.Focus();
                    this.dtgOpcoes.SelectedIndex = -1;
                }

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    ExibeMenuGerenciaDisplayTeclado();
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void GeraNFP()
        {
            try
            {
                FrmNFP tela = new FrmNFP();
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;
                // The dialog result is not used; the reduced-keyboard menu is redrawn either way.
                tela.ShowDialog();

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    ExibeMenuGerenciaDisplayTeclado();
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }

        }


        private void Tef()
        {
            // The waiting text is written to the reduced keyboard before the TEF screen opens and
            // replaced by the menu text after it returns.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto("Conectando SiTef...");
                bsPdv.TECBLO.ExibirTexto("Aguarde a operação ser concluída", 2);
            }
            GBL.ExibeTelaTef(110, null, false);

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                ExibeMenuGerenciaDisplayTeclado();
            }
        }

        private void MenuSat()
        {
            // The dialog is built, given an owner and shown inside the delegate passed to
            // GBL.AtualizarTela; the display refresh below runs after that call returns.
            GBL.AtualizarTela(delegate
            {
                FrmMenuSat tela = new FrmMenuSat();
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;
                tela.ShowDialog();
            });

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                ExibeMenuGerenciaDisplayTeclado();
            }
        }

        private void MenuNfce()
        {            
            // Same pattern as MenuSat, with the NFC-e dialog.
            GBL.AtualizarTela(delegate
            {
                FrmNfce tela = new FrmNfce();
                var ownerTela = GBL.GetOwnerWindow();
                if (ownerTela != null)
                    tela.Owner = ownerTela;
                tela.ShowDialog();
            });

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                ExibeMenuGerenciaDisplayTeclado();
            }
        }

        private void HabilitarBackupDb()
        {
            // Reads the stored general configuration. A missing object shows as "Desabilitado" and
            // is replaced by a new instance before saving.
            var configGeral = FNC.LerObjetoSqlLite<PDV.BL.SqlLiteModels.ConfiguracaoGeral>("ConfiguracaoGeral");
            string status = configGeral?.BackupDbHabilitado == true ? "Habilitado" : "Desabilitado";

            string msg = $"Status: {status}\n\n";

            msg += "Sim (Habilita)\nNão (Desabilita)";

            configGeral = configGeral ?? new PDV.BL.SqlLiteModels.ConfiguracaoGeral();
            // The answer always overwrites the flag, and the object is saved whatever the previous
            // value was. Example: stored true, operator answers "Não", so false is written back.
            configGeral.BackupDbHabilitado = bsPdv.ExibirTelaPergunta("Backup DB", msg, true, "Sim", "Não", true);
            FNC.GravarObjetoSqlLite<PDV.BL.SqlLiteModels.ConfiguracaoGeral>("ConfiguracaoGeral", configGeral);
        }           

        private void ExibeMenuGerenciaDisplayTeclado()
        {
            bsPdv.TECBLO.ExibirTexto("Menu de Gerencia", "Digite a opção: ");

            if (this.dtgOpcoes.SelectedIndex > -1)
            {
                dtgOpcoes_SelectionChanged(null, null);
            }
        }

        private void SaiGrid()
        {
            // Two separate try blocks are used so that a failure writing to the reduced keyboard
            // does not stop the selection and focus reset below.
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
            try
            {
                this.dtgOpcoes.SelectedIndex = -1;
                this.ucDisplayOperador.Focus();
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void FocaGrid()
        {
            dtgOpcoes.Focus();
            // On an empty grid it only takes focus. Otherwise the first row is selected and made
            // the current cell, so arrow keys start from option 1.
            if (dtgOpcoes.Items.Count > 0)
            {
                dtgOpcoes.SelectedItem = dtgOpcoes.Items[0];
                dtgOpcoes.CurrentCell = new DataGridCellInfo(dtgOpcoes.Items[0], dtgOpcoes.Columns[0]);
            }
        }

        private void SelecionaOpcao(int opcao)
        {
            // ValidaOpcao accepts only 1 through the grid's item count. Since ids 1–10 match the
            // rows, the lookup by id below finds an item.
            bool retorno = ValidaOpcao(opcao);
            if (retorno)
            {
                if (_opcoes.FirstOrDefault(o => o.id == opcao).habilitado)
                {
                    // Training mode allows only option 2 and closing the cash. Example: training
                    // with abreCaixa false: option 1 runs (closing), option 3 is refused. With
                    // abreCaixa true, option 1 is refused as well.
                    if (Status.ModoTreinamentoAtivo && (opcao > 2 || (opcao == 1 && this.abreCaixa)))
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Nao disponivel no modo treinamento", false), "Pressione <ESC> para continuar");
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Função não disponível no modo treinamento" } );
                            bsPdv.TECBLO.ExibirTexto("Menu de Gerencia", "Digite a opção: ");
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Função não disponível no modo treinamento" } );
                        }

                        this.dtgOpcoes.SelectedIndex = -1;
                        this.ucDisplayOperador.Focus();
                        return;
                    }

                    switch (opcao)
                    {
                        case 1:
                            AberturaFechamento();
                            break;
                        case 2:
                            // With an ECF the X reading goes to the fiscal printer. Without one,
                            // it needs an open cash (abreCaixa false) and prints the report
                            // through LeituraX_SAT_NFCE.
                            if (bsPdv.Pdv.UsaEcf)
                                LeituraX();
                            else
                            {
                                if (abreCaixa)
                                {
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Função não disponível com caixa fechado" } );
                                }
                                else
                                    this.LeituraX_SAT_NFCE();
                            }
                            break;
                        case 3:
                            ReducaoZ();
                            break;
                        case 4:
                            Suprimento();
                            break;
                        case 5:
                            Sangria();
                            break;
                        case 6:
                            GeraNFP();
                            break;
                        case 7:
                            this.Tef();
                            break;
                        case 8:
                            this.MenuSat();
                            break;
                        case 9:
                            this.MenuNfce();
                            break;
                        case 10:
                            this.HabilitarBackupDb();
                            break;
                    }
                }
                else
                {
                    // On the reduced keyboard the message is written to its display, shown on
                    // screen until dismissed, and then replaced by the menu title and prompt. The
                    // selected row is redrawn if there is one.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Opcao desabilitada.", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Opção desabilitada." } );
                        bsPdv.TECBLO.ExibirTexto(this.txtTitulo.Text, FNC.ReduzTexto("Escolha a opcao: ", true));
                        if (this.dtgOpcoes.SelectedIndex >= 0)
                            this.dtgOpcoes_SelectionChanged(null, null);
                    }
                    else
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Opção desabilitada." } );
                }
            }
        }

        private void CarregaOpcoes()
        {
            try
            {
                // Options are added in id order. Grid row position, the number typed by the
                // operator and the index used in dtgOpcoes_SelectionChanged all depend on this
                // order.
                Opcoes op = new Opcoes();
                op.id = 1;
                if (abreCaixa)
                    op.descricao = "Abertura de caixa";
                else
                    op.descricao = "Fechamento de caixa";
                op.habilitado = true;
                _opcoes.Add(op);

                Opcoes op2 = new Opcoes();
                op2.id = 2;
                op2.descricao = "Leitura X";
                // Enabled for every non-ECF terminal. With an ECF, it is enabled only when the ECF
                // model name contains no "EMULADOR" in any letter case.
                op2.habilitado = bsPdv.Pdv.UsaEcf ? (!bsPdv.Pdv.ItEcf.ToUpper().Contains("EMULADOR") ? true : false) : true;
                _opcoes.Add(op2);

                Opcoes op3 = new Opcoes();
                op3.id = 3;
                op3.descricao = "Redução Z";
                // habilitado is only set inside this branch. Inside it, the option is disabled
                // when the cash is open and the parameters do not allow a Z reduction with an open
                // cash.
                if (bsPdv.Pdv.UsaEcf && !bsPdv.Pdv.ItEcf.ToUpper().Contains("EMULADOR"))
                {
                    if (!Status.CaixaFechado && !bsPdv.Parametros.PermiteRzCaixaAberto)
                    {
                        op3.habilitado = false;
                    }
                    else
                        op3.habilitado = true;
                }
                _opcoes.Add(op3);

                Opcoes op4 = new Opcoes();
                op4.id = 4;
                op4.descricao = "Suprimento";
                // Needs an open cash and no pending Z reduction; the same rule applies to Sangria.
                op4.habilitado = !this.abreCaixa && !this.redZPendente;
                _opcoes.Add(op4);

                Opcoes op5 = new Opcoes();
                op5.id = 5;
                op5.descricao = "Sangria";
                op5.habilitado = !this.abreCaixa && !this.redZPendente;
                _opcoes.Add(op5);

                Opcoes op6 = new Opcoes();
                op6.id = 6;
                op6.descricao = "Arquivo Sintegra";
                // Unlike Leitura X, this option is disabled when there is no ECF at all.
                op6.habilitado = bsPdv.Pdv.UsaEcf ? (!bsPdv.Pdv.ItEcf.ToUpper().Contains("EMULADOR") ? true : false) : false;
                _opcoes.Add(op6);

                Opcoes op7 = new Opcoes();
                op7.id = 7;
                op7.descricao = "TEF";
                op7.habilitado = bsPdv.Pdv.UsaTef;
                _opcoes.Add(op7);

                Opcoes op8 = new Opcoes();
                op8.id = 8;
                op8.descricao = "Menu SAT";
                op8.habilitado = bsPdv.Pdv.UsaSat;
                _opcoes.Add(op8);

                Opcoes op9 = new Opcoes();
                op9.id = 9;
                op9.descricao = "Menu NFCe";
                op9.habilitado = bsPdv.Pdv.UsaNFCE;
                _opcoes.Add(op9);

                Opcoes op10 = new Opcoes();
                op10.id = 10;
                op10.descricao = "Habilitar Backup DB";
                op10.habilitado = true;
                _opcoes.Add(op10);

                // The grid shows the list in the order built above.
                this.dtgOpcoes.ItemsSource = _opcoes;
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private bool ValidaOpcao(int opcao)
        {
            bool retorno = false;
            try
            {
                // Example with ten rows: 0 and 11 are refused and 1 through 10 pass. On the
                // reduced keyboard the message is shown on both outputs, then the title and prompt
                // are restored.
                if (opcao > this.dtgOpcoes.Items.Count || opcao <= 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto("Opcao invalida", FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida" } );
                        bsPdv.TECBLO.ExibirTexto(this.txtTitulo.Text, FNC.ReduzTexto("Escolha a opcao: ", true));
                    }
                    else
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida" } );
                }
                else
                    retorno = true;
            }
            catch (Exception ex)
            {
                // An exception leaves retorno false, so the option is not run.
                FNC.TratarErro(ex);
            }
            return retorno;
        }

        #endregion


        #region Eventos

        private void frmMenuGerencia_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                if (bsPdv.Pdv.UsaEcf)
                {
                    // Status 11 is queried only on ECF terminals. Code 128 marks a pending Z
                    // reduction, which has to be known before the options are built.
                    var retornoEcf = bsPdv.ECFBLO.It_ecf.RetornaStatus(11);
                    this.redZPendente = retornoEcf.Retorno.Codigo == 128;
                }

                this.CarregaOpcoes();
                this.ucDisplayOperador.Focus();

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("Menu de Gerencia", "Digite a opção: ");
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void frmMenuGerencia_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // The reduced keyboard goes back to the sale display for this PDV code before the
                // owner window is restored.
                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv.Trim());
            }

            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        private void frmMenuGerencia_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key on the window resets the Descanso counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void ucDisplayOperador_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                // The key is passed to GBL.ExibirDigito first. Every key is marked handled at the
                // end of this method, so the display control's own input handling does not process
                // it.
                GBL.ExibirDigito(this.ucDisplayOperador, e, true, 0);

                // Enter is either the standard Return key or the configured keyboard code
                // converted by ConverteTeclas; Escape below is matched the same way.
                if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
                {
                    // Enter with nothing typed moves into the grid instead of selecting an option.
                    if (this.ucDisplayOperador.txtDisplayInput.Text.Length == 0)
                    {
                        this.FocaGrid();
                        e.Handled = true;
                    }
                    else
                    {
                        // The typed text is converted with ToInt32, run as an option, and the
                        // input is cleared for the next entry.
                        int opcao = this.ucDisplayOperador.txtDisplayInput.Text.ToInt32();
                        SelecionaOpcao(opcao);
                        this.ucDisplayOperador.txtDisplayInput.Text = "";

                    }
                }
                else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
                {
                    // Escape closes the menu with a false result.
                    this.DialogResult = false;
                }
                else if (e.Key == Key.Tab)
                {
                    FocaGrid();
                    e.Handled = true;
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        private void dtgOpcoes_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                GBL.FrmMainREF.DescansoTela.Descanso = 0;
                if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
                {
                    // Enter runs the selected row's option, if any, and then always leaves the
                    // grid.
                    Opcoes op = this.dtgOpcoes.SelectedItem as Opcoes;
                    if (op != null) SelecionaOpcao(op.id);
                    SaiGrid();
                    e.Handled = true;
                }
                else if (e.Key == Key.Tab)
                {
                    SaiGrid();
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
                {
                    // Escape inside the grid only returns to the display; it does not close the
                    // menu as Escape on the display does.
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
                        // The row is looked up in _opcoes by SelectedIndex, which holds because
                        // the grid shows that list in order.
                        bsPdv.TECBLO.ExibirTexto(_opcoes[this.dtgOpcoes.SelectedIndex].id.ToString() + " " + _opcoes[this.dtgOpcoes.SelectedIndex].descricao);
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
            // Tunneling handlers at window level run before the child controls' handlers. Key-up
            // and key-down both go to GBL.PreviewKeyDown with a null sender.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        
        private void frmMenuGerencia_Loaded(object sender, RoutedEventArgs e)
        {
            // The current owner is saved before this window registers itself, so closing can hand
            // it back through TelaOwnerFocus.
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Fills the information bar grid through GBL.CarregaBarraInfo.
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        #endregion

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Clicking the display takes focus back from the grid and clears the row selection, so
            // typed numbers go to the display.
            this.ucDisplayOperador.Focus();
            this.dtgOpcoes.SelectedIndex = -1;
        }

        private void frmMenuGerencia_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement resets the Descanso counter as keys do.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}

#pragma warning restore 1591
