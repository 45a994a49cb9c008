/*
 * Presents a point-of-sale "other services" menu with online recharge, repeat sale, TEF recharge
 * and exchange voucher. The services are listed in a grid, and the operator picks one either by
 * typing its numeric code into the operator display and pressing Enter or by choosing a grid row.
 * The constructor builds the list from the recharge-service connection and the terminal's
 * settings. SelecionarOpcao checks that the chosen entry is listed and enabled, then hands off to
 * one handler per service. Handlers work on the shared bsPdv sale and status objects and set
 * DialogResult to close the window; on the reduced keyboard, messages are also mirrored on the
 * TECBLO display.
 */
using Akavache;
using Draberix.Framework.Core;
using Draberix.ElsaVo.Business;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static PDV.BL.bsPdv;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmOutrosServicos.xaml
    /// </summary>
    public partial class FrmOutrosServicos : Window
    {
        /// <summary>
        /// Operators returned by the recharge service for the company's state. Here they only
        /// decide whether "Recarga Online" is enabled, since IniciarRecargaOnline queries the list
        /// again for its own window.
        /// </summary>
        public List<clsOperadoras> Operadoras { get; set; }

        /// <summary>
        /// Codes the operator types, which are also the ids of the list entries. Tef (4) is never
        /// added to the list, so typing 4 is rejected as an invalid option even though the value is
        /// defined.
        /// </summary>
        enum OutroServico : int
        {
            ElsaVo = 1,
            RepetirVenda = 2,
            RecargaTef = 3,
            Tef = 4,
            DevolucaoProduto = 5,
        }

        /// <summary>
        /// One grid row: its code, the caption shown, and whether selecting it runs the service or
        /// only shows "Opção desabilitada".
        /// </summary>
        private class OutrosServicos
        {
            public int id { get; set; }
            public string descricao { get; set; }
            public bool habilitado { get; set; }
        }

        /// <summary>
        /// Prefix for the TECBLO input line. It stays empty unless the reduced keyboard is in use,
        /// in which case the constructor copies the display's top text into it.
        /// </summary>
        private String titulo = "";

        /// <summary>
        /// Bound as the grid's ItemsSource, so a grid row index is also an index into this list;
        /// dtgServicos_SelectionChanged relies on that.
        /// </summary>
        private List<OutrosServicos> _outrosServicos = new List<OutrosServicos>();
        /// <summary>
        /// Owner window that was active before this one; it is saved on Loaded and handed back to
        /// GBL.ClosingTela on Closing.
        /// </summary>
        public Window TelaOwnerFocus;

        private OutrosServicos _servicoSelecionado;

        /// <summary>
        /// IdEmb and IdMonta hold the package or assembly id whose repeated sale last failed, so
        /// IniciarRepetirVenda can skip that group's remaining rows. They keep their values between
        /// calls, but are only consulted while the method's local AddedEmb or AddedMntg flag is
        /// true, and those flags start false on each call.
        /// </summary>
        public int IdEmb = 0;
        public int IdMonta = 0;
        /// <summary>
        /// Starts true and is not changed in this class; ContentRendered shows the
        /// missing-totalizer message only when it is false.
        /// </summary>
        private bool exibeElsaVo = true;

        public FrmOutrosServicos()
        {
            // Must run before the reduced-keyboard title is read, because ucDisplayOperador is
            // created by InitializeComponent.
            InitializeComponent();

            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                titulo = ucDisplayOperador.txtDisplayTop.Text + " ";
            }

            IniciarListaFuncoes();
        }

        /// <summary>
        /// Builds _outrosServicos in a fixed order. When the recharge service connects, Recarga
        /// Online (1), Repetir Venda (2) and Recarga TEF (3) are added, each with its own enabled
        /// rule; Vale Troca (5) is added in every case. Example: with no connection the grid shows
        /// only "5 Vale Troca". The list is assigned to the grid once, at the end, and is not
        /// rebuilt while the window is open.
        /// </summary>
        private void IniciarListaFuncoes()
        {
            var msg = "";
            Exception ex;

            // On success the connection is stored in the shared bsPdv.ServicoElsaVo, which
            // IniciarRecargaOnline later uses to list operators again.
            if (FNC.ConectaServicoSynoza(PDV.BL.bsPdv.ArqConfigPdv.UrlSrvSynoza, out PDV.BL.bsPdv.ServicoElsaVo, out ex))
            {
                Operadoras = PDV.BL.bsPdv.ServicoElsaVo.ListaOperadorasOnlineAtuantesUF(PDV.BL.bsPdv.Empresa.UF, out msg);

                OutrosServicos recargaOnline = new OutrosServicos();
                recargaOnline.id = ConvertType.ToInt32(OutroServico.ElsaVo);
                recargaOnline.descricao = "Recarga Online";
                // Enabled only when the terminal uses the recharge service and training mode is
                // off; an empty or missing operator list then disables it as well. Training mode
                // is checked again in SelecionarOpcao, at the moment of choice.
                recargaOnline.habilitado = PDV.BL.bsPdv.Pdv.UsaElsaVo && !Status.ModoTreinamentoAtivo;

                if (recargaOnline.habilitado)
                {
                    if (Operadoras == null || (Operadoras.Count <= 0))
                    {
                        // Pdv não possui operadoras ligadas a ele
                        recargaOnline.habilitado = false;
                        FNC.GravaLogInfo("Recurso de recarga indisponível devido não existir operadoras configuradas.");
                    }
                }

                _outrosServicos.Add(recargaOnline);

                OutrosServicos repetirVenda = new OutrosServicos();
                repetirVenda.id = ConvertType.ToInt32(OutroServico.RepetirVenda);
                repetirVenda.descricao = "Repetir Venda";
                // Repeating a sale has no setting of its own, so it is always enabled when the
                // service connects.
                repetirVenda.habilitado = true;
                _outrosServicos.Add(repetirVenda);

                OutrosServicos recargaTef = new OutrosServicos();
                recargaTef.id = ConvertType.ToInt32(OutroServico.RecargaTef);
                recargaTef.descricao = "Recarga TEF";
                // Needs both the TEF and the TEF-recharge settings on the terminal.
                recargaTef.habilitado = (PDV.BL.bsPdv.Pdv.UsaTef && PDV.BL.bsPdv.Pdv.UsaRecargaTef);
                _outrosServicos.Add(recargaTef);
            }
            else
            {
                FNC.GravaLogInfo("Erro ao acessar outros serviço, sem conexão com serviceSynoza.");
            }

            #region Devolução  Sempre retorna
            // Added after the connection check, so it is the only entry when the service cannot be
            // reached.
            OutrosServicos devolucaoProduto = new OutrosServicos();
            devolucaoProduto.id = ConvertType.ToInt32(OutroServico.DevolucaoProduto);
            devolucaoProduto.descricao = "Vale Troca";
            devolucaoProduto.habilitado = true;
            _outrosServicos.Add(devolucaoProduto);
            #endregion

            dtgServicos.ItemsSource = _outrosServicos;
        }

        /// <summary>
        /// Runs the service for a code. A code missing from the list is treated like a disabled
        /// one, because Find returns null and the null-coalescing test yields false; it gets "Opção
        /// desabilitada", and then the input is cleared and refocused. For Recarga Online, Tef and
        /// Recarga TEF, training mode is checked again, so a mode switched on after the list was
        /// built still blocks them; Repetir Venda and Vale Troca run regardless.
        /// </summary>
        private void SelecionarOpcao(Int32 codigo)
        {
            var servico = _outrosServicos.Find(p => p.id == codigo );

            if (servico?.habilitado ?? false)
            {
                switch ((OutroServico)codigo)
                {
                    case OutroServico.ElsaVo:
                        if (Status.ModoTreinamentoAtivo)
                        {
                            ExibirMsgModoTreinamentoAtivo();
                        }
                        else
                        {
                            IniciarRecargaOnline();
                        }
                        break;
                    case OutroServico.Tef:
                        if (Status.ModoTreinamentoAtivo)
                        {
                            ExibirMsgModoTreinamentoAtivo();
                        }
                        else
                        {
                            IniciarTef();
                        }
                        break;
                    case OutroServico.RecargaTef:
                        if (Status.ModoTreinamentoAtivo)
                        {
                            ExibirMsgModoTreinamentoAtivo();
                        }
                        else
                        {
                            IniciarRecargaTef();
                        }
                        break;
                    case OutroServico.RepetirVenda:
                        IniciarRepetirVenda();
                        break;
                    case OutroServico.DevolucaoProduto:
                        IniciarValeTroca();
                        break;
                }
            }
            else
            {
                // On the reduced keyboard the text goes to TECBLO first, the modal message waits
                // for the operator, and then the display is cleared and the window's top text
                // written back.
                if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                {
                    PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                    PDV.BL.bsPdv.TECBLO.ExibirTexto("Opção inválida", FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true));
                    GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção desabilitada." });
                    var TextoDisplayTop = FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                    PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(TextoDisplayTop);
                }
                else 
                {
                    GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção desabilitada." });
                }

                ucDisplayOperador.DisplayInput = String.Empty;
                ucDisplayOperador.Focus();
            }
        }

        /// <summary>
        /// Moves keyboard focus to the grid and makes its first row both selected and current, so
        /// the arrow-key handling in dtgServicos_PreviewKeyDown starts from a known row. Does
        /// nothing when the grid is empty.
        /// </summary>
        private void FocarGrid()
        {
            if (dtgServicos.Items.Count > 0)
            {
                Keyboard.Focus(dtgServicos);
                dtgServicos.SelectedItem = dtgServicos.Items[0];
                dtgServicos.CurrentCell = new DataGridCellInfo(
                    dtgServicos.Items[0],
                    dtgServicos.Columns[0]);
            }
        }

        #region Funções Referente a Recarga Online

        /// <summary>
        /// Método utilizado para inicar a configuração do Servidor de Recarga Online
        /// </summary>
        private void IniciarConfigRecargaOnline()
        {
            try
            {
                // Opens the recharge configuration dialog against bsPdv.dbServer for the current
                // company. The dialog is modal, and any exception is logged and shown instead of
                // propagating.
                Prilalin.IntegracaoXml.Visual.FrmConfig config = new Prilalin.IntegracaoXml.Visual.FrmConfig(PDV.BL.bsPdv.dbServer);
                config.IdEmpresa = PDV.BL.bsPdv.Empresa.IdEmpresa;
                config.ShowDialog();

            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }
        #endregion 

        #region Métodos referente a Vale Troca

        /// <summary>
        /// Input filter for GBL.PedeString: it marks any non-numeric text composition as handled so
        /// it never reaches the text box, leaving only digits in the voucher code. It is public and
        /// static so it can be passed as a delegate.
        /// </summary>
        public static void BloquearTexto(object sender, TextCompositionEventArgs e)
        {
            if (!e.Text.IsNumber())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validator given to GBL.PedeString for the voucher code; it returns true only when the
        /// voucher was loaded and attached to the current sale. A code that converts to zero or
        /// less returns false without any message, while every other refusal shows its reason. On
        /// success it also changes shared state: bsPdv.VendaPdv.Devolucao, the sale screen's
        /// voucher value, the time and sale-number grid, and Status.EmProcessoVenda.
        /// </summary>
        private static bool ValidarVoucherDesconto(string valor)
        {
            bool retorno = false;

            int codigoVoucher = ConvertType.ToInt32(valor);

            if (codigoVoucher > 0)
            {
                if (PDV.BL.FNC.TentarConectarDbLegacy(false))
                {
                    #region "Retorno Informações da 
                    // Returns one row per voucher item, each repeating the voucher header columns
                    // and the subquery total of CDDEVOLUCAO_TRANSACAO values already used for this
                    // voucher (0 when none). That is why the header fields are read only from the
                    // first row.
                    String select = $"select " +
                    $"D.STATUS, " +
                    $"D.OBS, " +
                    $"D.DHCADASTRO, " +
                    $"D.DHALTER, " +
                    $"I.*, " +
                    $"P.DESCRICAO, " +
                    $" (SELECT ISNULL(SUM(VALOR),0) FROM CDDEVOLUCAO_TRANSACAO WHERE CODDEVOLUCAO = D.CODDEVOLUCAO) AS VALORTRANSACAO" +
                    $" from CDDEVOLUCAOITEM " +
                    $" I INNER JOIN CDDEVOLUCAO D ON I.CODDEVOLUCAO = D.CODDEVOLUCAO " +
                    $" INNER JOIN CDPRODUTOS P ON I.CODBARRA = P.CODBARRA " +
                    $" WHERE D.CODDEVOLUCAO = {codigoVoucher}";

                    var dtbVoucher = PDV.BL.bsPdv.dbLegacy.GetDataTable(select);
                    #endregion

                    if (dtbVoucher != null && dtbVoucher.Rows.Count > 0)
                    {
                        PDV.BL.Classes.DadosDevolucao item = new PDV.BL.Classes.DadosDevolucao();

                        // Example: two item rows with VLRTOTAL 30.00 and 20.00 put two entries
                        // into Itens, while Codigo, Status, Obs and ValorTransacoes come from row
                        // 0 alone.
                        for (int linha = 0; linha < dtbVoucher.Rows.Count; linha++)
                        {
                            if (linha == 0)
                            {
                                #region Dados Devolucao
                                item.Codigo = ConvertType.ToInt32(dtbVoucher.GetRowCell(linha, "CODDEVOLUCAO"));
                                item.Status = ConvertType.ToString(dtbVoucher.GetRowCell(linha, "STATUS"));
                                item.Obs = ConvertType.ToString(dtbVoucher.GetRowCell(linha, "OBS"));
                                item.ValorTransacoes = ConvertType.ToDecimal(dtbVoucher.GetRowCell(linha, "VALORTRANSACAO"));

                                #endregion

                            }

                            #region Dados Itens Devolução
                            PDV.BL.Classes.DadosItemDevolucao itemDev = new PDV.BL.Classes.DadosItemDevolucao();

                            itemDev.CodBarra = ConvertType.ToString(dtbVoucher.GetRowCell(linha, "CODBARRA"));
                            itemDev.Descricao = ConvertType.ToString(dtbVoucher.GetRowCell(linha, "DESCRICAO"));
                            itemDev.Qtde = ConvertType.ToDecimal(dtbVoucher.GetRowCell(linha, "QTDE"));
                            itemDev.VlrVenda = ConvertType.ToDecimal(dtbVoucher.GetRowCell(linha, "PRECOVEND"));
                            itemDev.VlrTotal = ConvertType.ToDecimal(dtbVoucher.GetRowCell(linha, "VLRTOTAL"));

                            item.Itens.Add(itemDev);
                            #endregion
                        }

                        // The remaining value is the item total rounded to two places minus what
                        // earlier transactions consumed. Example: items of 30.00 + 20.00 = 50.00
                        // with transactions of 15.00 leave 35.00; transactions of 50.00 leave 0,
                        // and the voucher is refused as fully used.
                        var totalvoucher = item.Itens.Sum(p => p.VlrTotal).ToDecimal(2);

                        item.ValorRestanteOperacao = totalvoucher - item.ValorTransacoes;

                        // Only status "AB" or "PC" with a positive remainder is accepted; any
                        // other status, or a remainder of zero or less, gets the "already used"
                        // message.
                        if ((item.Status == "AB" || item.Status == "PC") && item.ValorRestanteOperacao > 0m)
                        {
                            #region Pega as informações do Vale Troca

                            // Payment method and condition are found by caption, uppercased with
                            // spaces removed, so "Vale Troca" matches "VALETROCA" and "A Vista"
                            // matches "AVISTA". The first match is used.
                            var formaVale = PDV.BL.bsPdv.FormasPagto.FirstOrDefault(p => p.descricao.ToUpper().Replace(" ", "") == "VALETROCA");
                            var condVale = PDV.BL.bsPdv.CondPagto.FirstOrDefault(p => p.descricao.ToUpper().Replace(" ", "") == "AVISTA");

                            #endregion

                            if (formaVale != null)
                            {
                                if (condVale != null)
                                {
                                    item.CodFormaOperacao = formaVale.id_forma_pgto;
                                    item.CodCondOperacao = condVale.id_cond_pgto;

                                    // Attaching the voucher to the shared sale, updating the sale
                                    // screen and marking a sale in progress happen only after both
                                    // lookups succeed, so a refused voucher leaves the sale
                                    // untouched.
                                    PDV.BL.bsPdv.VendaPdv.Devolucao = item;

                                    GBL.FrmVendaREF.SetaValeTroca_UI(item.ValorRestanteOperacao);

                                    DateTime dh = FNC.RetornaDataHoraSistema();

                                    // The time shown is the short time of the system date-time,
                                    // and the number is today's sale counter from the current
                                    // sale; the middle grid column is left empty.
                                    string Venda = $"{PDV.BL.bsPdv.VendaPdv.NumeroVendaDia()}";
                                    SetaGridHoraOperVenda(dh.ToShortTimeString(), string.Empty, Venda);

                                    PDV.BL.Status.EmProcessoVenda = true;
                                    retorno = true;

                                }
                                else
                                {
                                    bsPdv.ExibirTelaMsg(new List<string> { "Condição \"A VISTA\" não cadastrada." });
                                }
                            }
                            else
                            {
                                bsPdv.ExibirTelaMsg(new List<string> { "Pagamento \"VALE TROCA\" não cadastrado." });
                            }
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(new List<string> { "Voucher de Troca já foi utilizado completo." });
                        }

                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(new List<string> { "Voucher de Troca não encontrado." });
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(new List<string> { "Não foi possível encontrar o servidor." });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Asks for the voucher code, filtering keystrokes with BloquearTexto and validating with
        /// ValidarVoucherDesconto. The display input is cleared either way. A true result closes
        /// this window with DialogResult true, while false keeps the menu open.
        /// </summary>
        private void IniciarValeTroca()
        {
            try
            {
                var result = GBL.PedeString("Vale Troca", "Código:", "", ValidarVoucherDesconto, BloquearTexto, null, null, false);

                ucDisplayOperador.DisplayInput = "";
                ucDisplayOperador.Focus();

                if (result)
                {
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }
        #endregion

        /// <summary>
        /// Método utilizado para iniciar uma recarga Online.
        /// </summary>
        private void IniciarRecargaOnline()
        {
            // Three gates run in order: the recharge totalizer flag, a closed cash register
            // (message 22, followed by a selection and input reset), and
            // VendaPdv.IniciaRecargaOnline. Only after all three pass is the operator list fetched
            // and the recharge window shown.
            try
            {
                #region Verificação de Recarga em Saldo

                if (!PDV.BL.bsPdv.exibirRecarga) // Recarga em saldo
                {
                    PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Recurso de recarga indisponível devido ao totalizador de recarga não existir no ECF." });
                    return;
                }
                #endregion

                #region Verifica se Caixa Fechado

                if (Status.CaixaFechado)
                {
                    if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        TECBLO.LimpaDisplay();
                        TECBLO.ExibirTexto(FNC.ReduzTexto(BsMsg.RetornaMensagem(22), true));
                        PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 22);
                        var TextoDisplayTop = $"{ucDisplayOperador.txtDisplayTop.Text} ";
                        TECBLO.LimpaDisplay();
                        TECBLO.ExibirTexto(TextoDisplayTop);
                    }
                    else
                    {
                        PDV.BL.bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 22);
                    }

                    // Clearing the selection and input and focusing the numeric input returns the
                    // operator to typing a code, with the window still open.
                    dtgServicos.SelectedIndex = -1;
                    ucDisplayOperador.DisplayInput = "";
                    this.ucDisplayOperador.txtNumberInput.Focus();
                    return;
                }
                #endregion

                if (PDV.BL.bsPdv.VendaPdv.IniciaRecargaOnline())
                {
                    FrmListasRecarga operadorasRecarga = new FrmListasRecarga();
                    var resultSrvRecarga = "";

                    // The operator list is fetched again here instead of reusing Operadoras, and
                    // any error text comes back through resultSrvRecarga.
                    operadorasRecarga.Operadoras = PDV.BL.bsPdv.ServicoElsaVo.ListaOperadorasOnlineAtuantesUF(PDV.BL.bsPdv.Empresa.UF, out resultSrvRecarga);

                    // EmProcessoRV stays true while the recharge window is open and is set back to
                    // false on every path of this branch that returns normally.
                    Status.EmProcessoRV = true;

                    Window frmGbl = GBL.GetOwnerWindow(this);

                    operadorasRecarga.Owner = frmGbl;

                    ucDisplayOperador.DisplayInput = String.Empty;

                    // A non-empty message means the service reported an error: it is shown, and
                    // this window closes with DialogResult false without opening the recharge
                    // window.
                    if (!string.IsNullOrEmpty(resultSrvRecarga)) // Erro na consulta das configurações do servidor de elsavo.
                    {
                        Status.EmProcessoRV = false;
                        GBL.ExibirTelaMsg("Erro", new List<string> { resultSrvRecarga });
                        Status.EmProcessoRV = false;
                        DialogResult = false;
                        return;
                    }

                    // The recharge window's result is passed on as this window's result, so the
                    // caller sees true only when the recharge window returned true.
                    if (!operadorasRecarga.ShowDialog().Value)
                    {
                        DialogResult = false;
                    }
                    else
                    {
                        DialogResult = true;
                    }
                    Status.EmProcessoRV = false;
                }
                else
                {
                    // When IniciaRecargaOnline refuses, the window stays open: the reduced
                    // keyboard shows the title and top text again, and focus returns to the input.
                    if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        string txtTecBlo = $"{ucDisplayOperador.txtDisplayTop.Text} ";
                        TECBLO.LimpaDisplay();
                        TECBLO.ExibirTexto(txtTitulo.Text, txtTecBlo);
                    }

                    frmOutrosServicos.ucDisplayOperador.Focus();
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
            }
        }

        private void IniciarTef()
        {
        }

        private void IniciarRecargaTef()
        {
        }

        /// <summary>
        /// Método utilizado para Repetir a Venda.
        /// </summary>
        private void IniciarRepetirVenda()
        {
            try
            {
                // Replays the items of a chosen past sale into the current sale through
                // VendaPdv.VendeProdutoPDV, one non-cancelled row at a time. The two flags are
                // local, so each call starts with no failed package or assembly. When an item of a
                // package or assembly fails to sell, that group's items already added by this call
                // are cancelled, and its later rows are skipped.
                var AddedEmb = false;
                var AddedMntg = false;
                // GBL.TelaUltimasVendas lets the operator pick a past sale; a positive id means
                // one was chosen.
                var id_pdv_venda_cf = GBL.TelaUltimasVendas(ModoFrmUltimasVendas.RepetirVenda);
                if (id_pdv_venda_cf > 0)
                {
                    // Busca os itens da venda
                    string sql = "select cod_barra, i.cod_barra_embalagem, i.id_embalagem, i.id_embalagem_pai, i.cod_montagem, i.qtde, i.vlr_unit, i.cancelado from pdv_venda_cf_item i inner join pdv_venda_cf v on i.id_pdv_venda_cf = v.id_pdv_venda_cf where v.id_pdv_venda_cf = " + id_pdv_venda_cf;
                    var dsVenda = bsPdv.dbLocal.GetDataSet(sql);

                    if (dsVenda != null && dsVenda.Tables.Count > 0 && dsVenda.Tables[0].Rows.Count > 0)
                    {
                        // DialogResult is set to true as soon as the old sale has rows, before any
                        // item is sold; the rest of this method still runs.
                        DialogResult = true;

                        // Number of products in the current sale before the repeat. The cancel
                        // loops start at this index, so only items added by this call can be
                        // cancelled. Example: with 3 items already in the sale, indexes 0 to 2 are
                        // never touched.
                        var qtdItensAntes = bsPdv.VendaPdv.listaProd?.Count ?? 0;

                        for (int i = 0; i < dsVenda.Tables[0].Rows.Count; i++)
                        {
                            // Só vende os que não estão cancelados
                            if (dsVenda.GetRowCell<int>(i, "cancelado") == 0)
                            {
                                // VendeProdutoPDV receives only flags, so the item to sell is
                                // passed through these fields on the shared VendaPdv, which every
                                // row overwrites.
                                bsPdv.VendaPdv.CodBarra = dsVenda.GetRowCell<string>(i, "cod_barra");
                                bsPdv.VendaPdv.Qtde = dsVenda.GetRowCell<decimal>(i, "qtde");

                                var codEmbalagem = bsPdv.VendaPdv.idEmbalagem = dsVenda.GetRowCell<int>(i, "id_embalagem");
                                bsPdv.VendaPdv.idEmbPai = dsVenda.GetRowCell<int>(i, "id_embalagem_pai");

                                var codMontagem = bsPdv.VendaPdv.idMontagem = dsVenda.GetRowCell<int>(i, "cod_montagem");

                                bsPdv.VendaPdv.CodBarraEmbalagem = dsVenda.GetRowCell<string>(i, "cod_barra_embalagem");

                                bsPdv.VendaPdv.ProdMontado = bsPdv.VendaPdv.idMontagem > 0;

                                // In table mode, consumption and cover-charge complement barcodes
                                // take their unit price from the old sale; other items do not set
                                // VlrProduto here.
                                if (bsPdv.Pdv.UsaMesa && (bsPdv.Parametros.CodBarraComplConsumacao == bsPdv.VendaPdv.CodBarra || bsPdv.Parametros.CodBarraComplCouvert == bsPdv.VendaPdv.CodBarra))
                                {
                                    bsPdv.VendaPdv.VlrProduto = dsVenda.GetRowCell<decimal>(i, "vlr_unit");
                                }

                                if (bsPdv.VendaPdv.idMontagem > 0)
                                {
                                    // Skips the remaining rows of the assembly whose sale already
                                    // failed in this call. Example: assembly 7 fails on its second
                                    // row, so IdMonta becomes 7 and the rest of assembly 7 is
                                    // skipped, while rows of assembly 8 differ from IdMonta and
                                    // are still sold.
                                    if(AddedMntg && (codMontagem == IdMonta)) { continue; }
                                    else
                                    {
                                        // QtdeInfo is set only for assembly items, just before
                                        // selling them.
                                        bsPdv.VendaPdv.QtdeInfo = true;
                                        if (!bsPdv.VendaPdv.VendeProdutoPDV(false, false, false))
                                        {
                                           
                                            IdMonta = codMontagem;
                                            AddedMntg = true;

                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                TECBLO.LimpaDisplay();
                                                TECBLO.ExibirTexto("Erro ao vender um item da Montagem.\nTodos os itens já vendidos da montagem serão cancelados.");
                                            }

                                            bsPdv.ExibirTelaMsg(new List<string> { "Erro ao vender um item da montagem.\nTodos os itens já vendidos da montagem serão cancelados." });

                                            // Cancels the already sold items of the failed
                                            // assembly among the items added by this repeat.
                                            for (int it = qtdItensAntes; it < bsPdv.VendaPdv.listaProd.Count; it++)
                                            {
                                                if (codMontagem == bsPdv.VendaPdv.listaProd[it].IdMontagem)
                                                {
                                                    BsVenda.CancelarItemSistema(bsPdv.VendaPdv.listaProd[it].idCfItem, it, false, false);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (bsPdv.VendaPdv.idEmbalagem > 0)
                                {
                                    // Same skipping rule as for assemblies, keyed on the package
                                    // id.
                                    if(AddedEmb && codEmbalagem == IdEmb) { continue; }

                                    else
                                    {
                                        // Reached for a package other than the one that last
                                        // failed; clearing the flag means only the most recent
                                        // failed package is remembered.
                                        AddedEmb = false;

                                        //Verificar se os itens da embalagem esta ativo
                                        string sqlItemEmbalagem = "select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem b inner join  cad_produto_codbarra c on b.ID_PRODUTO = c.id_produto where cod_barra = '" + (bsPdv.VendaPdv.CodBarraEmbalagem ?? "").Replace("'", "''") + "'";
                                        System.Data.DataTable dtItemEmb = new System.Data.DataTable();

                                        // If the query throws, the error is shown and dtItemEmb
                                        // stays the empty table created above, so the row falls
                                        // into the "Embalagem não possui itens!" branch.
                                        try
                                        {
                                            dtItemEmb = bsPdv.dbLocal.GetDataTable(sqlItemEmbalagem);
                                        }
                                        catch (Exception ex)
                                        {
                                            bsPdv.GravarErroExibirTela(ex);
                                        }

                                        if (dtItemEmb != null && dtItemEmb.Rows.Count != 0)
                                        {
                                            var msgRepetir = "";
                                           // A true result skips selling this row and shows
                                           // msgRepetir. It also marks this package as failed so
                                           // its later rows are skipped, but nothing already sold
                                           // is cancelled.
                                           var Inativo= FNC.VerificaProdInativoEmbalagem(dtItemEmb, bsPdv.VendaPdv.CodBarraEmbalagem, out msgRepetir, false);
                                            if (Inativo==false)
                                            {
                                                if (!bsPdv.VendaPdv.VendeProdutoPDV(false, false, false))
                                                {
                                                    IdEmb = codEmbalagem;
                                                    AddedEmb = true;
                                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                                    {
                                                        TECBLO.LimpaDisplay();
                                                        TECBLO.ExibirTexto("Erro ao vender um item da embalagem.\nTodos os itens já vendidos da embalagem serão cancelados.");
                                                    }

                                                    bsPdv.ExibirTelaMsg(new List<string> { "Erro ao vender um item da embalagem.\nTodos os itens já vendidos da embalagem serão cancelados." });

                                                    // Cancels the already sold items of the failed
                                                    // package among the items added by this repeat.
                                                    for (int it = qtdItensAntes; it < bsPdv.VendaPdv.listaProd.Count; it++)
                                                    {
                                                        if (codEmbalagem == bsPdv.VendaPdv.listaProd[it].IdEmbalagem)
                                                        {
                                                            BsVenda.CancelarItemSistema(bsPdv.VendaPdv.listaProd[it].idCfItem, it, false, false);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                bsPdv.ExibirTelaMsg(new List<string> { msgRepetir + "\nItem da embalagem não encontrado." });
                                                AddedEmb = true;
                                                IdEmb = codEmbalagem;
                                            }

                                        }

                                        else
                                        {
                                            // A package without components is only reported and
                                            // not marked, so later rows of the same package are
                                            // looked up and reported again. On the reduced
                                            // keyboard the sale display is restarted first.
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                            }
                                            bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string> { "Embalagem não possui itens!" });
                                        }
                                    }

                                }
                                else
                                {
                                    // Plain items are sold directly, and a failure here neither
                                    // stops the loop nor cancels anything.
                                    bsPdv.VendaPdv.VendeProdutoPDV(false, false, false);
                                }
                            }
                            
                        }
                    }
                }
                else
                {
                    // When no past sale is chosen, the input is cleared and the window still
                    // closes with DialogResult true.
                    ucDisplayOperador.DisplayInput = "";
                    ucDisplayOperador.Focus();
                    dtgServicos.SelectedIndex = -1;
                    DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the repeat and is only written to the log, with no message on
                // screen; items sold before it remain in the sale.
                FNC.GravaLogInfo($"IniciarRepetirVenda: {ex.Message}");
            }
        }

        /// <summary>
        /// Shown when a service is blocked by training mode. On the reduced keyboard the text goes
        /// to TECBLO, the modal message waits, and then the window title is written back. In both
        /// cases the input is cleared and refocused.
        /// </summary>
        private void ExibirMsgModoTreinamentoAtivo()
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                TECBLO.ExibirTexto(
                                FNC.ReduzTexto("Opção desabilitada no modo treinamento", false),
                                "Pressione <ESC> para continuar"
                            );
                
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Opção desabilitada no modo treinamento" });
                TECBLO.ExibirTexto(txtTitulo.Text);
            }
            else
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Opção desabilitada no modo treinamento" });
            }
            ucDisplayOperador.DisplayInput = "";
            ucDisplayOperador.Focus();
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Both key-up and key-down previews are forwarded to the same GBL.PreviewKeyDown with
            // a null sender before the base handling runs.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        #region Eventos de criação da janela

        /// <summary>
        /// Runs after the window content is first drawn, so the message appears over the visible
        /// menu; focus then goes to the code input.
        /// </summary>
        private void frmOutrosServicos_ContentRendered(object sender, EventArgs e)
        {
            if ( ! exibeElsaVo )
                PDV.BL.bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<string> { "Recurso de recarga indisponível devido ao totalizador de recarga não existir no ECF." });
            ucDisplayOperador.Focus();
        }

        /// <summary>
        /// On the reduced keyboard the sale display is restarted with the trimmed terminal code.
        /// GBL.ClosingTela then receives the owner window saved on Loaded.
        /// </summary>
        private void frmOutrosServicos_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                TECBLO.IniciarVenda(PDV.BL.bsPdv.Pdv.CodPdv.Trim());
            }

            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        #endregion

        #region Eventos de controle da página

        private void frmOutrosServicos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key press on the window zeroes the main window's DescansoTela.Descanso counter,
            // and the other input handlers below do the same.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmOutrosServicos_Loaded(object sender, RoutedEventArgs e)
        {
            // Saves the current GBL.TelaOwner before making this window the owner, so Closing can
            // hand the previous one back.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmOutrosServicos;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        /// <summary>
        /// Handles keys in the code input. Tab, or Enter with empty input, moves to the grid's
        /// first row, and Esc closes with DialogResult false. Enter with text accepts only a code
        /// that is both defined in OutroServico and present in the list. Example: "2" runs Repetir
        /// Venda, "4" is defined but never listed, and "9" is not defined; both of those get "Opção
        /// inválida".
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                // On the reduced keyboard the key is echoed on the TECBLO display before it is
                // evaluated.
                GBL.ExibirDigito(ucDisplayOperador, e);
            }

            if (e.Key == System.Windows.Input.Key.Tab)
            {
                FocarGrid();
                ucDisplayOperador.txtNumberInput.Text = "";

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                DialogResult = false;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (String.IsNullOrEmpty(ucDisplayOperador.DisplayInput))
                {
                    FocarGrid();
                    ucDisplayOperador.txtNumberInput.Text = "";

                    e.Handled = true;
                }
                else
                {
                    Int32 codigo = ConvertType.ToInt32(ucDisplayOperador.DisplayInput);
                    // Listed but disabled entries pass this test and get "Opção desabilitada" from
                    // SelecionarOpcao instead.
                    if (Enum.IsDefined(typeof(OutroServico), codigo) && _outrosServicos.Find(o => o.id.Equals(codigo)) != null)
                    {
                        SelecionarOpcao(codigo);
                    }
                    else
                    {
                        if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                            PDV.BL.bsPdv.TECBLO.ExibirTexto("Opção inválida", FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true));
                            GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida." });
                            var TextoDisplayTop = FNC.ReduzTexto(ucDisplayOperador.txtDisplayTop.Text, true) + " ";
                            PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                            PDV.BL.bsPdv.TECBLO.ExibirTexto(TextoDisplayTop);
                        }
                        else
                        {
                            GBL.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_PDV, new List<String> { "Opção inválida." });
                        }

                        ucDisplayOperador.DisplayInput = String.Empty;
                        ucDisplayOperador.Focus();
                    }

                    e.Handled = true;
                }
            }
        }

        private void ucDisplayOperador_GotFocus(object sender, RoutedEventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                // Refreshes the second TECBLO line with the title prefix and the current input
                // whenever the input gets focus.
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.ExibirTexto(titulo + ucDisplayOperador.txtDisplayInput.Text);
            }
        }

        private void dtgServicos_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab and Esc return to the code input and clear the selection, and Enter runs the
            // selected row's code. Up and Down move the selection one row, keeping the current
            // cell on the first column; they are checked after the Enter branch as a separate if.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Tab)
            {
                ucDisplayOperador.Focus();
                dtgServicos.SelectedIndex = -1;

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                ucDisplayOperador.Focus();
                dtgServicos.SelectedIndex = -1;

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (dtgServicos.Items.Count > 0)
                {
                    _servicoSelecionado = dtgServicos.SelectedValue as OutrosServicos;
                    // The chosen code is also written to the display input so the operator sees
                    // it.
                    ucDisplayOperador.DisplayInput = _servicoSelecionado.id.AsString();

                    #region Tratamento do Clique no Enter
                    if (Enum.IsDefined(typeof(OutroServico), _servicoSelecionado.id))
                    {
                        SelecionarOpcao(_servicoSelecionado.id);
                    }
                    #endregion

                    // DialogResult is still null when the handler neither closed the window nor
                    // set a result, for example on a disabled option or a refused voucher. The
                    // menu is then reset for another choice.
                    if (!DialogResult.HasValue) //Cancelou a operação e retornou para esta tela
                    {
                        ucDisplayOperador.Focus();
                        ucDisplayOperador.DisplayInput = "";
                        dtgServicos.SelectedIndex = -1;
                    }
                }

                e.Handled = true;
            }

            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaCima.Value))
            {
                // Moves up when a row above exists. Otherwise, including when nothing is selected
                // (index -1), the first row is selected.
                if (dtgServicos.SelectedIndex > 0)
                {
                    dtgServicos.Focus();
                    Keyboard.Focus(dtgServicos);
                    dtgServicos.SelectedItem = dtgServicos.Items[dtgServicos.SelectedIndex - 1];
                    dtgServicos.ScrollIntoView(dtgServicos.SelectedItem);

                    dtgServicos.CurrentCell = new DataGridCellInfo(
                        dtgServicos.Items[dtgServicos.SelectedIndex],
                        dtgServicos.Columns[0]);

                    e.Handled = true;
                }
                else
                {
                    dtgServicos.Focus();
                    Keyboard.Focus(dtgServicos);
                    dtgServicos.SelectedItem = dtgServicos.Items[0];
                    dtgServicos.ScrollIntoView(dtgServicos.SelectedItem);

                    dtgServicos.CurrentCell = new DataGridCellInfo(
                        dtgServicos.Items[dtgServicos.SelectedIndex],
                        dtgServicos.Columns[0]);

                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Moves down while a next row exists. Example with four rows: from index 3, 4 > 4
                // is false and the else branch re-selects row 3, so the selection stops at the
                // last row; from index -1, 4 > 0 is true and row 0 is selected.
                if (dtgServicos.Items.Count > dtgServicos.SelectedIndex + 1)
                {
                    dtgServicos.Focus();
                    Keyboard.Focus(dtgServicos);
                    dtgServicos.SelectedItem = dtgServicos.Items[dtgServicos.SelectedIndex + 1];
                    dtgServicos.ScrollIntoView(dtgServicos.SelectedItem);

                    dtgServicos.CurrentCell = new DataGridCellInfo(
                        dtgServicos.Items[dtgServicos.SelectedIndex],
                        dtgServicos.Columns[0]);

                    e.Handled = true;
                }
                else
                {
                    dtgServicos.Focus();
                    Keyboard.Focus(dtgServicos);
                    dtgServicos.SelectedItem = dtgServicos.Items[dtgServicos.SelectedIndex];
                    dtgServicos.ScrollIntoView(dtgServicos.SelectedItem);

                    dtgServicos.CurrentCell = new DataGridCellInfo(
                        dtgServicos.Items[dtgServicos.SelectedIndex],
                        dtgServicos.Columns[0]);

                    e.Handled = true;
                }
            }
        }

        private void dtgServicos_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Because the grid is bound to _outrosServicos, the selected index reads the entry
            // directly; the reduced keyboard shows it as code and caption, e.g. "5 Vale Troca".
            // Any typed code is then cleared, so a typed code and a grid selection are not pending
            // at the same time.
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (dtgServicos.SelectedIndex >= 0)
                {
                    PDV.BL.bsPdv.TECBLO.LimparLinha(2);
                    PDV.BL.bsPdv.TECBLO.ExibirTexto(_outrosServicos[this.dtgServicos.SelectedIndex].id.ToString() + " " 
                                                        + _outrosServicos[this.dtgServicos.SelectedIndex].descricao);
                }
            }

            ucDisplayOperador.txtDisplayInput.Text = "";
            ucDisplayOperador.DisplayInput = "";
        }

        private void dtgServicos_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Digits typed while the grid has focus are moved to the code input: the selection is
            // cleared, the character is appended, and the caret is put at the end. Other text is
            // swallowed, and a "-" is swallowed too even when the number check accepts it.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Text.IsNumber())
            {
                if (e.Text.Equals("-"))
                {
                    e.Handled = true;
                    return;
                }

                dtgServicos.SelectedIndex = -1;
                ucDisplayOperador.txtDisplayInput.Text += e.Text;
                ucDisplayOperador.Focus();
                ucDisplayOperador.txtDisplayInput.SelectionStart = ucDisplayOperador.txtDisplayInput.Text.Length;
            }
            else
                e.Handled = true;
        }

        private void ucDisplayOperador_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the input focuses it and clears the grid selection, so the typed code is
            // the only pending choice.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            ucDisplayOperador.Focus();
            dtgServicos.SelectedIndex = -1;
        }

        private void frmOutrosServicos_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        #endregion
    }
}
