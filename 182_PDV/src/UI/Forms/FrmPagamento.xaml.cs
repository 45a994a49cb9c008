/*
 * Drives the payment screen of a point-of-sale sale. The constructor fills the header labels from
 * the shared bsPdv.VendaPdv sale, and once the content renders the payment starts and focus moves
 * to the operator display. CarregaPagamento runs one of two flows: for negative payment types, the
 * sale-discount flow; for others, it imports the order's payment forms one by one and records each
 * accepted form through AddForma, which changes the sale totals before recalculating. The
 * AtualizarListView overloads all feed one method that rebuilds the totals list from a
 * VisualListaPgto, built from the current totals or from a preview with a pending form added. Sale
 * data is read from and written to static bsPdv members, so every method here works on the same
 * sale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.TEF.Classes;
using Draberix.Framework.Core;
using Draberix.Framework.Windows.Management;
using Draberix.Security;
using Draberix.Serialization;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Enumerados;
using PDV.DL.Tabelas;
using PDV.UI.Forms.ModeloVisual;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Tela de Pagamentos
    /// </summary>
    public partial class FrmPagamento : Window
    {
        #region "Variveis"
        /// <summary>
        /// Id of the payment form passed to the constructor; it is assigned after the event
        /// handlers are attached, and it is already set when ContentRendered starts the payment.
        /// </summary>
        public int IdFormaPgto { get; set; }
        private decimal vlrPrecoTotalItem;
        private bool _semCondicao = false;
        public TransacaoTEF transacaoTEF;
        public Window TelaOwnerFocus;
        private PDV.BL._CondPgto CondPgto = new PDV.BL._CondPgto();
        /// <summary>
        /// Rows bound to lstTotalizacao; AtualizarListView replaces the whole list on each call
        /// instead of editing it.
        /// </summary>
        List<ListViewItemModel> lstItemModels = new List<ListViewItemModel>();
        /// <summary>
        /// Created once in the constructor against bsPdv.dbLocal, with bsPdv.TrataErro as its error
        /// handler.
        /// </summary>
        private BsLancFinanceiro bsLancFinanceiro;
        private bool _continuar;
        private bool _abriuCcd;
        private List<MdVendedorComissao> VendedorList = new List<MdVendedorComissao>();
        private bool realizandoPagamentoLocal = false;
        private bool insideDisplayInput_KeyDown = false;
        private string caixaLivre = "** CAIXA LIVRE **";
        #endregion


        #region "Variáveis Pedido"
        /// <summary>
        /// Index of the order payment entry being imported; CarregaPagamento uses this public field
        /// as its loop counter, so its value stays readable outside the method during and after the
        /// loop.
        /// </summary>
        public int _contaFormaPgtoPedido = 0;
        /// <summary>
        /// When true, a failed import with money already paid offers renegotiation or cancellation;
        /// CarregaPagamento clears it once renegotiation is granted.
        /// </summary>
        public bool exibeFormasPedido = false;
        public bool formasPedidoRenegociada = false;
        public MdCondicaoPgto condPgto = new MdCondicaoPgto(0);
        public List<cad_administradora> listaAdmin = new List<cad_administradora>();
        public decimal vlrAcrescimoForma = 0;
        public cad_forma_pgto cadFormaPagto = new cad_forma_pgto();
        #endregion
        #region "Construtores"

        public FrmPagamento(int idFormaPgto)
        {
            // InitializeComponent must run first, since every later line touches controls it
            // creates.
            InitializeComponent();
            lstTotalizacao.Items.Clear();
            ucDisplayOperador.DisplayTopRight = "";
            ucDisplayOperador.DisplayInput = "";
            SetaVersao_UI();
            ucConexaoServidor.Atualizar();
            // Hidden here, then SetaGridHoraOperVenda_UI shows time and sale again; the operator
            // label becomes visible only when the PDV uses an ECF.
            txtHora.Visibility = Visibility.Hidden;
            txtVenda.Visibility = Visibility.Hidden;
            txtOper.Visibility = Visibility.Hidden;
            SetaGridHoraOperVenda_UI();
            // Seller and customer default to empty strings, which make the setters below hide
            // their labels when the sale has none.
            var clente = "";
            var vendedor = "";
            if (PDV.BL.bsPdv.VendaPdv.Vendedor != null) { vendedor = PDV.BL.bsPdv.VendaPdv.Vendedor.Nome; }
            if (PDV.BL.bsPdv.VendaPdv.cadClienteVenda != null) { clente = PDV.BL.bsPdv.VendaPdv.cadClienteVenda.Nome; }
            SetaVendedor_UI(vendedor);
            SetaCliente_UI(clente);
            // Plugs this window's SetaDisplayTL into the shared FNC hook, so other code can write
            // to this display; each new FrmPagamento overwrites the previous assignment.
            FNC.SetaFrmPagamentoDisplayTL_UI = this.SetaDisplayTL;
            this.KeyDown += frmPagamento_KeyDown;
            this.Loaded += frmPagamento_Loaded;
            bsLancFinanceiro = new BsLancFinanceiro(bsPdv.dbLocal, bsPdv.TrataErro, -1, -1);
            // Payment starts on ContentRendered, not in the constructor, so the window is drawn
            // before IniciarPagamento runs.
            this.ContentRendered += FrmPagamento_ContentRendered;
            this.IdFormaPgto = idFormaPgto;
        }

        /// <summary>
        /// Fires after the window first draws its content; it starts the payment flow, then gives
        /// keyboard focus back to the operator display so key input reaches it.
        /// </summary>
        private void FrmPagamento_ContentRendered(object sender, EventArgs e)
        {
            this.IniciarPagamento();
            this.ucDisplayOperador.Focus();
        }

        #endregion

        #region "Métodos"
        /// <summary>
        /// Seta a versão do sistema
        /// </summary>
        public void SetaVersao_UI()
        {
            txbVersao.Text = "v" + PDV.BL.bsPdv.AssFileVersion;
        }

        /// <summary>
        /// Seta o nome do cliente
        /// </summary>
        /// <param name="nome"></param>
        public void SetaCliente_UI(string nome)
        {
            bool b = !String.IsNullOrEmpty(nome);
            if (!b)
            {
                txbCliente.Visibility = Visibility.Hidden;
                txbNomeCliente.Visibility = Visibility.Hidden;
            }
            else
            {
                txbCliente.Visibility = Visibility.Visible;
                txbNomeCliente.Visibility = Visibility.Visible;
            }
            // Names shorter than 25 characters show unchanged; longer ones are cut with
            // Truncate(22) and end with "...".
            txbNomeCliente.Text = nome.IsNotNullOrEmpty() ? (nome.Length < 25 ? nome : nome.Truncate(22) + "...") : "";
            GBL.Repaint(this);
        }

        /// <summary>
        /// Seta o nome do vendedor
        /// </summary>
        /// <param name="nome"></param>
        public void SetaVendedor_UI(string nome)
        {
            // Same display rule as the customer name; the visibility is computed once and applied
            // to both seller labels.
            txbNomeVendedor.Text = nome.IsNotNullOrEmpty() ? (nome.Length < 25 ? nome : nome.Truncate(22) + "...") : "";
            Visibility b = !String.IsNullOrEmpty(nome) ? Visibility.Visible : Visibility.Hidden;
            txbVendedor.Visibility = b;
            txbNomeVendedor.Visibility = b;
            GBL.Repaint(this);
        }
        /// <summary>
        /// Seta o grid da Hora , Operador e Venda
        /// </summary>
        public void SetaGridHoraOperVenda_UI()
        {
            // Without UsaEcf the operator label keeps the Hidden state set in the constructor.
            if (PDV.BL.bsPdv.Pdv.UsaEcf)
                txtOper.Visibility = Visibility.Visible;

            txtVenda.Visibility = Visibility.Visible;
            txtHora.Visibility = Visibility.Visible;

            txtHora.Text = "Hora: " + PDV.BL.bsPdv.VendaPdv.datahora_emissao_cupom.ToShortTimeString();
            // The operator label is filled from the sale's coo value.
            txtOper.Text = "Operador: " + PDV.BL.bsPdv.VendaPdv.coo.ToString();
            txtVenda.Text = "Venda: " + PDV.BL.bsPdv.VendaPdv.NumeroVenda;
        }
        /// <summary>
        /// Seta mensagem todo display terminal
        /// </summary>
        /// <param name="mensagem"></param>
        public void SetaDisplayTL(object mensagem)
        {
            // Accepts any object; ConvertTo<string> turns it into text, which is upper-cased
            // before display.
            this.ucDisplayOperador.txtDisplayTop.Text = mensagem.ConvertTo<string>().ToUpper();
            // Clearing the input and right-hand fields leaves only the top message on the display.
            this.ucDisplayOperador.txtDisplayInput.Text = "";
            this.ucDisplayOperador.txtDisplayBottomRight.Text = "";
            this.ucDisplayOperador.DisplayTopRight = "";
            GBL.Repaint(this);
        }

        /// <summary>
        /// Handles one payment action, and only while Pagar is at least Pago. A negative
        /// tipoPagamento runs the sale-discount flow; any other value imports the order's payment
        /// forms through ImportaDadosForma and records each one with AddForma. Errors are logged as
        /// warnings and not rethrown, so the shared sale totals may be left partly updated.
        /// </summary>
        private void CarregaPagamento(int tipoPagamento)
        {
            try
            {

                if (bsPdv.VendaPdv.Valores.Pagar >= bsPdv.VendaPdv.Valores.Pago)
                {
                    // Any negative type, -99 included, selects the discount flow, which starts
                    // only if GBL.PermiteEditarVenda allows applying a discount.
                    if (tipoPagamento == -99 || tipoPagamento < 0)
                    {
                        if (GBL.PermiteEditarVenda(TipoAcaoOperador.Aplicacao_desconto))
                        {
                            // With DescontoSenha at zero, the operator's own PermiteAplicaDesconto
                            // flag decides: 1 applies the discount directly, and any other value
                            // falls back to the permission screen. A nonzero DescontoSenha always
                            // goes through the permission screen.
                            if (bsPdv.Parametros.DescontoSenha == 0)
                            {
                                if (bsPdv.OperadorCaixa.PermiteAplicaDesconto == 1)
                                {
                                    if (BsVenda.DescontoCupom())
                                    {
                                        // CalculaPagamento(false) runs only when DescontoCupom
                                        // left a positive Desconto2; the remaining amount is sent
                                        // to TECBLO either way.
                                        if (bsPdv.VendaPdv.Valores.Desconto2 > 0)
                                        {
                                            CalculaPagamento(false);
                                        }

                                        bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                                    }
                                }
                                else
                                {
                                    if (bsPdv.ExibirTelaPermissaoOperador("Desconto venda", TipoAcessoOperador.permite_aplica_desconto, true, true))
                                    {
                                        if (BsVenda.DescontoCupom())
                                        {
                                            if (bsPdv.VendaPdv.Valores.Desconto2 > 0)
                                            {
                                                CalculaPagamento(false);
                                            }

                                            bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                                        }
                                    }
                                    else
                                    {
                                        // If permission is refused, only the reduced keyboard gets
                                        // the next-payment message, with the remaining amount
                                        // unchanged.
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                                        }
                                    }
                                }
                            }
                            else if (bsPdv.ExibirTelaPermissaoOperador("Desconto venda", TipoAcessoOperador.permite_aplica_desconto, true, true))
                            {
                                if (BsVenda.DescontoCupom())
                                {
                                    if (bsPdv.VendaPdv.Valores.Desconto2 > 0)
                                    {
                                        CalculaPagamento(false);
                                    }

                                    bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                                }
                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                                }
                            }
                        }
                    }
                    else
                    {
                        _contaFormaPgtoPedido = 0;
                        // With a non-empty listaDadosFormaImp and VlrFormasPedidosOk true, the
                        // loop runs once per entry, so three entries give three passes; otherwise
                        // it runs exactly once. The bound is evaluated again before every pass.
                        for (_contaFormaPgtoPedido = 0; _contaFormaPgtoPedido < (!bsPdv.listaDadosFormaImp.IsNullOrEmpty() ? (bsPdv.VlrFormasPedidosOk ? bsPdv.listaDadosFormaImp.Count : 1) : 1); _contaFormaPgtoPedido++)
                        {
                            // A renegotiated order with several forms stops after the first pass,
                            // so only one form is imported.
                            if (bsPdv.VendaPdv.FormasPedidoRenegociada && bsPdv.listaDadosFormaImp.Count > 1 && _contaFormaPgtoPedido > 0)
                            {
                                break;
                            }

                            // Fresh objects on each pass, so a form that fails to import carries
                            // nothing over from the previous pass.
                            BsFormaPgto bsFormaPgto = new BsFormaPgto();
                            BsCondPgto bsCondPgto = new BsCondPgto();
                            MdCondicaoPgto cond = new MdCondicaoPgto(0);
                            // ImportaDadosForma fills bsFormaPgto by ref and the condition through
                            // out; a false result sends control to the renegotiate-or-cancel
                            // branch below.
                            if (ImportaDadosForma(ref bsFormaPgto, tipoPagamento, out cond))
                            {
                                bsCondPgto.CondicaoPagto = cond;
                                // A zero or negative ValorPago records nothing; the reduced
                                // keyboard shows the remaining-amount text and focus returns to
                                // the display.
                                if (bsFormaPgto._FormaPGTO.ValorPago > 0)
                                {
                                    AddForma(bsFormaPgto, bsCondPgto);
                                    // For a return sale whose return form code appears exactly
                                    // once among the payments, any remaining amount triggers a
                                    // recursive call with the same type to collect the rest.
                                    if (bsPdv.VendaPdv.Devolucao.Codigo > 0 && bsPdv.VendaPdv.FormasList.Count(p => p.CodForma == bsPdv.VendaPdv.Devolucao.CodFormaOperacao) == 1)
                                    {
                                        if (bsPdv.VendaPdv.Valores.Restante > 0)
                                        {
                                            CarregaPagamento(tipoPagamento);
                                        }
                                    }
                                }
                                else
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.PgtoRestante);
                                    }
                                    ucDisplayOperador.Focus();
                                }
                            }
                            else
                            {
                                // Reached when the import fails. With money already paid and the
                                // order's forms on show, the operator may renegotiate; if not, the
                                // operator is asked to cancel what was paid.
                                if (bsPdv.VendaPdv.Valores.Pago != 0 && exibeFormasPedido)
                                {
                                    // The permission screen appears only when AlterLancFinPedido
                                    // is 1; any other value counts as refusal and goes straight to
                                    // the cancel question.
                                    if (bsPdv.Parametros.AlterLancFinPedido == 1 ? GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.CodPedido, "Renegociar formas de pagamento do pedido", TipoAcessoOperador.permite_renegociar_pedido, true) : false)
                                    {
                                        // Granting renegotiation clears exibeFormasPedido and
                                        // flags the sale without leaving the loop, so any further
                                        // pass meets the renegotiation check above.
                                        exibeFormasPedido = false;
                                        bsPdv.VendaPdv.FormasPedidoRenegociada = true;
                                    }
                                    else
                                    {
                                        var msg = "Confirma o cancelamento dos pagamentos informados?";
                                        // The message mentions TEF when any recorded payment
                                        // carries a TransacaoTef.
                                        bool ePagtoTef = (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1);
                                        if (ePagtoTef)
                                            msg = "Confirma o cancelamento dos pagamentos e transações TEF informados?";

                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.LimpaDisplay();
                                            bsPdv.TECBLO.MsgConfirmacao();
                                        }



                                        // On confirmation, TEF payments are reversed before
                                        // recorded payments are removed, and the loop ends
                                        // whichever path was taken.
                                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, msg))
                                        {
                                            if (ePagtoTef)
                                            {
                                                // If the first reversal fails, the operator gets one
                                                // retry; payments are removed only if that retry
                                                // succeeds, and otherwise they stay recorded.
                                                if (!FNC.EstornarTransTef())
                                                {
                                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                                    {
                                                        bsPdv.TECBLO.LimpaDisplay();
                                                        bsPdv.TECBLO.MsgConfirmacao();
                                                    }
                                                    if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja tentar novamente?"))
                                                    {
                                                        if (FNC.EstornarTransTef())
                                                        {
                                                            RemoverPgtoRealizado();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Payments are removed on this path when the
                                                    // first reversal attempt succeeds.
                                                    RemoverPgtoRealizado();
                                                }
                                            }
                                            else
                                            {
                                                RemoverPgtoRealizado();
                                            }
                                            break;

                                        }
                                        else
                                        {
                                            // Declining cancels out the loop's increment, so the
                                            // next pass imports the same entry again.
                                            _contaFormaPgtoPedido--;
                                        }
                                    }
                                }
                                else
                                {
                                    // From here on every path leaves the loop; a non-empty import
                                    // list also clears the payments already recorded.
                                    if (exibeFormasPedido)
                                    {
                                        break;
                                    }
                                    if (!bsPdv.listaDadosFormaImp.IsNullOrEmpty())
                                    {
                                        if (bsPdv.listaDadosFormaImp.Count > 0)
                                        {
                                            RemoverPgtoRealizado();
                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Logged, not rethrown: the caller keeps running with whatever totals were changed
                // before the failure.
                FNC.GravaLogAviso("Erro na função FrmPagamento.CarregaPagamento. " + (exc != null ? exc.ToString() : null));
            }
        }
        /// <summary>
        /// Records one imported payment form in the shared sale, only when
        /// FNC.VerificaFormaPgtoCartaoPromocao accepts its form code; otherwise the form is dropped
        /// with no message.
        /// </summary>
        private void AddForma(BsFormaPgto bsFormaPgto, BsCondPgto bsCondPgto)
        {
            try
            {
                if (FNC.VerificaFormaPgtoCartaoPromocao(bsFormaPgto._FormaPGTO.CodForma))
                {
                    var cndPgto = bsCondPgto.CondicaoPagto;
                    // The amount is converted to two decimals under the SYS_REGRA_IAT rule before
                    // it is stored and summed, so FormasList and Pago hold the same value.
                    bsFormaPgto._FormaPGTO.ValorPago = BsConversao.ConverteValor(bsFormaPgto._FormaPGTO.ValorPago, 2, bsPdv.SYS_REGRA_IAT);
                    bsFormaPgto._FormaPGTO.CondPagto = cndPgto;
                    bsFormaPgto._FormaPGTO.DataHoraEmissao = FNC.RetornaDataHoraSistema();
                    bsPdv.VendaPdv.FormasList.Add(bsFormaPgto._FormaPGTO);
                    bsPdv.VendaPdv.Valores.Pago += bsFormaPgto._FormaPGTO.ValorPago;
                    // Fee and surcharge are added together: VlrTaxa 1.50 plus VlrAcrescimo 0.50
                    // raise Acrescimo by 2.00. The condition's discount goes into Desconto.
                    bsPdv.VendaPdv.Valores.Acrescimo += BsConversao.ConverteValor(cndPgto.VlrTaxa + cndPgto.VlrAcrescimo, 2, bsPdv.SYS_REGRA_IAT);
                    bsPdv.VendaPdv.Valores.Desconto += BsConversao.ConverteValor(cndPgto.VlrDesconto, 2, bsPdv.SYS_REGRA_IAT);

                    // CalculaPagamento runs after all totals are updated, so it sees the new form;
                    // the remaining amount goes to the reduced keyboard only if it is still
                    // positive.
                    CalculaPagamento(true);
                    if (bsPdv.VendaPdv.Valores.Restante > 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure after the Add leaves the form in FormasList even when the totals were
                // not all updated.
                FNC.GravaLogAviso("Erro na função FrmPagamento.AddForma. " + (exc != null ? exc.ToString() : null));
            }
        }


        /// <summary>
        /// Redraws from the current sale totals with no promotion messages, treating the service
        /// fee as part of Acrescimo2.
        /// </summary>
        private void AtualizarListView()
        {
            AtualizarListView(new List<string>(), false);
        }

        /// <summary>
        /// Builds the display data from the shared sale totals; addForma decides how the service
        /// fee is split out of Acrescimo2, and both paths give the same total and the same shown
        /// surcharge. Example: subtotal 100, Acrescimo2 5, TaxaServico 2, Desconto2 10. With
        /// addForma the surcharge is 3 and the total is 100+3+2-10 = 95; without it the total is
        /// 100+5-10 = 95 and the shown surcharge is 5-2 = 3.
        /// </summary>
        private void AtualizarListView(List<string> msgPromo, bool addForma)
        {
            decimal vlrSubTotal = bsPdv.VendaPdv.vlr_subtotal;
            decimal vlrTotalDesconto = bsPdv.VendaPdv.Valores.Desconto2;
            decimal vlrTotalAcrescimo = addForma ? (bsPdv.VendaPdv.Valores.Acrescimo2 - bsPdv.VendaPdv.Valores.TaxaServico) : bsPdv.VendaPdv.Valores.Acrescimo2;
            decimal vlrTroco = bsPdv.VendaPdv.Valores.Troco;
            decimal vlrPago = bsPdv.VendaPdv.Valores.Pago;
            decimal vlrTaxaServico = bsPdv.VendaPdv.Valores.TaxaServico;
            decimal vlrTotal = addForma ? bsPdv.VendaPdv.vlr_subtotal + vlrTotalAcrescimo + vlrTaxaServico - bsPdv.VendaPdv.Valores.Desconto2 : bsPdv.VendaPdv.vlr_subtotal + vlrTotalAcrescimo - bsPdv.VendaPdv.Valores.Desconto2;

            VisualListaPgto DadosLst = new VisualListaPgto();
            DadosLst.vlrSubTotal = vlrSubTotal;
            DadosLst.vlrTotalDesconto = vlrTotalDesconto;
            DadosLst.vlrTotalAcrescimo = (addForma) ? (vlrTotalAcrescimo) : (vlrTotalAcrescimo - vlrTaxaServico);
            DadosLst.vlrTroco = vlrTroco;
            DadosLst.vlrPago = vlrPago;
            DadosLst.vlrTotal = vlrTotal;
            DadosLst.msgPromo = msgPromo;
            DadosLst.vlrTaxaServico = vlrTaxaServico;
            AtualizarListView(DadosLst);
        }

        /// <summary>
        /// Previews the totals as if oForma with condicao were added, without changing VendaPdv.
        /// The condition's discount, fee and surcharge and the form's ValorPago are added on top of
        /// the current values; msgPromo stays null, so no promotion rows appear.
        /// </summary>
        private void AtualizarListView(BsFormaPgto oForma, MdCondicaoPgto condicao)
        {
            decimal vlrSubTotal = bsPdv.VendaPdv.vlr_subtotal;
            decimal vlrTotalDesconto = bsPdv.VendaPdv.Valores.Desconto2 + BsConversao.ConverteValor(condicao.VlrDesconto, 2, bsPdv.SYS_REGRA_IAT);
            decimal vlrTotalAcrescimo = bsPdv.VendaPdv.Valores.Acrescimo + BsConversao.ConverteValor(condicao.VlrTaxa + condicao.VlrAcrescimo, 2, bsPdv.SYS_REGRA_IAT);
            decimal vlrTroco = bsPdv.VendaPdv.Valores.Troco;
            decimal vlrPago = bsPdv.VendaPdv.Valores.Pago + oForma._FormaPGTO.ValorPago;
            decimal vlrTaxaServico = bsPdv.VendaPdv.Valores.TaxaServico;
            // No separate service fee is added to this total; the surcharge shown below subtracts
            // the fee from Valores.Acrescimo plus the condition's charges.
            decimal vlrTotal = bsPdv.VendaPdv.vlr_subtotal + vlrTotalAcrescimo - vlrTotalDesconto;

            VisualListaPgto DadosLst = new VisualListaPgto();
            DadosLst.vlrSubTotal = vlrSubTotal;
            DadosLst.vlrTotalDesconto = vlrTotalDesconto;
            DadosLst.vlrTotalAcrescimo = (vlrTotalAcrescimo - vlrTaxaServico);
            DadosLst.vlrTroco = vlrTroco;
            DadosLst.vlrPago = vlrPago;
            DadosLst.vlrTotal = vlrTotal;
            DadosLst.vlrTaxaServico = vlrTaxaServico;
            AtualizarListView(DadosLst);
        }

        /// <summary>
        /// Rebuilds every row of lstTotalizacao from lst and the sale's FormasList, in a fixed
        /// order: SUBTOTAL; optional DESCONTO, ACRÉSCIMO and TAXA DE SERVIÇO; TOTAL; one row per
        /// payment form; then SOMA, TROCO and the promotion messages.
        /// </summary>
        private void AtualizarListView(VisualListaPgto lst)
        {
            // Detaching ItemsSource and binding a new list at the end makes the ListView show the
            // new rows; the old list is discarded, not edited.
            this.lstTotalizacao.ItemsSource = null;
            this.lstItemModels = new List<ListViewItemModel>();

            var itemSubTotal = new ListViewItemModel { IsFontWeightBold = true };
            this.lstItemModels.Add(itemSubTotal);
            itemSubTotal.Title1 = "SUBTOTAL";
            itemSubTotal.Title2 = "";
            itemSubTotal.Title3 = "R$";
            // Amounts are rounded to two places away from zero before formatting, so 12.345 shows
            // as 12.35.
            decimal nums = lst.vlrSubTotal.ToDecimal(2, RoundingRule.AwayFromZero);
            itemSubTotal.Title4 = nums.ToString("#,###,##0.00");
            // Optional rows appear only for positive amounts; zero or negative values leave them
            // out.
            if (lst.vlrTotalDesconto > 0)
            {
                var itemDesconto = new ListViewItemModel();
                itemDesconto.Title1 = "DESCONTO";
                itemDesconto.Title2 = "";
                itemDesconto.Title3 = "R$";
                decimal nums2 = lst.vlrTotalDesconto.ToDecimal(2, RoundingRule.AwayFromZero);
                itemDesconto.Title4 = "- " + nums2.ToString("###,###,##0.00");

                this.lstItemModels.Add(itemDesconto);
            }

            if (lst.vlrTotalAcrescimo > 0)
            {
                var itemAcrescimo = new ListViewItemModel();
                itemAcrescimo.Title1 = "ACRÉSCIMO";
                itemAcrescimo.Title2 = "";
                itemAcrescimo.Title3 = "R$";
                decimal nums3 = lst.vlrTotalAcrescimo.ToDecimal(2, RoundingRule.AwayFromZero);
                itemAcrescimo.Title4 = "+ " + nums3.ToString("###,###,##0.00");

                this.lstItemModels.Add(itemAcrescimo);
            }
            if (lst.vlrTaxaServico > 0)
            {
                var itemTxServ = new ListViewItemModel();
                itemTxServ.Title1 = "TAXA DE SERVIÇO";
                itemTxServ.Title2 = "";
                itemTxServ.Title3 = "R$";
                decimal nums4 = lst.vlrTaxaServico.ToDecimal(2, RoundingRule.AwayFromZero);
                itemTxServ.Title4 = "+ " + nums4.ToString("###,###,##0.00");

                this.lstItemModels.Add(itemTxServ);
            }

            // TOTAL appears only when at least one of discount, surcharge, paid amount or service
            // fee is positive.
            if ((lst.vlrTotalDesconto > 0 || lst.vlrTotalAcrescimo > 0 || lst.vlrPago > 0) || lst.vlrTaxaServico > 0)
            {
                var itemTotal = new ListViewItemModel { EnabledTopTrace = true, IsFontWeightBold = true };
                this.lstItemModels.Add(itemTotal);
                itemTotal.Title1 = "TOTAL";
                itemTotal.Title2 = "";
                itemTotal.Title3 = "R$";
                decimal nums5 = lst.vlrTotal.ToDecimal(2, RoundingRule.AwayFromZero);
                itemTotal.Title4 = nums5.ToString("###,###,##0.00");
            }

            // Payment rows come straight from FormasList, not from lst, so even the preview
            // overload lists only forms already recorded.
            for (int i = 0; i < bsPdv.VendaPdv.FormasList.Count; i++)
            {
                var item = bsPdv.VendaPdv.FormasList[i];
                var itemForma = new ListViewItemModel();
                // Descriptions of 15 to 17 characters have each space widened to five spaces;
                // shorter or longer ones show unchanged.
                itemForma.Title1 = (item.Descricao.Length > 14 && item.Descricao.Length < 18) ? item.Descricao.Replace(" ", "     ") : item.Descricao;
                itemForma.Title2 = item.CondPagto.Descricao;
                itemForma.Title3 = "R$";
                // ValorPago is formatted with ToDecimalFormat(2) instead of the rounding used for
                // the totals.
                itemForma.Title4 = item.ValorPago.ToDecimalFormat(2);

                this.lstItemModels.Add(itemForma);
            }

            // SOMA shows lst.vlrPago, which in the preview already includes the pending form.
            if (lst.vlrPago > 0)
            {
                var itemPago = new ListViewItemModel { EnabledTopTrace = false, IsFontWeightBold = true };

                this.lstItemModels.Add(itemPago);
                itemPago.Title1 = "SOMA";
                itemPago.Title2 = "";
                itemPago.Title3 = "R$";
                decimal nums6 = lst.vlrPago.ToDecimal(2, RoundingRule.AwayFromZero);
                itemPago.Title4 = nums6.ToString("###,###,##0.00");
            }

            if (lst.vlrTroco > 0)
            {
                var itemTroco = new ListViewItemModel();
                itemTroco.Title1 = "TROCO";
                itemTroco.Title2 = "";
                itemTroco.Title3 = "R$";
                decimal nums7 = lst.vlrTroco.ToDecimal(2, RoundingRule.AwayFromZero);
                itemTroco.Title4 = nums7.ToString("###,###,##0.00");

                this.lstItemModels.Add(itemTroco);
            }

            // A separator row with a top trace comes before the messages; each message row uses
            // only its first column.
            if (lst.msgPromo != null && lst.msgPromo.Count > 0)
            {
                bool semPromocao = true;
                var itemPromocao = new ListViewItemModel();
                itemPromocao.EnabledTopTrace = true;
                this.lstItemModels.Add(itemPromocao);
                for (int k = 0; k < lst.msgPromo.Count; k++)
                {
                    var item = new ListViewItemModel();
                    item.EnableC2 = false;
                    item.EnableC3 = false;
                    item.EnableC4 = false;

                    item.Title1 = lst.msgPromo[k];

                    this.lstItemModels.Add(item);
                    if (item.Title1.IsNotNullOrEmpty())
                        semPromocao = false;
                }
                // If every message is empty and nothing has been paid, the separator's trace is
                // turned off.
                if (semPromocao && lst.vlrPago <= 0)
                    itemPromocao.EnabledTopTrace = false;
            }

            this.lstTotalizacao.ItemsSource = this.lstItemModels;
        }

        #endregion

        #region "Struct"

        /// <summary>
        /// Carries the figures one AtualizarListView call displays; msgPromo defaults to null,
        /// which skips the promotion block.
        /// </summary>
        public class VisualListaPgto
        {
            public decimal vlrSubTotal = 0.0m;
            public decimal vlrTotalDesconto = 0.0m;
            public decimal vlrTotalAcrescimo = 0.0m;
            public decimal vlrTroco = 0.0m;
            public decimal vlrPago = 0.0m;
            public decimal vlrTotal = 0.0m;
            public List<String> msgPromo = null;
            public bool isFocus = false;
            public decimal vlrTaxaServico = 0;
        }

        #endregion

    }
}
