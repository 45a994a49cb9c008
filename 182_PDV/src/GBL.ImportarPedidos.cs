/*
 * Imports open sales orders from the legacy database into the current PDV sale, and settles orders
 * and returns once a sale is closed. ImportarPedido checks a single order's status and items, then
 * hands that one code to ImportarPedidosCliente. ImportarPedidosCliente counts the client's orders
 * and, when the FrmPedidoVenda dialog returns true, starts a thread that runs the whole import on
 * FrmVendaREF's dispatcher. That import builds bsPdv.listaItensImportacao from the item rows,
 * applies the assembly price rule and the discount check, then stages each item on bsPdv.VendaPdv
 * and calls VendeProdutoPDV. FecharDevolucao records a return transaction and updates the return's
 * status, and FecharPedido sets an order and its items to status BT.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.DL.Tabelas;
using PDV.UI.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;

namespace PDV
{
    public static partial class GBL
    {
        /// <summary>
        /// Returns false when the client has no orders in status AB or MD, with msgErro set, or
        /// when the local-client check fails. Returns true once the FrmPedidoVenda dialog has
        /// closed, whether or not it returned true, because the import itself runs later on the
        /// sale form's dispatcher. It also returns true after any exception caught here.
        /// codPedidoIfood is used only to decide whether the local-client check runs.
        /// codPedidoChecados is passed straight to the dialog.
        /// </summary>
        public static bool ImportarPedidosCliente(int codCliente, int[] codPedidoChecados, string codPedidoIfood, ref string msgErro)
        {
            // SQL and dt are reused: first for the count query, later for each order's item query.
            var SQL = "";
            var dt = new DataTable();

            try
            {
                // Filled by ValidaFormasPagtoPedidos through ref, and shown in the error message
                // when that validation fails.
                int codForma = 0;

                // The batch selects two T-SQL variables, so it returns exactly one row even for an
                // unknown client: cont is then 0 and nomeCli is NULL. Only orders with status AB
                // or MD are counted.
                SQL = "declare @count as int set @count = (SELECT COUNT(*) as CONT FROM PEDIDO WHERE (STATUS = 'AB' OR STATUS = 'MD') AND CODCLI = " + codCliente.ToString() + ") declare @nomeCli as varchar(255) set @nomeCli = (select fantasia from CDCLIENTES where CODCLI = " + codCliente.ToString() + ") select @count as cont, @nomeCli as nomeCli";

                dt = bsPdv.dbLegacy.GetDataTable(SQL);

                int pedCount = 0;
                // Set to false when an order's discount reaches the running item total. This sends
                // the import to the reset branch instead of selling.
                bool vlrAcresDescOk = true;
                List<Pedido> ListaPedidoExcluidos = new List<Pedido> {};

                if (dt != null)
                {
                    foreach (DataRow dtr in dt.Rows)
                    {
                        // The query yields a single row, so this loop reads CONT once. pedCount
                        // stays 0 if dt is null.
                        pedCount = ConvertType.ToInt32(dtr["CONT"]);
                    }
                }

                // Zero open orders skips the dialog entirely and falls to the else branch, which
                // builds msgErro from the client name.
                if (pedCount > 0)
                {
                    // The local-client check runs only for orders without an iFood code, and only
                    // when BarrarClienteNaoCadastrado is exactly 1.
                    if (string.IsNullOrEmpty(codPedidoIfood) && bsPdv.Parametros.BarrarClienteNaoCadastrado == 1)
                    {
                        // Verificar se o cliente existe na base local, caso o cliente não conste na base local, não pode permitir ser importado

                        string chkSql = "select id_cliente from cad_cliente where  id_cliente = " + codCliente.ToString();
                        DataTable dtChk = PDV.BL.bsPdv.dbLocal.GetDataTable(chkSql);

                        // When the client is missing from cad_cliente, the message is shown in a
                        // dialog and msgErro is left untouched before returning false.
                        if (dtChk.Rows.Count <= 0)
                        {
                            string msgOut = string.Format("Pedido não pode ser importado, cliente {0} não consta na base local", codCliente);
                            FrmMensagem frmMsgErro = new FrmMensagem("Pedido", msgOut, false, TextAlignment.Center);
                            frmMsgErro.Owner = GetOwnerWindow();
                            frmMsgErro.ShowDialog();

                            return false;
                        }
                    }

                    // The dialog receives the client code and the order codes that should come
                    // pre-checked.
                    FrmPedidoVenda pedidoVenda = new FrmPedidoVenda(codCliente, codPedidoChecados);
                    var window = GetOwnerWindow();
                    pedidoVenda.Owner = window;

                    // The cast unboxes the nullable ShowDialog result. A null result would throw
                    // and be handled by the catch below, which returns true.
                    if ((bool)pedidoVenda.ShowDialog())
                    {
                        // The thread only forwards the work to FrmVendaREF's dispatcher with
                        // Invoke, so every step below runs on the sale form's UI thread after this
                        // method has returned. Exceptions raised in this body are outside the
                        // surrounding try/catch.
                        Thread t1 = new Thread( () => { FrmVendaREF.Dispatcher.Invoke(() => 
                        {
                            // The import continues only when at least one order in
                            // VendaPdv.Pedidos has a positive CodPedido. Otherwise only the two
                            // closing statements of the Invoke run.
                            if
                            (
                                bsPdv.VendaPdv.Pedidos.Count > 0 &&
                                bsPdv.VendaPdv.Pedidos.FindIndex(p => p.CodPedido > 0) >= 0
                            )
                            {
                                // A false result means the negotiated payment form was not
                                // accepted. The sale screen is then reset and codForma appears in
                                // the error message.
                                if (ValidaFormasPagtoPedidos(bsPdv.VendaPdv.Pedidos, ref codForma))
                                {
                                    bsPdv.VendaPdv.importouPedido = true;
                                    FrmPedeCliente.TipoBuscaCli tipoBusca = FrmPedeCliente.TipoBuscaCli.Codigo;
                                    // Loads the sale's client by its code, using the code search
                                    // type, before any item is sold.
                                    PedeCliBanco(tipoBusca, codCliente.ToString());

                                    // The list is recreated on every import and collects the items
                                    // of all selected orders. The assembly rule and the discount
                                    // check below both work on the whole list.
                                    bsPdv.listaItensImportacao = new List<_ralmefenDadosParaVenda>();

                                    foreach (Pedido ped in bsPdv.VendaPdv.Pedidos)
                                    {
                                        // The correlated subquery joins each item's complements
                                        // with FOR XML PATH(''). Each piece is "DESCRICAO R$
                                        // price, " with a comma as the decimal separator, so two
                                        // complements give "Bacon R$ 3,50, Ovo R$ 2,00, ". The
                                        // column is NULL when there are none. FOR XML escapes XML
                                        // characters such as &. Only items whose STATUS equals the
                                        // order's status are read.
                                        SQL = "" +
                                        $@"	SELECT	*, (						
									  		SELECT c.DESCRICAO + ' R$ ' +
                                          REPLACE (CAST(
                             CONVERT(DECIMAL(10,2),c.PRECOTOTAL) as varchar)
                                                , '.', ',') + ', '
										FROM PEDIDOITEMCOMPLEMENTO c	
									  		WHERE c.CODPEDIDOITEM = i.CODPEDIDOITEM	
									  		FOR XML PATH('') ) AS Complementos
									  	FROM	PEDIDOITEM as i						
									  	WHERE	i.CODPEDIDO = " + ped.CodPedido.ToString() + " AND i.STATUS = '" + (ped.Status ?? "").Replace("'", "''") + "'";

                                        DataTable dtItens = bsPdv.dbLegacy.GetDataTable(SQL);

                                        // An order with no item rows (or a null table) only shows
                                        // a message. The loop goes on to the next order, and the
                                        // order stays in Pedidos.
                                        if (dtItens != null && dtItens.Rows.Count > 0)
                                        {
                                            // Calcula o total dos itens do pedido, para validar se o acréscimo ou desconto não será maior que o total
                                            foreach (DataRow dtr in dtItens.Rows)
                                            {
                                                decimal totalItemBruto = ConvertType.ToDecimal(dtr["TOTALITEMBRUTO"]);
                                                bool precoVendaModificado = ConvertType.ToBool(dtr["PRECOVENDMODIFICADO"]);
                                                decimal precoVenda = ConvertType.ToDecimal(dtr["PRECOVENDBRUTO"]);
                                                decimal precoVendaOriginal = ConvertType.ToDecimal(dtr["PRECOVENDORIG"]);
                                                decimal totalItem = ConvertType.ToDecimal(dtr["TOTALITEM"]);
                                                // Quantity is converted with bsPdv.SYS_NUM_DEC_QTDE
                                                // passed as the second argument.
                                                decimal qtd = ConvertType.ToDecimal(dtr["QTDE"], bsPdv.SYS_NUM_DEC_QTDE);
                                                int IdMontagem = ConvertType.ToInt32(dtr["IDMONTAGEM"]);

                                                // The unit price is PRECOVENDBRUTO when
                                                // PRECOVENDMODIFICADO is set, otherwise
                                                // PRECOVENDORIG.
                                                decimal produtoPreco = ((precoVendaModificado) ? precoVenda : precoVendaOriginal);

                                                int CodigoItem = ConvertType.ToInt32(dtr["CODPEDIDOITEM"]);
                                                string complementos = ConvertType.ToString(dtr["Complementos"]);
                                                string obsItem = ConvertType.ToString(dtr["OBS"]);

                                                if (!String.IsNullOrWhiteSpace(complementos))
                                                {
                                                    // Items with complements always take PRECOVENDBRUTO,
                                                    // whatever the modified flag says.
                                                    produtoPreco = precoVenda;
                                                    // Every complement piece ends in ", ", so removing
                                                    // two characters drops the trailing separator; the
                                                    // complements then come before the item's own OBS.
                                                    // Example: "Bacon R$ 3,50, " and OBS "sem sal"
                                                    // become "Bacon R$ 3,50, sem sal". With an empty OBS
                                                    // the result is just "Bacon R$ 3,50".
                                                    obsItem = complementos.Substring(0, complementos.Length - 2) + ((String.IsNullOrWhiteSpace(obsItem)) ? "" : ", ") + obsItem;
                                                }

                                                // When the order has DescontoCapa set, the
                                                // item-level discount, surcharge and percentage are
                                                // all zeroed, so no discount is applied per item.
                                                // IdMontagem above 0 marks the item as assembled.
                                                bsPdv.listaItensImportacao.Add(new _ralmefenDadosParaVenda 
                                                { 
                                                    CodBarra = dtr["CODBARRA"].AsString(),
                                                    CodObs = "",
                                                    Qtde = qtd, 
                                                    IdVdaComb = 0, 
                                                    VendePeloTotal = false, 
                                                    VlrProduto = produtoPreco, 
                                                    ProdImportado = true, 
                                                    ProdMontado = IdMontagem > 0, 
                                                    QtdeInfo = true,
                                                    NrSerie = dtr["NRSERIE"].AsString(),
                                                    Receita = dtr["RECEITA"].AsString(),
                                                    CodPedidoItem = ConvertType.ToInt32(dtr["CODPEDIDOITEM"]),
                                                    CodPedido = ped.CodPedido,
                                                    codVendedorItem = ConvertType.ToInt32(dtr["CODVENDEDOR"]),
                                                    VlrDescProduto = ((ped.DescontoCapa) ? 0 : ConvertType.ToDecimal(dtr["VLRDESC"])),
                                                    VlrAcresProduto = ((ped.DescontoCapa) ? 0 : ConvertType.ToDecimal(dtr["VLRACRES"])),
                                                    PercDescProduto = ((ped.DescontoCapa) ? 0 : ConvertType.ToDecimal(dtr["PERDESC"])),
                                                    IdMontagem = IdMontagem,
                                                    Obs = obsItem
                                                });
                                            }

                                            // The list is shared by all orders, so this pass runs
                                            // again after each order and a group can include items
                                            // from earlier orders that share the same IdMontagem.
                                            // Values are changed in place, and nothing is added or
                                            // removed during the foreach.
                                            foreach (var item in bsPdv.listaItensImportacao)
                                            {
                                                if (item.ProdMontado)
                                                {
                                                    // Maior sorts descending and takes the first, so every
                                                    // item sharing an IdMontagem gets the highest
                                                    // VlrProduto of its group. Menor takes the lowest.
                                                    // Example: a group with items at 30.00 and 40.00
                                                    // ends with both at 40.00 under Maior and both at
                                                    // 30.00 under Menor. Any other setting leaves the
                                                    // imported prices unchanged.
                                                    switch (bsPdv.Parametros.TipoMontagemItem)
                                                    {
                                                        case EnmMontagemItem.Menor:
                                                            item.VlrProduto = bsPdv.listaItensImportacao.FindAll(p => p.IdMontagem == item.IdMontagem)
                                                                        .OrderBy(p => p.VlrProduto)
                                                                        .First().VlrProduto;
                                                            break;

                                                        case EnmMontagemItem.Maior:
                                                            item.VlrProduto = bsPdv.listaItensImportacao.FindAll(p => p.IdMontagem == item.IdMontagem)
                                                                        .OrderByDescending(p => p.VlrProduto)
                                                                        .First().VlrProduto;
                                                            break;
                                                    }
                                                }
                                            }

                                            // The sum covers every item loaded so far, not only
                                            // this order's items. Example: order A adds 2 x 25.00
                                            // and order B adds 1 x 30.00, so B is checked against
                                            // 80.00.
                                            decimal val = bsPdv.listaItensImportacao.Sum(i => i.Qtde * i.VlrProduto);

                                            // The comparison is >=, so a discount equal to the
                                            // total also fails. Example: VlrDesconto 80.00 against
                                            // a total of 80.00 cancels the import.
                                            if (ped.VlrDesconto >= val)
                                            {// Cancela importacao por estar com valor de desconto maior que o valor do pedido
                                                vlrAcresDescOk = false;
                                                FrmVendaREF.Topmost = false;
                                                // Leaves the order loop, so no further orders are
                                                // loaded. The sale is then not attempted because
                                                // vlrAcresDescOk is false.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            ExibirTelaMsg(new List<string> { "O pedido " + ped.CodPedido.ToString() + " não possui itens." });
                                        }
                                    }

                                    if (ListaPedidoExcluidos.Count > 0)
                                    {
                                        for (var i = 0; i < ListaPedidoExcluidos.Count; i ++)
                                        {
                                            bsPdv.VendaPdv.Pedidos.Remove(ListaPedidoExcluidos[i]);
                                        }
                                    }

                                    // With no orders left, the else branch clears the sale screen
                                    // without a message.
                                    if (bsPdv.VendaPdv.Pedidos.Count > 0)
                                    {
                                        if (vlrAcresDescOk)
                                        {
                                            // Altera nome do cliente
                                            if (bsPdv.VendaPdv.cadClienteVenda != null)
                                            {
                                                // An empty name shows "Sem nome" in the text box,
                                                // but SetaCliente_UI still receives the empty name.
                                                if (bsPdv.VendaPdv.cadClienteVenda.Nome.Equals(""))
                                                {
                                                    FrmVendaREF.txbNomeCliente.Text = "Sem nome";
                                                }
                                                else
                                                {
                                                    FrmVendaREF.txbNomeCliente.Text = bsPdv.VendaPdv.cadClienteVenda.Nome;
                                                }
                                                bsPdv.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                                            }
                                            // The consumer document always comes from the first
                                            // order, even when several orders are imported
                                            // together. Count is above zero here, so index 0
                                            // exists.
                                            bsPdv.VendaPdv.Consumidor.CpfCnpj = bsPdv.VendaPdv.Pedidos[0].DocCliIfood;

                                            // Orders in status MD get CodPedido 0, and the others
                                            // keep theirs. The import items were built earlier and
                                            // still carry the original codes, which the discount
                                            // loop below compares against.
                                            bsPdv.VendaPdv.Pedidos.ForEach(ped => ped.CodPedido = ConvertType.ToInt32((ped.Status == "MD") ? 0 : ped.CodPedido));
                                            // ok ends the item loop once an import has been
                                            // abandoned. fm drives both retry loops: true means
                                            // try the same step again.
                                            bool ok = false; bool fm = false;

                                            foreach (_ralmefenDadosParaVenda h in bsPdv.listaItensImportacao)
                                            {
                                                // With SolicitaVendedor on, each item that has a
                                                // seller found in the database replaces the sale's
                                                // seller. The last such item decides the final one.
                                                if (bsPdv.Parametros.SolicitaVendedor)
                                                {
                                                    if (h.codVendedorItem > 0)
                                                    {
                                                        cad_vendedor vendedor = bsPdv.PDVDAO.CarregaCadVendedor(h.codVendedorItem);

                                                        if (!vendedor.IsNull())
                                                        {
                                                            bsPdv.VendaPdv.Vendedor = FNC.Converte(vendedor);
                                                            // The code is already on FrmVendaREF's dispatcher
                                                            // thread, so this Invoke runs the update inline.
                                                            FrmVendaREF.Dispatcher.Invoke(() =>
                                                            {
                                                                FrmVendaREF.SetaVendedor_UI(vendedor.nome);
                                                            });
                                                        }
                                                    }
                                                }
                                                
                                                // The current item's values are staged on VendaPdv
                                                // before VendeProdutoPDV is called. Every item
                                                // overwrites them, so the staging and the call must
                                                // stay in this order.
                                                bsPdv.VendaPdv.CodBarra = h.CodBarra;
                                                bsPdv.VendaPdv.Qtde = h.Qtde;
                                                bsPdv.VendaPdv.QtdeInfo = h.QtdeInfo;
                                                bsPdv.VendaPdv.ProdImportado = h.ProdImportado;
                                                bsPdv.VendaPdv.ProdMontado = h.ProdMontado;
                                                bsPdv.VendaPdv.VlrProduto = h.VlrProduto;
                                                bsPdv.VendaPdv.Receita = h.Receita;
                                                bsPdv.VendaPdv.NrSerie = h.NrSerie;
                                                bsPdv.VendaPdv.CodPedido = h.CodPedido;
                                                bsPdv.VendaPdv.ObservacaoItem = h.Obs;

                                                // Repeats the sale of the same item while the
                                                // operator chooses to retry after a failure.
                                                do
                                                {
                                                    if (bsPdv.VendaPdv.VendeProdutoPDV(false, false, false, -1))
                                                    {
                                                        // Volta para a variável após venda de produto (Nessa rotina a variável guarda o CODPEDIDOITEM e não o código do pedido)

                                                        if (h.VlrDescProduto > 0.00M)
                                                        {
                                                            // With an ECF, the discount is applied through
                                                            // DescontoPedidoItemECF and can be retried. Without
                                                            // one, it is written to the product and the grid is
                                                            // refreshed.
                                                            if (bsPdv.Pdv.UsaEcf)
                                                            {
                                                                //Aplica Desconto somente para itens que constam do PDV
                                                                fm = true;
                                                                do
                                                                {
                                                                    // listaProd.Count is passed as the position, which
                                                                    // points at the product just sold. A false result
                                                                    // asks the operator whether to retry.
                                                                    if (bsPdv.VendaPdv.DescontoPedidoItemECF(bsPdv.VendaPdv.listaProd.Count, h.VlrDescProduto, h.PercDescProduto) == false)
                                                                    {
                                                                        fm = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro na importação do pedido " + h.CodPedido.ToString() + ". Deseja tentar novamente?", false);
                                                                        if (fm == false)
                                                                        {
                                                                            ExibirTelaMsg(new List<string> { "Não foi possível importar o pedido " + h.CodPedido.ToString() });
                                                                            if (bsPdv.VendaPdv.Pedidos.Count > 1)
                                                                            {
                                                                                ExibirTelaMsg(new List<string> { "Não foi possível importar o(s) pedido(s)." });
                                                                            }

                                                                            // When the operator declines, the open receipt is
                                                                            // closed with FechamentoEspecial(false) before the
                                                                            // sale screen is reset.
                                                                            if (bsPdv.VendaPdv.CupomFAberto)
                                                                            {
                                                                                BsVenda.FechamentoEspecial(false);
                                                                            }

                                                                            // Resets the in-memory product list, the grid and
                                                                            // the sale form fields. This leaves the orders open,
                                                                            // as the following message says.
                                                                            bsPdv.VendaPdv.listaProd = new List<Produto>();
                                                                            bsPdv.LimpaGridHoraOperVenda();
                                                                            FrmVendaREF.Iniciar();
                                                                            Status.EmProcessoVenda = false;
                                                                            FrmVendaREF.lstVenda.ItemsSource = null;
                                                                            FrmVendaREF.txbSubTotal.Text = "";
                                                                            FrmVendaREF.txbVolume.Text = "";
                                                                            FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                                                            FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                                                            FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                                                            FrmVendaREF.ucDisplayOperador.Focus();
                                                                            TelaOwner = FrmVendaREF;
                                                                            FrmVendaREF.SetaVendedor_UI("");
                                                                            FrmVendaREF.SetaCliente_UI("");

                                                                            TelaOwner = FrmVendaREF;
                                                                            fm = false;
                                                                            ExibirTelaMsg(new List<string> { "A venda do PDV foi cancelada. O(s) Pedido(s) continua(m) em aberto." });
                                                                            ok = true;
                                                                            // This break leaves only the discount retry loop. ok
                                                                            // = true then ends the item loop after the current
                                                                            // iteration, and SetFormasPagtoPedidos below still
                                                                            // runs.
                                                                            break;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        fm = false;
                                                                    }
                                                                } while (fm);
                                                            }
                                                            else
                                                            {
                                                                // Count - 1 is the product just added by
                                                                // VendeProdutoPDV. The refresh uses the same index.
                                                                bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].VlrDesconto = h.VlrDescProduto;

                                                                bsPdv.AtualizaGridVolumeSubtotal(bsPdv.VendaPdv.listaProd.Count - 1, false, true, false);
                                                            }

                                                            // Once an item discount has been applied, the first
                                                            // order whose CodPedido matches the item's code has
                                                            // its order-level VlrDesconto set to 0.
                                                            foreach (Pedido p in bsPdv.VendaPdv.Pedidos)
                                                            {
                                                                if (p.CodPedido == h.CodPedido)
                                                                {
                                                                    p.VlrDesconto = 0;
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        // A successful sale ends the retry loop for this
                                                        // item.
                                                        fm = false;
                                                    }
                                                    else
                                                    {
                                                        // A failed sale asks whether to retry. Answering no
                                                        // runs the same abandonment steps as the ECF
                                                        // discount failure.
                                                        fm = ExibeTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro na importação do pedido " + h.CodPedido.ToString() + ". Deseja tentar novamente?", false);
                                                        if (fm == false)
                                                        {
                                                            ExibirTelaMsg(new List<string> { "Não foi possível importar o pedido " + h.CodPedido.ToString() });
                                                            if (bsPdv.VendaPdv.Pedidos.Count > 1)
                                                            {
                                                                ExibirTelaMsg(new List<string> { "Não foi possível importar o(s) pedido(s)." });
                                                            }

                                                            if (bsPdv.VendaPdv.CupomFAberto)
                                                            {
                                                                BsVenda.FechamentoEspecial(false);
                                                            }

                                                            bsPdv.VendaPdv.listaProd = new List<Produto>();
                                                            bsPdv.LimpaGridHoraOperVenda();
                                                            FrmVendaREF.Iniciar();
                                                            Status.EmProcessoVenda = false;
                                                            FrmVendaREF.lstVenda.ItemsSource = null;
                                                            FrmVendaREF.txbSubTotal.Text = "";
                                                            FrmVendaREF.txbVolume.Text = "";
                                                            FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                                            FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                                            FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                                            FrmVendaREF.ucDisplayOperador.Focus();
                                                            TelaOwner = FrmVendaREF;
                                                            FrmVendaREF.SetaVendedor_UI("");
                                                            FrmVendaREF.SetaCliente_UI("");

                                                            TelaOwner = FrmVendaREF;
                                                            fm = false;
                                                            ExibirTelaMsg(new List<string> { "A venda do PDV foi cancelada. O(s) Pedido(s) continua(m) em aberto." });
                                                            ok = true;
                                                            // Leaves the retry loop. ok = true then stops the
                                                            // item loop.
                                                            break;
                                                        }
                                                        // Before the retry, the item's values are staged
                                                        // again on VendaPdv for the next VendeProdutoPDV
                                                        // call.
                                                        bsPdv.VendaPdv.CodBarra = h.CodBarra;
                                                        bsPdv.VendaPdv.Qtde = h.Qtde;
                                                        bsPdv.VendaPdv.QtdeInfo = h.QtdeInfo;
                                                        bsPdv.VendaPdv.ProdImportado = h.ProdImportado;
                                                        bsPdv.VendaPdv.ProdMontado = h.ProdMontado;
                                                        bsPdv.VendaPdv.VlrProduto = h.VlrProduto;
                                                        bsPdv.VendaPdv.Receita = h.Receita;
                                                        bsPdv.VendaPdv.NrSerie = h.NrSerie;
                                                        bsPdv.VendaPdv.CodPedido = h.CodPedido;
                                                    }
                                                } while (fm);

                                                if (ok)
                                                {
                                                    break;
                                                }
                                            }

                                            // Runs after the item loop, whether every item was
                                            // sold or the loop was cut short.
                                            SetFormasPagtoPedidos(bsPdv.VendaPdv.Pedidos);
                                        }
                                        else
                                        {
                                            // Reached when an order's discount reached the item
                                            // total. The screen is cleared and the message names
                                            // the surcharge/discount limit.
                                            bsPdv.VendaPdv.listaProd = new List<Produto>();
                                            bsPdv.LimpaGridHoraOperVenda();
                                            FrmVendaREF.Iniciar();
                                            Status.EmProcessoVenda = false;
                                            FrmVendaREF.lstVenda.ItemsSource = null;
                                            FrmVendaREF.txbSubTotal.Text = "";
                                            FrmVendaREF.txbVolume.Text = "";
                                            FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                            FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                            FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                            FrmVendaREF.ucDisplayOperador.Focus();
                                            TelaOwner = FrmVendaREF;
                                            FrmVendaREF.SetaVendedor_UI("");
                                            FrmVendaREF.SetaCliente_UI("");
                                            ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Não foi possível importar o(s) pedido(s).", "Valor de acréscimo/desconto maior que o permitido." });
                                        }
                                    }
                                    else
                                    {
                                        // No orders remain in Pedidos. The screen is cleared the
                                        // same way, without a message.
                                        bsPdv.VendaPdv.listaProd = new List<Produto>();
                                        bsPdv.LimpaGridHoraOperVenda();
                                        FrmVendaREF.Iniciar();
                                        Status.EmProcessoVenda = false;
                                        FrmVendaREF.lstVenda.ItemsSource = null;
                                        FrmVendaREF.txbSubTotal.Text = "";
                                        FrmVendaREF.txbVolume.Text = "";
                                        FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                        FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                        FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                        FrmVendaREF.ucDisplayOperador.Focus();
                                        TelaOwner = FrmVendaREF;
                                        FrmVendaREF.SetaVendedor_UI("");
                                        FrmVendaREF.SetaCliente_UI("");
                                    }
                                }
                                else
                                {// Forma de pagamento negociada não encontrada no PDV

                                    // Unlike the other resets, this one leaves the subtotal,
                                    // volume, seller and client fields as they are.
                                    bsPdv.VendaPdv.listaProd = new List<Produto>();
                                    bsPdv.LimpaGridHoraOperVenda();
                                    FrmVendaREF.Iniciar();
                                    Status.EmProcessoVenda = false;
                                    FrmVendaREF.lstVenda.ItemsSource = null;
                                    FrmVendaREF.ucDisplayOperador.txtDisplayTop.Text = "";
                                    FrmVendaREF.ucDisplayOperador.txtNumberInput.Text = "";
                                    FrmVendaREF.ucDisplayOperador.txtDisplayBottomRight.Text = "";
                                    FrmVendaREF.ucDisplayOperador.Focus();
                                    TelaOwner = FrmVendaREF;
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { $" Erro ao importar Pedido(s).\n Forma de pagamento negociada código: '{codForma}'  inexistente ou não configurada para uso no PDV" });
                                }
                            }

                        // These two steps run at the end of every path inside the Invoke,
                        // including the case where no order had a positive code.
                        bsPdv.VendaPdv.CodPedido = 0;
                        FrmVendaREF.Topmost = false;
                        });
                    });
                    t1.Start(); // Necessário executar dentro de uma TASK para não travar a tela de pedidos do cliente que também precisa ser fechada.

                    }

                    // Returned as soon as the thread starts, and also when the dialog did not
                    // return true. The import's outcome is only reported through the messages
                    // shown on the sale screen.
                    return true;
                }
                else
                {
                    // The client's trade name from the count query is added in front of the
                    // message when it is not empty.
                    string nomeCli = dt.GetCell<string>("nomeCli");

                    msgErro = nomeCli.IsNotNullOrEmpty() ? nomeCli + Environment.NewLine + "Não possui pedido(s)." : "Não possui pedido(s).";
                }
            }
            catch
            {
                // Exceptions raised before the thread starts are reported with a generic message,
                // and the method then returns true.
                ExibirTelaMsg(new List<string> { "Não foi possível importar o(s) pedido(s)." });
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up a single order by code and sets msgErro from its status. When the status is AB
        /// or MD and the order has items, it returns ImportarPedidosCliente's result for the
        /// order's client and that one code. All other cases return false, except the catch, which
        /// returns true.
        /// </summary>
        public static bool ImportarPedido(int CodPedido, ref string msgErro)
        {
            try
            {
                // Pedidos is replaced with a list holding one default Pedido before the lookup.
                // Both the no-items path and the null-table path replace it again with an empty
                // list.
                bsPdv.VendaPdv.Pedidos = new List<Pedido>();
                bsPdv.VendaPdv.Pedidos.Add(new Pedido());

                var Status = "";
                int CodCli = 0;
                var CodPedidoIFood = "";

                // Pesquisa status do pedido
                var SQL = "SELECT * FROM PEDIDO WHERE CODPEDIDO = " + CodPedido.ToString();
                DataTable dt = bsPdv.dbLegacy.GetDataTable(SQL);

                if (dt != null)
                {
                    // Only one row is expected; with no rows Status stays empty and the switch
                    // below reports "Pedido Inexistente".
                    foreach (DataRow dtr in dt.Rows)
                    {
                        Status = dtr["STATUS"].AsString();
                        CodCli = ConvertType.ToInt32(dtr["CODCLI"]);
                        CodPedidoIFood = dtr["CODPEDIDO_IFOOD"].AsString();
                    }
                }

                if (Status == "AB" || Status == "MD")
                {
                    // Status here can only be AB or MD, since it comes from the check above, and
                    // it is matched against the items' own STATUS.
                    SQL = "SELECT * FROM PEDIDOITEM WHERE CODPEDIDO = " + CodPedido.ToString() + " AND STATUS = '" + Status + "'";

                    DataTable dtItens = bsPdv.dbLegacy.GetDataTable(SQL);

                    // A null item table sets no message: Pedidos is emptied and the method returns
                    // false with msgErro unchanged.
                    if (dtItens != null)
                    {
                        if (dtItens.Rows.Count > 0)
                        {
                            // Passing the order's iFood code means a non-empty code skips the
                            // local-client check in ImportarPedidosCliente.
                            return ImportarPedidosCliente(CodCli, new int[] { CodPedido }, CodPedidoIFood, ref msgErro);
                        }
                        else
                        {
                            msgErro = "Não possui itens.";
                        }
                    }

                    bsPdv.VendaPdv.Pedidos = new List<Pedido>();
                }
                else
                {
                    // Only BT and CA have their own messages. Any other status, including an empty
                    // one when no row was found, counts as a missing order.
                    switch (Status)
                    {
                        case "BT":
                            {
                                msgErro = "Pedido Baixado.";
                            }
                            break;

                        case "CA":
                            {
                                msgErro = "Pedido Cancelado.";
                            }
                            break;

                        default:
                            {
                                msgErro = "Pedido Inexistente.";
                            }
                            break;
                    }

                    return false;
                }
            }
            catch
            {
                ExibirTelaMsg(new List<string> { "Não foi possível importar o(s) pedido(s)." });
                return true;
            }

            return false;
        }

        #region Fechar Devolução - Atualiza Status da Devolução
        /// <summary>
        /// Does nothing unless a return with a positive code is attached to the sale. Exceptions,
        /// including a missing payment form for the return's operation, are logged and not shown.
        /// </summary>
        public static void FecharDevolucao()
        {
            try
            {
                if (bsPdv.VendaPdv.Devolucao.Codigo > 0)
                {
                    // Alimenta Tabela de Transação da Devolução
                    var dbCmd = new DatabaseCommand(bsPdv.dbLegacy);
                    // The new transaction key is MAX + 1, computed in the same batch as the
                    // insert, and starts at 1 on an empty table. DATA takes the server's
                    // GETDATE().
                    dbCmd.CommandText =
                    $@" Declare @NewId integer = (SELECT ISNULL(MAX(CODDEVOLUCAO_TRANSACAO),0)+1 FROM CDDEVOLUCAO_TRANSACAO) " +
                    $@" insert into CDDEVOLUCAO_TRANSACAO(CODDEVOLUCAO_TRANSACAO, CODDEVOLUCAO, VALOR, [DATA])" +
                    $@" VALUES " +
                    $@" (@NewId, @CodDevolucao, @Valor, GETDATE())";
                    // The transaction value is ValorPago of the first payment form whose CodForma
                    // equals the return's CodFormaOperacao. If none matches, Find returns null and
                    // the exception is logged by the catch.
                    decimal valorTransacao = bsPdv.VendaPdv.FormasList.Find(p => p.CodForma == bsPdv.VendaPdv.Devolucao.CodFormaOperacao).ValorPago;

                    dbCmd.Parameters["CodDevolucao"] = bsPdv.VendaPdv.Devolucao.Codigo;
                    dbCmd.Parameters["Valor"] = valorTransacao;

                    int ret = dbCmd.ExecuteNonQuery();
                    // The command object is cleared before it is reused for the status update.
                    dbCmd.Clear();

                    // BT when the paid value equals the remaining value, otherwise PC. Example:
                    // 100.00 remaining and 100.00 paid gives BT; 40.00 paid gives PC.
                    string status = ((valorTransacao == bsPdv.VendaPdv.Devolucao.ValorRestanteOperacao) ? "BT" : "PC");
                    dbCmd.CommandText = @"UPDATE CDDEVOLUCAO SET STATUS = @Status where CODDEVOLUCAO = @CodDevolucao";
                    dbCmd.Parameters["CodDevolucao"] = bsPdv.VendaPdv.Devolucao.Codigo;
                    dbCmd.Parameters["Status"] = status;
                    ret = dbCmd.ExecuteNonQuery();

                    bool ok = ret > 0;
                }
            }
            catch (Exception e)
            {
                // Failures are only written to the warning log, so the sale carries on without a
                // message.
                FNC.GravaLogAviso(e.ToString());
            }
        }
        #endregion
        #region Fechar Pedidos - Atualiza Status do Pedido e dos Itens para BAIXADO!
        /// <summary>
        /// Sets the order and all of its items to status BT when the order has a non-zero code and
        /// status AB (compared in upper case). Orders in other statuses, MD included, are left
        /// unchanged. A null Status throws and shows the failure message.
        /// </summary>
        public static void FecharPedido(Pedido pedido)
        {
            try
            {
                // Blocks the calling thread for 900 ms before the status check.
                System.Threading.Thread.Sleep(900);

                if (pedido.CodPedido != 0 && pedido.Status.ToUpper().Equals("AB"))
                {
                    // When the legacy server cannot be reached, the operator sees a message and
                    // nothing is updated.
                    if (FNC.TentarConectarDbLegacy(false))
                    {
                        // DTBAIXA gets the server's date without the time, formatted as yyyyMMdd
                        // independently of the current culture of the PDV process.
                        string SQLPedido = "UPDATE PEDIDO SET STATUS = 'BT', DTBAIXA = '" + bsPdv.dbLegacy.GetDateTimeServer().ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' WHERE CODPEDIDO = " + pedido.CodPedido.ToString();
                        string SQLItens = "UPDATE PEDIDOITEM SET STATUS = 'BT' WHERE CODPEDIDO = " + pedido.CodPedido.ToString();

                        // && short-circuits, so the items are updated only if the order update
                        // affected at least one row.
                        bool ok = bsPdv.dbLegacy.ExecuteNonQuery(SQLPedido) > 0 && bsPdv.dbLegacy.ExecuteNonQuery(SQLItens) > 0;
                    }
                    else
                    {
                        ExibirTelaMsg(new List<string> { "Não foi possível encontrar o servidor.", "Não foi possível baixar o pedido " + pedido.CodPedido.ToString() + "." });
                    }
                }
            }
            catch
            {
                // Any exception, including a failed update, shows that the order could not be
                // closed. The order keeps its current status.
                ExibirTelaMsg(new List<string> { "Não foi possível baixar o pedido " + pedido.CodPedido.ToString() + "." });
            }
        }
        #endregion
    }
}
