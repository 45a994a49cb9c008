/*
 * Holds three helpers of the form. One checks that every option ticked on the data tab has a
 * value. One resets the data tab controls. One sets up the product list columns. FaltaPreencher
 * reads pairs of a check box and its description label or text box, builds a message of what is
 * missing, and returns true when that message is not empty. LimparControlesDados unticks the
 * option boxes, empties the matching code and description controls, and puts three-state boxes
 * back to Indeterminate. InicializaListaProdutos calls Clear on lstProdutos and then adds columns
 * that map headers to alias-qualified column names.
 */
#region Loading files template
using System;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Class;
using Draberix.Solus.Entity;
using System.Data.SqlClient;
using Draberix.Data;
using Draberix.Data.Entity;
using Draberix.Help;
#endregion
namespace Draberix.Solus
{
    public partial class frmAlteracaoLote : Form
    {
		#region Methods
		#region Events
		#region FaltaPreencher
		/// <summary>
		/// Returns true when something is missing, which is the reverse of a "valid" flag, so
		/// callers must treat true as a reason to stop. An option that is not ticked is never
		/// reported, whatever its controls hold. Example: cbGrupo is ticked and lblDescGrupo is
		/// empty, everything else is fine. Then falta is "- Grupo\n", msg gets the header plus that
		/// line, the tab switches, a message is shown, and the method returns true.
		/// </summary>
		private bool FaltaPreencher()
		{
			string falta = "";

			// For these lookup-style fields the description label is tested, not the code box. A
			// field counts as filled only once its label has text, so a code typed into
			// txtCodGrupo with an empty lblDescGrupo is still reported as missing.
			bool faltaGenero = cbGenero.Checked ? (string.IsNullOrEmpty(lblDescrGenero.Text) ? true : false) : false;
			bool faltaGrupo = cbGrupo.Checked ? (string.IsNullOrEmpty(lblDescGrupo.Text) ? true : false) : false;
			bool faltaSubGrupo = cbSubGrupo.Checked ? (string.IsNullOrEmpty(lblDescSubGrupo.Text) ? true : false) : false;
			bool faltaUnidade = cbUnidade.Checked ? (string.IsNullOrEmpty(lblDescUnidade.Text) ? true : false) : false;
			bool faltaUndCompra = cbUndCompra.Checked ? (string.IsNullOrEmpty(lblDescUndCompra.Text) ? true : false) : false;
			bool faltaTipoProduto = cbTipoProduto.Checked ? (string.IsNullOrEmpty(lblDescTipoProduto.Text) ? true : false) : false;
			bool faltaSetorBalanca = cbBalancaSetor.Checked ? (string.IsNullOrEmpty(lblDescSetorBalanca.Text) ? true : false) : false;
			bool faltaFamilia = cbFamilia.Checked ? (string.IsNullOrEmpty(lblDescFamilia.Text) ? true : false) : false;
			bool faltaAliqNF = cbAliqNf.Checked ? (string.IsNullOrEmpty(lblDescAliqNF.Text) ? true : false) : false;
			bool faltaAliquota = cbAliq.Checked ? (string.IsNullOrEmpty(lblDescAliq.Text) ? true : false) : false;
			bool faltaIPI = cbIPI.Checked ? (string.IsNullOrEmpty(lblDescIPI.Text) ? true : false) : false;
			bool faltaTributacao = cbTributacao.Checked ? (string.IsNullOrEmpty(lblDescTributacao.Text) ? true : false) : false;
			bool faltaTributacaoSimplesNacional = cbTributacaoSimplesNacional.Checked ? (string.IsNullOrEmpty(lblDescTributacaoSimplesNacional.Text) ? true : false) : false;
			bool faltaAliquotaECF = cbAliquotaECF.Checked ? (string.IsNullOrEmpty(lblAliquotaECF.Text) ? true : false) : false;
			bool faltaNCM = chkCodNcm.Checked ? (string.IsNullOrEmpty(lblDescricaoNCM.Text) ? true : false) : false;
			bool faltaImpRemota = chkImpRemota.Checked ? (string.IsNullOrEmpty(lblImpRemota.Text) ? true : false) : false;

			// Concatenating null to a string leaves it unchanged, so only missing fields add a
			// line. The message lists them in the order of these statements.
			falta += faltaGenero ? "- Gênero\n" : null;
			falta += faltaGrupo ? "- Grupo\n" : null;
			falta += faltaSubGrupo ? "- SubGrupo\n" : null;
			falta += faltaUnidade ? "- Unidade\n" : null;
			falta += faltaUndCompra ? "- Und. Compra\n" : null;
			falta += faltaTipoProduto ? "- Tipo Produto\n" : null;
			falta += faltaSetorBalanca ? "- Setor Balança\n" : null;
			falta += faltaFamilia ? "- Família\n" : null;
			falta += faltaAliqNF ? "- Aliq. NF\n" : null;
			falta += faltaAliquota ? "- Alíquota\n" : null;
			falta += faltaIPI ? "- IPI\n" : null;
			falta += faltaTributacao ? "- Tributação\n" : null;
			falta += faltaTributacaoSimplesNacional ? "- Tributação (Simples Nacional)\n" : null;
			falta += faltaAliquotaECF ? "- Alíq. ECF\n" : null;
			falta += faltaNCM ? "- Código NCM\n" : null;
			falta += faltaImpRemota ? "- Impressora remota simples\n" : null;

			// These fields are tested on their text boxes directly. Any non-empty text passes,
			// including spaces, because IsNullOrEmpty does not reject whitespace.
			bool faltaCorredor = cbCorredor.Checked ? string.IsNullOrEmpty(txtCorredor.Text) : false;
			bool faltaExcNcm = chkExcNcm.Checked ? string.IsNullOrEmpty(txtExcNcm.Text) : false;
			bool faltaPercMVA = cbSubTribMVA.Checked ? string.IsNullOrEmpty(txtPercMVA.Text) : false;
			bool faltaPercRedBCST = cbRedBCST.Checked ? string.IsNullOrEmpty(txtPercRedBCST.Text) : false;
			bool faltaPercRedBCIcms = cbRedBCIcms.Checked ? string.IsNullOrEmpty(txtPercRedBCIcms.Text) : false;
			bool faltaCreditoICMS = cbCreditoIcms.Checked ? string.IsNullOrEmpty(txtCreditoIcms.Text) : false;
			bool faltaPercSubTribNF = cbSubTribNF.Checked ? string.IsNullOrEmpty(txtPercSubTribNF.Text) : false;
			bool faltaMargParam = cbMargemParam.Checked ? string.IsNullOrEmpty(txtMargemParam.Text) : false;
			bool faltaMargBruta = cbMargemBruta.Checked ? string.IsNullOrEmpty(txtMargemBruta.Text) : false;
			bool faltaCFOP = cbCFOP.Checked ? string.IsNullOrEmpty(txtCFOP.Text) : false;
			bool faltaCFOPEntrada = chkCfopEntrada.Checked ? string.IsNullOrEmpty(txtCfopEntrada.Text) : false;
			bool faltaTipoSubtrib = cbTipoSubtrib.Checked ? string.IsNullOrEmpty(txtTipoSubTrib.Text) : false;
			bool faltaCodGrupoFiscal = cbCodGrupoFiscal.Checked ? string.IsNullOrEmpty(txtGrupoFiscal.Text) : false;
			bool faltaComissao = chkComissao.Checked ? string.IsNullOrEmpty(txtComissao.Text) : false;

			// The lines here are appended in a different order from the flags above. Reduction of
			// the ST base comes first and Corredor fourth, so the message order follows this
			// block, not the one above.
			falta += faltaPercRedBCST ? "- Redução da BC da Substituição Tributária\n" : null;
			falta += faltaPercRedBCIcms ? "- Redução da BC\n" : null;
			falta += faltaCreditoICMS ? "- Credito de ICMS\n" : null;
			falta += faltaCorredor ? "- Corredor\n" : null;
			falta += faltaExcNcm ? "- Exceção NCM\n" : null;
			falta += faltaPercMVA ? "- Substituição Tributária\n" : null;
			falta += faltaPercSubTribNF ? "- Substituição Tributária NF\n" : null;
			falta += faltaMargParam ? "- Margem Parâmetro\n" : null;
			falta += faltaMargBruta ? "- Margem Bruta\n" : null;
			falta += faltaCFOP ? "- CFOP de Venda\n" : null;
			falta += faltaCFOPEntrada ? "- CFOP de Compra\n" : null;
			falta += faltaTipoSubtrib ? "- Tipo de Substituição Tributária\n" : null;
			falta += faltaCodGrupoFiscal ? "- Grupo Fiscal\n" : null;
			falta += faltaComissao ? "- Comissão\n" : null;

			// PIS fields are tested on their description labels, except the two percentage boxes,
			// which are tested on their text. After LimparControlesDados those boxes hold "0,00",
			// so they are not empty and are not reported.
			bool faltaCstPisCodVenda = chkCstPisVenda.Checked ? string.IsNullOrEmpty(lblCstPisDescricaoVenda.Text) : false;
			bool faltaCstPisCodCompra = chkCstPisCompra.Checked ? string.IsNullOrEmpty(lblCstPisDescricaoCompra.Text) : false;
			bool faltaTipoPis = cbTipoPis.Checked ? string.IsNullOrEmpty(lblDescTipoPis.Text) : false;
			bool faltaCodBasCalCredPis = chkBaseCalcCredPis.Checked ? string.IsNullOrEmpty(lblDescBaseCalcCredPis.Text) : false;
			bool faltaCodTipoCredPis = chkTipoCredApurPis.Checked ? string.IsNullOrEmpty(lblDescTipoCredApurPis.Text) : false;
			bool faltaCodNatPis = chkNaturezaReceitaPis.Checked ? string.IsNullOrEmpty(lblDescNaturezaReceitaPis.Text) : false;
			bool faltaPercPis = chkPercPis.Checked ? string.IsNullOrEmpty(txtPercPis.Text) : false;
			bool faltaPercCompraPis = chkPercPisCompra.Checked ? string.IsNullOrEmpty(txtPercPisCompra.Text) : false;

			falta += faltaCstPisCodVenda ? "- CST de Venda de PIS\n" : null;
			falta += faltaCstPisCodCompra ? "- CST de Compra de PIS\n" : null;
			falta += faltaTipoPis ? "- Tipo PIS\n" : null;
			falta += faltaCodBasCalCredPis ? "- Base Cálculo Crédito de PIS\n" : null;
			falta += faltaCodTipoCredPis ? "- Tipo de Crédito de PIS\n" : null;
			falta += faltaCodNatPis ? "- Natureza da Receita de PIS\n" : null;
			falta += faltaPercPis ? "- Alíquota de Venda de PIS\n" : null;
			falta += faltaPercCompraPis ? "- Alíquota de Compra de PIS\n" : null;

			// COFINS fields follow the same pattern as the PIS block: labels for coded fields and
			// text boxes for the two percentages.
			bool faltaCstCofinsCodVenda = chkCstCofinsVenda.Checked ? string.IsNullOrEmpty(lblCstCofinsDescricaoVenda.Text) : false;
			bool faltaCstCofinsCodCompra = chkCstCofinsCompra.Checked ? string.IsNullOrEmpty(lblCstCofinsDescricaoCompra.Text) : false;
			bool faltaTipoCofins = cbTipoCofins.Checked ? string.IsNullOrEmpty(lblDescTipoCofins.Text) : false;
			bool faltaCodBasCalCredCofins = chkBaseCalcCredCofins.Checked ? string.IsNullOrEmpty(lblDescBaseCalcCredCofins.Text) : false;
			bool faltaCodTipoCredCofins = chkTipoCredApurCofins.Checked ? string.IsNullOrEmpty(lblDescTipoCredApurCofins.Text) : false;
			bool faltaCodNatCofins = chkNaturezaReceitaCofins.Checked ? string.IsNullOrEmpty(lblDescNaturezaReceitaCofins.Text) : false;
			bool faltaPercCofins = chkPercCofins.Checked ? string.IsNullOrEmpty(txtPercCofins.Text) : false;
			bool faltaPercCompraCofins = chkPercCofinsCompra.Checked ? string.IsNullOrEmpty(txtPercCofinsCompra.Text) : false;

			falta += faltaCstCofinsCodVenda ? "- CST de Venda de COFINS\n" : null;
			falta += faltaCstCofinsCodCompra ? "- CST de Compra de COFINS\n" : null;
			falta += faltaTipoCofins ? "- Tipo COFINS\n" : null;
			falta += faltaCodBasCalCredCofins ? "- Base Cálculo Crédito de COFINS\n" : null;
			falta += faltaCodTipoCredCofins ? "- Tipo de Crédito de COFINS\n" : null;
			falta += faltaCodNatCofins ? "- Natureza da Receita de COFINS\n" : null;
			falta += faltaPercCofins ? "- Alíquota de Venda de COFINS\n" : null;
			falta += faltaPercCompraCofins ? "- Alíquota de Compra de COFINS\n" : null;

			string faltaCredPisCofins = "";

			// When apuraCredPisCofinsEmpresa is true, the PIS and COFINS credit base ids must be
			// equal as exact strings. This holds whether or not their check boxes are ticked. "01"
			// against "1" counts as different, while two empty boxes count as equal and pass.
			if (apuraCredPisCofinsEmpresa)
			{
				faltaCredPisCofins += txtIdBaseCalcCredPis.Text.Equals(txtIdBaseCalcCredCofins.Text) ? "" : "- A Base Cálculo Crédito Cofins tem que ser \n igual a Base Cálculo Crédito Pis.\n";
			}

			// The required-field section and the mismatch section are combined into one message,
			// with the mismatch text after the list when both apply.
			string msg = "";

			if (!string.IsNullOrEmpty(falta))
			{
				msg += "Os seguintes campos são de preenchimento obrigatório:\n" + falta;
			}

			if (!string.IsNullOrEmpty(faltaCredPisCofins))
			{
				msg += "Erro de preenchimento: \n" + faltaCredPisCofins;
			}

			if (!string.IsNullOrEmpty(msg))
			{
				// Switches to tbDados before showing the message, so the user lands on the tab
				// that holds the reported fields.
				tcAlteracaoLote.SelectedTab = tbDados;
				Msg.Information(msg + "\n Favor Verificar!");
			}

			// A non-empty message is the only thing that decides the result. For example, a
			// PIS/COFINS base mismatch alone, with no missing fields, still returns true.
			return !string.IsNullOrEmpty(msg);
		}
		#endregion
		#region LimparControlesDados
		/// <summary>
		/// Limpa os controles da aba Dados
		/// </summary>
		private void LimparControlesDados()
		{
			// Unticking these boxes means FaltaPreencher will not check their fields until the
			// user ticks them again.
			cbGenero.Checked = false;
			cbGrupo.Checked = false;
			cbSubGrupo.Checked = false;
			cbUnidade.Checked = false;
			cbUndCompra.Checked = false;
			cbTipoProduto.Checked = false;
			cbBalancaSetor.Checked = false;
			cbFamilia.Checked = false;
			cbAliqNf.Checked = false;
			cbAliq.Checked = false;
			cbIPI.Checked = false;
			cbTributacao.Checked = false;
			cbTributacaoSimplesNacional.Checked = false;
			cbTipoCofins.Checked = false;
			cbTipoPis.Checked = false;
			chkCodNcm.Checked = false;
			cbCorredor.Checked = false;
			cbCFOP.Checked = false;

			// These three-state boxes are set to Indeterminate rather than unchecked, so neither
			// the checked nor the unchecked value is preselected after a reset.
			cbPesavel.CheckState = CheckState.Indeterminate;
			cbServico.CheckState = CheckState.Indeterminate;
			cbSeparaUnidades.CheckState = CheckState.Indeterminate;
			cbImprimirEtiq.CheckState = CheckState.Indeterminate;
			cbCombustivel.CheckState = CheckState.Indeterminate;
			cbPegarPeso.CheckState = CheckState.Indeterminate;
			chkDifereICMS.CheckState = CheckState.Indeterminate;
			cbCelular.CheckState = CheckState.Indeterminate;
			cbInativo.CheckState = CheckState.Indeterminate;
			cbProdAux.CheckState = CheckState.Indeterminate;
			cbGeraProdAux.CheckState = CheckState.Indeterminate;
			cbUtilizaPDA.CheckState = CheckState.Indeterminate;
			cbPublicaWeb.CheckState = CheckState.Indeterminate;
			cbVitrine.CheckState = CheckState.Indeterminate;

			// Empties the code boxes of the lookup fields whose boxes were unticked above, plus
			// the Corredor and CFOP text boxes.
			this.txtCodGenero.Text = "";
			this.txtCodGrupo.Text = "";
			this.txtCodSubGrupo.Text = "";
			this.txtCodUnidade.Text = "";
			this.txtCodUndCompra.Text = "";
			this.txtCodTipoProduto.Text = "";
			this.txtCodSetorBalanca.Text = "";
			this.txtCodFamilia.Text = "";
			this.txtCodAliqNF.Text = "";
			this.txtCodAliq.Text = "";
			this.txtIPI.Text = "";
			this.txtCodTributacao.Text = "";
			this.txtCodTributacaoSimplesNacional.Text = "";
			this.txtCodTipoCofins.Text = "";
			this.txtCodTipoPis.Text = "";
			this.txtCodNCM.Text = "";
			this.txtCorredor.Clear();
			this.txtCFOP.Clear();

			//DADOS FISCAIS
			this.txtMargemParam.AsDecimal = 0M;
			// The ECF aliquot code is emptied and cbAliquotaECF unticked. cbPedeNRSerie and
			// cbPedeReceita go back to Indeterminate like the other three-state boxes.
			this.txtCodAliquotaECF.Text = "";
			cbAliquotaECF.Checked = false;
			cbPedeNRSerie.CheckState = CheckState.Indeterminate;
			cbPedeReceita.CheckState = CheckState.Indeterminate;

			// Tax options are unticked and their text boxes emptied. If one is ticked again
			// without input, FaltaPreencher reports it, because the empty-text test now fails.
			cbSubTribMVA.Checked = false;
			cbRedBCIcms.Checked = false;
			cbCreditoIcms.Checked = false;
			cbRedBCST.Checked = false;
			this.txtPercMVA.Text = "";
			this.txtPercSubTribNF.Text = "";
			cbTipoSubtrib.Checked = false;
			this.txtTipoSubTrib.Text = "";
			cbCodGrupoFiscal.Checked = false;
			this.txtGrupoFiscal.Text = "";
			chkComissao.Checked = false;
			this.txtComissao.Text = "";
			// txtCodCest is emptied here, although no check box for it is reset or tested in this
			// file.
			this.txtCodCest.Text = "";


			//DADOS CONTÁBEIS
			//PIS
			chkCstPisVenda.Checked = false;
			// For each PIS entry the box, the code and the description label are cleared together.
			// This matters because FaltaPreencher tests the label, which must start empty.
			this.txtCstPisCodVenda.Text = "";
			this.lblCstPisDescricaoVenda.Text = "";
			chkCstPisCompra.Checked = false;
			this.txtCstPisCodCompra.Text = "";
			this.lblCstPisDescricaoCompra.Text = "";

			//COFINS
			chkCstCofinsVenda.Checked = false;
			this.txtCstCofinsCodVenda.Text = "";
			this.lblCstCofinsDescricaoVenda.Text = "";
			chkCstCofinsCompra.Checked = false;
			this.txtCstCofinsCodCompra.Text = "";
			this.lblCstCofinsDescricaoCompra.Text = "";


			// Emptying both credit base ids, for PIS here and for COFINS below, makes them equal.
			// The equality check in FaltaPreencher therefore passes right after a reset.
			chkBaseCalcCredPis.Checked = false;
			this.txtIdBaseCalcCredPis.Text = "";
			this.lblDescBaseCalcCredPis.Text = "";

			chkTipoCredApurPis.Checked = false;
			this.txtIdTipoCredApurPis.Text = "";
			this.lblDescTipoCredApurPis.Text = "";

			chkNaturezaReceitaPis.Checked = false;
			this.txtIdNaturezaReceitaPis.Text = "";
			this.lblDescNaturezaReceitaPis.Text = "";

			chkBaseCalcCredCofins.Checked = false;
			this.txtIdBaseCalcCredCofins.Text = "";
			this.lblDescBaseCalcCredCofins.Text = "";

			chkTipoCredApurCofins.Checked = false;
			this.txtIdTipoCredApurCofins.Text = "";
			this.lblDescTipoCredApurCofins.Text = "";

			chkNaturezaReceitaCofins.Checked = false;
			this.txtIdNaturezaReceitaCofins.Text = "";
			this.lblDescNaturezaReceitaCofins.Text = "";

			chkPercPis.Checked = false;
			// Percentages are reset to the text "0,00", with a comma as decimal separator, instead
			// of being emptied. Re-ticking chkPercPis therefore does not trigger the missing-field
			// message until the user clears the box.
			this.txtPercPis.Text = "0,00";
			chkPercPisCompra.Checked = false;
			this.txtPercPisCompra.Text = "0,00";

			chkPercCofins.Checked = false;
			this.txtPercCofins.Text = "0,00";
			chkPercCofinsCompra.Checked = false;
			this.txtPercCofinsCompra.Text = "0,00";

			// The NCM exception and the purchase CFOP are reset like the other text-box fields, so
			// ticking either again with no text makes FaltaPreencher report it.
			chkExcNcm.Checked = false;
			this.txtExcNcm.Text = "";
			chkCfopEntrada.Checked = false;
			this.txtCfopEntrada.Text = "";
		}
		#endregion
		#region InicializaListaProdutos
		/// <summary>
		/// Calls Clear on lstProdutos and then adds each column. The arguments are a header text, a
		/// column name in alias.COLUMN form, a width, a format string (empty here) and an
		/// alignment.
		/// </summary>
		private void InicializaListaProdutos()
		{
			lstProdutos.Clear();

			// The alias prefixes seen in these columns are P for product fields and G, GP, SGP,
			// TP, SB, FM, ALNF, ALECF, CL, TR, TC and TPIS for described lookups. Each name must
			// match what the list's data source supplies.
			lstProdutos.AddColumn("Cod. Barra", "P.CODBARRA", 120, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Descrição", "P.DESCRICAO", 300, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Gênero", "G.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Grupo", "GP.GRUPO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("SubGrupo", "SGP.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Unidade", "P.UNIDADE", 80, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Und. Compra", "P.UNDCOMPRA", 80, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Tipo Produto", "TP.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Setor Balança", "SB.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Família", "FM.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Aliq. NF", "ALNF.DESCRCAD", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Aliquota", "ALECF.CODALIQ", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("IPI", "CL.CLASSIFICACAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Tributação", "TR.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Tipo Cofins", "TC.DESCRICAO", 180, "", HorizontalAlignment.Left);
			lstProdutos.AddColumn("Tipo Pis", "TPIS.DESCRICAO", 180, "", HorizontalAlignment.Left);
			// The flag columns are narrower, at 80, and centred. Unlike the other columns, they
			// sit close to the three-state boxes reset in LimparControlesDados.
			lstProdutos.AddColumn("Pesável", "P.PESAVEL", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Serviço", "P.ISS", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Impr. Etiq.", "P.IMPRIME", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Combustível", "P.COMBUSTIVEL", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Pegar Peso", "P.PEGAR_PESO", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Celular", "P.CELULAR", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Inativo", "P.INATIVO", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Prod. Aux.", "P.PRODAUX", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Util. PDA", "P.USAPDA", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Publ. Web", "P.PUBLICAWEB", 80, "", HorizontalAlignment.Center);
			lstProdutos.AddColumn("Vitrine Web", "P.DESTAQUEVITRINE", 80, "", HorizontalAlignment.Center);
			// The margin column is right-aligned and gets its format from RetMascara, called with
			// the quantity digits setting, so the decimals shown follow
			// Global.Dados.par.Geral.DigitsQtde.
			lstProdutos.AddColumn("Margem Param.", "P.MARGPARAM", 120, RetMascara(Global.Dados.par.Geral.DigitsQtde), HorizontalAlignment.Right);
			// The last two columns use the shorter AddColumn call, with no format string or
			// alignment given.
			lstProdutos.AddColumn("Corredor", "P.CORREDOR", 60);
			lstProdutos.AddColumn("CFOP", "P.CODCFOP", 60);
		}
		#endregion
		#endregion
		#endregion
    }
}
