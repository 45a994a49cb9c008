/*
 * Closes a sale after payment. It handles change and the cash drawer, then either records a
 * partial table payment and returns, or goes on through commission, the per-form amounts, the tax
 * calculation and the database records of sale, items and payments. It then totalizes on the ECF
 * or sends the document to SAT or NFC-e, registers each payment on the ECF, builds the footer
 * lines and closes the coupon. After that it prints TEF receipts, sale and exchange slips and the
 * contra vale, closes comandas, orders and the return, and resets the till. The local flag
 * gravaVenda carries each stage's outcome to the next, and the Status flags and bsPdv.VendaPdv are
 * shared state read and changed throughout. Most stages sit in their own try/catch that only logs,
 * so a failure in one stage does not stop the later ones.
 */
using PDV.BL;
using Status = PDV.BL.Status;
using Draberix.Framework.Core;
using Draberix.Solus;
using Draberix.Solus.GB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Automacao.TEF;
using Draberix.Automacao.Dual;
using Draberix.Class;
using PDV.Classes;
using Draberix.Framework.Windows.Management;

namespace PDV.UI.Forms
{
    public partial class FrmPagamento : Window
    {
        /// <summary>
        /// Returns nothing: the outcome is left in Status, bsPdv.VendaPdv and the screens, so a
        /// caller cannot tell from the call whether the sale was recorded. Any exception that
        /// escapes the inner handlers reaches the outer catch at the end and is only logged.
        /// </summary>
        private void FecharCupom()
        {
            try
            {
                // Set only in training mode on a Dual printer, when the training receipt is
                // actually printed. In training mode it gates the TEF receipt, sale slip and
                // contra vale printing; outside training mode it has no effect.
                bool imprimirOk = false;
                // Becomes true only inside the footer-building stage, when some product has
                // codComanda > 0. If that stage never runs, because the sale was not recorded, the
                // comanda closing at the end takes its else branch and empties CodComanda instead
                // of closing the comandas.
                bool identificouComanda = false;
                // Filled through the out parameter of calculaImpostosIbpt, together with
                // mensagemOlhoNoImposto.
                decimal valorTotalTributosFederais = 0;

                try
                {
                    // The change controls are shown and operator input is locked before any other
                    // work. Later steps unlock input around questions and calls that need the
                    // operator, then lock it again.
                    grdTroco.Visibility = Visibility.Visible;
                    lblTroco.Visibility = Visibility.Visible;
                    txbTroco.Visibility = Visibility.Visible;
                    FNC.BlockInput(true);
                }
                catch (Exception ex)
                {
                    FNC.GravaLogInfo("Erro desabilitando controles no fecha cupom. " + ex);
                }

                // Holds the result of the most recent ECF call. It is reused for totalizing,
                // paying, closing and RG printing, and a Retorno.Codigo of 1 means success in
                // every one of these checks.
                RetornoIF ret = null;

                #region "Aberturas específicas antes de finalizar o cupom"

                try
                {
                    // Change goes to the tip destination only when there is positive change and
                    // the sale is not a non-fiscal (CNF) document; zero or negative change skips
                    // it.
                    if (bsPdv.VendaPdv.Valores.Troco > 0 && !Status.EmProcessoCnf)
                        DestinaTrocoGorjeta();

                    AtualizarListView();

                    // Input is unlocked only for the drawer call and locked again right after it,
                    // so the lock stays on for the rest of the closing.
                    if (VerificaFormasParaAbrirGaveta())
                    {
                        FNC.BlockInput(false);
                        bsPdv.AbreGaveta(false);
                        FNC.BlockInput(true);
                    }
                }
                catch (Exception ex)
                {
                    FNC.GravaLogInfo("Erro na função FrmPagamento.FecharCupom. " + ex);
                }

                #endregion

                // A partial table payment uses only the first payment form and returns before
                // commission, recording, printing and comanda closing. The dual slip is printed
                // whether or not GravaPagamentoParcial succeeded, the till is reset only when it
                // did, and input is unblocked either way.
                if (Status.EmPagamentoParcialMesa == true)
                {
                    // Only the first entry of FormasList is read; any other payment forms in the
                    // list are ignored by the partial table payment.
                    FrmMenuComanda.FormaPgtoParcialMesa.CodFormaPgto = bsPdv.VendaPdv.FormasList[0].CodForma;
                    FrmMenuComanda.FormaPgtoParcialMesa.CodCond = bsPdv.VendaPdv.FormasList[0].CondPagto.CodCondPagto;
                    FrmMenuComanda.FormaPgtoParcialMesa.CodAdministradora = bsPdv.VendaPdv.FormasList[0].IDAdministradora;
                    FrmMenuComanda.FormaPgtoParcialMesa.Descricao = bsPdv.VendaPdv.FormasList[0].Descricao;

                    if (FrmMenuComanda.GravaPagamentoParcial(FrmMenuComanda.FormaPgtoParcialMesa) == true)
                    {
                        Status.EmPagamentoParcialMesa = false;
                        FNC.CupomAberto(false);
                        GBL.FrmVendaREF.Iniciar_UI(true);
                        FNC.BlockInput(false);
                        bsPdv.VendaPdv.FormasList.Clear();
                        FNC.IniciaOperacao();
                        ExibeCaixaLivre();
                        FrmMenuComanda.inseriuVendedor = false;
                        bsPdv.LimpaGridHoraOperVenda();
                        MemoryManagement.FlushMemory();
                    }

                    // The Dual slip receives the on-screen texts of the subtotal, paid and change
                    // boxes, not the numeric sale values.
                    if (bsPdv.Pdv.UsaDual == true)
                        FNC.ImprimePagamentoParcial(FrmMenuComanda.codigoComanda, txbSubTotal.Text, txbPago.Text, txbTroco.Text, FrmMenuComanda.FormaPgtoParcialMesa.Descricao);

                    // Input is unlocked whether or not GravaPagamentoParcial succeeded; on failure
                    // the till is not reset and the sale stays open.
                    FNC.BlockInput(false);

                    return;
                }
                #region Comissão Vendedor       
                try
                {
                    // Commission is generated before the payment amounts are computed and before
                    // anything is saved; an exception here is logged and the closing goes on.
                    ComissaoVendedor();
                }
                catch (Exception ex)
                { FNC.GravaLogInfo("Erro ao gerar a comissão do vendedor. " + ex); }
                #endregion

                bool gravaVenda = false;
                bool imprimeComprovanteVenda = false;
                bool imprimeItensComprovanteVenda = false;

                // Both flags are read once, before any device step: one form that asks for the
                // sale receipt, or for its items, is enough to print it for the whole sale.
                imprimeComprovanteVenda = bsPdv.VendaPdv.FormasList.Exists(p => p.ImprimeComprovante == true);
                imprimeItensComprovanteVenda = bsPdv.VendaPdv.FormasList.Exists(p => p.ImprimeItensComprovante == true);

                try
                {
                    // Sets ValorForma from ValorPago and takes the change only from the last form.
                    // For example, with forms paid 50 and 30 and change 10, the first gets 50 and
                    // the last 30 - 10 = 20. With a single form, that form is the last one.
                    var i = 0;
                    foreach (_FormaPGTO formaPGTO in bsPdv.VendaPdv.FormasList)
                    {
                        i++;
                        formaPGTO.ValorForma = 0;
                        if (i == bsPdv.VendaPdv.FormasList.Count)
                        {
                            formaPGTO.ValorForma = bsPdv.VendaPdv.Valores.Troco > 0 ? (formaPGTO.ValorPago - bsPdv.VendaPdv.Valores.Troco) : formaPGTO.ValorPago;
                        }
                        else
                        {
                            formaPGTO.ValorForma = formaPGTO.ValorPago;
                        }
                    }

                    // The apportioning of item discount and surcharge runs with input unlocked,
                    // and the lock is put back right after it.
                    FNC.BlockInput(false);
                    RatearDescAcresItem();
                    FNC.BlockInput(true);

                    // mensagemOlhoNoImposto filled here later becomes footer lines in both receipt
                    // lists.
                    FNC.calculaImpostosIbpt(out bsPdv.VendaPdv.mensagemOlhoNoImposto, out valorTotalTributosFederais);

                    // The sale header is saved before the device totalizes it, so the record
                    // exists even if the printer fails later. For a fiscal coupon it may be saved
                    // again once COO/CCF are read from the ECF.
                    if (Status.EmProcessoCnf)
                    {
                        bsPdv.VendaPdv.GravaVendaCNF(false);
                    }
                    else
                    {
                        bsPdv.VendaPdv.GravaVendaCf();
                    }

                    // Item and item-tax rows are updated for each product after the header save,
                    // and the payment rows after them.
                    foreach (PDV.BL.Produto prod in bsPdv.VendaPdv.listaProd)
                    {
                        bsPdv.VendaPdv.AtualizaItemVenda(prod);
                        bsPdv.VendaPdv.AtualizaItemTributacaoVenda(prod);
                    }

                    if (Status.EmProcessoCnf)
                    {
                        bsPdv.VendaPdv.AtualizaItemCNF(bsPdv.VendaPdv.produtoCNF);
                    }

                    // Fiscal sales also pass FormasPedidoRenegociada, the renegotiated order
                    // forms; non-fiscal sales save only FormasList. An exception anywhere in this
                    // try skips the remaining saves, but the closing still goes on to the device
                    // stage.
                    if (Status.EmProcessoCnf)
                        bsPdv.VendaPdv.GravaPgtoCNF(bsPdv.VendaPdv.FormasList);
                    else
                        bsPdv.VendaPdv.GravaPgtoVenda(bsPdv.VendaPdv.FormasList, bsPdv.VendaPdv.FormasPedidoRenegociada);
                }
                catch (Exception ex)
                {
                    FNC.GravaLogInfo("Erro na função FrmPagamento.FecharCupom. " + ex);
                }

                #region "SubTotalizacao"

                try
                {
                    // The reduced keyboard display and SetaDisplayTL show the same progress
                    // message; this pattern repeats at every stage below.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.It_teclado.Limpa();
                        bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, TOTALIZANDO VENDA");
                    }
                    SetaDisplayTL("AGUARDE, TOTALIZANDO VENDA...");

                    grdTroco.Visibility = Visibility.Visible;
                    lblTroco.Visibility = Visibility.Visible;
                    txbTroco.Visibility = Visibility.Visible;

                    // Repaints the window so the change and the message are visible before the
                    // blocking device calls that follow.
                    GBL.Repaint(this);

                    if (bsPdv.Pdv.UsaEcf)
                    {
                        // VendaTotalizada stops a second totalization when the closing is entered
                        // again for a sale already totalized; it is cleared near the end of the
                        // method.
                        if (!Status.VendaTotalizada)
                        {
                            bool continuaTotalizando = true;

                            while (continuaTotalizando)
                            {
                                decimal dscAcs = (bsPdv.VendaPdv.Valores.Acrescimo2 - bsPdv.VendaPdv.Valores.Desconto2);
                                // Arredonda selects RoundingRule.AwayFromZero; any other
                                // SYS_REGRA_IAT value selects Truncate.
                                var roundingRule = bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda ? RoundingRule.AwayFromZero : RoundingRule.Truncate;
                                dscAcs = dscAcs.ToDecimal(2, roundingRule);

                                if (Status.EmProcessoCnf)
                                {
                                    ret = bsPdv.ECFBLO.It_ecf.TotalizaCupomNaoFiscal(bsPdv.VendaPdv.Valores.Acrescimo2, bsPdv.VendaPdv.Valores.Desconto2);
                                }
                                else
                                {
                                    ret = bsPdv.ECFBLO.It_ecf.TotalizaCupomFiscal(bsPdv.VendaPdv.Valores.Acrescimo2, bsPdv.VendaPdv.Valores.Desconto2);
                                }

                                // On success the sale is finalized locally, marked as closed and
                                // flagged as totalized, and gravaVenda lets the payment and
                                // closing stages run.
                                if (ret.Retorno.Codigo == 1)
                                {
                                    FinalizaVenda(true);
                                    SetaCfEncerrado();

                                    Status.VendaTotalizada = true;

                                    gravaVenda = true;
                                    continuaTotalizando = false;

                                    // Ajustando o CCF/COO (se for o caso)
                                    if ((bsPdv.VendaPdv.coo <= 0 || bsPdv.VendaPdv.ccf <= 0) && !Status.EmProcessoCnf)
                                    {
                                        // When the sale has no COO or CCF yet (zero or less) on a
                                        // fiscal coupon, both are read from the printer and the
                                        // sale is saved again so the record carries them. The
                                        // result code of RetornaCcfCoo is not checked here.
                                        Int32 ccf;
                                        Int32 coo;
                                        ret = bsPdv.ECFBLO.It_ecf.RetornaCcfCoo(out ccf, out coo);
                                        bsPdv.VendaPdv.coo = coo;
                                        bsPdv.VendaPdv.ccf = ccf;
                                        bsPdv.VendaPdv.GravaVendaCf();
                                    }
                                }
                                else
                                {
                                    // Input is unlocked so the operator can answer the retry
                                    // question. It stays unlocked on the next attempts, since the
                                    // retry path does not lock it again.
                                    FNC.BlockInput(false);
                                    string logDetalhado = FNC.CriaLogDetalhado();
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.Totaliza." + logDetalhado, ret.Erros);

                                    ExibirErroEcfTelaDisplayTec(ret);

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }

                                    // Answering No finalizes the sale locally and leaves the loop
                                    // with gravaVenda false, so no payment is registered and the
                                    // coupon is not closed. Yes loops and totalizes again.
                                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                    {
                                        FinalizaVenda(true);
                                        SetaCfEncerrado();

                                        continuaTotalizando = false;
                                    }

                                    gravaVenda = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // SAT is used only for fiscal sales; a CNF falls through to the final
                        // else-if checks and then to the common ending of this branch.
                        if (bsPdv.Pdv.UsaSat && !Status.EmProcessoCnf)
                        {
                            if (!Status.ModoTreinamentoAtivo)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.It_teclado.Limpa();
                                    bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, ENVIANDO DOCUMENTO PARA O SAT");
                                }
                                SetaDisplayTL("AGUARDE, ENVIANDO DOCUMENTO PARA O SAT...");

                                List<string> vendedorNomes = new List<string>();

                                // Only non-empty vendor names are passed to the SAT document.
                                if (VendedorList.Count > 0)
                                {
                                    foreach (Draberix.Solus.GF.MdVendedorComissao vendedor in VendedorList)
                                    {
                                        if (vendedor.Nome.IsNotNullOrEmpty())
                                        {
                                            vendedorNomes.Add(vendedor.Nome);
                                        }
                                    }

                                }

                                Draberix.Automacao.SAT.RetornoSAT retSat = bsPdv.SATBLO.VendaSat(bsPdv.VendaPdv, bsPdv.Empresa, vendedorNomes, true);

                                // On a SAT failure the sale is closed as a special closing, the
                                // sale screen is cleared and the window closes with DialogResult
                                // true. The return skips payment, printing, comanda closing and
                                // the till reset at the end of the method.
                                if (retSat.Retorno.Codigo != 1)
                                {
                                    BsVenda.FechamentoEspecial(false);

                                    GBL.FrmVendaREF.Iniciar();

                                    Status.EmProcessoVenda = false;

                                    // Clears the list, totals, operator display, vendor and client
                                    // on the sale screen so that the next sale starts empty.
                                    GBL.FrmVendaREF.lstVenda.ItemsSource = null;
                                    GBL.FrmVendaREF.txbSubTotal.Text = "";
                                    GBL.FrmVendaREF.txbVolume.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.Focus();
                                    GBL.FrmVendaREF.SetaVendedor_UI("");
                                    GBL.FrmVendaREF.SetaCliente_UI("");
                                    bsPdv.listaDadosFormaImp = null;

                                    // Setting DialogResult closes a WPF window that was shown as a
                                    // dialog.
                                    this.DialogResult = true;
                                    return;
                                }
                            }
                            else
                            {
                                // In training mode no document is sent: the coupon number comes
                                // from the training counter, and the counter is then updated with
                                // that number.
                                bsPdv.VendaPdv.coo = FNC.ModoTreinamentoRetornaNumeroCupom();
                                FNC.ModoTreinamentoAtualizaCoo(bsPdv.VendaPdv.coo);
                            }
                        }
                        else if (bsPdv.Pdv.UsaNFCE && !Status.EmProcessoCnf)
                        {
                            if (!Status.ModoTreinamentoAtivo)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.It_teclado.Limpa();
                                    bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, ENVIANDO DOCUMENTO PARA A SEFAZ");
                                }
                                SetaDisplayTL("AGUARDE, ENVIANDO DOCUMENTO PARA A SEFAZ...");
                                // NFC-e failure is handled like the SAT failure above: special
                                // closing, screen reset, and the window closes before any
                                // printing.
                                if (bsPdv.NFCEBLO.VendaNFCe(false) == false)
                                {
                                    BsVenda.FechamentoEspecial(false);
                                    GBL.FrmVendaREF.Iniciar();

                                    Status.EmProcessoVenda = false;

                                    GBL.FrmVendaREF.lstVenda.ItemsSource = null;
                                    GBL.FrmVendaREF.txbSubTotal.Text = "";
                                    GBL.FrmVendaREF.txbVolume.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                    GBL.FrmVendaREF.ucDisplayOperador.Focus();
                                    GBL.FrmVendaREF.SetaVendedor_UI("");
                                    GBL.FrmVendaREF.SetaCliente_UI("");
                                    bsPdv.listaDadosFormaImp = null;

                                    this.DialogResult = true;
                                    return;
                                }
                            }
                            else
                            {
                                bsPdv.VendaPdv.coo = FNC.ModoTreinamentoRetornaNumeroCupom();
                                FNC.ModoTreinamentoAtualizaCoo(bsPdv.VendaPdv.coo);
                            }
                        }
                        else if (!bsPdv.Pdv.UsaEcf && !bsPdv.Pdv.UsaSat && Status.ModoTreinamentoAtivo)
                        {
                            bsPdv.VendaPdv.coo = FNC.ModoTreinamentoRetornaNumeroCupom();
                            FNC.ModoTreinamentoAtualizaCoo(bsPdv.VendaPdv.coo);
                        }

                        // Without an ECF the sale counts as recorded once this point is reached.
                        // It is finalized with true for CNF or training mode, and the TEF
                        // transactions are confirmed here, before any TEF receipt is printed.
                        gravaVenda = true;

                        FinalizaVenda((Status.EmProcessoCnf || Status.ModoTreinamentoAtivo));
                        SetaCfEncerrado();
                        ConfirmarTransTef();
                    }

                    // Both calls run after the ECF totalization even when the operator gave up, as
                    // long as nothing above threw inside this try.
                    GBL.ExecutaPdvArq("send");
                    GBL.ExecutaPdvSrv();

                }
                catch (Exception ex)
                {
                    FNC.GravaLogInfo("Erro na função FrmPagamento.FecharCupom. " + ex);
                }

                #endregion

                #region "Impressões"

                if (gravaVenda)
                {
                    try
                    {
                        // The "paying" message appears only for ECF or CNF-style closings; SAT and
                        // NFC-e sales skip it, and the loop below does nothing for them.
                        if (!bsPdv.Pdv.UsaSat && !bsPdv.Pdv.UsaNFCE)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.It_teclado.Limpa();
                                bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, PAGANDO VENDA");
                            }

                            SetaDisplayTL("AGUARDE, PAGANDO VENDA...");
                        }

                        int cont = 0;
                        foreach (_FormaPGTO formaPGTO in bsPdv.VendaPdv.FormasList)
                        {
                            cont++;

                            // Forms whose ValorForma is 0 are not sent to the printer. The ECF
                            // receives ValorPago, the amount tendered, rather than ValorForma.
                            if (formaPGTO.ValorForma == 0)
                            {
                                continue;
                            }

                            if (bsPdv.Pdv.UsaEcf)
                            {
                                bool continuaPagando = true;

                                while (continuaPagando)
                                {
                                    if (Status.EmProcessoCnf)
                                    {
                                        ret = bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomNaoFiscal(formaPGTO.CodFormaImpressora, formaPGTO.ValorPago);
                                    }
                                    else
                                    {
                                        ret = bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomFiscal(formaPGTO.CodFormaImpressora, formaPGTO.ValorPago);
                                    }

                                    // Answering No clears gravaVenda and ends the retries for this
                                    // form, but the foreach still goes on to register the
                                    // remaining forms.
                                    if (ret.Retorno.Codigo != 1)
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgECF();
                                        }

                                        FNC.BlockInput(false);
                                        string logDetalhado = FNC.CriaLogDetalhado();
                                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.EfetuaPagamento." + logDetalhado, ret.Erros);

                                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);

                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgConfirmacao();
                                        }

                                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                        {
                                            gravaVenda = false;

                                            continuaPagando = false;
                                        }
                                        else
                                        {
                                            continuaPagando = true;
                                        }
                                    }
                                    else
                                    {
                                        continuaPagando = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FNC.GravaLogInfo("Erro ao inserir um valor no cupom no fecha cupom. " + ex);
                    }
                }

                // Declared outside the footer block because the remote printing near the end also
                // sends it; it stays empty when the sale was not recorded.
                string senhaPDV = "";

                if (gravaVenda)
                {
                    try
                    {
                        #region "Regras comuns ECF/SAT/NFCe"

                        // cpfConsumidor is built from RG and rgConsumidor from IE, each with dots,
                        // dashes, slashes and spaces removed. They are only tested for emptiness
                        // below, and the printed lines use the raw RG and IE.
                        string cpfConsumidor = "";
                        string rgConsumidor = "";
                        if (bsPdv.VendaPdv.cadClienteVenda != null)
                        {
                            cpfConsumidor = bsPdv.VendaPdv.cadClienteVenda.RG != null ? bsPdv.VendaPdv.cadClienteVenda.RG.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "") : "";
                            rgConsumidor = bsPdv.VendaPdv.cadClienteVenda.IE != null ? bsPdv.VendaPdv.cadClienteVenda.IE.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "") : "";
                        }

                        // listaDados is the ECF closing footer and the training receipt text;
                        // listaDadosNota goes to the sale list view. Some lines are added to only
                        // one of the two lists.
                        List<string> listaDados = new List<string>();
                        List<string> listaDadosNota = new List<string>();

                        #region "Configurações específicas por UF"

                        //Promoção Cupom "Minas Legal"
                        if (bsPdv.Pdv.UsaEcf && bsPdv.Empresa.UF.ToUpper() == "MG")
                            listaDados.Add(FNC.RetornaMinasLegal(bsPdv.VendaPdv.Valores.Pagar));
                        //Promoção Cupom "Nota Legal"
                        else if (bsPdv.Pdv.UsaEcf && bsPdv.Empresa.UF.ToUpper() == "RJ")
                        {
                            // Lista de mensagens no Cupom Comum:
                            // -Promoção Cupom "Nota Legal"
                            // -Promoção Próximo Cupom (campanha "Nota a mais")
                            // -Aviso exigido pelo Cupom Mania
                            List<string> listaLinhasRodapeCM = FNC.RetornaCupomMania();
                            // Each line returned by RetornaCupomMania becomes its own footer line,
                            // in order.
                            foreach (string linha in listaLinhasRodapeCM)
                            {
                                listaDados.Add(linha);
                            }
                        }

                        #endregion

                        // The tax transparency lines from calculaImpostosIbpt go to both lists.
                        if (bsPdv.VendaPdv.mensagemOlhoNoImposto.Count > 0)
                        {
                            listaDados.AddRange(bsPdv.VendaPdv.mensagemOlhoNoImposto);
                            listaDadosNota.AddRange(bsPdv.VendaPdv.mensagemOlhoNoImposto);
                        }

                        // A SAT password goes only to listaDadosNota and is cleared after being
                        // read, so the next sale does not reuse it. An NFC-e password goes to both
                        // lists and is cleared the same way. Otherwise FNC.SenhaPDV supplies one,
                        // and it is added only when it is not empty.
                        if (bsPdv.Pdv.UsaSat && bsPdv.SATBLO.senhaPDV.IsNotNullOrEmpty())
                        {
                            listaDadosNota.Add("senha: " + bsPdv.SATBLO.senhaPDV);
                            senhaPDV = bsPdv.SATBLO.senhaPDV;
                            bsPdv.SATBLO.senhaPDV = "";
                        }
                        else if (bsPdv.Pdv.UsaNFCE && bsPdv.VendaPdv.senhaNFCe.IsNotNullOrEmpty())
                        {
                            senhaPDV = bsPdv.VendaPdv.senhaNFCe;
                            listaDados.Add("senha: " + senhaPDV);
                            listaDadosNota.Add("senha: " + senhaPDV);
                            bsPdv.VendaPdv.senhaNFCe = "";

                        }
                        else
                        {
                            senhaPDV = FNC.SenhaPDV();
                            if (senhaPDV.IsNotNullOrEmpty())
                            {
                                listaDados.Add("senha: " + senhaPDV);
                                listaDadosNota.Add("senha: " + senhaPDV);
                            }
                        }

                        // Order codes are joined with ", " and no trailing separator; codes 12, 15
                        // and 20 give "Pedido(s): 12, 15, 20".
                        if (bsPdv.VendaPdv.importouPedido)
                        {
                            string pedidos = "";
                            for (int i = 0; i < bsPdv.VendaPdv.Pedidos.Count; i++)
                            {
                                if (i == bsPdv.VendaPdv.Pedidos.Count - 1)
                                {
                                    pedidos += bsPdv.VendaPdv.Pedidos[i].CodPedido.ToString();
                                }
                                else
                                {
                                    pedidos = pedidos + bsPdv.VendaPdv.Pedidos[i].CodPedido.ToString() + ", ";
                                }
                            }
                            listaDados.Add("Pedido(s): " + pedidos);
                            listaDadosNota.Add("Pedido(s): " + pedidos);
                        }

                        //Listando as comandas usadas na venda
                        for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                        {
                            if (bsPdv.VendaPdv.listaProd[i].codComanda > 0)
                            {
                                identificouComanda = true;
                                break;
                            }
                        }
                        if (identificouComanda)
                        {
                            if (!bsPdv.VendaPdv.CodComanda.IsNullOrEmpty())
                            {
                                string strComandas = "";
                                // Joins CodComanda the same way as the order codes, for example
                                // "Comanda(s): 7, 9".
                                for (int i = 0; i < bsPdv.VendaPdv.CodComanda.Count; i++)
                                {
                                    if (i == bsPdv.VendaPdv.CodComanda.Count - 1)
                                    {
                                        strComandas += bsPdv.VendaPdv.CodComanda[i].ToString();
                                    }
                                    else
                                    {
                                        strComandas = strComandas + bsPdv.VendaPdv.CodComanda[i].ToString() + ", ";
                                    }
                                }
                                listaDados.Add("Comanda(s): " + strComandas);
                                listaDadosNota.Add("Comanda(s): " + strComandas);
                            }
                        }

                        // The promo message is added to listaDados even when it is empty. The list
                        // view gets it only when it is not empty, cut to 48 characters when it is
                        // longer.
                        listaDados.Add(bsPdv.Parametros.MsgPromoEcf);
                        if (bsPdv.Parametros.MsgPromoEcf.IsNotNullOrEmpty()) listaDadosNota.Add(bsPdv.Parametros.MsgPromoEcf.Length > 48 ? bsPdv.Parametros.MsgPromoEcf.Truncate(48) : bsPdv.Parametros.MsgPromoEcf);

                        // With an operator name, the " OPER:id-name" part is passed through
                        // FillToLeft with a width of 20; without one, a shorter "PDV: code
                        // vrs:version" line is used.
                        if (bsPdv.OperadorCaixa.Nome.Trim() != "")
                        {
                            listaDados.Add("PDV:" + bsPdv.Pdv.CodPdv.Trim() + " vrs" + bsPdv.AssFileVersion + (" OPER:" + bsPdv.OperadorCaixa.IdOperador.ToString() + "-" + bsPdv.OperadorCaixa.Nome).FillToLeft(' ', 20));
                        }
                        else
                        {
                            listaDados.Add("PDV: " + bsPdv.Pdv.CodPdv.Trim() + " vrs:" + bsPdv.AssFileVersion);
                        }
                        if ((bsPdv.VendaPdv.cadClienteVenda != null) && (bsPdv.VendaPdv.cadClienteVenda.Nome.AsString().Trim() != ""))
                        {
                            listaDados.Add("CLI: " + bsPdv.VendaPdv.cadClienteVenda.IdCliente.ToString() + " - " + bsPdv.VendaPdv.cadClienteVenda.Nome);
                            listaDadosNota.Add("CLI: " + bsPdv.VendaPdv.cadClienteVenda.IdCliente.ToString() + " - " + bsPdv.VendaPdv.cadClienteVenda.Nome);
                        }

                        // Builds street, then " number", then " district", skipping the empty
                        // parts; concatenating a null adds nothing. "Rua A", "10" and an empty
                        // district give "Rua A 10", and with no client the result stays null.
                        string enderecoCliente = (bsPdv.VendaPdv.cadClienteVenda != null) ? bsPdv.VendaPdv.cadClienteVenda.Logradouro : null;
                        enderecoCliente += (bsPdv.VendaPdv.cadClienteVenda == null || string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco)) ? null : " " + bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco;
                        enderecoCliente += (bsPdv.VendaPdv.cadClienteVenda == null || string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Bairro)) ? null : " " + bsPdv.VendaPdv.cadClienteVenda.Bairro;

                        if (enderecoCliente != null && enderecoCliente.Trim() != "")
                        {
                            listaDados.Add("END: " + enderecoCliente);
                            listaDadosNota.Add("END: " + enderecoCliente);
                        }
                        // IE wins over RG: a client with both gets only the IE line, and a client
                        // with neither gets no document line.
                        if (rgConsumidor.Trim() != "")
                        {
                            listaDados.Add("IE: " + bsPdv.VendaPdv.cadClienteVenda.IE);
                            listaDadosNota.Add("IE: " + bsPdv.VendaPdv.cadClienteVenda.IE);
                        }
                        else if (cpfConsumidor.Trim() != "")
                        {
                            listaDados.Add("RG: " + bsPdv.VendaPdv.cadClienteVenda.RG);
                            listaDadosNota.Add("RG: " + bsPdv.VendaPdv.cadClienteVenda.RG);
                        }

                        // Vendor lines go only to the printed footer, not to the list view.
                        for (int i = 0; i < VendedorList.Count; i++)
                        {
                            if (VendedorList[i].Nome.IsNotNullOrEmpty())
                                listaDados.Add("VENDEDOR: " + VendedorList[i].Nome);
                        }

                        // The coupon note is split by StringFormatter.GetLines with a width of 48
                        // before it is added.
                        if (bsPdv.VendaPdv.ObservacaoCupom != null && bsPdv.VendaPdv.ObservacaoCupom.Length > 0)
                        {
                            listaDados.AddRange(StringFormatter.GetLines(bsPdv.VendaPdv.ObservacaoCupom, 48));
                        }

                        #endregion

                        // The list view is refreshed with the note lines before the document is
                        // closed on the device.
                        AtualizarListView(listaDadosNota, true);

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.It_teclado.Limpa();
                            bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, ENCERRANDO DOCUMENTO");
                        }

                        SetaDisplayTL("AGUARDE, ENCERRANDO DOCUMENTO...");

                        if (bsPdv.Pdv.UsaEcf)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.It_teclado.Limpa();
                                bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, IMPRESSAO DO DOCUMENTO");
                            }

                            SetaDisplayTL("AGUARDE, IMPRESSAO DO DOCUMENTO...");

                            // Leaves only through a break: on success, or after the operator
                            // refuses to retry and the cancellation attempts have been made.
                            while (true)
                            {
                                if (Status.EmProcessoCnf)
                                {
                                    ret = bsPdv.ECFBLO.It_ecf.EncerraCupomNaoFiscal();

                                    if (ret.Retorno.Codigo != 1)
                                    {
                                        // When the close call reports failure, the printer status
                                        // is asked; if it answers with the "closed" code, the
                                        // coupon counts as closed and ret is replaced by a success
                                        // result.
                                        if (bsPdv.ECFBLO.It_ecf.RetornaStatus((int)EnmStatus.CNF_ENCERRANDO).Retorno.Codigo == (int)EnmStatus.CNF_ENCERRADO)
                                        {
                                            ret = new RetornoIF() { Retorno = { Codigo = 1 } };
                                        }
                                    }
                                }
                                else
                                {
                                    ret = bsPdv.ECFBLO.It_ecf.EncerraCupomFiscal(listaDados.ToArray());

                                    if (ret.Retorno.Codigo != 1)
                                    {
                                        if (bsPdv.ECFBLO.It_ecf.RetornaStatus((int)EnmStatus.CF_ENCERRANDO).Retorno.Codigo == (int)EnmStatus.CF_ENCERRADO)
                                        {
                                            ret = new RetornoIF() { Retorno = { Codigo = 1 } };
                                        }
                                    }
                                }

                                // gravaVenda is cleared on every failed attempt and set back to
                                // true only when a later retry succeeds.
                                if (ret.Retorno.Codigo != 1)
                                {
                                    gravaVenda = false;

                                    FNC.BlockInput(false);
                                    string logDetalhado = FNC.CriaLogDetalhado();
                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.Encerra." + logDetalhado, ret.Erros);

                                    ExibirErroEcfTelaDisplayTec(ret);

                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }

                                    int aux = 0;
                                    // Se usuario escolhe cancelar o cupom, faz a tentativa do cancelamento 2 vezes
                                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                    {
                                        // Up to two cancel attempts. On success the local sale is
                                        // cancelled as well: CancelaCNFBancoArquivo for a CNF,
                                        // CancelaCupomSistema for a fiscal coupon. If both
                                        // attempts fail, only the errors are logged.
                                        if (Status.EmProcessoCnf)
                                        {
                                            do
                                            {
                                                aux++;

                                                ret = bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal();

                                                if (ret.Retorno.Codigo == 1)
                                                {
                                                    bsPdv.VendaPdv.CancelamentoElsaVo(0);

                                                    bsPdv.VendaPdv.CancelaCNFBancoArquivo(FNC.RetornaDataHoraSistema(), false);
                                                    break;
                                                }
                                                else
                                                {
                                                    logDetalhado = FNC.CriaLogDetalhado();
                                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal" + logDetalhado, ret.Erros);
                                                }
                                            } while (aux != 2);
                                        }
                                        else
                                        {
                                            do
                                            {
                                                aux++;

                                                ret = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();

                                                if (ret.Retorno.Codigo == 1)
                                                {
                                                    bsPdv.VendaPdv.CancelaCupomSistema("Erro no ECF", FNC.RetornaDataHoraSistema());
                                                    break;
                                                }
                                                else
                                                {
                                                    logDetalhado = FNC.CriaLogDetalhado();
                                                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal" + logDetalhado, ret.Erros);
                                                }
                                            } while (aux != 2);
                                        }

                                        break;
                                    }

                                    // Before the next attempt input is locked again, the finishing
                                    // message is shown and the UI thread waits one second.
                                    FNC.BlockInput(true);
                                    ExibeDisplayFinalizandoCupom();
                                    Thread.Sleep(1000);
                                }
                                else
                                {
                                    FNC.BlockInput(true);
                                    gravaVenda = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without an ECF the recharge is confirmed here; with an ECF it is
                            // confirmed only after the TEF receipts, and only if no TEF
                            // cancellation happened.
                            if (Status.EmProcessoRV)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.It_teclado.Limpa();
                                    bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, CONFIRMANDO RECARGA...");
                                }

                                SetaDisplayTL("AGUARDE, CONFIRMANDO RECARGA...");

                                //Confirma e imprime do RV
                                ConfirmaRecarga();
                            }
                            gravaVenda = true;
                        }
                        // The training receipt is printed only on Dual. When
                        // ExibeOpcaoCupomTreinamento is on, the operator is asked, with
                        // ImprimeCupomTreinamento as the default answer; otherwise that parameter
                        // alone decides.
                        if (Status.ModoTreinamentoAtivo && bsPdv.Pdv.UsaDual)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.It_teclado.Limpa();
                                bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, IMPRESSAO PEDIDO INTERNO");
                            }

                            SetaDisplayTL("AGUARDE, IMPRESSAO PEDIDO INTERNO...");
                            if (bsPdv.Parametros.ExibeOpcaoCupomTreinamento.ToBool())
                            {
                                if (GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja imprimir o Comprovante do pedido interno?", bsPdv.Parametros.ImprimeCupomTreinamento.ToBool()))
                                {
                                    FNC.ImprimeVendaModoTreinamento(listaDados);
                                    imprimirOk = true;
                                }
                            }
                            else
                            {
                                if (bsPdv.Parametros.ImprimeCupomTreinamento.ToBool())
                                {
                                    imprimirOk = true;
                                    FNC.ImprimeVendaModoTreinamento(listaDados);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception here leaves gravaVenda with whatever value it had, so the
                        // TEF and receipt stages below may still run.
                        FNC.GravaLogInfo("Erro ao finalizar o cupom na impressora no fecha cupom. " + ex);
                    }

                    if (gravaVenda)
                    {
                        try
                        {
                            // Set when a TEF transaction is cancelled during receipt printing; it
                            // then blocks the ECF recharge confirmation further down.
                            bool exibirMsgReterCupon = false;

                            // Localizando formas TEF cadastradas
                            List<_FormaPGTO> formaTef = new List<_FormaPGTO>();
                            
                            // TEF forms are collected only when a fiscal device and TEF are both
                            // enabled; otherwise the list stays empty and no TEF receipt is
                            // printed.
                            if ((bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) && bsPdv.Pdv.UsaTef)
                            {
                                formaTef = bsPdv.VendaPdv.FormasList.FindAll(x => x.TransacaoTef != null);
                            }
                            
                            // Outside training mode this always runs; in training mode it runs
                            // only if the training receipt was printed, and otherwise the TEF
                            // transactions are simply confirmed.
                            if (imprimirOk || !Status.ModoTreinamentoAtivo)
                            {
                                List<string> listaImpCCD;
                                if (formaTef.Count > 0)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.It_teclado.Limpa();
                                        bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, EMISSAO DE CCD");
                                    }

                                    SetaDisplayTL("AGUARDE, EMISSAO DE CCD");
                                    bool cancelarTrans = false;

                                    int contador = 0;
                                    // contador is the 1-based position of the current form in
                                    // formaTef. ReimpressaoCCD gets it so it can reprint from that
                                    // point, and it decides when every form is done.
                                    foreach (_FormaPGTO fPgto in formaTef)
                                    {
                                        contador++;

                                        if (fPgto.UsaTef && fPgto.TransacaoTef != null)
                                        {
                                            do
                                            {
                                                // ImprimiCCD may set cancelarTrans itself. If the
                                                // receipt was opened but failed, the reprint path
                                                // decides and the loop ends. If it never opened, the
                                                // operator may retry, and the loop repeats while
                                                // _abriuCcd is false; answering No cancels the
                                                // transaction.
                                                if (!ImprimiCCD(fPgto, out cancelarTrans))
                                                {
                                                    if (_abriuCcd)
                                                    {
                                                        if (!ReimpressaoCCD(formaTef, contador)) cancelarTrans = true;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                                        {
                                                            bsPdv.TECBLO.LimpaDisplay();
                                                            bsPdv.TECBLO.MsgConfirmacao();
                                                        }

                                                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. \nDeseja tentar novamente? (Sim/Não)", true))
                                                        {
                                                            cancelarTrans = true;
                                                            FNC.GravaLogInfo("Erro no método de impressão do CCD: O operador optou em não tentar novamente, a transação TEF foi cancelada.");
                                                            break;
                                                        }
                                                    }
                                                }
                                            
                                            } while (!_abriuCcd);

                                            // A cancellation stops the whole foreach, so later TEF
                                            // forms are not printed. Confirmation happens only
                                            // after the last form, so all TEF transactions are
                                            // confirmed together.
                                            if (cancelarTrans)
                                            {
                                                CancelarTransTef();
                                                ExibirMsgReterCupom();
                                                exibirMsgReterCupon = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (contador == formaTef.Count)
                                                {
                                                    ConfirmarTransTef();
                                                }
                                            }
                                        }
                                    }
                                }

                                nrSerieReceita();

                                // The sale slip and the exchange slip are gathered into one list
                                // and printed in a single job.
                                listaImpCCD = new List<string>();

                                if (imprimeComprovanteVenda)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.It_teclado.Limpa();
                                        bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, COMPROVANTE DE VENDA");
                                    }

                                    SetaDisplayTL("AGUARDE, COMPROVANTE DE VENDA...");

                                    bool pedeSenhaCliente = bsPdv.VendaPdv.FormasList.Exists(f => f.PedeSenhaCli == true);
                                    listaImpCCD.AddRange(FNC.NotaPromissoria(bsPdv.Parametros.NrViasComprovanteVenda, pedeSenhaCliente, imprimeItensComprovanteVenda));
                                }

                                // The exchange slip is printed only for a return that was partly
                                // used in this sale, where the required amount differs from the
                                // remaining amount.
                                if (bsPdv.VendaPdv.Devolucao.Codigo > 0 && bsPdv.VendaPdv.Devolucao.ValorNecessarioOperacao != bsPdv.VendaPdv.Devolucao.ValorRestanteOperacao)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.It_teclado.Limpa();
                                        bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, CUPOM VALE TROCA");
                                    }

                                    SetaDisplayTL("AGUARDE, CUPOM VALE TROCA...");

                                    listaImpCCD.AddRange(FNC.ComprovanteValeTroca());
                                }

                                if (listaImpCCD.Count != 0)
                                {
                                    if (bsPdv.Pdv.UsaEcf && !Status.ModoTreinamentoAtivo)
                                    {
                                        // The third ImprimeRG argument is false when any form asks
                                        // for the client password or only one copy is configured,
                                        // and true otherwise; the retry below repeats the same
                                        // choice.
                                        if (bsPdv.VendaPdv.FormasList.Exists(f => f.PedeSenhaCli == true) || bsPdv.Parametros.NrViasComprovanteVenda == 1)
                                            ret = bsPdv.ImprimeRG(listaImpCCD.ToArray(), true, false);
                                        else
                                            ret = bsPdv.ImprimeRG(listaImpCCD.ToArray(), true, true);

                                        if (ret.Retorno.Codigo != 1)
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.MsgECF();
                                            }

                                            bool imprimirEcf = true;
                                            // Each retry locks input, ends the open report with
                                            // EncerraRG and prints the whole list again. Answering
                                            // No ends the report and leaves input unlocked.
                                            while (imprimirEcf)
                                            {
                                                FNC.BlockInput(false);
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.LimpaDisplay();
                                                    bsPdv.TECBLO.MsgConfirmacao();
                                                }

                                                if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                                {
                                                    bsPdv.ECFBLO.It_ecf.EncerraRG();
                                                    break;
                                                }
                                                else
                                                {
                                                    FNC.BlockInput(true);
                                                    bsPdv.ECFBLO.It_ecf.EncerraRG();
                                                    if (bsPdv.VendaPdv.FormasList.Exists(f => f.PedeSenhaCli == true) || bsPdv.Parametros.NrViasComprovanteVenda == 1)
                                                        ret = bsPdv.ImprimeRG(listaImpCCD.ToArray(), true, false);
                                                    else
                                                        ret = bsPdv.ImprimeRG(listaImpCCD.ToArray(), true, true);

                                                    if (ret.Retorno.Codigo == 1)
                                                    {
                                                        imprimirEcf = false;
                                                        FNC.BlockInput(true);
                                                    }
                                                    else
                                                    {
                                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                                        {
                                                            bsPdv.TECBLO.MsgECF();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if ((bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE || Status.ModoTreinamentoAtivo) && bsPdv.Pdv.UsaDual)
                                    {
                                        RetornoDual retImp = new RetornoDual();

                                        List<String> cabecalho = new List<String>();

                                        // With no configured header message, the header is four
                                        // company lines: name, address, city/UF, and CNPJ padded
                                        // to 20 next to IE padded to 28.
                                        if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
                                        {
                                            cabecalho.Add(bsPdv.Empresa.RazaoSocial);
                                            cabecalho.Add(bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " - " + bsPdv.Empresa.Bairro);
                                            cabecalho.Add(bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF);
                                            cabecalho.Add(("CNPJ: " + bsPdv.Empresa.Cnpj).FillToRight(' ', 20) + ("IE: " + bsPdv.Empresa.IE).FillToLeft(' ', 28));
                                        }
                                        else
                                        {
                                            cabecalho.Add(bsPdv.Parametros.MsgCabecalhoNf);
                                        }

                                        cabecalho.AddRange(listaImpCCD);

                                        bool repeat = false;
                                        do
                                        {
                                            repeat = false;
                                            // Sends cabecalho in blocks of
                                            // numLinhasComprovanteVenda1via lines and stops when
                                            // the next block would pass the end. With 10 lines and
                                            // blocks of 4, blocks start at 0 and 4, and at 8 the
                                            // loop stops.
                                            for (int i = 0; i < cabecalho.Count; i = i + bsPdv.numLinhasComprovanteVenda1via)
                                            {
                                                string[] arrImpCCD = new string[bsPdv.numLinhasComprovanteVenda1via];

                                                // Próxima página vai ficar vazia
                                                if (i + bsPdv.numLinhasComprovanteVenda1via > cabecalho.Count)
                                                {
                                                    repeat = false;
                                                    break;
                                                }

                                                Array.Copy(cabecalho.ToArray(), i, arrImpCCD, 0, bsPdv.numLinhasComprovanteVenda1via);

                                                List<string> impParcCupom = new List<string>();
                                                impParcCupom = arrImpCCD.ToList();

                                                // A configured footer message is added after a blank
                                                // line to each block.
                                                if (bsPdv.Parametros.MsgRodapeNf.IsNotNullOrEmpty())
                                                {
                                                    impParcCupom.Add("");
                                                    impParcCupom.Add(bsPdv.Parametros.MsgRodapeNf);
                                                }

                                                #region "Inclusão de cabeçalho nas próximas páginas"

                                                if (i > 1)
                                                {
                                                    impParcCupom.RemoveRange(0, 3);
                                                    if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
                                                    {
                                                        impParcCupom.Insert(0, bsPdv.Empresa.RazaoSocial);
                                                        impParcCupom.Insert(1, bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " - " + bsPdv.Empresa.Bairro);
                                                        impParcCupom.Insert(2, bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF);
                                                        impParcCupom.Insert(3, ("CNPJ: " + bsPdv.Empresa.Cnpj).FillToRight(' ', 20) + ("IE: " + bsPdv.Empresa.IE).FillToLeft(' ', 28));
                                                    }
                                                    else
                                                    {
                                                        impParcCupom.Insert(0, bsPdv.Parametros.MsgCabecalhoNf);
                                                    }
                                                }

                                                #endregion

                                                // Each block gets the general NF footer and the Dual
                                                // line feed. It is merged into bsPdv.ListImpDual by
                                                // MontaImpressao and printed on its own.
                                                impParcCupom.AddRange(FNC.RodapeGeralNF(""));

                                                impParcCupom = FNC.AvancoLinhasDual(impParcCupom);

                                                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, impParcCupom, false, false, false, true);

                                                retImp = FNC.Imprimir(bsPdv.ListImpDual, true);
                                            }

                                            // Only the result of the last printed block is
                                            // checked; Yes runs the whole paging loop again from
                                            // the first block.
                                            if (retImp.Retorno.Codigo != 1)
                                            {
                                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, string.Format("Erro de impressão{0}Tentar novamente?", Environment.NewLine), true))
                                                {
                                                    repeat = true;
                                                }
                                            }
                                        } while (repeat);
                                    }
                                }
                            }
                            else
                            {
                                if (formaTef.Count > 0)
                                    ConfirmarTransTef();
                            }

                            if (Status.EmProcessoRV && !exibirMsgReterCupon && bsPdv.Pdv.UsaEcf)
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.It_teclado.Limpa();
                                    bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, CONFIRMANDO RECARGA...");
                                }

                                SetaDisplayTL("AGUARDE, CONFIRMANDO RECARGA...");

                                //Confirma e imprime do RV
                                ConfirmaRecarga();
                            }
                        }
                        catch (Exception ex)
                        {
                            FNC.GravaLogInfo("Erro ao gravar os documentos vinculados no fecha cupom. " + ex);
                        }

                        // The contra vale for the change follows the same training-mode gate as
                        // the receipts above, and it needs positive change.
                        if (bsPdv.VendaPdv.ImprimeContraVale && bsPdv.VendaPdv.Valores.Troco > 0)
                        {
                            if (imprimirOk || !Status.ModoTreinamentoAtivo)
                                ImprimeContraVale(bsPdv.VendaPdv.Valores.Troco);
                        }
                    }
                }

                #endregion

                #region "Finalização das Comandas / Inicialização do cupom anterior"

                // This stage runs whether or not the sale was recorded.
                try
                {
                    if (bsPdv.VendaPdv.CodComanda.Count > 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.It_teclado.Limpa();
                            bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, FECHAMENTO DE COMANDAS");
                        }

                        SetaDisplayTL("AGUARDE, FECHAMENTO DE COMANDAS...");

                        if (identificouComanda)
                        {
                                // Testar a conexão com bd legacy antes de fechar as comandas.
                                bool bConexaoLegacy = true;

                                // The legacy database is tested only when
                                // FrmMenuComanda.codigoComanda is zero or less; otherwise the
                                // connection is taken as available.
                                if (FrmMenuComanda.codigoComanda <= 0)
                                    bConexaoLegacy = FNC.TentarConectarDbLegacy(true);

                                if (bConexaoLegacy)
                                {
                                    // Gravar as comandas
                                    for (int i = 0; i < bsPdv.VendaPdv.CodComanda.Count; i++)
                                    {
                                        // The first comanda is closed with the current numPessoas,
                                        // then the count is reset to 1, so the comandas after it
                                        // in this sale are closed with 1. Each closing also sets
                                        // _fechComanda and clears ExistePagamentoParcial.
                                        FrmMenuComanda.FecharComanda(bsPdv.VendaPdv.CodComanda[i], FrmMenuComanda.numPessoas);
                                        FrmMenuComanda.numPessoas = 1;

                                        GBL._fechComanda = true;

                                        bsPdv.VendaPdv.ExistePagamentoParcial = false;
                                    }
                                }
                                else
                                {
                                    FNC.GravaLogInfo("Falha na conexão com o banco legacy, recuperação de venda, comanda não pode ser finalizada");
                                }
                        }
                        else
                        {
                            // When no product carries a comanda, CodComanda is replaced by an
                            // empty list instead of closing anything.
                            bsPdv.VendaPdv.CodComanda = new List<int>();
                        }
                    }

                    if (bsPdv.VendaPdv.Pedidos != null)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.It_teclado.Limpa();
                            bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, FECHAMENTO DE PEDIDOS");
                        }

                        SetaDisplayTL("AGUARDE, FECHAMENTO DE PEDIDOS...");

                        // Fechar os pedidos
                        foreach (PDV.BL.Pedido p in bsPdv.VendaPdv.Pedidos)
                        {
                            // Every order imported into the sale is closed, even when the sale was
                            // not recorded.
                            GBL.FecharPedido(p);
                        }
                    }

                    // Fechar a devolucao
                    GBL.FecharDevolucao();

                    if (bsPdv.Pdv.ImpressaoRemotaVendaDireta)
                    {
                        // Remote printing covers only direct sales, that is, sales with no
                        // imported orders. It sends the coupon number, the note, the active
                        // products and the password from the footer stage.
                        if (bsPdv.VendaPdv.Pedidos == null || bsPdv.VendaPdv.Pedidos.Count == 0)
                        {
                            List<Draberix.Solus.Prod> listaProd = new List<Draberix.Solus.Prod>();
                            List<Draberix.Solus.Prod> lstProd = ImpressaoRemota.ConverterProduto(bsPdv.VendaPdv.listaProd, true);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.It_teclado.Limpa();
                                bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, GERANDO PACOTES IMP.REMOTA");
                            }
                            SetaDisplayTL("AGUARDE, GERANDO PACOTES IMP.REMOTA...");
                            //não envia prod inativo
                            for (int i = 0; i < lstProd.Count; i++)
                            {
                                if (lstProd[i].Ativo)
                                {
                                    listaProd.Add(lstProd[i]);
                                }
                            }

                            ImpressaoRemota.Venda("Cupom", bsPdv.VendaPdv.coo, bsPdv.VendaPdv.ObservacaoCupom, listaProd, true, senhaPDV);
                        }
                    }

                    // Cleared so that the next sale is totalized again on the ECF.
                    Status.VendaTotalizada = false;

                    // When an ECF sale ends unrecorded and any form holds a TEF transaction, the
                    // TEF is cancelled and the operator is told to keep the receipt.
                    if (!gravaVenda && bsPdv.Pdv.UsaTef && bsPdv.Pdv.UsaEcf)
                    {
                        if (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.It_teclado.Limpa();
                                bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, CANCELANDO TRANS.TEF");
                            }

                            SetaDisplayTL("AGUARDE, CANCELANDO TRANSACAO TEF...");

                            CancelarTransTef();
                            FNC.BlockInput(false);
                            ExibirMsgReterCupom();
                        }
                    }

                    // Final reset for the next sale. Unlike the partial table payment path, it
                    // also finalizes the peripherals.
                    FNC.BlockInput(false);

                    bsPdv.VendaPdv.FormasList.Clear();

                    FNC.IniciaOperacao();
                    ExibeCaixaLivre();
                    FNC.FinalizaPerifericos();
                    FrmMenuComanda.inseriuVendedor = false;
                    bsPdv.LimpaGridHoraOperVenda();
                    MemoryManagement.FlushMemory();
                }
                catch (Exception ex)
                {
                    FNC.GravaLogInfo("Erro ao encerrar a função fecha cupom. " + ex);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Last net for anything the stage handlers did not catch; input may stay locked if
                // the exception happened while it was locked.
                FNC.GravaLogInfo("Falha ao fechar o cupom. " + ex);
            }
        }
    }
}
