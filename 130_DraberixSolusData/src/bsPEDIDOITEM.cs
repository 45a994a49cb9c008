/*
 * Loads, edits and saves one order item row of the PEDIDOITEM table, and does the per-item price
 * arithmetic a sales screen needs. Open reads a row by key and Preenche reads one row of a
 * caller's dataset by index; both rebuild the record and the product, copy product figures into
 * the display properties and remember the loaded quantity. Item math runs on its own working
 * properties, apart from the record: calcularTotais sets SubTotalItem, and calcularDescAcresItem
 * then derives discount, surcharge and TotalItem from it, so the two must be called in that order.
 * Save writes the record through the inherited SQL assistant, choosing the stored sale price and
 * gross values, and on success inserts complement items under the resulting key.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using Draberix.Database;
using Draberix.Solus.Param;
using Draberix.Class;
using Draberix.Log_Events;

namespace Draberix.Solus.Data
{
    /// <summary>
    /// Reads go through the inherited db member and writes through the inherited sa member, both
    /// taken from the base constructor.
    /// </summary>
    public class bsPEDIDOITEM : Draberix.Sql_Assistant.mdlCrud
    {
        /// <summary>
        /// Used to quote the barcode in pegarPeso and handed to FindProd for product lookups.
        /// </summary>
        protected dbUtils dbU;
        /// <summary>
        /// Its Vendas and Geral sections are opened once in the constructor; later code reads digit
        /// counts, truncation, stock type and scale settings from them without reopening.
        /// </summary>
        protected Parametros par;
        /// <summary>
        /// Replaced by a new instance on every Open or Preenche; the display properties Descricao,
        /// Estoque, CodFabric and CodCorredor are copied from it.
        /// </summary>
        public Prod objProd;
        private FindProd fp;

        /// <summary>
        /// Every catch block that logs writes here; methods then return a fallback value instead of
        /// rethrowing.
        /// </summary>
        protected LogEvents le = new LogEvents();

        /// <summary>
        /// The persisted record: Open and Preenche replace it, Assign copies into it and Save reads
        /// every stored column from it.
        /// </summary>
        private PEDIDOITEM _Tab = new PEDIDOITEM();
        

        /// <summary>
        /// Both parameter sections must be open before Open, Save or any calculation reads them,
        /// which is why they are opened here.
        /// </summary>
        public bsPEDIDOITEM(DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
            : base(adb, asa)
        {
            dbU = new dbUtils(adb);
            par = new Parametros(adb);
            par.Vendas.Open();
            par.Geral.Open();
            fp = new FindProd(adb, dbU);
        }

        #region Propriedades

        /// <summary>
        /// Filled from the product on load; Save does not write these back.
        /// </summary>
        public string Descricao { get; set; }
        public decimal Estoque { get; set; }
        public int CodFabric { get; set; }
        public int CodCorredor { get; set; }
        /// <summary>
        /// Working values for the calculation methods; they are separate from the record, and Save
        /// reads none of them, so results must be copied into Tab by the caller before saving.
        /// </summary>
        public decimal QuantidadeItem { get; set; }
        public decimal PrecoVendaItem { get; set; }
        public decimal SubTotalItem { get; set; }
        public decimal TotalItem { get; set; }
        public decimal VlrProduto { get; set; }
        public decimal PercDesconto { get; set; }
        public decimal VlrDesconto { get; set; }
        /// <summary>
        /// Set only by calculaSaldoDesconto.
        /// </summary>
        public decimal SaldoDesconto { get; set; }
        /// <summary>
        /// A percentage; maiorDescontoPossivel turns it into the lowest allowed item total.
        /// </summary>
        public decimal ODescontoMaximoPermitido { get; set; }
        public decimal PercAcres { get; set; }
        public decimal VlrAcres { get; set; }
        /// <summary>
        /// Set to the loaded QTDE by both Open and Preenche, so a caller can compare it with a new
        /// quantity.
        /// </summary>
        public decimal QuantidadeAnterior { get; set; }
        public int IdxItem { get; set; }
        public string NomeDoVendedor { get; set; }

        public int IdMontagem { get; set; }
        public int IdCombo { get; set; }
        public string NomeCombo { get; set; }
        public string ObsCombo { get; set; }
        public decimal QtdeCombo { get; set; }
        /// <summary>
        /// Denominator of calculaSaldoDesconto; a zero value leaves SaldoDesconto unchanged.
        /// </summary>
        public decimal VlrOriginalProduto { get; set; }

        /// <summary>
        /// Returns the same object Save reads, so changes made through this property are what get
        /// stored.
        /// </summary>
        public PEDIDOITEM Tab
        {
            set { this._Tab = value; }
            get { return this._Tab; }
        }

        #endregion


        /// <summary>
        /// The record and product are reset before the query, but the display properties are not,
        /// so when no row matches they keep the values of the previous load.
        /// </summary>
        public override void Open(int ID)
        {
            this._Tab = new PEDIDOITEM();
            this.objProd = new Prod();

            // ID is an int, so the concatenated filter contains only digits and an optional sign.
            DataSet dsT = base.db.AsDataset(
                " Select * from PEDIDOITEM " +
                " where CODPEDIDOITEM = " + ID.ToString());
            
            if (dsT.Tables.Count > 0)
            {
                if (dsT.Tables[0].Rows.Count > 0)
                {
                    // Column names here are the bare table names, unlike the _PEDIDO suffixed
                    // names Preenche reads.
                    _Tab.CODPEDIDOITEM = ConvertValue.ToInt("CODPEDIDOITEM", dsT);
                    _Tab.CODPEDIDO = ConvertValue.ToInt("CODPEDIDO", dsT);
                    _Tab.CODBARRA = ConvertValue.ToString("CODBARRA", dsT);
                    _Tab.CODPROD = ConvertValue.ToInt("CODPROD", dsT);
                    _Tab.CODGENERO = ConvertValue.ToInt("CODGENERO", dsT);
                    _Tab.CODGRUPO = ConvertValue.ToInt("CODGRUPO", dsT);
                    _Tab.CODSUBGRUPO = ConvertValue.ToInt("CODSUBGRUPO", dsT);
                    _Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", dsT);
                    _Tab.QTDE = ConvertValue.ToDecimal("QTDE", dsT);
                    _Tab.PRECOCUST = ConvertValue.ToDecimal("PRECOCUST", dsT);
                    _Tab.PRECOVEND = ConvertValue.ToDecimal("PRECOVEND", dsT);
                    _Tab.TOTALITEM = ConvertValue.ToDecimal("TOTALITEM", dsT);
                    _Tab.OBS = ConvertValue.ToString("OBS", dsT);
                    _Tab.PERDESC = ConvertValue.ToDecimal("PERDESC", dsT);
                    _Tab.VLRDESC = ConvertValue.ToDecimal("VLRDESC", dsT);
                    _Tab.PERACRES = ConvertValue.ToDecimal("PERACRES", dsT);
                    _Tab.VLRACRES = ConvertValue.ToDecimal("VLRACRES", dsT);
                    _Tab.UNIDADE = ConvertValue.ToString("UNIDADE", dsT);
                    _Tab.CODVENDEDOR = ConvertValue.ToInt("CODVENDEDOR", dsT);
                    _Tab.PRECOVENDORIG = ConvertValue.ToDecimal("PRECOVENDORIG", dsT);
                    _Tab.PRECOVENDMODIFICADO = ConvertValue.ToBool("PRECOVENDMODIFICADO", dsT);
                    _Tab.COMISSAO = ConvertValue.ToDecimal("COMISSAO", dsT);
                    _Tab.STATUS = ConvertValue.ToString("STATUS", dsT);
                    _Tab.MONTAGEM = ConvertValue.ToBool("MONTAGEM", dsT);
                    _Tab.QTD_DEVOLVIDA = ConvertValue.ToDecimal("QTD_DEVOLVIDA", dsT);
                    _Tab.RECEITA = ConvertValue.ToString("RECEITA", dsT);
                    _Tab.NRSERIE = ConvertValue.ToString("NRSERIE", dsT);
                    _Tab.IDMONTAGEM = ConvertValue.ToInt("IDMONTAGEM", dsT);
                    _Tab.CODTABPRECO = ConvertValue.ToInt("CODTABPRECO", dsT);
                    _Tab.DIFEREICMS = ConvertValue.ToBool("DIFEREICMS", dsT);
                    _Tab.SETATRIBDIFERIMENTO = ConvertValue.ToBool("SETA_TRIB_DIFERIMENTO", dsT);
                    _Tab.IDCOMBO = ConvertValue.ToInt("ID_COMBO", dsT);
                    _Tab.NOMECOMBO = ConvertValue.ToString("NOME_COMBO", dsT);
                    _Tab.OBSCOMBO = ConvertValue.ToString("OBS_COMBO", dsT);
                    _Tab.QTDECOMBO = ConvertValue.ToDecimal("QTDE_COMBO", dsT);

                    // Looks the product up by the stored barcode and the stock type from the sales
                    // settings, filling objProd through the ref argument.
                    fp.BuscaProduto(ref objProd, _Tab.CODBARRA, par.Vendas.IdCdTipoEstoque);
                    this.Descricao = this.objProd.Descricao;
                    this.Estoque = objProd.Estoque;
                    this.CodFabric = objProd.CodFabric;
                    this.CodCorredor = objProd.CodCorredor;
                    this.QuantidadeAnterior = _Tab.QTDE;
                }
            }
        }

        /// <summary>
        /// Any exception is logged with the order code and reported as false; complements are
        /// written only after the main row succeeds.
        /// </summary>
        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            try
            {   
                //tb_PedidoItem
                base.sa.Clear();
                // Clear runs first so fields added by an earlier Save on this assistant do not
                // leak into this statement.
                base.sa.Table = "PEDIDOITEM";

                base.sa.AddField("CODPEDIDOITEM", _Tab.CODPEDIDOITEM);
                base.sa.AddField("CODPEDIDO", _Tab.CODPEDIDO);
                base.sa.AddField("CODBARRA", _Tab.CODBARRA);
                base.sa.AddField("CODPROD", _Tab.CODPROD);
                base.sa.AddField("CODGENERO", _Tab.CODGENERO);
                base.sa.AddField("CODGRUPO", _Tab.CODGRUPO);
                base.sa.AddField("CODSUBGRUPO", _Tab.CODSUBGRUPO);
                base.sa.AddField("DESCRICAO", _Tab.DESCRICAO);

                // Quantity is truncated or rounded to the configured quantity digits, following
                // tratarDigitos.
                base.sa.AddField("QTDE", tratarDigitos(_Tab.QTDE, par.Geral.DigitsQtde));
                base.sa.AddField("PRECOCUST", _Tab.PRECOCUST);

                //desconto e acréscimo por unidade
                decimal descUnit = _Tab.VLRDESC > 0 ? _Tab.VLRDESC / _Tab.QTDE : 0;
                // Division happens only when the amount is positive, but a positive discount or
                // surcharge with QTDE zero throws DivideByZeroException, which the catch turns
                // into false.
                decimal acresUnit = _Tab.VLRACRES > 0 ? _Tab.VLRACRES / _Tab.QTDE : 0;

                //usa o preço original quando o preço não foi alterado
                decimal precoBase = (descUnit > 0 || acresUnit > 0 || _Tab.PRECOVENDMODIFICADO || _Tab.PRECOCOMCOMPLEMENTO)
                    ? _Tab.PRECOVEND
                    : _Tab.PRECOVENDORIG;

                // The base price is the edited PRECOVEND when a per-unit discount or surcharge
                // exists or a price flag is set, otherwise PRECOVENDORIG. Two candidates are built
                // from it: tratarDigitos (truncated or rounded per setting) and Math.Round, which
                // rounds midpoints to even.
                decimal precoTratado = tratarDigitos(precoBase, par.Geral.DigitsPrecoVenda);
                decimal precoArredondado = System.Math.Round(precoBase, par.Geral.DigitsPrecoVenda);
                decimal totalTratado = precoTratado * _Tab.QTDE;
                decimal totalArredondado = precoArredondado * _Tab.QTDE;

                //escolhe o preço que mais se aproxima do total do item
                decimal precoVenda = precoTratado;
                // Keeps the candidate whose total lands closer to TOTALITEM, with ties going to
                // the treated price. Example with truncation on and 2 digits: base 3.337 gives
                // 3.33 and 3.34; with QTDE 3 the totals are 9.99 and 10.02, so for TOTALITEM 10.01
                // the rounded 3.34 is stored.
                if (System.Math.Abs(_Tab.TOTALITEM - totalArredondado) < System.Math.Abs(_Tab.TOTALITEM - totalTratado))
                    precoVenda = precoArredondado;

                //totalitembruto (sem desconto e sem acréscimo)
                decimal tib = tratarDigitos(_Tab.TOTALITEM + _Tab.VLRDESC - _Tab.VLRACRES, 2);
                //precovendbruto
                decimal pvb = System.Math.Round(tib / _Tab.QTDE, 2);

                // Gross total adds the discount back and removes the surcharge, to 2 digits; gross
                // unit price divides it by QTDE. Example: TOTALITEM 90, VLRDESC 10, VLRACRES 0,
                // QTDE 4 gives 100 and 25. QTDE zero throws and Save returns false.
                base.sa.AddField("PRECOVEND", precoVenda);
                // Reads through the Tab property, which returns the same object as _Tab.
                base.sa.AddField("TOTALITEM",    tratarDigitos(Tab.TOTALITEM,    2));
                base.sa.AddField("OBS", _Tab.OBS);
                base.sa.AddField("PERDESC", _Tab.PERDESC);
                base.sa.AddField("VLRDESC", tratarDigitos(_Tab.VLRDESC, 2));
                base.sa.AddField("PERACRES", _Tab.PERACRES);
                base.sa.AddField("VLRACRES", tratarDigitos(_Tab.VLRACRES, 2));
                base.sa.AddField("UNIDADE", _Tab.UNIDADE);
                base.sa.AddField("CODVENDEDOR", _Tab.CODVENDEDOR);
                base.sa.AddField("PRECOVENDORIG", _Tab.PRECOVENDORIG);
                base.sa.AddField("PRECOVENDMODIFICADO", _Tab.PRECOVENDMODIFICADO);
                base.sa.AddField("COMISSAO", _Tab.COMISSAO);
                base.sa.AddField("STATUS", _Tab.STATUS);
                base.sa.AddField("MONTAGEM", _Tab.MONTAGEM);
                base.sa.AddField("QTD_DEVOLVIDA", _Tab.QTD_DEVOLVIDA);
                // RECEITA and NRSERIE are left out of the statement when empty, so an insert gets
                // the column default and an update leaves the stored value as it was.
                if (_Tab.RECEITA != "") base.sa.AddField("RECEITA", _Tab.RECEITA);
                if (_Tab.NRSERIE != "") base.sa.AddField("NRSERIE", _Tab.NRSERIE);
                base.sa.AddField("IDMONTAGEM", _Tab.IDMONTAGEM);
                base.sa.AddField("ID_COMBO", _Tab.IDCOMBO);
                base.sa.AddField("NOME_COMBO", _Tab.NOMECOMBO);
                base.sa.AddField("OBS_COMBO", _Tab.OBSCOMBO);
                base.sa.AddField("QTDE_COMBO", _Tab.QTDECOMBO);
                base.sa.AddField("CODTABPRECO", _Tab.CODTABPRECO);

                // Both gross values come from the computation above and are stored alongside the
                // net figures.
                base.sa.AddField("TOTALITEMBRUTO", tib);
                base.sa.AddField("PRECOVENDBRUTO", pvb);
                base.sa.AddField("DIFEREICMS", _Tab.DIFEREICMS);
                base.sa.AddField("SETA_TRIB_DIFERIMENTO", _Tab.SETATRIBDIFERIMENTO); 

                int cd = 0;
                bool status = false;

                // Insert returns the generated CODPEDIDOITEM through cd; on update cd is the
                // existing key, so complements always receive the parent's key.
                if (tp == Draberix.Sql_Assistant.enmCrud.Insert) //Inclui
                    status = base.sa.Insert(out cd, "CODPEDIDOITEM");
                else //Altera
                {
                    cd = _Tab.CODPEDIDOITEM;
                    // The key is an int, so the filter text holds only digits and an optional
                    // sign.
                    status = base.sa.Update(" where CODPEDIDOITEM = " + _Tab.CODPEDIDOITEM.ToString());
                }

                //Grava os itens complementares se for um item com complemento
                if (status)
                {
                    // Each complement gets the parent key and is saved as an Insert, whether the
                    // parent was inserted or updated; their own results do not change the returned
                    // status.
                    foreach (bsPEDIDOITEMCOMPLEMENTO itemC in _Tab.PEDIDOITEMCOMPLEMENTOS)
                    {
                        itemC.Tab.CODPEDIDOITEM = cd;
                        itemC.Save(Draberix.Sql_Assistant.enmCrud.Insert);
                    }
                }

                return status;
            }
            catch (Exception ex)
            {
                // The message carries the order code so the failing order can be found in the log.
                le.Save("Ocorreu um erro ao tentar gravar os itens do pedido: " + _Tab.CODPEDIDO.ToString() + " na base de dados!", ex);
                return false;
            }
        }


        /// <summary>
        /// Copies only the record; working properties and the product object stay as they were.
        /// </summary>
        public void Assign(bsPEDIDOITEM bs)
        {
            this._Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Reads row idx of the first table, mostly from columns with a _PEDIDO suffix, and copies
        /// the caller's product instead of querying for it. The tables are checked for rows, but
        /// idx is not checked against the row count.
        /// </summary>
        public void Preenche(DataSet D, int idx, Prod P)
        {
            this._Tab = new PEDIDOITEM();
            this.objProd = new Prod();

            if (D.Tables.Count > 0)
            {
                if (D.Tables[0].Rows.Count > 0)
                {
                    _Tab.CODPEDIDOITEM = ConvertValue.ToInt("CODPEDIDOITEM_PEDIDO", idx, D);
                    _Tab.CODPEDIDO = ConvertValue.ToInt("CODPEDIDO_PEDIDO", idx, D);
                    _Tab.CODBARRA = ConvertValue.ToString("CODBARRA_PEDIDO", idx, D);
                    _Tab.CODPROD = ConvertValue.ToInt("CODPROD_PEDIDO", idx, D);
                    _Tab.CODGENERO = ConvertValue.ToInt("CODGENERO_PEDIDO", idx, D);
                    _Tab.CODGRUPO = ConvertValue.ToInt("CODGRUPO_PEDIDO", idx, D);
                    _Tab.CODSUBGRUPO = ConvertValue.ToInt("CODSUBGRUPO_PEDIDO", idx, D);
                    _Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO_PEDIDO", idx, D);
                    _Tab.QTDE = ConvertValue.ToDecimal("QTDE_PEDIDO", idx, D);
                    _Tab.PRECOCUST = ConvertValue.ToDecimal("PRECOCUST_PEDIDO", idx, D);
                    _Tab.PRECOVEND = ConvertValue.ToDecimal("PRECOVEND_PEDIDO", idx, D);
                    _Tab.TOTALITEM = ConvertValue.ToDecimal("TOTALITEM_PEDIDO", idx, D);
                    _Tab.OBS = ConvertValue.ToString("OBS_PEDIDO", idx, D);
                    _Tab.PERDESC = ConvertValue.ToDecimal("PERDESC_PEDIDO", idx, D);
                    _Tab.VLRDESC = ConvertValue.ToDecimal("VLRDESC_PEDIDO", idx, D);
                    _Tab.PERACRES = ConvertValue.ToDecimal("PERACRES_PEDIDO", idx, D);
                    _Tab.VLRACRES = ConvertValue.ToDecimal("VLRACRES_PEDIDO", idx, D);
                    _Tab.UNIDADE = ConvertValue.ToString("UNIDADE_PEDIDO", idx, D);
                    _Tab.CODVENDEDOR = ConvertValue.ToInt("CODVENDEDOR_PEDIDO", idx, D);
                    _Tab.PRECOVENDORIG = ConvertValue.ToDecimal("PRECOVENDORIG_PEDIDO", idx, D);
                    // This flag and the combo columns below are read by their bare names, without
                    // the _PEDIDO suffix.
                    _Tab.PRECOVENDMODIFICADO = ConvertValue.ToBool("PRECOVENDMODIFICADO", idx, D);
                    _Tab.COMISSAO = ConvertValue.ToDecimal("COMISSAO_PEDIDO", idx, D);
                    _Tab.STATUS = ConvertValue.ToString("STATUS_PEDIDO", idx, D);
                    _Tab.MONTAGEM = ConvertValue.ToBool("MONTAGEM_PEDIDO", idx, D);
                    _Tab.QTD_DEVOLVIDA = ConvertValue.ToDecimal("QTD_DEVOLVIDA_PEDIDO", idx, D);
                    _Tab.RECEITA = ConvertValue.ToString("RECEITA_PEDIDO", idx, D);
                    _Tab.NRSERIE = ConvertValue.ToString("NRSERIE_PEDIDO", idx, D);
                    _Tab.IDMONTAGEM = ConvertValue.ToInt("IDMONTAGEM_PEDIDO", idx, D);
                    _Tab.CODTABPRECO = ConvertValue.ToInt("CODTABPRECO_PEDIDO", idx, D);
                    _Tab.DIFEREICMS = ConvertValue.ToBool("DIFEREICMS_PEDIDO", idx, D);
                    _Tab.SETATRIBDIFERIMENTO = ConvertValue.ToBool("SETA_TRIB_DIFERIMENTO_PEDIDO", idx, D);
                    // The seller name is filled only on this path; Open does not read it and Save
                    // does not write it.
                    _Tab.NOMEVENDEDOR = ConvertValue.ToString("NOMEVENDEDOR_PEDIDO", idx, D);

                    _Tab.IDCOMBO = ConvertValue.ToInt("ID_COMBO", idx, D);
                    _Tab.NOMECOMBO = ConvertValue.ToString("NOME_COMBO", idx, D);
                    _Tab.OBSCOMBO = ConvertValue.ToString("OBS_COMBO", idx, D);
                    _Tab.QTDECOMBO = ConvertValue.ToDecimal("QTDE_COMBO", idx, D);

                    // A fresh Prod receives the caller's values, so later changes to objProd do
                    // not touch P.
                    this.objProd.Assign(P);
                    this.Descricao = objProd.Descricao;
                    this.Estoque = objProd.Estoque;
                    this.CodFabric = objProd.CodFabric;
                    this.CodCorredor = objProd.CodCorredor;
                    this.QuantidadeAnterior = _Tab.QTDE;
                }
            }
        }

        /// <summary>
        /// Sets SubTotalItem to quantity times unit price, e.g. 3 × 2.50 = 7.50; zero quantity
        /// leaves it 0. TotalItem is left alone except on decimal overflow, when both totals are
        /// zeroed; any other failure is logged and SubTotalItem stays 0.
        /// </summary>
        public void calcularTotais()
        {
            this.SubTotalItem = 0;
            try
            {
                if (this.QuantidadeItem != 0)
                {   
                    this.SubTotalItem = this.QuantidadeItem * this.PrecoVendaItem;
               }
            }
            catch (ArithmeticException arith)
            {
                this.SubTotalItem = 0;
                this.TotalItem = 0;
                le.Save("Falha ao calcular a quantidade na classe de negócios!", arith);
            }
            catch (Exception ex)
            {
                le.Save("Falha ao calcular a quantidade na classe de negócios!", ex);
            }
        }

        /// <summary>
        /// Does nothing when SubTotalItem is zero, so TotalItem keeps its old value. A nonzero
        /// percentage wins: the amount is recomputed from it, then the percentage from the amount.
        /// TotalItem is the subtotal (raw when truncar, else rounded to 2 digits) minus a positive
        /// discount plus the surcharge, e.g. 200 − 10 + 4 = 194; a discount of zero or less is not
        /// subtracted.
        /// </summary>
        public void calcularDescAcresItem(bool truncar)
        {
            try
            {
                if (this.SubTotalItem != 0)
                {
                    #region Cálculo do Desconto
                    //calcula Percual de Desconto
                    if (this.PercDesconto != 0)
                    {
                        this.VlrDesconto = System.Math.Round(this.SubTotalItem * (this.PercDesconto / 100), 2);
                        
                    }
                    //calcula Vlr Desconto
                    if (this.VlrDesconto != 0)
                    {
                        // Also runs right after the percentage branch, renormalising the
                        // percentage to the configured digits. Example with 2 digits: subtotal
                        // 33.33 at 10% gives amount 3.33, and 333 / 33.33 = 9.990… stores 9.99.
                        this.PercDesconto = System.Math.Round((this.VlrDesconto * 100) / this.SubTotalItem, this.par.Geral.DigitsPercentual);
                    }
                    #endregion

                    #region Cálculo do Acréscimo
                    //calcula Percual de Acréscimo
                    if (this.PercAcres != 0)
                    {
                        // Same rule as the discount: a nonzero surcharge percentage sets the
                        // amount, rounded to 2 digits, before the percentage is recomputed from
                        // it.
                        this.VlrAcres = System.Math.Round(this.SubTotalItem * (this.PercAcres / 100), 2);
                    }
                    //calcula Vlr Acréscimo
                    if (this.VlrAcres != 0)
                    {
                        this.PercAcres = System.Math.Round((this.VlrAcres * 100) / this.SubTotalItem, this.par.Geral.DigitsPercentual);
                    }
                    #endregion

                    //calcula Valor Total do Item
                    this.TotalItem = this.VlrDesconto > 0
                        ? (truncar ? this.SubTotalItem : 
                            System.Math.Round(this.SubTotalItem, 2)) - this.VlrDesconto + this.VlrAcres
                        : (truncar ? this.SubTotalItem : 
                            System.Math.Round(this.SubTotalItem, 2)) + this.VlrAcres;
                }
            }
            catch (ArithmeticException arith)
            {
                // On overflow all four inputs are cleared; TotalItem is not recalculated here.
                this.PercDesconto = 0;
                this.VlrDesconto = 0;
                this.PercAcres = 0;
                this.VlrAcres = 0;
                le.Save("Falha ao calcular a quantidade na classe de negócios!", arith);
            }
            catch (Exception ex) 
            {
                le.Save("Falha ao calcular o item na classe de negócios!", ex);
            }
        }

        /// <summary>
        /// True when TotalItem is not below the floor from maiorDescontoPossivel. Example: quantity
        /// 2, VlrProduto 50, maximum 10% gives floor 90, so a total of 92 passes and 85 fails.
        /// Errors log and return false.
        /// </summary>
        public bool calcularDescMaximo()
        {
            try
            {
                decimal MaiorDesconto = this.maiorDescontoPossivel();
                return this.TotalItem >= MaiorDesconto;
            }
            catch (ArithmeticException arith)
            {
                le.Save("Falha ao calcular a quantidade na classe de negócios!", arith);
                return false;
            }
            catch (Exception ex)
            {
                le.Save("Falha ao calcular o desconto máximo permitido", ex);
                return false;
            }
        }



        /// <summary>
        /// Lowest allowed total: quantity × product value × (1 − maximum% / 100), rounded to the
        /// sale price digits. A failure returns 0, which lets any non-negative TotalItem pass
        /// calcularDescMaximo.
        /// </summary>
        public decimal maiorDescontoPossivel()
        {
            try
            {
                decimal vlrMax = this.QuantidadeItem * this.VlrProduto * (1 - this.ODescontoMaximoPermitido / 100);
                vlrMax = System.Math.Round(vlrMax, this.par.Geral.DigitsPrecoVenda);
                return vlrMax;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Percentage of VlrOriginalProduto not covered by TotalItem; example: original 100 and
        /// total 85 give 15. Errors set it to 0.
        /// </summary>
        private void calculaSaldoDesconto()
        {
            try
            {
                if (this.VlrOriginalProduto != 0)
                {
                    this.SaldoDesconto = 100 - ((100 * this.TotalItem) / this.VlrOriginalProduto);
                }
            }
            catch (ArithmeticException arith)
            {
                this.SaldoDesconto = 0;
                le.Save("Falha ao calcular a quantidade na classe de negócios!", arith);
            }
            catch (Exception ex)
            {
                this.SaldoDesconto = 0;
                le.Save("Falha ao calcular o desconto máximo permitido", ex);
            }
        }

        /// <summary>
        /// Truncates through ConvertValue.Trunc or rounds with Math.Round, depending on the sales
        /// setting; rounding goes to even on midpoints, so 2.345 at 2 digits becomes 2.34. Any
        /// exception, such as a digit count outside 0 to 28 for Math.Round, returns the input
        /// unchanged.
        /// </summary>
        private decimal tratarDigitos(decimal aValorAtual, int aQtdeDigitos)
        {
            try
            {
                decimal tempValReturn = 0;

                if (par.Vendas.Truncar_Vlr_Prod)
                    tempValReturn = ConvertValue.Trunc(aValorAtual, aQtdeDigitos);
                else
                    tempValReturn = System.Math.Round(aValorAtual, aQtdeDigitos);

                return tempValReturn;
            }
            catch
            {
                return aValorAtual;
            }
        }

        /// <summary>
        /// Returns 0 when the scale setting is off, the given quantity when the product is not
        /// flagged for weighing, −1 when neither library file exists or any error occurs, and the
        /// captured weight otherwise. Callers must tell 0 and −1 apart from real weights.
        /// </summary>
        public decimal pegarPeso(string aCodBarra, decimal aQuantidade)
        {
            if (par.Vendas.PedidoInstalaBalanca)
            {
                try
                {
                    // Both paths use the process's current working directory, which can differ
                    // from the executable's folder; either file is enough to continue.
                    String pathDLL = System.IO.Directory.GetCurrentDirectory() + "\\P05.DLL";
                    String pathDLL2 = Directory.GetCurrentDirectory() + "\\PCSCALE.DLL";
                    decimal Resultado = 0;

                    //Verifica se o produto deve ser pesado na balança
                    bool temBalanca = db.SQL("SELECT PEGAR_PESO FROM CDPRODUTOS WHERE CODBARRA = "+dbU.QuotedStr(aCodBarra)).ToBool();

                    // The flag comes from PEGAR_PESO of the product with this barcode, which is
                    // quoted through dbU before it enters the SQL text.
                    if (!temBalanca)
                        return aQuantidade;


                    if (!File.Exists(pathDLL) && !File.Exists(pathDLL2))
                    {
                        String mensagemErro = "Erro ao pesar o código de barras: " + aCodBarra.ToString() + ".Não foi encontrado o arquivo P05.DLL ou PCSCALE.DLL na pasta da aplicação!"; 
                        le.Save(mensagemErro);
                        return -1;
                    }

                    // The configured port text is reduced to its digits, e.g. "COM3" gives 3, and
                    // the model is cast from the stored integer setting.
                    int tempPorta = tratarPorta(par.Vendas.PedidoPortaBalanca);
                    Balancas._ModeloBalanca tempTipoBalan = (Balancas._ModeloBalanca)par.Vendas.PedidoTipoBalanca;

                    // The port is opened, read once and closed on every successful weighing; an
                    // exception at any of these steps is logged and returns −1.
                    Balancas.PegarPeso.AbrirPorta(tempPorta, 5, tempTipoBalan);
                    Balancas.PegarPeso.Capturar(out Resultado);
                    Balancas.PegarPeso.FecharPorta();
                    return Resultado;
                }
                catch (Exception ex)
                {
                    le.Save("Erro ao se comunicar com a balança!\nSrc:"+ex.Source, ex);
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Keeps the digits in their original order and drops every other character, e.g. "COM12"
        /// gives 12. A null argument throws inside the loop and is logged with 0 returned.
        /// </summary>
        public int tratarPorta(string aPortaDaBalanca)
        {
            try
            {
                // A character is kept when IndexOf finds it in this digit list.
                string numeros = "0123456789";
                string numerosTratados = "";

                string valPorta = aPortaDaBalanca;
                for (int i = 0; i < valPorta.Length; i++)
                {
                    char letra = valPorta[i];
                    
                    if(numeros.IndexOf(letra) >= 0)
                        numerosTratados += letra.ToString();
                }

                return ConvertValue.ToInt(numerosTratados);
            }
            catch (Exception ex)
            {
                le.Save("Falha ao tratar a porta de comunicação com a balança!", ex);
                return 0;
            }
        }

    }
}
