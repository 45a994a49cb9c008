/*
 * Moves items from one or more origin tabs to a destination tab at the point of sale. Each origin
 * number the operator types or scans must pass validaComanda and CarregaItensComanda.
 * CarregaItensComanda adds the tab to ListComandas and to the comandas list string, reloads the
 * items of every listed tab into prodsGrid with computed couvert and consumação rows on top, and
 * the caller then records the number in CmdInseridas. Rows start selected and are toggled with
 * Space, M and D. Once a destination is entered, Enter in the list runs ConfirmaTransferencia. It
 * checks the packaging and auxiliary-item rules, rewrites and logs each moved row, repoints KDS
 * records, prints a receipt and closes or reopens the origin tabs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.BL;
using System.Data;
using System.Linq;
using PDV.UI.Forms.ModeloVisual;
using PDV.BL.Classes;
using Draberix.Solus;
using Draberix.Framework.Data;
using Draberix.Automacao.ECF;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.Comanda.BLL;
using System.Threading;

namespace PDV.UI.Forms
{
    public partial class FrmTransfItemComanda : Window
    {
        /// <summary>
        /// Owner window that was active before this one. Window_Loaded saves it here, and
        /// Window_Closing hands it to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Origin tabs accepted so far, added only after CarregaItensComanda returns true.
        /// validaComanda rejects any number already in this list, and that check also stops an
        /// inserted origin from being used as the destination. After a transfer, each entry is
        /// either closed or set back to status 1.
        /// </summary>
        List<int> CmdInseridas = new List<int>();
        /// <summary>
        /// Every tab whose items are loaded, in insertion order. CarregaItensComanda adds to it
        /// before its query runs and walks it to compute each tab's couvert and consumação.
        /// </summary>
        List<int> ListComandas = new List<int>();
        /// <summary>
        /// One row per distinct origin tab, with columns Comanda, QtdPrinc and QtdAux, rebuilt on
        /// each ConfirmaTransferencia call. Rows are added in the same order as mesasOrigem, so row
        /// i and mesasOrigem[i] always refer to the same tab.
        /// </summary>
        DataSet ProdCmd;
        /// <summary>
        /// Date stamped on the synthetic couvert and consumação rows. dataHoraCouvertConsumacao
        /// fills it through its ref parameter, and CarregaTodosItensComanda reuses whatever value
        /// it holds.
        /// </summary>
        public String data = "";
        /// <summary>
        /// Time counterpart of data, filled and reused the same way.
        /// </summary>
        public String hora = "";
        /// <summary>
        /// Comma-separated origin numbers pasted into the SQL IN clauses. Example: after tab 5 it
        /// is "5", and after tab 7 it is "5,7". Adding 9 appends every entry from index 1, giving
        /// "5,7,7,9"; the repeated 7 does not change which rows IN matches.
        /// </summary>
        public String comandas = "";

        /// <summary>
        /// Rows shown in lstVenda and the only place selection state lives. Because lstVenda is
        /// bound straight to this list, ConfirmaTransferencia indexes it with the same i it uses
        /// for lstVenda.Items.
        /// </summary>
        private List<ModeloProdutoVenda> prodsGrid = new List<ModeloProdutoVenda>();
        /// <summary>
        /// Layout used by CriaCupomTransferencia. It starts as Individual and is changed only by
        /// the T key handler in Window_KeyDown.
        /// </summary>
        private FrmMenuComanda.TipoImpressao tipoCupomTransferencia = FrmMenuComanda.TipoImpressao.Individual;

        /// <summary>
        /// Set by ComandaPossuiCouvertConsumacao.
        /// </summary>
        public decimal vlrCouvert = 0;
        /// <summary>
        /// Stored consumação value of a tab checked by ComandaPossuiCouvertConsumacao. It is
        /// written together with vlrCouvert, and only in branches that also return true.
        /// </summary>
        public decimal vlrConsumacao = 0;
        /// <summary>
        /// PAGA_COUVERT of the last tab checked by ComandaPossuiCouvertConsumacao. It keeps its
        /// previous value, initially true, when the tab has no CMTCOMANDAS row.
        /// </summary>
        public bool pagaCouvert = true;


        /// <summary>
        /// Registers the instance in GBL.FrmTransfItemComandaREF, which Window_Loaded later makes
        /// the current GBL.TelaOwner. MaxLength 9 keeps a typed number at or below 999999999, so it
        /// fits the Int32 range that ToInt32 parses into.
        /// </summary>
        public FrmTransfItemComanda()
        {
            GBL.FrmTransfItemComandaREF = this;
            InitializeComponent();
            txtDestino.MaxLength = 9;
            txtOrigem.MaxLength = 9;
        }

        #region Métodos Auxiliares 

        /// <summary>
        /// Método responsável por dar focusm, selectedIndex e chamar eventos
        /// </summary>
        /// <param name="idx"></param>
        void FocoListaFuncao(int idx)
        {
            // Does nothing on an empty list. A negative idx, such as a SelectedIndex of -1,
            // selects the last row; MarcarDesmarcarTodosItens and the Space key rely on this when
            // no row was selected.
            if (lstVenda.Items.Count > 0)
            {
                idx = idx >= 0 ? idx : lstVenda.Items.Count - 1;

                // Clearing the selection first makes the next assignment a real change even when
                // the same item was already selected.
                lstVenda.SelectedItem = null;
                lstVenda.SelectedItem = lstVenda.Items.GetItemAt(idx);
                // UpdateLayout forces the row containers to be generated, so ContainerFromIndex
                // can return the ListViewItem; before layout the container can still be null and
                // focus would not move.
                lstVenda.UpdateLayout();

                var lvi = lstVenda.ItemContainerGenerator.ContainerFromIndex(idx) as ListViewItem;
                if (lvi != null)
                {
                    // Keyboard focus on the row itself lets lstVenda_PreviewKeyDown receive Enter,
                    // Space and Escape.
                    lvi.Focus();
                }
            }
        }

        /// <summary>
        /// Linear search over CmdInseridas; returns true when the number was already accepted as an
        /// origin.
        /// </summary>
        bool ComandaJaInserida(int numComanda)
        {
            for (int i = 0; i < CmdInseridas.Count; i++)
            {
                if (numComanda == CmdInseridas[i])
                { return true; }
            }

            return false;
        }

        /// <summary>
        /// Shared gate for origin and destination numbers. The checks run in order: tabs with
        /// linked tabs, missing, blocked, already inserted, in partial payment, in cobrança. The
        /// first check returns false without a message from this method; every later rejection
        /// shows exactly one message. Only a number that passes all of them returns true.
        /// </summary>
        bool validaComanda(int numComanda)
        {
            bool retorno = false;

            if (FrmMenuComanda.MesaPossuiComandasVinculadas(numComanda))
            {
                return retorno;
            }

            // A null or empty answer means the tab does not exist, and "N" means it is blocked.
            // Any other value lets the remaining checks run.
            string retComandaHabilitada = FrmMenuComanda.ComandaHabilitada(numComanda);
            if (retComandaHabilitada.IsNullOrEmpty())
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " inexistente" });
            }
            else if (retComandaHabilitada == "N")
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " bloqueada" });
            }
            else
            {
                // Destinations also pass through here, so a destination equal to an inserted
                // origin is rejected with this message.
                if (ComandaJaInserida(numComanda))
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " já inserida" });
                }
                else if (FrmMenuComanda.ComandaEmPagamentoParcial(numComanda))
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " em pagamento parcial" });
                }
                else if (FrmMenuComanda.ComandaEmCobranca(numComanda))
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " em cobrança" });
                }
                else
                    retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Decides whether a tab has anything to transfer. It returns true for rows with status 1
        /// or 3 in CMTCOMANDAVDA, rows with status 1 in CMTCOMANDAVDAAUX, or otherwise a couvert or
        /// consumação charge. On a query error it logs, shows a message and returns false.
        /// </summary>
        bool ComandaPossuiItens(int numComanda)
        {
            bool retorno = false;

            try
            {
                DataSet ds = new DataSet();

                // This accepts status 3 main rows, while CarregaItensComanda loads only status 1
                // rows. A tab whose rows are all status 3 passes here but adds no real items to
                // the grid.
                string strSql = " SELECT C.CODBARRA, C.CODCOMANDA " +
                                " FROM CMTCOMANDAVDA C " +
                                " WHERE C.STATUS IN('1', '3') AND C.CODCOMANDA IN (" + numComanda.ToString() + ") " +
                                " union all " +
                                " SELECT C.CODBARRA, C.CODCOMANDA " +
                                " FROM CMTCOMANDAVDAAUX C " +
                                " WHERE C.STATUS = 1 AND C.CODCOMANDA IN (" + numComanda.ToString() + ") ";

                ds = bsPdv.dbLegacy.GetDataSet(strSql);

                if (ds.Tables[0].Rows.Count > 0)
                    retorno = true;

                //Verifica se esta comanda possui couvert e consumacao
                if (ComandaPossuiCouvertConsumacao(numComanda) && retorno == false)
                    retorno = true;
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao consultar comanda" });
            }

            return retorno;
        }



        /// <summary>
        /// verifica se esta comanda possui couvert e consumacao calculados na tabela CMTCOMANDAS
        /// </summary>
        bool ComandaPossuiCouvertConsumacao(int numComanda)
        {
            // Returns false and leaves the fields unchanged when CMTCOMANDAS has no row for the
            // tab. Exceptions are logged and shown, and also give false.
            bool retorno = false;

            try
            {

                DataSet ds = new DataSet();

                string strSql = " SELECT VLRCONSUMACAO, VLRCOUVERT, PAGA_COUVERT " +
                                " FROM CMTCOMANDAS " +
                                " WHERE CODCOMANDA = '" + numComanda.ToString() + "'";

                ds = bsPdv.dbLegacy.GetDataSet(strSql);

                // Event-category charge for the tab, from CMTCOMANDAS joined to cdevento_categoria
                // on both event and category, and only when both are set. It is always queried,
                // but read only in the consumação branch when the tab has no stored values.
                StringBuilder sqlValidaSeComandaOuEventoTabela = new StringBuilder();

                sqlValidaSeComandaOuEventoTabela.AppendLine("select comanda.codcomanda, comanda.idevento, comanda.idcategoria, evento.vlrconsumacao, evento.vlrcouvert ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("from cmtcomandas comanda ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("inner join cdevento_categoria evento on evento.idcategoria = comanda.idcategoria and ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("evento.idevento = comanda.idevento ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("where comanda.idevento is not null and ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("comanda.idcategoria is not null and ");
                sqlValidaSeComandaOuEventoTabela.AppendLine("comanda.codcomanda = " + numComanda.ToString());

                DataTable dtComandaOuEventoTabela = bsPdv.dbLegacy.GetDataTable(sqlValidaSeComandaOuEventoTabela.ToString());


                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Set before any branch, so pagaCouvert reflects this tab even when the method
                    // ends up returning false.
                    pagaCouvert = ds.GetRowCell<bool>(0, "PAGA_COUVERT");

                    // With consumação enabled, either stored value above zero is enough. Example:
                    // VLRCONSUMACAO 0 and VLRCOUVERT 8 copies both values into the fields and
                    // returns true.
                    if (bsPdv.Parametros.UsaConsumacao.ToBool())
                    {
                        if (ds.GetRowCell<decimal>(0, "VLRCONSUMACAO") > 0 || ds.GetRowCell<decimal>(0, "VLRCOUVERT") > 0)
                        {
                            vlrConsumacao = ds.GetRowCell<decimal>(0, "VLRCONSUMACAO");
                            vlrCouvert = ds.GetRowCell<decimal>(0, "VLRCOUVERT");
                            
                            retorno = true;

                        }
                        else
                        {
                            // With no stored values, the tab still counts when it pays couvert and
                            // its event category carries a couvert above zero. The fields are not
                            // updated in this case.
                            if (dtComandaOuEventoTabela.Rows.Count > 0 && pagaCouvert && dtComandaOuEventoTabela.GetRowCell<decimal>(0, "VLRCOUVERT") > 0)
                            {
                                retorno = true;
                            }
                        }
                    }
                    else
                    {
                        // With consumação disabled, only tabs that pay couvert qualify. They
                        // qualify when the stored couvert is above zero, or whenever
                        // bsPdv.paramCouvertConsumacao is set at all, even if both stored values
                        // are zero.
                        if (pagaCouvert)
                        {
                            if (ds.GetRowCell<decimal>(0, "VLRCOUVERT") > 0 || bsPdv.paramCouvertConsumacao != null)
                            {
                                vlrConsumacao = ds.GetRowCell<decimal>(0, "VLRCONSUMACAO");
                                vlrCouvert = ds.GetRowCell<decimal>(0, "VLRCOUVERT");
                                
                                retorno = true;
                            }
                        }
                    } 
                }

            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao consultar comanda" });
            }

            return retorno;
        }

        /// <summary>
        /// Pega Data E Hora da comanda
        /// </summary>
        void dataHoraCouvertConsumacao(ref string data, ref string hora, int codcomanda)
        {
            // Callers pass the data and hora fields by ref. The first status 1 or 3 row returned
            // supplies the values; with no ORDER BY, which row that is depends on the database.
            // The date is formatted with the current culture's short date pattern.
            try
            {
                string sql = "select data, hora from cmtcomandavda where codcomanda = " + codcomanda.ToString() + " and (status = 1 or status = 3) ";

                DataTable dtSql = bsPdv.dbLegacy.GetDataTable(sql);

                if (!dtSql.IsNull())
                {
                    if (dtSql.Rows.Count > 0)
                    {
                        data = dtSql.GetRowCell<DateTime>(0, "data").ToShortDateString();
                        hora = dtSql.GetRowCell<string>(0, "hora").ToString();
                    }
                    else
                    { //Caso não possua itens retorna a data atual.
                        // A tab with no such rows gets the current date and short time instead.
                        data = DateTime.Now.ToShortDateString();
                        hora = DateTime.Now.ToShortTimeString();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, or when the query returns null, the ref values keep what they held.
                // The synthetic rows then carry the previous tab's date and time.
                FNC.GravaLogInfo("Erro ao consultar datahora da tabela cmtcomandavda exceção : " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the grid after an origin number passed validaComanda. If the tab has nothing to
        /// transfer, it shows a message and returns false. Otherwise it records the tab and reloads
        /// the items of every tab in ListComandas, and it prepends computed couvert and consumação
        /// rows. It then rebinds lstVenda and returns true, and only on true does the caller add
        /// the number to CmdInseridas.
        /// </summary>
        bool CarregaItensComanda(int numComanda)
        {
            bool retorno = false;
            // PAGA_COUVERT of the tab being processed in the loop below; it decides whether that
            // tab gets a couvert row.
            bool paga_couvert = true;

            if (!ComandaPossuiItens(numComanda))
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " não possui itens" });
            }
            else
            {
                // Added before the query so that the IN list built next already includes the new
                // tab.
                ListComandas.Add(numComanda);

                if (ListComandas.Count == 1)
                {
                    comandas = ListComandas[0].ToString();
                }
                else
                {
                    // With more than one tab, the grid is rebuilt from the combined query, so the
                    // old rows are dropped first to avoid duplicates. The first tab does not clear
                    // the list.
                    prodsGrid.Clear();

                    for (int i = 1; i < ListComandas.Count; i++)
                    {
                        comandas += "," + ListComandas[i].ToString();
                    }
                }

                DataSet ds = new DataSet();

                // Query com alterações para considerar Códigos de Barra Alternativos
                string strSql = " SELECT P.CODPROD, C.CODBARRA, P.DESCRICAO, C.QTDE, C.ID, C.CODCOMANDA, 'Principal' AS TIPO, C.VLRTOTAL AS VLRTOTAL, C.HORA, C.DATA, V.CODVENDEDOR AS IDVENDEDOR, COL.NOME AS VENDEDOR, C.IDEMBALAGEM, C.ID_EMBALAGEM_PAI " +
                                " FROM CMTCOMANDAVDA C " +
                                " LEFT JOIN CDPRODUTOS P ON P.CODBARRA in (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                                " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                                " WHERE C.STATUS = 1 " +
                                " AND C.CODCOMANDA IN (" + comandas + ") " +
                                " AND C.CODBARRA IN (SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " union all " +
                                " SELECT P.CODPROD, C.CODBARRA, P.DESCRICAO, C.QTDE, C.ID, C.CODCOMANDA, 'Auxiliar' AS TIPO, 0 AS VLRTOTAL, C.HORA, C.DATA, V.CODVENDEDOR AS IDVENDEDOR, COL.NOME AS VENDEDOR, C.IDEMBALAGEM, '0' AS ID_EMBALAGEM_PAI " +
                                " FROM CMTCOMANDAVDAAUX C " +
                                " LEFT JOIN CDPRODUTOS P ON P.CODBARRA in (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                                " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                                " WHERE C.STATUS = 1 " +
                                " AND C.CODCOMANDA IN (" + comandas + ") " +
                                " AND C.CODBARRA IN ( SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " ORDER BY ID_EMBALAGEM_PAI ASC, CODCOMANDA ASC, TIPO DESC, CODBARRA ASC ";

                // Returns main rows tagged Principal, with their real VLRTOTAL, and auxiliary rows
                // tagged Auxiliar, with VLRTOTAL 0 and ID_EMBALAGEM_PAI '0'. Only status 1 rows of
                // the listed tabs are returned. A row's barcode may be the product's own or an
                // alternative from CDALTERNATIVO, and rows matching neither are excluded. Sorting
                // puts package number first, then tab, then Principal before Auxiliar.
                ds = bsPdv.dbLegacy.GetDataSet(strSql);


                //Calcula Valor consumacao e Couvert
                foreach (int numComandaAtual in ListComandas)
                {
                    // One pass per loaded tab. PAGA_COUVERT, couvert and consumação are read again
                    // from CMTCOMANDAS here, because the fields only describe the last tab checked
                    // by ComandaPossuiCouvertConsumacao.
                    string sqlVerificaCouvertCompleto = "select paga_couvert, vlrcouvert, vlrconsumacao from cmtcomandas where codcomanda = " + numComandaAtual.ToString();
                    DataTable dtCouvertCompleto = bsPdv.dbLegacy.GetDataTable(sqlVerificaCouvertCompleto);

                    paga_couvert = dtCouvertCompleto.GetRowCell<bool>(0, "PAGA_COUVERT");

                    // Sum of this tab's row totals, leaving out the configured couvert and
                    // consumação products; it becomes the fourth argument of mdValoresCalculo.
                    // Example: rows of 30.00 and 12.50 plus a couvert product row of 10.00 give
                    // 42.50. Auxiliary rows add 0.
                    decimal vlrDescontoComanda = 0;

                    //Percorre o dataset pra verificar itens permitidos no cálculo de couvert/consumação desta comanda
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        int codComanda = ds.GetRowCell<int>(i, "CODCOMANDA");

                        if (codComanda == numComandaAtual)
                        {
                            string codBarraProd = ds.GetRowCell<string>(i, "CODBARRA");

                            // Both flags require their parameter product to be configured. If
                            // either product is missing, nothing is summed and the value stays 0.
                            bool produto_couvert_consumacao = ((bsPdv.paramCouvertConsumacao?.produtoCouvert != null) && (bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra != codBarraProd));
                            bool produto_couvert_consumacao2 = ((bsPdv.paramCouvertConsumacao?.produtoConsumacao != null) && (bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra != codBarraProd));

                            if (produto_couvert_consumacao && produto_couvert_consumacao2)
                            {
                                vlrDescontoComanda += ds.GetRowCell<decimal>(i, "VLRTOTAL");
                            }
                        }
                    }

                    // The include flag is passed as false when couvert is set and consumption is
                    // not. Example: vlrCouvert 10 and vlrConsumacao 0 give false, whatever
                    // IncluiCouvertConsumacao says. Here both values are read from CMTCOMANDAS for
                    // the tab of the current iteration, with couvert counted only when the tab
                    // pays couvert.
                    ComandaBO bll = new ComandaBO(bsPdv.dbLegacyComanda, bsPdv.par);
                    var retornoCalculoConsumacaoCouvert = new mdValoresCalculo(
                                                                    bsPdv.Parametros.UsaConsumacao.ToBool(),
                                                                    bsPdv.Parametros.IncluiCouvertConsumacao.ToBool() && !(paga_couvert && dtCouvertCompleto.GetRowCell<decimal>(0, "VLRCOUVERT") > 0 && dtCouvertCompleto.GetRowCell<decimal>(0, "VLRCONSUMACAO") <= 0),
                                                                    numComandaAtual,
                                                                    vlrDescontoComanda);
                    // calcularConsumacaoCouvert fills vlrConsumacaoCalculado and
                    // vlrCouvertCalculado on the same object, and the lines below read those
                    // properties.
                    bll.calcularConsumacaoCouvert(retornoCalculoConsumacaoCouvert);

                    // Sets the data and hora fields that are stamped on this tab's synthetic rows.
                    dataHoraCouvertConsumacao(ref data, ref hora, numComandaAtual);

                    // Consumação lançamento                        
                    if (retornoCalculoConsumacaoCouvert.vlrConsumacaoCalculado > 0)
                    {
                        // A positive value produces a row only when a consumação product with a
                        // non-empty barcode is configured.
                        if (bsPdv.paramCouvertConsumacao?.produtoConsumacao != null && !string.IsNullOrEmpty(bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra))
                        {
                            DataRow row = ds.Tables[0].NewRow();
                            // Values follow the query's column order: CODPROD 0, barcode, PDV
                            // description, quantity, ID, tab, TIPO, computed total, HORA, DATA,
                            // seller id 0, empty seller name and a null IDEMBALAGEM.
                            row.ItemArray = new object[] { 0, bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra, bsPdv.paramCouvertConsumacao.produtoConsumacao.DescricaoPDV, "1,000", -1 /* id linha comanda fica -1 para diferenciar dos itens reais*/, numComandaAtual, FrmMenuComanda.str_Consumacao, retornoCalculoConsumacaoCouvert.vlrConsumacaoCalculado, hora, data, 0, "", null };
                            // Inserted at the top of the table instead of being sorted with the
                            // query rows.
                            ds.Tables[0].Rows.InsertAt(row, 0);
                        }
                    }

                    // Couvert Lançamento
                    if (retornoCalculoConsumacaoCouvert.vlrCouvertCalculado > 0 && paga_couvert == true)
                    {
                        // Besides a positive value, the enclosing condition needs this tab's
                        // PAGA_COUVERT, whatever the calculation returned. A row is then added
                        // only when a couvert product with a barcode is configured.
                        if (bsPdv.paramCouvertConsumacao?.produtoCouvert != null && !string.IsNullOrEmpty(bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra))
                        {
                            DataRow row = ds.Tables[0].NewRow();
                            row.ItemArray = new object[] { 0, bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra, bsPdv.paramCouvertConsumacao.produtoCouvert.DescricaoPDV, "1,000", -1 /* id linha comanda fica -1 para diferenciar dos itens reais*/, numComandaAtual, FrmMenuComanda.str_Couvert, retornoCalculoConsumacaoCouvert.vlrCouvertCalculado, hora, data, 0, "", null };
                            // The couvert row goes to index 0 after the consumação row, so it sits
                            // above it, and later tabs sit above earlier ones. Example for tabs 5
                            // then 7: couvert 7, consumação 7, couvert 5, consumação 5, then the
                            // real items.
                            ds.Tables[0].Rows.InsertAt(row, 0);
                        }
                    }
                }

                string sqlMesasOrigem = @"select codbarra_embalagem, idembalagem, codbarra 
									from CMTCOMANDAVDA where codcomanda = " + numComanda.ToString();
                DataTable dtMesasOrigem = new DataTable();

                dtMesasOrigem = bsPdv.dbLegacy.GetDataTable(sqlMesasOrigem);

                // One ModeloProdutoVenda per table row, in table order, each starting selected.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ModeloProdutoVenda p = new ModeloProdutoVenda();

                    // Any type other than Principal is flagged as auxiliary, including the
                    // synthetic couvert and consumação rows.
                    p.Auxiliar = ds.GetRowCell<string>(i, "Tipo").ToUpper() == "PRINCIPAL" ? false : true;

                    // Vermelho is true only when the upper-cased TIPO equals COUVERT or
                    // CONSUMAÇÃO. The synthetic rows carry FrmMenuComanda.str_Couvert and
                    // str_Consumacao as their type, and rows with Vermelho get a null Hora.
                    p.Vermelho = (ds.GetRowCell<string>(i, "Tipo").ToUpper() == "COUVERT") || (ds.GetRowCell<string>(i, "Tipo").ToUpper() == "CONSUMAÇÃO");
                    p.CodBarra = ds.GetRowCell<string>(i, "CODBARRA");
                    p.Descricao = ds.GetRowCell<string>(i, "DESCRICAO");
                    p.Quantidade = ds.GetRowCell<decimal>(i, "QTDE");
                    p.Mesa = ds.GetRowCell<int>(i, "CODCOMANDA");

                    p.StrTipoProduto = ds.GetRowCell<string>(i, "TIPO");
                    p.Indice = ds.GetRowCell<int>(i, "ID");
                    p.ValorSubTotal = ds.GetRowCell<decimal>(i, "VLRTOTAL");
                    p.Hora = p.Vermelho == false ? ds.GetRowCell<string>(i, "HORA") : null;
                    p.NomeVendedor = ds.GetRowCell<string>(i, "VENDEDOR");
                    p.Selecionado = true;
                    p.CodProd = ds.GetRowCell<int>(i, "codprod");
                    p.CodVendedor = ds.GetRowCell<int>(i, "idvendedor");
                    p.Data = ds.GetRowCell<string>(i, "data");

                    p.IdEmbalagemPai = ds.GetRowCell<int>(i, "ID_EMBALAGEM_PAI");

                    prodsGrid.Add(p);
                }
                // Setting ItemsSource to null first forces the ListView to rebuild its rows from
                // prodsGrid; assigning the same list again would not raise a change.
                lstVenda.ItemsSource = null;
                lstVenda.ItemsSource = prodsGrid;

                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Rebuilds the grid for all tabs in ListComandas just before a transfer that moves every
        /// row, so couvert and consumação are computed again. Unlike CarregaItensComanda, it does
        /// not call dataHoraCouvertConsumacao but reuses the current data and hora fields. It also
        /// replaces prodsGrid with a new list.
        /// </summary>
        void CarregaTodosItensComanda()
        {
            // With one tab the list string is reset; with several it keeps what
            // CarregaItensComanda accumulated.
            if (ListComandas.Count == 1)
            {
                comandas = ListComandas[0].ToString();
            }

            DataSet ds = new DataSet();

            // Query com alterações para considerar Códigos de Barra Alternativos
            string strSql = " SELECT P.CODPROD, C.CODBARRA, P.DESCRICAO, C.QTDE, C.ID, C.CODCOMANDA, 'Principal' AS TIPO, C.VLRTOTAL AS VLRTOTAL, C.HORA, C.DATA, V.CODVENDEDOR AS IDVENDEDOR, COL.NOME AS VENDEDOR, C.IDEMBALAGEM, C.ID_EMBALAGEM_PAI " +
                                " FROM CMTCOMANDAVDA C " +
                                " LEFT JOIN CDPRODUTOS P ON P.CODBARRA in (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                                " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                                " WHERE C.STATUS = 1 " +
                                " AND C.CODCOMANDA IN (" + comandas + ") " +
                                " AND C.CODBARRA IN (SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " union all " +
                                " SELECT P.CODPROD, C.CODBARRA, P.DESCRICAO, C.QTDE, C.ID, C.CODCOMANDA, 'Auxiliar' AS TIPO, 0 AS VLRTOTAL, C.HORA, C.DATA, V.CODVENDEDOR AS IDVENDEDOR, COL.NOME AS VENDEDOR, C.IDEMBALAGEM, '0' AS ID_EMBALAGEM_PAI " +
                                " FROM CMTCOMANDAVDAAUX C " +
                                " LEFT JOIN CDPRODUTOS P ON P.CODBARRA in (SELECT A.CODBARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " LEFT JOIN CDVENDEDORES V ON V.CODVENDEDOR = C.CODVENDEDOR " +
                                " LEFT JOIN CDCOLABORADORES COL ON COL.IDCDCOLABORADORES = V.IDCDCOLABORADORES " +
                                " WHERE C.STATUS = 1 " +
                                " AND C.CODCOMANDA IN (" + comandas + ") " +
                                " AND C.CODBARRA IN ( SELECT A.BARRA FROM CDPRODUTOS P INNER JOIN CDALTERNATIVO A ON P.CODBARRA = A.CODBARRA WHERE A.BARRA = C.CODBARRA UNION ALL SELECT CODBARRA FROM CDPRODUTOS P WHERE P.CODBARRA = C.CODBARRA) " +
                                " ORDER BY ID_EMBALAGEM_PAI ASC, CODCOMANDA ASC, TIPO DESC, CODBARRA ASC ";

            // Same query as in CarregaItensComanda, so the grid returns to the same order and
            // columns.
            ds = bsPdv.dbLegacy.GetDataSet(strSql);

            //Calcula Valor consumacao e Couvert
            foreach (int numComandaAtual in ListComandas)
            {
                // Same exclusion sum as in CarregaItensComanda; it stays zero unless both
                // parameter products are configured.
                decimal vlrDescontoComanda = 0;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    int codComanda = ds.GetRowCell<int>(i, "CODCOMANDA");

                    if (codComanda == numComandaAtual)
                    {
                        string codBarraProd = ds.GetRowCell<string>(i, "CODBARRA");

                        bool produto_couvert_consumacao = ((bsPdv.paramCouvertConsumacao?.produtoCouvert != null) && (bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra != codBarraProd));
                        bool produto_couvert_consumacao2 = ((bsPdv.paramCouvertConsumacao?.produtoConsumacao != null) && (bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra != codBarraProd));

                        if (produto_couvert_consumacao && produto_couvert_consumacao2)
                        {
                            vlrDescontoComanda += ds.GetRowCell<decimal>(i, "VLRTOTAL");
                        }
                    }
                }

                string sql = "select vlrcouvert, vlrconsumacao , PAGA_COUVERT from cmtcomandas where codcomanda = '" + numComandaAtual.ToString() + "'";
                DataTable dt = bsPdv.dbLegacy.GetDataTable(sql);

                // Local values for this tab. Couvert counts only when PAGA_COUVERT is true, and
                // either value is 0 when the query returns null or no row. Example: vlrcouvert 10
                // with PAGA_COUVERT false gives 0 here.
                decimal vlrCouvert = dt != null ? dt.Rows.Count > 0 ? dt.GetRowCell<bool>(0, "PAGA_COUVERT") ? dt.GetRowCell<decimal>(0, "vlrcouvert") : 0 : 0 : 0;
                decimal vlrConsumacao = dt != null ? dt.Rows.Count > 0 ? dt.GetRowCell<decimal>(0, "vlrconsumacao") : 0 : 0;

                ComandaBO bll = new ComandaBO(bsPdv.dbLegacyComanda, bsPdv.par);
                // Because vlrCouvert is already 0 for tabs that do not pay couvert, the include
                // flag is forced false only for paying tabs that have couvert and no consumação.
                var retornoCalculoConsumacaoCouvert = new mdValoresCalculo(
                                                                bsPdv.Parametros.UsaConsumacao.ToBool(),
                                                                bsPdv.Parametros.IncluiCouvertConsumacao.ToBool() && !(vlrCouvert > 0 && vlrConsumacao <= 0),
                                                                numComandaAtual,
                                                                vlrDescontoComanda);
                bll.calcularConsumacaoCouvert(retornoCalculoConsumacaoCouvert);

                // Consumacao
                if (retornoCalculoConsumacaoCouvert.vlrConsumacaoCalculado > 0)
                {
                    if (bsPdv.paramCouvertConsumacao?.produtoConsumacao != null && !string.IsNullOrEmpty(bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra))
                    {
                        DataRow row = ds.Tables[0].NewRow();
                        row.ItemArray = new object[] { 0, bsPdv.paramCouvertConsumacao.produtoConsumacao.CodBarra, bsPdv.paramCouvertConsumacao.produtoConsumacao.DescricaoPDV, "1,000", -1 /* id linha comanda fica -1 para diferenciar dos itens reais*/, numComandaAtual, FrmMenuComanda.str_Consumacao, retornoCalculoConsumacaoCouvert.vlrConsumacaoCalculado, hora, data, 0, "", null };
                        ds.Tables[0].Rows.InsertAt(row, 0);
                    }
                }

                // Couvert
                if (retornoCalculoConsumacaoCouvert.vlrCouvertCalculado > 0 && dt.GetRowCell<bool>(0, "PAGA_COUVERT"))
                {
                    // Besides a positive value, the enclosing condition again needs PAGA_COUVERT
                    // from the same CMTCOMANDAS row.
                    if (bsPdv.paramCouvertConsumacao?.produtoCouvert != null && !string.IsNullOrEmpty(bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra))
                    {
                        DataRow row = ds.Tables[0].NewRow();
                        row.ItemArray = new object[] { 0, bsPdv.paramCouvertConsumacao.produtoCouvert.CodBarra, bsPdv.paramCouvertConsumacao.produtoCouvert.DescricaoPDV, "1,000", -1 /* id linha comanda fica -1 para diferenciar dos itens reais*/, numComandaAtual, FrmMenuComanda.str_Couvert, retornoCalculoConsumacaoCouvert.vlrCouvertCalculado, hora, data, 0, "", null };
                        ds.Tables[0].Rows.InsertAt(row, 0);
                    }
                }
            }

            // A new list object, so any reference still holding the old prodsGrid no longer sees
            // the grid's rows.
            prodsGrid = new List<ModeloProdutoVenda>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                ModeloProdutoVenda p = new ModeloProdutoVenda();

                p.Auxiliar = ds.GetRowCell<string>(i, "Tipo").ToUpper() == "PRINCIPAL" ? false : true;

                p.Vermelho = (ds.GetRowCell<string>(i, "Tipo").ToUpper() == "COUVERT") || (ds.GetRowCell<string>(i, "Tipo").ToUpper() == "CONSUMAÇÃO");
                p.CodBarra = ds.GetRowCell<string>(i, "CODBARRA");
                p.Descricao = ds.GetRowCell<string>(i, "DESCRICAO");
                p.Quantidade = ds.GetRowCell<decimal>(i, "QTDE");
                p.Mesa = ds.GetRowCell<int>(i, "CODCOMANDA");

                p.StrTipoProduto = ds.GetRowCell<string>(i, "TIPO");
                p.Indice = ds.GetRowCell<int>(i, "ID");
                p.ValorSubTotal = ds.GetRowCell<decimal>(i, "VLRTOTAL");
                p.Hora = p.Vermelho == false ? ds.GetRowCell<string>(i, "HORA") : null;
                p.NomeVendedor = ds.GetRowCell<string>(i, "VENDEDOR");
                p.Selecionado = true;
                p.CodProd = ds.GetRowCell<int>(i, "codprod");
                p.CodVendedor = ds.GetRowCell<int>(i, "idvendedor");
                p.Data = ds.GetRowCell<string>(i, "data");
                p.IdEmbalagemPai = ds.GetRowCell<int>(i, "ID_EMBALAGEM_PAI");

                prodsGrid.Add(p);
            }

            // Rebinding shows the reloaded rows, all selected again.
            lstVenda.ItemsSource = null;
            lstVenda.ItemsSource = prodsGrid;
        }

        /// <summary>
        /// Marca e desmarca todos os itens da lstVenda ou todos os itens do txtOrigem
        /// </summary>
        /// <param name="marcar">Se True marca todos os itens. Se False desmarca todos os itens.</param>
        void MarcarDesmarcarTodosItens(bool marcar)
        {
            // The three branches set the same flag on every row and differ only in where focus
            // returns. It goes back to the focused text box with its text selected, or to the list
            // row that was selected, which is the last row when none was.
            if (txtOrigem.IsFocused)
            {
                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    ModeloProdutoVenda pdvSelecionado = (ModeloProdutoVenda)lstVenda.Items[i];

                    pdvSelecionado.Selecionado = marcar;

                    // Rebinding redraws the check marks; the items remain the same prodsGrid
                    // objects, so the loop still reaches each of them.
                    lstVenda.ItemsSource = null;
                    lstVenda.ItemsSource = prodsGrid;
                }

                txtOrigem.Focus();
                txtOrigem.SelectAll();
            }
            else if (txtDestino.IsFocused)
            {
                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    ModeloProdutoVenda pdvSelecionado = (ModeloProdutoVenda)lstVenda.Items[i];

                    pdvSelecionado.Selecionado = marcar;

                    lstVenda.ItemsSource = null;
                    lstVenda.ItemsSource = prodsGrid;
                }

                txtDestino.Focus();
                txtDestino.SelectAll();
            }
            else
            {
                // Captured before the loop, because resetting ItemsSource drops the list's
                // selection.
                int idxSelect = lstVenda.SelectedIndex;

                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    ModeloProdutoVenda pdvSelecionado = (ModeloProdutoVenda)lstVenda.Items[i];

                    pdvSelecionado.Selecionado = marcar;

                    lstVenda.ItemsSource = null;
                    lstVenda.ItemsSource = prodsGrid;
                }

                FocoListaFuncao(idxSelect);
            }
        }

        /// <summary>
        /// Highest ID_EMBALAGEM_PAI among the tab's status 1 rows, used as the base for package
        /// numbers in the destination. On an error it logs and returns 0.
        /// </summary>
        int VerificaIdEmbalagemPaiComanda(int numComanda)
        {
            int retorno = 0;
            try
            {
                string sql = "select max(id_embalagem_pai) AS MAX from cmtcomandavda where status = 1 and codcomanda = " + numComanda.ToString();

                DataTable dtMax = bsPdv.dbLegacy.GetDataTable(sql);

                if (!dtMax.IsNull())
                {
                    if (dtMax.Rows.Count > 0)
                    {
                        retorno = dtMax.GetRowCell<int>(0, "MAX");
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro na função sql FrmTransItemComanda.VerificaIdEmbalagemPaiComanda exceção:" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Runs the transfer after the operator confirmed. It returns false when a check blocks the
        /// move, or when the operator accepts selecting a whole package, and the window stays open
        /// for another Enter. Once it has passed the first-level checks it returns true, and the
        /// caller then closes the window.
        /// </summary>
        bool ConfirmaTransferencia()
        {
            // The destination comes from the text box, which lstVenda_PreviewKeyDown already ran
            // through validaComanda before calling this method.
            int CDestino = txtDestino.Text.ToInt32();

            string retComandaHabilitada = FrmMenuComanda.ComandaHabilitada(CDestino);

            int nSelecionados = 0;
            int nOSelecionados = 0;
            int nSelePrincGeraAux = 0;
            int nSeleSemPossMestre = 0;
            int nSeleAux = 0;

            // Only tells whether any row is selected; the counter is reset before the later passes
            // count again.
            for (int i = 0; i < lstVenda.Items.Count; i++)
            {
                if (prodsGrid[i].Selecionado)
                    nSelecionados++;
            }

            // First-level checks, in order: destination in cobrança, nothing selected, destination
            // missing, destination blocked. Each of them ends at the final return false.
            if (FrmMenuComanda.ComandaEmCobranca(CDestino))
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " de destino em cobrança!" });
                txtDestino.Focus();
                nSelecionados = 0;
            }
            else if (nSelecionados == 0)
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Selecionar um ou mais itens para a transferência." });
                nSelecionados = 0;
            }
            else if (retComandaHabilitada == "")
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " de destino não existe!" });
                txtDestino.Focus();
                nSelecionados = 0;
            }
            else if (retComandaHabilitada == "N")
            {
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " de destino bloqueada!" });
                txtDestino.Focus();
                nSelecionados = 0;
            }
            else
            {
                nSelecionados = 0;

                try
                {
                    if (CmdInseridas.Count > 0)
                    {
                        if (txtDestino.Text == CmdInseridas[0].ToString())
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Só é possível transferir entre " + FrmMenuComanda.nomePlural + " distintas" });
                        }
                    }

                    // Input is blocked from here on. Every return inside the try, the end of the
                    // try and the catch all call BlockInput(false).
                    FNC.BlockInput(true);
                    bool transSucesso = false;

                    // Totals across all origin tabs. The first counts main rows whose product
                    // generates auxiliaries (PRODGERAAUX); the second counts auxiliary rows whose
                    // product is an auxiliary (PRODAUX). Both feed the all-or-nothing auxiliary
                    // rule further down.
                    string qtdAGerarPrincSql = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE C.STATUS = '1' AND C.CODCOMANDA IN (" + comandas + ") AND P.PRODGERAAUX = 'S'").GetCell<string>(0);
                    string qtdAGerarAuxSql = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDAAUX C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE C.STATUS = '1' AND C.CODCOMANDA IN (" + comandas + ") AND P.PRODAUX = 'S'").GetCell<string>(0);

                    // Distinct origin tab numbers, in order of first appearance in the grid.
                    // prodsGrid[0] exists because at least one row was found selected above.
                    List<String> mesasOrigem = new List<String>();
                    mesasOrigem.Add(prodsGrid[0].Mesa.ToString());
                    ProdCmd = new DataSet();
                    ProdCmd.Tables.Add();
                    ProdCmd.Tables[0].Columns.Add("Comanda");
                    ProdCmd.Tables[0].Columns.Add("QtdPrinc");
                    ProdCmd.Tables[0].Columns.Add("QtdAux");
                    DataRow row = ProdCmd.Tables[0].NewRow();

                    for (int i = 0; i < lstVenda.Items.Count; i++)
                    {
                        string id = prodsGrid[i].Mesa.ToString();

                        for (int j = 0; j < mesasOrigem.Count; j++)
                        {
                            bool mesaJaListada;

                            if (mesasOrigem[j] == id)
                            {
                                mesaJaListada = true;
                            }
                            else mesaJaListada = false;

                            // A tab is added only when no entry matches it yet, so repeated rows
                            // of the same tab add nothing.
                            if (!mesaJaListada && !mesasOrigem.Contains(id))
                            {
                                mesasOrigem.Add(id);
                            }
                        }
                    }

                    // One ProdCmd row per origin tab, with both counters at 0.
                    // Rows.Add(row.ItemArray) creates a new row from the values, so reusing the
                    // single template row still yields distinct rows.
                    for (int x = 0; x < mesasOrigem.Count; x++)
                    {
                        row[0] = mesasOrigem[x];
                        row[1] = 0;
                        row[2] = 0;
                        ProdCmd.Tables[0].Rows.Add(row.ItemArray);
                    }

                    // When every row is selected, the grid is reloaded so couvert and consumação
                    // are recomputed. The package check is skipped in that case because no package
                    // can be split.
                    if (TodosItensTransferidos())
                    {
                        CarregaTodosItensComanda();
                    }
                    else
                    {
                        // Package check for partial transfers. For an unselected row in a package,
                        // if some selected row has the same IdEmbalagemPai, the operator is asked
                        // to select the whole package. Accepting selects every row with that
                        // package number, redraws the list and returns false so the operator
                        // reviews and confirms again. Declining continues with the current
                        // selection.
                        int idxEmbalgem = 0;
                        bool facaPerguntaEmbPai = false;

                        for (int i = 0; i < prodsGrid.Count; i++)
                        {
                            if (!prodsGrid[i].Selecionado)
                            {
                                if (prodsGrid[i].IdEmbalagemPai > 0)
                                {
                                    idxEmbalgem = prodsGrid[i].IdEmbalagemPai;

                                    for (int l = 0; l < prodsGrid.Count; l++)
                                    {
                                        if (prodsGrid[l].Selecionado && prodsGrid[l].IdEmbalagemPai == idxEmbalgem)
                                        {
                                            facaPerguntaEmbPai = true;
                                            break;
                                        }
                                    }

                                    if (facaPerguntaEmbPai)
                                    {
                                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, prodsGrid[i].CodBarra + "\n Produto pertencente \n a uma embalagem. \n  Deseja selecionar todos produtos dessa embalagem?", true))
                                        {
                                            for (int g = 0; g < prodsGrid.Count; g++)
                                            {
                                                if (prodsGrid[g].IdEmbalagemPai == idxEmbalgem)
                                                {
                                                    prodsGrid[g].Selecionado = true;
                                                    nSelecionados++;
                                                }
                                            }

                                            lstVenda.ItemsSource = null;
                                            lstVenda.ItemsSource = prodsGrid;
                                            FNC.BlockInput(false);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Second pass over the selected rows. Principal rows split into generators,
                    // counted per tab in QtdPrinc, and others, counted in nSeleSemPossMestre.
                    // Auxiliar rows go to nSeleAux and to the tab's QtdAux. Couvert and consumação
                    // rows are not counted in this pass.
                    for (int i = 0; i < lstVenda.Items.Count; i++)
                    {
                        string strTipo = prodsGrid[i].StrTipoProduto.ToUpper();

                        if (prodsGrid[i].Selecionado)
                        {
                            if (strTipo == "PRINCIPAL")
                            {
                                nSelecionados++;

                                // Counts status 1 rows of this row's tab that have the same
                                // barcode and a product flagged PRODGERAAUX. Any count above zero
                                // marks the row as a generator.
                                DataSet ds2 = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE C.STATUS = '1' AND C.CODCOMANDA IN (" + prodsGrid[i].Mesa.ToString() + ") AND P.PRODGERAAUX = 'S' AND C.CODBARRA = '" + (prodsGrid[i].CodBarra ?? "").Replace("'", "''") + "'");
                                string p = ds2.GetCell<string>(0);

                                if (p.ToInt32() > 0)
                                {
                                    nSelePrincGeraAux++;

                                    // mesasOrigem and ProdCmd share indexes, so the matching w
                                    // addresses this tab's counter row.
                                    for (int w = 0; w < mesasOrigem.Count; w++)
                                    {
                                        if (prodsGrid[i].Mesa.ToString() == mesasOrigem[w])
                                        {
                                            int qtdItem = int.Parse(ProdCmd.Tables[0].Rows[w][1].ToString());
                                            qtdItem++;
                                            ProdCmd.Tables[0].Rows[w][1] = qtdItem;
                                        }
                                    }
                                }
                                else
                                {
                                    nSeleSemPossMestre++;
                                }
                            }
                            else if (strTipo == "AUXILIAR")
                            {
                                nSelecionados++;
                                nSeleAux++;

                                for (int w = 0; w < mesasOrigem.Count; w++)
                                {
                                    if (prodsGrid[i].Mesa.ToString() == mesasOrigem[w])
                                    {
                                        int qtdItem = int.Parse(ProdCmd.Tables[0].Rows[w][2].ToString());
                                        qtdItem++;
                                        ProdCmd.Tables[0].Rows[w][2] = qtdItem;
                                    }
                                }
                            }
                        }
                    }

                    bool todosOsItensPossuemProdGeraAux = false;

                    // Per-tab rule: a tab whose generators are all selected while its auxiliary
                    // rows are not all selected would keep auxiliaries without a generator.
                    // Example: tab 12 has 2 generators and 3 auxiliaries; selecting both
                    // generators and 1 auxiliary gives 2 == 2 and 1 != 3, so the transfer is
                    // refused below.
                    for (int i = 0; i < mesasOrigem.Count; i++)
                    {
                        string qtdAGerarPrincMesa = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDA C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE C.STATUS = '1' AND C.CODCOMANDA = " + mesasOrigem[i] + " AND P.PRODGERAAUX = 'S'").GetCell<string>(0);
                        string qtdAGerarAuxMesa = bsPdv.dbLegacy.GetDataSet("SELECT COUNT(C.ID) FROM CMTCOMANDAVDAAUX C INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA WHERE C.STATUS = '1' AND C.CODCOMANDA = " + mesasOrigem[i] + " AND P.PRODAUX = 'S'").GetCell<string>(0);

                        if (ProdCmd.GetRowCell<int>(i, "QtdPrinc") == qtdAGerarPrincMesa.ToInt32() && ProdCmd.GetRowCell<int>(i, "QtdAux") != qtdAGerarAuxMesa.ToInt32())
                        {
                            todosOsItensPossuemProdGeraAux = true;
                        }

                    }

                    // Global rule for when every generator across the origins is selected and
                    // auxiliaries exist. nSelecionados counts generators, other main rows and
                    // auxiliaries, so it matches the sum only when every auxiliary is selected
                    // too. Example: 2 generators, 1 plain row and 2 of 3 auxiliaries give 5
                    // against 2 + 3 + 1 = 6, so the transfer is refused.
                    if (qtdAGerarPrincSql.ToInt32() == nSelePrincGeraAux && qtdAGerarAuxSql.ToInt32() > 0)
                    {

                        if (nSelecionados != qtdAGerarPrincSql.ToInt32() + qtdAGerarAuxSql.ToInt32() + nSeleSemPossMestre)
                        {
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "A permanência de itens auxiliares exige a existência de item gerador de auxiliar na mesa origem." });
                            nSelecionados = 0;
                            nSelePrincGeraAux = 0;
                            nSeleSemPossMestre = 0;
                            FNC.BlockInput(false);
                            return false;
                        }
                    }
                    if (todosOsItensPossuemProdGeraAux)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "A permanência de itens auxiliares exige a existência de item gerador de auxiliar na mesa origem." });
                        nSelecionados = 0;
                        nSelePrincGeraAux = 0;
                        nSeleSemPossMestre = 0;
                        ProdCmd = null;
                        todosOsItensPossuemProdGeraAux = false;
                        FNC.BlockInput(false);
                        return false;
                    }

                    // Moving auxiliaries without any generator needs a generator already in the
                    // destination. On refusal the destination field is cleared and focused.
                    if (nSelePrincGeraAux == 0 && nSeleAux > 0 && !FrmMenuComanda.CmdPossuiProdGeraAux(CDestino))
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "A transferência de itens auxiliares exige a existência de item gerador de auxiliar na mesa destino." });
                        nSeleSemPossMestre = 0;
                        nSelecionados = 0;
                        nSeleAux = 0;
                        txtDestino.Text = "";
                        txtDestino.Focus();
                        lstVenda.SelectedIndex = -1;
                        FNC.BlockInput(false);
                        return false;
                    }

                    // New package numbers in the destination start one above its highest status 1
                    // package number.
                    int lastEmbalagemPai = VerificaIdEmbalagemPaiComanda(CDestino);
                    lastEmbalagemPai += 1;
                    // lastEmbalHolder and mesaHolder hold the origin package and tab of the
                    // previous packaged row. Rows of one package keep one new number, and a new
                    // package or tab gets the next number. Example: destination max 4, rows (tab
                    // 10, pkg 1), (tab 10, pkg 1), (tab 11, pkg 1), (tab 10, pkg 2) receive 5, 5,
                    // 6, 7.
                    int lastEmbalHolder = 0;
                    int mesaHolder = 0;

                    // Origin, destination and row ID of each logged principal, couvert or
                    // consumação row, handed to AtualizarKds after the loop.
                    List<ItemTransferido<int, int, int>> kdsParaViraCupons = new List<ItemTransferido<int, int, int>>();

                    for (int i = 0; i < lstVenda.Items.Count; i++)
                    {
                        try
                        {
                            if (prodsGrid[i].Selecionado)
                            {
                                string strTipo = prodsGrid[i].StrTipoProduto.ToUpper();

                                if (lstVenda != null && strTipo == "PRINCIPAL")
                                {
                                    FrmMenuComanda.setIdMontagemTransferencia(prodsGrid[i].Mesa);

                                    if (prodsGrid[i].IdEmbalagemPai > 0)
                                    {
                                        if (lastEmbalHolder > 0)
                                        {
                                            if (mesaHolder == prodsGrid[i].Mesa)
                                            {
                                                if (prodsGrid[i].IdEmbalagemPai > lastEmbalHolder)
                                                {
                                                    lastEmbalagemPai++;
                                                    lastEmbalHolder = prodsGrid[i].IdEmbalagemPai;
                                                }
                                            }
                                            else
                                            {
                                                lastEmbalHolder = prodsGrid[i].IdEmbalagemPai;
                                                lastEmbalagemPai++;
                                                mesaHolder = prodsGrid[i].Mesa;
                                            }
                                        }
                                        else
                                        {
                                            mesaHolder = prodsGrid[i].Mesa;
                                            lastEmbalHolder = prodsGrid[i].IdEmbalagemPai;
                                        }

                                        // A packaged row moves with its renumbered package and the
                                        // current system date and time; its seller is not touched.
                                        transSucesso = (bsPdv.dbLegacy.ExecuteNonQuery("UPDATE CMTCOMANDAVDA SET CODCOMANDA = " + CDestino.ToString() + ",  STATUS = '1', ID_EMBALAGEM_PAI = " + lastEmbalagemPai.ToString() + ", HORA = " + FNC.RetornaDataHoraSistema().TimeOfDay.ToString().ToQuoted() + " , DATA = " + FNC.RetornaDataHoraSistema().Date.ToString().ToQuoted() + " WHERE ID = " + prodsGrid[i].Indice + "" ) > 0);
                                    }
                                    else
                                    {
                                        // An unpackaged row moves with the current system date and
                                        // time, and its seller code is written from the grid
                                        // value.
                                        transSucesso = (bsPdv.dbLegacy.ExecuteNonQuery("UPDATE CMTCOMANDAVDA SET CODCOMANDA = " + CDestino.ToString() + ",  STATUS = '1', HORA = " + FNC.RetornaDataHoraSistema().TimeOfDay.ToString().ToQuoted() + " , DATA = " + FNC.RetornaDataHoraSistema().Date.ToString().ToQuoted() + ", CODVENDEDOR = " + prodsGrid[i].CodVendedor.ToString() + " WHERE ID = " + prodsGrid[i].Indice + "") > 0);
                                    }

                                    // Counted whether or not the update changed a row.
                                    nOSelecionados++;

                                    // The log row and KDS entry follow only when the update
                                    // changed at least one row. The log keeps the pre-transfer
                                    // date and time from the grid, the moment of transfer and the
                                    // cash register's movement date.
                                    if (transSucesso)
                                    {
                                        DatabaseCommand iCommand = new DatabaseCommand(bsPdv.dbLegacy)
                                        {
                                            CommandText = "insert into CMTCOMANDAVDA_TRANSFERENCIA " +
                                                "(idcmtcomandavda, codcomanda_origem, codcomanda_destino, codprod, codbarra, " +
                                                "descricao, qtde, vlrtotal, codvendedor, vendedor, data, " +
                                                "hora, dhtransferencia, dtmovto) " +
                                                "values(@idcmtcomandavda, @codcomanda_origem, @codcomanda_destino, @codprod, @codbarra, " +
                                                "@descricao, @qtde, @vlrtotal, @codvendedor, @vendedor, @data, " +
                                                "@hora, @dhtransferencia, @dtmovto)"
                                        };

                                        iCommand.Parameters["idcmtcomandavda"] = prodsGrid[i].Indice;
                                        iCommand.Parameters["codcomanda_origem"] = prodsGrid[i].Mesa;
                                        iCommand.Parameters["codcomanda_destino"] = CDestino;
                                        iCommand.Parameters["codprod"] = prodsGrid[i].CodProd;
                                        iCommand.Parameters["codbarra"] = prodsGrid[i].CodBarra;
                                        iCommand.Parameters["descricao"] = prodsGrid[i].Descricao;
                                        iCommand.Parameters["qtde"] = prodsGrid[i].Quantidade;
                                        iCommand.Parameters["vlrtotal"] = prodsGrid[i].ValorSubTotal;
                                        iCommand.Parameters["codvendedor"] = prodsGrid[i].CodVendedor;
                                        iCommand.Parameters["vendedor"] = prodsGrid[i].NomeVendedor;
                                        iCommand.Parameters["data"] = prodsGrid[i].Data;
                                        iCommand.Parameters["hora"] = prodsGrid[i].Hora;
                                        iCommand.Parameters["dhtransferencia"] = DateTime.Now;
                                        iCommand.Parameters["dtmovto"] = bsPdv.AberturaCx.DataMovto;

                                        // Any result above -1, including 0, counts as success.
                                        transSucesso = (iCommand.ExecuteNonQuery() > -1) ? true : false;

                                        kdsParaViraCupons.Add(new ItemTransferido<int, int, int>(prodsGrid[i].Mesa, CDestino, prodsGrid[i].Indice));
                                    }
                                }
                                else if ((lstVenda != null) && ((strTipo.ToUpper() == FrmMenuComanda.str_Consumacao.ToUpper()) || (strTipo.ToUpper() == FrmMenuComanda.str_Couvert.ToUpper())))
                                {
                                    // Synthetic couvert and consumação rows have no CMTCOMANDAVDA
                                    // row to move. A new item is written for the destination
                                    // through FrmMenuComanda.GravarComanda instead, with quantity
                                    // 1 and the computed value.
                                    try
                                    {
                                        int codEvento = -1;
                                        // Prod is a reference type, since null can be assigned to
                                        // it. The value and quantity set below are therefore
                                        // written onto the product object held by
                                        // bsPdv.paramCouvertConsumacao.
                                        Prod produto = ((strTipo.ToUpper() == FrmMenuComanda.str_Consumacao.ToUpper()) ? bsPdv.paramCouvertConsumacao.produtoConsumacao :
                                                                    ((strTipo.ToUpper() == FrmMenuComanda.str_Couvert.ToUpper()) ? bsPdv.paramCouvertConsumacao.produtoCouvert : null));

                                        if (produto != null)
                                        {
                                            decimal vlrTotal = prodsGrid[i].ValorSubTotal;

                                            produto.VlrVenda = vlrTotal;
                                            produto.VlrTotal = vlrTotal;
                                            produto.Qtde = 1;
                                            FrmMenuComanda.Auxiliar = false;

                                            transSucesso = FrmMenuComanda.GravarComanda(ref codEvento, CDestino, produto.CodBarra, 0, 0, produto.VlrVenda, produto.Qtde, produto.VlrTotal, produto.IdMontagem, produto.IdEmbalagem, produto.CodBarraEmbalagem, 0, false, "");
                                        }

                                        // Counted only when GravarComanda returned true. When no
                                        // product matched, transSucesso keeps its value from the
                                        // previous row.
                                        nOSelecionados += transSucesso ? 1 : 0;

                                        // Logged regardless of the GravarComanda result, with the
                                        // synthetic ID -1 as idcmtcomandavda.
                                        DatabaseCommand iCommand = new DatabaseCommand(bsPdv.dbLegacy)
                                        {
                                            CommandText = "insert into CMTCOMANDAVDA_TRANSFERENCIA " +
                                                "(idcmtcomandavda, codcomanda_origem, codcomanda_destino, codprod, codbarra, " +
                                                "descricao, qtde, vlrtotal, codvendedor, vendedor, data, " +
                                                "hora, dhtransferencia, dtmovto) " +
                                                "values(@idcmtcomandavda, @codcomanda_origem, @codcomanda_destino, @codprod, @codbarra, " +
                                                "@descricao, @qtde, @vlrtotal, @codvendedor, @vendedor, @data, " +
                                                "@hora, @dhtransferencia, @dtmovto)"
                                        };

                                        iCommand.Parameters["idcmtcomandavda"] = prodsGrid[i].Indice;
                                        iCommand.Parameters["codcomanda_origem"] = prodsGrid[i].Mesa;
                                        iCommand.Parameters["codcomanda_destino"] = CDestino;
                                        iCommand.Parameters["codprod"] = prodsGrid[i].CodProd;
                                        iCommand.Parameters["codbarra"] = prodsGrid[i].CodBarra;
                                        iCommand.Parameters["descricao"] = prodsGrid[i].Descricao;
                                        iCommand.Parameters["qtde"] = prodsGrid[i].Quantidade;
                                        iCommand.Parameters["vlrtotal"] = prodsGrid[i].ValorSubTotal;
                                        iCommand.Parameters["codvendedor"] = prodsGrid[i].CodVendedor;
                                        iCommand.Parameters["vendedor"] = prodsGrid[i].NomeVendedor;
                                        iCommand.Parameters["data"] = prodsGrid[i].Data;
                                        iCommand.Parameters["hora"] = prodsGrid[i].Hora;
                                        iCommand.Parameters["dhtransferencia"] = DateTime.Now;
                                        iCommand.Parameters["dtmovto"] = bsPdv.AberturaCx.DataMovto;

                                        transSucesso = (iCommand.ExecuteNonQuery() > -1) ? true : false;

                                        // The KDS update also runs for this row, with index -1.
                                        kdsParaViraCupons.Add(new ItemTransferido<int, int, int>(prodsGrid[i].Mesa, CDestino, prodsGrid[i].Indice));


                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Rethrown to the outer catch, which logs the error and shows the
                            // connection message.
                            throw;
                        }

                    }

                    // true se todos os itens estiverem selecionados na transferência
                    bool ConverteBool = !prodsGrid.
                        Any(x => x.Selecionado == false);

                    // Passed by ref so that the first partial-transfer call to AtualizarKds can
                    // create a KDS header and later calls reuse it; -1 means none has been created
                    // yet.
                    int idKdsCapa = -1;

                    // Runs after every principal row has been handled and before the auxiliary
                    // rows move, with one call per logged row.
                    foreach (var kdsViraCupom in kdsParaViraCupons)
                    {
                        AtualizarKds(kdsViraCupom.MesaAtual, kdsViraCupom.MesaDestino, kdsViraCupom.Indice, ConverteBool, ref idKdsCapa);
                    }

                    // Third pass. Auxiliary rows move only after the principal rows, so the
                    // destination generator check below runs after those updates were issued.
                    nSelecionados = 0;
                    for (int i = 0; i < lstVenda.Items.Count; i++)
                    {
                        try
                        {
                            if (prodsGrid[i].Selecionado)
                            {
                                string strTipo = prodsGrid[i].StrTipoProduto.ToUpper();

                                if (lstVenda != null && strTipo == "AUXILIAR")
                                {

                                    // The auxiliary row moves when a generator was selected in
                                    // this transfer or the destination already has one.
                                    if (nSelePrincGeraAux > 0 || FrmMenuComanda.CmdPossuiProdGeraAux(CDestino))
                                    {
                                        bsPdv.dbLegacy.ExecuteNonQuery("UPDATE CMTCOMANDAVDAAUX SET CODCOMANDA = " + CDestino.ToString() + ",  STATUS = '1', HORA = " + FNC.RetornaDataHoraSistema().TimeOfDay.ToString().ToQuoted() + " , DATA = " + FNC.RetornaDataHoraSistema().Date.ToString().ToQuoted() + " WHERE ID = " + prodsGrid[i].Indice + "");
                                        nOSelecionados++;

                                        // The auxiliary log table has no dtmovto column; the other
                                        // values mirror the principal log.
                                        DatabaseCommand iCommand = new DatabaseCommand(bsPdv.dbLegacy)
                                        {
                                            CommandText = "insert into CMTCOMANDAVDAAUX_TRANSFERENCIA " +
                                                "(idcmtcomandavdaaux, codcomanda_origem, codcomanda_destino, codprod, codbarra, " +
                                                "descricao, qtde, vlrtotal, codvendedor, vendedor, data, " +
                                                "hora, dhtransferencia) " +
                                                "values(@idcmtcomandavdaaux, @codcomanda_origem, @codcomanda_destino, @codprod, @codbarra, " +
                                                "@descricao, @qtde, @vlrtotal, @codvendedor, @vendedor, @data, " +
                                                "@hora, @dhtransferencia)"
                                        };

                                        iCommand.Parameters["idcmtcomandavdaaux"] = prodsGrid[i].Indice;
                                        iCommand.Parameters["codcomanda_origem"] = prodsGrid[i].Mesa;
                                        iCommand.Parameters["codcomanda_destino"] = CDestino;
                                        iCommand.Parameters["codprod"] = prodsGrid[i].CodProd;
                                        iCommand.Parameters["codbarra"] = prodsGrid[i].CodBarra;
                                        iCommand.Parameters["descricao"] = prodsGrid[i].Descricao;
                                        iCommand.Parameters["qtde"] = prodsGrid[i].Quantidade;
                                        iCommand.Parameters["vlrtotal"] = prodsGrid[i].ValorSubTotal;
                                        iCommand.Parameters["codvendedor"] = prodsGrid[i].CodVendedor;
                                        iCommand.Parameters["vendedor"] = prodsGrid[i].NomeVendedor;
                                        iCommand.Parameters["data"] = prodsGrid[i].Data;
                                        iCommand.Parameters["hora"] = prodsGrid[i].Hora;
                                        iCommand.Parameters["dhtransferencia"] = DateTime.Now;

                                        // transSucesso now reflects the last auxiliary log insert,
                                        // if any auxiliary row moved.
                                        transSucesso = (iCommand.ExecuteNonQuery() > -1) ? true : false;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }

                    }

                    // The destination is set to status 1 only when the last recorded step
                    // succeeded.
                    if (transSucesso)
                    {
                        FrmMenuComanda.SetStatusComanda(CDestino, 1);
                    }

                    // Built from the grid as it stands, so the receipt lists the rows that were
                    // selected.
                    imprimeComprovante(CriaCupomTransferencia(CDestino));


                    // Each origin tab is closed through EncerrarComanda when every grid row was
                    // selected; otherwise it is set back to status 1.
                    for (int indexEnc = 0; indexEnc < CmdInseridas.Count; indexEnc++)
                    {

                        int orig = CmdInseridas[indexEnc];
                        if (TodosItensTransferidos() == true)
                        {
                            FrmMenuComanda.EncerrarComanda(orig, "2", true, 0);
                        }
                        else
                        {
                            FrmMenuComanda.SetStatusComanda(orig, 1);
                        }
                    }

                    FNC.BlockInput(false);
                }
                catch (Exception ex)
                {
                    // Any exception from the steps above, including those rethrown from the loops,
                    // ends here. It is logged, input is released, and the operator sees a
                    // connection message.
                    FNC.GravaLogAviso("Erro ao transferir itens da comanda!" + ex);
                    FNC.BlockInput(false);
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Verifique a conexão com o servidor." });
                }

                if (nOSelecionados > 0)
                {
                    nSelecionados = 0;
                    nOSelecionados = 0;
                }

                // Reached both after the transfer completes and after the catch block has run.
                return true;
            }

            // Only the first-level checks end here.
            return false;
        }

        /// <summary>
        /// Repoints the KDS records of one moved row. When every row was transferred, the header
        /// linked to the row and coded with the origin tab is renamed to the destination. Otherwise
        /// the first call copies that header with the destination code, moves the row's kds_item to
        /// the copy and returns its id through idKdsCapa. Later calls only move kds_item rows to
        /// that id, so all rows of one partial transfer share one new header, whatever their
        /// origin.
        /// </summary>
        void AtualizarKds(int mesaAtual, int mesaDestino, int indice, bool transferiuTodos, ref int idKdsCapa)
        {
            string sql = "";
            if (transferiuTodos)
            {
                // The header is matched by a kds_item whose id_referencia is the moved row's ID,
                // and by the origin code.
                sql = $@"	update	c								
								set		codigo = {mesaDestino}						,		tipo = 'Mesa {mesaDestino}'				
								from	kds_capa as c						
										join	kds_item as i						
										on		i.id_kds_capa = c.id_kds_capa		
								where	i.id_referencia = '{indice}'				
								and		c.codigo = '{mesaAtual}'				
								";
            }
            else
            {
                if (idKdsCapa < 1)
                {
                    // scope_identity() gives the id created by the insert in the same batch, which
                    // the final select returns as IdKdsAtual.
                    sql = $@"	insert into kds_capa (id_referencia, codigo, tipo, origem, datahora_inserido	 			
						, datahora_alterado, datahora_finalizado, data_movimento		 	
						, REENVIADO, vendedor, SENHA)						 		
						select	c.id_referencia, '{mesaDestino}', 'Mesa {mesaDestino}', c.origem, c.datahora_inserido	 			
						, c.datahora_alterado, c.datahora_finalizado, c.data_movimento		 	
						, c.REENVIADO, c.vendedor, c.SENHA						 		
						from	kds_capa as c									 		
						join	kds_item as i									 		
						on		i.id_kds_capa = c.id_kds_capa					 		
						where	i.id_referencia = '{indice}'					 		
						and		c.codigo = '{mesaAtual}'						 	
							
						declare @id_kds_capa int = (select	scope_identity())			 	
																					 	
						update 	kds_item											
						set 	id_kds_capa = @id_kds_capa							
						where	id_referencia = '{indice}'								
																				 
                                        select @id_kds_capa  as IdKdsAtual                                                  
                                        return                                                                           ";

                }
                else
                {
                    sql = $@"	update 	kds_item					   	set 	id_kds_capa = {idKdsCapa}	   	where	id_referencia = {indice}	   ";
                }
            }

            // Only the header-creating batch returns a value, so only it is read with
            // GetDataTable; the other two statements run as non-queries.
            if (!transferiuTodos && idKdsCapa < 1)
            {
                DataTable dtSel = bsPdv.dbLegacy.GetDataTable(sql);
                idKdsCapa = dtSel.GetRowCell<int>(0, "IdKdsAtual");
            }
            else
            {
                bsPdv.dbLegacy.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// Builds the receipt lines. Width is the dual printer's normal font column count, or 48
        /// otherwise. In the item section, Individual lists each selected row padded to the width,
        /// and Detalhada adds an hour and seller line. Consolidada sums quantities per tab and
        /// description.
        /// </summary>
        List<string> CriaCupomTransferencia(int CDestino)
        {
            List<String> linhas = new List<String>();

            int numeroColunas = bsPdv.Pdv.UsaDual
                              ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal
                              : 48;

            // A dash line as wide as the receipt.
            string traco = "".Fill('-', numeroColunas);

            linhas.Add(("Transferência de " + FrmMenuComanda.nome).FillRL(' ', numeroColunas));
            linhas.Add(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            linhas.Add(traco);

            linhas.Add("Operador : " + bsPdv.OperadorCaixa.IdOperador.ToString() + " - " + bsPdv.OperadorCaixa.Nome);

            // Several origins are joined as "5, 7, ", with a separator after each one; a single
            // origin is printed alone.
            string origems = "";
            if (CmdInseridas.Count > 1)
            {
                for (int x = 0; x < CmdInseridas.Count; x++)
                {
                    origems += CmdInseridas[x].ToString() + ", ";
                }
            }
            else { origems += CmdInseridas[0].ToString(); }

            linhas.Add(FrmMenuComanda.nome + " origem : " + origems);

            linhas.Add(traco);
            linhas.Add("Itens : ");
            // The header is padded so that "Qtde" ends at the last column.
            linhas.Add("Cmd  Produto".FillToRight(' ', numeroColunas - 4) + "Qtde");

            if (this.tipoCupomTransferencia == FrmMenuComanda.TipoImpressao.Individual)
            {
                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    // When nothing is selected, every row is skipped.
                    if (ContaItensSelecionados() == 0)
                        continue;
                    if (prodsGrid[i].Selecionado)
                    {
                        // Fixed width: a 4-digit tab, a space, the description cut and padded to
                        // width minus 13, and the quantity right-aligned in 8. With 48 columns
                        // that is 4 + 1 + 35 + 8 = 48.
                        linhas.Add(prodsGrid[i].Mesa.ToString("0000") + " "
                            + prodsGrid[i].Descricao.GetLeft(numeroColunas - 13).FillToRight(' ', numeroColunas - 13)
                            + prodsGrid[i].Quantidade.ToString("0.00").FillToLeft(' ', 8));
                    }
                }
            }
            else if (this.tipoCupomTransferencia == FrmMenuComanda.TipoImpressao.Detalhada)
            {
                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    if (ContaItensSelecionados() == 0)
                        continue;
                    if (prodsGrid[i].Selecionado)
                    {
                        // The description is cut to 27 characters but not padded, so the quantity
                        // shifts left after shorter names.
                        linhas.Add(prodsGrid[i].Mesa.ToString("0000") + " "
                            + prodsGrid[i].Descricao.GetLeft(27)
                            + prodsGrid[i].Quantidade.ToString("0.00").FillToLeft(' ', 8));

                        string vendedor = prodsGrid[i].NomeVendedor;
                        // The hour is cut to its first 8 characters, and the extra line prints
                        // when either the hour or the seller is present.
                        string hora = prodsGrid[i].Hora.IsNotNullOrEmpty() ? prodsGrid[i].Hora.ToString() : null;

                        if (!String.IsNullOrEmpty(vendedor)
                            || !String.IsNullOrEmpty(hora))
                        {
                            if (hora != null)
                            {
                                hora = (hora.Length > 8) ? hora.Substring(0, 8) : hora;
                            }

                            linhas.Add("  Hr: " + hora + " Vend: " + vendedor.GetLeft(19));
                        }
                    }
                }
            }
            else if (this.tipoCupomTransferencia == FrmMenuComanda.TipoImpressao.Consolidada)
            {
                // itens keeps every selected row, and itensAgrupados keeps the first row for each
                // tab and description pair. Each group then prints the sum of its quantities.
                // Example: rows of 1.00 and 2.00 of the same description on tab 5 print once, with
                // 3.00.
                List<Prod> itens = new List<Prod>();
                List<Prod> itensAgrupados = new List<Prod>();

                for (int i = 0; i < lstVenda.Items.Count; i++)
                {
                    if (ContaItensSelecionados() == 0)
                        continue;
                    if (prodsGrid[i].Selecionado)
                    {
                        Prod item = new Prod();
                        item.idRef = prodsGrid[i].Mesa;
                        item.Descricao = prodsGrid[i].Descricao;
                        item.Qtde = prodsGrid[i].Quantidade;

                        itens.Add(item);

                        if (itensAgrupados.FindIndex(d => d.Descricao.Equals(item.Descricao) && d.idRef == item.idRef) == -1)
                        {
                            itensAgrupados.Add(item);
                        }
                    }
                }

                foreach (var item in itensAgrupados)
                {
                    var itens2 = itens.FindAll(p => p.idRef == item.idRef && p.Descricao == item.Descricao);
                    decimal sum = itens2.Sum(p => p.Qtde);

                    linhas.Add(item.idRef.ToString("0000") + " "
                        + item.Descricao.GetLeft(27)
                        + sum.ToString("0.00").FillToLeft(' ', 8));
                }
            }

            linhas.Add(traco);
            linhas.Add(FrmMenuComanda.nome + " destino : " + CDestino.ToString());

            return linhas;
        }

        /// <summary>
        /// Sends the lines to the dual printer, or to the fiscal printer when ECF is in use; with
        /// neither, nothing is printed.
        /// </summary>
        void imprimeComprovante(List<String> linhas)
        {
            if (bsPdv.Pdv.UsaDual)
            {
                GeraImpressao Impressao = new GeraImpressao(bsPdv.dbLegacyComanda, bsPdv.DUALBLO.It_ecnf, false);
                Impressao.Imprimir(linhas);
                Impressao.finalizaCupom(4);
            }
            else if (bsPdv.Pdv.UsaEcf)
            {
                bool retornacupom = true;

                // Training mode is left before printing and entered again afterwards, but only
                // when it was active at the start.
                bool TempTreinaTudo = Status.ModoTreinamentoAtivo;

                if (TempTreinaTudo)
                {
                    bsPdv.ModoTreinamentoSair();
                }

                // Repeats the print while the return code is not 1 and the operator chooses to
                // retry. Declining ends the loop without a printed receipt.
                do
                {
                    RetornoIF retornoImpressaoTransferencia = new RetornoIF();

                    retornoImpressaoTransferencia = bsPdv.ImprimeRG(linhas.ToArray(), true, false);

                    if (retornoImpressaoTransferencia.Retorno.Codigo != 1)
                    {
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão" + Environment.NewLine + "Deseja tentar novamente?", true))
                            retornacupom = false;
                        else retornacupom = true;
                    }
                    else
                    {
                        retornacupom = true;
                    }
                }
                while (retornacupom == false);

                if (TempTreinaTudo)
                {
                    bsPdv.ModoTreinamentoEntrar();
                }
            }
        }

        /// <summary>
        /// True when the selected count equals the grid size; an empty grid also gives true.
        /// </summary>
        bool TodosItensTransferidos()
        {
            if (ContaItensSelecionados() == prodsGrid.Count)
                return true;

            return false;
        }

        /// <summary>
        /// Counts the rows whose Selecionado flag is set; returns 0 for an empty grid.
        /// </summary>
        int ContaItensSelecionados()
        {
            int ret = 0;

            if (prodsGrid.Count > 0)
            {
                for (int i = 0; i < prodsGrid.Count; i++)
                {
                    if (prodsGrid[i].Selecionado) ret++;
                }
            }

            return ret;
        }

        #endregion //Métodos Auxiliares 

        #region Eventos

        /// <summary>
        /// Entry point for a barcode read into the origin field. It does the same as Enter in
        /// txtOrigem, except that FrmMenuComanda.ValidaComandaFech is not consulted. An empty code
        /// moves focus to the destination.
        /// </summary>
        public void CodBarraLeitorOrigem(String codigo)
        {
            txtOrigem.Text = codigo;
            if (txtOrigem.Text.Length > 0)
            {
                int CComanda = txtOrigem.Text.ToInt32();

                if (validaComanda(CComanda))
                {
                    if (CarregaItensComanda(CComanda))
                        CmdInseridas.Add(CComanda);
                    // Once the number is valid, the field is cleared whether or not the load
                    // succeeded, ready for the next origin.
                    lstVenda.SelectedIndex = -1;
                    txtOrigem.Text = "";
                }
                else
                {
                    txtOrigem.Focus();
                }
            }
            else
            {
                txtDestino.Focus();
            }
        }

        /// <summary>
        /// Entry point for a barcode read into the destination field. A valid number, or an empty
        /// code, moves focus to the first list row.
        /// </summary>
        public void CodBarraLeitorDestino(String codigo)
        {
            txtDestino.Text = codigo;
            if (txtDestino.Text.Length > 0)
            {
                if (validaComanda(txtDestino.Text.ToInt32()))
                {
                    FocoListaFuncao(0);
                }
                else
                {
                    txtDestino.Focus();
                }
            }
            else
            {
                FocoListaFuncao(0);
            }
        }

        #endregion //Eventos

        #region Eventos de Tela

        /// <summary>
        /// Shows the print type from FrmMenuComanda.TipoImpressaoTransferencia; the field that
        /// shapes the receipt changes only when T is pressed.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            txtOrigem.Focus();
            txtTipoImpresao.Text = "Tipo impressão:\n" + FrmMenuComanda.TipoImpressaoTransferencia.AsString();
        }

        /// <summary>
        /// Hands the owner saved in Window_Loaded to GBL.ClosingTela.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Window-level shortcuts: M marks all rows, D unmarks them, and T opens the print type
        /// dialog.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key and mouse handler in this window resets
            // GBL.FrmMainREF.DescansoTela.Descanso to 0.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.M) // Marcar todos os itens
            {
                MarcarDesmarcarTodosItens(true);
                e.Handled = true;
            }
            else if (e.Key == Key.D) // Desmarcar todos os itens
            {
                MarcarDesmarcarTodosItens(false);
                e.Handled = true;
            }
            else if (e.Key == Key.T) // Tipo de impressão
            {
                Window ownerWindow = GBL.GetOwnerWindow();
                FrmTipoImpressao frmTiposImpressao = new FrmTipoImpressao();

                if (ownerWindow != null)
                    frmTiposImpressao.Owner = ownerWindow;
                frmTiposImpressao.ShowDialog();

                // On confirmation, the choice is stored in FrmMenuComanda, in its settings object
                // and in the field used by CriaCupomTransferencia, then saved with Salvar.
                if (frmTiposImpressao.DialogResult.Value)
                {
                    FrmMenuComanda.TipoImpressaoTransferencia = frmTiposImpressao.TipoRetorno;
                    FrmMenuComanda._tipoImpressao.TipoImpressaoTransferencia = frmTiposImpressao.TipoRetorno.ToString();
                    tipoCupomTransferencia = FrmMenuComanda.TipoImpressaoTransferencia;
                    FrmMenuComanda._tipoImpressao.Salvar();
                    txtTipoImpresao.Text = "Tipo impressão:\n" + FrmMenuComanda.TipoImpressaoTransferencia.AsString();
                }

                e.Handled = true;
            }
        }

        #endregion //Eventos de Tela

        private void lstVenda_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Enter validates the destination again, asks the operator and runs ConfirmaTransferencia.
        /// When that returns true, setting DialogResult closes the window. Space toggles the
        /// selected row. Escape, the configured escape key or Tab return to the origin field.
        /// </summary>
        private void lstVenda_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Enter || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (txtDestino.Text.Length > 0)
                {
                    // Validated again at confirmation time, after the rows were chosen.
                    if (validaComanda(txtDestino.Text.ToInt32()))
                    {
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja confirmar a transferência dos itens?", true))
                        {
                            if (ConfirmaTransferencia())
                                DialogResult = true;
                        }
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { FrmMenuComanda.nome + " de destino não existe!" });
                    lstVenda.SelectedIndex = -1;
                    txtDestino.Focus();
                    txtDestino.SelectAll();
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Space)
            {
                int idxSelect = lstVenda.SelectedIndex;

                // With no SelectedValuePath, SelectedValue is the selected ModeloProdutoVenda
                // itself.
                ModeloProdutoVenda venda = (ModeloProdutoVenda)lstVenda.SelectedValue;

                if (venda.Selecionado)
                {
                    venda.Selecionado = false;
                }
                else
                    venda.Selecionado = true;


                // Rebinding redraws the check mark, and FocoListaFuncao then restores the row
                // index captured before it.
                lstVenda.ItemsSource = null;
                lstVenda.ItemsSource = prodsGrid;
                FocoListaFuncao(idxSelect);

                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value) || e.Key == Key.Tab)
            {
                lstVenda.SelectedIndex = -1;
                txtOrigem.Focus();
                txtOrigem.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter adds the typed origin after validaComanda and FrmMenuComanda.ValidaComandaFech
        /// pass; an empty field moves on to the destination. Escape closes the window with
        /// DialogResult false, and Tab moves to the destination.
        /// </summary>
        private void txtOrigem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                if (txtOrigem.Text.Length > 0)
                {
                    int CComanda = txtOrigem.Text.ToInt32();

                    if (validaComanda(CComanda))
                    {
                        if (FrmMenuComanda.ValidaComandaFech(CComanda))
                        {
                            if (CarregaItensComanda(CComanda))
                                CmdInseridas.Add(CComanda);
                        }
                        lstVenda.SelectedIndex = -1;
                        txtOrigem.Text = "";
                    }
                }
                else
                {
                    // GBL.TxtFocused is kept in step with whichever field receives focus.
                    GBL.TxtFocused = txtDestino;
                    txtDestino.Focus();
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                e.Handled = true;

                DialogResult = false;
            }
            else if (e.Key == Key.Tab)
            {
                GBL.TxtFocused = txtDestino;
                txtDestino.Focus();
                e.Handled = true;
            }

            // With UsaTecladoReduzido on, every key event here sleeps the UI thread for
            // DelayLeitorPS2 milliseconds. Example: 50 pauses each key for 50 ms, handled or not.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
        }

        /// <summary>
        /// Enter checks the destination with validaComanda and ValidaComandaFech, then moves to the
        /// first list row; an empty field goes to the list directly. Escape returns to the origin
        /// field. Tab goes to the list when it has rows, otherwise to the origin.
        /// </summary>
        private void txtDestino_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {

                if (txtDestino.Text.Length > 0)
                {
                    if (validaComanda(txtDestino.Text.ToInt32()))
                    {
                        if (FrmMenuComanda.ValidaComandaFech(txtDestino.Text.ToInt32()))
                        {
                            GBL.TxtFocused = null;
                            FocoListaFuncao(0);
                        }
                    }
                }
                else
                {
                    GBL.TxtFocused = null;
                    FocoListaFuncao(0);
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Escape || e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                GBL.TxtFocused = txtOrigem;
                txtOrigem.Focus();
                txtOrigem.SelectAll();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                if (lstVenda.Items.Count > 0)
                {
                    GBL.TxtFocused = null;
                    FocoListaFuncao(0);
                }
                else
                {
                    GBL.TxtFocused = txtOrigem;
                    txtOrigem.Focus();
                    txtOrigem.SelectAll();
                }

                e.Handled = true;
            }

            // Same per-key delay as in txtOrigem_PreviewKeyDown.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
        }

        /// <summary>
        /// A click moves focus to the origin field with its text selected and clears the list
        /// selection, so list keys stop acting.
        /// </summary>
        private void txtOrigem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            lstVenda.SelectedIndex = -1;
            GBL.TxtFocused = txtOrigem;
            txtOrigem.Focus();
            txtOrigem.SelectAll();
            e.Handled = true;
        }

        /// <summary>
        /// Same as the origin click, for the destination field.
        /// </summary>
        private void txtDestino_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            lstVenda.SelectedIndex = -1;
            GBL.TxtFocused = txtDestino;
            txtDestino.Focus();
            txtDestino.SelectAll();
            e.Handled = true;
        }

        /// <summary>
        /// Saves the previous GBL.TelaOwner so it can be handed back on closing, then makes this
        /// window the owner and the origin field the tracked text box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = GBL.FrmTransfItemComandaREF;
            GBL.TxtFocused = txtOrigem;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
