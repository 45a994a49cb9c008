/*
 * Checks the product form for missing or inconsistent data and records the side effects of saving
 * a product: package price roll-ups, the description history, price-adjustment history and
 * similar-product links. FaltaPreencher walks the tabs in a fixed order, collects one message line
 * per problem, focuses the first problem's control, shows all problems in one warning and returns
 * true when anything is wrong. The other methods write straight to CDPRODUTOS, CDEMBALAGEM and
 * CDALTERPRODUTOS through SqlAssistant, and most of them act only for certain StatusForm values.
 * AtualizarEmbalagem, GravarHistoricoDescricao and GravarReajustePreco log their exceptions
 * instead of passing them to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Sql_Assistant;
using Draberix.Structs;
using Draberix.Controls;
using Draberix.Models;
using Draberix.Params;
using Draberix.Dialog;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Database;
using Draberix.Solus.Data;
using Draberix.Solus.Properties;
using ETIQUETAS;
using Draberix.Help;
using Draberix.Serialization;
using System.Linq;

namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        /// <summary>
        /// Returns true when at least one problem was found, and false when the form may go on.
        /// Each check is written as "if the field is bad, then if nothing has been collected yet,
        /// switch tab and select the control, then append the message". Only the first problem
        /// therefore moves the focus, and later problems only add text.
        /// </summary>
        public bool FaltaPreencher()
        {
            // Collects the problems that also drive the focus and tab switching.
            string _falta_preencher_1 = "";
            // Collects only the mismatch between the PIS and COFINS credit calculation bases. It
            // is kept apart from _falta_preencher_1, so its own focus test is still empty when
            // that check runs.
            string _falta_preencher_2 = "";
            // Final warning text built from the two buckets at the end of the method.
            string _falta_preencher_msg = "";
            #region Aba Principal - Campos obrigatorios !
            // The checks above the quantity field do not change tcEdit.SelectedTab, so they select
            // their control in whatever tab is currently shown.
            if (txtCodBarra.Text == "") { if (_falta_preencher_1 == "") { txtCodBarra.Select(); } _falta_preencher_1 += "\n-O Código de barras;"; }
            if (txtDescricao.Text == "") { if (_falta_preencher_1 == "") { txtDescricao.Select(); } _falta_preencher_1 += "\n-A Descrição;"; }
            if (txtDescrPDV.Text == "") { if (_falta_preencher_1 == "") { txtDescrPDV.Select(); } _falta_preencher_1 += "\n-A Descrição no PDV;"; }
            // Lookup fields count as missing when empty or when they parse to zero. For example,
            // "0" in txtCodTipo is rejected just like "".
            if (txtCodTipo.Text == "" || txtCodTipo.AsInt == 0) { if (_falta_preencher_1 == "") { txtCodTipo.Select(); } _falta_preencher_1 += "\n-O Tipo do produto;"; }
            if (txtGenero.Text == "" || txtGenero.AsInt == 0) { if (_falta_preencher_1 == "") { txtGenero.Select(); } _falta_preencher_1 += "\n-O Gênero;"; }
            if (txtGrupo.Text == "" || txtGrupo.AsInt == 0) { if (_falta_preencher_1 == "") { txtGrupo.Select(); } _falta_preencher_1 += "\n-O Grupo;"; }
            if (txtUnidade.Text == "") { if (_falta_preencher_1 == "") { txtUnidade.Select(); } _falta_preencher_1 += "\n-A Unidade;"; }
            // A zero quantity per package is rejected. If this is the first problem, the General
            // tab is brought to the front before the field is focused.
            if (txtQtdEmbalagem.Text == "" || txtQtdEmbalagem.AsDecimal == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbGeneral; txtQtdEmbalagem.Select(); } _falta_preencher_1 += "\n-A Quantidade na Embalagem;"; }
            #endregion
            #region Aba Balancas - Campos obrigatorios !
            // The scale sector and scale description are required only for products sold by
            // weight.
            if (chkPesavel.Checked)
            {
                if (txtCodSetor.Text == "" || txtCodSetor.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbBalancas; txtCodSetor.Select(); } _falta_preencher_1 += "\n-O Código do setor da balança;"; }
                if (txtDescrBalanca.Text == "") { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbBalancas; txtDescrBalanca.Select(); } _falta_preencher_1 += "\n-A Descrição na balança;"; }
            }
            #endregion
            #region Aba Informações Complementares - Campos obrigatorios !
            if (chkTipoFechamento.Checked)
            {
                // With a closing type enabled, a zero closing-type id is the only requirement
                // here, and the printer-origin checks in the else branch are skipped.
                if (txtIDTipoFechamento.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbInfoComp; txtIDTipoFechamento.Select(); } _falta_preencher_1 += "\n-O Tipo do Fechamento;"; }
            }
            else
            {
                if (ListOrigemImpressoras.Count > 0)
                {
                    //verifica somente a última adicionada
                    string _idxItem = ListOrigemImpressoras[ListOrigemImpressoras.Count - 1].IdImpressora;
                    // The origin text is read so the message can name the origin whose remote
                    // printer id is empty. This check appends text but moves no focus.
                    string _origem = ListOrigemImpressoras[ListOrigemImpressoras.Count - 1].Origem;
                    // An empty id adds a message and lets validation continue. The result of
                    // VerificarImpressoraSelecionada below is what can stop the method early.
                    if (string.IsNullOrEmpty(_idxItem))
                    {
                        _falta_preencher_1 += "\n-A impressora remota para a origem \"" + _origem + "\";";
                    }
                    // When VerificarImpressoraSelecionada(true) returns false, the method returns
                    // true at once, so the remaining checks do not run and the collected list is
                    // not shown by Msg.Warning.
                    if (!VerificarImpressoraSelecionada(true))
                        return true;
                }
            }

            #endregion
            #region Campos para Worklist
            // A sale price is required only for PDA products that are not marked as auxiliary. A
            // price of 0 or below counts as missing.
            if (chkUtilizaPda.Checked && txtPrecoVenda.AsDecimal <= 0 && !chkProdutoAux.Checked)
            {
                if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbGeneral; txtPrecoVenda.Select(); }
                _falta_preencher_1 += "\n-Preço de venda;";
            }
            #endregion
            #region Aba Tributação - Campos obrigatorios !
            // Clearing the text before focusing turns a zero code such as "0" into an empty box.
            // This happens only when this is the first problem found.
            if (txtCfopEntrada.Text == "" || txtCfopEntrada.AsInt == 0) { if (_falta_preencher_1 == "") { txtCfopEntrada.Text = ""; tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribGeral; txtCfopEntrada.Select(); } _falta_preencher_1 += "\n-CFOP de compra de mercadoria;"; }
            if (txtCfop.Text == "" || txtCfop.AsInt == 0) { if (_falta_preencher_1 == "") { txtCfop.Text = ""; tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribGeral; txtCfop.Select(); } _falta_preencher_1 += "\n-CFOP de venda de mercadoria;"; }
            // An empty NCM and an NCM of the wrong length give different messages. The length test
            // is on the raw text, so "1234567" (seven characters) fails.
            if (txtCodNCM.Text == "") { if (_falta_preencher_1 == "") { txtCodNCM.Text = ""; tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribGeral; txtCodNCM.Select(); } _falta_preencher_1 += "\n-NCM;"; }
            else if (txtCodNCM.Text.Length != 8) { if (_falta_preencher_1 == "") { txtCodNCM.Text = ""; tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribGeral; txtCodNCM.Select(); } _falta_preencher_1 += "\n-NCM deve conter 8 dígitos;"; }

            // The regime code decides which ICMS field is required. When it equals 1, txtCodCSOSN
            // is checked; otherwise txtTributacao is. The same value later picks which table
            // lookup runs for the zero-rate rule.
            int regimeTributacao = Empresa.GetCodRegimeTributario(Sls.codEmpresa);
            if (regimeTributacao == 1)
            {
                if (txtCodCSOSN.Text == "" || txtCodCSOSN.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribICMS; txtCodCSOSN.Select(); } _falta_preencher_1 += "\n-O Cód. Situação da Operação no Simples Nacional;"; }
            }
            else
            {
                if (txtTributacao.Text == "" || txtTributacao.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribICMS; txtTributacao.Select(); } _falta_preencher_1 += "\n-O Cód. Tributação;"; }
            }

            // This flag selects which of the two code lists below decides whether CEST is
            // required.
            bool usaStSimplesNacional = Empresa.UsaStSimplesNacional(Sls.codEmpresa);

            // tribicms e csosn 202 e 203 não podem estar sem CEST

            if (txtCodCEST.AsInt <= 0 && (new string[] { "10", "30", "60", "70", "90" }.Contains(lblTrib.Text) && usaStSimplesNacional || new string[] { "201", "202", "203", "500", "900" }.Contains(lblCodCSOSN.Text) && !usaStSimplesNacional))
            {
                if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribGeral; txtCodCEST.Select(); }
                _falta_preencher_1 += "\n-O Cód. CEST;";
            }

            // The three rate codes (product, NF and ECF) must each be set and non-zero before the
            // zero-rate rule below can look them up.
            if (txtAliqProduto.Text == "" || txtAliqProduto.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribICMS; txtAliqProduto.Select(); } _falta_preencher_1 += "\n-A Aliquota do Produto;"; }
            if (txtNF.Text == "" || txtNF.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribICMS; txtNF.Select(); } _falta_preencher_1 += "\n-A Aliquota NF;"; }
            if (txtECF.Text == "" || txtECF.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribICMS; txtECF.Select(); } _falta_preencher_1 += "\n-A Aliquota Emissor de Cupom Fiscal;"; }

            if (regimeTributacao == 1)
            {
                // The CSOSN code is read from CDTRIBUTACAO by the numeric code entered. AsInt is
                // an integer, so it is put into the SQL without quotes.
                string csosn = Global.Dados.db.SQL("SELECT sittrib FROM CDTRIBUTACAO WHERE codtrib = " + txtCodCSOSN.AsInt.ToString()).ToString().Trim();
                // For these two codes the NF and ECF rates must be zero. Each rate code is turned
                // into its percentage by a cdaliquota lookup.
                if (csosn == "400" || csosn == "500")
                {
                    decimal aliqProduto = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtAliqProduto.AsInt.ToString()).ToDecimal();
                    decimal aliqProNF = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtNF.AsInt.ToString()).ToDecimal();
                    if (aliqProNF > 0)
                    {
                        // A rate above zero adds this line and clears the field, so the user has
                        // to choose a new rate before saving again.
                        _falta_preencher_1 += "Alíquota da NF deve ser zero para CSOSNs 400 e 500" + Environment.NewLine;
                        txtNF.Text = "";
                    }
                    decimal aliqProECF = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtECF.AsInt.ToString()).ToDecimal();
                    if (aliqProECF > 0)
                    {
                        _falta_preencher_1 += "Alíquota do ECF deve ser zero para CSOSNs 400 e 500" + Environment.NewLine;
                        txtECF.Text = "";
                    }
                }
            }
            else
            {
                // The sittrib value is trimmed and then sliced. Only its second and third
                // characters are compared, so "060" becomes "60".
                string cst = Global.Dados.db.SQL("SELECT sittrib FROM CDTRIBUTACAO WHERE codtrib = " + txtTributacao.AsInt.ToString()).ToString().Trim();
                if (!string.IsNullOrEmpty(cst))
                {
                    // Substring(1, 2) needs at least three characters. The IsNullOrEmpty guard
                    // above skips only the empty case.
                    cst = cst.Substring(1, 2);
                    if (cst == "40" || cst == "41" || cst == "60")
                    {
                        // Same zero-rate rule as the CSOSN branch, applied to the two-character
                        // CST slice.
                        decimal aliqProduto = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtAliqProduto.AsInt.ToString()).ToDecimal();
                        decimal aliqProNF = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtNF.AsInt.ToString()).ToDecimal();
                        if (aliqProNF > 0)
                        {
                            _falta_preencher_1 += "Alíquota da NF deve ser zero para CSTs 40, 41 e 60" + Environment.NewLine;
                            txtNF.Text = "";
                        }
                        decimal aliqProECF = Global.Dados.db.SQL("SELECT percentual FROM cdaliquota WHERE codaliq = " + txtECF.AsInt.ToString()).ToDecimal();
                        if (aliqProECF > 0)
                        {
                            _falta_preencher_1 += "Alíquota do ECF deve ser zero para CSTs 40, 41 e 60" + Environment.NewLine;
                            txtECF.Text = "";
                        }
                    }
                }
            }

            //tributacao de PIS e PIS-ST
            if (txtCstCodPisVenda.Text == "" || txtCstCodPisVenda.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodPisVenda.Select(); } _falta_preencher_1 += "\n-CST de PIS de venda;"; }
            // Both the sale and purchase CSTs are required for PIS. The same pair is checked for
            // COFINS further down.
            if (txtCstCodPisCompra.Text == "" || txtCstCodPisCompra.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodPisCompra.Select(); } _falta_preencher_1 += "\n-CST de PIS de compra;"; }

            // The revenue nature is required only while its field is enabled, so a disabled field
            // with id 0 passes.
            if (txtIdNaturezaReceitaPis.Enabled && txtIdNaturezaReceitaPis.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdNaturezaReceitaPis.Select(); } _falta_preencher_1 += "\n-A Natureza de Receita de PIS;"; }

            // The credit base and credit type are required only when CfopGeraCredito(false)
            // returns true and each field is enabled.
            if (CfopGeraCredito(false))
            {
                if (txtIdBaseCalcCredPis.Enabled && txtIdBaseCalcCredPis.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdBaseCalcCredPis.Select(); } _falta_preencher_1 += "\n-A Base de Calc. de Créd. PIS;"; }
                if (txtIdTipoCredApurPis.Enabled && txtIdTipoCredApurPis.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdTipoCredApurPis.Select(); } _falta_preencher_1 += "\n-O tipo de crédito de apuração de PIS;"; }
            }

            //tributacao de COFINS e COFINS-ST
            if (txtCstCodCofinsVenda.Text == "" || txtCstCodCofinsVenda.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodCofinsVenda.Select(); } _falta_preencher_1 += "\n-CST de COFINS de venda;"; }
            if (txtCstCodCofinsCompra.Text == "" || txtCstCodCofinsCompra.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodCofinsCompra.Select(); } _falta_preencher_1 += "\n-CST de COFINS de compra;"; }
            // Mirrors the PIS revenue-nature rule for COFINS.
            if (txtIdNaturezaReceitaCofins.Enabled && txtIdNaturezaReceitaCofins.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdNaturezaReceitaCofins.Select(); } _falta_preencher_1 += "\n-A Natureza de Receita de COFINS;"; }

            // CfopGeraCredito(false) is called again here rather than reusing the earlier result.
            if (CfopGeraCredito(false))
            {
                if (txtIdBaseCalcCredCofins.Enabled && txtIdBaseCalcCredCofins.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdBaseCalcCredCofins.Select(); } _falta_preencher_1 += "\n-A Base de Calc. de Créd. COFINS;"; }
                if (txtIdTipoCredApurCofins.Enabled && txtIdTipoCredApurCofins.AsInt == 0) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdTipoCredApurCofins.Select(); } _falta_preencher_1 += "\n-O tipo de crédito de apuração de COFINS;"; }
            }

            //validações gerais
            if (txtPis.Text != txtCofins.Text) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtPis.Select(); } _falta_preencher_1 += "\n-O Tipo de PIS deve ser igual ao de COFINS"; }

            // Purchase and sale CSTs are compared through their description labels, while the
            // credit type and revenue nature are compared through their code boxes.
            if (lblCstPisCompra.Text != lblCstCofinsCompra.Text) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodPisCompra.Select(); } _falta_preencher_1 += "\n-O CST de operação de compra de PIS deve ser igual ao de COFINS"; }
            if (txtIdTipoCredApurPis.Text != txtIdTipoCredApurCofins.Text) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdTipoCredApurPis.Select(); } _falta_preencher_1 += "\n-O tipo de crédito de apuração de PIS deve ser igual a de COFINS"; }

            if (lblCstPisVenda.Text != lblCstCofinsVenda.Text) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtCstCodPisVenda.Select(); } _falta_preencher_1 += "\n-O CST de operação de venda de PIS deve ser igual ao de COFINS"; }

            // The revenue natures are compared only when both fields are enabled.
            if (txtIdNaturezaReceitaPis.Enabled && txtIdNaturezaReceitaCofins.Enabled && txtIdNaturezaReceitaPis.Text != txtIdNaturezaReceitaCofins.Text) { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdNaturezaReceitaPis.Select(); } _falta_preencher_1 += "\n-A natureza da receita de PIS deve ser igual a de COFINS"; }
            // This check uses _falta_preencher_2, which is always empty at this point. A mismatch
            // therefore always switches to the PIS/COFINS tab and focuses the COFINS base, even
            // when an earlier problem already took the focus.
            if (txtIdBaseCalcCredPis.Enabled && txtIdBaseCalcCredCofins.Text != txtIdBaseCalcCredPis.Text) { if (_falta_preencher_2 == "") { tcEdit.SelectedTab = tbTributacao; tabImpostos.SelectedTab = tabTribPISCOFINS; txtIdBaseCalcCredCofins.Select(); } _falta_preencher_2 += "\n-A Base de Calc. de Créd. Cofins tem que ser \n igual a Base de Calc. Cred. Pis;"; }

            #endregion
            #region Aba Web - Campos obrigatorios
            // A product published on the web must have a non-zero web price.
            if (chkPublicaProd.Checked)
            {
                if (txtValorProdWeb.AsDecimal == 0)
                { if (_falta_preencher_1 == "") { tcEdit.SelectedTab = tbWeb; txtValorProdWeb.Select(); } _falta_preencher_1 += "\n-O Valor do Produto na Web;"; }
            }
            #endregion

            // The header is added only in front of the first bucket.
            if (_falta_preencher_1 != "") { _falta_preencher_msg += "Falta Preencher:\n " + _falta_preencher_1; }
            // When the first bucket is empty, the header comes from this line instead. Otherwise
            // the null keeps the second bucket's text joined directly onto the first.
            if (_falta_preencher_2 != "") { _falta_preencher_msg += (string.IsNullOrEmpty(_falta_preencher_msg) ? "Falta Preencher:\n " : null) + _falta_preencher_2; }
            if (_falta_preencher_msg != "")
                Msg.Warning(_falta_preencher_msg);

            // True means at least one problem was found.
            return (_falta_preencher_msg != "");
        }

        /// <summary>
        /// Recalculates the cost and sale price of every package that contains this product. It
        /// runs only in Edit mode, and only when the product being edited is not itself marked as a
        /// package. Errors are logged and swallowed, so packages already updated stay updated.
        /// </summary>
        private void AtualizarEmbalagem()
        {
            try
            {
                if (chkEmbalagem.Checked == false && StatusForm == enmStatusForm.Edit)
                {
                    // Finds the packages where this barcode appears as a component. The barcode is
                    // quoted through QuotedStr.
                    DataSet dsEmbal = Global.Dados.db.AsDataset(" SELECT * FROM CDEMBALAGEM WHERE CODBARRA_PROD = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
                    if (dsEmbal.Tables.Count > 0 && dsEmbal.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsEmbal.Tables[0].Rows.Count; i++)
                        {
                            string embCodBarraEmbal = ConvertValue.ToString("CODBARRA_EMBAL", i, dsEmbal);
                            decimal valorPrecoCusto = 0, valorPrecoVenda = 0;
                            // Loads every component of the package together with its stored
                            // prices. The totals therefore use the prices in CDPRODUTOS at call
                            // time, not the values on screen.
                            DataSet dsComposicao = Global.Dados.db.AsDataset(" SELECT PROD.CODPROD, PROD.CODBARRA, PROD.PRECOCUSTO, PROD.PRECOVEND, EMBAL.QTDE FROM CDEMBALAGEM EMBAL INNER JOIN CDPRODUTOS PROD ON EMBAL.CODBARRA_PROD = PROD.CODBARRA  WHERE CODBARRA_EMBAL = " + Global.Dados.dbu.QuotedStr(embCodBarraEmbal));
                            if (dsComposicao.Tables.Count > 0 && dsComposicao.Tables[0].Rows.Count > 0)
                            {
                                for (int j = 0; j < dsComposicao.Tables[0].Rows.Count; j++)
                                {
                                    string codBarraProdEmb = ConvertValue.ToString("CODBARRA", j, dsComposicao);
                                    decimal embQtde = ConvertValue.ToDecimal("QTDE", j, dsComposicao);
                                    decimal prodPrecoCusto = ConvertValue.ToDecimal("PRECOCUSTO", j, dsComposicao);
                                    decimal prodPrecoVenda = ConvertValue.ToDecimal("PRECOVEND", j, dsComposicao);
                                    // When this product's row is reached and both its sale and
                                    // cost prices still equal the values loaded on screen, the
                                    // loop stops with the sale total set to 0. That skips the
                                    // update for this package.
                                    if (txtCodBarra.Text.Equals(codBarraProdEmb) && (txtPrecoVenda.AsDecimal == precoVendaOriginal && txtPrecoCusto.AsDecimal == precoCustoOriginal))
                                    {
                                        valorPrecoVenda = 0;
                                        break;
                                    }
                                    // Each component adds quantity times its price. For example, 6
                                    // units at 2.50 plus 1 unit at 1.00 gives a sale total of
                                    // 16.00.
                                    valorPrecoCusto += embQtde * prodPrecoCusto;
                                    valorPrecoVenda += embQtde * prodPrecoVenda;
                                }
                            }
                            // Only a positive sale total leads to an update. A package whose
                            // components all have a zero sale price keeps its stored prices.
                            if (valorPrecoVenda > 0)
                            {
                                // One server timestamp is used for both tables, so the product and
                                // package rows share the same change date and time.
                                DateTime dataHoraServer = Global.Dados.db.DateTimeServer();
                                SqlAssistant db = new SqlAssistant(Global.Dados.db);
                                db.Table = "CDPRODUTOS";
                                db.AddField("DTALTER", enmTypeDateField.Date, dataHoraServer);
                                db.AddField("HRALTER", enmTypeDateField.Time, dataHoraServer);
                                db.AddField("PRECOCUSTO", valorPrecoCusto);
                                db.AddField("PRECOVEND", valorPrecoVenda);
                                // The CDEMBALAGEM timestamps are touched only when the package's
                                // CDPRODUTOS row was updated.
                                if (db.Update(" WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(embCodBarraEmbal)))
                                {
                                    db.Clear();
                                    db.Table = "CDEMBALAGEM";
                                    db.AddField("DTALTER", enmTypeDateField.Date, dataHoraServer);
                                    db.AddField("HRALTER", enmTypeDateField.Time, dataHoraServer);
                                    db.Update(" WHERE CODBARRA_EMBAL = " + Global.Dados.dbu.QuotedStr(embCodBarraEmbal) + " ");
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Logged rather than rethrown, so a failure here does not stop the caller.
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Opens a history row holding a description and the moment it became valid. DTFINAL is
        /// left unset here, so the row counts as open until GravarHistoricoDescricao closes it.
        /// </summary>
        private void InserirHistoricoDescricao(DateTime dataHoraServer, string descricaoProduto)
        {
            try
            {
                SqlAssistant historicoDescricao = new SqlAssistant(Global.Dados.db, "CDALTERPRODUTOS");
                historicoDescricao.Clear();
                historicoDescricao.AddField("CODPROD", GetCodProd());
                historicoDescricao.AddField("DESCRICAOANT", descricaoProduto);
                historicoDescricao.AddField("DTINICIAL", enmTypeDateField.DateTime, dataHoraServer);
                historicoDescricao.Insert();
            }
            catch (Exception ex)
            {
                // Exceptions go back to the caller. GravarHistoricoDescricao catches and logs
                // them.
                throw ex;
            }
        }

        /// <summary>
        /// Keeps a timeline of descriptions in CDALTERPRODUTOS. In Query status it opens a row for
        /// the current description. In Edit status, when the trimmed description changed, it closes
        /// the newest row and opens one for the new text.
        /// </summary>
        private void GravarHistoricoDescricao()
        {
            try 
	        {
                if (StatusForm == enmStatusForm.Query || StatusForm == enmStatusForm.Edit)
                {
                    SqlAssistant historicoDescricao = new SqlAssistant(Global.Dados.db, "CDALTERPRODUTOS");
                    historicoDescricao.Clear();
                    DateTime dataHoraServer = Global.Dados.db.DateTimeServer();
                    // Query status records the current description with the current server time.
                    if (StatusForm == enmStatusForm.Query)
                    {
                        InserirHistoricoDescricao(dataHoraServer, txtDescricao.Text);
                    }
                    else if (StatusForm == enmStatusForm.Edit && descricaoAnt.Trim().Equals(txtDescricao.Text.Trim()) == false)
                    {
                        // TOP(1) with ORDER BY 1 DESC picks the row with the highest
                        // IDALTERPRODUTOS for this product, which is the newest row inserted.
                        string sql = " SELECT TOP(1) IDALTERPRODUTOS FROM CDALTERPRODUTOS WHERE CODPROD = " + GetCodProd() + " ORDER BY 1 DESC";
                        int idinsert = Global.Dados.db.SQL(sql).ToInt();
                        // When no history id is found, a first row is created for the previous
                        // description. It starts at the registration date shown in lblDtCadastro,
                        // and the id is read again so there is a row to close.
                        if (idinsert <= 0)
                        {
                            DateTime dte_cadastro = ConvertValue.ToDateTime(lblDtCadastro.Text);
                            InserirHistoricoDescricao(dte_cadastro, descricaoAnt);
                            idinsert = Global.Dados.db.SQL(sql).ToInt();
                        }

                        // The newest row is closed at the current server time.
                        historicoDescricao.AddField("DTFINAL", enmTypeDateField.DateTime, dataHoraServer);
                        historicoDescricao.Update("WHERE IDALTERPRODUTOS = " + idinsert);

                        // The new row starts one second after the previous one was closed, so the
                        // start and end times never coincide. For example, if the old row closes
                        // at 10:00:00, the new one opens at 10:00:01.
                        InserirHistoricoDescricao(dataHoraServer.AddSeconds(1), txtDescricao.Text);
                    }
                }
	        }
	        catch (Exception ex )
	        {
                Global.logEv.Save(ex);
	        }
        }

        /// <summary>
        /// Records a price adjustment for this product in Edit mode. The id from clsReajuste.Precos
        /// is returned through IdReajustes_Precos, which stays -1 outside Edit mode or when an
        /// error is logged.
        /// </summary>
        private void GravarReajustePreco(out int IdReajustes_Precos)
        {
            // The out parameter must be assigned on every path, including the early exits and the
            // catch block.
            IdReajustes_Precos = -1;

            try
            {
                if (StatusForm == enmStatusForm.Edit)
                {
                    var codBarras = txtCodBarra.Text;
                    // The previous values come from the row as it is stored now. They are the old
                    // prices only while the edited values have not yet been written.
                    string sql = "SELECT PRECOENTR, PRECOCUSTO, MARGBRUT, PRECOVEND, MARGPARAM, PRECOMED FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(codBarras);
                    var ret = Global.Dados.db.AsDataset(sql);

                    var precoentrAnt = default(decimal);
                    // Screen values and stored values are rounded to the same configured digits,
                    // so a difference beyond those digits does not count as a change. Math.Round
                    // rounds halves to even, so with 2 digits 10.005 becomes 10.00.
                    var precoentrAtual = Math.Round(txtPrecoEntrada.AsDecimal, Global.Dados.par.Geral.DigitsValor);
                    var precoCustoAnt = default(decimal);
                    var precoCustoAtual = Math.Round(txtPrecoCusto.AsDecimal, Global.Dados.par.Geral.DigitsPrecoCusto);
                    var margBrutaAnt = default(decimal);
                    var precoVendaAnt = default(decimal);
                    var precoVendaAtual = Math.Round(txtPrecoVenda.AsDecimal, Global.Dados.par.Geral.DigitsPrecoVenda);
                    var margBrutaAtual = Math.Round(txtMargBruta.AsDecimal, Global.Dados.par.Geral.DigitsPercentual);
                    var margParamAnt = default(decimal);
                    var margParamAtual = Math.Round(txtMargParam.AsDecimal, Global.Dados.par.Geral.DigitsPercentual);
                    var precoMedioAnt = default(decimal);
                    var precoMedioAtual = Math.Round(txtPrecoMedio.AsDecimal, Global.Dados.par.Geral.DigitsPrecoVenda);

                    // When no stored row is found, every previous value stays 0.
                    if (ret != null && ret.Tables.Count > 0 && ret.Tables[0].Rows.Count > 0)
                    {
                        precoentrAnt = Math.Round(ConvertValue.ToDecimal("PRECOENTR", ret), Global.Dados.par.Geral.DigitsValor);
                        precoCustoAnt = Math.Round(ConvertValue.ToDecimal("PRECOCUSTO", ret), Global.Dados.par.Geral.DigitsPrecoCusto);
                        precoVendaAnt = Math.Round(ConvertValue.ToDecimal("PRECOVEND", ret), Global.Dados.par.Geral.DigitsPrecoVenda);
                        precoMedioAnt = Math.Round(ConvertValue.ToDecimal("PRECOMED", ret), Global.Dados.par.Geral.DigitsPrecoVenda);
                        margBrutaAnt = Math.Round(ConvertValue.ToDecimal("MARGBRUT", ret), Global.Dados.par.Geral.DigitsPercentual);
                        margParamAnt = Math.Round(ConvertValue.ToDecimal("MARGPARAM", ret), Global.Dados.par.Geral.DigitsPercentual);
                    }

                    DateTime dataHoraServer = Global.Dados.db.DateTimeServer();
                    ralmefenReajustePrecosItem objReajuste = new ralmefenReajustePrecosItem(precoentrAnt, precoentrAtual, precoCustoAnt, precoCustoAtual,
                        margBrutaAnt, margBrutaAtual, precoVendaAnt, precoVendaAtual, margParamAnt, margParamAtual, precoMedioAnt, precoMedioAtual,
                        dataHoraServer, enmTipoAlteracao.Nenhuma);

                    // The product id comes from base.ID, and the fixed arguments "T", true and
                    // true are passed unchanged.
                    clsReajuste.Precos(codBarras, base.ID.ToInt(), "T", objReajuste, true, true, out IdReajustes_Precos);
                    
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Clears the similar-group code of every barcode in ItensSimilaresAtuais. An empty list
        /// does nothing.
        /// </summary>
        private void ApagarItensSimilaresAtuais()
        {
            if (ItensSimilaresAtuais.Count > 0)
            {
                for (int i = 0; i <= ItensSimilaresAtuais.Count - 1; i++)
                {
                    ApagaSimilarIndividual(ItensSimilaresAtuais[i]);
                }
            }
        }

        private void ApagaSimilarIndividual(string aCodBarra)
        {

            // Holding the null in a string variable makes the call bind to the string-typed
            // AddField, so CODSIMILAR is written as null.
            string sim_null = null;
            SqlAssistant sql = new SqlAssistant(Global.Dados.db, "CDPRODUTOS");
            sql.AddField("CODSIMILAR", sim_null);
            // A barcode with no matching row changes nothing.
            sql.Update("WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(aCodBarra));
        }

        /// <summary>
        /// Puts the given barcode into similar group aCodSimilar by writing that code to its
        /// CODSIMILAR column.
        /// </summary>
        private void GravarItemSimilarIndividual(string aCodBarra, int aCodSimilar)
        {

            SqlAssistant sql = new SqlAssistant(Global.Dados.db, "CDPRODUTOS");
            sql.AddField("CODSIMILAR", aCodSimilar);
            sql.Update("WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(aCodBarra));
        }
    }


}
