/*
 * Saves a product from the edit form. ToConfirm first checks that the tax code, CFOP and ECF rate
 * fit together, and that the barcode is not already another product's alternative code. It then
 * builds one CDPRODUTOS insert or update from the form controls. Only when that statement succeeds
 * does it rewrite the child tables keyed by the barcode (alternative codes, suppliers, packaging,
 * composition, auxiliaries, accessories, similar items, images) and the print origins keyed by
 * product code. Most of those writes fold their result into a running flag called select. ToCancel
 * writes the in-memory promotion flag back to the database when it changed during an edit, then
 * defers to the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Log_Events;
using Draberix.Models;
using Draberix.Security;
using Draberix.Solus.Entity;
using Draberix.Sql_Assistant;

using ProgressODoom;
using Draberix.Solus.dbControls;
using Draberix.Solus.Enums;

namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        #region Fields

        private IContainer components = null;
        public string strPathProdutos = "";
        /// <summary>
        /// The IdCdTipoEstoque of each entry is passed to TipoEmissao in ToConfirm, which uses them
        /// to choose how labels are issued.
        /// </summary>
        private List<cls_Estoque> EstoqueAtual = new List<cls_Estoque>();
        /// <summary>
        /// Filled as an out value by TipoEmissao in ToConfirm, together with TipoEmissaoEtiqueta.
        /// </summary>
        private clsTipoEstoque tipoEstoqueEtiqueta = null;
        /// <summary>
        /// Stays NaoImprime until ToConfirm sets it. Individual opens the single-label routine
        /// after saving, and the value is also passed to CalculaQtdeEtiqueta and EnviaLoteFamilia.
        /// </summary>
        private enmTipoEmissaoEtiqueta TipoEmissaoEtiqueta = enmTipoEmissaoEtiqueta.NaoImprime;
        public bool blnAlterarProduto = false;
        private List<string> ItensSimilaresGravacao = new List<string>();
        private List<string> ItensSimilaresAtuais = new List<string>();
        private List<lstAcessorios> ItensAcessorios = new List<lstAcessorios>();
        private List<lstVinculadas> ItensImagensVinc = new List<lstVinculadas>();
        private List<lstImagemAtual> ItensImagensAtuais = new List<lstImagemAtual>();
        private List<clsImpRemota> ImpressorasRemotas = new List<clsImpRemota>();
        private List<clsImpOrigens> ListOrigemImpressoras = new List<clsImpOrigens>();
        private List<strOrigensImp> listOrigens = new List<strOrigensImp>();
        private Prod loadProdFieldsOnInsert = null;
        /// <summary>
        /// Written to PROMOCAO on every save, and written back alone by ToCancel when
        /// atualizouPromo is set.
        /// </summary>
        private bool produtoEmPromocao = false;
        /// <summary>
        /// ToCancel checks this flag, together with the CadEdit status, to decide whether PROMOCAO
        /// must be rewritten on cancel.
        /// </summary>
        private bool atualizouPromo = false;
        private bool usaCSOSN = false;
        private decimal precoVendaOriginal = default(decimal);
        private decimal precoCustoOriginal = default(decimal);
        private string descricaoAnt = string.Empty;
        private enmTipoBuscaAliquota tipoBuscaAliq = enmTipoBuscaAliquota.CST;
        /// <summary>
        /// ToConfirm gives this control the saved product code before calling GravarLoteValidade,
        /// so the lot and validity rows attach to the right product.
        /// </summary>
        private ucValidadeProduto ucValidade = new ucValidadeProduto();

        private CfgEtiq ConfigEtiquetas { get; set; } = new CfgEtiq();

        /// <summary>
        /// Each entry becomes one CDALTERNATIVO row on save. All existing rows for the barcode are
        /// deleted first, so an empty list removes every alternative code.
        /// </summary>
        private List<lstAlternate> ItensCodAlternativo = new List<lstAlternate>();
        /// <summary>
        /// Saved into PRODFORN by delete-then-insert on the barcode. Those inserts do not change
        /// the select flag.
        /// </summary>
        private List<lstFornecedores> ItensFornecedor = new List<lstFornecedores>();
        /// <summary>
        /// The same list feeds CDEMBALAGEM or CDCOMPOSICAO, depending on which checkbox is ticked
        /// when saving.
        /// </summary>
        private List<lstEmbalComposicao> ItensEmbalComposicao = new List<lstEmbalComposicao>();
        /// <summary>
        /// Written to CDAUXILIAR only when chkProdutoGeraAux is checked.
        /// </summary>
        private List<lstItensAuxiliares> ItensAuxiliares = new List<lstItensAuxiliares>();

        #endregion

        #region Constructor

        public frmCadProdutos()
        {
            // CarregaDecimais runs after InitializeComponent, so the designer-created controls
            // already exist when it is called.
            InitializeComponent();
            CarregaDecimais();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Validates the form, then writes the product and its dependents. It returns early with a
        /// warning when required fields are missing, the tax combination is invalid, the barcode is
        /// already an alternative code, or a packaging/composition product has no items.
        /// base.ToConfirm runs only after the main product statement succeeds and the child writes
        /// finish.
        /// </summary>
        public override void ToConfirm()
        {
            // A plain product, with neither packaging nor composition ticked, needs no child items
            // to be saved.
            var produtoNaoCompostoNaoEhEmbalagem =
                !this.chkEmbalagem.Checked &&
                !this.chkComposicao.Checked;

            var produtoEhEmbalagemEPossuiProdutos =
                chkEmbalagem.Checked &&
                lstEmbalagem.Items.Count > 0;

            // Packaging and composition both count lstEmbalagem. A composition product can also
            // qualify through items in lstAuxiliares.
            var produtoEhComposicaoEPossuiProdutos =
                chkComposicao.Checked &&
                lstEmbalagem.Items.Count > 0;

            var produtoEhComposicaoEPossuiProdutosAuxiliares =
                chkComposicao.Checked &&
                lstAuxiliares.Items.Count > 0;

            // Moves focus off the price and margin fields so they lose focus before their values
            // are read below.
            if (this.txtPrecoCusto.Focused)
                this.btnConfirmar.Select();

            if (this.txtMargBruta.Focused)
                this.btnConfirmar.Select();

            if (this.txtPrecoVenda.Focused)
                this.btnConfirmar.Select();

            // FaltaPreencher returning true means required data is missing, and nothing is
            // written.
            if (FaltaPreencher())
                return;

            var rBsRegra = new bsRegra(Global.Dados.db, Global.Dados.sa);

            String msg = "";

            // Regime code 1 picks the CSOSN field as the tax code to validate; any other regime
            // uses txtTributacao. For example, regime 1 with CSOSN 102 sends 102 to
            // validarCombinacao.
            var regime = Draberix.Solus.Empresa.GetCodRegimeTributario(
            Sls.codEmpresa);

            var codtribecf =
                regime == 1 ? 
                this.txtCodCSOSN.AsInt : 
                this.txtTributacao.AsInt;

            // validarCombinacao returns false and fills msg when the tax code, CFOP text and ECF
            // rate do not form an accepted combination.
            var connectionTrib = rBsRegra.validarCombinacao(
            codtribecf,
            this.txtCfop.Text,
            this.txtECF.AsInt,
            out msg);

            if (!connectionTrib)
            {
                // Opens the ICMS tab and focuses the field that matches the regime, so the user
                // lands on the value to correct.
                this.tcEdit.SelectedTab = this.tbTributacao;
                this.tabImpostos.SelectedTab = this.tabTribICMS;
                if (regime == 1)
                {
                    this.txtCodCSOSN.Select();
                }
                else
                {
                    this.txtTributacao.Select();

                }
                Msg.Warning(msg);
                return;
            }

            var strSQLespecial = new List<string>();

            // When none of the four conditions holds, the message near the end of this method asks
            // for at least one packaging/composition item.
            if (produtoNaoCompostoNaoEhEmbalagem ||
                produtoEhEmbalagemEPossuiProdutos ||
                produtoEhComposicaoEPossuiProdutos ||
                produtoEhComposicaoEPossuiProdutosAuxiliares)
            {
                string cdAlter;
                // PesquisaAlternativo returns true when the trimmed barcode is already registered
                // as an alternative code, and gives the owning product in cdAlter. Saving is then
                // refused.
                if (!PesquisaAlternativo(this.txtCodBarra.Text.Trim(), out cdAlter))
                {
                    var sql = new SqlAssistant(Global.Dados.db, "CDPRODUTOS");

                    List<int> tiposEstoque = new List<int>();

                    // Gathers the stock type ids currently linked to the product so TipoEmissao
                    // can decide how labels are issued.
                    foreach (var estoqueRef in EstoqueAtual)
                    {
                        tiposEstoque.Add(estoqueRef.IdCdTipoEstoque);
                    }

                    TipoEmissaoEtiqueta =
                        this.TipoEmissao(
                            out tipoEstoqueEtiqueta,
                            tiposEstoque);

                    // PesquisaQtdeFamilias receives the same SqlAssistant. The Clear that follows
                    // makes sure nothing it added carries into the product statement.
                    if (this.txtFamilia.AsInt != 0)
                        PesquisaQtdeFamilias(this.txtFamilia.AsInt, sql);

                    sql.Clear();


                    // CODBARRA is written only on insert; an update leaves the stored barcode
                    // unchanged.
                    if (this.StatusForm == enmStatusForm.Insert)
                        sql.AddField("CODBARRA", this.txtCodBarra.Text);

                    // One server timestamp feeds DTALTER, DTALTERPRECO, DTVALIDPRECO, HRALTER and
                    // HRALTERPRECO, so all change stamps agree and come from the database clock
                    // rather than the workstation.
                    var dataHoraAlteracao = Global.Dados.db.DateTimeServer();
                    sql.AddField("DESCRICAO", this.txtDescricao.Text);
                    sql.AddField("DESCRNF", this.txtDescrPDV.Text);
                    sql.AddField("CODGRUPO", this.txtGrupo.AsInt);
                    sql.AddField("CODGENERO", this.txtGenero.AsInt);
                    sql.AddField("CODSUBGRUPO", this.txtSubGrupo.AsInt);
                    sql.AddField(
                    "DTCADAST",
                    enmTypeDateField.DateTime,
                    ConvertValue.ToDateTime(this.lblDtCadastro.Text));
                    sql.AddField("DTALTER", enmTypeDateField.DateTime, dataHoraAlteracao);
                    sql.AddField("CODFABRIC", this.txtCodFabr.Text);
                    sql.AddField("UNIDADE", this.txtUnidade.Text);
                    sql.AddField("UNDCOMPRA", this.txtUndCompra.Text);
                    sql.AddField("QTDEMBAL", this.txtQtdEmbalagem.AsDecimal);
                    sql.AddField("QTD_POR_UNIDADE_MEDIDA", this.txtQtdPorUnidadeMedida.AsInt);
                    sql.AddField("PRECOENTR", this.txtPrecoEntrada.AsDecimal);
                    sql.AddField("PRECOVEND", this.txtPrecoVenda.AsDecimal);
                    sql.AddField("PRECOCUSTO", this.txtPrecoCusto.AsDecimal);
                    sql.AddField("MARGPARAM", this.txtMargParam.AsDecimal);
                    sql.AddField("MARGBRUT", this.txtMargBruta.AsDecimal);
                    sql.AddField("PRECOMED", this.txtPrecoMedio.AsDecimal);
                    sql.AddField("OBS", this.txtObs.Text);
                    sql.AddField("CODSETOR", this.txtCodSetor.AsInt);
                    sql.AddField("DESCRBAL", this.txtDescrBalanca.Text);
                    sql.AddField("INFOBAL", this.txtInfoBalanca.Text);
                    sql.AddField("VALBALANCA", this.txtValidade.AsInt);
                    sql.AddField("COMISSAO", this.txtComissao.AsDecimal);
                    sql.AddField("TERMINAL", this.txtNrTerminal.AsInt);
                    sql.AddField("CODFAMILIA", this.txtFamilia.AsInt);
                    sql.AddField("ESTOIDEAL", this.txtEstIdeal.AsDecimal);
                    sql.AddField("ESTOMIN", this.txtEstMinimo.AsDecimal);
                    sql.AddField("CODALIQNF", this.txtNF.AsInt);
                    sql.AddField("CODALIQ", this.txtAliqProduto.AsInt);
                    sql.AddField("CODALIQECF", this.txtECF.AsInt);
                    sql.AddField("CODCLASIPI", this.txtIPI.AsInt);
                    sql.AddField("CODTRIBSN", this.txtCodCSOSN.AsInt);
                    sql.AddField("CODTRIB", this.txtTributacao.AsInt);
                    sql.AddField("PERCICMSCR", this.txtIcmsCredito.AsDecimal);
                    sql.AddField("CORREDOR", this.txtCorredor.Text);
                    sql.AddField("GARANTIA_QTDE", this.txtQtde.AsInt);
                    sql.AddField("PESO_LIQUIDO", this.txtLiquido.AsDecimal);
                    sql.AddField("PESO_BRUTO", this.txtBruto.AsDecimal);
                    sql.AddField("DIMENSAO_LARGURA", this.txtLargura.AsDecimal);
                    sql.AddField("DIMENSAO_ALTURA", this.txtAltura.AsDecimal);
                    sql.AddField("DIMENSAO_PROFUND", this.txtProfundidade.AsDecimal);
                    sql.AddField("PERCREDUC", this.txtReducao.AsDecimal);
                    sql.AddField("PERCREDUCST", this.txtReducaoST.AsDecimal);
                    sql.AddField("DESCRICAO_TECNICA", this.txtDescricaoTecnica.Text);
                    sql.AddField("VALORWEB", this.txtValorProdWeb.AsDecimal);
                    sql.AddField("CODTIPOPRODUTO", this.txtCodTipo.AsInt);
                    sql.AddField("MARGBRUTWEB", this.txtMargProdWeb.AsDecimal);
                    sql.AddField("VALORWEB", this.txtValorProdWeb.AsDecimal);
                    sql.AddField("PERCTAXA_SERV", this.txtPctTaxaServico.AsDecimal);
                    sql.AddField("IDCDTIPOCOFINS", this.txtCofins.AsInt);
                    sql.AddField("IDCDTIPOPIS", this.txtPis.AsInt);
                    sql.AddField("DTALTERPRECO", enmTypeDateField.DateTime, dataHoraAlteracao);
                    sql.AddField("DTVALIDPRECO", enmTypeDateField.DateTime, dataHoraAlteracao);

                    // QTDEETIQ is sent only when ImprimeLote is true; otherwise the stored
                    // quantity is not set by this statement.
                    if (ImprimeLote())
                    {
                        sql.AddField("QTDEETIQ", CalculaQtdeEtiqueta(TipoEmissaoEtiqueta));
                    }

                        sql.AddField("GARANTIA_PERIODO", this.cmbPeriodo.Text);
                    sql.AddField("DIMENSAO_TIPOMEDIDA", this.cmbTipoMedida.Text);
                    // getTipoSubTrib turns the combo position into the code stored in TIPOSUBTRIB,
                    // saved as text.
                    sql.AddField("TIPOSUBTRIB", this.getTipoSubTrib(this.cbTipoSubTrib.SelectedIndex).ToString());
                    // The combo index is shifted down by one before the lookup, so the combo's
                    // first entry reaches GetCodImpRemotaFromList as -1.
                    sql.AddField("CODIMP_REMOTA", GetCodImpRemotaFromList(this.cmbImpRemotasSimples.SelectedIndex-1));
                    sql.AddField("CODGRUPOFISCAL", this.txtCodGrupoFiscal.Text);
                    sql.AddField("PERCALIQSUBTRIB", this.txtPercSubTribMVA.AsDecimal);
                    sql.AddField("PERCALIQSUBTRIBNF", this.txtPercAliqSubTribNF.AsDecimal);
                    sql.AddField("HRALTER", enmTypeDateField.Time, dataHoraAlteracao);
                    sql.AddField("HRALTERPRECO", enmTypeDateField.Time, dataHoraAlteracao);
                    sql.AddField("PRODAUX", chkProdutoAux.Checked);
                    sql.AddField("PRODGERAAUX", chkProdutoGeraAux.Checked);
					sql.AddField("PESAVEL", chkPesavel.Checked);
                    sql.AddField("ISS", chkServico.Checked);
                    sql.AddField("EMBALAGEM", chkEmbalagem.Checked);
                    sql.AddField("IMPRIME", this.chkImprimirEtq.Checked);

                    sql.AddField("USA_COMISSAO", (chkComissao.Checked) ? 1 : 0);
                    sql.AddField("IMP_ITENS_COMPOSICAO", (chkImpItensComposicao.Checked) ? 1 : 0);

                    sql.AddField("COMBUSTIVEL", chkCombustivel.Checked);
                    sql.AddField("PEGAR_PESO", chkPegarPeso.Checked);
					sql.AddField("COMPOSICAO", chkComposicao.Checked);
                    sql.AddField("PROMOCAO", this.produtoEmPromocao);
                    sql.AddField("CELULAR", this.chkCelular.Checked);
                    sql.AddField("INATIVO", this.chkInativo.Checked);
                    sql.AddField("GRADE", this.cbGrade.Checked);
                    sql.AddField("DESTAQUEVITRINE", this.chkDestacaProd.Checked);
                    sql.AddField("PUBLICAWEB", this.chkPublicaProd.Checked);
                    sql.AddField("USAPDA", this.chkUtilizaPda.Checked);
                    sql.AddField("USAMIDIA", this.chkUsaMidia.Checked);
                    sql.AddField("CODLOJA", this.txtCodLoja.AsInt);
                    sql.AddField("CODSETORKDS", this.txtCodSetorKds.AsInt);
                    sql.AddField("CODCFOP", this.txtCfop.AsInt);
                    sql.AddField("PEDE_NRSERIE", this.chkPedeNumSerie.Checked);
                    sql.AddField("PEDE_RECEITA", this.chkPedeReceita.Checked);
                    sql.AddField("SEPARA_UNIDADES", this.chkSeparaUnidades.Checked);
                    sql.AddField("REFERENCIA", this.txtCodReferencia.Text);
                    sql.AddField("EXIGE_IDENTIFICACAOCLI", this.chkExigeIdentificacaoCli.Checked);
                    // pesquisaIdNcm turns the NCM code typed by the user into the id stored in
                    // IDNCM; pesquisaIdCest does the same for CEST below.
                    sql.AddField("IDNCM", this.pesquisaIdNcm(this.txtCodNCM.Text));
                    sql.AddField("INFORMA_QTDE_FEC_CEGO", this.chkProdutoFechamento.Checked);
                    // Without the closing-type checkbox, IDTIPOFECHAMENTO is stored as 0 whatever
                    // the text box holds.
                    sql.AddField("IDTIPOFECHAMENTO", this.chkTipoFechamento.Checked ? this.txtIDTipoFechamento.AsInt : 0);
                    sql.AddField("PONTOS", this.txtPontos.AsInt);
                    // Both ICMS base-mode combos store SelectedIndex minus one as text. Index 0
                    // becomes "-1" and index 1 becomes "0". MOTIVODESONICMS stores its index
                    // unshifted.
                    sql.AddField("MODBCICMS", (cmbModBCIcms.SelectedIndex - 1).ToString());
                    sql.AddField("MODBCICMSST", (cmbModalidadeBCIcmsST.SelectedIndex - 1).ToString());
                    sql.AddField("MOTIVODESONICMS", cmbMotDesonIcms.SelectedIndex.ToString());
                    sql.AddField("ID_CEST", this.pesquisaIdCest(this.txtCodCEST.Text));
                    sql.AddField("INDESCALA", this.chkProduzidoEscalaRele.Checked);
                    sql.AddField("CNPJFAB", this.txtCnpjFabricante.Text);
                    sql.AddField("CBENEF", this.txtCodBeneficioFiscal.Text);

                    // Convert.ToDecimal throws on empty or unparsable text, and the catch falls
                    // back to 0. An empty field therefore saves 0 instead of aborting. The same
                    // applies to FCP and FCP-ST below.
                    decimal percDeson = 0;
                    try
                    {
                        percDeson = Convert.ToDecimal(this.txtPercDesonecaraoIcms.Text);
                    }
                    catch
                    {
                        percDeson = 0;
                    }

                  sql.AddField("PERCICMSDESON", percDeson);

                    decimal fcp = 0;
                    try
                    {
                        fcp = Convert.ToDecimal(this.txtFCP.Text);
                    }
                    catch
                    {
                        fcp = 0;
                    }
                    sql.AddField("ALIQ_FCP", fcp);

                    decimal fcpst = 0;
                    try
                    {
                        fcpst = Convert.ToDecimal(this.txtFCPST.Text);
                    }
                    catch
                    {
                        fcpst = 0;
                    }
                    sql.AddField("ALIQ_FCPST", fcpst);

                    // These PIS/COFINS, entry CFOP, EX_IPI and deferral columns are sent only when
                    // the database type is SqlServer; other bases skip them.
                    if (Global.Dados.db.BaseType == "SqlServer")
                    {
                        sql.AddField("CODCSTCOFINS", this.txtCstCodCofinsVenda.Text);
                        sql.AddField("CODCSTPIS", this.txtCstCodPisVenda.Text);
                        sql.AddField("CODCSTCOFINS_ENTRADA", this.txtCstCodCofinsCompra.Text);
                        sql.AddField("CODCSTPIS_ENTRADA", this.txtCstCodPisCompra.Text);

                        sql.AddField("CODCFOP_ENTRADA", this.txtCfopEntrada.AsInt);

                        sql.AddField("COD_NAT_BC_CRED_COFINS", this.txtIdBaseCalcCredCofins.AsInt);
                        sql.AddField("COD_NAT_BC_CRED_PIS", this.txtIdBaseCalcCredPis.AsInt);

                        sql.AddField("COD_TIPO_CREDITO_COFINS", this.txtIdTipoCredApurCofins.AsInt);
                        sql.AddField("COD_TIPO_CREDITO_PIS", this.txtIdTipoCredApurPis.AsInt);

                        sql.AddField("EX_IPI", this.txtExIpi.Text);
                        sql.AddField("NAT_RECEITA_COFINS", this.txtIdNaturezaReceitaCofins.AsInt);
                        sql.AddField("NAT_RECEITA_PIS", this.txtIdNaturezaReceitaPis.AsInt);

                        sql.AddField("PERCCOFINS", this.txtPercCofins.AsDecimal);
                        sql.AddField("PERCPIS", this.txtPercPis.AsDecimal);
                        sql.AddField("PERCCOFINS_ENTRADA", this.txtPercCofinsEntrada.AsDecimal);
                        sql.AddField("PERCPIS_ENTRADA", this.txtPercPisEntrada.AsDecimal);

                        sql.AddField("DIFEREICMS", chkDiferimentoICMS.Checked);
                    }

                    var strSQL = new List<string>();
                    var fields = new List<string>();

                    var idPrecoAlterado = 0;

                    // Records the price adjustment before the product is written. The id it
                    // returns lets the failure branch remove that adjustment again with
                    // clsReajuste.apagaPrecos.
                    this.GravarReajustePreco(out idPrecoAlterado);

                    var select = false;

                    // On insert, the generated CODPROD comes back through codProd and is stored in
                    // ID.CentralObject. Everything below that keys on the product code uses this
                    // new value.
                    if (this.StatusForm == enmStatusForm.Insert)
                    {
                        var codProd = 0;
                        fields.Add("CODBARRA");
                        select = sql.Insert(out codProd, "CODPROD", fields, out strSQL);
                        this.ID.CentralObject = codProd;
                    }
                    else if (this.StatusForm == enmStatusForm.CadEdit)
                    {
                        // The update is keyed on the CODPROD held in ID. In both branches, strSQL
                        // is later used to tell a barcode conflict apart from other failures.
                        select = sql.Update(" WHERE CODPROD = " + this.ID.ToInt().ToString(), fields, out strSQL);
                    }

                    if (select)
                    {
                        #region Update Lote AUX

                        // The code is set on the validity control before GravarLoteValidade, so a
                        // newly inserted product gets its lots under its new code.
                        ucValidade.CodProduto = this.ID.ToInt();
                        ucValidade.GravarLoteValidade();
                        this.GravarHistoricoDescricao();
                        #endregion

                        #region EmbalagemProduto

                        AtualizarEmbalagem();

                        #endregion

                        #region  Composição

                        AtualizarComposicao();

                        #endregion

                        #region  Etiqueta Família

                        // Passes the family code and the chosen label mode so the family's labels
                        // can be queued in one batch.
                        EnviaLoteFamilia(this.txtFamilia.AsInt, this.TipoEmissaoEtiqueta);

                        #endregion 

                        // From here on select means that every step so far succeeded. The child
                        // tables below are rewritten only while it stays true.
                        select &= this.gravaEstoques(this.txtCodBarra.Text.Trim());

                        if (TipoEmissaoEtiqueta == enmTipoEmissaoEtiqueta.Individual)
                        {
                            // Recebe hands the label data over statically, and then a new
                            // frmEtiqIndividual is confirmed directly to issue the single label.
                            frmEtiqIndividual.Recebe(
                                this.txtCodBarra.Text,
                                this.txtCodFabr.Text,
                                this.txtDescricao.Text,
                                this.txtPrecoVenda.AsDecimal,
                                Usr.Loja.Descricao);

                            var frm = new frmEtiqIndividual();
                            frm.Confirmed();
                        }

                        if (select)
                        {
                            sql.Clear();
                            var codBarraformatado =
                                ConvertValue.ToString(this.txtCodBarra.Text);

                            // Alternative codes are replaced wholesale: every row for this barcode
                            // is deleted, then one row is inserted for each entry in
                            // ItensCodAlternativo.
                            sql.Table = "CDALTERNATIVO";
                            var sqlSucesso = sql.Delete(
                                "WHERE CODBARRA = " +
                                Global.Dados.dbu.QuotedStr(codBarraformatado));

                            if (this.ItensCodAlternativo.Count > 0)
                            {
                                for (int z = 0; z < this.ItensCodAlternativo.Count; z++)
                                {
                                    sql.Clear();
                                    sql.AddField("BARRA", ItensCodAlternativo[z].CodAlter);
                                    sql.AddField("CODBARRA", this.txtCodBarra.Text);
                                    sql.AddField("DTALTER", enmTypeDateField.DateTime, DateTime.Now);
                                    sql.AddField("HRALTER", enmTypeDateField.Time, DateTime.Now);
                                    select &= sql.Insert("CODALTERNATIVO");
                                }
                            }

                            sql.Clear();
                            sql.Table = "PRODFORN";
                            sql.Delete("WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(this.txtCodBarra.Text));

                            if (ItensFornecedor.Count > 0)
                            {
                                for (int y = 0; y < ItensFornecedor.Count; y++)
                                {
                                    sql.Clear();
                                    sql.Table = "PRODFORN";
                                    sql.AddField("CODBARRA", this.txtCodBarra.Text);
                                    sql.AddField("CODFORN", ItensFornecedor[y].CodForn);
                                    sql.AddField("CODPRODFORN", ItensFornecedor[y].CodProdForn);
                                    sql.Insert();
                                }
                            }

                            // Both packaging and composition rows are deleted before either
                            // checkbox is looked at. A product whose box was unticked therefore
                            // loses its old links.
                            sql.Clear();
                            sql.Table = "CDEMBALAGEM";
                            sql.Delete("WHERE CODBARRA_EMBAL = " + Global.Dados.dbu.QuotedStr(this.txtCodBarra.Text));

                            sql.Clear();
                            sql.Table = "CDCOMPOSICAO";
                            sql.Delete("WHERE CODBARRA_COMP = " + Global.Dados.dbu.QuotedStr(this.txtCodBarra.Text));

                            // The checked flag decides whether ItensEmbalComposicao is stored as
                            // packaging rows (CDEMBALAGEM) or composition rows (CDCOMPOSICAO);
                            // composition also stores cost, discount and subtotal.
                            if (chkEmbalagem.Checked == true)
                            {
                                sql.Clear();
                                sql.Table = "CDEMBALAGEM";

                                if (ItensEmbalComposicao.Count > 0)
                                {
                                    for (int e = 0; e < ItensEmbalComposicao.Count; e++)
                                    {
                                        sql.AddField("CODBARRA_EMBAL", this.txtCodBarra.Text);
                                        sql.AddField("CODBARRA_PROD", ItensEmbalComposicao[e].CodBarra);
                                        sql.AddField("QTDE", ItensEmbalComposicao[e].Qtde);
                                        sql.AddField("DTALTER", enmTypeDateField.DateTime, DateTime.Now);
                                        sql.AddField("HRALTER", enmTypeDateField.Time, DateTime.Now);
                                        select &= sql.Insert("CODEMBAL");
                                    }
                                }
                            }

                            if (chkComposicao.Checked == true)
                            {
                                sql.Clear();
                                sql.Table = "CDCOMPOSICAO";

                                if (ItensEmbalComposicao.Count > 0)
                                {
                                    for (int e = 0; e < ItensEmbalComposicao.Count; e++)
                                    {
                                        sql.AddField("CODBARRA_COMP", this.txtCodBarra.Text);
                                        sql.AddField("CODBARRA_PROD", ItensEmbalComposicao[e].CodBarra);
                                        sql.AddField("QTDE", ItensEmbalComposicao[e].Qtde);
                                        sql.AddField("PRECOCUSTO", ItensEmbalComposicao[e].VlrCusto);
                                        sql.AddField("PERC_DESC", ItensEmbalComposicao[e].PercDesc);
                                        sql.AddField("SUBTOTAL", ItensEmbalComposicao[e].SubTotal);
                                        sql.AddField("DTALTER", enmTypeDateField.DateTime, DateTime.Now);
                                        sql.AddField("HRALTER", enmTypeDateField.Time, DateTime.Now);
                                        select &= sql.Insert("CODCOMPOSICAO");
                                    }
                                }
                            }

                            // Auxiliary links are always cleared for the barcode, but are
                            // re-inserted only when the product is marked as generating
                            // auxiliaries and the list is not empty.
                            sql.Clear();
                            sql.Table = "CDAUXILIAR";
                            sql.Delete("WHERE CODBARRA_GERADOR = " + Global.Dados.dbu.QuotedStr(this.txtCodBarra.Text));

                            if (chkProdutoGeraAux.Checked && ItensAuxiliares.Count > 0)
                            {
                                sql.Clear();
                                sql.Table = "CDAUXILIAR";

                                for (int e = 0; e < ItensAuxiliares.Count; e++)
                                {
                                    sql.AddField("CODBARRA_GERADOR", this.txtCodBarra.Text);
                                    sql.AddField("CODBARRA_AUXILIAR", this.ItensAuxiliares[e].CodBarraAuxiliar);
                                    sql.AddField("QTDE", this.ItensAuxiliares[e].Qtde);
                                    sql.AddField("DTALTER", enmTypeDateField.DateTime, DateTime.Now);
                                    sql.AddField("HRALTER", enmTypeDateField.Time, DateTime.Now);
                                    select &= sql.Insert();
                                }
                            }

                            // Accessory rows are keyed by the main barcode. Each entry supplies
                            // both the main and the accessory barcode.
                            sql.Clear();
                            sql.Table = "CDPRODUTOSACES";
                            sql.Delete("WHERE CODBARRA_PRIN = " + Global.Dados.dbu.QuotedStr(this.txtCodBarra.Text));

                            if (ItensAcessorios.Count > 0)
                            {
                                for (int i = 0; i < ItensAcessorios.Count; i++)
                                {
                                    sql.AddField("CODBARRA_PRIN", this.ItensAcessorios[i].CodBarra_Principal);
                                    sql.AddField("CODBARRA_ACES", this.ItensAcessorios[i].CodBarra_Acessorio);
                                    select &= sql.Insert("IDCDPRODUTOSACES");
                                }
                            }

                            // Similar items are deleted first and then written from the list.
                            // Image links are then saved for the barcode.
                            this.ApagarItensSimilaresAtuais();
                            select &= this.gravaItensSimilares();

                            select &= this.gravaImagensProdutos(this.txtCodBarra.Text);
                        }


                        // Print origin errors are caught and logged only, so a failure here does
                        // not stop base.ToConfirm.
                        try
                        {
                            //Inicializa o CodProd do lblCod e cria Origens Padrões de Impressão
                            if (cmbOrigemImp.Items.Count > 0)
                            {
                                // After an insert, lblCod is refreshed from ID.CentralObject when
                                // it differs, because the statements below key on GetCodProd().
                                if (Convert.ToString(ID.CentralObject) != "" && ID.CentralObject != GetCodProd())
                                {
                                    lblCod.Text = ID.CentralObject.ToString();
                                }
                                // With origins listed, the old rows are inserted again only if the
                                // delete succeeds. With an empty list the product's origins are
                                // simply deleted.
                                if (ListOrigemImpressoras.Count > 0)
                                {
                                    if (Global.Dados.db.ToModify("DELETE FROM CDPRODUTOORIGEM WHERE CODPROD = " + Global.Dados.dbu.QuotedStr(this.GetCodProd())))
                                    {
                                        for (int i = 0; i < ListOrigemImpressoras.Count; i++)
                                        {
                                            sql.Clear();
                                            sql.Table = "CDPRODUTOORIGEM";
                                            sql.AddField("CODPROD", GetCodProd());
                                            sql.AddField("IDCDORIGEM", ListOrigemImpressoras[i].IdOrigem);
                                            sql.AddField("CODIMP_REMOTA", ListOrigemImpressoras[i].IdImpressora);
                                            select = sql.Insert("IDCDPRODUTOORIGEM");
                                        }
                                    }
                                }
                                else
                                {
                                    Global.Dados.db.ToModify("DELETE FROM CDPRODUTOORIGEM WHERE CODPROD = " + Global.Dados.dbu.QuotedStr(this.GetCodProd()));
                                }
                            }
                        }
                        catch (Exception exm)
                        {

                            Global.logEv.Save("Erro ao salvar Impressora(s) Remota(s)", exm);
                        }

                        // Reached whenever the main product statement succeeded, even if a later
                        // child write cleared select.
                        base.ToConfirm();

                    }
                    else
                    {
                        string mensagem = "";

                        // A failed statement that still produced SQL text is reported as a barcode
                        // already in use. The price adjustment made earlier is rolled back, and
                        // the user is sent to the barcode on the first tab.
                        if (strSQL.Count > 0)
                        {
                            clsReajuste.apagaPrecos(idPrecoAlterado);

                            if (this.StatusForm == enmStatusForm.Insert)
                            {
                                mensagem = "Não foi possível inserir o produto. O código de barra já está sendo utilizado.";
                            }
                            else if (this.StatusForm == enmStatusForm.CadEdit)
                            {
                                mensagem = "Não foi possível atualizar o produto. O código de barra já está sendo utilizado.";
                            }

                            this.tcEdit.SelectedIndex = 0;
                            this.txtCodBarra.Select();
                        }
                        else
                            mensagem = "Erro ao gravar os dados do produto.";

                        Msg.Warning(mensagem);
                    }

                }
                else
                {
                    // Shows which product already owns this barcode as an alternative code;
                    // nothing has been written at this point.
                    string strMensagem = "O código de barras do produto atual já está sendo utilizado. Ele é o código alternativo do produto: " + cdAlter + ".\nFavor verificar!";
                    Msg.Warning(strMensagem);
                    return;
                }
            }
            else
            {

                // Reached when packaging or composition is ticked without the items it needs;
                // focus moves to the packaging/composition tab.
                Msg.Information("É necessário que seja incluído pelo menos 1 produto na embalagem/composição para que seja permitido a conclusão do cadastro. Favor verificar!");
                tbEmbalagemCompos.Select();

            }
        }
        /// <summary>
        /// When the promotion flag was changed while editing, produtoEmPromocao is written back to
        /// PROMOCAO before cancelling. A failed update only shows a message, and base.ToCancel runs
        /// either way.
        /// </summary>
        public override void ToCancel()
        {
            if (atualizouPromo == true && this.StatusForm == enmStatusForm.CadEdit)
            {
                var sql = new SqlAssistant(Global.Dados.db, "CDPRODUTOS");

                sql.Clear();
                sql.AddField("PROMOCAO", produtoEmPromocao);
                List<string> fileds = new List<string>();
                List<string> strSql = new List<string>();

                bool sucesso = sql.Update(" WHERE CODPROD = " + this.ID.ToInt().ToString(), fileds, out strSql);
                if (!sucesso)
                {
                    Msg.Information("Erro ao atualizar a coluna PROMOCAO deste produto no banco.");
                }

            }
            base.ToCancel();
        }
        #endregion
    }
}
