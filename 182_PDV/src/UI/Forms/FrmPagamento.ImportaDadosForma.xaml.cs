/*
 * Loads the payment method chosen at the payment screen and drives its whole checkout flow. It
 * finds the method, checks it against the fiscal printer's form list and fills the payment object
 * from the method record. It then asks for or validates the customer and checks credit and
 * balance, picks a payment condition, builds the installments and feeds them to the financial
 * posting engine, and records the promissory-note data. The payment method can come from the
 * caller, from a return operation, or from the list of methods imported with an order, indexed by
 * _contaFormaPgtoPedido. It writes form-level state that other methods of the form read later
 * (exibeFormasPedido, cadFormaPagto, _semCondicao, vlrAcrescimoForma, condPgto, ChequesList,
 * bsLancFinanceiro), so it must run before the methods that consume them.
 */
using Akavache;
using PDV.BL;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Draberix.Solus.GF;
using Draberix.Framework.Core;
using PDV.BL.Enumerados;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Data;
using System.Windows.Markup;
using Draberix.Framework.Windows;
using System.Reactive.Linq;
using System.Windows.Resources;
using System.Windows.Interop;
using System.Windows.Input.Manipulations;
using Draberix.Database;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Teclado;
using System.Windows.Forms.Design;
using ZENNETOR;
using System.Drawing.Text;
using Draberix.Framework.Windows.Controls;
using Draberix.Framework.Data;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    { 
        /// <summary>
        /// Returns true when the method was accepted and posted. It returns false on any cancel,
        /// refusal or validation stop, and also when an exception is logged before ret was set. The
        /// out condicao always receives at least an empty condition, so callers can read it after
        /// an early return.
        /// </summary>
        private bool ImportaDadosForma(ref BsFormaPgto bsFormaPgto, int tipoForma, out MdCondicaoPgto condicao)
        {
            bool ret = false;
            // Assigned first so the out parameter is defined on every return path, including the
            // early ones inside the try block.
            condicao = new MdCondicaoPgto(0);
            // Clears the TEF discount percentage from any earlier payment before this method's
            // conditions are computed.
            bsLancFinanceiro.PercDescTef = 0;
            // Stays true unless the customer-identification branch below decides the current
            // customer must be kept. Only when it is true is a new customer search opened.
            bool confirm = true;
            bool estorno = false;
            try
            {
                // A return operation with no payment lines yet is treated as a reversal. The
                // method comes from the return record and the customer and balance checks below
                // are skipped.
                if (bsPdv.VendaPdv.Devolucao.Codigo > 0 && bsPdv.VendaPdv.FormasList.Count == 0)
                {
                    estorno = true;
                    tipoForma = bsPdv.VendaPdv.Devolucao.CodFormaOperacao;
                }
                else
                {
                    // For an imported order whose methods were not renegotiated, decides whether
                    // the order's own methods are replayed. The question is asked only for the
                    // first method (_contaFormaPgtoPedido == 0) and only when the order's method
                    // totals are sufficient. Later methods of the same order are always replayed.
                    if (bsPdv.VendaPdv.importouPedido && !bsPdv.VendaPdv.FormasPedidoRenegociada)
                    {
                        if (_contaFormaPgtoPedido == 0)
                            exibeFormasPedido = bsPdv.VlrFormasPedidosOk ? GBL.ExibirFormasPagtoPedidos(true) : false;
                        else
                            exibeFormasPedido = true;

                        if (!exibeFormasPedido)
                        {
                            // The operator declined to use the order's methods. Renegotiation is
                            // allowed only when the AlterLancFinPedido parameter is 1 and an
                            // operator with the renegotiation permission authorizes it. Otherwise
                            // a message explains why and the payment stops.
                            if (bsPdv.listaDadosFormaImp.Count() > 0)
                            {
                                if (bsPdv.Parametros.AlterLancFinPedido == 1)
                                {
                                    if (GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.CodPedido, "Renegociar formas de pagamento do pedido", PDV.BL.TipoAcessoOperador.permite_renegociar_pedido, true))
                                    {
                                        exibeFormasPedido = false;
                                        // Marking the order as renegotiated makes later calls skip
                                        // the order's method list and use the method passed in.
                                        bsPdv.VendaPdv.FormasPedidoRenegociada = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // The message depends on why the order's methods were not
                                    // offered: totals too low, or renegotiation not enabled.
                                    if (!bsPdv.VlrFormasPedidosOk)
                                    {
                                        string msg = " Valor das formas de pagamento negociadas insuficientes";
                                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { msg });
                                    }
                                    else
                                    {
                                        string msg = "Renegociação de forma(s) de pagamento(s) do(s) pedido(s) não configurada.";
                                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { msg });
                                    }
                                    exibeFormasPedido = false;
                                    return false;
                                }
                            }
                        }
                    }
                }

                if (exibeFormasPedido || (!bsPdv.VendaPdv.importouPedido || bsPdv.VendaPdv.importouPedido) || bsPdv.VendaPdv.FormasPedidoRenegociada)
                {
                    PDV.DL.Tabelas.cad_forma_pgto cadFormaPgto;

                    // When replaying order methods, the current entry of listaDadosFormaImp
                    // overrides tipoForma. The order's card administrators are also loaded into
                    // listaAdmin by reference.
                    if (bsPdv.VendaPdv.importouPedido && !bsPdv.VendaPdv.FormasPedidoRenegociada && bsPdv.listaDadosFormaImp.Count > 0)
                    {
                        tipoForma = bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].CodForma;
                        
                        GBL.AdministradorasPedidos(bsPdv.listaDadosFormaImp, ref listaAdmin);
                    }

                    // IdentificaFormaPgto looks up the method record for tipoForma; its result
                    // becomes the first value of ret.
                    ret = IdentificaFormaPgto(tipoForma, out cadFormaPgto);

                    // With a fiscal printer in use, every method other than cash must map to a
                    // form registered in the printer.
                    if (bsPdv.Pdv.UsaEcf && cadFormaPgto.descricao.ToUpper() != "DINHEIRO")
                    {
                        if (ret)
                        {
                            if (bsPdv.ECFBLO.formasPagtoEcf.IsNullOrEmpty())
                            {
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao carregar formas de pagamento do ECF" });
                            }
                            else
                            {
                                // indice_pgto_ecf is 1-based: with index 3 and five printer forms,
                                // formasPagtoEcf[2] is checked. An index of 0 or above the count
                                // leaves the method at once with false and no message.
                                if (cadFormaPgto.indice_pgto_ecf > 0 && cadFormaPgto.indice_pgto_ecf <= bsPdv.ECFBLO.formasPagtoEcf.Count())
                                {
                                    ret = bsPdv.ECFBLO.formasPagtoEcf[cadFormaPgto.indice_pgto_ecf - 1].IsNotNullOrEmpty();
                                }
                                else
                                {
                                    return false;
                                }
                                // An index that is in range but points to an empty printer entry
                                // is reported with the index number, and ret stays false.
                                if (!ret)
                                {
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { "Indice {0} de forma de pagamento não cadastrada no ECF.".FormatString(cadFormaPgto.indice_pgto_ecf) });
                                }
                            }
                        }
                    }
                    if (ret)
                        bsFormaPgto.CadFormaPgto = cadFormaPgto;

                    if (ret)
                    {
                        // The method's fixed fee must be smaller than the amount still due. For
                        // example, a fee of 2.50 against 100.00 remaining proceeds, while a fee of
                        // 150.00 against 100.00 shows the message at the end of the method and
                        // returns false.
                        if (cadFormaPgto.vlr_taxa_pgto == 0 || (cadFormaPgto.vlr_taxa_pgto != 0 && cadFormaPgto.vlr_taxa_pgto < bsPdv.VendaPdv.Valores.Restante))
                        {
                            // Copies the method record's flags into the payment object. Record
                            // fields stored as numbers or strings are turned into booleans with
                            // ToBool.
                            bsFormaPgto._FormaPGTO.CodForma = cadFormaPgto.id_forma_pgto;
                            bsFormaPgto._FormaPGTO.Descricao = cadFormaPgto.descricao;
                            bsFormaPgto._FormaPGTO.TaxaForma = cadFormaPgto.vlr_taxa_pgto;
                            bsFormaPgto._FormaPGTO.ImprimeComprovante = cadFormaPgto.imprime_comprovante.ToBool();
                            bsFormaPgto._FormaPGTO.PedeCli = cadFormaPgto.solicita_cliente.ToBool();
                            bsFormaPgto._FormaPGTO.VerificaSaldo = cadFormaPgto.verifica_saldo_cliente.ToBool();
                            bsFormaPgto._FormaPGTO.PermiteTroco = cadFormaPgto.permite_troco.ToBool();
                            bsFormaPgto._FormaPGTO.ImprimeItensComprovante = cadFormaPgto.imprime_itens_comprovante.ToBool();
                            bsFormaPgto._FormaPGTO.PedeSenhaCli = cadFormaPgto.solicita_senha_cliente.ToBool();
                            bsFormaPgto._FormaPGTO.AbreGaveta = cadFormaPgto.permite_abertura_gaveta_pdv.ToBool();
                            bsFormaPgto._FormaPGTO.CodFormaImpressora = cadFormaPgto.indice_pgto_ecf;
                            bsFormaPgto._FormaPGTO.CartaoPromocao = cadFormaPgto.cartao_promocao.ToBool();
                            // The sale's change permission follows the method just chosen, so it
                            // is overwritten each time a method is loaded.
                            bsPdv.VendaPdv.formaPermiteTroco = bsFormaPgto._FormaPGTO.PermiteTroco;

                            List<cad_cond_pgto> CondFormaPgtoList;
                            List<MdCondicaoPgto> ObjCondList = new List<MdCondicaoPgto>();
                            // Starts as an empty link record. It is replaced by the real
                            // method–condition link only when the method has linked conditions, so
                            // the later reads of vencimento variation and commission discount use
                            // defaults otherwise.
                            cad_forma_cond_pgto CondFormaList = new cad_forma_cond_pgto();
                            bool isTef = false;

                            // Methods that require a customer (PedeCli) need an identified
                            // customer with an id before going on. Reversals skip this.
                            if (!estorno && bsFormaPgto._FormaPGTO.PedeCli)
                            {
                                bool clienteOk = false;
                                // With no customer, or one without a name, the customer prompt
                                // opens. The reduced keyboard uses the display prompt, the full UI
                                // uses the search screen.
                                if (bsPdv.VendaPdv.cadClienteVenda.IdCliente == 0 || bsPdv.VendaPdv.cadClienteVenda.Nome == "")
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        clienteOk = GBL.PedeCli();
                                        SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                                    }
                                    else if (GBL.PesquisaCliente())
                                    {
                                        clienteOk = true;
                                        SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                                        GBL.Repaint(this);
                                    }
                                }
                                else
                                {
                                    string cpf = bsPdv.VendaPdv.cadClienteVenda.Cpf;
                                    string cnpj = bsPdv.VendaPdv.cadClienteVenda.Cnpj;
                                    // A CPF or CNPJ counts only when it is non-empty and differs
                                    // from the blank mask text the field holds when nothing was
                                    // typed.
                                    bool cpfValido = cpf.IsNotNullOrEmpty() && cpf != "   .   .   -";
                                    bool cnpjValido = cnpj != "  .   .   /    -" && cnpj.IsNotNullOrEmpty();

                                    if (cpfValido || cnpjValido)
                                    {
                                        // A customer known only by document needs an operator with
                                        // the release-customer permission before a different
                                        // customer can be chosen. The operator is warned that the
                                        // new customer will be used for the financial records of
                                        // all payments. With a fiscal printer, the warning also
                                        // says the document on the receipt will not change.
                                        if (!bsPdv.VendaPdv.cadClienteVenda.Nome.IsNotNullOrEmpty())
                                        {
                                            if (GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Cliente", PDV.BL.TipoAcessoOperador.permite_libera_cliente, true))
                                            {
                                                string documento = cpfValido ? cpf : (cnpjValido ? cnpj : " ");
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.LimpaDisplay();
                                                    bsPdv.TECBLO.MsgConfirmacao();
                                                }
                                                string msgDocumento = bsPdv.Pdv.UsaEcf ? "O documento identificado no cupom fiscal é :" + documento + " e não será alterado. \n" : "";
                                                confirm = GBL.ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, msgDocumento + "Ao identificar outro cliente, o mesmo será utilizado para o financeiro de todos os pagamentos.\n Deseja continuar?", false);
                                            }
                                            else
                                            {
                                                // Refusing the permission, or a customer who already
                                                // has a name, or one without a valid document, keeps
                                                // the current customer (clienteOk true) and opens no
                                                // new search.
                                                confirm = false;
                                                clienteOk = true;
                                            }
                                        }
                                        else
                                        {
                                            confirm = false;
                                            clienteOk = true;
                                        }
                                    }
                                    else
                                    {
                                        confirm = false;
                                        clienteOk = true;
                                    }

                                    if (confirm)
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            clienteOk = GBL.PedeCli();
                                            SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                                        }
                                        else if (GBL.PesquisaCliente())
                                        {
                                            clienteOk = true;
                                            SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                                            GBL.Repaint(this);
                                        }
                                    }
                                }

                                // After the prompts, the payment continues only when a customer
                                // was confirmed and has a positive id. Otherwise the display goes
                                // back to the payment prompt and false is returned.
                                if (!clienteOk || !(bsPdv.VendaPdv.cadClienteVenda.IdCliente > 0))
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                                    return false;
                                }

                                if (bsFormaPgto._FormaPGTO.PedeSenhaCli)
                                {
                                    // The credit-file password is asked only when the customer has
                                    // one set. A wrong or cancelled password stops the payment.
                                    if (bsPdv.VendaPdv.cadClienteVenda.FichaCredSenha != "")
                                    {
                                        if (!GBL.PedeSenha(bsPdv.VendaPdv.cadClienteVenda.FichaCredSenha))
                                            return false;
                                    }
                                }
                            }

                            // Balance checks and the customer discount apply to any identified
                            // customer, even when the method did not ask for one.
                            if (!estorno && bsPdv.VendaPdv.cadClienteVenda.IdCliente != 0)
                            {
                                if (bsFormaPgto._FormaPGTO.VerificaSaldo)
                                {
                                    // A customer with an id but no name must be loaded again
                                    // before the balance can be checked; cancelling the prompt
                                    // stops the payment.
                                    if (bsPdv.VendaPdv.cadClienteVenda.Nome == "")
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            if (!GBL.PedeCli())
                                            {
                                                bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                                                return false;
                                            }
                                        }
                                        else if (!GBL.PesquisaCliente())
                                        {
                                            return false;
                                        }
                                    }

                                    // The online limit check runs only for registered customers
                                    // and when the VerificaLimiteSaldoCliente parameter is on. It
                                    // needs the connection to the legacy database.
                                    if (bsPdv.VendaPdv.cadClienteVenda.Cadastrado && bsPdv.Parametros.VerificaLimiteSaldoCliente.ToBool())
                                    {
                                        bool conectado = FNC.TentarConectarDbLegacy(false);
                                        // If the server cannot be reached, the sale can still go
                                        // on when an operator with the release-customer permission
                                        // authorizes it.
                                        if (!conectado)
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Não foi possível consultar o saldo do cliente.", false), "PRESSIONE <ESC> PARA CONTINUAR");

                                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Não foi possível consultar o saldo do cliente.", "Problema de comunicação com Servidor.");
                                            if (!GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Venda", PDV.BL.TipoAcessoOperador.permite_libera_cliente, true, "", true))
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Reads balance and credit limit for the customer id
                                            // and stores both on the sale's customer as online
                                            // values.
                                            DataSet dsCliente = bsPdv.dbLegacy.GetDataSet(string.Format("SELECT CODCLI, RAZAOSOCIAL, LIMITECRED, SALDO FROM CDCLIENTES WHERE CODCLI = {0}", bsPdv.VendaPdv.cadClienteVenda.IdCliente));
                                            bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrSaldoOnline = dsCliente.Tables[0].GetCell<decimal>("SALDO");
                                            bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrLimiteOnline = dsCliente.Tables[0].GetCell<decimal>("LIMITECRED");

                                            // The sale is blocked when the balance does not cover
                                            // the amount to pay. For example, balance 50.00 minus
                                            // 80.00 to pay gives -30.00. An operator release is
                                            // then needed to continue.
                                            if (bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrSaldoOnline - bsPdv.VendaPdv.Valores.Pagar < 0)
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                    bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Consulte a gerência Código - 05", true), "PRESSIONE <ESC> PARA CONTINUAR");

                                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Consulte a Gerência!\n Código - 05", "");
                                                if (!GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Venda", PDV.BL.TipoAcessoOperador.permite_libera_cliente, true, "", true))
                                                {
                                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The customer's percentage discount is applied once per sale,
                                // guarded by descontoClienteAplicado. For example, a subtotal of
                                // 200.00 with 5% adds 10.00 to Desconto, after which
                                // CalculaPagamento recomputes the totals.
                                if (bsPdv.VendaPdv.cadClienteVenda.Perc_desc > 0 && !bsPdv.VendaPdv.descontoClienteAplicado)
                                {
                                    bsPdv.VendaPdv.Valores.Desconto += Math.Round(bsPdv.VendaPdv.vlr_subtotal * bsPdv.VendaPdv.cadClienteVenda.Perc_desc / 100, 2);
                                    CalculaPagamento(false);
                                    bsPdv.VendaPdv.descontoClienteAplicado = true;
                                }
                            }

                            // Stores the method in cadFormaPagto and whether it has linked
                            // conditions in _semCondicao; both are form fields read elsewhere.
                            CondFormaPgtoList = CarregaCondicoesVinculadas(cadFormaPgto.id_forma_pgto);
                            cadFormaPagto = cadFormaPgto;
                            _semCondicao = CondFormaPgtoList.Count == 0;

                            AtualizarListView(new List<string> { "" }, false);
                            // The method's fixed fee is added to Acrescimo2 and rounded to two
                            // decimals. Each accepted method adds its own fee on top of earlier
                            // ones.
                            vlrAcrescimoForma = cadFormaPgto.vlr_taxa_pgto;
                            bsPdv.VendaPdv.Valores.Acrescimo2 += vlrAcrescimoForma;
                            bsPdv.VendaPdv.Valores.Acrescimo2 = Math.Round(bsPdv.VendaPdv.Valores.Acrescimo2, 2);
                            GBL.Repaint(this);
                            // Three ways to choose the condition: reversal, replayed order method,
                            // or the simulation screen.
                            if (bsPdv.VendaPdv.Devolucao.Codigo > 0 && bsPdv.VendaPdv.FormasList.Count == 0)
                            {
                                // A reversal uses the smaller of what the sale still owes and what
                                // the return still covers. For example, 80.00 remaining against
                                // 50.00 left on the return gives 50.00. The condition is then the
                                // one stored on the return; if none matches, condPgto is null and
                                // the payment is cancelled below.
                                bsPdv.VendaPdv.Devolucao.ValorNecessarioOperacao = bsPdv.VendaPdv.Valores.Restante < bsPdv.VendaPdv.Devolucao.ValorRestanteOperacao ? bsPdv.VendaPdv.Valores.Restante : bsPdv.VendaPdv.Devolucao.ValorRestanteOperacao;
                                ObjCondList = bsLancFinanceiro.preencherCondicoes(bsPdv.ObjSimulacaoPgto, cadFormaPagto.id_forma_pgto, bsPdv.VendaPdv.Devolucao.ValorNecessarioOperacao, false);
                                condPgto = ObjCondList.Find(z => z.CodCondPagto == bsPdv.VendaPdv.Devolucao.CodCondOperacao);
                            }
                            else if (exibeFormasPedido)
                            {
                                // A replayed order method is simulated on the order's amount minus
                                // the method fee, for example 100.00 − 3.00 = 97.00, and the
                                // order's stored condition is searched in the result.
                                ObjCondList = bsLancFinanceiro.preencherCondicoes(bsPdv.ObjSimulacaoPgto, bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].CodForma, bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].VlrForma - cadFormaPgto.vlr_taxa_pgto, true);
                                condPgto = ObjCondList.Find(z => z.CodCondPagto == bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].CodCond);

                                // The simulation screen is opened in TEF mode when the matched
                                // condition carries a discount or surcharge, or the method has a
                                // fee.
                                if (condPgto == null)
                                    isTef = false;
                                else if ((condPgto.VlrDesconto > 0 || condPgto.VlrAcrescimo > 0) || cadFormaPgto.vlr_taxa_pgto > 0)
                                    isTef = true;
                                else
                                    isTef = false;

                                // If the order's condition is not among the simulated ones, the
                                // operator picks one on the simulation screen for the same net
                                // amount.
                                if (condPgto == null)
                                    condPgto = FNC.ExibeTelaSimulacaoPgto.Invoke(cadFormaPgto, (bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].VlrForma - cadFormaPgto.vlr_taxa_pgto), true, isTef, this);
                            }
                            else
                            {
                                // A normal payment simulates the remaining amount. TEF mode is set
                                // only when a service charge exists.
                                isTef = bsPdv.VendaPdv.Valores.TaxaServico > 0;
                                condPgto = FNC.ExibeTelaSimulacaoPgto.Invoke(cadFormaPgto, bsPdv.VendaPdv.Valores.Restante, _semCondicao, isTef, this);
                            }

                            if (condPgto != null)
                            {
                                // The method–condition link is looked up only when linked
                                // conditions exist; otherwise the empty record from above is
                                // passed on.
                                if (CondFormaPgtoList.Count > 0)
                                    CondFormaList = bsPdv.FormaCondPagto.Find(f => f.id_forma_pgto == cadFormaPgto.id_forma_pgto && f.id_cond_pgto == condPgto.CodCondPagto);

                                AdicionarCondFormaPgto(ref bsFormaPgto, CondFormaList);

                                // Builds the final condition from the chosen condition's gross
                                // value plus the service charge. Methods without linked conditions
                                // are labeled as cash-only.
                                condicao = PreencherCondicao(bsFormaPgto.CadFormaPgto.id_forma_pgto, condPgto.CodCondPagto, condPgto.VlrBruto, bsPdv.VendaPdv.Valores.TaxaServico);

                                if (_semCondicao)
                                {
                                    condicao.Descricao = "A VISTA";
                                }

                                CarregaCadCondParcelas(CondFormaList, condPgto.Descricao, ref bsFormaPgto);
                                bsFormaPgto._FormaPGTO.VarDiasDtVenc = CondFormaList.num_variacao_dia_vcto;
                                bsFormaPgto._FormaPGTO.DescComissao = CondFormaList.perc_desconto_comissao;

                                // The payment surcharge is the condition's surcharge plus its fee,
                                // for example 1.20 + 2.50 = 3.70.
                                bsFormaPgto._FormaPGTO.VlrAcrescimo = condicao.VlrAcrescimo + condicao.VlrTaxa;

                                _FormaPGTO pgto = bsFormaPgto._FormaPGTO;
                                string nomeAdm = "";
                                List<cad_administradora> listaAdm = bsPdv.PDVDAO.CarregaCadAdministradora().FindAll(f => f.id_forma_pgto == pgto.CodForma);

                                // When no card administrator is selected and TEF was not already
                                // on, the TEF-related flags are cleared.
                                if (!ExibeAdministradora(ref bsFormaPgto, ref condicao, true, ref nomeAdm))
                                {
                                    if (!bsFormaPgto._FormaPGTO.UsaTef)
                                    {
                                        bsFormaPgto._FormaPGTO.UsaTef = false;
                                        bsFormaPgto._FormaPGTO.VerDadosCartaoCli = false;
                                        bsFormaPgto._FormaPGTO.ImprimirContraVale = false;
                                    }
                                }

                                // Partial payment of a table account does not accept TEF methods.
                                // The form returns to the operation screen and hides itself.
                                if (Status.EmPagamentoParcialMesa && bsFormaPgto._FormaPGTO.UsaTef)
                                {
                                    string msg = "Não é permitido forma de pagamento que uitiliza TEF \n Por favor escolha outra forma de pagamento.";
                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { msg });

                                    FNC.IniciaOperacao();
                                    this.Hide();

                                    return false;
                                }
                                GBL.FrmPagamentoREF.ucDisplayOperador.Focus();
                                // ValidaFormaPgto sets the paid value and decides ret from the
                                // condition and the administrator chosen above.
                                ret = ValidaFormaPgto(ref bsFormaPgto, ref condicao, true, nomeAdm);

                                // Cash with no installments, or with a first due day of 0, is
                                // posted to receivables as already settled.
                                if (bsFormaPgto._FormaPGTO.Descricao.ToUpper().Equals("DINHEIRO") && (condicao.ObjParcelas.Count == 0 || condicao.ObjParcelas[0].DtVencimento.Day == 0))
                                    bsFormaPgto._FormaPGTO.LancarBaixadoFinanceiroReceber = true;

                                // A zero paid value means the payment was dropped; the else branch
                                // restores the amounts to the subtotal.
                                if (bsFormaPgto._FormaPGTO.ValorPago != 0)
                                {
                                    // Methods that ask for cheque data open the cheque screen only
                                    // for a positive paid value and a valid payment. An invalid
                                    // payment stops here.
                                    if (bsFormaPgto.CadFormaPgto.pede_dados_cheque.ToBool())
                                    {
                                        if (ret)
                                        {
                                            if (bsFormaPgto._FormaPGTO.ValorPago > 0)
                                            {
                                                ExibeCheque(ref bsFormaPgto, ref condicao, true);
                                            }
                                        }
                                        else
                                            return false;
                                    }
                                    //preenche propriedades para imprimir ContraVale
                                    bsPdv.VendaPdv.ImprimeContraVale = bsFormaPgto._FormaPGTO.ImprimirContraVale;
                                    // Cheques entered on the cheque screen are moved into a list
                                    // for the posting engine. ChequesList is then cleared so the
                                    // next method does not receive them again.
                                    List<MdCheque> listaCheques = null;
                                    if (ChequesList.Count > 0)
                                    {
                                        listaCheques = new List<MdCheque>();
                                        foreach (BsCheque item in ChequesList)
                                        {
                                            listaCheques.Add(item.MdCheque);
                                        }
                                        ChequesList.Clear();
                                    }
                                    // A method whose description contains the word for cheque but
                                    // has no cheques entered clears all surcharges and discounts,
                                    // refreshes the list and returns true without posting
                                    // anything.
                                    if (bsFormaPgto.CadFormaPgto.descricao.ToUpper().Contains("CHEQUE") && listaCheques.IsNullOrEmpty())
                                    {
                                        bsPdv.VendaPdv.Valores.Acrescimo = 0;
                                        bsPdv.VendaPdv.Valores.Acrescimo2 = 0;
                                        bsPdv.VendaPdv.Valores.Desconto = 0;
                                        bsPdv.VendaPdv.Valores.Desconto2 = 0;
                                        AtualizarListView();
                                        return true;
                                    }
                                    // The posting engine is reset with the condition's gross value
                                    // before addForma is called; its installments are read back
                                    // afterward.
                                    RalmefenInicial ralmefenIni = iniciarStruct(condicao.VlrBruto);
                                    bsLancFinanceiro.iniciar(ralmefenIni);

                                    string pMsg = "";
                                    // A condition code of -1 skips addForma and is treated as
                                    // success, leaving pMsg empty. In that case no condition data
                                    // is copied into the promissory note.
                                    if (condicao.CodCondPagto == -1 || bsLancFinanceiro.addForma(bsPdv.Pdv.IdEmpresa, out pMsg, bsFormaPgto._FormaPGTO.CodForma, condicao.CodCondPagto, bsFormaPgto._FormaPGTO.IDAdministradora,
                                                                        condicao.VlrBruto, 0, 0, listaCheques, default(EnmTipoCalculo)))
                                    {
                                        _FormaPgtoPromissoria formaPromissoria = new _FormaPgtoPromissoria();
                                        _CondPgtoPromissoria condPromissoria = new _CondPgtoPromissoria();

                                        if (bsFormaPgto._FormaPGTO.ImprimeComprovante)
                                        {
                                            formaPromissoria.Descricao = bsFormaPgto._FormaPGTO.Descricao;
                                            formaPromissoria.id = bsFormaPgto._FormaPGTO.CodForma;
                                            formaPromissoria.ValorPago = bsFormaPgto._FormaPGTO.ValorPago;
                                            if (condicao.CodCondPagto != -1)
                                            {
                                                condPromissoria.nrTotParcelas = condicao.NumParcelas;
                                                condPromissoria.Descricao = condicao.Descricao;
                                                condPromissoria.ValorPago = condicao.VlrBruto;
                                                condPromissoria.ValorFinanceiro = condicao.VlrLiquido;
                                                condPromissoria.ValorDesconto = condicao.VlrDesconto;
                                                condPromissoria.ValorAcrescimo = condicao.VlrAcrescimo + condicao.VlrTaxa;
                                                condPromissoria.Parcelas = new List<_ParcelaPromissoria>();
                                            }
                                        }
                                        // Replaces the condition's installments with those
                                        // produced by the engine. When a receipt is printed, each
                                        // installment is mirrored into the promissory note, using
                                        // the cheque amount when the cheque has an agency code.
                                        List<MdParcela> listaParcelas = bsLancFinanceiro.getParcelas();
                                        condicao.ObjParcelas = new List<MdParcela>();

                                        foreach (MdParcela parcela in listaParcelas)
                                        {
                                            condicao.ObjParcelas.Add(parcela);
                                            if (bsFormaPgto._FormaPGTO.ImprimeComprovante)
                                            {
                                                _ParcelaPromissoria parcPromissoria = new _ParcelaPromissoria();
                                                parcPromissoria.nrParcela = parcela.NrSequenciaParcela;
                                                parcPromissoria.DTVencimento = parcela.DtVencimento;
                                                if (parcela.ObjCheque != null && parcela.ObjCheque.Conta.CodAgencia != null)
                                                {
                                                    parcPromissoria.ValorParcela = parcela.ObjCheque.Valor;
                                                }
                                                else
                                                    parcPromissoria.ValorParcela = parcela.VlrTotalParcela;

                                                condPromissoria.Parcelas.Add(parcPromissoria);
                                            }
                                        }
                                        // Desconsiderar exibição após pagamento. Caso contrário não faz sentido a parcela já estar parcelada
                                        if (!bsFormaPgto._FormaPGTO.UsaTef && bsPdv.Parametros.Exibe_tela_alterar_parcela.ToBool() && condicao.NumParcelas > 1)
                                        {
                                            List<MdParcela> parcelas = condicao.ObjParcelas;
                                            if (GBL.ExibeParcelas(ref parcelas, bsLancFinanceiro, condicao.VlrLiquido)) // Exibição para alterar vencimento
                                            {
                                                condicao.ObjParcelas = parcelas;
                                                // The note's installments are rebuilt after the due
                                                // dates change.
                                                condPromissoria.Parcelas = new List<_ParcelaPromissoria>();
                                                foreach(MdParcela parcela in parcelas)
                                                {
                                                    // Installments are re-added only when a receipt is
                                                    // printed, so the note's list stays empty otherwise.
                                                    if (bsFormaPgto._FormaPGTO.ImprimeComprovante)
                                                    {
                                                        _ParcelaPromissoria parcPromissoria = new _ParcelaPromissoria();
                                                        parcPromissoria.nrParcela = parcela.NrSequenciaParcela;
                                                        parcPromissoria.DTVencimento = parcela.DtVencimento;
                                                        if (parcela.ObjCheque != null && parcela.ObjCheque.Conta.CodAgencia != null)
                                                        {
                                                            parcPromissoria.ValorParcela = parcela.ObjCheque.Valor;
                                                        }
                                                        else
                                                            parcPromissoria.ValorParcela = parcela.VlrTotalParcela;

                                                        condPromissoria.Parcelas.Add(parcPromissoria);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                string title = BsMsg.RetornaMensagem(107);
                                                title += " " + pMsg;
                                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { title });
                                                return false;
                                            }
                                        }                                        

                                        // Administrator installments are appended to whatever the
                                        // condition already holds; unlike ObjParcelas, they are
                                        // not replaced.
                                        List<MdParcelaAdm> parcAdm = bsLancFinanceiro.getParcelasAdm();
                                        foreach (MdParcelaAdm item in parcAdm)
                                        {
                                            condicao.ObjParcelasAdm.Add(item);
                                        }
                                        if (bsFormaPgto._FormaPGTO.ImprimeComprovante)
                                        {
                                            // Promissory-note methods are merged by id. A second
                                            // payment with the same method adds its value and
                                            // condition to the existing entry. A new entry is
                                            // created only when its condition has installments.
                                            int index = bsPdv.VendaPdv.NotaPromissoria.FormasPgto.FindIndex(t => t.id == formaPromissoria.id);
                                            if (index >= 0)
                                            {
                                                bsPdv.VendaPdv.NotaPromissoria.FormasPgto[index].ValorPago += formaPromissoria.ValorPago;
                                                bsPdv.VendaPdv.NotaPromissoria.FormasPgto[index].Condicoes.Add(condPromissoria);
                                            }
                                            else if (condPromissoria.Parcelas.Count > 0)
                                            {
                                                formaPromissoria.Condicoes.Add(condPromissoria);
                                                bsPdv.VendaPdv.NotaPromissoria.FormasPgto.Add(formaPromissoria);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // addForma refused the payment; message 107 is shown with
                                        // the engine's reason appended.
                                        string title = BsMsg.RetornaMensagem(107);
                                        title += " " + pMsg;
                                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { title });
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Restores the amount to pay and the remaining amount to the
                                    // subtotal and recomputes, so the dropped payment leaves no
                                    // trace in the totals.
                                    bsPdv.VendaPdv.Valores.Pagar = bsPdv.VendaPdv.vlr_subtotal;
                                    bsPdv.VendaPdv.Valores.Restante = bsPdv.VendaPdv.vlr_subtotal;
                                    CalculaPagamento(false);
                                    AtualizarListView(new List<string> { "" }, false);
                                    GBL.Repaint(this);

                                    //Volta para mostrar a conta em aberto
                                    if (Status.EmPagamentoParcialMesa)
                                    {
                                        FNC.IniciaOperacao();
                                        this.Hide();
                                    }
                                }                              
                            }
                            else
                            {
                                //Volta para mostrar a conta em aberto
                                if (Status.EmPagamentoParcialMesa)
                                {
                                    // Cancelling the condition during a partial table payment
                                    // returns to the open account and makes the result false.
                                    FNC.IniciaOperacao();
                                    this.Hide();
                                    ret = false;
                                    GBL.Repaint(this);
                                }

                                CalculaPagamento(false);
                                AtualizarListView(new List<string> { "" }, false);
                                GBL.Repaint(this);
                                // When replaying order methods, a cancelled condition always
                                // yields false, even if the method itself was valid.
                                if (exibeFormasPedido)
                                    ret = false;
                            }
                            GBL.Repaint(this);
                        }
                        else
                        {
                            string message = string.Format("Valor da taxa da forma de pagamento \n R${0} ,excede o valor líquido da venda \n R${1}", cadFormaPgto.vlr_taxa_pgto.ToDecimalFormat(), bsPdv.VendaPdv.Valores.Restante.ToDecimal());
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { message });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and the log is skipped when tipoForma is 99.
                // tipoForma may already have been replaced by the return's or the order's method.
                if (tipoForma != 99)
                    FNC.GravaLogInfo("Erro na função FrmPagamento.ImportaDadosForma exceção (local/mensagem) : (" + ex.StackTrace + ") / (" + ex.Message + ")");
            }

            // On paths without an early return, the result is the last value of ret: from the
            // lookup, the printer check, ValidaFormaPgto, or the cancellation handling.
            return ret;
        }
    }
}
