/*
 * A Windows Forms form whose code maps six key codes to its confirm, cancel, add and remove
 * handlers and to its two tab pages, and fills pairs of code text box and description label from
 * database lookups. Each Pesquisa method follows one pattern. It clears its pair. It opens an
 * AdvancedQuery picker when given 0 or an empty string. It then reads the chosen or given code
 * again with a WHERE query, filling the pair or warning when no row matches. Gênero, grupo and
 * subgrupo form a chain, so a grupo needs a gênero and a subgrupo needs a grupo.
 */
namespace Draberix.Solus
{
    using etiquetas;
    using Draberix.Class;
    using Draberix.Controls;
    using Draberix.Controls.kcMask;
    using Draberix.Dialog;
    using Draberix.Forms;
    using Draberix.Log_Events;
    using Draberix.Models;
    using Draberix.Params.Sped;
    using Draberix.Solus.dbControls;
    using Draberix.Solus.Param;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public partial class frmAlteracaoLote : Form
    {
        /// <summary>
        /// Control fields of the form; the txtCod… boxes and matching lblDesc… labels are the pairs
        /// the Pesquisa methods below clear and fill.
        /// </summary>
        private Panel pnBotoes;
        private Button btnConfirmar;
        private Button btnCancelar;
        private Panel pnCliente;
        private Panel pnDadosAlteracao;
        private talsatorListview lstProdutos;
        private Button btnRemover;
        private Button btnAdicionar;
        /// <summary>
        /// txtCodGenero, txtCodGrupo and txtCodSubGrupo are read as well as written: PesquisaGrupo
        /// filters by the gênero code, and PesquisaSubGrupo filters by both the gênero and the
        /// grupo code.
        /// </summary>
        private talsatorTextBox txtCodGenero;
        private Label lblDescrGenero;
        private Button btnPesqGenero;
        private talsatorTextBox txtCodSubGrupo;
        private Label lblDescSubGrupo;
        private Button btnPesqSubGrupo;
        private talsatorTextBox txtCodGrupo;
        private Label lblDescGrupo;
        private Button btnPesqGrupo;
        private Label lblDescUnidade;
        private Button btnPesqUnidade;
        /// <summary>
        /// Unit codes are strings, so the unit lookups write this box through Text rather than
        /// AsInt.
        /// </summary>
        private talsatorTextBox txtCodUnidade;
        private Button btnPesqUndCompra;
        private talsatorTextBox txtCodUndCompra;
        private Label lblDescUndCompra;
        private Label lblDescTipoProduto;
        private Button btnPesqTipoProduto;
        private talsatorTextBox txtCodTipoProduto;
        private Label lblDescSetorBalanca;
        private Button btnPesqSetorBalanca;
        private talsatorTextBox txtCodSetorBalanca;
        private Label lblDescFamilia;
        private Button btnPesqFamilia;
        private talsatorTextBox txtCodFamilia;
        private Label lblDescAliqNF;
        private Button btnPesqAliqNF;
        private talsatorTextBox txtCodAliqNF;
        private Label lblDescAliq;
        private Button btnPesqAliq;
        private talsatorTextBox txtCodAliq;
        private Label lblDescIPI;
        private Button btnPesqIPI;
        private talsatorTextBox txtIPI;
        private Label lblDescTributacao;
        private Button btnPesqTributacao;
        private talsatorTextBox txtCodTributacao;
        private Label lblDescTipoCofins;
        private Button btnPesqTipoCofins;
        private talsatorTextBox txtCodTipoCofins;
        private Label lblDescTipoPis;
        private Button btnPesqTipoPis;
        private talsatorTextBox txtCodTipoPis;
        private TabPage tbProdutos;
        private TabPage tbDados;
        /// <summary>
        /// ProcessCmdKey switches this control between tbDados and tbProdutos without any click.
        /// </summary>
        private TabControl tcAlteracaoLote;
        private CheckBox cbGenero;
        private CheckBox cbGrupo;
        private CheckBox cbSubGrupo;
        private CheckBox cbUndCompra;
        private CheckBox cbUnidade;
        private CheckBox cbTipoProduto;
        private CheckBox cbBalancaSetor;
        private CheckBox cbFamilia;
        private CheckBox cbAliqNf;
        private CheckBox cbAliq;
        private CheckBox cbIPI;
        private CheckBox cbTributacao;
        private CheckBox cbTipoCofins;
        private CheckBox cbTipoPis;
        private ProgressBar pbPercent;
        private CheckBox cbSubTribNF;
        private talsatorTextBox txtPercSubTribNF;
        private talsatorTextBox txtFCP;
        private talsatorTextBox txtFCPST;
        private CheckBox cbTipoSubtrib;
        private talsatorTextBox txtTipoSubTrib;
        private CheckBox chkFCP;
        private CheckBox chkFCPST;
        private talsatorTextBox txtTaxaServico;
        private CheckBox cbTaxaServico;
        private talsatorTextBox txtGrupoFiscal;
        private CheckBox cbSeparaUnidades;
        private CheckBox cbCodGrupoFiscal;
        private talsatorTextBox txtPercMVA;
        private CheckBox cbSubTribMVA;
        private GroupBox grpST;
        private talsatorTextBox txtPercRedBCIcms;
        private talsatorTextBox txtPercRedBCST;
        private CheckBox cbRedBCIcms;
        private CheckBox cbRedBCST;
        private CheckBox chkDifereICMS;
        private CheckBox cbPesavel;
        private CheckBox cbPegarPeso;
        private CheckBox cbServico;
        private CheckBox cbCelular;
        private CheckBox cbInativo;
        private CheckBox cbProdAux;
        private CheckBox cbUtilizaPDA;
        private CheckBox cbImprimirEtiq;
        private CheckBox cbPublicaWeb;
        private CheckBox cbVitrine;
        private GroupBox gbWeb;
        private CheckBox cbCombustivel;
        private CheckBox cbAliquotaECF;
        private talsatorTextBox txtCodAliquotaECF;
        private Button btnAliquotaECF;
        private Label lblAliquotaECF;
        private CheckBox cbGeraProdAux;
        private talsatorTextBox txtCFOP;
        private CheckBox cbCFOP;
        private talsatorTextBox txtCorredor;
        private CheckBox cbCorredor;
        private talsatorTextBox txtMargemParam;
        private CheckBox cbMargemParam;
        private CheckBox cbPedeNRSerie;
        private CheckBox cbPedeReceita;
        private Label label5;
        private Label lblDescTributacaoSimplesNacional;
        private Button btnPesqTributacaoSimplesNacional;
        private talsatorTextBox txtCodTributacaoSimplesNacional;
        private CheckBox cbTributacaoSimplesNacional;
        private Label lblCstCofinsDescricaoVenda;
        private Button btnPesqCstCofinsVenda;
        private talsatorTextBox txtCstCofinsCodVenda;
        private CheckBox chkCstCofinsVenda;
        private Label lblCstPisDescricaoVenda;
        private Button btnPesqCstPisVenda;
        private talsatorTextBox txtCstPisCodVenda;
        private CheckBox chkCstPisVenda;
        private GroupBox grpCofins;
        private GroupBox grpPis;
        private CheckBox chkNaturezaReceitaPis;
        private CheckBox chkTipoCredApurPis;
        private CheckBox chkBaseCalcCredPis;
        private Label lblDescNaturezaReceitaPis;
        private talsatorTextBox txtIdNaturezaReceitaPis;
        private Button btnNaturezaReceitaPis;
        private talsatorTextBox txtPercPis;
        private CheckBox chkPercPis;
        private talsatorTextBox txtPercCofins;
        private CheckBox chkPercCofins;
        private Button btnNaturezaReceitaCofins;
        private Label lblDescNaturezaReceitaCofins;
        private talsatorTextBox txtIdNaturezaReceitaCofins;
        private Button btnTipoCredApurCofins;
        private Label lblDescTipoCredApurCofins;
        private talsatorTextBox txtIdTipoCredApurCofins;
        private Button btnBaseCalcCredCofins;
        private CheckBox chkBaseCalcCredCofins;
        private Label lblDescBaseCalcCredCofins;
        private CheckBox chkTipoCredApurCofins;
        private talsatorTextBox txtIdBaseCalcCredCofins;
        private CheckBox chkNaturezaReceitaCofins;
        private Button btnTipoCredApurPis;
        private Label lblDescTipoCredApurPis;
        private talsatorTextBox txtIdTipoCredApurPis;
        private Button btnBaseCalcCredPis;
        private Label lblDescBaseCalcCredPis;
        private talsatorTextBox txtIdBaseCalcCredPis;
        private talsatorTextBox txtExcNcm;
        private CheckBox chkExcNcm;
        private talsatorTextBox txtCfopEntrada;
        private CheckBox chkCfopEntrada;
        private CheckBox chkCstCofinsCompra;
        private talsatorTextBox txtCstCofinsCodCompra;
        private Label lblCstCofinsDescricaoCompra;
        private Button btnPesqCstCofinsCompra;
        private CheckBox chkCstPisCompra;
        private talsatorTextBox txtCstPisCodCompra;
        private Button btnPesqCstPisCompra;
        private Label lblCstPisDescricaoCompra;
        private CheckBox chkProdInativo;
        private talsatorTextBox txtPercCofinsCompra;
        private CheckBox chkPercCofinsCompra;
        private talsatorTextBox txtPercPisCompra;
        private CheckBox chkPercPisCompra;
        private talsatorTextBox txtComissao;
        private CheckBox chkComissao;
        private talsatorTextBox txtImpRemota;
        private Button btnImpRemota;
        private Label lblImpRemota;
        private CheckBox chkImpRemota;
        private Button btnEtiqLote;
        private Label lblDescricaoCest;
        private Button btnPesquisaCest;
        private talsatorTextBox txtCodCest;
        private CheckBox chkCodCest;
        private Label lblDescricaoNCM;
        private Button btnPesquisaNCM;
        private talsatorTextBox txtCodNCM;
        private CheckBox chkCodNcm;
        private CheckBox cbMargemBruta;
        private talsatorTextBox txtMargemBruta;
        private talsatorTextBox txtCreditoIcms;
        private CheckBox cbCreditoIcms;

        /// <summary>
        /// Runs before the focused control handles a key. Each of six codes in the message's WParam
        /// runs one handler or selects a tab page, then returns true so the key goes no further.
        /// Any other key falls through to the base implementation. Only WParam is compared; keyData
        /// is only passed on to the base call.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.WParam.ToInt32() == 0x73)
            {
                // Handlers are called directly with the form as sender and empty EventArgs, so a
                // key runs the same code as the matching button.
                this.btnCancelar_Click(this, new EventArgs());
                return true;
            }
            if (msg.WParam.ToInt32() == 0x72)
            {
                this.btnConfirmar_Click(this, new EventArgs());
                return true;
            }
            // This code is written in decimal; 120 equals 0x78, one below the 0x79 tested next.
            if (msg.WParam.ToInt32() == 120)
            {
                this.btnAdicionar_Click(this, new EventArgs());
                return true;
            }
            if (msg.WParam.ToInt32() == 0x79)
            {
                this.btnRemover_Click(this, new EventArgs());
                return true;
            }
            if (msg.WParam.ToInt32() == 0x22)
            {
                // Switching tabs here returns true, so the key does not also reach the control
                // that has focus.
                this.tcAlteracaoLote.SelectedTab = this.tbDados;
                return true;
            }
            if (msg.WParam.ToInt32() == 0x21)
            {
                this.tcAlteracaoLote.SelectedTab = this.tbProdutos;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Wraps Global.Dados.db.AsDataset and turns any exception into a null result, so a caller
        /// must test for null. The Pesquisa methods call AsDataset directly and get no such catch.
        /// </summary>
        private DataSet Consulta_Base(string Sql)
        {
            DataSet set;
            try
            {
                set = Global.Dados.db.AsDataset(Sql);
            }
            catch
            {
                set = null;
            }
            return set;
        }

        /// <summary>
        /// Fills txtCodGenero and lblDescrGenero. Cod 0 means the user picks from a list. A
        /// confirmed pick replaces Cod, while a cancelled one leaves it at 0 and the method ends
        /// with both controls empty. A nonzero Cod, given or picked, is read again by key, so an
        /// unknown code warns and also leaves both empty. Example: Cod 5 runs "SELECT CODGENERO,
        /// DESCRICAO FROM CDGENEROS WHERE CODGENERO = 5".
        /// </summary>
        private void PesquisaGenero(int Cod)
        {
            // Clearing first means any outcome other than a found row leaves the pair blank, never
            // a stale code from an earlier lookup.
            this.txtCodGenero.Clear();
            this.lblDescrGenero.Text = "";
            string sql = "SELECT CODGENERO, DESCRICAO FROM CDGENEROS";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesqGenero");
                query.Text = query.Text + " de Gêneros";
                query.Sql = sql;
                // The INATIVO filter applies only to the picker; the lookup by key has no such
                // condition, so a code passed in directly is found even when inactive.
                query.AditionalFilter = " INATIVO = 'N' ";
                query.AddColumn("Código", "CODGENERO", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODGENERO = " + Cod.ToString());
                // A row is used only when the set exists, has a table and that table has at least
                // one row; anything else counts as not found.
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodGenero.AsInt = "CODGENERO".ToInt(set);
                    this.lblDescrGenero.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Gênero não encontrado!");
                }
            }
        }

        /// <summary>
        /// Fills txtCodGrupo and lblDescGrupo, but only under the gênero already in txtCodGenero.
        /// With gênero 0 it warns, blanks the grupo text and runs no query.
        /// </summary>
        private void PesquisaGrupo(int Cod)
        {
            if (this.txtCodGenero.AsInt == 0)
            {
                Msg.Warning("Selecione primeiro um gênero antes de selecionar o grupo!");
                // Only the text is blanked in this branch; lblDescGrupo is not touched here, so an
                // earlier description stays visible.
                this.txtCodGrupo.Text = "";
            }
            else
            {
                this.txtCodGrupo.Clear();
                this.lblDescGrupo.Text = "";
                string sql = "SELECT CODGRUPO, GRUPO FROM CDGRUPOS";
                if (Cod == 0)
                {
                    AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesqGrupo");
                    query.Text = query.Text + " de Grupos";
                    query.Sql = sql;
                    // The picker lists only active grupos of the current gênero, for example "
                    // CODGENERO = 5 AND INATIVO = 'N' ".
                    query.AditionalFilter = " CODGENERO = " + this.txtCodGenero.AsInt.ToString() + " AND INATIVO = 'N' ";
                    query.AddColumn("Código", "CODGRUPO", 60);
                    query.AddColumn("Descrição", "GRUPO", 300);
                    if (query.Confirmed())
                    {
                        Cod = query.ID.ToInt().ToInt();
                    }
                }
                if (Cod != 0)
                {
                    // The lookup also matches the gênero. Cod 3 with gênero 5 runs "... WHERE
                    // CODGRUPO = 3 AND CODGENERO = 5", so a grupo 3 that belongs to another gênero
                    // is reported as not found.
                    DataSet set = Global.Dados.db.AsDataset(((sql + " WHERE CODGRUPO = " + Cod.ToString()) + " AND CODGENERO = ") + this.txtCodGenero.AsInt.ToString());
                    if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                    {
                        this.txtCodGrupo.AsInt = "CODGRUPO".ToInt(set);
                        this.lblDescGrupo.Text = "GRUPO".ToString(set);
                    }
                    else
                    {
                        Msg.Warning("Grupo não encontrado!");
                    }
                }
            }
        }

        /// <summary>
        /// Fills txtCodSubGrupo and lblDescSubGrupo under the current gênero and grupo, with three
        /// outcomes decided by the codes already set. Both 0: warn and blank all three texts. Only
        /// grupo 0: warn and blank grupo and subgrupo. Grupo nonzero: look up.
        /// </summary>
        private void PesquisaSubGrupo(int Cod)
        {
            if ((this.txtCodGenero.AsInt == 0) && (this.txtCodGrupo.AsInt == 0))
            {
                Msg.Warning("Selecione primeiro um gênero e um grupo antes de selecionar o Subgrupo!");
                this.txtCodGenero.Text = "";
                this.txtCodGrupo.Text = "";
                this.txtCodSubGrupo.Text = "";
            }
            else if (this.txtCodGrupo.AsInt == 0)
            {
                // Reached only when the gênero is nonzero and the grupo is 0, because the first
                // branch takes the case where both are 0.
                Msg.Warning("Selecione primeiro um grupo antes de selecionar o Subgrupo!");
                this.txtCodGrupo.Text = "";
                this.txtCodSubGrupo.Text = "";
            }
            else
            {
                // This branch tests only the grupo. A nonzero grupo with gênero 0 therefore
                // reaches both queries with CODGENERO = 0.
                this.txtCodSubGrupo.Clear();
                this.lblDescSubGrupo.Text = "";
                string sql = "SELECT CODSUBGRUPO, DESCRICAO FROM CDSUBGRUPOS";
                if (Cod == 0)
                {
                    AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesqSubGrupo");
                    query.Text = query.Text + " de Sub-Grupos";
                    query.Sql = sql;
                    // The picker shows only active subgrupos of the chosen gênero and grupo pair.
                    query.AditionalFilter = ((" CODGENERO = " + this.txtCodGenero.AsInt.ToString()) + " AND CODGRUPO = " + this.txtCodGrupo.AsInt.ToString()) + " AND INATIVO = 'N' ";
                    query.AddColumn("Código", "CODSUBGRUPO", 60);
                    query.AddColumn("Descrição", "DESCRICAO", 300);
                    if (query.Confirmed())
                    {
                        Cod = query.ID.ToInt().ToInt();
                    }
                }
                if (Cod != 0)
                {
                    // All three keys are matched. Gênero 5, grupo 3, Cod 7 runs "... WHERE
                    // CODGENERO = 5 AND CODGRUPO = 3 AND CODSUBGRUPO = 7".
                    DataSet set = Global.Dados.db.AsDataset((((sql + " WHERE CODGENERO = " + this.txtCodGenero.AsInt.ToString()) + " AND CODGRUPO = " + this.txtCodGrupo.AsInt.ToString()) + " AND CODSUBGRUPO = ") + Cod.ToString());
                    if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                    {
                        this.txtCodSubGrupo.AsInt = "CODSUBGRUPO".ToInt(set);
                        this.lblDescSubGrupo.Text = "DESCRICAO".ToString(set);
                    }
                    else
                    {
                        Msg.Warning("Subgrupo não encontrado!");
                    }
                }
            }
        }

        /// <summary>
        /// String version of the lookup pattern. Null or empty Cod opens the picker, and the picked
        /// ID is taken as text with no integer conversion. A nonempty Cod is read again by key and
        /// written back through Text.
        /// </summary>
        private void PesquisaUnidade(string Cod)
        {
            this.txtCodUnidade.Clear();
            this.lblDescUnidade.Text = "";
            string sql = "SELECT UNIDADE, DESCRICAO FROM CDUNIDADES";
            if (string.IsNullOrEmpty(Cod))
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesqUnidade");
                query.Text = query.Text + " de Unidades";
                query.Sql = sql;
                query.AditionalFilter = " INATIVO = 'N' ";
                query.AddColumn("Unidade", "UNIDADE", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToString();
                }
            }
            if (!string.IsNullOrEmpty(Cod))
            {
                // QuotedStr wraps the string code for the SQL literal, unlike the integer lookups,
                // which append the number as is.
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE UNIDADE = " + Global.Dados.dbu.QuotedStr(Cod));
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodUnidade.Text = "UNIDADE".ToString(set);
                    this.lblDescUnidade.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Unidade não encontrada!");
                }
            }
        }

        /// <summary>
        /// Reads the same CDUNIDADES table as PesquisaUnidade. It differs only in the picker name
        /// and title and in filling txtCodUndCompra and lblDescUndCompra, so both unit fields draw
        /// on one list.
        /// </summary>
        private void PesquisaUnidadeCompra(string Cod)
        {
            this.txtCodUndCompra.Clear();
            this.lblDescUndCompra.Text = "";
            string sql = "SELECT UNIDADE, DESCRICAO FROM CDUNIDADES";
            if (string.IsNullOrEmpty(Cod))
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaUnidadeCompra");
                query.Text = query.Text + " de Unidades de Compra";
                query.Sql = sql;
                query.AditionalFilter = " INATIVO = 'N' ";
                query.AddColumn("Unidade", "UNIDADE", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToString();
                }
            }
            if (!string.IsNullOrEmpty(Cod))
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE UNIDADE = " + Global.Dados.dbu.QuotedStr(Cod));
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodUndCompra.Text = "UNIDADE".ToString(set);
                    this.lblDescUndCompra.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Unidade não encontrada!");
                }
            }
        }

        /// <summary>
        /// Same pattern for product types. The query also selects VENDE, which appears as a
        /// centered column in the picker, but only the code and description are copied to the form.
        /// </summary>
        private void PesquisaTipoProduto(int Cod)
        {
            this.txtCodTipoProduto.Clear();
            this.lblDescTipoProduto.Text = "";
            string sql = "SELECT CODTIPOPRODUTO, DESCRICAO, VENDE FROM CDTIPOPRODUTO";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaTipoProduto");
                query.Text = query.Text + " de Tipos de Produto";
                query.Sql = sql;
                query.AditionalFilter = " INATIVO = 'N' ";
                query.AddColumn("Código", "CODTIPOPRODUTO", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                query.AddColumn("Vende PDV", "VENDE", 80, HorizontalAlignment.Center);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODTIPOPRODUTO = " + Cod.ToString());
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodTipoProduto.AsInt = "CODTIPOPRODUTO".ToInt(set);
                    this.lblDescTipoProduto.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Tipo de produto não encontrado!");
                }
            }
        }

        /// <summary>
        /// Same pattern for scale sectors. It sets no AditionalFilter, so the picker lists every
        /// row the base SELECT returns, unlike the lookups that add INATIVO = 'N'.
        /// </summary>
        private void PesquisaSetorBalanca(int Cod)
        {
            this.txtCodSetorBalanca.Clear();
            this.lblDescSetorBalanca.Text = "";
            string sql = "SELECT CODSETOR, DESCRICAO FROM CDSETORBALANCA";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaSetorBalanca");
                query.Text = query.Text + " de Setores de Balança";
                query.Sql = sql;
                query.AddColumn("Código", "CODSETOR", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODSETOR = " + Cod.ToString());
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodSetorBalanca.AsInt = "CODSETOR".ToInt(set);
                    this.lblDescSetorBalanca.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Setor de balança não encontrado!");
                }
            }
        }

        /// <summary>
        /// Same pattern for famílias: active rows only in the picker, lookup by CODFAMILIA without
        /// that condition.
        /// </summary>
        private void PesquisaFamilia(int Cod)
        {
            this.txtCodFamilia.Clear();
            this.lblDescFamilia.Text = "";
            string sql = "SELECT CODFAMILIA, DESCRICAO FROM CDFAMILIAS";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaFamilia");
                query.Text = query.Text + " de Famílias";
                query.Sql = sql;
                query.AditionalFilter = " INATIVO = 'N' ";
                query.AddColumn("Código", "CODFAMILIA", 60);
                query.AddColumn("Descrição", "DESCRICAO", 300);
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODFAMILIA = " + Cod.ToString());
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodFamilia.AsInt = "CODFAMILIA".ToInt(set);
                    this.lblDescFamilia.Text = "DESCRICAO".ToString(set);
                }
                else
                {
                    Msg.Warning("Família não encontrada!");
                }
            }
        }

        /// <summary>
        /// Fills txtCodAliqNF and lblDescAliqNF from CDALIQUOTA. The label receives DESCRCAD;
        /// DESCRECF and PERCENTUAL are shown only in the picker.
        /// </summary>
        private void PesquisaAliqNf(int Cod)
        {
            this.txtCodAliqNF.Clear();
            this.lblDescAliqNF.Text = "";
            string sql = "SELECT CODALIQ, DESCRCAD, DESCRECF, PERCENTUAL FROM CDALIQUOTA";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaAliqNF");
                query.Text = query.Text + " de Alíquotas NF";
                query.Sql = sql;
                query.AddColumn("Código", "CODALIQ", 60);
                query.AddColumn("Descrição", "DESCRCAD", 230);
                query.AddColumn("Descr. ECF", "DESCRECF", 60);
                // The percentage column is formatted with the mask RetMascara returns for the
                // configured DigitsQtde, so its decimal places follow that setting.
                query.AddColumn("Percentual", "PERCENTUAL", 100, HorizontalAlignment.Right, RetMascara(Global.Dados.par.Geral.DigitsQtde));
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODALIQ = " + Cod.ToString());
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodAliqNF.AsInt = "CODALIQ".ToInt(set);
                    // Only the DESCRCAD text is kept; the percentage itself is not copied to the
                    // form.
                    this.lblDescAliqNF.Text = "DESCRCAD".ToString(set);
                }
                else
                {
                    Msg.Warning("Alíquota não encontrada!");
                }
            }
        }

        /// <summary>
        /// Runs the same query over CDALIQUOTA as PesquisaAliqNf. It differs only in the picker
        /// name and title and in filling txtCodAliq and lblDescAliq, so both fields choose from one
        /// table.
        /// </summary>
        private void PesquisaAliq(int Cod)
        {
            this.txtCodAliq.Clear();
            this.lblDescAliq.Text = "";
            string sql = "SELECT CODALIQ, DESCRCAD, DESCRECF, PERCENTUAL FROM CDALIQUOTA";
            if (Cod == 0)
            {
                AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesquisaAliq");
                query.Text = query.Text + " de Alíquotas Produto";
                query.Sql = sql;
                query.AddColumn("Código", "CODALIQ", 60);
                query.AddColumn("Descrição", "DESCRCAD", 230);
                query.AddColumn("Descr. ECF", "DESCRECF", 60);
                query.AddColumn("Percentual", "PERCENTUAL", 100, HorizontalAlignment.Right, RetMascara(Global.Dados.par.Geral.DigitsQtde));
                if (query.Confirmed())
                {
                    Cod = query.ID.ToInt().ToInt();
                }
            }
            if (Cod != 0)
            {
                DataSet set = Global.Dados.db.AsDataset(sql + " WHERE CODALIQ = " + Cod.ToString());
                if (((set != null) && (set.Tables.Count > 0)) && (set.Tables[0].Rows.Count > 0))
                {
                    this.txtCodAliq.AsInt = "CODALIQ".ToInt(set);
                    this.lblDescAliq.Text = "DESCRCAD".ToString(set);
                }
                else
                {
                    // Both alíquota lookups show the same warning text, so the message alone does
                    // not tell which field failed.
                    Msg.Warning("Alíquota não encontrada!");
                }
            }
        }
    }
}
