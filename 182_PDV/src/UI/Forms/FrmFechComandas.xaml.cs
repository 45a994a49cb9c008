/*
 * Collects tab numbers, typed or scanned, and checks each one against the server database.
 * Accepted tabs build a grid of totals, and when the operator confirms, their codes are handed to
 * FrmMenuComanda.CodComandas. A code passes FrmMenuComanda.ValidarComanda and the partial-payment
 * and repeat checks. BuscaComanda then checks the tab's status and items and applies the rules for
 * tabs without items, and PreencheListaConsultaComanda works out the row's values and appends it
 * to listaComanda. listaComanda and listValidaComanda are kept in the same order, and indice
 * counts the rows shown in lblQtd, so every removal takes the same index from both lists. Enter on
 * an empty input with rows listed confirms with DialogResult true, while Esc leaves with
 * DialogResult false, asking first when the grid has rows.
 */
using Draberix.Framework.Core;
using PDV.BL;
using PDV.BL.Enumerados;
using PDV.UI.Information;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmFechComandas.xaml
    /// </summary>
    public partial class FrmFechComandas : Window
    {
        #region Declarações ..............................................................................................

        /// <summary>
        /// Holds whatever GBL.TelaOwner was when the window loaded; it is passed to GBL.ClosingTela
        /// when the window closes.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Grid rows, one per accepted tab, appended only by PreencheListaConsultaComanda and used
        /// directly as the grid's ItemsSource. Row i must match listValidaComanda[i], because the
        /// removal handlers take the same index from both lists.
        /// </summary>
        public List<ListaComanda> listaComanda = new List<ListaComanda>();
        /// <summary>
        /// Accepted tab codes in grid order; used to reject a code that is already listed and
        /// trimmed alongside listaComanda on each removal.
        /// </summary>
        public List<int> listValidaComanda = new List<int>();

        /// <summary>
        /// Number of accepted tabs shown in lblQtd; it goes up after each successful BuscaComanda
        /// and down on each removal, so it tracks listaComanda.Count along those paths.
        /// </summary>
        private int indice = 0;

        /// <summary>
        /// Result of the latest BuscaComanda query, read by PreencheListaConsultaComanda. For a tab
        /// with items it has the DATA, COMANDA, TOTAL, TOTCOUCONS, DESCONTO, CONSUMACAO and COUVERT
        /// columns; for a blank tab it has only status, codcomanda, TOTCOUCONS, CONSUMACAO and
        /// COUVERT.
        /// </summary>
        public DataSet dtComandaFech;
        /// <summary>
        /// Set by BuscaComanda and read by PreencheListaConsultaComanda to decide which of the two
        /// column layouts in dtComandaFech to read.
        /// </summary>
        public bool comandaSemItens = false;

        /// <summary>
        /// Armed by the cancel-product key; while it is set, Enter in the grid removes the selected
        /// row, and it is cleared only after a removal.
        /// </summary>
        public bool cancelamentoItens = false;

        /// <summary>
        /// Set when a LeftAlt or System key arrives; while it is set, the window KeyDown handler
        /// skips the GBL.ExibirDigito echo, and Enter clears it.
        /// </summary>
        private bool codLeitor = false;

        /// <summary>
        /// Label used in every message and in lblQtd: "Mesa" when TextoMenuComanda is 1, otherwise
        /// "Comanda/Mesa". It is read once, when the window is created.
        /// </summary>
        public string nome = bsPdv.Parametros.TextoMenuComanda == 1 ? "Mesa" : "Comanda/Mesa";

        #endregion

        #region Construtor ...............................................................................................

        /// <summary>
        /// The window registers itself in GBL before its controls exist. IniciaFechComandas touches
        /// ucDisplayFechComandas, so it must run after InitializeComponent.
        /// </summary>
        public FrmFechComandas()
        {
            GBL.FrmFechComandasREF = this;
            InitializeComponent();

            IniciaFechComandas();
        }

        #endregion

        #region Métodos de Tela: Interação BL <-> UI .....................................................................

        /// <summary>
        /// The SetaDisplay helpers and SetaPwdBL_UI write straight into parts of
        /// ucDisplayFechComandas and nothing else.
        /// </summary>
        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplayFechComandas.txtDisplayInput.Text = texto;
        }

        private void SetaPwdBL_UI(string texto)
        {
            this.ucDisplayFechComandas.pwdDisplayPassword.Password = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            this.ucDisplayFechComandas.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            this.ucDisplayFechComandas.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            this.ucDisplayFechComandas.txtDisplayTopRight.Text = texto;
        }

        /// <summary>
        /// Makes GBL.GetOwnerWindow's result the owner, then clears the four display texts and the
        /// password box.
        /// </summary>
        private void Iniciar_UI()
        {
            Owner = GBL.GetOwnerWindow(this);

            this.SetaDisplayTL_UI(null);
            this.SetaDisplayTR_UI(null);
            this.SetaDisplayBL_UI(null);
            this.SetaDisplayBR_UI(null);
            this.SetaPwdBL_UI(null);
        }

        #endregion

        #region Interação UI -> BL

        /// <summary>
        /// Scanner entry point. Empty input with at least one listed tab confirms the batch.
        /// Otherwise the code goes to ValidarComanda and, after the partial-payment and repeat
        /// checks that AdicionaComandas also makes, to BuscaComanda.
        /// </summary>
        public void CodBarraLeitor(string codigo)
        {
            // The scanned text goes into the display before the empty-input test below reads
            // txtDisplayInput.
            ucDisplayFechComandas.DisplayInput = codigo;

            if (ucDisplayFechComandas.txtDisplayInput.Text == "" && listaComanda.Count > 0)
            {
                // The codes are copied before DialogResult is set, so FrmMenuComanda.CodComandas
                // already holds them when the dialog returns.
                AdicionaComandasMenuComanda();
                DialogResult = true;
            }
            else
            {
                // ValidarComanda takes no argument, so the code is placed in this shared static
                // field before the checks run; the checks below also read it from there.
                FrmMenuComanda.codigoComanda = codigo.ToInt32();
                if (FrmMenuComanda.ValidarComanda())
                {
                    // The order matters: BuscaComanda runs its queries and changes the grid only
                    // after the partial-payment, already-listed and in-sale checks pass. Unlike
                    // AdicionaComandas, these three checks show no message of their own.
                    if (!FrmMenuComanda.ComandaEmPagamentoParcial(FrmMenuComanda.codigoComanda)
                        && !listValidaComanda.Contains(FrmMenuComanda.codigoComanda)
                        && !bsPdv.VendaPdv.CodComanda.Contains(FrmMenuComanda.codigoComanda)
                        && BuscaComanda(FrmMenuComanda.codigoComanda))
                    {
                        // The code is stored only after BuscaComanda has appended its row, which
                        // keeps listValidaComanda aligned with listaComanda.
                        listValidaComanda.Add(FrmMenuComanda.codigoComanda);
                        indice++;
                        lblQtd.Content = "Total de " + nome + "s : " + indice.ToString();
                        ucDisplayFechComandas.txtDisplayInput.Text = "";
                        ucDisplayFechComandas.Focus();
                        // Clearing the grid selection leaves the input ready for the next scan.
                        dtGrdFechComandas.SelectedIndex = -1;
                    }
                    else
                    {
                        // A rejected code stays in the input here; only BuscaComanda's own failure
                        // paths may have cleared it.
                        ucDisplayFechComandas.Focus();
                        dtGrdFechComandas.SelectedIndex = -1;
                    }
                }
                else
                {
                    ucDisplayFechComandas.txtDisplayInput.Text = "";
                    ucDisplayFechComandas.Focus();
                    dtGrdFechComandas.SelectedIndex = -1;
                }
            }
        }
        /// <summary>
        /// Manual-entry path, reached from Enter when the input is not empty. Valida is true when
        /// the code was rejected; it stops the BuscaComanda call, and each rejection shows a
        /// message and clears the input.
        /// </summary>
        public void AdicionaComandas()
        {
            bool Valida = false;
            FrmMenuComanda.codigoComanda = ucDisplayFechComandas.txtDisplayInput.Text.ToInt32();
            if (FrmMenuComanda.ValidarComanda())
            {
                if (FrmMenuComanda.ComandaEmPagamentoParcial(FrmMenuComanda.codigoComanda))
                {
                    Valida = true;
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { nome + " em pagamento parcial!" });
                    ucDisplayFechComandas.txtDisplayInput.Text = "";
                    ucDisplayFechComandas.Focus();
                }
                else
                {
                    // The repeat checks run only when something is already listed or already in
                    // the sale. For a first entry with both empty, the code goes straight to
                    // BuscaComanda.
                    if (listaComanda.Count > 0 || bsPdv.VendaPdv.CodComanda.Count > 0)
                    {
                        // A code already in this batch gets "já inserida", while a code already in
                        // bsPdv.VendaPdv.CodComanda gets "em cobrança".
                        if (listValidaComanda.Contains(FrmMenuComanda.codigoComanda))
                        {
                            Valida = true;
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { nome + " já inserida!" });
                            ucDisplayFechComandas.txtDisplayInput.Text = "";
                            ucDisplayFechComandas.Focus();
                        }
                        else if (bsPdv.VendaPdv.CodComanda.Contains(FrmMenuComanda.codigoComanda))
                        {
                            Valida = true;
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { nome + " em cobrança!" });
                            ucDisplayFechComandas.txtDisplayInput.Text = "";
                            ucDisplayFechComandas.Focus();
                        }
                    }

                    if (!Valida)
                    {
                        // A false result means BuscaComanda has already shown its message or the
                        // operator declined; no counter or list changes here.
                        if (BuscaComanda(FrmMenuComanda.codigoComanda))
                        {
                            listValidaComanda.Add(FrmMenuComanda.codigoComanda);
                            indice++;
                            lblQtd.Content = "Total de " + nome + "s : " + indice.ToString();
                            ucDisplayFechComandas.txtDisplayInput.Text = "";
                            ucDisplayFechComandas.Focus();
                        }
                    }
                }
            }
            else
            {
                ucDisplayFechComandas.txtDisplayInput.Text = "";
                ucDisplayFechComandas.Focus();
            }
        }
        /// <summary>
        /// Appends every listed tab code to FrmMenuComanda.CodComandas in grid order without
        /// clearing it first. The codes are distinct because listValidaComanda rejected repeats.
        /// </summary>
        public void AdicionaComandasMenuComanda()
        {
            for (int i = 0; i < listaComanda.Count; i++)
            {
                FrmMenuComanda.CodComandas.Add(listaComanda[i].Comanda);
            }
        }
        /// <summary>
        /// Prepares the display for a new batch: the title follows the same TextoMenuComanda
        /// parameter as nome, and the input accepts integers only. If any step throws, the display
        /// is reset and shows the invalid-code text instead.
        /// </summary>
        public void IniciaFechComandas()
        {
            try
            {
                ucDisplayFechComandas.LimparCampos();
                this.txtTitulo.Text = bsPdv.Parametros.TextoMenuComanda == 1 ? " Fechar Mesas" : "Comandas";
                ucDisplayFechComandas.DisplayTop = "Digite o nº";
                ucDisplayFechComandas.txtDisplayInput.TextType = Draberix.Framework.Windows.Enumerates.TextType.Integer;
                ucDisplayFechComandas.Focus();
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto("");
            }
            catch
            {
                ucDisplayFechComandas.LimparCampos();
                ucDisplayFechComandas.Focus();
                ucDisplayFechComandas.DisplayTop = "O código inserido é inválido.";
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto("");
                return;
            }
        }

        /// <summary>
        /// Returns true only after a row for the tab has been appended and the grid rebound. The
        /// steps run in order: status check, item totals, a fallback for tabs with no chargeable
        /// items, the day-product rule, the PDV setting for closing without items, and the
        /// consumption, couvert and event rules.
        /// </summary>
        private bool BuscaComanda(int codComanda)
        {

            FNC.ExecutaPdvSrv();
            // Reset on every call so a blank tab from an earlier code does not change how this one
            // is read.
            comandaSemItens = false;
            bool permitiuConsumacao = false;

            // Starts true, so if the status query returns a null table, the item query still runs
            // as if the tab were open.
            bool blnStatusComanda = true;

            // Single quotes are doubled so the configured barcodes can sit inside SQL string
            // literals. A null parameter stays null and interpolates below as empty text.
            string codbarraConsumacao = bsPdv.Parametros.CodBarraComplConsumacao?.Replace("'", "''");
            string codBarraCouvert = bsPdv.Parametros.CodBarraComplCouvert?.Replace("'", "''");

            dtComandaFech = new DataSet();

            if (Status.ConectadoServidor)
            {
                //Valida se Status da Comanda
                string strSqlStatusComanda = "SELECT STATUS FROM CMTCOMANDAS WHERE CODCOMANDA = " + codComanda.ToString();
                // Status lookup for the single code; the count and value of the returned rows
                // decide the branch below.
                DataTable dtStatusComanda = bsPdv.dbLegacy.GetDataTable(strSqlStatusComanda);

                if (!dtStatusComanda.IsNull())
                {
                    if (dtStatusComanda.Rows.Count > 0)
                    {
                        // Statuses 1 and 3 count as open. If CMTCOMANDAS has no row for the code,
                        // the tab is treated as not open.
                        blnStatusComanda = (dtStatusComanda.GetRowCell<int>(0, "STATUS") == 1 | dtStatusComanda.GetRowCell<int>(0, "STATUS") == 3);
                    }
                    else
                    {
                        blnStatusComanda = false;
                    }
                }

                if (blnStatusComanda)
                {
                    //Faz a consulta pelos itens da comanda selecionada
                    string strSqlItensComanda = @" SELECT  MAX(" + bsPdv.dbLegacyComanda.getDateTimeConcatenado("I.DATA", "I.HORA") + $") DATA, " +
                                            $"C.CODCOMANDA COMANDA, SUM(CASE I.STATUS WHEN 1 THEN I.VLRTOTAL WHEN 3 THEN I.VLRTOTAL ELSE 0 END) TOTAL, " +
                                            $" SUM(CASE I.STATUS WHEN 1 THEN (CASE WHEN I.CODBARRA IN ('{codBarraCouvert}', '{codbarraConsumacao }') THEN 0 " +//Desconsidera o valor de consumação e couvert pois será inserido posteriormente na demonstração
                                                                                                   $"ELSE I.VLRTOTAL END) " +
                                            $" WHEN 3 THEN (CASE WHEN I.CODBARRA IN ('{codBarraCouvert}', '{codbarraConsumacao}') THEN 0 " +//Desconsidera o valor de consumação e couvert pois será inserido posteriormente na demonstração
                                                   $"ELSE I.VLRTOTAL END) ELSE 0 END) TOTCOUCONS, " +
                                            $" C.VLRDESCONTO DESCONTO, C.VLRCONSUMACAO CONSUMACAO, C.VLRCOUVERT COUVERT, C.HABILITADO " +
                                            $" FROM CMTCOMANDAS C INNER JOIN " +
                                                    " CMTCOMANDAVDA I " +
                                                    " ON C.CODCOMANDA = I.CODCOMANDA " +
                                            $" WHERE C.STATUS IN (1,3) AND I.STATUS <> 0 AND I.MOTIVO_CANCELAMENTO IS NULL AND C.CODCOMANDA = {codComanda.ToString()} " +
                                            $" GROUP BY C.CODCOMANDA, C.STATUS, C.VLRDESCONTO, C.VLRCONSUMACAO, C.VLRCOUVERT, C.HABILITADO " +
                                            $" ORDER BY C.CODCOMANDA";
                    try
                    {
                        string strProduto = string.Format(strSqlItensComanda, 1);
                        dtComandaFech = bsPdv.dbLegacy.GetDataSet(strProduto);
                    }
                    catch (Exception)
                    {

                        // A failing query rejects the tab without a message.
                        return false;
                    }

                    // No aggregate row means no qualifying items. The tab's own registered
                    // consumption and couvert are loaded instead, with TOTCOUCONS as their sum,
                    // and the tab is flagged as blank.
                    if (dtComandaFech.Tables[0].Rows.Count < 1)
                    {
                        string strComandaEmBranco = @"Select status, codcomanda, " +
                                                        $" (VLRCONSUMACAO + VLRCOUVERT) TOTCOUCONS, "
                                                    + $"VLRCONSUMACAO CONSUMACAO, VLRCOUVERT COUVERT " +
                                                    $" from cmtcomandas where codcomanda = { codComanda.ToString()}";
                        dtComandaFech = bsPdv.dbLegacy.GetDataSet(strComandaEmBranco);
                        comandaSemItens = true;
                    }
                    else
                    {
                        // Item rows exist but both sums are zero, for example when every item has
                        // a status other than 1 or 3. This is handled the same way as a tab with
                        // no items.
                        if ((dtComandaFech.Tables[0].Rows[0]["TOTAL"].ConvertTo<decimal>() == 0) &&
                            (dtComandaFech.Tables[0].Rows[0]["TOTCOUCONS"].ConvertTo<decimal>() == 0))
                        {
                            string strComandaEmBranco = @"Select status, codcomanda," +
                                $" (VLRCONSUMACAO + VLRCOUVERT) TOTCOUCONS "
                                                        + $", VLRCONSUMACAO CONSUMACAO, VLRCOUVERT COUVERT " +
                                $" from cmtcomandas where codcomanda = { codComanda.ToString()}";
                            dtComandaFech = bsPdv.dbLegacy.GetDataSet(strComandaEmBranco);
                            comandaSemItens = true;
                        }
                    }
                    //Preencher dia atual -- Se for produto comanda do dia faz o fechamento da comanda
                    //sem a obrigatoriedade de itens na comanda.
                    if (comandaSemItens)
                    {
                        string diaSemana = "";
                        switch (DateTime.Now.DayOfWeek)
                        {
                            case DayOfWeek.Sunday:
                                diaSemana = "domingo";
                                break;
                            case DayOfWeek.Monday:
                                diaSemana = "segunda";
                                break;
                            case DayOfWeek.Tuesday:
                                diaSemana = "terca";
                                break;
                            case DayOfWeek.Wednesday:
                                diaSemana = "quarta";
                                break;
                            case DayOfWeek.Thursday:
                                diaSemana = "quinta";
                                break;
                            case DayOfWeek.Friday:
                                diaSemana = "sexta";
                                break;
                            case DayOfWeek.Saturday:
                                diaSemana = "sabado";
                                break;
                        }

                        //Se for produto comanda do dia, não verificar itens na comanda.
                        string verificaProutoComDia = $"select produtocomandadia from cmtcomandavda WHERE STATUS IN('1', '3') AND CODCOMANDA = {codComanda.ToString()}"
                                                    + $" and produtocomandadia = 1";
                        DataTable dtVerificaProdutoComandaDia = new DataTable();
                        // If the tab already holds an item flagged produtocomandadia = 1, the
                        // day-product lookup is skipped and permitiuConsumacao stays false.
                        dtVerificaProdutoComandaDia = bsPdv.dbLegacy.GetDataTable(verificaProutoComDia);
                        if (dtVerificaProdutoComandaDia.Rows.Count == 0)
                        {
                            // Looks for any active day-of-week product whose date range covers
                            // today; the lookup is not tied to this tab. The dates are embedded as
                            // the text DateTime.Date.ToString() produces under the current
                            // culture.
                            string dtProdutoDiaSemSql = "select p.codbarra "
                                + $"from CDCOMANDASDIAPRODUTO p inner join CDCOMANDASDIA c on c.id_comanda_dia = p.id_comanda_dia "
                                + $"where c.DIA_SEMANA = '{diaSemana}' and data_inicio <= '{DateTime.Now.Date.ToString()}' and data_termino >= '{DateTime.Now.Date.ToString()}' "
                                + $"AND c.inativo = 0 ";

                            DataTable dtProdutoDiaSem = bsPdv.dbLegacy.GetDataTable(dtProdutoDiaSemSql);
                            // One matching row is enough to allow closing the blank tab once the
                            // PDV setting below allows it.
                            if (!dtProdutoDiaSem.IsNull())
                            {
                                if (dtProdutoDiaSem.Rows.Count > 0)
                                {
                                    permitiuConsumacao = true;
                                }
                            }
                        }
                    }
                    //Se ainda condição é a mesma, devera avaliar as regras para permitir fechar com consumação sem itens.
                    if (comandaSemItens)
                    {
                        // PDV number used to find the PARAM_PDV row: numbers above 100 lose 100,
                        // so CodPdv "105" gives 5 and "42" stays 42.
                        int codClient = bsPdv.Pdv.CodPdv.Trim().ToInt32();

                        codClient = (codClient > 100 ? codClient - 100 : codClient);

                        string strSql = "select CMD_PERM_FECHAR_SEM_ITENS AS FECHASEMITEM from PARAM_PDV Where pdv = " + (codClient.ToString());

                        DataTable parametroCmdHab = bsPdv.dbLegacy.GetDataTable(strSql);

                        // Only the text "S" allows closing without items. Row 0 is read directly,
                        // so the PARAM_PDV row for this PDV must exist.
                        bool permiteSemItens = Convert.ToString(parametroCmdHab.Rows[0]["FECHASEMITEM"]) == "S" ? true : false;
                        if (permiteSemItens)// Se valida, permite fechar outros produtos comanda do dia
                        {

                            // A day product for today lets the blank tab close at once with its
                            // registered values.
                            if (permitiuConsumacao)
                            {
                                dtGrdFechComandas.ItemsSource = null;

                                dtGrdFechComandas.ItemsSource = PreencheListaConsultaComanda();
                                return true;
                            }
                            else
                            {
                                // Couvert counts as a charge only when its barcode is configured,
                                // the tab's couvert is above 0 and paga_couvert is set.
                                // Consumption needs its barcode, UsaConsumacao equal to 1 and a
                                // tab consumption above 0.
                                string strSqlConsumacaoCouvert = "select vlrconsumacao, vlrcouvert, paga_couvert from cmtcomandas where codcomanda = " + codComanda.ToString();
                                DataTable dtConsumacaoCouvert = bsPdv.dbLegacy.GetDataTable(strSqlConsumacaoCouvert);
                                decimal vlrConsumacao = ConvertType.ToDecimal(dtConsumacaoCouvert.Rows[0]["VLRCONSUMACAO"]);
                                decimal vlrCouvert = ConvertType.ToDecimal(dtConsumacaoCouvert.Rows[0]["VLRCOUVERT"]);
                                bool pagaCouvert = ConvertType.ToBool(dtConsumacaoCouvert.Rows[0]["PAGA_COUVERT"]);
                                bool permiteCouvertSemItem = ((!bsPdv.Parametros.CodBarraComplCouvert.Equals("") && vlrCouvert > 0)
                                                        && pagaCouvert);
                                bool porConsumacao = (!bsPdv.Parametros.CodBarraComplConsumacao.Equals("") && (bsPdv.Parametros.UsaConsumacao == 1)
                                                        && vlrConsumacao > 0);
                                // Valida se tem consumacao ou couvert no evento
                                StringBuilder sqlVerificaEvento = new StringBuilder();
                                sqlVerificaEvento.AppendLine("select comanda.codcomanda, comanda.idevento, comanda.idcategoria, evento.vlrconsumacao, evento.vlrcouvert ");
                                sqlVerificaEvento.AppendLine("from cmtcomandas comanda ");
                                sqlVerificaEvento.AppendLine("inner join cdevento_categoria evento on evento.idcategoria = comanda.idcategoria and ");
                                sqlVerificaEvento.AppendLine("evento.idevento = comanda.idevento ");
                                sqlVerificaEvento.AppendLine("where comanda.idevento is not null and ");
                                sqlVerificaEvento.AppendLine("comanda.idcategoria is not null and ");
                                sqlVerificaEvento.AppendLine("comanda.codcomanda = " + codComanda.ToString());

                                // Returns a row only for a tab linked to an event category; the
                                // event's values then override the tab's.
                                DataTable dtVerificaEvento = bsPdv.dbLegacy.GetDataTable(sqlVerificaEvento.ToString());

                                // Aplica as flags caso for comanda de evento para comandas que estiverem com preenchimento da consumação ou couvert
                                bool permiteCobrarComandaEvento = false;
                                if (dtVerificaEvento.Rows.Count > 0)
                                {
                                    // With event values, the tab can be charged if the event
                                    // consumption is above 0, or if the event couvert is above 0
                                    // and paga_couvert is set. porConsumacao survives only if the
                                    // event consumption is above 0; for example, a tab consumption
                                    // of 20 with an event consumption of 0 turns it off.
                                    permiteCobrarComandaEvento = ((dtVerificaEvento.GetCell<int>("vlrconsumacao") > 0 || (dtVerificaEvento.GetCell<int>("vlrcouvert") > 0 & pagaCouvert))
                                         );
                                    porConsumacao = porConsumacao ? (dtVerificaEvento.GetCell<int>("vlrconsumacao") > 0) : porConsumacao;
                                }

                                // With nothing to charge, the operator must confirm closing an
                                // empty tab. Declining clears the input and rejects the code.
                                if (permiteSemItens && !porConsumacao && !permiteCouvertSemItem && !permiteCobrarComandaEvento)// Se não haver preenchimento de consumação nem couvert e parâmetro para fechar comanda sem itens estiver habilitado
                                {
                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, this.nome + " " + codComanda.ToString() + " não possui itens \n Confirma o fechamento ? ", false))
                                    {
                                        dtGrdFechComandas.ItemsSource = null;

                                        dtGrdFechComandas.ItemsSource = PreencheListaConsultaComanda();
                                        return true;
                                    }
                                    else
                                    {
                                        ucDisplayFechComandas.txtDisplayInput.Text = "";
                                        return false;
                                    }
                                }
                                // Reached only when at least one charge reason holds, because the
                                // no-charge case has already returned. The row is added without
                                // asking.
                                if (porConsumacao | permiteCouvertSemItem | permiteSemItens | permiteCobrarComandaEvento)// Se haver preenchimento de consumação ou couvert ou parâmetro liberado, segue a regra de cobrança
                                {
                                    dtGrdFechComandas.ItemsSource = null;

                                    dtGrdFechComandas.ItemsSource = PreencheListaConsultaComanda();
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            // With the PDV setting off, a blank tab is refused unless a day
                            // product for today applies.
                            bsPdv.ExibirTelaMsg("Atenção ", new List<string> { this.nome + " '" + codComanda.ToString() + "' sem itens." });
                            ucDisplayFechComandas.txtDisplayInput.Text = "";
                            ucDisplayFechComandas.Focus();
                            return false;
                        }

                    }
                    else
                    {
                        // A tab with chargeable items is added without further checks.
                        dtGrdFechComandas.ItemsSource = null;
                        
                        dtGrdFechComandas.ItemsSource = PreencheListaConsultaComanda();
                        return true;
                    }
                }
                else
                {
                    // Reached when the status is neither 1 nor 3, or when CMTCOMANDAS has no row
                    // for the code.
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { this.nome + " \n fechada." });
                    ucDisplayFechComandas.txtDisplayInput.Text = "";
                    return false;
                }
            }

            // Reached only when there is no server connection; the failure is shown and also
            // written to the log.
            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Erro ao buscar " + this.nome + " \n servidor desconectado." });
            FNC.GravaLogInfo("Erro ao buscar " + this.nome + "para fechamento, servidor desconectado.");
            return false;
        }


        //Valores já estão com 2 casas decimais vindo do consumacao e couvert, caso mude o campo consumacao e couvert para 3 casas validar, pois não está sendo verificado decimais.
        private List<ListaComanda> PreencheListaConsultaComanda()
        {
            // Builds one row from row 0 of dtComandaFech and appends it to listaComanda. It
            // returns the whole list, which the caller makes the grid's ItemsSource, so each call
            // adds one visible row.
            DataSet dsAuxiliar = new DataSet();
            ListaComanda listacomanda = new ListaComanda();

            // For a blank tab this is the registered consumption plus couvert; otherwise it is the
            // item total without the couvert and consumption barcodes.
            decimal vlrTotalwriteiten = dtComandaFech.GetRowCell<decimal>(0, "TOTCOUCONS").ToDecimal(2);
            //Pegar o valor que está no pdv para somar junto no calculo da consumacao/couvert para validar se pode colocar em percentual.
            decimal vlrConsumacao = dtComandaFech.GetRowCell<decimal>(0, "CONSUMACAO").ToDecimal(2);
            decimal vlrCouvert = dtComandaFech.GetRowCell<decimal>(0, "COUVERT").ToDecimal(2);

            // A blank tab has no item date, so the current time is used. Its code comes from the
            // codcomanda column, and its subtotal and discount are 0.
            listacomanda.DataHora = this.comandaSemItens ? DateTime.Now : dtComandaFech.GetRowCell<DateTime>(0, "DATA");
            listacomanda.Comanda = this.comandaSemItens ? dtComandaFech.GetRowCell<int>(0, "CODCOMANDA") : dtComandaFech.GetRowCell<int>(0, "COMANDA");
            listacomanda.SubTotal = this.comandaSemItens ? 0 : dtComandaFech.GetRowCell<decimal>(0, "TOTAL").ToDecimal(2);
            listacomanda.Desconto = this.comandaSemItens ? 0 : dtComandaFech.GetRowCell<decimal>(0, "DESCONTO").ToDecimal(2);

            if (!this.comandaSemItens)
            {
                FrmMenuComanda.ConsultaComandaAux(listacomanda.Comanda, ref dsAuxiliar);
                // The auxiliary total comes from FrmMenuComanda.ConsultaComandaAux and becomes 0
                // when that query returns no rows.
                listacomanda.TotalAuxiliar = dsAuxiliar.Tables[0].Rows.Count > 0 ? dsAuxiliar.GetRowCell<decimal>(0, "TOTALAUXILIAR").ToDecimal(2) : 0;
            }
            else
            {
                listacomanda.TotalAuxiliar = 0;
            }
            listacomanda.Status = "1"; //Aberto
            Draberix.Solus.Comanda.BLL.ComandaBO managerComanda = new Draberix.Solus.Comanda.BLL.ComandaBO(bsPdv.dbLegacyComanda, bsPdv.par);
            decimal vlrTotalCalculado;
            vlrTotalCalculado = 0;

            bool usaConsumacaoPercentual = ConvertType.ToBool(bsPdv.Parametros.UsaConsumacao);
            // True only when IncluiCouvertConsumacao is set and the case of no consumption with a
            // positive couvert does not hold. Examples with the parameter on: consumption 0 and
            // couvert 8 give false, while consumption 30 and couvert 8 give true. With the
            // parameter off, the result is false.
            bool incluiCouvertConsumacao = ConvertType.ToBool(bsPdv.Parametros.IncluiCouvertConsumacao) ?
                                           vlrConsumacao <= 0 && vlrCouvert > 0 ? false : true : false;

            vlrTotalCalculado = ConvertType.ToDecimal(listacomanda.SubTotal);
            // The calculated and registered values read below are taken from objValoresCalc after
            // calcularConsumacaoCouvert runs with these flags, this code and the base value.
            Draberix.Solus.Comanda.ML.mdValoresCalculo objValoresCalc = new Draberix.Solus.Comanda.ML.mdValoresCalculo(usaConsumacaoPercentual,
                                                                                                                incluiCouvertConsumacao,
                                                                                                                listacomanda.Comanda,
                                                                                                                vlrTotalwriteiten);

            managerComanda.calcularConsumacaoCouvert(objValoresCalc);

            bool incCouvert;
            short pode = bsPdv.Parametros.IncluiCouvertConsumacao;

            incCouvert = pode.ToBool();

            //Faz a comparação para exibir em tela, quando não consumo ouc couvert não é para exibir na demontração da comanda.
            listacomanda.Consumacao = this.comandaSemItens ? incCouvert ? objValoresCalc.vlrConsumacaoCadastrado > 0 ? (objValoresCalc.vlrConsumacaoCadastrado - objValoresCalc.vlrCouvertCadastrado).ToDecimalFormat(2) : objValoresCalc.vlrConsumacaoCadastrado.ToDecimalFormat(2) : objValoresCalc.vlrConsumacaoCadastrado.ToDecimalFormat(2) : objValoresCalc.vlrConsumacaoCalculado.ToDecimalFormat(2);
            listacomanda.Couvert = this.comandaSemItens ? objValoresCalc.vlrCouvertCadastrado.ToDecimalFormat(2) : objValoresCalc.vlrCouvertCalculado.ToDecimalFormat(2);

            //Fazer a soma de consumo e couvert ao total caso tenha em percentual
            if (!this.comandaSemItens)
                vlrTotalCalculado += (objValoresCalc.vlrConsumacaoCalculado + objValoresCalc.vlrCouvertCalculado) - listacomanda.Desconto;
            else
                vlrTotalCalculado += listacomanda.Consumacao.ToDecimal() + listacomanda.Couvert.ToDecimal();

            listacomanda.Total = vlrTotalCalculado.ToDecimal(2);
            listaComanda.Add(listacomanda);
            return listaComanda;
        }

        #endregion

        #region Eventos ..................................................................................................

        /// <summary>
        /// This window becomes GBL.TelaOwner after the previous owner is saved for Closing. Like
        /// most handlers here, it zeroes DescansoTela.Descanso.
        /// </summary>
        private void frmFechComandas_Loaded(object sender, RoutedEventArgs e)
        {
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmFechComandas;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
            ucDisplayFechComandas.Focus();
        }
        /// <summary>
        /// Maps a Win32 virtual-key code to the name of its WPF Key through KeyInterop.
        /// </summary>
        public string ConverteTeclas(int Tecla)
        {
            return KeyInterop.KeyFromVirtualKey(Tecla).ToString();
        }

        private void frmFechComandas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Enter is marked handled here so the grid's default Enter handling does not run.
        /// </summary>
        private void dtGrdFechComandas_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if(bsPdv.Pdv.UsaTecladoReduzido)
                GBL.ExibirDigito(ucDisplayFechComandas, e, true, bsPdv.SYS_NUM_DEC_QTDE);
            if (e.Key == (GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Main key dispatcher. Enter, Esc and the cancel-product key are compared with the
        /// configured codes in bsPdv.Teclado through GBL.ConverteTeclas, and Tab is compared
        /// directly.
        /// </summary>
        private void frmFechComandas_KeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // A LeftAlt or System key marks input as scanner-driven until the next Enter.
            if (e.Key == Key.LeftAlt || e.Key == Key.System)
                codLeitor = true;

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (!codLeitor)
                {
                    if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                    {
                        // On a reduced keyboard, the UI thread pauses DelayLeitorPS2 milliseconds
                        // before echoing the key.
                        Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                    }
                    GBL.ExibirDigito(ucDisplayFechComandas, e, true, bsPdv.SYS_NUM_DEC_QTDE);
                }
            }

            if (e.Key == (GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value)))
            {
                codLeitor = false;
                // Enter on an empty input with tabs listed completes the batch the same way as an
                // empty scan, and on a reduced keyboard it also starts the sale. Enter on an empty
                // input with nothing listed does nothing except mark the key handled.
                if (ucDisplayFechComandas.txtDisplayInput.Text == "" && listaComanda.Count > 0)
                {
                    AdicionaComandasMenuComanda();
                    DialogResult = true;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                }
                else
                {
                    //Exibe em tela caso não tenha deixado passar pelos outros
                    //Delay inferior a 50ms.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        if (!codLeitor)
                            GBL.ExibirDigito(ucDisplayFechComandas, e, true, bsPdv.SYS_NUM_DEC_QTDE);
                    }
                    if (ucDisplayFechComandas.txtDisplayInput.Text != "")
                        AdicionaComandas();
                }
                e.Handled = true;
            }
            else if (e.Key == (GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value)))
            {
                // Esc with an empty grid leaves at once with DialogResult false. Otherwise
                // FrmPergunta asks first, and declining clears and refocuses the input while
                // keeping the batch.
                if (!(dtGrdFechComandas.Items.Count > 0))
                {
                    dtGrdFechComandas.ItemsSource = null;
                    DialogResult = false;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.Comanda);
                }
                else
                {
                    FrmPergunta frm = new FrmPergunta();
                    frm.txtTitulo.Text = bsPdv.MSG_TITULO_PDV;
                    frm.txtMensagem.Text = "Cancelar o fechamento das " + nome + "s ?";
                    Window owner = GBL.GetOwnerWindow();
                    if (owner != null)
                        frm.Owner = owner;
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }
                    if (frm.ShowDialog() == true)
                    {
                        dtGrdFechComandas.ItemsSource = null;
                        DialogResult = false;
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.Comanda);
                    }
                    else
                    {
                        ucDisplayFechComandas.txtDisplayInput.Text = "";
                        ucDisplayFechComandas.Focus();
                        ucDisplayFechComandas.txtDisplayInput.SelectAll();
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.ExibirTexto("");
                    }
                    e.Handled = true;
                }
            }

            else if (e.Key == Key.Tab)
            {
                // Tab moves focus to the first grid row only when there are rows; otherwise the
                // key is not handled here.
                if (listaComanda.Count > 0)
                {
                    dtGrdFechComandas.Focus();
                    Keyboard.Focus(dtGrdFechComandas);
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[0];
                    dtGrdFechComandas.ScrollIntoView(dtGrdFechComandas.SelectedItem);
                    dtGrdFechComandas.CurrentCell = new DataGridCellInfo(dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex], dtGrdFechComandas.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodCancProduto.Value))
            {
                // The cancel key arms removal even when the grid is empty, and the flag stays set
                // until a row is removed.
                cancelamentoItens = true;
                if (dtGrdFechComandas.HasItems)
                {
                    dtGrdFechComandas.Focus();
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[0];
                    e.Handled = true;
                }
                else
                {
                    ucDisplayFechComandas.Focus();
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// Arrow keys from the configured codes move the selection by hand. Up at index 0 or below
        /// reselects row 0, and Down past the last row reselects the current one.
        /// </summary>
        private void dtGrdFechComandas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
            {
                if (dtGrdFechComandas.SelectedIndex > 0)
                {
                    dtGrdFechComandas.Focus();
                    Keyboard.Focus(dtGrdFechComandas);
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex - 1];
                    dtGrdFechComandas.ScrollIntoView(dtGrdFechComandas.SelectedItem);
                    dtGrdFechComandas.CurrentCell = new DataGridCellInfo(dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex], dtGrdFechComandas.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdFechComandas.Focus();
                    Keyboard.Focus(dtGrdFechComandas);
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[0];
                    dtGrdFechComandas.ScrollIntoView(dtGrdFechComandas.SelectedItem);
                    dtGrdFechComandas.CurrentCell = new DataGridCellInfo(dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex], dtGrdFechComandas.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                if (listaComanda.Count > dtGrdFechComandas.SelectedIndex + 1)
                {
                    dtGrdFechComandas.Focus();
                    Keyboard.Focus(dtGrdFechComandas);
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex + 1];
                    dtGrdFechComandas.ScrollIntoView(dtGrdFechComandas.SelectedItem);
                    dtGrdFechComandas.CurrentCell = new DataGridCellInfo(dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex], dtGrdFechComandas.Columns[0]);
                    e.Handled = true;
                }
                else
                {
                    dtGrdFechComandas.Focus();
                    Keyboard.Focus(dtGrdFechComandas);
                    dtGrdFechComandas.SelectedItem = dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex];
                    dtGrdFechComandas.ScrollIntoView(dtGrdFechComandas.SelectedItem);
                    dtGrdFechComandas.CurrentCell = new DataGridCellInfo(dtGrdFechComandas.Items[dtGrdFechComandas.SelectedIndex], dtGrdFechComandas.Columns[0]);
                    e.Handled = true;
                }
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                // Removal only happens in cancel mode. The same index is taken from both lists so
                // they stay aligned. Clearing ItemsSource before assigning the same List makes the
                // grid rebuild, because List<T> raises no change notifications.
                if (cancelamentoItens)
                {
                    if (listaComanda.Count > 0 && !(dtGrdFechComandas.SelectedIndex < 0))
                    {
                        listaComanda.Remove(listaComanda[dtGrdFechComandas.SelectedIndex]);
                        listValidaComanda.Remove(listValidaComanda[dtGrdFechComandas.SelectedIndex]);
                        dtGrdFechComandas.ItemsSource = null;
                        dtGrdFechComandas.ItemsSource = listaComanda;
                        indice--;
                        lblQtd.Content = "Total de " + this.nome + "s : " + indice.ToString();
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.Comanda);
                        cancelamentoItens = false;
                        ucDisplayFechComandas.Focus();
                    }
                }
                // Handling Enter in the preview phase stops it from also reaching the window's
                // KeyDown handler, even outside cancel mode.
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // Esc in the grid only returns focus to the input; because it is handled here, the
                // window's Esc logic does not run.
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.Comanda);
                dtGrdFechComandas.SelectedIndex = -1;
                ucDisplayFechComandas.Focus();
                ucDisplayFechComandas.txtDisplayInput.SelectAll();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                dtGrdFechComandas.SelectedIndex = -1;
                ucDisplayFechComandas.Focus();
                e.Handled = true;
            }
            else
            {
                // Any other key makes the grid read-only so typing cannot edit cells.
                dtGrdFechComandas.IsReadOnly = true;
            }
        }

        /// <summary>
        /// A click on the display clears the grid selection and focuses the input.
        /// </summary>
        private void ucDisplayFechComandas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            dtGrdFechComandas.SelectedIndex = -1;
            ucDisplayFechComandas.txtDisplayInput.Focus();
        }

        private void dtGrdFechComandas_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            Keyboard.Focus(dtGrdFechComandas);
        }

        /// <summary>
        /// A double click removes a row only when keyboard focus is inside the grid and exactly one
        /// row is selected. It uses the same paired removal as Enter in cancel mode, and focus then
        /// returns to the input.
        /// </summary>
        private void dtGrdFechComandas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (dtGrdFechComandas.IsKeyboardFocusWithin)
            {
                if (sender != null)
                {
                    DataGrid dataGrid = sender as DataGrid;
                    if (dataGrid != null && dataGrid.SelectedItems != null && dataGrid.SelectedItems.Count == 1)
                    {
                        listaComanda.Remove(listaComanda[dtGrdFechComandas.SelectedIndex]);
                        listValidaComanda.Remove(listValidaComanda[dtGrdFechComandas.SelectedIndex]);
                        dtGrdFechComandas.ItemsSource = null;
                        dtGrdFechComandas.ItemsSource = listaComanda;
                        indice--;
                        lblQtd.Content = "Total de " + nome + "s : " + indice.ToString();
                    }
                }
                dtGrdFechComandas.SelectedItem = -1;
                ucDisplayFechComandas.Focus();
            }
            dtGrdFechComandas.SelectedItem = -1;
            ucDisplayFechComandas.Focus();
        }

        /// <summary>
        /// On a reduced keyboard this waits for the scanner delay. Backspace, or the configured
        /// backspace key, is passed to the window KeyDown handler already in the preview phase.
        /// </summary>
        private void frmFechComandas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
            if (e.Key == Key.Back || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodBackspace.Value))
            {
                frmFechComandas_KeyDown(sender, e);
            }
        }

        private void frmFechComandas_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
        /// <summary>
        /// Key-up and key-down previews both go to GBL.PreviewKeyDown with a null sender before
        /// WPF's own processing.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion
    }
}
