/*
 * Looks up the form's fiscal fields: IPI classification, tax treatment, COFINS and PIS types, ECF
 * rate, NCM, PIS/COFINS CSTs and PIS/COFINS credit codes. Most routines follow one pattern. They
 * clear the target text box and description label. When the code passed in is zero (empty text for
 * NCM) they open an AdvancedQuery picker. They then re-read the chosen or given row by its key,
 * putting the key in the text box and a description in the label, or show a warning when no row
 * matches. The sales CST lookups also apply the CPRB rules, using the form's apuraPisCofins flag,
 * the cst list and the last sales CST fields to reset, lock or unlock the revenue-nature controls.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Draberix.Class;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Solus.Requirements;
using Draberix.Solus.Enums;
using Draberix.Solus.Entity;


namespace Draberix.Solus
{
    public partial class frmAlteracaoLote : Form
    {
        

        #region Pesquisas
        /// <summary>
        /// Fills txtIPI and lblDescIPI from CDCLASSIFICACAO. A cod of 0 is the signal to open the
        /// picker, and a picked ID of 0 skips the lookup, so a row keyed 0 can never be loaded into
        /// the form.
        /// </summary>
        private void PesquisaIPI(int cod)
        {
            // Clearing comes first, so cancelling the picker or passing an unknown code leaves
            // both fields empty instead of showing the previous value.
            txtIPI.Clear();
            lblDescIPI.Text = "";

            // Base query with no WHERE: the picker uses it as it is, and the direct lookup appends
            // the key condition, so both read the same columns.
            string sql = "SELECT CODCLASIPI, CLASSIFICACAO, PERCIPI FROM CDCLASSIFICACAO";

            if (cod == 0)
            {
                // The form name and the method label passed here identify this picker; the next
                // line extends whatever title the picker starts with.
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaIPI");
                query.Text = query.Text + " de IPI";
                query.Sql = sql;
                query.AddColumn("Código", "CODCLASIPI", 60);
                query.AddColumn("Classificação", "CLASSIFICACAO", 230);
                // The percentage column is right-aligned and formatted with the mask built from
                // the quantity-digits setting.
                query.AddColumn("% IPI", "PERCIPI", 60, HorizontalAlignment.Right, RetMascara(Global.Dados.par.Geral.DigitsQtde));

                // Only a confirmed choice changes cod; on cancel cod stays 0 and the lookup below
                // is skipped.
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            // Reached both with a code passed in by the caller and with one just chosen in the
            // picker.
            if (cod != 0)
            {
                // The key is an int, so it is concatenated without quoting; e.g. cod 12 gives "...
                // FROM CDCLASSIFICACAO WHERE CODCLASIPI = 12". A freshly picked code is re-read
                // too, so the fields show what the table holds.
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE CODCLASIPI = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    // Only the code and the classification reach the form; PERCIPI is read but
                    // shown only in the picker.
                    this.txtIPI.AsInt = ConvertValue.ToInt("CODCLASIPI", DATA);
                    this.lblDescIPI.Text = ConvertValue.ToString("CLASSIFICACAO", DATA);
                }
                else Msg.Warning("IPI não encontrado!");
            }

        }

        /// <summary>
        /// Same pattern against CDTRIBUTACAO, but the regime chooses both the controls and the
        /// allowed rows: SimplesNacional uses the SimplesNacional text box and label, and every
        /// other regime value uses the general pair.
        /// </summary>
        private void PesquisaTributacao(int cod, enmRegimeTributario regimeTrib)
        {
            // default is written first but only catches values other than SimplesNacional.
            switch (regimeTrib)
            {
                default:
                    {
                        txtCodTributacao.Clear();
                        lblDescTributacao.Text = "";
                        break;
                    }
                case enmRegimeTributario.SimplesNacional:
                    {
                        txtCodTributacaoSimplesNacional.Clear();
                        lblDescTributacaoSimplesNacional.Text = "";
                        break;
                    }
            }

            string sql = "";
            // One filter limits both the picker and the direct lookup, so a code belonging to the
            // other regime is reported as not found: SIMPLESNACIONAL must equal S quoted by
            // QuotedStr for Simples Nacional, and N for any other regime.
            string fil = " SIMPLESNACIONAL = " + Global.Dados.dbu.QuotedStr((regimeTrib == enmRegimeTributario.SimplesNacional) ? "S" : "N");

            sql = "SELECT CODTRIB, SITTRIB, DESCRICAO FROM CDTRIBUTACAO";

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaTributacao");
                query.Text = query.Text + " de Tributações";
                query.Sql = sql;
                query.AddColumn("Código", "CODTRIB", 60);
                query.AddColumn("Sit. Trib", "SITTRIB", 60);
                query.AddColumn("Descrição", "DESCRICAO", 230);
                // The picker gets the condition without a WHERE keyword, while the direct lookup
                // below writes its own WHERE.
                query.AditionalFilter = fil;

                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                DataSet DATA = new DataSet();
                // The key condition comes first and the regime filter is joined with AND, e.g. cod
                // 3 gives "WHERE CODTRIB = 3 AND SIMPLESNACIONAL = " followed by the quoted S or
                // N.
                DATA = Global.Dados.db.AsDataset(sql + " WHERE CODTRIB = " + cod.ToString() + " AND " + fil);

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    // The regime is tested again so the result lands in the same pair that was
                    // cleared at the top.
                    switch (regimeTrib)
                    {
                        default:
                            {
                                this.txtCodTributacao.AsInt = ConvertValue.ToInt("CODTRIB", DATA);
                                this.lblDescTributacao.Text = ConvertValue.ToString("DESCRICAO", DATA);
                                break;
                            }
                        case enmRegimeTributario.SimplesNacional:
                            {
                                this.txtCodTributacaoSimplesNacional.AsInt = ConvertValue.ToInt("CODTRIB", DATA);
                                this.lblDescTributacaoSimplesNacional.Text = ConvertValue.ToString("DESCRICAO", DATA);
                                break;
                            }
                    }
                }
                else Msg.Warning("Tributação não encontrada!");
            }
        }

        /// <summary>
        /// Same pattern for CDTIPOCOFINS: 0 opens the picker, any other id is loaded into
        /// txtCodTipoCofins with its description, and an unknown id leaves both controls empty
        /// after a warning.
        /// </summary>
        private void PesquisaTipoCofins(int cod)
        {
            txtCodTipoCofins.Clear();
            lblDescTipoCofins.Text = "";

            string sql = "SELECT IDCDTIPOCOFINS, DESCRICAO FROM CDTIPOCOFINS";

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaTipoCofins");
                query.Text = query.Text + " de Tipos de COFINS";
                query.Sql = sql;
                query.AddColumn("Código", "IDCDTIPOCOFINS", 60);
                query.AddColumn("Descrição", "DESCRICAO", 230);
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // e.g. cod 2 gives "... FROM CDTIPOCOFINS WHERE IDCDTIPOCOFINS = 2".
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE IDCDTIPOCOFINS = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    this.txtCodTipoCofins.AsInt = ConvertValue.ToInt("IDCDTIPOCOFINS", DATA);
                    this.lblDescTipoCofins.Text = ConvertValue.ToString("DESCRICAO", DATA);
                }
                else Msg.Warning("Tipo de confins não encontrado!");
            }
        }

        /// <summary>
        /// Counterpart of PesquisaTipoCofins over CDTIPOPIS, filling txtCodTipoPis and
        /// lblDescTipoPis with the same clear, pick and re-read steps.
        /// </summary>
        private void PesquisaTipoPis(int cod)
        {
            txtCodTipoPis.Clear();
            lblDescTipoPis.Text = "";

            string sql = "SELECT IDCDTIPOPIS, DESCRICAO FROM CDTIPOPIS";

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaTipoCofins");
                query.Text = query.Text + " de Tipos de PIS";
                query.Sql = sql;
                query.AddColumn("Código", "IDCDTIPOPIS", 60);
                query.AddColumn("Descrição", "DESCRICAO", 230);
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // e.g. cod 4 gives "... FROM CDTIPOPIS WHERE IDCDTIPOPIS = 4"; no row means a
                // warning with both controls left empty.
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE IDCDTIPOPIS = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    this.txtCodTipoPis.AsInt = ConvertValue.ToInt("IDCDTIPOPIS", DATA);
                    this.lblDescTipoPis.Text = ConvertValue.ToString("DESCRICAO", DATA);
                }
                else Msg.Warning("Tipo de PIS não encontrado!");
            }
        }

        /// <summary>
        /// Looks up an ECF rate in CDALIQUOTA. The picker shows both descriptions and the
        /// percentage, but the form keeps only CODALIQ in the text box and DESCRCAD in
        /// lblAliquotaECF.
        /// </summary>
        private void PesquisaAliquotaECF(int cod)
        {
            txtCodAliquotaECF.Clear();
            lblAliquotaECF.Text = "";

            string sql = "SELECT CODALIQ, DESCRCAD, DESCRECF, PERCENTUAL FROM CDALIQUOTA";

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaAliqEcf");
                query.Text = query.Text + " de Alíquotas ECF";
                query.Sql = sql;
                query.AddColumn("Código", "CODALIQ", 60);
                query.AddColumn("Descrição", "DESCRCAD", 230);
                query.AddColumn("Descr. ECF", "DESCRECF", 60);
                // The percentage uses the same quantity-digits mask as the IPI picker.
                query.AddColumn("Percentual", "PERCENTUAL", 100, HorizontalAlignment.Right, RetMascara(Global.Dados.par.Geral.DigitsQtde));
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // e.g. cod 1 gives "... FROM CDALIQUOTA WHERE CODALIQ = 1".
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE CODALIQ = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    this.txtCodAliquotaECF.AsInt = ConvertValue.ToInt("CODALIQ", DATA);
                    this.lblAliquotaECF.Text = ConvertValue.ToString("DESCRCAD", DATA);
                }
                else Msg.Warning("Alíquota não encontrada!");
            }
        }

        /// <summary>
        /// The NCM key is a string: empty text opens the picker, and any other text is matched
        /// against CODNCM. Here the fields are cleared at the end, not at the start. A match
        /// returns early, and every other path (cancelled picker, unknown code, exception) ends in
        /// clearing, so txtCodNCM never keeps a code that was not found.
        /// </summary>
        private void PesquisaNcm(string cod)
        {
            try
            {
                string Sql = " SELECT CODNCM, IDNCM, DESCRICAO, INATIVO FROM CDNCM ";

                if (cod == "")
                {
                    // This picker is keyed by fixed names instead of the form name, and it is the
                    // only one here that also sets query.Table.
                    AdvancedQuery query = new AdvancedQuery(Global.Dados.db, "NCM", "SEARCHNCM");
                    query.Text += " de NCM";
                    query.Sql = Sql;
                    query.Table = "CDNCM";
                    query.AddColumn("Cód.NCM", "CODNCM", 100);
                    query.AddColumn("Id.", "IDNCM", 100);
                    query.AddColumn("Descrição", "DESCRICAO", 300);
                    query.AddColumn("Inativo", "INATIVO", 100);
                    if (query.Confirmed())
                    {
                        // Whatever the picker returns as ID is turned into text and then matched
                        // against CODNCM below.
                        cod = query.ID.ToString();
                    }
                }
                if (cod != "")
                {
                    // Single quotes in the code are doubled so the value stays one SQL string
                    // literal; e.g. input 1234' becomes '1234'''. Any exception from the query or
                    // from reading rs.Tables[0] goes to the catch block.
                    DataSet rs = Global.Dados.db.AsDataset(Sql + " WHERE CODNCM = '" + cod.ToString().Replace("'", "''") + "'");
                    if (rs.Tables[0].Rows.Count > 0)
                    {
                        this.txtCodNCM.Text = ConvertValue.ToString("CODNCM", rs);
                        this.lblDescricaoNCM.Text = ConvertValue.ToString("DESCRICAO", rs);
                        // Returning here skips the clearing below, which would otherwise wipe the
                        // values just set.
                        return;
                    }
                    // After the warning, execution falls through to the clearing below.
                    Msg.Warning("Não existe um NCM cadastrado com este código!\nPor favor refaça a busca!");
                }
                this.txtCodNCM.Clear();
                this.lblDescricaoNCM.Text = "";
            }
            catch (Exception ex)
            {
                // The user sees a generic message, the exception and its Source go to the event
                // log, and both fields are reset as on a failed search.
                Msg.Error("Ocorreu uma falha ao realizar esta pesquisa!\nUm log de erro será gerado!");
                Global.logEv.Save("Ocorreu uma falha ao pesquisar o Código de NCM\nSrc: " + ex.Source, ex);
                this.txtCodNCM.Clear();
                this.lblDescricaoNCM.Text = "";
            }
        }

        /// <summary>
        /// Turns an NCM code into its IDNCM with a single scalar query. A null code is sent as an
        /// empty string, and single quotes are doubled as in PesquisaNcm. Any exception is logged
        /// and returned as 0, so 0 is the value callers see on failure.
        /// </summary>
        private int pesquisaIdNcm(String codNcm)
        {
            try
            {
                return Global.Dados.db.SQL("SELECT IDNCM FROM CDNCM WHERE CODNCM = '" + (codNcm == null ? "" : codNcm.Replace("'", "''")) + "'").ToInt();
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Ocorreu uma falha ao pesquisa o IDNcm!\nSrc:" + ex.Source, ex);
                return 0;
            }
        }

        /// <summary>
        /// Loads a PIS CST from FIS_CST_PIS either for purchases (ENTRADA, the Compra controls) or
        /// for sales (the Venda controls). Rows must match the direction in TIPOES or have it null,
        /// so rows marked for neither side are offered in both. For sales, the CPRB rules then
        /// adjust the PIS revenue-nature controls.
        /// </summary>
        private void PesquisaCstPis(int cod, enmProdutos.enmTipoES enm)
        {
            string sql = "SELECT ID_FIS_CST_PIS, DESCRICAO, COD_CST_PIS, TIPOES, TIPOOPERACAO FROM FIS_CST_PIS";
            String filter = "";
            if (enm == enmProdutos.enmTipoES.ENTRADA)
            {
                this.txtCstPisCodCompra.Clear();
                this.lblCstPisDescricaoCompra.Text = "";
                // filter carries its own WHERE because the direct lookup appends it straight after
                // the base query.
                filter += " WHERE (TIPOES = 'E' OR TIPOES IS NULL)";
            }
            else
            {
                this.txtCstPisCodVenda.Clear();
                this.lblCstPisDescricaoVenda.Text = "";
                filter += " WHERE (TIPOES = 'S' OR TIPOES IS NULL)";
            }

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaCstPis");
                query.Text = query.Text + " de CST de PIS";
                query.Sql = sql;
                // The picker receives the same condition with the WHERE keyword removed, e.g. "
                // (TIPOES = 'E' OR TIPOES IS NULL)".
                query.AditionalFilter = filter.Replace(" WHERE", "");
                query.AddColumn("Código", "ID_FIS_CST_PIS", 60);
                query.AddColumn("Descrição", "DESCRICAO", 580);
                query.AddColumn("Sit. Trib.", "COD_CST_PIS", 60);
                query.AddColumn("Tipo E/S", "TIPOES", 30);
                query.AddColumn("Tipo Operação.", "TIPOOPERACAO", 30);
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // The direction filter supplies the WHERE, so the key is joined with AND; e.g.
                // sales with cod 7 gives "... FROM FIS_CST_PIS WHERE (TIPOES = 'S' OR TIPOES IS
                // NULL) AND ID_FIS_CST_PIS = 7". A CST of the other direction is therefore
                // reported as not found.
                DataSet DATA = Global.Dados.db.AsDataset(sql + filter + " AND ID_FIS_CST_PIS = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    // The text box holds the row id, while the label shows the CST code and the
                    // description joined by " - ".
                    if (enm == enmProdutos.enmTipoES.ENTRADA)
                    {
                        this.txtCstPisCodCompra.AsInt = ConvertValue.ToInt("ID_FIS_CST_PIS", DATA);
                        string str = ConvertValue.ToString("COD_CST_PIS", DATA) + " - " + ConvertValue.ToString("DESCRICAO", DATA);
                        this.lblCstPisDescricaoCompra.Text = str;
                    }
                    else if (enm == enmProdutos.enmTipoES.SAIDA)
                    {
                        this.txtCstPisCodVenda.AsInt = ConvertValue.ToInt("ID_FIS_CST_PIS", DATA);
                        string str = ConvertValue.ToString("COD_CST_PIS", DATA) + " - " + ConvertValue.ToString("DESCRICAO", DATA);
                        this.lblCstPisDescricaoVenda.Text = str;
                    }

                    //Disparar as validações da CPRB
                    /* Se o cst foi alterado:
                    *      (i) a checkbox será desmarcada e os campos de natureza de receita limpos
                    *      (ii) A verificação da lista é retornada, bloqueando os campos caso o item não achado na lista
                    */
                    if (enm == enmProdutos.enmTipoES.SAIDA && apuraPisCofins)
                    {
                        // The reset needs a recorded previous sales CST above 0 that differs from
                        // the new one; e.g. previous 5 and new 7 clears the revenue-nature fields,
                        // while previous 0 or an unchanged 5 keeps them. ultimoCstPisVenda is read
                        // here but not updated.
                        if (this.txtCstPisCodVenda.AsInt != this.ultimoCstPisVenda && this.ultimoCstPisVenda > 0)
                        {
                            this.chkNaturezaReceitaPis.Checked = false;
                            this.txtIdNaturezaReceitaPis.Text = "";
                            this.lblDescNaturezaReceitaPis.Text = "";
                        }
                        //Se o cst achado não está na lista, limpa os campos, desmarca o check, e bloqueia os objetos referentes ao campo
                        if (!cst.Exists(c => c == this.txtCstPisCodVenda.AsInt))
                        {
                            this.chkNaturezaReceitaPis.Checked = false;
                            this.txtIdNaturezaReceitaPis.Text = "";
                            this.lblDescNaturezaReceitaPis.Text = "";
                            this.chkNaturezaReceitaPis.Enabled = false;
                            this.txtIdNaturezaReceitaPis.Enabled = false;
                            this.btnNaturezaReceitaPis.Enabled = false;
                            this.lblDescNaturezaReceitaPis.Enabled = false;
                        }
                        else
                        {
                            // Only the checkbox and its label are re-enabled here; the text box
                            // and button keep whatever Enabled state they already had.
                            this.chkNaturezaReceitaPis.Enabled = true;
                            this.lblDescNaturezaReceitaPis.Enabled = true;
                        }
                    }
                }
                else Msg.Warning("CST de PIS não encontrado!");
            }
        }

        /// <summary>
        /// COFINS twin of PesquisaCstPis over FIS_CST_COFINS. It uses the same direction filter and
        /// label format, and applies the CPRB rules to the COFINS revenue-nature controls and
        /// ultimoCstCofinsVenda.
        /// </summary>
        private void PesquisaCstCofins(int cod, enmProdutos.enmTipoES enm)
        {
            string sql = "SELECT ID_FIS_CST_COFINS, DESCRICAO, COD_CST_COFINS, TIPOES, TIPOOPERACAO FROM FIS_CST_COFINS";
            String filter = "";
            if (enm == enmProdutos.enmTipoES.ENTRADA)
            {
                this.txtCstCofinsCodCompra.Clear();
                this.lblCstCofinsDescricaoCompra.Text = "";
                filter += " WHERE (TIPOES = 'E' OR TIPOES IS NULL)";
            }
            else
            {
                this.txtCstCofinsCodVenda.Clear();
                this.lblCstCofinsDescricaoVenda.Text = "";
                filter += " WHERE (TIPOES = 'S' OR TIPOES IS NULL)";
            }

            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaCstCofins");
                query.Text = query.Text + " de CST de COFINS";
                query.Sql = sql;
                query.AditionalFilter = filter.Replace(" WHERE", "");
                query.AddColumn("Código", "ID_FIS_CST_COFINS", 60);
                query.AddColumn("Descrição", "DESCRICAO", 580);
                query.AddColumn("Sit. Trib.", "COD_CST_COFINS", 60);
                query.AddColumn("Tipo E/S", "TIPOES", 30);
                query.AddColumn("Tipo Operação.", "TIPOOPERACAO", 30);
                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // As for PIS, e.g. purchases with cod 2 gives "WHERE (TIPOES = 'E' OR TIPOES IS
                // NULL) AND ID_FIS_CST_COFINS = 2".
                DataSet DATA = Global.Dados.db.AsDataset(sql + filter + " AND ID_FIS_CST_COFINS = " + cod.ToString());

                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    // Clearing split ENTRADA from anything else, but filling tests SAIDA and
                    // ENTRADA by name, so a direction that is neither is cleared and never filled.
                    if (enm == enmProdutos.enmTipoES.SAIDA)
                    {
                        this.txtCstCofinsCodVenda.AsInt = ConvertValue.ToInt("ID_FIS_CST_COFINS", DATA);
                        string str = ConvertValue.ToString("COD_CST_COFINS", DATA) + " - " + ConvertValue.ToString("DESCRICAO", DATA);
                        this.lblCstCofinsDescricaoVenda.Text = str;
                    }
                    else if (enm == enmProdutos.enmTipoES.ENTRADA)
                    {
                        this.txtCstCofinsCodCompra.AsInt = ConvertValue.ToInt("ID_FIS_CST_COFINS", DATA);
                        string str = ConvertValue.ToString("COD_CST_COFINS", DATA) + " - " + ConvertValue.ToString("DESCRICAO", DATA);
                        this.lblCstCofinsDescricaoCompra.Text = str;
                    }

                    //Disparar as validações da CPRB
                    /* Se o cst foi alterado:
                    *      (i) a checkbox será desmarcada e os campos de natureza de receita limpos
                    *      (ii) A verificação da lista é retornada, bloqueando os campos caso o item não achado na lista
                    */
                    if (enm == enmProdutos.enmTipoES.SAIDA && apuraPisCofins)
                    {
                        // Same reset rule as for PIS: a recorded previous sales COFINS CST above 0
                        // that differs from the new one clears the revenue-nature check, id and
                        // description.
                        if (this.txtCstCofinsCodVenda.AsInt != this.ultimoCstCofinsVenda && this.ultimoCstCofinsVenda > 0)
                        {
                            this.chkNaturezaReceitaCofins.Checked = false;
                            this.txtIdNaturezaReceitaCofins.Text = "";
                            this.lblDescNaturezaReceitaCofins.Text = "";
                        }
                        //Se o cst achado não está na lista, limpa os campos, desmarca o check, e bloqueia os objetos referentes ao campo
                        if (!cst.Exists(c => c == this.txtCstCofinsCodVenda.AsInt))
                        {
                            this.chkNaturezaReceitaCofins.Checked = false;
                            this.txtIdNaturezaReceitaCofins.Text = "";
                            this.lblDescNaturezaReceitaCofins.Text = "";
                            this.chkNaturezaReceitaCofins.Enabled = false;
                            this.txtIdNaturezaReceitaCofins.Enabled = false;
                            this.btnNaturezaReceitaCofins.Enabled = false;
                            this.lblDescNaturezaReceitaCofins.Enabled = false;
                        }
                        else
                        {
                            // Unlike the PIS branch, all four COFINS controls are re-enabled when
                            // the CST is in the list.
                            this.chkNaturezaReceitaCofins.Enabled = true;
                            this.txtIdNaturezaReceitaCofins.Enabled = true;
                            this.btnNaturezaReceitaCofins.Enabled = true;
                            this.lblDescNaturezaReceitaCofins.Enabled = true;
                        }
                    }
                }
                else Msg.Warning("CST de COFINS não encontrado!");
            }
        }

        /// <summary>
        /// One table, fis_base_calculo_credito_pis_cofins, serves both PIS and COFINS, and enm only
        /// picks which text box and label receive the result. BASECALCCREDPIS clears the PIS pair
        /// and any other value clears the COFINS pair, while filling happens only for the two named
        /// cases.
        /// </summary>
        private void PesquisaBaseCalcCred(int cod, enmProdutos.enmPesquisa enm)
        {
            //limpa campos
            if(enm == enmProdutos.enmPesquisa.BASECALCCREDPIS)
            {
                this.txtIdBaseCalcCredPis.Text = "";
                this.lblDescBaseCalcCredPis.Text = "";
            }
            else
            {
                this.txtIdBaseCalcCredCofins.Text = "";
                this.lblDescBaseCalcCredCofins.Text = "";
            }

            //Consulta
            string sql = " SELECT id_base_calculo_credito_pis_cofins, descricao, cod_base_calculo_credito_pis_cofins  FROM fis_base_calculo_credito_pis_cofins";
            if (cod == 0)
            {
                // The picker is keyed with the generic name Pesquisa, the same one
                // PesquisaTipoCredApurPer uses.
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "Pesquisa");
                query.Text = query.Text + " de Códigos de Base de Cálculo de Crédito";
                query.Sql = sql;
                query.AddColumn("Código", "id_base_calculo_credito_pis_cofins", 60, HorizontalAlignment.Right);
                query.AddColumn("Descrição", "descricao", 580);
                query.AddColumn("Cód. Base Calc. Crédito", "cod_base_calculo_credito_pis_cofins", 100);

                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // e.g. cod 4 gives "... FROM fis_base_calculo_credito_pis_cofins WHERE
                // id_base_calculo_credito_pis_cofins = 4"; the row is the same whichever tax is
                // being set.
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE id_base_calculo_credito_pis_cofins = " + cod.ToString());
                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    String str = "";
                    switch (enm)
                    {
                        case enmProdutos.enmPesquisa.BASECALCCREDCOFINS:
                            this.txtIdBaseCalcCredCofins.AsInt = ConvertValue.ToInt("id_base_calculo_credito_pis_cofins", DATA);
                            // The label joins the code column and the description with " - ",
                            // matching the CST labels.
                            str = ConvertValue.ToString("cod_base_calculo_credito_pis_cofins", DATA) + " - " + ConvertValue.ToString("descricao", DATA);
                            this.lblDescBaseCalcCredCofins.Text = str;
                            break;
                        case enmProdutos.enmPesquisa.BASECALCCREDPIS:
                            this.txtIdBaseCalcCredPis.AsInt = ConvertValue.ToInt("id_base_calculo_credito_pis_cofins", DATA);
                            str = ConvertValue.ToString("cod_base_calculo_credito_pis_cofins", DATA) + " - " + ConvertValue.ToString("descricao", DATA);
                            this.lblDescBaseCalcCredPis.Text = str;
                            break;
                    }
                }
                else Msg.Warning("Base de Cálculo de Crédito não encontrado!");
            }
        }

        /// <summary>
        /// Same structure as PesquisaBaseCalcCred over fis_tipo_credito_pis_cofins:
        /// TIPOCREDAPURPERIODOPIS clears and fills the PIS pair, any other value clears the COFINS
        /// pair, and only TIPOCREDAPURPERIODOCOFINS fills it.
        /// </summary>
        private void PesquisaTipoCredApurPer(int cod, enmProdutos.enmPesquisa enm)
        {
            //limpa campos
            if (enm == enmProdutos.enmPesquisa.TIPOCREDAPURPERIODOPIS)
            {
                this.txtIdTipoCredApurPis.Text = "";
                this.lblDescTipoCredApurPis.Text = "";
            }
            else
            {
                this.txtIdTipoCredApurCofins.Text = "";
                this.lblDescTipoCredApurCofins.Text = "";
            }

            //Consulta
            string sql = " SELECT id_tipo_credito_pis_cofins, descricao, cod_tipo_credito_pis_cofins  FROM fis_tipo_credito_pis_cofins";
            if (cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "Pesquisa");
                query.Text = query.Text + " de Códigos Tipo de Crédito ";
                query.Sql = sql;
                query.AddColumn("Código", "id_tipo_credito_pis_cofins", 60, HorizontalAlignment.Right);
                query.AddColumn("Descrição", "descricao", 580);
                query.AddColumn("Cód. Tipo Crédito", "cod_tipo_credito_pis_cofins", 100);

                if (query.Confirmed())
                {
                    cod = ConvertValue.ToInt(query.ID.ToInt());
                }
            }
            if (cod != 0)
            {
                // e.g. cod 6 gives "... FROM fis_tipo_credito_pis_cofins WHERE
                // id_tipo_credito_pis_cofins = 6".
                DataSet DATA = Global.Dados.db.AsDataset(sql + " WHERE id_tipo_credito_pis_cofins = " + cod.ToString());
                if (DATA != null && DATA.Tables.Count > 0 && (DATA.Tables[0].Rows.Count > 0))
                {
                    String str = "";
                    switch(enm)
                    {
                        // Both cases write the row id to the text box and "code - description" to
                        // the label, differing only in the target pair.
                        case enmProdutos.enmPesquisa.TIPOCREDAPURPERIODOCOFINS:
                            this.txtIdTipoCredApurCofins.AsInt = ConvertValue.ToInt("id_tipo_credito_pis_cofins", DATA);
                            str = ConvertValue.ToString("cod_tipo_credito_pis_cofins", DATA) + " - " + ConvertValue.ToString("descricao", DATA);
                            this.lblDescTipoCredApurCofins.Text = str;
                            break;
                        case enmProdutos.enmPesquisa.TIPOCREDAPURPERIODOPIS:
                            this.txtIdTipoCredApurPis.AsInt = ConvertValue.ToInt("id_tipo_credito_pis_cofins", DATA);
                            str = ConvertValue.ToString("cod_tipo_credito_pis_cofins", DATA) + " - " + ConvertValue.ToString("descricao", DATA);
                            this.lblDescTipoCredApurPis.Text = str;
                            break;
                    }                  
                }
                else Msg.Warning("Tipo de Crédito apurado no período não encontrado!");
            }
        }

        #endregion
    }
}
