/*
 * Loads, prices and saves one sales order together with its items, and posts the stock and
 * commission movements that go with it. Open fills Tab and two item lists from the stored
 * procedure's header and item tables. Save writes the header, re-inserts the items, moves stock
 * for each saved item and complement, and on update reverses stock for loaded items that are no
 * longer present. The totals methods work only on the decimal properties, so callers must fill
 * TotalBrutoItem and the item discount and surcharge totals first. calculaComissaoVendedor reads
 * Lancamento's payment forms and adds vendor commission entries, with due dates, back into
 * Lancamento.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Draberix.Solus.Param;
using Draberix.Database;
using Draberix.Class;
using Draberix.Serialization;
using Draberix.Log_Events;
using Balancas;
using static Draberix.Solus.FindProd;
using Draberix.Solus.MovEstoque;
using Draberix.Solus.Structs;
using static Draberix.Solus.Financeiro.FinanceiroBL;
using Draberix.Solus.Financeiro.ML;
using Draberix.Sql_Assistant;

namespace Draberix.Solus.Data
{
    /// <summary>
    /// Extends mdlCrud, passing it the connection and the assistant, and overrides its Open and
    /// Save. State lives both in Tab (the persisted header) and in the loose total properties
    /// below, which are not stored by Save.
    /// </summary>
    public class bsPEDIDO : mdlCrud
    {
        public bool isImportacao { get; set; }
        public bool isModelo { get; set; }
        public bool isWeb { get; set; } // se e um pedido vindo do site
        /// <summary>
        /// Open sets this from a separate DTENTREGA query. Save writes DTENTREGA only when it is
        /// true and writes null otherwise, so an update from an instance where it stayed false
        /// clears the stored delivery date.
        /// </summary>
        public bool gravaDataEntrega { get; set; }
        /// <summary>
        /// Open sets this from a separate HRENTREGA query. Save writes HRENTREGA only when it is
        /// true and writes null otherwise.
        /// </summary>
        public bool gravaHoraEntrega { get; set; }
        public int idPedPropOrigem { get; set; }
        /// <summary>
        /// Save sends CODPEDIDOWEB only when this is SITE. defineOrigem looks up the origin row
        /// whose description equals this value's enum name.
        /// </summary>
        public enmPedidoOrigem OrigemPedido { get; set; }

        public decimal TotalLiquidoItem { get; set; }       // LÍQUIDO ITENS            E.: EX.: 98,00  (qtde 2 e valor 50 - 2 desconto de 1)
        public decimal TotalVlrDescontoItem { get; set; }   // DESCONTO ITENS VALOR
        public decimal TotalVlrAcresItem { get; set; }      // ACRESCIMO ITENS VALOR

        public decimal ValorDescontoPedido { get; set; }    // DESCONTO VALOR PEDIDO
        /// <summary>
        /// Each percentage pairs with the value above it. calcularDescontoAcrescimoPedido derives
        /// both from item totals, while setarDescAcres rebuilds whichever side is set from
        /// TotalBrutoItem.
        /// </summary>
        public decimal PercDescontoPedido { get; set; }
        public decimal ValorAcrescimoPedido { get; set; }   // ACRESCIMO VALOR PEDIDO
        public decimal PercAcrescimoPedido { get; set; }

        /// <summary>
        /// Base of every percentage in calcularDescontoAcrescimoPedido and setarDescAcres. A value
        /// of zero or less makes the first of these reset all totals, this one included.
        /// </summary>
        public decimal TotalBrutoItem { get; set; }         // BRUTO NA CAPA TOTAL BRUTO

        /// <summary>
        /// calcularTotalPedido adds to this value, whereas calcularDescontoAcrescimoPedido
        /// overwrites it, so the order of those calls decides the result.
        /// </summary>
        public decimal TotalPedido { get; set; }            // TOTAL PEDIDO  
        public decimal TotalAcrescCondicao { get; set; }    // TOTAL ACRESC. CONDIÇÃO
        /// <summary>
        /// Example: TotalPedido 98.00 and TotalAcrescCondicao 2.00 give 100.00.
        /// </summary>
        public decimal TotalPedidoTitulo
        {
            get { return TotalPedido + TotalAcrescCondicao; } // TOTAL LÍQUIDO NA CAPA TOTAL PEDIDO
        }


        /// <summary>
        /// Rebuilt by calculaDescontoDevolucao from payment forms flagged as returns, then added
        /// into TotalDescontoComissao.
        /// </summary>
        public decimal TotalDescontoDevolucao { get; set; }
        /// <summary>
        /// Reset to zero at the start of each calculaDescontoComissao run, then rebuilt from
        /// payment conditions plus the return total.
        /// </summary>
        public decimal TotalDescontoComissao { get; set; }

        public int idEntregador
        {
            get;
            set;
        }

        public int idMontagem
        {
            get;
            set;
        }

        public int idTotalMontagem
        {
            get;
            set;
        }

        /// <summary>
        /// Open sets this to match Tab.TIPODESCONTO. Save writes its enum name to TIPODESCACRES, or
        /// null for NENHUM.
        /// </summary>
        public enmTipoDesconto tipoDesconto { get; set; }
        private PEDIDO _Tab = new PEDIDO();
        /// <summary>
        /// Current items. On update Save deletes every stored item of the order and inserts these
        /// again.
        /// </summary>
        private List<bsPEDIDOITEM> _PedidoItens = new List<bsPEDIDOITEM>();
        private ralmefenTabPreco _tabelaDePreco;
        /// <summary>
        /// Snapshot taken by Open, holding the very same item objects as _PedidoItens at load time.
        /// recompoeEstoque compares it with the current list to find items that were removed.
        /// </summary>
        private List<bsPEDIDOITEM> _PedidoItensAlteracao = new List<bsPEDIDOITEM>();
        private List<bsPEDIDOFORMAPGTO> _PedidoFormaPgto = new List<bsPEDIDOFORMAPGTO>();
        private List<int> _codPropostasImportadas = new List<int>();
        private int _codVendedor;

        protected LogEvents le;
        protected dbUtils dbU;
        protected Draberix.Solus.Param.Parametros par;
        protected AlterarEstoque ae;
        /// <summary>
        /// Rebuilt by setItensVenda with one product per order item, as input to the vendor
        /// commission calculation.
        /// </summary>
        private List<Prod> ItensVenda;
        private Prod _objProdutos;
        /// <summary>
        /// Per-vendor commission results. calculaComissaoVendedor replaces this list only when
        /// there are items for sale.
        /// </summary>
        private List<Comissao._VendedorComissao> listaVendedores;
        /// <summary>
        /// Open replaces this for each item row, so each list entry is a distinct object rather
        /// than this constructor-made instance.
        /// </summary>
        private bsPEDIDOITEM bsItens;
        private FindProd fp;

        /// <summary>
        /// When false, every stock-moving method in this class returns without posting any
        /// movement.
        /// </summary>
        public bool TemplateBaixaEstoque = true;

        /// <summary>
        /// Opens the general and sales parameters at once because the stock mover below and later
        /// calls read from them: stock type, PedidoAlteraEstoque and the digit counts.
        /// </summary>
        public bsPEDIDO(DatabaseConnection adb, SqlAssistant asa) : base(adb, asa)
        {
            le = new LogEvents();
            dbU = new dbUtils(adb);
            par = new Parametros(adb);
            par.Geral.Open();
            par.Vendas.Open();
            // The stock mover is bound to the sales stock type, so par.Vendas must already be open
            // at this point.
            ae = new AlterarEstoque(adb, dbU, par.Vendas.IdCdTipoEstoque, 0, "", true);
            bsItens = new bsPEDIDOITEM(base.db, base.sa);
            fp = new FindProd(adb, dbU);
        }

        public PEDIDO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        public ralmefenTabPreco TabelaDePreco
        {
            get { return _tabelaDePreco; }
            set { _tabelaDePreco = value; }
        }

        public List<bsPEDIDOITEM> PedidoItens
        {
            get { return _PedidoItens; }
            set { _PedidoItens = value; }
        }

        public int CodVendedor
        {
            get { return _codVendedor; }
            set { _codVendedor = value; }
        }

        public List<bsPEDIDOFORMAPGTO> PedidoFormaPgto
        {
            get { return _PedidoFormaPgto; }
            set { _PedidoFormaPgto = value; }
        }

        public List<int> CodPropostasImportadas
        {
            get { return _codPropostasImportadas; }
            set { _codPropostasImportadas = value; }
        }

        public List<bsPEDIDOITEM> PedidoItensAlteracao
        {
            get { return _PedidoItensAlteracao; }
            set { _PedidoItensAlteracao = value; }
        }

        public Prod ObjProdutos
        {
            get { return _objProdutos; }
            set { _objProdutos = value; }
        }

        /// <summary>
        /// Reads the header from the first table and the items from the second table of
        /// sp_busca_pedido. If no header row comes back, nothing is changed, so Tab and both item
        /// lists keep what they held before.
        /// </summary>
        public override void Open(int ID)
        {
            DataSet dsPedido = db.AsDataset("exec sp_busca_pedido " + ID.ToString());
            if (dsPedido.Tables.Count > 0 && dsPedido.Tables[0].Rows.Count > 0)
            {
                int nsoma = 1 + ((dsPedido.Tables.Count > 1) && (dsPedido.Tables[1].Rows.Count > 0) ? dsPedido.Tables[1].Rows.Count : 0);

                _Tab.CODPEDIDO = ConvertValue.ToInt("CODPEDIDO", dsPedido);
                _Tab.DTEMISSAO = ConvertValue.ToDateTime("DTEMISSAO", dsPedido);
                _Tab.DESCRICAO_MODELO = ConvertValue.ToString("DESCRICAO_MODELO", dsPedido);
                _Tab.CODCLI = ConvertValue.ToInt("CODCLI", dsPedido);
                _Tab.CODCLI_ANTERIOR = ConvertValue.ToString("CODCLI_ANTERIOR", dsPedido);
                _Tab.CODCOND = ConvertValue.ToInt("CODCOND", dsPedido);
                _Tab.VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL", dsPedido);
                _Tab.PERDESC = ConvertValue.ToDecimal("PERDESC", dsPedido);
                _Tab.PERACRES = ConvertValue.ToDecimal("PERACRES", dsPedido);
                _Tab.VLRDESC = ConvertValue.ToDecimal("VLRDESC", dsPedido);
                _Tab.VLRACRES = ConvertValue.ToDecimal("VLRACRES", dsPedido);
                _Tab.OBS = ConvertValue.ToString("OBS", dsPedido);
                _Tab.STATUS = ConvertValue.ToString("STATUS", dsPedido);
                _Tab.CODUSUARIO = ConvertValue.ToInt("CODUSUARIO", dsPedido);
                _Tab.IMPORTACAO = ConvertValue.ToBool("IMPORTACAO", dsPedido);
                _Tab.NOMECOMPT = ConvertValue.ToString("NOMECOMPT", dsPedido);
                _Tab.CODFORMA = ConvertValue.ToInt("CODFORMA", dsPedido);
                _Tab.IDPEDPROPORIGEM = ConvertValue.ToInt("IDPEDPROPORIGEM", dsPedido);
                _Tab.VLRPAGO = ConvertValue.ToDecimal("VLRPAGO", dsPedido);
                _Tab.TROCO = ConvertValue.ToDecimal("TROCO", dsPedido);
                _Tab.DESC_COMISSAO = ConvertValue.ToDecimal("DESC_COMISSAO", dsPedido);
                _Tab.IDLANCTELAS = ConvertValue.ToString("IDLANCTELAS", dsPedido);
                _Tab.HREMISSAO = ConvertValue.ToDateTime("HREMISSAO", dsPedido);
                _Tab.CODTPENTR = ConvertValue.ToInt("CODTPENTR", dsPedido);
                _Tab.CODTABPRECO = ConvertValue.ToInt("CODTABPRECO", dsPedido);
                _Tab.CODPEDIDOWEB = ConvertValue.ToInt("CODPEDIDOWEB", dsPedido);
                _Tab.DTBAIXA = ConvertValue.ToDateTime("DTBAIXA", dsPedido);
                // The delivery date is copied into Tab only when this separate query finds a
                // stored value. The same flag later decides whether Save writes the column or
                // nulls it.
                gravaDataEntrega = db.SQL(" SELECT DTENTREGA FROM PEDIDO " +
                                    " WHERE CODPEDIDO = '" + _Tab.CODPEDIDO.ToString() + "'").ToString() != "";

                // Same check for the delivery hour, gating both the copy into HRENTREGA below and
                // Save's write of that column.
                gravaHoraEntrega = db.SQL(" SELECT HRENTREGA FROM PEDIDO " +
                                    " WHERE CODPEDIDO = '" + _Tab.CODPEDIDO.ToString() + "'").ToString() != "";

                if (gravaDataEntrega)
                {
                    _Tab.DTENTREGA = ConvertValue.ToDateTime("DTENTREGA", dsPedido);
                }
                if (gravaHoraEntrega)
                {
                    _Tab.HRENTREGA = ConvertValue.ToDateTime("HRENTREGA", dsPedido);
                }
                _Tab.MODELO = ConvertValue.ToBool("MODELO", dsPedido);
                _Tab.IDENTREGADOR = ConvertValue.ToInt("IDENTREGADOR", dsPedido);
                _Tab.CODZONA = ConvertValue.ToInt("CODZONA", dsPedido);
                _Tab.VLRPGTOTXENTREGA = ConvertValue.ToDecimal("VLRPGTOTXENTREGA", dsPedido);
                _Tab.STATUSMOVIMENTACAO = ConvertValue.ToInt("STATUSMOVIMENTACAO", dsPedido);
                _Tab.DTMOVTO = ConvertValue.ToDateTime("DTMOVTO", dsPedido);
                _Tab.DESCRICAO_MODELO = ConvertValue.ToString("DESCRICAO_MODELO", dsPedido);
                this.Tab.CODTEMPLATE = ConvertValue.ToInt("CODTEMPLATE", dsPedido);
                _Tab.CONJUNTODIFEREICMS = ConvertValue.ToBool("CONJUNTO_DIFERE_ICMS", dsPedido);
                _Tab.CLIENTEPRODRURAL = ConvertValue.ToBool("PRODUTOR_RURAL", dsPedido);
                this.Tab.BAIXAR_ESTOQUE_BAIXA_PEDIDO = ConvertValue.ToInt("BAIXAR_ESTOQUE_BAIXA_PEDIDO", dsPedido);

                // Any TIPODESCACRES text other than ITEM or CAPA maps to NENHUM. Save writes null
                // for NENHUM, so reading and saving keeps the stored state.
                if (ConvertValue.ToString("TIPODESCACRES", dsPedido) == "ITEM")
                {
                    this.Tab.TIPODESCONTO = enmTipoDesconto.ITEM;
                    this.tipoDesconto = enmTipoDesconto.ITEM;
                }
                else if (ConvertValue.ToString("TIPODESCACRES", dsPedido) == "CAPA")
                {
                    this.Tab.TIPODESCONTO = enmTipoDesconto.CAPA;
                    this.tipoDesconto = enmTipoDesconto.CAPA;
                }
                else
                {
                    this.Tab.TIPODESCONTO = enmTipoDesconto.NENHUM;
                    this.tipoDesconto = enmTipoDesconto.NENHUM;
                }

                // Both lists are cleared so that a second Open on the same instance does not pile
                // items from several orders together.
                PedidoItens.Clear();
                PedidoItensAlteracao.Clear();

                if (dsPedido.Tables.Count > 1 && dsPedido.Tables[1].Rows.Count > 0)
                {
                    // The row-indexed reads below receive the whole dataset. After this removal
                    // the item table is the first table, so those reads point at item rows.
                    dsPedido.Tables.RemoveAt(0);
                    for (int i = 0; i < dsPedido.Tables[0].Rows.Count; i++)
                    {
                        // A new item per row. Adding the same instance each time would make every
                        // list entry point to a single object.
                        bsItens = new bsPEDIDOITEM(base.db, base.sa);

                        Prod objProd = new Prod();

                        // Product data for the row's barcode is filled into objProd, which is then
                        // handed to Preenche and copied into the item's own product.
                        fp.PreencheDadosProd(ConvertValue.ToString("CODBARRA", i, dsPedido),
                                                dsPedido,
                                                i,
                                                ref objProd,
                                                false);

                        bsItens.Preenche(dsPedido, i, objProd);
                        bsItens.objProd.Assign(objProd);

                        // Complements are looked up by CODPEDIDOITEM, so Preenche must have filled
                        // the item's key before this query runs.
                        DataSet dsPedidoComplemento = db.AsDataset("select * from PEDIDOITEMCOMPLEMENTO where CODPEDIDOITEM = " + bsItens.Tab.CODPEDIDOITEM.ToString());

                        if (dsPedidoComplemento.Tables.Count > 0 && dsPedidoComplemento.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < dsPedidoComplemento.Tables[0].Rows.Count; j++)
                            {
                                bsPEDIDOITEMCOMPLEMENTO pedidoItemComp = new bsPEDIDOITEMCOMPLEMENTO(db, sa);
                                pedidoItemComp.Preenche(dsPedidoComplemento, j);
                                bsItens.Tab.PEDIDOITEMCOMPLEMENTOS.Add(pedidoItemComp);
                            }
                        }
                   

                        // The same object goes into both lists, so later edits made through
                        // PedidoItens also show in the snapshot. IdxItem holds the load position,
                        // which recompoeEstoque pairs with CODBARRA to match items.
                        PedidoItens.Add(bsItens);
                        PedidoItensAlteracao.Add(bsItens);
                        PedidoItens[i].IdxItem = i;
                        PedidoItensAlteracao[i].IdxItem = i;

                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the header and every item saved. Items are still saved, and their
        /// stock moved, after an earlier item fails. Any exception is logged and turned into false.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            try
            {
                // Server time stamps DTALTER and HRALTER.
                DateTime dt = db.DateTimeServer();

                sa.Clear();
                sa.Table = "PEDIDO";
                sa.AddField("CODPEDIDO", _Tab.CODPEDIDO);
                sa.AddField("DESCRICAO_MODELO", _Tab.DESCRICAO_MODELO);
                // Emission date and hour are sent only on Insert, so an update does not include
                // those columns.
                if (tp == enmCrud.Insert)
                {
                    sa.AddField("DTEMISSAO", enmTypeDateField.Date, _Tab.DTEMISSAO);
                    sa.AddField("HREMISSAO", enmTypeDateField.Time, _Tab.HREMISSAO);
                }
                // Monetary totals pass through tratarDigitos with two places, which truncates or
                // rounds according to the Truncar_Vlr_Prod setting. The percentages are sent as
                // they are.
                sa.AddField("VLRTOTAL", tratarDigitos(_Tab.VLRTOTAL, 2));
                sa.AddField("PERDESC", _Tab.PERDESC);
                sa.AddField("PERACRES", _Tab.PERACRES);
                sa.AddField("VLRDESC", tratarDigitos(_Tab.VLRDESC, 2));
                sa.AddField("VLRACRES", tratarDigitos(_Tab.VLRACRES, 2));
                sa.AddField("OBS", _Tab.OBS);
                sa.AddField("STATUS", _Tab.STATUS);
                sa.AddField("CODUSUARIO", _Tab.CODUSUARIO);
                sa.AddField("IMPORTACAO", _Tab.IMPORTACAO);
                sa.AddField("NOMECOMPT", _Tab.NOMECOMPT);
                sa.AddField("IDPEDPROPORIGEM", _Tab.IDPEDPROPORIGEM);
                sa.AddField("VLRPAGO", _Tab.VLRPAGO);
                sa.AddField("TROCO", _Tab.TROCO);
                sa.AddField("DESC_COMISSAO", _Tab.DESC_COMISSAO);
                sa.AddField("CODTABPRECO", _Tab.CODTABPRECO);

                // The web order code is sent only for site orders. For other origins the column is
                // left out of the statement.
                if (OrigemPedido == enmPedidoOrigem.SITE)
                {
                    sa.AddField("CODPEDIDOWEB", _Tab.CODPEDIDOWEB);
                }

                sa.AddField("DTBAIXA", enmTypeDateField.DateTime, _Tab.DTBAIXA);
                sa.AddField("MODELO", _Tab.MODELO);
                sa.AddField("CONJUNTO_DIFERE_ICMS", _Tab.CONJUNTODIFEREICMS);
                sa.AddField("PRODUTOR_RURAL", _Tab.CLIENTEPRODRURAL);
                sa.AddField("BAIXAR_ESTOQUE_BAIXA_PEDIDO", _Tab.BAIXAR_ESTOQUE_BAIXA_PEDIDO);
                sa.AddField("VERSAO_MODULO", _Tab.VERSAO_MODULO);

                // A false flag writes null, so an instance that never ran Open, or loaded an order
                // with no delivery date, clears DTENTREGA on save.
                if (this.gravaDataEntrega)
                {
                    sa.AddField("DTENTREGA", enmTypeDateField.DateTime, _Tab.DTENTREGA);
                }
                else
                {
                    sa.AddField("DTENTREGA", null);
                }

                if (this.gravaHoraEntrega)
                {
                    sa.AddField("HRENTREGA", enmTypeDateField.Time, _Tab.HRENTREGA);
                }
                else
                {
                    sa.AddField("HRENTREGA", null);
                }

                // Model orders skip delivery person, zone, delivery type and customer columns, so
                // on update those stored values are not touched. Their template is written as
                // null.
                if (!Tab.MODELO)
                {
                    sa.AddField("IDENTREGADOR", _Tab.IDENTREGADOR);
                }

                if (!Tab.MODELO)
                {
                    sa.AddField("CODZONA", _Tab.CODZONA);
                }
                sa.AddField("VLRPGTOTXENTREGA", _Tab.VLRPGTOTXENTREGA);
                sa.AddField("STATUSMOVIMENTACAO", _Tab.STATUSMOVIMENTACAO);
                sa.AddField("DTMOVTO", enmTypeDateField.Date, _Tab.DTMOVTO);
                sa.AddField("DESCRICAO_MODELO", _Tab.DESCRICAO_MODELO);

                if (!Tab.MODELO)
                {
                    sa.AddField("CODTPENTR", _Tab.CODTPENTR);
                }

                // A template code is kept only for a non-model order with a positive code. In
                // every other case the column is nulled.
                if (Tab.CODTEMPLATE > 0 && !Tab.MODELO)
                {
                    sa.AddField("CODTEMPLATE", Tab.CODTEMPLATE);
                }
                else
                {
                    sa.AddField("CODTEMPLATE", null);
                }

                if (this.tipoDesconto.ToString() == "NENHUM")
                {
                    sa.AddField("TIPODESCACRES", null);
                }
                else
                {
                    sa.AddField("TIPODESCACRES", this.tipoDesconto.ToString());
                }

                // The gross total is rebuilt from the stored net: VLRTOTAL plus VLRDESC minus
                // VLRACRES. Example: 98.00 + 2.00 - 0 gives 100.00 before tratarDigitos.
                sa.AddField("VLRTOTALBRUTO", tratarDigitos(((_Tab.VLRTOTAL + _Tab.VLRDESC) - _Tab.VLRACRES), 2));

                sa.AddField("DTALTER", enmTypeDateField.Date, dt);
                sa.AddField("HRALTER", enmTypeDateField.Time, dt);
                if (!Tab.MODELO)
                {
                    sa.AddField("CODCLI", _Tab.CODCLI);

                    // On Insert the customer history is just the current customer. On Update
                    // getListaClientesAnteriores appends the previously stored customer when it
                    // differs from the one being saved.
                    if (tp == enmCrud.Insert)
                    {
                        _Tab.CODCLI_ANTERIOR = _Tab.CODCLI.ToString();
                    }
                    else if (tp == enmCrud.Update)
                    {
                        _Tab.CODCLI_ANTERIOR = getListaClientesAnteriores(_Tab.CODPEDIDO);
                    }
                    sa.AddField("CODCLI_ANTERIOR", _Tab.CODCLI_ANTERIOR);
                }

                if (tp == enmCrud.Insert)
                {
                    int cod = 0;
                    // The generated CODPEDIDO comes back through cod. It must reach Tab and every
                    // item before the items save, since they are linked by it.
                    if (sa.Insert(out cod, "CODPEDIDO"))
                    {
                        this.Tab.CODPEDIDO = cod;

                        bool ret = true;

                        // ret is true only when every item saved; with no items the saved header
                        // is enough.
                        for (int i = 0; i < PedidoItens.Count; i++)
                        {
                            PedidoItens[i].Tab.CODPEDIDO = cod;
                            // An item is marked for deferral only when both the order's
                            // CONJUNTODIFEREICMS flag and the item's own DIFEREICMS flag are set.
                            PedidoItens[i].Tab.SETATRIBDIFERIMENTO = this._Tab.CONJUNTODIFEREICMS
                                                                     && PedidoItens[i].Tab.DIFEREICMS;
                            // Stock moves only for items whose save succeeded, using tp as the
                            // crud type. On Insert that posts each item's full quantity.
                            bool salvou = PedidoItens[i].Save(enmCrud.Insert);
                            ret = ret && salvou;

                            if (salvou)
                            {
                                this.alterarEstoque(PedidoItens[i], tp);

                                // Only complements flagged SALVOU after the item save move stock,
                                // each posted as an Entrada with Insert wording.
                                var compSalvou = PedidoItens[i].Tab.PEDIDOITEMCOMPLEMENTOS.Where(x => x.Tab.SALVOU);
                                foreach (var bs in compSalvou)
                                {
                                    this.AlterarEstoqueComplemento(bs.Tab.CODBARRA
                                                               , bs.Tab.QUANTIDADE
                                                               , enmCrud.Insert 
                                                               , TipoMovimentacao.Entrada);
                                }
                            }
                        }

                        return ret;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (tp == enmCrud.Update)
                {
                    // The header is updated first. If that fails, items, complements and stock are
                    // left as they were and false is returned.
                    if (sa.Update(" where CODPEDIDO = " + this._Tab.CODPEDIDO.ToString()))
                    {
                        // Old complements are read before they are deleted so that their
                        // quantities can be posted back as Saida movements.
                        DataSet dsComplemento = db.AsDataset(
                                                        "	select	pc.CODBARRA, pc.QUANTIDADE" +
                                                        "	 	from	PEDIDOITEMCOMPLEMENTO as pc" +
                                                        "	 	join	PEDIDOITEM as pi" +
                                                        "			 on		pi.CODPEDIDOITEM = pc.CODPEDIDOITEM" +
                                                        "	 where	pi.CODPEDIDO = " + this._Tab.CODPEDIDO.ToString());

                        if (dsComplemento.Tables.Count > 0 && dsComplemento.Tables[0].Rows.Count > 0)
                        {
                            // Stock for old complements is reversed only when this delete reports
                            // success.
                            bool deleteComp = db.ToModify("	delete	pc" +
                                                          "	 from	PEDIDOITEMCOMPLEMENTO as pc" +
                                                          "	 join	PEDIDOITEM as pi" +
                                                          "			on		pi.CODPEDIDOITEM = pc.CODPEDIDOITEM" +
                                                          "	 where	pi.CODPEDIDO = " + this._Tab.CODPEDIDO.ToString());

                            if (deleteComp)
                            {
                                for (int n = 0; n < dsComplemento.Tables[0].Rows.Count; n++)
                                {
                                    this.AlterarEstoqueComplemento(ConvertValue.ToString("CODBARRA", n, dsComplemento),
                                                       ConvertValue.ToDecimal("QUANTIDADE", n, dsComplemento),
                                                       enmCrud.Insert, TipoMovimentacao.Saida);
                                }
                            }
                        }

                        // Every stored item of the order is deleted and each current item is
                        // inserted again as a new row, so item rows are recreated on every update.
                        db.ToModify("DELETE FROM PEDIDOITEM WHERE CODPEDIDO = " + this._Tab.CODPEDIDO.ToString());
                        
                        bool ret = true;
                        
                        for (int i = 0; i < PedidoItens.Count; i++)
                        {
                            // Items are inserted with Insert, but stock is moved with tp, which is
                            // Update here. alterarEstoque therefore posts only a changed quantity,
                            // as the new quantity in and the previous quantity out.
                            PedidoItens[i].Tab.CODPEDIDO = this.Tab.CODPEDIDO;
                            PedidoItens[i].Tab.SETATRIBDIFERIMENTO = this._Tab.CONJUNTODIFEREICMS
                                                                     && PedidoItens[i].Tab.DIFEREICMS;
                            bool salvou = PedidoItens[i].Save(enmCrud.Insert);
                            ret = ret && salvou;

                            if (salvou)
                            {
                                this.alterarEstoque(PedidoItens[i], tp);

                                var compSalvou = PedidoItens[i].Tab.PEDIDOITEMCOMPLEMENTOS.Where(x => x.Tab.SALVOU);
                                foreach (var bs in compSalvou)
                                {
                                    this.AlterarEstoqueComplemento(bs.Tab.CODBARRA
                                                               , bs.Tab.QUANTIDADE
                                                               , enmCrud.Insert
                                                               , TipoMovimentacao.Entrada);
                                }
                            }
                        }
                        
                        // Removed items are reversed only when every item saved.
                        if (ret)
                        {
                            this.recompoeEstoque();
                        }
                        
                        return ret;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                le.Save("Ocorreu uma falha ao tentar gravar um pedido na base de dados!", e);
                return false;
            }
        }

        /// <summary>
        /// Copies only the header. Items, payment forms, flags and the total properties of bs are
        /// not copied.
        /// </summary>
        public void Assign(bsPEDIDO bs)
        {
            _Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Returns the customer's BLOQCLI flag. A failed lookup is logged and reported as blocked
        /// (true).
        /// </summary>
        public bool verificaClienteBloqueado(int oCodCliente)
        {
            try
            {
                return db.SQL(" SELECT BLOQCLI FROM CDCLIENTES " +
                                " WHERE CODCLI = " + oCodCliente.ToString()).ToBool();
            }
            catch (Exception ex)
            {
                le.Save("Falha ao verificar o status de bloqueio do cliente!\n" + "Src: " + ex.Source, ex);
                return true;
            }
        }

        /// <summary>
        /// Slot 0 holds the open orders or open proposals count message, chosen by oTipoGravar.
        /// Slot 1 holds the late delivery message. Slots without a message keep their initial
        /// value, and on failure the array is returned as filled so far.
        /// </summary>
        public string[] verificarInformacoesCliente(int oCodCliente, enmTipoGravar oTipoGravar)
        {
            DateTime dt = db.DateTimeServer();
            // Today's server date as a quoted literal. Open orders with a delivery date before it
            // count as late.
            string dtatual = dbU.QuotedStr(db.getDbDateValue(enmTypeDateField.Date, dt));
            string[] mensagem = new string[2]{"", ""};
            
            try
            {
                int cpedidoabertos = 0;
                int cpropostasabertas = 0;

                // Only one of the two counts runs, so at most one of the two slot-0 messages can
                // be set.
                if (oTipoGravar == enmTipoGravar.PEDIDO)
                {
                    cpedidoabertos = db.SQL(" SELECT COUNT(CODPEDIDO) FROM PEDIDO " +
                                            " WHERE STATUS = 'AB'" +
                                            " AND CODCLI = " + oCodCliente.ToString()).ToInt();
                }
                else if (oTipoGravar == enmTipoGravar.PROPOSTA)
                {
                    cpropostasabertas = db.SQL(" SELECT COUNT(CODPROPOSTA) FROM PROPOSTA " +
                                               " WHERE STATUS = 'AB'" +
                                               " AND CODCLI = " + oCodCliente.ToString()).ToInt();
                }

                // Late deliveries are counted among this customer's open orders (STATUS 'AB')
                // whatever oTipoGravar is, so proposals also get this warning.
                int centregasatrasadas = db.SQL(" SELECT COUNT(CODPEDIDO) FROM PEDIDO " +
                                                " WHERE DTENTREGA < " + dtatual +
                                                " AND DTENTREGA IS NOT NULL " +
                                                " AND STATUS = 'AB'" +
                                                " AND CODCLI = " + oCodCliente.ToString()).ToInt();
                if (cpedidoabertos != 0)
                {
                    mensagem[0] = "Existem " + cpedidoabertos + " pedidos abertos para este cliente.";
                }
                if (cpropostasabertas != 0)
                {
                    mensagem[0] = "Existem " + cpropostasabertas + " propostas abertas para este cliente.";
                }


                if (centregasatrasadas != 0)
                {
                    mensagem[1] = "Existem " + centregasatrasadas + " entregas atrasadas.";
                }

                return mensagem;
            }
            catch(Exception ex)
            {
                le.Save("Falha ao captar as mensagens adicionais do Cliente/Pedido!\n" + "Src: " + ex.Source, ex);
                return mensagem;
            }
        }

        /// <summary>
        /// Keeps a comma-separated customer history. When the stored CODCLI differs from the one
        /// being saved, the stored one is appended unless it is already the last entry. Example:
        /// history "5,7", stored 9, new 12 gives "5,7,9". When stored and new match, the history is
        /// returned as it is.
        /// </summary>
        private string getListaClientesAnteriores(int codPedido)
        {
            string codCliAtual = db.SQL("SELECT CODCLI FROM PEDIDO WHERE CODPEDIDO = " + this._Tab.CODPEDIDO.ToString()).ToString();
            string retorno = this._Tab.CODCLI_ANTERIOR;

            // Compared as text: the stored CODCLI read by the query against the in-memory CODCLI.
            if (codCliAtual != this._Tab.CODCLI.ToString())
            {

                if (string.IsNullOrEmpty(retorno))
                {
                    retorno += codCliAtual;
                }
                else
                {

                    if (retorno.IndexOf(',') < 0)
                    {
                        if (retorno != codCliAtual)
                        {
                            retorno = retorno + "," + codCliAtual;
                        }
                    }
                    else
                    {
                        int posVirgula = retorno.LastIndexOf(',');
                        string cliAux = retorno.Substring(posVirgula + 1);

                        if (cliAux != codCliAtual)
                        {
                            retorno = retorno + "," + codCliAtual;
                        }
                    }
                }

                

                // The oldest entries are dropped from the front, one comma at a time, until the
                // text fits in 40 characters. A single entry longer than 40 is cut to its first 40
                // characters.
                while (retorno.Length > 40)
                {
                    if (retorno.IndexOf(',') != -1)
                    {
                        int posVirgula = retorno.IndexOf(',');
                        retorno = retorno.Substring(posVirgula + 1);
                    }
                    else
                    {
                        retorno = retorno.Substring(0, 40);
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Returns the COMISSAO of an active product (INATIVO 'N') for the barcode. Nothing is
        /// stored on this object.
        /// </summary>
        public decimal setComissao(string oCodBarra)
        {
            return db.SQL(" SELECT COMISSAO FROM CDPRODUTO " +
                          " WHERE CODBARRA = " + dbU.QuotedStr(oCodBarra) +
                          " AND INATIVO = 'N'" ).ToDecimal();
        }

        /// <summary>
        /// Blocks only when stock checking is on and the product's stock is zero or negative. A
        /// null parameter or product passes the check.
        /// </summary>
        public bool verificaEstoque(ParamVendas objParamVenda, Prod objProd)
        {
            if (objParamVenda != null && objProd != null)
            {
                if (objParamVenda.Checar_Estoque && objProd.Estoque <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Puts a new product in _objProdutos on each call, so setItensVenda adds distinct objects.
        /// If the search throws, the new empty product stays in place and the error is logged.
        /// </summary>
        protected void setarObjProduto(string oCodBarra)
        {
            try
            {
                _objProdutos = new Prod();
                // The local FindProd, created with false, hides the fp field for this search.
                FindProd fp = new FindProd(db, dbU, false);
                fp.BuscaProduto(ref _objProdutos, oCodBarra, this.par.Vendas.IdCdTipoEstoque);
            }
            catch(Exception ex)
            {
                le.Save("Houve uma falha ao setar o objeto do produto!\nSrc:" + ex.Source, ex);
            }
        }

        /// <summary>
        /// Adds to the running total. Example: TotalPedido 50.00 and TotalLiquidoItem 48.00 give
        /// 98.00, and a second call with the same value adds 48.00 again. A zero net total adds
        /// nothing.
        /// </summary>
        public void calcularTotalPedido()
        {
            try
            {
                	if(this.TotalLiquidoItem != 0)
                    {
                        TotalPedido = TotalPedido + this.TotalLiquidoItem;
                    }
            }
            catch(ArithmeticException ex)
            {
                TotalPedido = 0;
                le.Save("Falha ao calcular a quantidade na classe de negócios!", ex);
            }
            catch (Exception ex)
            {
                le.Save("Falha ao calcular a quantidade na classe de negócios!", ex);
            }
        }

        public void calcularDescontoAcrescimoPedido()
        {
            calcularDescontoAcrescimoPedido(true);
        }
        
        
        /// <summary>
        /// Turns item discount and surcharge totals into order-level percentages of TotalBrutoItem.
        /// The values are rounded to cents with midpoint-to-even. Example: gross 100, discounts 2,
        /// surcharges 0 give 2%, 2.00 and TotalPedido 98.00. With truncar true the gross is used as
        /// it is; with false it is rounded to two places first.
        /// </summary>
        public void calcularDescontoAcrescimoPedido( bool truncar)
        {
            try
            {
                if (TotalBrutoItem > 0)
                {
                    // Percentages keep full decimal precision, and only the values are rounded.
                    // Example: gross 3.00 and discount 1.00 give 33.33…% and a value of 1.00.
                    this.PercDescontoPedido    =   this.TotalVlrDescontoItem * 100 / TotalBrutoItem;
                    this.ValorDescontoPedido   =   Math.Round(TotalBrutoItem  *   this.PercDescontoPedido      /100, 2, MidpointRounding.ToEven);

                    this.PercAcrescimoPedido   =   this.TotalVlrAcresItem    * 100 /   TotalBrutoItem;
                    this.ValorAcrescimoPedido  =   Math.Round(TotalBrutoItem  *   this.PercAcrescimoPedido     /100, 2, MidpointRounding.ToEven);

                    this.TotalPedido =  ((truncar ? this.TotalBrutoItem : Math.Round(this.TotalBrutoItem,2,MidpointRounding.ToEven) ) - this.ValorDescontoPedido) +this.ValorAcrescimoPedido;

                }
                else
                {
                    // A gross of zero or less zeroes all figures, including TotalBrutoItem and
                    // TotalLiquidoItem, so stale totals do not survive an emptied order.
                    this.TotalPedido            = 0;
                    this.PercDescontoPedido     = 0;
                    this.ValorDescontoPedido    = 0;
                    this.PercAcrescimoPedido    = 0;
                    this.ValorAcrescimoPedido   = 0;
                    this.TotalBrutoItem         = 0;
                    this.TotalLiquidoItem       = 0;
                }
            }
            catch (ArithmeticException ex)
            {
                // On an arithmetic failure such as decimal overflow, percentages and values are
                // zeroed and the order total falls back to the item net total.
                this.PercDescontoPedido     = 0;
                this.ValorDescontoPedido    = 0;
                this.PercAcrescimoPedido    = 0;
                this.ValorAcrescimoPedido   = 0;
                this.TotalPedido            = this.TotalLiquidoItem;
                le.Save("Ocorreu uma falha aritmética ao realizar o cálculo de desconto e acréscimo do pedido", ex);
            }
            catch (Exception ex)
            {
                le.Save("Ocorreu uma falha ao realizar o cálcudlo de desconto e acréscimo do pedido", ex);
            }
        }

        /// <summary>
        /// With a nonzero gross, fills each discount and surcharge pair using the configured digit
        /// counts. A set percentage first yields the value, and the percentage is then recomputed
        /// from that rounded value, so it can shift slightly. Example: gross 300 and 10% give
        /// 30.00, then 10%. A zero gross changes nothing.
        /// </summary>
        public void setarDescAcres()
        {

                if (TotalBrutoItem != 0)
                {
                    if (this.PercDescontoPedido != 0)
                    {
                        this.ValorDescontoPedido = Math.Round(TotalBrutoItem * (this.PercDescontoPedido / 100), this.par.Geral.DigitsValor, MidpointRounding.ToEven);
                    }
                    if (this.ValorDescontoPedido != 0)
                    {
                        this.PercDescontoPedido = Math.Round((this.ValorDescontoPedido * 100) / TotalBrutoItem, this.par.Geral.DigitsPercentual, MidpointRounding.ToEven);
                    }
                    if (this.PercAcrescimoPedido != 0)
                    {
                        this.ValorAcrescimoPedido = Math.Round(TotalBrutoItem * (this.PercAcrescimoPedido / 100), this.par.Geral.DigitsValor, MidpointRounding.ToEven);
                    }
                    if (this.ValorAcrescimoPedido != 0)
                    {
                        this.PercAcrescimoPedido = Math.Round((this.ValorAcrescimoPedido * 100) / TotalBrutoItem, this.par.Geral.DigitsPercentual, MidpointRounding.ToEven);
                    } 

                }
        }
        
        /// <summary>
        /// Runs the vendor commission calculation for the given discount percentages and items. The
        /// ItensVenda parameter hides the field of the same name, and errors are logged.
        /// </summary>
        public void calcularDescontoComissaoVendedor(decimal oPercDescontoVenda, decimal oPercDescontoComissao, List<Prod> ItensVenda)
        {
            try
            {
                List<Comissao._VendedorComissao> listaComisso = new List<Comissao._VendedorComissao>();
                Draberix.Solus.Financeiro.FinanceiroBL.Comissao objComissoes = new Draberix.Solus.Financeiro.FinanceiroBL.Comissao(this.db);

                listaComisso = objComissoes.CalculaComissaoVendedor(oPercDescontoVenda, oPercDescontoComissao, ItensVenda);
            }
            catch (Exception ex)
            {
                le.Save("Falha ao calcular o desconto da comissão do Vendedor", ex);
            }
        }

        /// <summary>
        /// Steps run in order: the return total first, because calculaDescontoComissao adds it,
        /// then the product list, then per-vendor commissions. Each vendor with a nonzero
        /// commission and a CDVENDEDORES row gets a dated entry in Lancamento. CodFornecedor ends
        /// up holding the last such vendor's supplier.
        /// </summary>
        public void calculaComissaoVendedor()
        {
            calculaDescontoDevolucao();
            setItensVenda();


            if (ItensVenda == null)
                return;

            // listaVendedores is replaced only when there are items. With an empty list it keeps
            // whatever an earlier call on this instance left.
            if (ItensVenda.Count > 0)
            {
                var obj = new Draberix.Solus.Financeiro.FinanceiroBL.Comissao(this.db);

                this.listaVendedores = new List<Comissao._VendedorComissao>();
                decimal perDescComissao = this.calculaDescontoComissao();

                this.listaVendedores = obj.CalculaComissaoVendedor(PercDescontoPedido, perDescComissao, ItensVenda);
            }
            
            if (this.listaVendedores != null && this.listaVendedores.Count > 0)
            {
                for (int i = 0; i < listaVendedores.Count; i++)
                {
                    if (listaVendedores[i].ValorComissao == 0)
                        continue;

                    int codFornecedor = 0;
                    int DiaPgto = 0;

                    if (encontraCodVendedor(listaVendedores[i].CodVendedor, out codFornecedor, out DiaPgto))
                    {
                        // The due date is the vendor's pay day in the emission month, pushed one
                        // month later when that day is on or before the emission day. Example:
                        // emission 15 March with pay day 10 gives 10 April; pay day 20 gives 20
                        // March.
                        DateTime dtVencimento = formataData(this._Tab.DTEMISSAO.Year, this._Tab.DTEMISSAO.Month, DiaPgto);

                        if (DiaPgto <= this.Tab.DTEMISSAO.Day)
                        {
                            dtVencimento = dtVencimento.AddMonths(1);
                        }

                        ComissaoVendedor objCom = new ComissaoVendedor();
                        objCom.ObjComissaoVendedores = listaVendedores[i];
                        objCom.DtVencimento = dtVencimento;

                        Lancamento.ObjComissaoVendedor.Add(objCom);

                        Lancamento.CodFornecedor = codFornecedor;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a weighted discount percentage: each payment form's VlrBruto times its
        /// condition's DescontoComissao percent, plus the return total, divided by the sum of all
        /// VlrBruto and rounded to two places. Example: forms of 60 at 5% and 40 at 0% give 3/100,
        /// which is 3.00.
        /// </summary>
        private decimal calculaDescontoComissao()
        {
            try
            {
                this.TotalDescontoComissao = 0;
                decimal viAux = 0;
                decimal valorBruto = 0;
                decimal percDescComissao;

                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    viAux += Lancamento.FormaPagamento[i].VlrBruto;

                    if (Lancamento.FormaPagamento[i].ObjCondicao.DescontoComissao != 0)
                    {
                        valorBruto = Lancamento.FormaPagamento[i].VlrBruto;
                        this.TotalDescontoComissao += valorBruto * (Lancamento.FormaPagamento[i].ObjCondicao.DescontoComissao / 100);
                    }
                }

                percDescComissao = 0;
                this.TotalDescontoComissao += this.TotalDescontoDevolucao;

                if (this.TotalDescontoComissao != 0 && viAux != 0)
                {
                    // Skipped when either the discount or the gross sum is zero, so the division
                    // never has a zero divisor and the result stays 0.
                    percDescComissao = this.TotalDescontoComissao / viAux * 100;
                }
                return Math.Round(percDescComissao,2);

            }
            catch (Exception ex)
            {
                le.Save("Houve uma falha ao calcular o desconto da comissão dos vendedores!", ex);
                return 0;
            }
        }

        /// <summary>
        /// Adds up VlrBruto of payment forms flagged IsDevolucao. With no payment form list it
        /// returns early and keeps the previous total.
        /// </summary>
        private void calculaDescontoDevolucao()
        {
            try
            {
                if (Lancamento.FormaPagamento == null)
                    return;

                this.TotalDescontoDevolucao = 0;
                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    if (Lancamento.FormaPagamento[i].IsDevolucao)
                    {
                        this.TotalDescontoDevolucao += Lancamento.FormaPagamento[i].VlrBruto;
                    }
                }
            }
            catch (Exception ex)
            {
                le.Save("Ocorreu um erro ao calcular o desconto da devolução!", ex);
                this.TotalDescontoDevolucao = 0;
            }
        }

        /// <summary>
        /// With commission by vendor, the vendor's rate replaces the product's rate. Value is base
        /// × percent / 100; for example, 200 at 5% gives 10. It works on _objProdutos, which is the
        /// entry setItensVenda has just added.
        /// </summary>
        private void calculaComissaoItem(decimal valorCalcular, int codVendedor)
        {           
            if(par.Vendas.TipoComissao == Draberix.Solus.Param.enmTipoComissao.Vendedor)
            {
                _objProdutos.Comissao.Percent = db.SQL("SELECT COMISSAO FROM CDVENDEDORES WHERE CODVENDEDOR = " + dbU.QuotedStr(codVendedor.ToString())).ToDecimal();
            }

            _objProdutos.Comissao.Value = valorCalcular * (_objProdutos.Comissao.Percent / 100);
        }

        /// <summary>
        /// Clamps the day to the month: 0 becomes 1, over 28 in February becomes 28 in any year,
        /// over 30 in a 30-day month becomes 30, and over 31 in other months becomes 1. The text is
        /// then parsed, and on failure server time is returned.
        /// </summary>
        private DateTime formataData(int ano, int mes, int dia)
        {
            try
            {
                if (dia == 0)
                {
                    dia = 1;
                }
                else if (dia > 28 && mes == 2)
                {
                    dia = 28;
                }
                else if (dia > 30 && (mes == 4 || mes == 6 || mes == 9 || mes == 11))
                {
                    dia = 30;                
                }
                else if (dia > 31)
                {
                    dia = 1;
                }

                // Built as day/month/year text. Example: 31, 4, 2024 has already been clamped to
                // "30/4/2024" at this point.
                DateTime retorno = ConvertValue.ToDateTime(dia.ToString() + "/" 
                                                           + mes.ToString() + "/"
                                                           + ano.ToString());

                return retorno;
            }
            catch (Exception ex)
            {
                le.Save("Falha ao formatar a data!", ex);
                return db.DateTimeServer();
            }
        }

        /// <summary>
        /// Applies the surcharge and then the discount as fractions, one after the other. Example:
        /// 100 with percAcres 0.10 and percDesc 0.05 gives 110, then 104.50. If an exception
        /// occurs, whichever step already finished stays applied.
        /// </summary>
        public void calculaVlrVendaComTabelaPreco(ralmefenTabPreco objTabPreco)
        {
            try
            {
                TotalBrutoItem = TotalBrutoItem + (TotalBrutoItem *
                                                   objTabPreco.percAcres);

                TotalBrutoItem = TotalBrutoItem - (TotalBrutoItem *
                                                   objTabPreco.percDesc);
            }
            catch { }
        }

        /// <summary>
        /// With Truncar_Vlr_Prod set, the value goes to ConvertValue.Trunc. Otherwise it is rounded
        /// midpoint-to-even; for example, 12.375 to two places gives 12.38. On failure the input is
        /// returned unchanged.
        /// </summary>
        private decimal tratarDigitos(decimal valor, int qtdeDigitos)
        {
            try
            {
                if (par.Vendas.Truncar_Vlr_Prod)
                {
                    return ConvertValue.Trunc(valor, qtdeDigitos);
                }
                else
                {
                    decimal retorno = Math.Round(valor, qtdeDigitos, MidpointRounding.ToEven);

                    return retorno;
                }
            }
            catch
            {
                return valor;
            }
        }

        /// <summary>
        /// Returns the origin id whose DESCRICAO matches the enum name of OrigemPedido, for example
        /// SITE.
        /// </summary>
        public int defineOrigem()
        {
            return db.SQL(" SELECT IDPEDPROPORIGEM FROM PEDPROPORIGEM " +
                          " WHERE DESCRICAO = " + this.dbU.QuotedStr(OrigemPedido.ToString())).ToInt();
        }

        /// <summary>
        /// Uses the same gates as alterarEstoque: the template flag, PedidoAlteraEstoque and
        /// non-model orders. It posts the given quantity in the given direction with no comparison
        /// to a previous quantity, noted as a complement movement.
        /// </summary>
        public void AlterarEstoqueComplemento(string codigoBarra, decimal quantidade, Draberix.Sql_Assistant.enmCrud tipoDeCrud, TipoMovimentacao tipoMovimentacao)
        {
            try
            {
                if (this.TemplateBaixaEstoque)
                {
                    if (!par.Vendas.PedidoAlteraEstoque || this.Tab.MODELO)
                    {
                        return;
                    }

                    bool lancServico = verificaSeLancaServico(codigoBarra);
                    if (lancServico)
                    {
                        // Seven parts are joined into the movement note. Crud types other than
                        // Insert or Update get no leading word.
                        string[] obs = new string[7]{tipoDeCrud == enmCrud.Insert ? "Emissão " : 
                                                    (tipoDeCrud == enmCrud.Update) ? "Alteração " : "",
                                                    "Complemento do Pedido: ",
                                                    this.Tab.CODPEDIDO.ToString(),
                                                    " - Cliente: ", this.Tab.CODCLI.ToString(),
                                                    " - Data: ", db.DateTimeServer().ToString("dd/MM/yyyy")};


                        Alterar_Estoque(codigoBarra, quantidade, String.Concat(obs), tipoMovimentacao);
                    }
                }
            }
            catch (Exception ex)
            {
                le.Save("Ocorreu uma falha na classe de negócios do pedido ao tentar movimentar o estoque;\n", ex);
            }
        }

        /// <summary>
        /// On Insert the item's full quantity is posted as Entrada. On Update a movement is posted
        /// only when the quantity changed: Entrada of the new quantity and Saida of the previous
        /// one. Example: 5 before and 3 now post Entrada 3 and Saida 5. Products excluded by
        /// verificaSeLancaServico move nothing.
        /// </summary>
        public void alterarEstoque(bsPEDIDOITEM item, enmCrud tipoDeCrud)
        {
            try
            {
                if (this.TemplateBaixaEstoque)
                {
                    if (!par.Vendas.PedidoAlteraEstoque || this.Tab.MODELO)
                    {
                        return;
                    }

                    bool lancServico = verificaSeLancaServico(item.Tab.CODBARRA);

                    //criando uma observação para o movimento do estoque.
                    string[] obs = new string[7]{tipoDeCrud == enmCrud.Insert ? "Emissão " : 
                                                    (tipoDeCrud == enmCrud.Update) ? "Alteração " : "",
                                                    "Pedido: ",
                                                    this.Tab.CODPEDIDO.ToString(),
                                                    " - Cliente: ", this.Tab.CODCLI.ToString(),
                                                    " - Data: ", db.DateTimeServer().ToString("dd/MM/yyyy")};

                if (lancServico && tipoDeCrud == enmCrud.Insert)
                {
                    //alterando estoque
                    Alterar_Estoque(item.Tab.CODBARRA, item.Tab.QTDE, String.Concat(obs), TipoMovimentacao.Entrada);
                }
                else if(lancServico && tipoDeCrud == enmCrud.Update 
                         && item.Tab.QTDE != item.QuantidadeAnterior)
                {
                    // Zero quantities are skipped, so an item zeroed by recompoeEstoque posts only
                    // the Saida of its previous quantity.
                    if (item.Tab.QTDE != 0)
                    {
                        Alterar_Estoque(item.Tab.CODBARRA, item.Tab.QTDE, String.Concat(obs), TipoMovimentacao.Entrada);
                    }
                    if (item.QuantidadeAnterior != 0)
                    {
                        Alterar_Estoque(item.Tab.CODBARRA, item.QuantidadeAnterior, String.Concat(obs), TipoMovimentacao.Saida);
                    }
                }
                }
            }
            catch (Exception ex)
            {
                le.Save("Ocorreu uma falha na classe de negócios do pedido ao tentar movimentar o estoque;\n", ex);
            }
        }

        /// <summary>
        /// Posts an Entrada straight away, without the PedidoAlteraEstoque or model checks of the
        /// item overload. The note uses the order and customer passed in.
        /// </summary>
        public void alterarEstoque(string codbarra, decimal quantidade, int codPedido, string codCliente)
        {
            try
            {
                if (this.TemplateBaixaEstoque)
                {
                    bool lancServico = verificaSeLancaServico(codbarra);

                    string obs = "Emissão Pedido: " + codPedido.ToString() +
                                 " - Cliente: " + codCliente +
                                 " - Data: " + db.DateTimeServer().ToString("dd/MM/yyyy");

                    if (lancServico)
                    { //alterando estoque
                        Alterar_Estoque(codbarra, quantidade, obs, TipoMovimentacao.Entrada);
                    }
                }
            }
            catch (Exception ex)
            {
                le.Save("Ocorreu uma falha na classe de negócios do pedido ao tentar movimentar o estoque;\n", ex);
            }
        }

        /// <summary>
        /// For each loaded item with no current item sharing its IdxItem and CODBARRA, sets its
        /// quantity to 0 and calls alterarEstoque with Update. That posts a Saida of its previous
        /// quantity. Any error is swallowed.
        /// </summary>
        public void recompoeEstoque()
        {
            try
            {
                bool diferente = false;

                for (int i = 0; i < PedidoItensAlteracao.Count; i++)
                {
                    diferente = true;
                    for (int c = 0; c < PedidoItens.Count; c++)
                    {
                        if (PedidoItensAlteracao[i].IdxItem == PedidoItens[c].IdxItem
                            && PedidoItensAlteracao[i].Tab.CODBARRA == PedidoItens[c].Tab.CODBARRA)
                        {
                            diferente = false;
                            break;
                        }
                        // Set on every mismatch and cleared by the break on a match, so after the
                        // inner loop it holds true only if no match was found. With an empty
                        // PedidoItens it stays true and every loaded item is reversed.
                        diferente = true;
                    }
                    // The flag is cleared after the reversal so the next loaded item starts its
                    // own search.
                    if (diferente)
                    {
                        PedidoItensAlteracao[i].Tab.QTDE = 0;
                        alterarEstoque(PedidoItensAlteracao[i], enmCrud.Update);
                        diferente = false;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns false only for products flagged ISS while AlteraEstoqueServico is off. A failed
        /// lookup returns true, so stock is still moved.
        /// </summary>
        private bool verificaSeLancaServico(string oCodBarra)
        {
            try
            {
                bool oIssProd = db.SQL("SELECT ISS FROM CDPRODUTOS WHERE CODBARRA = " + dbU.QuotedStr(oCodBarra)).ToBool();
                if (oIssProd && !par.Geral.AlteraEstoqueServico)
                    return false;
                else
                    return true;
            }
            catch { return true; }
        }
       
        /// <summary>
        /// Composition and packaging products move stock of their parts, each part's QTDE times
        /// aQtde and rounded with DigitsQtde. Example: a kit holding 2 of a part, moved 3 times,
        /// moves 6 of that part. Other products move aQtde directly.
        /// </summary>
        private void Alterar_Estoque(string aCodBarra, decimal aQtde, string aObs, TipoMovimentacao aTipoMovimentacao)
        {

            // The id of the PEDIDOITEM screen is attached to each movement posted below.
            int AuxIdTela = db.SQL("SELECT IDTELAS FROM CDTELAS WHERE NOME_TABELA = " + this.dbU.QuotedStr("PEDIDOITEM")).ToInt();

            DataSet dsProd = this.db.AsDataset("SELECT COMPOSICAO, EMBALAGEM " +
                                                "FROM   CDPRODUTOS " +
                                                "WHERE  CODBARRA = " + this.dbU.QuotedStr(aCodBarra));


            if (dsProd != null &&
                    dsProd.Tables.Count > 0 &&
                    dsProd.Tables[0].Rows.Count > 0 && 
                    (ConvertValue.ToBool("COMPOSICAO", dsProd) || ConvertValue.ToBool("EMBALAGEM", dsProd)))
            {
                string sqlComposicao = string.Empty;

                // COMPOSICAO wins when both flags are set, so such a product is expanded only
                // through CDCOMPOSICAO.
                if (ConvertValue.ToBool("COMPOSICAO", dsProd))
                {
                    sqlComposicao = "SELECT CODBARRA_PROD, " +
                                                    "QTDE " +
                                        "FROM   CDCOMPOSICAO " +
                                        "WHERE  CODBARRA_COMP = " + this.dbU.QuotedStr(aCodBarra);
                }
                else
                {
                    sqlComposicao = "SELECT CODBARRA_PROD, " +
                                                    "QTDE " +
                                        "FROM   CDEMBALAGEM " +
                                        "WHERE  CODBARRA_EMBAL = " + this.dbU.QuotedStr(aCodBarra);
                }


                DataSet dsComp = this.db.AsDataset(sqlComposicao);

                if (dsComp != null && dsComp.Tables.Count > 0 && dsComp.Tables[0].Rows.Count > 0)
                {

                    for (int i = 0; i <= dsComp.Tables[0].Rows.Count - 1; i++)
                    {
                        // Part quantity multiplied by the moved quantity. It goes through
                        // tratarDigitos with the quantity digit count before posting.
                        decimal quantidadeAmovimentar = ConvertValue.ToDecimal("QTDE", i, dsComp) * aQtde;

                        ae.CodigoUsuario = Usr.Codigo;
                        ae.LoginUsuario = Usr.LoginUsuario;

                        ae.Start(ConvertValue.ToString("CODBARRA_PROD", i, dsComp),
                                 this.tratarDigitos(quantidadeAmovimentar, par.Geral.DigitsQtde),
                                 aObs,
                                 aTipoMovimentacao,
                                 AuxIdTela,
                                 0);
                    }
                }
                else
                {
                    this.le.Save("O produto composto (embalagem / composição) não possui itens");
                }
            }
            else
            {
                ae.CodigoUsuario = Usr.Codigo;
                ae.LoginUsuario = Usr.LoginUsuario;

                ae.Start(aCodBarra, aQtde, aObs, aTipoMovimentacao, AuxIdTela, 0);
            }
        }

        /// <summary>
        /// Returns true with the supplier linked to the vendor's collaborator and a pay day of at
        /// least 1. Returns false with both outputs 0 when the vendor is missing or the lookup
        /// fails.
        /// </summary>
        private bool encontraCodVendedor(int codVendedor, out int codFornecedor, out int DiaPgto)
        {
            codFornecedor = 0;
            DiaPgto = 0;

            try
            {
                DataSet vendedor = db.AsDataset(" SELECT IDCDCOLABORADORES, DIA_PGTO FROM CDVENDEDORES " +
                                                " WHERE CODVENDEDOR = " + codVendedor.ToString());

                if (vendedor.Tables[0].Rows.Count > 0)
                {
                    codFornecedor = db.SQL("select CODFORN from cdfornecedor where idcdcolaboradores = " + ConvertValue.ToInt("IDCDCOLABORADORES", vendedor).ToString()).ToInt();
                    // A pay day of zero or less becomes 1, so formataData gets a real day and the
                    // due date falls on the first of the month.
                    DiaPgto = (ConvertValue.ToInt("DIA_PGTO", vendedor) <= 0 ? 1 : ConvertValue.ToInt("DIA_PGTO", vendedor));
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                le.Save("Houve uma falha ao tentar encontrar o codigo do vendedor", ex);
                return false;
            }
        }

        /// <summary>
        /// Builds one product per order item, fetched fresh by barcode and carrying the item's
        /// vendor, quantity and total. Commission is then computed on that total. On failure the
        /// list is emptied, so the caller posts no commission from it.
        /// </summary>
        private void setItensVenda()
        {
            try
            {
                ItensVenda = new List<Prod>();

                for (int ind = 0; ind < this.PedidoItens.Count; ind++)
                {
                    setarObjProduto(PedidoItens[ind].Tab.CODBARRA);
                    ItensVenda.Add(_objProdutos);
                    // ItensVenda[ind] is the _objProdutos just added, so its index lines up with
                    // PedidoItens.
                    ItensVenda[ind].CodVendedor = PedidoItens[ind].Tab.CODVENDEDOR;
                    ItensVenda[ind].Qtde = PedidoItens[ind].Tab.QTDE;
                    ItensVenda[ind].VlrTotal = PedidoItens[ind].Tab.TOTALITEM;
                    ItensVenda[ind].Comissao.Value = _objProdutos.Comissao.Value;
                    ItensVenda[ind].Comissao.Percent = _objProdutos.Comissao.Percent;

                    // Runs after the copies above, so the commission value is computed on the
                    // item's total and, when commission is by vendor, the vendor's rate.
                    calculaComissaoItem(ItensVenda[ind].VlrTotal, ItensVenda[ind].CodVendedor);
                }

            }
            catch(Exception ex)
            {
                le.Save("Houve uma falha ao setar os itens de venda!", ex);
                ItensVenda = new List<Prod>();
            }
        }

        /// <summary>
        /// Returns the smallest INDICE_CONDICAO among the items' price tables. Example: indices 3,
        /// 1 and 2 give 1. With no items, or on failure, it returns 0.
        /// </summary>
        public int encontraMenorIndiceCondicao()
        {
            try
            {
                List<int> lAux = new List<int>();
                if (this.PedidoItens.Count > 0)
                {
                    for (int i = 0; i < this.PedidoItens.Count; i++)
                    {
                        lAux.Add(db.SQL(" SELECT INDICE_CONDICAO FROM CDTABPRECOS " +
                                        " WHERE CODTABPRECO = '" + this.PedidoItens[i].Tab.CODTABPRECO.ToString() + "'").ToInt());
                    }

                    // An ascending sort puts the smallest index first. Duplicate tables are
                    // queried again and simply repeat in the list.
                    lAux.Sort();

                }

                return lAux.Count > 0 ? lAux[0] : 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
