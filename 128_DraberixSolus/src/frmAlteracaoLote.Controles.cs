/*
 * Runs the batch product-change form: the user builds a list of products with the product search,
 * ticks the checkboxes for the fields to change, and fills in codes that are looked up when each
 * field loses focus. Every checkbox toggle goes through HabilitaControles. It enables the matching
 * input and search button, and keeps the genre, group and subgroup boxes in a fixed hierarchy.
 * Load sets decimal places and reads the company's PIS/COFINS flags from codEmpresa, so that field
 * must be set before the form is shown. The text of each item in lstProdutos is a barcode, and
 * enviarLoteEtiq uses those barcodes to flag the whole list for label printing. Adding or removing
 * products also locks or unlocks the inactive-products filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Draberix.Database;
using Draberix.Class;
using Draberix.Report;
using Draberix.Solus.Enums;

namespace Draberix.Solus
{
    public partial class frmAlteracaoLote : Form
    {

        #region "Variáveis"
        private string OrderBy = string.Empty;
        private bool Gravou = false;
        private List<int> cst = new List<int>() { 4, 5, 6, 7, 8, 9 };
        /// <summary>
        /// Filled in Load from the company given by codEmpresa, just before
        /// HabilitaControlesPisCofins runs.
        /// </summary>
        private bool apuraCredPisCofinsEmpresa;
        private bool apuraPisCofins;
        /// <summary>
        /// Holds the last nonzero sales PIS CST the user left in txtCstPisCodVenda. Leaving the
        /// field with 0 clears the revenue-nature fields but keeps this value.
        /// </summary>
        private int ultimoCstPisVenda = 0;
        private int ultimoCstCofinsVenda = 0;
        /// <summary>
        /// Company code read by Load to query Empresa for the PIS/COFINS settings. Changing it
        /// after the form has loaded does not refresh those flags.
        /// </summary>
        public int codEmpresa = 0;
        #endregion

        #region "Construtor"
        public frmAlteracaoLote(int codEmpresa)
        {
            InitializeComponent();
            InicializaListaProdutos();
            // Stored before the form is shown, so it is in place when Load reads it.
            this.codEmpresa = codEmpresa;
        }
        #endregion

        #region "Métodos"

        /// <summary>
        /// Maps one checkbox to the controls it unlocks: the Enabled state of its input, and of the
        /// search button where there is one, follows the box's Checked value, and focus moves to
        /// the input. A checkbox not listed in the chain falls through every branch and changes
        /// nothing. Some branches also force related checkboxes: the sales CST boxes and the genre,
        /// group and subgroup hierarchy.
        /// </summary>
        private void HabilitaControles(CheckBox check)
        {
            // Control does not override Equals, so each test compares references and matches only
            // the exact checkbox instance.
            if (check.Equals(chkBaseCalcCredCofins))
            {
                txtIdBaseCalcCredCofins.Enabled = check.Checked;
                btnBaseCalcCredCofins.Enabled = check.Checked;
                // CanFocus is false for a disabled control. When the box is unchecked, the input
                // has just been disabled, so focus stays where it is. Only a check moves the
                // cursor into the field.
                if (txtIdBaseCalcCredCofins.CanFocus) txtIdBaseCalcCredCofins.Focus();
            }
            else if (check.Equals(chkBaseCalcCredPis))
            {
                txtIdBaseCalcCredPis.Enabled = check.Checked;
                btnBaseCalcCredPis.Enabled = check.Checked;
                if (txtIdBaseCalcCredPis.CanFocus) txtIdBaseCalcCredPis.Focus();
            }
            else if (check.Equals(chkCfopEntrada))
            {
                txtCfopEntrada.Enabled = check.Checked;
                if (txtCfopEntrada.CanFocus) txtCfopEntrada.Focus();
            }
            else if (check.Equals(chkCodNcm))
            {
                txtCodNCM.Enabled = check.Checked;
                btnPesquisaNCM.Enabled = check.Checked;
                if (txtCodNCM.CanFocus) txtCodNCM.Focus();
            }
            else if (check.Equals(chkCstCofinsCompra))
            {
                txtCstCofinsCodCompra.Enabled = check.Checked;
                btnPesqCstCofinsCompra.Enabled = check.Checked;
                if (txtCstCofinsCodCompra.CanFocus) txtCstCofinsCodCompra.Focus();
            }
            else if (check.Equals(chkCstCofinsVenda))
            {
                txtCstCofinsCodVenda.Enabled = check.Checked;
                btnPesqCstCofinsVenda.Enabled = check.Checked;
                // Turning off the sales COFINS CST also unchecks and disables the revenue-nature
                // box that depends on it. Checking it again does not re-enable that box here.
                if (!check.Checked)
                {
                    chkNaturezaReceitaCofins.Checked = false;
                    chkNaturezaReceitaCofins.Enabled = false;
                }
                if (txtCstCofinsCodVenda.CanFocus) txtCstCofinsCodVenda.Focus();
            }
            else if (check.Equals(chkCstPisCompra))
            {
                txtCstPisCodCompra.Enabled = check.Checked;
                btnPesqCstPisCompra.Enabled = check.Checked;
                if (txtCstPisCodCompra.CanFocus) txtCstPisCodCompra.Focus();
            }
            else if (check.Equals(chkCstPisVenda))
            {
                txtCstPisCodVenda.Enabled = check.Checked;
                btnPesqCstPisVenda.Enabled = check.Checked;
                // Same rule for PIS: with no sales CST selected, the PIS revenue nature is
                // unchecked and locked.
                if (!check.Checked)
                {
                    chkNaturezaReceitaPis.Checked = false;
                    chkNaturezaReceitaPis.Enabled = false;
                }
                if (txtCstPisCodVenda.CanFocus) txtCstPisCodVenda.Focus();
            }
            else if (check.Equals(chkExcNcm))
            {
                txtExcNcm.Enabled = check.Checked;
                if (txtExcNcm.CanFocus) txtExcNcm.Focus();
            }
            else if (check.Equals(chkNaturezaReceitaCofins))
            {
                txtIdNaturezaReceitaCofins.Enabled = check.Checked;
                btnNaturezaReceitaCofins.Enabled = check.Checked;
                if (txtIdNaturezaReceitaCofins.CanFocus) txtIdNaturezaReceitaCofins.Focus();
            }
            else if (check.Equals(chkNaturezaReceitaPis))
            {
                txtIdNaturezaReceitaPis.Enabled = check.Checked;
                btnNaturezaReceitaPis.Enabled = check.Checked;
                if (txtIdNaturezaReceitaPis.CanFocus) txtIdNaturezaReceitaPis.Focus();
            }
            else if (check.Equals(chkPercCofins))
            {
                txtPercCofins.Enabled = check.Checked;
                if (txtPercCofins.CanFocus) txtPercCofins.Focus();
            }
            else if (check.Equals(chkPercCofinsCompra))
            {
                txtPercCofinsCompra.Enabled = check.Checked;
                if (txtPercCofinsCompra.CanFocus) txtPercCofinsCompra.Focus();
            }
            else if (check.Equals(chkPercPis))
            {
                txtPercPis.Enabled = check.Checked;
                if (txtPercPis.CanFocus) txtPercPis.Focus();
            }
            else if (check.Equals(chkPercPisCompra))
            {
                txtPercPisCompra.Enabled = check.Checked;
                if (txtPercPisCompra.CanFocus) txtPercPisCompra.Focus();
            }
            else if (check.Equals(chkTipoCredApurCofins))
            {
                txtIdTipoCredApurCofins.Enabled = check.Checked;
                btnTipoCredApurCofins.Enabled = check.Checked;
                if (txtIdTipoCredApurCofins.CanFocus) txtIdTipoCredApurCofins.Focus();
            }
            else if (check.Equals(chkTipoCredApurPis))
            {
                txtIdTipoCredApurPis.Enabled = check.Checked;
                btnTipoCredApurPis.Enabled = check.Checked;
                if (txtIdTipoCredApurPis.CanFocus) txtIdTipoCredApurPis.Focus();
            }
            else if (check.Equals(cbAliq))
            {
                txtCodAliq.Enabled = check.Checked;
                btnPesqAliq.Enabled = check.Checked;
                if (txtCodAliq.CanFocus) txtCodAliq.Focus();
            }
            else if (check.Equals(cbAliqNf))
            {
                txtCodAliqNF.Enabled = check.Checked;
                btnPesqAliqNF.Enabled = check.Checked;
                if (txtCodAliqNF.CanFocus) txtCodAliqNF.Focus();
            }
            else if (check.Equals(cbAliquotaECF))
            {
                txtCodAliquotaECF.Enabled = check.Checked;
                btnAliquotaECF.Enabled = check.Checked;
                if (txtCodAliquotaECF.CanFocus) txtCodAliquotaECF.Focus();
            }
            else if (check.Equals(cbBalancaSetor))
            {
                txtCodSetorBalanca.Enabled = check.Checked;
                btnPesqSetorBalanca.Enabled = check.Checked;
                if (txtCodSetorBalanca.CanFocus) txtCodSetorBalanca.Focus();
            }
            else if (check.Equals(cbCFOP))
            {
                txtCFOP.Enabled = check.Checked;
                if (txtCFOP.CanFocus) txtCFOP.Focus();
            }
            else if (check.Equals(cbCodGrupoFiscal))
            {
                txtGrupoFiscal.Enabled = check.Checked;
                if (txtGrupoFiscal.CanFocus) txtGrupoFiscal.Focus();
            }
            else if (check.Equals(chkComissao))
            {
                txtComissao.Enabled = check.Checked;
                if (txtComissao.CanFocus) txtComissao.Focus();
            }
            else if (check.Equals(cbCorredor))
            {
                txtCorredor.Enabled = check.Checked;
                if (txtCorredor.CanFocus) txtCorredor.Focus();
            }
            else if (check.Equals(cbFamilia))
            {
                txtCodFamilia.Enabled = check.Checked;
                btnPesqFamilia.Enabled = check.Checked;
                if (txtCodFamilia.CanFocus) txtCodFamilia.Focus();
            }
            else if (check.Equals(cbGenero))
            {
                txtCodGenero.Enabled = check.Checked;
                btnPesqGenero.Enabled = check.Checked;

                // Genre is the top of the hierarchy. Unchecking it clears group and subgroup, and
                // disables their inputs and buttons directly as well as through their Checked
                // values.
                if (!check.Checked)
                {
                    cbGrupo.Checked = false;
                    txtCodGrupo.Enabled = false;
                    btnPesqGrupo.Enabled = false;

                    cbSubGrupo.Checked = false;
                    txtCodSubGrupo.Enabled = false;
                    btnPesqSubGrupo.Enabled = false;
                }

                if (txtCodGenero.CanFocus) txtCodGenero.Focus();
            }
            else if (check.Equals(cbGrupo))
            {
                // Group needs genre: checking group forces genre on. Unchecking group forces
                // subgroup off, while genre keeps its state.
                if (check.Checked)
                {
                    cbGenero.Checked = true;
                    txtCodGenero.Enabled = true;
                    btnPesqGenero.Enabled = true;
                }
                else
                {
                    cbSubGrupo.Checked = false;
                    txtCodSubGrupo.Enabled = false;
                    btnPesqSubGrupo.Enabled = false;
                }

                txtCodGrupo.Enabled = check.Checked;
                btnPesqGrupo.Enabled = check.Checked;
                if (txtCodGrupo.CanFocus) txtCodGrupo.Focus();
            }
            else if (check.Equals(cbIPI))
            {
                txtIPI.Enabled = check.Checked;
                btnPesqIPI.Enabled = check.Checked;
                if (txtIPI.CanFocus) txtIPI.Focus();
            }
            else if (check.Equals(cbMargemParam))
            {
                txtMargemParam.Enabled = check.Checked;
                if (txtMargemParam.CanFocus) txtMargemParam.Focus();
            }
            else if (check.Equals(cbMargemBruta))
            {
                txtMargemBruta.Enabled = check.Checked;
                if (txtMargemBruta.CanFocus) txtMargemBruta.Focus();
            }
            else if (check.Equals(cbSubGrupo))
            {
                txtCodSubGrupo.Enabled = check.Checked;
                btnPesqSubGrupo.Enabled = check.Checked;

                // Subgroup needs the whole chain. Checking it forces both group and genre on, but
                // unchecking it leaves them as they are.
                if (check.Checked)
                {
                    cbGrupo.Checked = true;
                    txtCodGrupo.Enabled = true;
                    btnPesqGrupo.Enabled = true;

                    cbGenero.Checked = true;
                    txtCodGenero.Enabled = true;
                    btnPesqGenero.Enabled = true;
                }

                if (txtCodSubGrupo.CanFocus) txtCodSubGrupo.Focus();
            }
            else if (check.Equals(cbSubTribMVA))
            {
                txtPercMVA.Enabled = check.Checked;
                if (txtPercMVA.CanFocus) txtPercMVA.Focus();
            }
            else if (check.Equals(cbRedBCIcms))
            {
                txtPercRedBCIcms.Enabled = check.Checked;
                if (txtPercRedBCIcms.CanFocus) txtPercRedBCIcms.Focus();
            }
            else if (check.Equals(cbCreditoIcms))
            {
                txtCreditoIcms.Enabled = check.Checked;
                if (txtCreditoIcms.CanFocus) txtCreditoIcms.Focus();
            }
            else if (check.Equals(cbRedBCST))
            {
                txtPercRedBCST.Enabled = check.Checked;
                if (txtPercRedBCST.CanFocus) txtPercRedBCST.Focus();
            }
            else if (check.Equals(cbSubTribNF))
            {
                txtPercSubTribNF.Enabled = check.Checked;
                if (txtPercSubTribNF.CanFocus) txtPercSubTribNF.Focus();
            }
            else if (check.Equals(cbTipoCofins))
            {
                txtCodTipoCofins.Enabled = check.Checked;
                btnPesqTipoCofins.Enabled = check.Checked;
                if (txtCodTipoCofins.CanFocus) txtCodTipoCofins.Focus();
            }
            else if (check.Equals(cbTipoPis))
            {
                txtCodTipoPis.Enabled = check.Checked;
                btnPesqTipoPis.Enabled = check.Checked;
                if (txtCodTipoPis.CanFocus) txtCodTipoPis.Focus();
            }
            else if (check.Equals(cbTipoProduto))
            {
                txtCodTipoProduto.Enabled = check.Checked;
                btnPesqTipoProduto.Enabled = check.Checked;
                if (txtCodTipoProduto.CanFocus) txtCodTipoProduto.Focus();
            }
            else if (check.Equals(cbTipoSubtrib))
            {
                txtTipoSubTrib.Enabled = check.Checked;
                if (txtTipoSubTrib.CanFocus) txtTipoSubTrib.Focus();
            }
            else if (check.Equals(cbTributacao))
            {
                txtCodTributacao.Enabled = check.Checked;
                btnPesqTributacao.Enabled = check.Checked;
                if (txtCodTributacao.CanFocus) txtCodTributacao.Focus();
            }
            else if (check.Equals(cbTributacaoSimplesNacional))
            {
                txtCodTributacaoSimplesNacional.Enabled = check.Checked;
                btnPesqTributacaoSimplesNacional.Enabled = check.Checked;
                if (txtCodTributacaoSimplesNacional.CanFocus) txtCodTributacaoSimplesNacional.Focus();
            }
            else if (check.Equals(cbUndCompra))
            {
                txtCodUndCompra.Enabled = check.Checked;
                btnPesqUndCompra.Enabled = check.Checked;
                if (txtCodUndCompra.CanFocus) txtCodUndCompra.Focus();
            }
            else if (check.Equals(cbUnidade))
            {
                txtCodUnidade.Enabled = check.Checked;
                btnPesqUnidade.Enabled = check.Checked;
                if (txtCodUnidade.CanFocus) txtCodUnidade.Focus();
            }
            else if (check.Equals(chkImpRemota))
            {
                txtImpRemota.Enabled = check.Checked;
                btnImpRemota.Enabled = check.Checked;
                if (txtImpRemota.CanFocus) txtImpRemota.Focus();
            }
            else if (check.Equals(cbTaxaServico))
            {
                txtTaxaServico.Enabled = check.Checked;
                if (txtTaxaServico.CanFocus) txtTaxaServico.Focus();
            }
            else if (check.Equals(chkCodCest))
            {
                txtCodCest.Enabled = check.Checked;
                btnPesquisaCest.Enabled = check.Checked;
                if (txtCodCest.CanFocus) txtCodCest.Focus();
            }
            else if (check.Equals(chkFCP))
            {
                txtFCP.Enabled = check.Checked;
                if (txtFCP.CanFocus) txtFCP.Focus();
            }
            else if (check.Equals(chkFCPST))
            {
                txtFCPST.Enabled = check.Checked;
                if (txtFCPST.CanFocus) txtFCPST.Focus();
            }

        }

        /// <summary>Monta o formato de máscara numérica conforme a quantidade de casas decimais.</summary>
        /// <param name="value">Quantidade de dígitos</param>
        /// <returns>Retorna uma string contendo o formato informado para criar a máscara</returns>
        public static string RetMascara(int value)
        {
            // Builds a numeric format with value decimal places. For example, value 3 gives
            // "#,##0.000", while 0 or a negative value leaves "#,##0." with a bare trailing dot.
            string RetMask = "#,##0.";

            // The loop runs value times and adds one "0" per pass.
            for (int i = 0; i <= value - 1; i++)
            {
                RetMask += "0";
            }

            return RetMask;
        }

        public int ItensNaLista()
        {
            return lstProdutos.Items.Count;
        }

        private void enviarLoteEtiq()
        {
            try
            {
                // The buttons and tabs are locked while the UPDATE is built and sent, then
                // unlocked once a result message has been shown.
                this.btnConfirmar.Enabled = false;
                this.btnCancelar.Enabled = false;
                this.tcAlteracaoLote.Enabled = false;
                // Starts as null. In C#, null + "'" yields "'", so the first concatenation needs
                // no special case.
                string idsProdutos = null;
                for (int i = 0; i <= lstProdutos.Items.Count - 1; i++)
                {
                    // Each item's text is quoted and its single quotes are doubled. For example,
                    // items 789 and O'X give "'789','O''X',".
                    idsProdutos = idsProdutos + "'" + lstProdutos.Items[i].Text.Replace("'", "''") + "',";
                }

                // With an empty list, idsProdutos stays null, so no UPDATE runs and no message
                // appears. The controls are still re-enabled below.
                if (!string.IsNullOrEmpty(idsProdutos))
                {
                    // Removes the comma left by the last pass, so "'789','O''X'," becomes
                    // "'789','O''X'" inside the IN list.
                    if (idsProdutos.Length > 0 && idsProdutos.Substring(idsProdutos.Length - 1) == ",")
                        idsProdutos = idsProdutos.Substring(0, idsProdutos.Length - 1);

                    // Sets QTDEETIQ to 1 for each product whose CODBARRA is in the list, so the
                    // item text is used as the barcode. ToModify's boolean result chooses the
                    // message.
                    bool qtdeEtiq = Global.Dados.db.ToModify("UPDATE CDPRODUTOS SET QTDEETIQ = 1 WHERE CODBARRA IN (" + idsProdutos + ")");

                    if (qtdeEtiq)
                        Dialog.Msg.Information("Produtos enviados para impressão de etiqueta em lote.");
                    else
                        Dialog.Msg.Information("Erro ao enviar os produtos para impressão de etiqueta em lote.");
                }

                this.btnConfirmar.Enabled = true;
                this.btnCancelar.Enabled = true;
                this.tcAlteracaoLote.Enabled = true;
            }
            catch
            {

            }

        }

        #endregion

        #region "Metodos de Pesquisa"

        private void frmAlteracaoLote_Load(object sender, EventArgs e)
        {
            //Formatando as decimais dos campos
            txtMargemParam.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            // The parameter margin above uses the quantity-digit setting. This and the following
            // percentage fields all take the percentage-digit setting.
            txtPercPis.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercPisCompra.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercCofins.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercCofinsCompra.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtComissao.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtTaxaServico.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;

            // Both flags are read once per load for codEmpresa and are not refreshed while the
            // form stays open.
            apuraCredPisCofinsEmpresa = Empresa.ApuraCredPisCofins(ConvertValue.ToInt(codEmpresa));
            apuraPisCofins = Empresa.ApuraPisCofins(ConvertValue.ToInt(codEmpresa));

            // Runs after both flags are assigned, because it is called with the values just read.
            HabilitaControlesPisCofins();
        }

        private void txtCodGenero_Leave(object sender, EventArgs e)
        {
            // Leave handlers run a lookup only when the field holds a nonzero code. A 0 leaves the
            // description as it was.
            if (txtCodGenero.AsInt!= 0)
            {
                PesquisaGenero(txtCodGenero.AsInt);
            }
        }

        private void txtCodGrupo_Leave(object sender, EventArgs e)
        {
            if (txtCodGrupo.AsInt!= 0)
            {
                PesquisaGrupo(txtCodGrupo.AsInt);
            }
        }

        private void txtCodSubGrupo_Leave(object sender, EventArgs e)
        {
            if (txtCodSubGrupo.AsInt != 0)
            {
                PesquisaSubGrupo(txtCodSubGrupo.AsInt);
            }
        }

        private void txtCodUnidade_Leave(object sender, EventArgs e)
        {
            // Unit codes are text, so the check is on trimmed text, and the trimmed value is what
            // gets searched.
            if (!string.IsNullOrEmpty(txtCodUnidade.Text.Trim()))
            {
                PesquisaUnidade(txtCodUnidade.Text.Trim());
            }
        }

        private void txtCodUndCompra_Leave(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCodUndCompra.Text.Trim()))
            {
                PesquisaUnidadeCompra(txtCodUndCompra.Text.Trim());
            }
        }

        private void txtCodTipoProduto_Leave(object sender, EventArgs e)
        {
            if (txtCodTipoProduto.AsInt != 0)
            {
                PesquisaTipoProduto(txtCodTipoProduto.AsInt);
            }
        }

        private void txtCodSetorBalanca_Leave(object sender, EventArgs e)
        {
            if (txtCodSetorBalanca.AsInt != 0)
            {
                PesquisaSetorBalanca(txtCodSetorBalanca.AsInt);
            }
        }

        private void txtCodFamilia_Leave(object sender, EventArgs e)
        {
            if (txtCodFamilia.AsInt != 0)
            {
                PesquisaFamilia(txtCodFamilia.AsInt);
            }
        }

        private void txtCodAliqNF_Leave(object sender, EventArgs e)
        {
            if (txtCodAliqNF.AsInt != 0)
            {
                PesquisaAliqNf(txtCodAliqNF.AsInt);
            }
        }

        private void txtCodAliqEcf_Leave(object sender, EventArgs e)
        {
            // Reads txtCodAliq and calls PesquisaAliq, the pair that the cbAliq checkbox enables.
            if (txtCodAliq.AsInt != 0)
            {
                PesquisaAliq(txtCodAliq.AsInt);
            }
        }

        private void txtIPI_Leave(object sender, EventArgs e)
        {
            if (txtIPI.AsInt != 0)
            {
                PesquisaIPI(txtIPI.AsInt);
            }
        }

        private void txtCodTributacao_Leave(object sender, EventArgs e)
        {
            if (txtCodTributacao.AsInt != 0)
            {
                // Regular regime and Simples Nacional share PesquisaTributacao. Only the enum
                // argument differs from the Simples Nacional handler below.
                PesquisaTributacao(txtCodTributacao.AsInt, enmRegimeTributario.RegimeNormal);
            }
        }

        private void txtCodTipoCofins_Leave(object sender, EventArgs e)
        {
            if (txtCodTipoCofins.AsInt != 0)
            {
                PesquisaTipoCofins(txtCodTipoCofins.AsInt);
            }
        }

        private void txtCodTipoPis_Leave(object sender, EventArgs e)
        {
            if (txtCodTipoPis.AsInt != 0)
            {
                PesquisaTipoPis(txtCodTipoPis.AsInt);
            }
        }

        private void txtCodAliquotaECF_Leave(object sender, EventArgs e)
        {
            if (txtCodAliquotaECF.AsInt != 0)
            {
                PesquisaAliquotaECF(txtCodAliquotaECF.AsInt);
            }
        }

        private void txtCodNCM_Leave(object sender, EventArgs e)
        {
            // The nonzero test uses AsInt, but the lookup receives the field's raw Text rather
            // than the parsed number.
            if (txtCodNCM.AsInt != 0)
            {
                PesquisaNcm(txtCodNCM.Text);
            }
        }

        private void txtCodTributacaoSimplesNacional_Leave(object sender, EventArgs e)
        {
            if (txtCodTributacaoSimplesNacional.AsInt != 0)
            {
                PesquisaTributacao(txtCodTributacaoSimplesNacional.AsInt, enmRegimeTributario.SimplesNacional);
            }
        }

        private void txtCstPisCod_Leave(object sender, EventArgs e)
        {
            // A nonzero sales CST is searched as an exit (SAIDA) code and recorded in
            // ultimoCstPisVenda.
            if (txtCstPisCodVenda.AsInt != 0)
            {
                PesquisaCstPis(txtCstPisCodVenda.AsInt, enmProdutos.enmTipoES.SAIDA);
                ultimoCstPisVenda = txtCstPisCodVenda.AsInt;
            }
            else
            {
                // With a zero CST, the dependent revenue-nature selection is cleared: the box is
                // unchecked, and the id and description are emptied.
                chkNaturezaReceitaPis.Checked = false;
                txtIdNaturezaReceitaPis.Text = "";
                lblDescNaturezaReceitaPis.Text = "";
            }
        }

        private void txtCstCofinsCod_Leave(object sender, EventArgs e)
        {
            // Same flow for COFINS: a nonzero code is looked up as SAIDA and kept in
            // ultimoCstCofinsVenda, and zero clears the COFINS revenue nature.
            if (txtCstCofinsCodVenda.AsInt != 0)
            {
                PesquisaCstCofins(txtCstCofinsCodVenda.AsInt, enmProdutos.enmTipoES.SAIDA);
                ultimoCstCofinsVenda = txtCstCofinsCodVenda.AsInt;
            }
            else
            {
                chkNaturezaReceitaCofins.Checked = false;
                txtIdNaturezaReceitaCofins.Text = "";
                lblDescNaturezaReceitaCofins.Text = "";
            }
        }

        private void txtIdBaseCalcCredPis_Leave(object sender, EventArgs e)
        {
            // These id fields use > 0, so both zero and negative values skip the lookup and blank
            // the description label.
            if (txtIdBaseCalcCredPis.AsInt > 0)
            {
                // One method serves PIS and COFINS. The enmPesquisa value tells it which set of
                // controls to fill.
                PesquisaBaseCalcCred(txtIdBaseCalcCredPis.AsInt, enmProdutos.enmPesquisa.BASECALCCREDPIS);
            }
            else
            {
                lblDescBaseCalcCredPis.Text = "";
            }
        }

        private void txtIdTipoCredApurPis_Leave(object sender, EventArgs e)
        {
            if (txtIdTipoCredApurPis.AsInt > 0)
            {
                PesquisaTipoCredApurPer(txtIdTipoCredApurPis.AsInt, enmProdutos.enmPesquisa.TIPOCREDAPURPERIODOPIS);
            }
            else
            {
                lblDescTipoCredApurPis.Text = "";
            }
        }

        private void txtIdNaturezaReceitaPis_Leave(object sender, EventArgs e)
        {
            if (txtIdNaturezaReceitaPis.AsInt > 0)
            {
                PesquisaNatReceita(txtIdNaturezaReceitaPis.AsInt, enmProdutos.enmPesquisa.NATRECEITAPIS);
            }
            else
            {
                lblDescNaturezaReceitaPis.Text = "";
            }
        }

        private void txtIdBaseCalcCredCofins_Leave(object sender, EventArgs e)
        {
            if (txtIdBaseCalcCredCofins.AsInt > 0)
            {
                PesquisaBaseCalcCred(txtIdBaseCalcCredCofins.AsInt, enmProdutos.enmPesquisa.BASECALCCREDCOFINS);
            }
            else
            {
                lblDescBaseCalcCredCofins.Text = "";
            }
        }

        private void txtIdTipoCredApurCofins_Leave(object sender, EventArgs e)
        {
            if (txtIdTipoCredApurCofins.AsInt > 0)
            {
                PesquisaTipoCredApurPer(txtIdTipoCredApurCofins.AsInt, enmProdutos.enmPesquisa.TIPOCREDAPURPERIODOCOFINS);
            }
            else
            {
                lblDescTipoCredApurCofins.Text = "";
            }
        }

        private void txtIdNaturezaReceitaCofins_Leave(object sender, EventArgs e)
        {
            if (txtIdNaturezaReceitaCofins.AsInt > 0)
            {
                PesquisaNatReceita(txtIdNaturezaReceitaCofins.AsInt, enmProdutos.enmPesquisa.NATRECEITACOFINS);
            }
            else
            {
                lblDescNaturezaReceitaCofins.Text = "";
            }
        }

        private void txtCstPisCodEntrada_Leave(object sender, EventArgs e)
        {
            // Purchase CSTs are looked up as ENTRADA codes. Unlike the sales handlers, they keep
            // no last value, and a zero clears nothing.
            if (txtCstPisCodCompra.AsInt != 0)
            {
                PesquisaCstPis(txtCstPisCodCompra.AsInt, enmProdutos.enmTipoES.ENTRADA);
            }
        }

        private void txtCstCofinsCodEntrada_Leave(object sender, EventArgs e)
        {
            if (txtCstCofinsCodCompra.AsInt != 0)
            {
                PesquisaCstCofins(txtCstCofinsCodCompra.AsInt, enmProdutos.enmTipoES.ENTRADA);
            }
        }

        #endregion

        #region "Controles de lista e botões"

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            // The search uses the purchases stock type from global parameters and shows cost and
            // statistics. Inactive products are included only when chkProdInativo is ticked.
            frmPesqProduto frmPesqProduto = new frmPesqProduto(new frmPesqProdutoParameters
            {
                TipoEstoque = Global.Dados.par.Compras.IdCdTipoEstoque,
                MostraPrecoCusto = true,
                MostraProdutosInativos = chkProdInativo.Checked,
                MostraEstatistica = true
            });

            //Selecionou algum item na pesquisa de produto
            if (frmPesqProduto.Confirmed())
            {
                //Adicionando os produtos na lista de produtos na aba Selecionar Produtos
                string sqlProduto = frmPesqProduto.LastSqlProd;
                string whereSql = "";

                try
                {
                    // Keeps the text from the first "WHERE" onward. For example, "SELECT * FROM X
                    // WHERE A = 1" becomes "WHERE A = 1". The match is case-sensitive.
                    whereSql = sqlProduto.Substring(sqlProduto.IndexOf("WHERE"));
                }
                catch
                {
                    // If "WHERE" is absent, IndexOf returns -1 and Substring throws. The same
                    // happens if LastSqlProd is null. In both cases an empty filter is passed on.
                    whereSql = "";
                }

                // The extracted filter is handed over as is to load the matching products into
                // lstProdutos.
                AdicionarProdutos(whereSql);
            }

            // Runs whether or not the search was confirmed. The inactive filter stays locked while
            // the list has any product and is unlocked only when the list is empty.
            if (lstProdutos.Items.Count > 0)
            {
                chkProdInativo.Enabled = false;
            }
            else
            {
                chkProdInativo.Enabled = true;
            }
        }

        private void btnRemover_Click(object sender, EventArgs e)
        {
            //Validações
            if (lstProdutos.Items.Count > 0)
            {
                if (lstProdutos.SelectedItems.Count > 0)
                {
                    //Confirma remover os produtos selecionados?
                    if (Dialog.Msg.Question("Confirma remover os produtos selecionados?"))
                    {
                        // The selected texts are copied first because removing items changes
                        // SelectedItems, and indexing it during removal would skip entries.
                        List<string> item = new List<string>();
                        //Monta lista de items a serem excluidos
                        for (int j = 0; j < lstProdutos.SelectedItems.Count; j++)
                            item.Add(lstProdutos.SelectedItems[j].Text);

                        //Remove os produtos da Lista
                        foreach (string str in item)
                        {
                            // Each collected text removes one item, the first in the list whose
                            // text matches, and then stops the scan.
                            for (int j = 0; j < lstProdutos.Items.Count; j++)
                            {
                                if (lstProdutos.Items[j].Text == str)
                                {
                                    lstProdutos.Items.Remove(lstProdutos.Items[j]);
                                    break;
                                }
                            }
                        }

                        // Applies the same locking rule as adding: the inactive filter is editable
                        // only once every product has been removed.
                        if (lstProdutos.Items.Count > 0)
                        {
                            chkProdInativo.Enabled = false;
                        }
                        else
                        {
                            chkProdInativo.Enabled = true;
                        }
                    }
                }
                else
                    Dialog.Msg.Warning("Não há produtos selecionados!");
            }
            else
                Dialog.Msg.Warning("Inclua primeiro um produto antes de tentar remove-lo!");
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            //Fechar a tela de alterações em lote de produtos
            Close();
        }

        #endregion

        #region "Evento de Pesquisa"

        private void btnPesqGenero_Click(object sender, EventArgs e)
        {
            // Passes 0, which the Leave handlers never do because they call only with a nonzero
            // code.
            PesquisaGenero(0);
        }

        private void btnPesqGrupo_Click(object sender, EventArgs e)
        {
            PesquisaGrupo(0);
        }

        #endregion

    }
}
