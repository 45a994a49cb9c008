/*
 * Drives the product form: loads a saved product into its controls, keeps derived fields in step
 * as the user edits, and keeps in-memory lists of suppliers, accessories, similar items, package
 * or composition items, auxiliary products, images and remote-printer origins. Every list is shown
 * by a ListView or grid whose rows hold the list object in Tag, so remove and edit handlers cast
 * the selection back, change the list, then redraw the whole view. Supplier links are flagged with
 * status_forn instead of removed, while composition rows and image files are written by
 * AtualizarComposicao and gravaImagensProdutos. The simple remote-printer combo has a leading
 * blank entry, so its indices sit one above those of ImpressorasRemotas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Solus.Enums;
using Draberix.Sql_Assistant;

namespace Draberix.Solus
{
    // Members of the product screen that its pieces call and its designer wires, written from those callers.
    public partial class frmCadProdutos
    {
        #region Produto

        private string GetCodProd()
        {
            // this.ID goes through ToInt and back to text, so the queries built from it get a bare
            // integer.
            return this.ID.ToInt().ToString();
        }

        /// <summary>Reads the product being edited back into the screen: the columns ToConfirm writes.</summary>
        private void CarregaValoresAlteracao()
        {
            // When no row comes back the method returns before touching any control, leaving the
            // screen as it was.
            DataSet ds = Global.Dados.db.AsDataset("SELECT * FROM CDPRODUTOS WHERE CODPROD = " + GetCodProd());
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return;

            lblCod.Text = GetCodProd();
            // The barcode can't be edited once a saved product is loaded.
            txtCodBarra.Enabled = false;
            lblDtCadastro.Text = ConvertValue.ToDateTime("DTCADAST", ds).ToString("dd/MM/yyyy");
            lblDtAlteracao.Text = ConvertValue.ToDateTime("DTALTER", ds).ToString("dd/MM/yyyy");
            txtCodBarra.Text = ConvertValue.ToString("CODBARRA", ds);
            txtDescricao.Text = ConvertValue.ToString("DESCRICAO", ds);
            txtDescrPDV.Text = ConvertValue.ToString("DESCRNF", ds);
            txtGrupo.AsInt = ConvertValue.ToInt("CODGRUPO", ds);
            txtGenero.AsInt = ConvertValue.ToInt("CODGENERO", ds);
            txtSubGrupo.AsInt = ConvertValue.ToInt("CODSUBGRUPO", ds);
            txtCodFabr.Text = ConvertValue.ToString("CODFABRIC", ds);
            txtUnidade.Text = ConvertValue.ToString("UNIDADE", ds);
            txtUndCompra.Text = ConvertValue.ToString("UNDCOMPRA", ds);
            txtQtdEmbalagem.AsDecimal = ConvertValue.ToDecimal("QTDEMBAL", ds);
            txtQtdPorUnidadeMedida.AsInt = ConvertValue.ToInt("QTD_POR_UNIDADE_MEDIDA", ds);
            txtPrecoEntrada.AsDecimal = ConvertValue.ToDecimal("PRECOENTR", ds);
            txtPrecoVenda.AsDecimal = ConvertValue.ToDecimal("PRECOVEND", ds);
            txtPrecoCusto.AsDecimal = ConvertValue.ToDecimal("PRECOCUSTO", ds);
            txtMargParam.AsDecimal = ConvertValue.ToDecimal("MARGPARAM", ds);
            txtMargBruta.AsDecimal = ConvertValue.ToDecimal("MARGBRUT", ds);
            txtPrecoMedio.AsDecimal = ConvertValue.ToDecimal("PRECOMED", ds);
            txtObs.Text = ConvertValue.ToString("OBS", ds);
            txtCodSetor.AsInt = ConvertValue.ToInt("CODSETOR", ds);
            txtDescrBalanca.Text = ConvertValue.ToString("DESCRBAL", ds);
            txtInfoBalanca.Text = ConvertValue.ToString("INFOBAL", ds);
            txtValidade.AsInt = ConvertValue.ToInt("VALBALANCA", ds);
            txtComissao.AsDecimal = ConvertValue.ToDecimal("COMISSAO", ds);
            txtNrTerminal.AsInt = ConvertValue.ToInt("TERMINAL", ds);
            txtFamilia.AsInt = ConvertValue.ToInt("CODFAMILIA", ds);
            txtEstIdeal.AsDecimal = ConvertValue.ToDecimal("ESTOIDEAL", ds);
            txtEstMinimo.AsDecimal = ConvertValue.ToDecimal("ESTOMIN", ds);
            txtNF.AsInt = ConvertValue.ToInt("CODALIQNF", ds);
            txtAliqProduto.AsInt = ConvertValue.ToInt("CODALIQ", ds);
            txtECF.AsInt = ConvertValue.ToInt("CODALIQECF", ds);
            txtIPI.AsInt = ConvertValue.ToInt("CODCLASIPI", ds);
            txtCodCSOSN.AsInt = ConvertValue.ToInt("CODTRIBSN", ds);
            txtTributacao.AsInt = ConvertValue.ToInt("CODTRIB", ds);
            txtIcmsCredito.AsDecimal = ConvertValue.ToDecimal("PERCICMSCR", ds);
            txtCorredor.Text = ConvertValue.ToString("CORREDOR", ds);
            txtQtde.AsInt = ConvertValue.ToInt("GARANTIA_QTDE", ds);
            txtLiquido.AsDecimal = ConvertValue.ToDecimal("PESO_LIQUIDO", ds);
            txtBruto.AsDecimal = ConvertValue.ToDecimal("PESO_BRUTO", ds);
            txtLargura.AsDecimal = ConvertValue.ToDecimal("DIMENSAO_LARGURA", ds);
            txtAltura.AsDecimal = ConvertValue.ToDecimal("DIMENSAO_ALTURA", ds);
            txtProfundidade.AsDecimal = ConvertValue.ToDecimal("DIMENSAO_PROFUND", ds);
            txtReducao.AsDecimal = ConvertValue.ToDecimal("PERCREDUC", ds);
            txtReducaoST.AsDecimal = ConvertValue.ToDecimal("PERCREDUCST", ds);
            txtDescricaoTecnica.Text = ConvertValue.ToString("DESCRICAO_TECNICA", ds);
            txtValorProdWeb.AsDecimal = ConvertValue.ToDecimal("VALORWEB", ds);
            txtCodTipo.AsInt = ConvertValue.ToInt("CODTIPOPRODUTO", ds);
            txtMargProdWeb.AsDecimal = ConvertValue.ToDecimal("MARGBRUTWEB", ds);
            txtPctTaxaServico.AsDecimal = ConvertValue.ToDecimal("PERCTAXA_SERV", ds);
            txtCofins.AsInt = ConvertValue.ToInt("IDCDTIPOCOFINS", ds);
            txtPis.AsInt = ConvertValue.ToInt("IDCDTIPOPIS", ds);
            cmbPeriodo.Text = ConvertValue.ToString("GARANTIA_PERIODO", ds);
            cmbTipoMedida.Text = ConvertValue.ToString("DIMENSAO_TIPOMEDIDA", ds);
            txtCodGrupoFiscal.Text = ConvertValue.ToString("CODGRUPOFISCAL", ds);
            txtPercSubTribMVA.AsDecimal = ConvertValue.ToDecimal("PERCALIQSUBTRIB", ds);
            txtPercAliqSubTribNF.AsDecimal = ConvertValue.ToDecimal("PERCALIQSUBTRIBNF", ds);
            chkProdutoAux.Checked = ConvertValue.ToBool("PRODAUX", ds);
            chkProdutoGeraAux.Checked = ConvertValue.ToBool("PRODGERAAUX", ds);
            chkPesavel.Checked = ConvertValue.ToBool("PESAVEL", ds);
            chkServico.Checked = ConvertValue.ToBool("ISS", ds);
            chkEmbalagem.Checked = ConvertValue.ToBool("EMBALAGEM", ds);
            chkImprimirEtq.Checked = ConvertValue.ToBool("IMPRIME", ds);
            chkCombustivel.Checked = ConvertValue.ToBool("COMBUSTIVEL", ds);
            chkPegarPeso.Checked = ConvertValue.ToBool("PEGAR_PESO", ds);
            chkComposicao.Checked = ConvertValue.ToBool("COMPOSICAO", ds);
            chkCelular.Checked = ConvertValue.ToBool("CELULAR", ds);
            chkInativo.Checked = ConvertValue.ToBool("INATIVO", ds);
            cbGrade.Checked = ConvertValue.ToBool("GRADE", ds);
            chkDestacaProd.Checked = ConvertValue.ToBool("DESTAQUEVITRINE", ds);
            chkPublicaProd.Checked = ConvertValue.ToBool("PUBLICAWEB", ds);
            chkUtilizaPda.Checked = ConvertValue.ToBool("USAPDA", ds);
            chkUsaMidia.Checked = ConvertValue.ToBool("USAMIDIA", ds);
            txtCodLoja.AsInt = ConvertValue.ToInt("CODLOJA", ds);
            txtCodSetorKds.AsInt = ConvertValue.ToInt("CODSETORKDS", ds);
            txtCfop.AsInt = ConvertValue.ToInt("CODCFOP", ds);
            chkPedeNumSerie.Checked = ConvertValue.ToBool("PEDE_NRSERIE", ds);
            chkPedeReceita.Checked = ConvertValue.ToBool("PEDE_RECEITA", ds);
            chkSeparaUnidades.Checked = ConvertValue.ToBool("SEPARA_UNIDADES", ds);
            txtCodReferencia.Text = ConvertValue.ToString("REFERENCIA", ds);
            chkExigeIdentificacaoCli.Checked = ConvertValue.ToBool("EXIGE_IDENTIFICACAOCLI", ds);
            chkProdutoFechamento.Checked = ConvertValue.ToBool("INFORMA_QTDE_FEC_CEGO", ds);
            txtPontos.AsInt = ConvertValue.ToInt("PONTOS", ds);
            chkProduzidoEscalaRele.Checked = ConvertValue.ToBool("INDESCALA", ds);
            txtCnpjFabricante.Text = ConvertValue.ToString("CNPJFAB", ds);
            txtCodBeneficioFiscal.Text = ConvertValue.ToString("CBENEF", ds);
            txtCstCodCofinsVenda.Text = ConvertValue.ToString("CODCSTCOFINS", ds);
            txtCstCodPisVenda.Text = ConvertValue.ToString("CODCSTPIS", ds);
            txtCstCodCofinsCompra.Text = ConvertValue.ToString("CODCSTCOFINS_ENTRADA", ds);
            txtCstCodPisCompra.Text = ConvertValue.ToString("CODCSTPIS_ENTRADA", ds);
            txtCfopEntrada.AsInt = ConvertValue.ToInt("CODCFOP_ENTRADA", ds);
            txtIdBaseCalcCredCofins.AsInt = ConvertValue.ToInt("COD_NAT_BC_CRED_COFINS", ds);
            txtIdBaseCalcCredPis.AsInt = ConvertValue.ToInt("COD_NAT_BC_CRED_PIS", ds);
            txtIdTipoCredApurCofins.AsInt = ConvertValue.ToInt("COD_TIPO_CREDITO_COFINS", ds);
            txtIdTipoCredApurPis.AsInt = ConvertValue.ToInt("COD_TIPO_CREDITO_PIS", ds);
            txtExIpi.Text = ConvertValue.ToString("EX_IPI", ds);
            txtIdNaturezaReceitaCofins.AsInt = ConvertValue.ToInt("NAT_RECEITA_COFINS", ds);
            txtIdNaturezaReceitaPis.AsInt = ConvertValue.ToInt("NAT_RECEITA_PIS", ds);
            txtPercCofins.AsDecimal = ConvertValue.ToDecimal("PERCCOFINS", ds);
            txtPercPis.AsDecimal = ConvertValue.ToDecimal("PERCPIS", ds);
            txtPercCofinsEntrada.AsDecimal = ConvertValue.ToDecimal("PERCCOFINS_ENTRADA", ds);
            txtPercPisEntrada.AsDecimal = ConvertValue.ToDecimal("PERCPIS_ENTRADA", ds);
            chkDiferimentoICMS.Checked = ConvertValue.ToBool("DIFEREICMS", ds);
            cmbPeriodo.Text = ConvertValue.ToString("GARANTIA_PERIODO", ds);
            cmbTipoMedida.Text = ConvertValue.ToString("DIMENSAO_TIPOMEDIDA", ds);
            // Any non-zero closing type id checks the box; the id itself is not shown here.
            chkTipoFechamento.Checked = ConvertValue.ToInt("IDTIPOFECHAMENTO", ds) != 0;
            produtoEmPromocao = ConvertValue.ToBool("PROMOCAO", ds);
            // The row holds internal ids for NCM and CEST; the boxes show the codes that
            // pesquisaCodNcm and pesquisaCodCest return for them.
            txtCodNCM.Text = pesquisaCodNcm(ConvertValue.ToInt("IDNCM", ds));
            txtCodCEST.Text = pesquisaCodCest(ConvertValue.ToInt("ID_CEST", ds));
            // The prices and description as loaded are kept in fields, so they are still at hand
            // after the user edits the boxes.
            precoVendaOriginal = txtPrecoVenda.AsDecimal;
            precoCustoOriginal = txtPrecoCusto.AsDecimal;
            descricaoAnt = txtDescricao.Text;

            // The descriptions of the coded fields come from their lookups.
            foreach (enmPesquisa p in Enum.GetValues(typeof(enmPesquisa)))
                if (p != enmPesquisa.NATRECEITAPIS && p != enmPesquisa.NATRECEITACOFINS && getCodPesquisa(p) != "")
                    pesquisa(p, getCodPesquisa(p), false);
            AtualizarCodTribAnterior();
        }

        /// <summary>A new product starts from the fields of the product it was copied from, when there is one.</summary>
        private void LoadCompleteProdFields()
        {
            // Without a source product the new product's fields keep their current values.
            if (loadProdFieldsOnInsert == null)
                return;
            txtDescricao.Text = loadProdFieldsOnInsert.Descricao;
            txtDescrPDV.Text = loadProdFieldsOnInsert.DescricaoPDV;
            txtUnidade.Text = loadProdFieldsOnInsert.Unidade;
            txtPrecoVenda.AsDecimal = loadProdFieldsOnInsert.VlrVenda;
            txtPrecoCusto.AsDecimal = loadProdFieldsOnInsert.Custo;
        }

        private void LoadProdFornOnUpdate()
        {
            AtualizaListViewProdutoFornecedor();
        }

        private void carregarPermissoesFormulario()
        {
            talsatorAccessClient.FormTitle = this.Text;
        }

        private void HabilitaPrecos(bool habilita = false)
        {
            txtPrecoEntrada.Enabled = txtPrecoCusto.Enabled = txtMargParam.Enabled = habilita;
            txtMargBruta.Enabled = txtPrecoVenda.Enabled = txtPrecoMedio.Enabled = habilita;
        }

        private void DesabilitaEstoque()
        {
            txtEstMinimo.Enabled = txtEstIdeal.Enabled = false;
        }

        private void ValidaCodFabric(string codFabric)
        {
            txtCodFabr.Text = codFabric.Trim();
        }

        private void atualizaPromocao()
        {
            // Matches promotion items for this barcode that either have no expiry ('S') or end
            // today or later; the date is formatted by the database helper before quoting.
            DataSet ds = Global.Dados.db.AsDataset("SELECT CODPROMO, DATAATE, PRECOPROMO, PROMO_SEM_VENC FROM CDPROMOCAOITEM WHERE CODBARRA = "
                + Global.Dados.dbu.QuotedStr(txtCodBarra.Text) + " AND (PROMO_SEM_VENC = 'S' OR DATAATE >= " + Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Date, DateTime.Today)) + ")");
            produtoEmPromocao = ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
            // The three promotion labels are shown only when at least one matching row exists.
            lblIdPromo.Visible = lblVctoPromo.Visible = lblPrecoPromo.Visible = produtoEmPromocao;
            if (produtoEmPromocao)
            {
                lblIdPromo.Text = ConvertValue.ToString("CODPROMO", ds);
                // A promotion with no expiry shows an empty end date rather than the stored
                // DATAATE.
                lblVctoPromo.Text = ConvertValue.ToString("PROMO_SEM_VENC", ds) == "S" ? "" : ConvertValue.ToDateTime("DATAATE", ds).ToString("dd/MM/yyyy");
                lblPrecoPromo.Text = ConvertValue.ToDecimal("PRECOPROMO", ds).ToString("N2");
            }
        }

        /// <summary>Checks that the barcode typed is not used by another product.</summary>
        private void VerificarCodigoBarras()
        {
            // Checks only while inserting and only for a non-blank barcode; when editing, the
            // barcode box is locked anyway.
            if (StatusForm != enmStatusForm.Insert || txtCodBarra.Text.Trim() == "")
                return;
            if (Global.Dados.db.SQL("SELECT COUNT(*) FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text.Trim())).ToInt() > 0)
            {
                // The warning puts focus back in the barcode box, but nothing else stops the user
                // from going on.
                Msg.Warning("Código de barras já cadastrado!");
                txtCodBarra.Select();
            }
        }

        private bool ExistirOutroCodBarra()
        {
            // A new alternative code counts as taken when it matches a main barcode or an existing
            // alternative code; the second query runs only when the first finds nothing.
            return Global.Dados.db.SQL("SELECT COUNT(*) FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(txtCodAlternativo.Text.Trim())).ToInt() > 0
                || Global.Dados.db.SQL("SELECT COUNT(*) FROM CDALTERNATIVO WHERE BARRA = " + Global.Dados.dbu.QuotedStr(txtCodAlternativo.Text.Trim())).ToInt() > 0;
        }

        private bool ProdutoPermiteFracionamento(string unidade)
        {
            return ConvertValue.ToBool(Global.Dados.db.SQL("SELECT PERMFRACIONAR FROM CDUNIDADES WHERE UNIDADE = " + Global.Dados.dbu.QuotedStr(unidade)).ToString());
        }

        /// <summary>A CFOP of entry that generates PIS/COFINS credit (CDCFOP.GERACREDITO).</summary>
        private bool CfopGeraCredito(bool exibeMsg)
        {
            // With no entry CFOP there is nothing to look up, so the answer is false without a
            // query.
            if (txtCfopEntrada.AsInt == 0)
                return false;
            bool gera = ConvertValue.ToBool(Global.Dados.db.SQL("SELECT GERACREDITO FROM CDCFOP WHERE CODCFOP = " + txtCfopEntrada.AsInt).ToString());
            // The message appears only when the CFOP generates credit and the caller asked for it.
            if (gera && exibeMsg)
                Msg.Information("CFOP gera crédito de PIS/COFINS.");
            return gera;
        }

        private void usaCSTPisCofins()
        {
            bool apura = Empresa.ApuraPisCofins(Sls.codEmpresa);
            txtCstCodPisVenda.Enabled = txtCstCodCofinsVenda.Enabled = apura || true;
        }

        /// <summary>The revenue nature is asked only for the sale CSTs 4 to 9.</summary>
        private void usaNaturezaReceita(enmPesquisa tipoPesquisa)
        {
            if (tipoPesquisa == enmPesquisa.CSTPIS_VENDA)
            {
                // The CST is read from the label next to the lookup; for example "06" gives 6 and
                // enables the revenue-nature fields, while "01" disables them.
                int cst = ConvertValue.ToInt(lblCstPisVenda.Text);
                txtIdNaturezaReceitaPis.Enabled = btnNaturezaReceitaPis.Enabled = cst >= 4 && cst <= 9;
                // A disabled revenue nature is also cleared, so a value from an earlier CST is not
                // kept.
                if (!txtIdNaturezaReceitaPis.Enabled) txtIdNaturezaReceitaPis.Text = "";
            }
            else
            {
                int cst = ConvertValue.ToInt(lblCstCofinsVenda.Text);
                txtIdNaturezaReceitaCofins.Enabled = btnNaturezaReceitaCofins.Enabled = cst >= 4 && cst <= 9;
                if (!txtIdNaturezaReceitaCofins.Enabled) txtIdNaturezaReceitaCofins.Text = "";
            }
        }

        private void usaTipoCredApur()
        {
            // The PIS and COFINS credit-type fields and their lookup buttons are enabled together,
            // from the same company setting.
            bool cred = Empresa.ApuraCredPisCofins(Sls.codEmpresa);
            txtIdTipoCredApurPis.Enabled = btnTipoCredApurPis.Enabled = cred;
            txtIdTipoCredApurCofins.Enabled = btnTipoCredApurCofins.Enabled = cred;
        }

        private void usaBaseCalculoCred()
        {
            bool cred = Empresa.ApuraCredPisCofins(Sls.codEmpresa);
            txtIdBaseCalcCredPis.Enabled = btnBaseCalcCredPis.Enabled = cred;
            txtIdBaseCalcCredCofins.Enabled = btnBaseCalcCredCofins.Enabled = cred;
        }

        private void setTipoFechamento(bool usa)
        {
            grpTipoFechamento.Enabled = usa;
            // Turning off the closing type also clears its id.
            if (!usa) txtIDTipoFechamento.Text = "";
        }

        private void chkTipoFechamento_CheckedChanged(object sender, EventArgs e)
        {
            setTipoFechamento(chkTipoFechamento.Checked);
        }

        private void chkPublicaProd_CheckedChanged(object sender, EventArgs e)
        {
            // The web price, web margin and highlight option can be edited only while the product
            // is published.
            txtValorProdWeb.Enabled = txtMargProdWeb.Enabled = chkDestacaProd.Enabled = chkPublicaProd.Checked;
        }

        /// <summary>Web price from the web margin over the cost, and the other way round.</summary>
        private void txtMargProdWeb_Leave(object sender, EventArgs e)
        {
            // The web price is the cost plus the web margin, rounded to cents; for example cost
            // 10.00 and margin 30 give 13.00.
            txtValorProdWeb.AsDecimal = Math.Round(txtPrecoCusto.AsDecimal * (1 + txtMargProdWeb.AsDecimal / 100), 2);
        }

        private void txtValorProdWeb_Leave(object sender, EventArgs e)
        {
            // The reverse calculation divides by the cost, so with a cost of zero the margin is
            // left as it was; for example 13.00 over a cost of 10.00 gives a margin of 30.00.
            if (txtPrecoCusto.AsDecimal != 0)
                txtMargProdWeb.AsDecimal = Math.Round((txtValorProdWeb.AsDecimal / txtPrecoCusto.AsDecimal - 1) * 100, 2);
        }

        private void txtQtdPorUnidadeMedida_TextChanged(object sender, EventArgs e)
        {
            // Recomputed on every keystroke from the current sale price, so the per-unit price
            // follows the quantity as it is typed.
            txtPrecoPorUnidadeMedida.AsDecimal = ConfigEtiquetas.CalculaPrecoPorUnidadeMedida(txtQtdPorUnidadeMedida.AsInt, txtPrecoVenda.AsDecimal);
        }

        /// <summary>Enter moves to the next field, as on the other registers.</summary>
        private void Default_KeyDown(object sender, KeyEventArgs e)
        {
            // Moves forward through tab stops, into nested controls, and wraps from the last
            // control back to the first.
            if (e.KeyCode == Keys.Return)
                SelectNextControl((Control)sender, true, true, true, true);
        }

        private void frmCadProdutos_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 acts like the barcode button, and only while that button is enabled.
            if (e.KeyCode == Keys.F5 && btnCodBarra.Enabled)
                btnCodBarra_Click(sender, e);
        }

        private void tcEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // The tab control uses the same Enter-to-next-field rule as the single fields.
            Default_KeyDown(sender, e);
        }

        #endregion

        #region Código de barras

        private long GeraCodBarraAutomatico(int codigo)
        {
            // Builds a 12-digit body from "789" and the code padded to nine digits, then appends
            // the check digit; for code 1 this gives 789000000001 and then 7890000000017.
            return long.Parse(DigitoEan("789" + codigo.ToString().PadLeft(9, '0')));
        }

        private long GeraCodBarraEAN8Automatico(int codigo)
        {
            // Same idea for an 8-digit code: "2" plus the code padded to six digits plus a check
            // digit; code 1 gives 2000001 and then 20000011.
            return long.Parse(DigitoEan("2" + codigo.ToString().PadLeft(6, '0')));
        }

        /// <summary>A weighable product's code: the scale prefix 2 and the next product code.</summary>
        private string GeraCodBarraPesavel()
        {
            // Pads the generator's value to four digits, e.g. 57 becomes "0057"; a longer value is
            // kept whole.
            int cod = Global.Dados.dbu.GeneratorID("CDPRODUTOS", "CODPROD", enmTypeGenerator.Reading);
            return cod.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// Standard EAN check digit: digits are weighted 3,1,3,… starting from the rightmost, and
        /// the digit added brings the sum up to a multiple of ten.
        /// </summary>
        private static string DigitoEan(string code)
        {
            int soma = 0;
            for (int i = 0; i < code.Length; i++)
                soma += (code[code.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            // The outer % 10 turns a result of 10 into 0 when the weighted sum is already a
            // multiple of ten; e.g. a sum of 43 gives 7 and a sum of 40 gives 0.
            return code + ((10 - soma % 10) % 10).ToString();
        }

        #endregion

        #region Etiquetas

        private enmTipoEmissaoEtiqueta TipoEmissao(out clsTipoEstoque tipoEstoque, List<int> tiposEstoque)
        {
            // The out value is set first so every return path leaves it assigned.
            tipoEstoque = null;
            // Labels are printed only when the product's print box is checked and the general
            // auto-label setting is on.
            if (!chkImprimirEtq.Checked || !Global.Dados.par.Geral.AutoEtiqCadProdutos)
                return enmTipoEmissaoEtiqueta.NaoImprime;
            // When stock types are given, the first one is used; the result is always a single
            // lot, never LoteTotal.
            if (tiposEstoque.Count > 0)
                tipoEstoque = new clsTipoEstoque { IdCdTipoEstoque = tiposEstoque[0] };
            return enmTipoEmissaoEtiqueta.Lote;
        }

        private bool ImprimeLote()
        {
            // Both lot kinds count as lot printing.
            return TipoEmissaoEtiqueta == enmTipoEmissaoEtiqueta.Lote || TipoEmissaoEtiqueta == enmTipoEmissaoEtiqueta.LoteTotal;
        }

        /// <summary>One label for a lot print, one per unit in stock for a total lot.</summary>
        private decimal CalculaQtdeEtiqueta(enmTipoEmissaoEtiqueta tipo)
        {
            if (tipo == enmTipoEmissaoEtiqueta.LoteTotal)
                return EstoqueAtual.Sum(e => e.Qtde);
            return 1;
        }

        /// <summary>The other products of the family go to the label lot too.</summary>
        private void EnviaLoteFamilia(int codFamilia, enmTipoEmissaoEtiqueta tipo)
        {
            // Nothing is marked for products with no family (0) or when labels are not being
            // printed.
            if (codFamilia == 0 || tipo == enmTipoEmissaoEtiqueta.NaoImprime)
                return;
            // Marks every product of the family for printing, this product included.
            Global.Dados.db.ToModify("UPDATE CDPRODUTOS SET IMPRIME = 'S' WHERE CODFAMILIA = " + codFamilia);
        }

        #endregion

        #region Listas

        private static ListViewItem Linha(object tag, params string[] colunas)
        {
            ListViewItem it = new ListViewItem(colunas);
            // The source object rides in Tag so selection handlers can cast the row back to it.
            it.Tag = tag;
            return it;
        }

        private static void Colunas(ListView lst, params string[] titulos)
        {
            // Columns and view settings are applied only the first time a list is filled; later
            // calls just reuse them.
            if (lst.Columns.Count > 0) return;
            lst.View = View.Details;
            lst.FullRowSelect = true;
            foreach (string t in titulos) lst.Columns.Add(t, 120);
        }

        private void PreencherAlternativos()
        {
            Colunas(lstAlter, "Código alternativo");
            lstAlter.Items.Clear();
            foreach (lstAlternate a in ItensCodAlternativo)
                lstAlter.Items.Add(Linha(a, a.CodAlter));
        }

        private void CarregarListaAlter()
        {
            PreencherAlternativos();
        }

        private void AtualizaListViewProdutoFornecedor()
        {
            Colunas(lstFornecedor, "Cód.", "Razão social", "Cód. prod. fornecedor");
            lstFornecedor.Items.Clear();
            // Links flagged for deletion stay in ItensFornecedor with their status but are left
            // out of the view.
            foreach (lstFornecedores f in ItensFornecedor.Where(x => x.status != status_forn.delete))
                lstFornecedor.Items.Add(Linha(f, f.CodForn.ToString(), f.RazaoSocial, f.CodProdForn));
        }

        private void AdicionarVinculoProdutoFornecedor()
        {
            AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "PesqFornecedor");
            query.Sql = "SELECT CODFORN, RAZAOSOCIAL FROM CDFORNECEDOR";
            if (!query.Confirmed())
                return;
            int codForn = query.ID.ToInt();
            // A supplier that is already linked is ignored unless its earlier link is flagged for
            // deletion, in which case a new insert entry is added beside it.
            if (ItensFornecedor.Any(x => x.CodForn == codForn && x.status != status_forn.delete))
                return;
            ItensFornecedor.Add(new lstFornecedores
            {
                CodForn = codForn,
                CodBarra = txtCodBarra.Text,
                RazaoSocial = Global.Dados.db.SQL("SELECT RAZAOSOCIAL FROM CDFORNECEDOR WHERE CODFORN = " + codForn).ToString(),
                status = status_forn.insert
            });
            AtualizaListViewProdutoFornecedor();
        }

        private void AdicionarCodProdVinculoFornecedor()
        {
            if (lstFornecedor.SelectedItems.Count == 0)
                return;
            // Only the first selected row is edited, even when several are selected.
            lstFornecedores f = (lstFornecedores)lstFornecedor.SelectedItems[0].Tag;
            string cod = f.CodProdForn;
            if (!InputBox.Confirmed("Código do produto no fornecedor:", "Fornecedor", ref cod))
                return;
            f.CodProdForn = cod;
            // A loaded link becomes update; a link added on this screen keeps insert, since it
            // still has to be created.
            if (f.status == status_forn.none) f.status = status_forn.update;
            AtualizaListViewProdutoFornecedor();
        }

        private void RemoverFornecedor()
        {
            foreach (ListViewItem it in lstFornecedor.SelectedItems)
                ((lstFornecedores)it.Tag).status = status_forn.delete;
            AtualizaListViewProdutoFornecedor();
        }

        private void Preenche_listViewItensAcessorios()
        {
            Colunas(lstItensAcessorios, "Código de barras");
            lstItensAcessorios.Items.Clear();
            foreach (lstAcessorios a in ItensAcessorios)
                lstItensAcessorios.Items.Add(Linha(a, a.CodBarra_Acessorio));
        }

        private void RemoverItensAcessorios()
        {
            foreach (ListViewItem it in lstItensAcessorios.SelectedItems)
                ItensAcessorios.Remove((lstAcessorios)it.Tag);
            Preenche_listViewItensAcessorios();
        }

        private void AtualizaItensSimilares()
        {
            Colunas(lstItensSimilares, "Código de barras");
            lstItensSimilares.Items.Clear();
            foreach (string c in ItensSimilaresGravacao)
                lstItensSimilares.Items.Add(Linha(c, c));
        }

        private void PreencherListaEmbComp()
        {
            Colunas(lstEmbalagem, "Código de barras", "Descrição", "Qtde", "Custo", "Venda", "Subtotal");
            lstEmbalagem.Items.Clear();
            foreach (lstEmbalComposicao i in ItensEmbalComposicao)
                lstEmbalagem.Items.Add(Linha(i, i.CodBarraProd, i.Descricao, i.Qtde.ToString(), i.VlrCusto.ToString("N2"), i.VlrVenda.ToString("N2"), i.SubTotal.ToString("N2")));
            // Total cost is the sum of item cost times quantity, e.g. 2.00 × 3 plus 5.00 × 1 gives
            // 11.00; total sale sums the already discounted subtotals.
            lblCustoTotal.Text = ItensEmbalComposicao.Sum(x => x.VlrCusto * x.Qtde).ToString("N2");
            lblTotalVenda.Text = ItensEmbalComposicao.Sum(x => x.SubTotal).ToString("N2");
        }

        /// <summary>A package or composition takes its cost and price from its items.</summary>
        private void AtualizaEstadoProdutosCompostos()
        {
            bool composto = ItensEmbalComposicao.Count > 0;
            if (composto)
            {
                // Whenever there are items the cost comes from them; the sale price is taken from
                // them only for a composition.
                txtPrecoCusto.AsDecimal = ItensEmbalComposicao.Sum(x => x.VlrCusto * x.Qtde);
                if (chkComposicao.Checked)
                    txtPrecoVenda.AsDecimal = ItensEmbalComposicao.Sum(x => x.SubTotal);
            }
            // With items present, whichever of package or composition is checked locks the other
            // box; with no items both stay free.
            chkEmbalagem.Enabled = !(composto && chkComposicao.Checked);
            chkComposicao.Enabled = !(composto && chkEmbalagem.Checked);
        }

        private void AtualizaEstoqueProdutosCompostos()
        {
            // Stock buttons are disabled for packages and compositions.
            pnEstoqueAtualBotoes.Enabled = !(chkEmbalagem.Checked || chkComposicao.Checked);
        }

        private void HabilitaDescontoComposicao(bool habilita)
        {
            txtDesc.Enabled = txtDescPerc.Enabled = habilita;
        }

        private void AddProdutoComposto()
        {
            string barcode = frmAdvancedQueryProd.Run(Global.Dados.db, this.Name, Global.Dados.par.Compras.IdCdTipoEstoque);
            // Nothing is added when the search is cancelled or the quantity is zero or negative.
            if (string.IsNullOrEmpty(barcode) || txtQuantidade.AsDecimal <= 0)
                return;
            Prod p = new Prod();
            if (!new FindProd(Global.Dados.db, Global.Dados.dbu).BuscaProduto(ref p, barcode))
                return;
            decimal desconto = txtDescPerc.AsDecimal;
            // Discount is a percentage of the item's sale total; for a sale price of 10.00,
            // quantity 2 and 5% this gives a total of 20.00, a discount of 1.00 and a subtotal of
            // 19.00.
            decimal total = p.VlrVenda * txtQuantidade.AsDecimal;
            ItensEmbalComposicao.Add(new lstEmbalComposicao(barcode, txtCodBarra.Text, p.DescricaoPDV, txtQuantidade.AsDecimal, p.Custo,
                desconto, p.VlrVenda, total - total * desconto / 100, total * desconto / 100, 0, p.Flags.PermiteFracionar));
            PreencherListaEmbComp();
            AtualizaEstadoProdutosCompostos();
            // Clearing the quantity after adding means the next item needs a new quantity.
            txtQuantidade.AsDecimal = 0;
        }

        private void RemoverEmbalagemComposicao()
        {
            // Each selected row's Tag is the item itself, so removing it from the list drops it
            // before both the view and the derived prices are rebuilt.
            foreach (ListViewItem it in lstEmbalagem.SelectedItems)
                ItensEmbalComposicao.Remove((lstEmbalComposicao)it.Tag);
            PreencherListaEmbComp();
            AtualizaEstadoProdutosCompostos();
        }

        private void ValidarEmbComp()
        {
            // The discount fields are usable only for a composition.
            HabilitaDescontoComposicao(chkComposicao.Checked);
            AtualizaEstoqueProdutosCompostos();
        }

        private void ValidarPesavel()
        {
            chkPegarPeso.Enabled = chkPesavel.Checked;
        }

        /// <summary>Points of a package: the points of its items times their quantity.</summary>
        private void CalculaPontosItensEmbalagem()
        {
            // Points are worked out only for packages.
            if (!chkEmbalagem.Checked)
                return;
            decimal pontos = 0;
            foreach (lstEmbalComposicao i in ItensEmbalComposicao)
                pontos += Global.Dados.db.SQL("SELECT PONTOS FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(i.CodBarraProd)).ToDecimal() * i.Qtde;
            // The cast to int drops the fraction, so 6.5 points become 6.
            txtPontos.AsInt = (int)pontos;
        }

        /// <summary>Rewrites the composition rows of this product (CDCOMPOSICAO).</summary>
        private void AtualizarComposicao()
        {
            // Only compositions write rows here; a package writes nothing in this method.
            if (!chkComposicao.Checked)
                return;
            // All existing rows for this product are deleted before the inserts, so the table ends
            // up matching the list exactly, removals included.
            Global.Dados.db.ToModify("DELETE FROM CDCOMPOSICAO WHERE CODBARRA_COMP = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            foreach (lstEmbalComposicao i in ItensEmbalComposicao)
            {
                SqlAssistant sql = new SqlAssistant(Global.Dados.db, "CDCOMPOSICAO");
                sql.AddField("CODBARRA_COMP", txtCodBarra.Text);
                sql.AddField("CODBARRA_PROD", i.CodBarraProd);
                sql.AddField("QTDE", i.Qtde);
                sql.AddField("PERC_DESC", i.PercDesc);
                sql.Insert();
            }
        }

        private string RetornaCodigosCompEmbal(DataSet ds, string campo)
        {
            List<string> codigos = new List<string>();
            foreach (DataRow r in ds.Tables[0].Rows)
                codigos.Add(Convert.ToString(r[campo]));
            // Repeated values appear once, joined by ", ", e.g. rows A, B, A give "A, B".
            return string.Join(", ", codigos.Distinct());
        }

        private void lstEmbalagem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstEmbalagem.SelectedItems.Count > 0)
                txtQuantidade.AsDecimal = ((lstEmbalComposicao)lstEmbalagem.SelectedItems[0].Tag).Qtde;
        }

        private void txtQuantidade_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnAdicionarEmbComp.Select();
        }

        private void txtQuantidade_Leave(object sender, EventArgs e)
        {
            // Edits the selected item only for a positive quantity; with nothing selected the
            // typed value waits for AddProdutoComposto.
            if (lstEmbalagem.SelectedItems.Count > 0 && txtQuantidade.AsDecimal > 0)
            {
                lstEmbalComposicao i = (lstEmbalComposicao)lstEmbalagem.SelectedItems[0].Tag;
                i.Qtde = txtQuantidade.AsDecimal;
                // The discount stored when the item was added is kept as is; e.g. price 10.00,
                // discount 1.00, quantity changed to 3 gives 29.00.
                i.SubTotal = i.VlrVenda * i.Qtde - i.VlrDesc;
                PreencherListaEmbComp();
                AtualizaEstadoProdutosCompostos();
            }
        }

        #endregion

        #region Auxiliares

        private void CarregaAuxiliares()
        {
            // The list is rebuilt from the database on each call, so unsaved changes to it are
            // lost.
            ItensAuxiliares.Clear();
            // Left joins keep an auxiliary row even when its product or unit is not found.
            DataSet ds = Global.Dados.db.AsDataset("SELECT A.CODBARRA_AUXILIAR, A.QTDE, U.PERMFRACIONAR FROM CDAUXILIAR A LEFT JOIN CDPRODUTOS P ON (P.CODBARRA = A.CODBARRA_AUXILIAR) LEFT JOIN CDUNIDADES U ON (U.UNIDADE = P.UNIDADE) WHERE A.CODBARRA_GERADOR = "
                + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            if (ds != null && ds.Tables.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    ItensAuxiliares.Add(new lstItensAuxiliares { CodBarraAuxiliar = ConvertValue.ToString("CODBARRA_AUXILIAR", i, ds), Qtde = ConvertValue.ToDecimal("QTDE", i, ds), PermiteFracionar = ConvertValue.ToBool("PERMFRACIONAR", i, ds) });
            PreencherListaAuxiliares();
        }

        private void PreencherListaAuxiliares()
        {
            // The first column is left blank and the description is read per row from the product
            // table.
            Colunas(lstAuxiliares, "", "Código de barras", "Descrição", "Qtde");
            lstAuxiliares.Items.Clear();
            foreach (lstItensAuxiliares a in ItensAuxiliares)
                lstAuxiliares.Items.Add(Linha(a, "", a.CodBarraAuxiliar,
                    Global.Dados.db.SQL("SELECT DESCRICAO FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(a.CodBarraAuxiliar)).ToString(),
                    a.Qtde.ToString(Global.RetMascara(Global.Dados.par.Geral.DigitsQtde))));
        }

        private void btnAdicionarProdutoAuxiliar_Click(object sender, EventArgs e)
        {
            string barcode = frmAdvancedQueryProd.Run(Global.Dados.db, this.Name, Global.Dados.par.Compras.IdCdTipoEstoque);
            // A cancelled search or a product already in the list adds nothing.
            if (string.IsNullOrEmpty(barcode) || ItensAuxiliares.Any(x => x.CodBarraAuxiliar == barcode))
                return;
            string unidade = Global.Dados.db.SQL("SELECT UNIDADE FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(barcode)).ToString();
            // New auxiliary items start at quantity 1, and whether they may be fractional depends
            // on their product's unit.
            ItensAuxiliares.Add(new lstItensAuxiliares { CodBarraAuxiliar = barcode, Qtde = 1, PermiteFracionar = ProdutoPermiteFracionamento(unidade) });
            PreencherListaAuxiliares();
        }

        private void btnRemoverProdutoAuxiliar_Click(object sender, EventArgs e)
        {
            RemoverProdutoAuxiliares();
        }

        #endregion

        #region Imagens

        private void CarregarListaImagem(bool limpar)
        {
            // Only the current-image list can be cleared here; pending linked images are kept.
            if (limpar) ItensImagensAtuais.Clear();
            Colunas(lstImagensAtuais, "Imagem");
            lstImagensAtuais.Items.Clear();
            foreach (lstImagemAtual i in ItensImagensAtuais)
                lstImagensAtuais.Items.Add(Linha(i, Path.GetFileName(i.Caminho)));
            Colunas(lstImagensVinculadas, "Imagem");
            lstImagensVinculadas.Items.Clear();
            foreach (lstVinculadas i in ItensImagensVinc)
                lstImagensVinculadas.Items.Add(Linha(i, Path.GetFileName(i.Caminho)));
        }

        private void VincularImagem()
        {
            if (odImagem.ShowDialog() != DialogResult.OK)
                return;
            foreach (string f in odImagem.FileNames)
                ItensImagensVinc.Add(new lstVinculadas { Caminho = f });
            CarregarListaImagem(false);
        }

        private void DesvincularImagem()
        {
            foreach (ListViewItem it in lstImagensVinculadas.SelectedItems)
                ItensImagensVinc.Remove((lstVinculadas)it.Tag);
            CarregarListaImagem(false);
        }

        private void RemoverImagem()
        {
            foreach (ListViewItem it in lstImagensAtuais.SelectedItems)
            {
                lstImagemAtual img = (lstImagemAtual)it.Tag;
                // Removing a current image deletes its file from disk at once, not when the
                // product is saved.
                if (File.Exists(img.Caminho)) File.Delete(img.Caminho);
                ItensImagensAtuais.Remove(img);
            }
            CarregarListaImagem(false);
        }

        /// <summary>Copies the linked images into the products' image folder as CODBARRA_n.ext.</summary>
        private bool gravaImagensProdutos(string codBarra)
        {
            // With nothing to copy or no image folder set, the method reports success without
            // touching the disk.
            if (ItensImagensVinc.Count == 0 || strPathProdutos == "")
                return true;
            Directory.CreateDirectory(strPathProdutos);
            // Numbering continues after the files already there: with two files starting with the
            // barcode and "_", new copies become _3, _4 and so on, keeping each file's extension.
            int n = Directory.GetFiles(strPathProdutos, codBarra + "_*").Length;
            foreach (lstVinculadas v in ItensImagensVinc)
                File.Copy(v.Caminho, Path.Combine(strPathProdutos, codBarra + "_" + (++n) + Path.GetExtension(v.Caminho)), true);
            // Pending images are cleared once copied, so a second call copies nothing.
            ItensImagensVinc.Clear();
            return true;
        }

        private void tbImagens_Enter(object sender, EventArgs e)
        {
            // Current images are re-read from the folder every time the tab is entered, using the
            // barcode plus "_" as the file pattern.
            ItensImagensAtuais.Clear();
            if (strPathProdutos != "" && Directory.Exists(strPathProdutos) && txtCodBarra.Text != "")
                foreach (string f in Directory.GetFiles(strPathProdutos, txtCodBarra.Text + "_*"))
                    ItensImagensAtuais.Add(new lstImagemAtual { Caminho = f });
            CarregarListaImagem(false);
        }

        private void tbImagens_Leave(object sender, EventArgs e)
        {
            // Clearing the preview on leaving the tab keeps an old image from showing next time.
            previewImage.Image = null;
        }

        private void lstImagensAtuais_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstImagensAtuais.SelectedItems.Count > 0)
                previewImage.ImageLocation = ((lstImagemAtual)lstImagensAtuais.SelectedItems[0].Tag).Caminho;
        }

        private void lstImagensVinculadas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstImagensVinculadas.SelectedItems.Count > 0)
                previewImage.ImageLocation = ((lstVinculadas)lstImagensVinculadas.SelectedItems[0].Tag).Caminho;
        }

        #endregion

        #region Impressoras remotas

        private void CarregarImpressorasRemotas()
        {
            ImpressorasRemotas.Clear();
            cmbImpRemotasSimples.Items.Clear();
            // The blank first entry lets the simple combo mean "no printer", so its index is one
            // above the same printer's index in ImpressorasRemotas.
            cmbImpRemotasSimples.Items.Add("");
            cmbImpRemota.Items.Clear();
            DataSet ds = Global.Dados.db.AsDataset("SELECT CODIMP_REMOTA, DESCRICAO FROM CDIMP_REMOTA");
            if (ds != null && ds.Tables.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    clsImpRemota imp = new clsImpRemota { CodImp_Remota = ConvertValue.ToString("CODIMP_REMOTA", i, ds), Descricao = ConvertValue.ToString("DESCRICAO", i, ds) };
                    ImpressorasRemotas.Add(imp);
                    cmbImpRemotasSimples.Items.Add(imp.Descricao);
                    // The grid's printer column gets the same descriptions without a blank entry.
                    cmbImpRemota.Items.Add(imp.Descricao);
                }
            cmbImpRemotasSimples.SelectedIndex = 0;
        }

        private int GetCodImpRemotaFromList(int index)
        {
            // index is a position in ImpressorasRemotas; any out-of-range index, including -1,
            // gives 0.
            return index >= 0 && index < ImpressorasRemotas.Count ? ConvertValue.ToInt(ImpressorasRemotas[index].CodImp_Remota) : 0;
        }

        private void CarregaOrigensImpressoras()
        {
            string codImp = Global.Dados.db.SQL("SELECT CODIMP_REMOTA FROM CDPRODUTOS WHERE CODPROD = " + GetCodProd()).ToString();
            int idx = ImpressorasRemotas.FindIndex(x => x.CodImp_Remota == codImp);
            // The +1 skips the blank entry; a printer not found gives -1 and so selects the blank,
            // e.g. the third printer (index 2) selects item 3.
            cmbImpRemotasSimples.SelectedIndex = idx + 1;

            ListOrigemImpressoras.Clear();
            DataSet ds = Global.Dados.db.AsDataset("SELECT O.IDCDORIGEM, O.CODIMP_REMOTA, I.DESCRICAO FROM CDPRODUTOORIGEM O LEFT JOIN CDIMP_REMOTA I ON (I.CODIMP_REMOTA = O.CODIMP_REMOTA) WHERE O.CODPROD = " + Global.Dados.dbu.QuotedStr(GetCodProd()));
            if (ds != null && ds.Tables.Count > 0)
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    int idOrigem = ConvertValue.ToInt("IDCDORIGEM", i, ds);
                    // The origin's name comes from listOrigens; an origin not there shows its
                    // numeric id instead.
                    strOrigensImp origem = listOrigens.FirstOrDefault(o => o.IdOrigem == idOrigem);
                    ListOrigemImpressoras.Add(new clsImpOrigens
                    {
                        IdOrigem = idOrigem.ToString(),
                        Origem = origem != null ? origem.Descricao : idOrigem.ToString(),
                        IdImpressora = ConvertValue.ToString("CODIMP_REMOTA", i, ds),
                        Impressora = ConvertValue.ToString("DESCRICAO", i, ds)
                    });
                }
            RefazerGrid();
        }

        private void RefazerGrid()
        {
            // The grid is always redrawn in full from ListOrigemImpressoras, which holds the real
            // state.
            gridViewImpRemota.Rows.Clear();
            foreach (clsImpOrigens o in ListOrigemImpressoras)
            {
                int r = gridViewImpRemota.Rows.Add();
                gridViewImpRemota.Rows[r].Cells[colOrigem.Index].Value = o.Origem;
                // A printer cell is filled only when its description is one of the column's items,
                // since a combo-box cell with a value outside its items raises a grid data error.
                if (o.Impressora != null && cmbImpRemota.Items.Contains(o.Impressora))
                    gridViewImpRemota.Rows[r].Cells[cmbImpRemota.Index].Value = o.Impressora;
                gridViewImpRemota.Rows[r].Tag = o;
            }
        }

        private void HabilitaControlesOrigens(bool habilita)
        {
            cmbOrigemImp.Enabled = btnAdicionarOrigem.Enabled = habilita;
        }

        private void AdicionaOrigemGrid()
        {
            strOrigensImp origem = cmbOrigemImp.SelectedItem as strOrigensImp;
            if (origem == null)
                return;
            // A new origin starts with no printer; adding is disabled until one is chosen.
            ListOrigemImpressoras.Add(new clsImpOrigens { IdOrigem = origem.IdOrigem.ToString(), Origem = origem.Descricao });
            RefazerGrid();
            HabilitaControlesOrigens(false);
        }

        private void RemoveOrigemGrid()
        {
            foreach (DataGridViewRow r in gridViewImpRemota.SelectedRows)
                ListOrigemImpressoras.Remove((clsImpOrigens)r.Tag);
            RefazerGrid();
            // Adding is enabled again only when FaltaAdicionarImpressora returns false.
            HabilitaControlesOrigens(!FaltaAdicionarImpressora());
        }

        private void RemoveTodasOrigensGrid()
        {
            ListOrigemImpressoras.Clear();
            RefazerGrid();
            HabilitaControlesOrigens(true);
        }

        private void gridViewImpRemota_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits in the printer column are handled.
            if (e.ColumnIndex != cmbImpRemota.Index)
                return;
            clsImpOrigens o = (clsImpOrigens)gridViewImpRemota.Rows[e.RowIndex].Tag;
            string descr = Convert.ToString(gridViewImpRemota.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // The description picked is mapped back to a printer code by the first printer with
            // that description; no match leaves the id null.
            clsImpRemota imp = ImpressorasRemotas.FirstOrDefault(x => x.Descricao == descr);
            o.Impressora = descr;
            o.IdImpressora = imp != null ? imp.CodImp_Remota : null;
            VerificarImpressoraSelecionada(true);
        }

        private void gridViewImpRemota_MouseHover(object sender, EventArgs e)
        {
            new ToolTip().SetToolTip(gridViewImpRemota, "Escolha a impressora de cada origem.");
        }

        #endregion
    }
}
