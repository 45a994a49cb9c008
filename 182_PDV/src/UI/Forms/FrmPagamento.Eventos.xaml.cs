/*
 * Handles keyboard and mouse input for the payment window. One key handler dispatches on the
 * configured keys. Enter closes the sale and starts a new one. Esc undoes payments, discounts or a
 * recharge and goes back to the sale screen. F1 opens the key map, and the other keys choose a
 * payment method or identify a customer. Payment keys go through Pagamento, which reads the method
 * from the local database and checks that it may be used at the PDV before calling
 * CalculaPagamento and CarregaPagamento. Sale state is shared through static data under bsPdv
 * (VendaPdv, Valores, FormasList). The flags insideDisplayInput_KeyDown and
 * realizandoPagamentoLocal stop a key from being processed while another is still being handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using Except = PDV.BL.FNC;
using Pdv = PDV.BL.bsPdv;
using Fnc = PDV.BL.FNC;
using Gbl = PDV.GBL;
using PDV.BL;
#region automacao
using ecf = Draberix.Automacao.ECF;
using teclado = Draberix.Automacao.Teclado;
using tef = Draberix.Automacao.TEF;
using balanca = Draberix.Automacao.Balanca;
using leitor = Draberix.Automacao.Leitor;
using Draberix.Database;
using Draberix.Framework.Data;

#endregion

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for frmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    {
        /// <summary>
        /// Central key dispatcher for the payment window, called for the window's KeyDown and from
        /// ucDisplayOperador_PreviewKeyDown. Work runs only while insideDisplayInput_KeyDown is
        /// false. The flag is set for the duration and released at the end, on the early return of
        /// the partial-payment Esc path, or in the catch block. Exceptions are logged and not
        /// rethrown, so a failing key leaves the window open.
        /// </summary>
        private void frmPagamento_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key counts as activity, so the idle counter on the main window goes back to
            // zero.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Gbl.KeyDownTela sees every key first, including Tab, before any of this window's own
            // handling.
            Gbl.KeyDownTela(sender, e);
            if (e.Key == Key.Tab)
            {
                // Tab is marked handled and returns before the re-entry guard is touched, so it
                // triggers none of the actions below.
                e.Handled = true;
                return;
            }
            try
            {
                //Valida teclas para tela de pagamento
                if (!insideDisplayInput_KeyDown)
                {
                    // Set before any dialog can open, so a nested key event raised during the work
                    // below is ignored until the flag is cleared again.
                    insideDisplayInput_KeyDown = true;
                    // Enter is not a fixed key: the configured code Teclado.CodEnter is turned
                    // into a WPF Key by Gbl.ConverteTeclas before comparing.
                    if (e.Key == Gbl.ConverteTeclas((short)Pdv.Teclado.CodEnter.Value)) //Tecla Enter - Principal
                    {
                        // The window only closes when LiberarNovaVenda returns true; otherwise it
                        // stays open with the current payments.
                        if (LiberarNovaVenda())//valida e inicia nova venda
                        {
                            Pdv.listaDadosFormaImp = null;
                            // In table/comanda mode when closing a comanda, the comanda discount
                            // and code held statically on FrmMenuComanda are zeroed and the window
                            // just hides, without starting a new sale on TECBLO.
                            if (Pdv.Pdv.UsaMesa && Gbl._fechComanda == true)
                            {
                                FrmMenuComanda.vlrDescontoComanda = 0;
                                FrmMenuComanda.codigoComanda = 0;
                                Hide();
                            }
                            else
                            {
                                // Normal sale: TECBLO starts a new sale for this PDV code before
                                // the window hides and focus returns to the sale window's operator
                                // display.
                                Pdv.TECBLO.IniciarVenda(Pdv.Pdv.CodPdv);
                                Hide();
                                Gbl.FrmVendaREF.ucDisplayOperador.Focus();
                            }
                        }
                        e.Handled = true;
                    }
                    else if (e.Key == Gbl.ConverteTeclas((short)Pdv.Teclado.CodEsc.Value)) //Tecla Esc - Principal
                    {
                        // Cleared first, so any Esc leaves partial table payment mode, even when
                        // nothing else is undone.
                        Status.EmPagamentoParcialMesa = false;
                        // Esc does nothing while the top display shows the free-till text
                        // (compared upper-cased) or the second-copy prompt, since there is no
                        // payment in progress to undo.
                        if (ucDisplayOperador.txtDisplayTop.Text.ToUpper() != caixaLivre && ucDisplayOperador.txtDisplayTop.Text != "PRESSIONE ENTER PARA 2º VIA")
                        {
                            // Starts as true so paths that ask nothing fall through to the general
                            // reset below; for example, with nothing paid and no discount, Esc
                            // simply resets the totals and closes.
                            bool resposta = true;
                            //verifica se existe operação da Recarga, para confimar se deseja cancelar toda a recarga	
                            if (Status.EmProcessoRV)
                            {
                                // With the reduced keyboard, the TECBLO display is cleared and
                                // shows its confirmation prompt while the on-screen question is
                                // open.
                                if (Pdv.Pdv.UsaTecladoReduzido)
                                {
                                    Pdv.TECBLO.LimpaDisplay();
                                    Pdv.TECBLO.MsgConfirmacao();
                                }
                                resposta = Pdv.ExibirTelaPergunta(Pdv.MSG_TITULO_PDV, "Confirma o cancelamento da recarga?", true);
                                if (resposta)
                                {
                                    // Confirmed recharge cancel: CancelaCNF is called, the
                                    // recharge flag is cleared and a new operation starts. The
                                    // flow then still reaches the general reset below, because
                                    // resposta is true.
                                    Pdv.VendaPdv.CancelaCNF(true, true, false);
                                    Status.EmProcessoRV = false;
                                    if (Pdv.Pdv.UsaTecladoReduzido)
                                        Pdv.TECBLO.IniciarVenda(Pdv.Pdv.CodPdv);
                                    FNC.IniciaOperacao();
                                    Hide();
                                    Gbl.FrmVendaREF.ucDisplayOperador.Focus();
                                }
                            }
                            else
                            {
                                // With partial payments, those marked PgtoParcial are kept and
                                // only the other payments and discounts are undone. This path
                                // returns early and skips the general reset.
                                if (Pdv.VendaPdv.ExistePagamentoParcial)
                                {
                                    // The question is asked only when there is something beyond
                                    // partial payments to lose: a discount or a non-partial
                                    // payment. Otherwise the clean-up runs without asking.
                                    if (Pdv.VendaPdv.Valores.Desconto2 > 0 || Pdv.VendaPdv.FormasList.Exists(n => n.PgtoParcial == false))
                                    {
                                        string msg = "Confirma o cancelamento dos pagamentos e/ou descontos informados? " +
                                            "\n(Exceto pagamentos parciais)";
                                        if (Pdv.Pdv.UsaTecladoReduzido)
                                        {
                                            Pdv.TECBLO.LimpaDisplay();
                                            Pdv.TECBLO.MsgConfirmacao();
                                        }
                                        resposta = Pdv.ExibirTelaPergunta(Pdv.MSG_TITULO_PDV, msg, true);
                                    }

                                    if (resposta)
                                    {
                                        Pdv.VendaPdv.Valores.Acrescimo2 = 0;
                                        Pdv.VendaPdv.Valores.Acrescimo = 0;
                                        Pdv.VendaPdv.Valores.Desconto = 0;
                                        // Example: partial payment 30 kept, non-partial payments
                                        // 20 and 10; valorPagoDesfazer = 30 and Pago goes from 60
                                        // to 30. The sum must be taken before RemoveAll, or it
                                        // would always be zero.
                                        decimal valorPagoDesfazer = Pdv.VendaPdv.FormasList.Where(x => x.PgtoParcial == false).Sum(n => n.ValorPago); //guarda valor que pagou
                                        Pdv.VendaPdv.Valores.Pago -= valorPagoDesfazer; //atualiza pago
                                        Pdv.VendaPdv.FormasList.RemoveAll(n => n.PgtoParcial == false);

                                        Hide();
                                        Gbl.FrmVendaREF.ucDisplayOperador.Focus();
                                        e.Handled = true;
                                    }
                                    else
                                    {
                                        // Released here as well because the return below skips the
                                        // release at the end of the handler.
                                        insideDisplayInput_KeyDown = false;
                                    }
                                    e.Handled = true;
                                    insideDisplayInput_KeyDown = false;
                                    return;
                                }
                                else
                                {
                                    // No partial payments: if anything was paid, a confirmation
                                    // text is built from whether there is a discount, an imported
                                    // order and TEF transactions.
                                    if (Pdv.VendaPdv.Valores.Pago > 0)
                                    {
                                        string mensagem = null;
                                        bool existeTef = false;
                                        if (Pdv.Pdv.UsaTef)
                                            existeTef = Pdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1 ? true : false;

                                        // The discount wording is used only when there is a
                                        // discount and no comanda is linked. For an imported order
                                        // the text leaves out discounts.
                                        if (Pdv.VendaPdv.Valores.Desconto2 > 0 && Pdv.VendaPdv.CodComanda.Count == 0)
                                        {
                                            if (Pdv.VendaPdv.importouPedido)
                                                mensagem = "Confirma o cancelamento dos pagamentos informados?";
                                            else
                                                mensagem = "Confirma o cancelamento dos pagamentos e descontos informados?";

                                            if (existeTef)
                                            {
                                                if (Pdv.VendaPdv.importouPedido)
                                                    mensagem = "Confirma o cancelamento dos pagamentos, transações TEF informados?";
                                                else
                                                    mensagem = "Confirma o cancelamento dos pagamentos, transações TEF descontos informados?";
                                            }

                                            if (Pdv.Pdv.UsaTecladoReduzido)
                                            {
                                                Pdv.TECBLO.LimpaDisplay();
                                                Pdv.TECBLO.MsgConfirmacao();
                                            }
                                        }
                                        else
                                        {
                                            mensagem = "Confirma o cancelamento dos pagamentos informados?";
                                            if (existeTef)
                                                mensagem = "Confirma o cancelamento dos pagamentos e transações TEF informados?";

                                            if (Pdv.Pdv.UsaTecladoReduzido)
                                            {
                                                Pdv.TECBLO.LimpaDisplay();
                                                Pdv.TECBLO.MsgConfirmacao();
                                            }
                                        }
                                        // With TEF there is no yes/no question; the operator
                                        // permission check below decides whether the cancellation
                                        // goes ahead.
                                        if (!existeTef)
                                            resposta = Pdv.ExibirTelaPergunta(Pdv.MSG_TITULO_PDV, mensagem, true);

                                        if (resposta)
                                        {
                                            if (existeTef)
                                            {
                                                // Cancelling TEF payments needs an operator with
                                                // permite_canc_cupom_fiscal; if that is denied,
                                                // resposta becomes false and the window stays open.
                                                if (Pdv.ExibirTelaPermissaoOperador("Cancelamento dos pagamentos e transações TEF ", TipoAcessoOperador.permite_canc_cupom_fiscal, true, true))
                                                {
                                                    // EstornarTransTef reverses the TEF transactions. On
                                                    // failure the operator gets one retry, whose result
                                                    // becomes resposta directly. RemoverPgtoRealizado is
                                                    // not called, but the general reset still runs if
                                                    // the retry succeeds.
                                                    if (!FNC.EstornarTransTef())
                                                    {
                                                        if (Pdv.Pdv.UsaTecladoReduzido)
                                                        {
                                                            Pdv.TECBLO.LimpaDisplay();
                                                            Pdv.TECBLO.MsgConfirmacao();
                                                        }
                                                        bool resp = Gbl.ExibeTelaPergunta(Pdv.MSG_TITULO_PDV, "Deseja tentar novamente?", true);
                                                        if (resp)
                                                        {
                                                            resposta = FNC.EstornarTransTef();
                                                        }
                                                        else
                                                            resposta = false;
                                                    }
                                                    else
                                                    {
                                                        // Successful reversal: RemoverPgtoRealizado shows
                                                        // the last item on TECBLO and hides the window; the
                                                        // general reset below then also runs.
                                                        RemoverPgtoRealizado();
                                                    }
                                                }
                                                else
                                                    resposta = false;
                                            }
                                            else
                                            {
                                                RemoverPgtoRealizado();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Nothing paid but a discount exists: the question is only
                                        // needed for discount beyond the comanda discount.
                                        if (Pdv.VendaPdv.Valores.Desconto2 > 0)
                                        {
                                            // Example: Desconto2 15 and DescontoComandas 10 leave
                                            // 5, so the operator is asked. Desconto2 10 and
                                            // DescontoComandas 10 leave 0, so nothing is asked and
                                            // resposta stays true. With no comanda discount, the
                                            // operator is always asked.
                                            if (((Pdv.VendaPdv.DescontoComandas > 0) && (Pdv.VendaPdv.Valores.Desconto2 - Pdv.VendaPdv.DescontoComandas > 0)) || Pdv.VendaPdv.DescontoComandas == 0)
                                            {
                                                // An imported order accepts the cancel without a
                                                // question.
                                                if (Pdv.VendaPdv.importouPedido)
                                                    resposta = true;
                                                else
                                                {
                                                    if (Pdv.Pdv.UsaTecladoReduzido)
                                                    {
                                                        Pdv.TECBLO.LimpaDisplay();
                                                        Pdv.TECBLO.MsgConfirmacao();
                                                    }
                                                    resposta = Pdv.ExibirTelaPergunta(Pdv.MSG_TITULO_PDV, "Confirma o cancelamento dos descontos informados?", true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // General reset shared by every confirmed Esc path that did not return
                            // early: totals go back to the unpaid subtotal and the window closes.
                            if (resposta)
                            {
                                if (Pdv.Pdv.UsaTecladoReduzido)
                                {
                                    // The reduced-keyboard display goes back to the last item
                                    // added, since the sale screen is shown again.
                                    if (Pdv.VendaPdv.listaProd.Count > 0)
                                    {
                                        decimal precoTotal;
                                        int indice = Pdv.VendaPdv.listaProd.Count - 1;
                                        // Item total is quantity times unit price; for example 2 ×
                                        // 3.50 = 7.00, shown with the subtotal read from
                                        // txbSubTotal.
                                        precoTotal = Pdv.VendaPdv.listaProd[indice].produto.QtdeVenda * Pdv.VendaPdv.listaProd[indice].produto.VlrPrecoVenda;
                                        Pdv.TECBLO.ExibirProduto(Pdv.VendaPdv.listaProd[indice].produto.Descricao, txbSubTotal.Text.ToDecimal(), precoTotal);
                                    }
                                }
                                Pdv.VendaPdv.descontoClienteAplicado = false;
                                Pdv.VendaPdv.Valores.Acrescimo2 = 0;
                                Pdv.VendaPdv.Valores.Acrescimo = 0;
                                Pdv.VendaPdv.Valores.Desconto = 0;
                                Pdv.VendaPdv.Valores.Desconto = 0;
                                Pdv.VendaPdv.Valores.Pago = 0;
                                Pdv.VendaPdv.Valores.TaxaServico = 0;
                                // Example: subtotal 100 with 40 paid gives Pago 0 and Pagar 100,
                                // so payment starts over from the full subtotal.
                                Pdv.VendaPdv.Valores.Pagar = Pdv.VendaPdv.vlr_subtotal;

                                Hide();
                                Gbl.FrmVendaREF.ucDisplayOperador.Focus();
                            }
                            else
                            {
                                // Declined: the window stays open, and the reduced-keyboard
                                // display shows the amount still remaining.
                                if (Pdv.Pdv.UsaTecladoReduzido)
                                {
                                    Pdv.TECBLO.LimpaDisplay();
                                    Pdv.TECBLO.MsgPagamentoProximo(Pdv.VendaPdv.Valores.Restante);
                                }
                            }
                        }
                        e.Handled = true;
                    }
                    else if (e.Key == Key.F1 && Pdv.TecladoBloqueado == false)//Tecla F1 - Mapa de Teclas
                    {
                        // The key map opens only when the keyboard is not blocked. It is modal and
                        // is owned by the window from GetOwnerWindow when there is one.
                        FrmMapaTeclas frm = new FrmMapaTeclas();
                        Window owner = Gbl.GetOwnerWindow();
                        if (owner != null) frm.Owner = owner;

                        frm.ShowDialog();
                        e.Handled = true;
                    }
                    else
                    {
                        // Other keys are turned into the configured numeric code and compared with
                        // the codes set up in Teclado.
                        long tecla = GBL.ConvertKeyShort(e);
                        //Pagamentos
                        if (tecla == Pdv.Teclado.CodFormaPgto1 || tecla == Pdv.Teclado.CodFormaPgto2 ||
                            tecla == Pdv.Teclado.CodFormaPgto3 || tecla == Pdv.Teclado.CodFormaPgto4 ||
                            tecla == Pdv.Teclado.CodFormaPgto5 || tecla == Pdv.Teclado.CodFormaPgto6 ||
                            tecla == Pdv.Teclado.CodOutros || tecla == Pdv.Teclado.CodDesconto)
                        {
                            // A payment key acts only when something is still due, no payment from
                            // this window is running and CupomAberto(false) returns true.
                            if (Pdv.VendaPdv.Valores.Pagar > 0 && !realizandoPagamentoLocal && Pdv.CupomAberto(false))
                            {
                                // The pressed key is stored in Pdv.TeclaForma before the payment
                                // starts; realizandoPagamentoLocal blocks a second payment key
                                // until Pagamento returns.
                                Pdv.TeclaForma = tecla;
                                realizandoPagamentoLocal = true;
                                //valida tecla pressionada para achar correspondência com lista de forma de pagamento
                                if (tecla == Pdv.Teclado.CodFormaPgto1)
                                {
                                    // Keys 1 to 6 map to the method ids set up in
                                    // Parametros.IdFormaPgto1 to IdFormaPgto6.
                                    Pagamento(Pdv.Parametros.IdFormaPgto1);
                                }
                                else if (tecla == Pdv.Teclado.CodFormaPgto2)
                                {
                                    Pagamento(Pdv.Parametros.IdFormaPgto2);
                                }
                                else if (tecla == Pdv.Teclado.CodFormaPgto3)
                                {
                                    Pagamento(Pdv.Parametros.IdFormaPgto3);
                                }
                                else if (tecla == Pdv.Teclado.CodFormaPgto4)
                                {
                                    Pagamento(Pdv.Parametros.IdFormaPgto4);
                                }
                                else if (tecla == Pdv.Teclado.CodFormaPgto5)
                                {
                                    Pagamento(Pdv.Parametros.IdFormaPgto5);
                                }
                                else if (tecla == Pdv.Teclado.CodFormaPgto6)
                                {
                                    Pagamento(Pdv.Parametros.IdFormaPgto6);
                                }
                                else if (tecla == Pdv.Teclado.CodOutros)
                                {
                                    // The "other" key passes id 0: it is not above zero, so when
                                    // no row matches, Pagamento goes straight to CalculaPagamento
                                    // and CarregaPagamento.
                                    Pagamento(0);
                                }
                                else if (tecla == Pdv.Teclado.CodDesconto && !Status.EmProcessoRV)
                                {
                                    if (Gbl.PermiteEditarVenda(TipoAcaoOperador.Aplicacao_desconto))
                                    {
                                        Pagamento(-99);
                                    }
                                    else {
                                        Gbl.ExibirTelaMsg(new List<string>() { "Não é possível alterar a venda." });
                                    }
                                }
                                realizandoPagamentoLocal = false;
                            }
                        }
                        else if (tecla == Pdv.Teclado.CodAdicionaCliente && !ucDisplayOperador.DisplayInput.Contains("enter"))//Identifica cliente p/ pagamento
                        {
                            // Customers cannot be changed on an imported order; a message is shown
                            // instead.
                            if (!Pdv.VendaPdv.importouPedido)
                            {
                                bool alterarCli = true;
                                //Se tem cpf ou cnpj tem ja um cliente importado
                                if ((Pdv.VendaPdv.cadClienteVenda.Cpf.IsNotNullOrEmpty() && Pdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -") ||
                                   ((Pdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -" && Pdv.VendaPdv.cadClienteVenda.Cnpj.IsNotNullOrEmpty())))
                                {
                                    if (Pdv.VendaPdv.cadClienteVenda.IdCliente != 0 || Pdv.VendaPdv.cadClienteVenda.IdCliente != -1)
                                    {
                                        if (GBL.ExibeTelaPermissaoOperador(Pdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                        {
                                            // documCli takes the CPF, else the CNPJ, else a single
                                            // space, and is only used in the fiscal-printer
                                            // warning text.
                                            string documCli = Pdv.VendaPdv.cadClienteVenda.Cpf.IsNotNullOrEmpty() && Pdv.VendaPdv.cadClienteVenda.Cpf != "   .   .   -" ?
                                                                    Pdv.VendaPdv.cadClienteVenda.Cpf : Pdv.VendaPdv.cadClienteVenda.Cnpj.IsNotNullOrEmpty() && Pdv.VendaPdv.cadClienteVenda.Cnpj != "  .   .   /    -" ?
                                                                    Pdv.VendaPdv.cadClienteVenda.Cnpj : " ";

                                            if (Pdv.Pdv.UsaTecladoReduzido)
                                            {
                                                Pdv.TECBLO.LimpaDisplay();
                                                Pdv.TECBLO.MsgConfirmacao();
                                            }
                                            // With a fiscal printer, the operator is told that the
                                            // document printed on the coupon will stay the same.
                                            string msgDocumento = Pdv.Pdv.UsaEcf ? "O documento identificado no cupom fiscal é :" + documCli + " e não será alterado. \n" : "";
                                            alterarCli = Gbl.ExibeTelaPergunta(Pdv.MSG_TITULO_PDV, msgDocumento +
                                                       "Ao identificar outro cliente, o mesmo será utilizado para o financeiro de todos os pagamentos.\n Deseja continuar?", false);
                                        }
                                        else
                                        {
                                            alterarCli = false;
                                        }
                                    }
                                }//Já foi importado um cliente, tentar identificar outro.
                                else if (Pdv.VendaPdv.cadClienteVenda.Nome.IsNotNullOrEmpty())
                                {
                                    if (GBL.ExibeTelaPermissaoOperador(Pdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", TipoAcessoOperador.permite_libera_cliente, true, "", false))
                                    {
                                        if (Pdv.Pdv.UsaTecladoReduzido)
                                        {
                                            Pdv.TECBLO.LimpaDisplay();
                                            Pdv.TECBLO.MsgConfirmacao();
                                        }
                                        string msgCupom = Pdv.Pdv.UsaEcf ? "Não será identificado documento no cupom fiscal pois o mesmo já foi aberto.\n" : "";
                                        alterarCli = Gbl.ExibeTelaPergunta(Pdv.MSG_TITULO_PDV, msgCupom +
                                        "Ao identificar outro cliente, o mesmo será utilizado para  o financeiro de todos os pagamentos.\n" +
                                        " Deseja continuar?", false);
                                    }
                                    else
                                    {
                                        alterarCli = false;
                                    }
                                }
                                // A confirmed change asks for the customer on the reduced
                                // keyboard, or opens the customer search otherwise. The label is
                                // updated and the window repainted only when the search returns
                                // true.
                                if (Pdv.Pdv.UsaTecladoReduzido & alterarCli)
                                {
                                    Gbl.PedeCli();
                                    SetaCliente_UI(Pdv.VendaPdv.cadClienteVenda.Nome);
                                }
                                else
                                {
                                    if (alterarCli)
                                    {
                                        if (Gbl.PesquisaCliente())
                                        {
                                            SetaCliente_UI(Pdv.VendaPdv.cadClienteVenda.Nome);
                                            Gbl.Repaint(this);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Shown when the sale came from an imported order.
                                Pdv.ExibirTelaMsg(Pdv.MSG_TITULO_PDV, new List<string>() { "Não é possível alterar a venda" });
                            }
                        }
                    }

                    // Every path that reaches here marks the key handled and releases the re-entry
                    // guard.
                    e.Handled = true;
                    insideDisplayInput_KeyDown = false;
                }

                // _continuar is set on Enter even when the guard skipped processing. Unlike above,
                // CodEnter is checked for a value first.
                if (Pdv.Teclado.CodEnter.HasValue && e.Key == Gbl.ConverteTeclas((short)Pdv.Teclado.CodEnter.Value))
                    _continuar = true;
            }
            catch (Exception ex)
            {
                // The guard is released so later keys still work after an error.
                insideDisplayInput_KeyDown = false;
                Except.GravaLogInfo("Erro no método frmPagamento_KeyDown. " + ex.ToString());
            }
        }

        /// <summary>
        /// realiza o desfeito do pagamento aplicado na venda.
        /// </summary>
        private void RemoverPgtoRealizado()
        {
            // Expects listaProd to hold at least one item, since it reads the last one. The item
            // is shown on TECBLO with the subtotal text and vlrPrecoTotalItem, then focus goes
            // back to the sale screen.
            int indice = Pdv.VendaPdv.listaProd.Count - 1;
            Pdv.TECBLO.ExibirProduto(Pdv.VendaPdv.listaProd[indice].produto.Descricao, txbSubTotal.Text.ToDecimal(), vlrPrecoTotalItem);
            Hide();
            Gbl.FrmVendaREF.ucDisplayOperador.Focus();
        }

        /// <summary>
        /// Checks a payment method in the local cad_forma_pgto table and starts the payment. An id
        /// above zero with no row gives a "not registered" message. A row whose permite_no_pdv is 0
        /// gives a "not configured" message. Otherwise, including ids of zero or below with no row,
        /// totals are recalculated and the remaining amount is loaded.
        /// </summary>
        private void Pagamento(int IdFormaPgto)
        {
            // coalesce turns a null permite_no_pdv into 0, so a method without that setting is
            // treated as not allowed at the PDV.
            string SQL = "select " +
            "id_forma_pgto, " +
            "coalesce(permite_no_pdv,0) as permite_no_pdv " +
            "from cad_forma_pgto " +
            "where id_forma_pgto = " + IdFormaPgto;

            DataSet dsFormaPgto = Pdv.dbLocal.GetDataSet(SQL);
            // A missing row is an error only for real method ids above zero; 0 and negative ids
            // fall through to the last branch.
            if (dsFormaPgto.Tables[0].Rows.Count == 0 && IdFormaPgto > 0)
            {
                Pdv.ExibirTelaMsg(Pdv.MSG_TITULO_PDV, new List<string>() { "Forma de pagamento não cadastrada no sistema" });
            }
            else if (dsFormaPgto.Tables[0].Rows.Count > 0)
            {
                //se a forma de pgto estiver bloqueada para nao usar no pdv, avisa o operador
                if (dsFormaPgto.GetRowCell<short>(0, "permite_no_pdv") == 0)
                {
                    // The reduced-keyboard display shows a shortened two-line warning while the
                    // dialog is open, then goes back to the last item with the sale subtotal and
                    // unit price.
                    if (Pdv.Pdv.UsaTecladoReduzido)
                    {
                        Pdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Forma de pagamento não configurada", true), FNC.ReduzTexto("Pressione <ESC> para continuar", true));
                        Pdv.ExibirTelaMsg(Pdv.MSG_TITULO_PDV, new List<string>() { "Forma de pagamento não configurada para uso no PDV" });
                        int indx = Pdv.VendaPdv.listaProd.Count - 1;
                        Pdv.TECBLO.ExibirProduto(Pdv.VendaPdv.listaProd[indx].produto.Descricao, Pdv.VendaPdv.vlr_subtotal, Pdv.VendaPdv.listaProd[indx].produto.VlrPrecoVenda);
                    }
                    else
                    {
                        Pdv.ExibirTelaMsg(Pdv.MSG_TITULO_PDV, new List<string>() { "Forma de pagamento não configurada para uso no PDV" });
                    }
                }
                else
                {
                    //calcula os totalizadores
                    CalculaPagamento(false);

                    //se ainda falta pagar(existe restante), busca o valor restante
                    if (Pdv.VendaPdv.Valores.Restante > 0)//caso ainda existe valor restante
                    {
                        // The remaining amount is only loaded when CalculaPagamento leaves
                        // something unpaid; if the sale is already covered, nothing more happens.
                        CarregaPagamento(IdFormaPgto);
                    }
                }
            }
            else
            {
                //calcula os totalizadores
                CalculaPagamento(false);

                //se ainda falta pagar(existe restante), busca o valor restante
                if (Pdv.VendaPdv.Valores.Restante > 0)//caso ainda existe valor restante
                {
                    // Same flow for ids that have no row, such as the "other" and discount keys.
                    CarregaPagamento(IdFormaPgto);
                }
            }
        }

        private void frmPagamento_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is handed to GBL.ClosingTela along with TelaOwnerFocus.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void lstTotalizacao_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Keys reaching the operator display in the preview phase go through the same dispatch as
        /// window keys.
        /// </summary>
        private void ucDisplayOperador_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            frmPagamento_KeyDown(sender, e);
        }

        /// <summary>
        /// Mouse movement counts as activity and resets the idle counter.
        /// </summary>
        private void frmPagamento_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// A mouse press also resets the idle counter.
        /// </summary>
        private void frmPagamento_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Key-up previews reset the idle counter and are passed to GBL.PreviewKeyDown with a null
        /// sender before calling the base implementation.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// Key-down previews for the whole window get the same idle reset and forwarding to
        /// GBL.PreviewKeyDown before the base implementation runs.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

    }
}
