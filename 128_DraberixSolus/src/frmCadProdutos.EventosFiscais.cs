/*
 * Event handlers of the product edit form for its fiscal and related fields: PIS and COFINS codes,
 * CSOSN, CEST, KDS sector, credit base and credit type codes, nature of revenue, barcode, the
 * inactive flag, purchase unit, manufacturer CNPJ and auxiliary product quantity. Most coded
 * fields follow one pattern: TextChanged clears the labels beside the field, Enter runs Pesquisar,
 * the search button runs Pesquisar with true and Leave runs pesquisa with false. After a PIS
 * lookup, the paired COFINS lookup runs with the same text while COFINS is still empty, and the
 * reverse also holds. The inactive checkbox queries the database directly, and the remaining
 * handlers toggle or validate dependent controls.
 */
using System;
using System.Data;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Params;
using Draberix.Security;
using Draberix.Security.Smart;
using Draberix.Serialization;
using Draberix.Solus.Comanda;
using Draberix.Solus.Data;
using Draberix.Solus.Entity;
using static Draberix.Solus.FindProd;
using Draberix.Solus.MovEstoque;
using Ope.App;
using Draberix.Controls;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using Draberix.Resources.Properties;
using Draberix.Solus.dbControls;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Solus.Requirements;
using Draberix.Forms;

namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        #region Editar Registro

        #region Pesquisa Pis

        /// <summary>
        /// Runs on every exit from the field, even with no change. The COFINS lookup reuses the PIS
        /// text only while COFINS is empty, so a COFINS code already typed is not touched here.
        /// Unlike the Enter path, a PIS text of "0" still reaches the COFINS lookup.
        /// </summary>
        private void txtPis_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.PIS, false);

            if (txtCofins.Text == "" && txtPis.Text != "")
            {
                pesquisa(enmPesquisa.COFINS, txtPis.Text, false);
            }
        }

        /// <summary>
        /// Enter goes through Pesquisar rather than pesquisa. The mirror also skips "0" here, so
        /// Enter on a zero PIS code does not run the COFINS lookup.
        /// </summary>
        private void txtPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.PIS, false);

                if (txtCofins.Text == "" && txtPis.Text != "" && txtPis.Text != "0")
                {
                    pesquisa(enmPesquisa.COFINS, txtPis.Text, false);
                }
            }
        }

        /// <summary>
        /// Empties the description so it stays blank until a lookup runs again for the new text.
        /// </summary>
        private void txtPis_TextChanged(object sender, EventArgs e)
        {
            lblPis.Text = "";
        }

        #endregion

        #region TRIBUTAÇÃO ICMS

        /// <summary>
        /// The button passes true where Leave passes false. AtualizarCodTribAnterior runs after the
        /// lookup in both paths, so it sees whatever code the lookup left in the field.
        /// </summary>
        private void btnPesqCSOSN_Click(object sender, EventArgs e)
        {
            PesquisaTributacaoCSOSN(true);

            AtualizarCodTribAnterior();
        }

        /// <summary>
        /// Any edit clears all three CSOSN labels together, so a half-typed code never sits next to
        /// the description of an earlier one.
        /// </summary>
        private void txtCodCSOSN_TextChanged(object sender, EventArgs e)
        {
            lblDescCSOSN.Text = "";
            lblOCodCSOSN.Text = "";
            lblCodCSOSN.Text = "";
        }

        /// <summary>
        /// Enter looks up directly only when AsInt is 0. For any other code it just moves focus to
        /// txtAliqProduto, and leaving this field fires txtCodCSOSN_Leave, which runs the lookup
        /// with false.
        /// </summary>
        private void txtCodCSOSN_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, unlike the KeyCode used by the other handlers, so
            // Shift+Enter or Ctrl+Enter does not match here.
            if (e.KeyData == Keys.Return)
            {
                if (txtCodCSOSN.AsInt == 0)
                {
                    PesquisaTributacaoCSOSN(true);

                    AtualizarCodTribAnterior();
                }

                // Reached on every Enter. After a zero-code lookup this focus change still fires
                // txtCodCSOSN_Leave, so the lookup and AtualizarCodTribAnterior run a second time,
                // with false.
                txtAliqProduto.Focus();
            }
        }

        /// <summary>
        /// Runs on every exit, including the one forced from txtCodCSOSN_KeyDown.
        /// </summary>
        private void txtCodCSOSN_Leave(object sender, EventArgs e)
        {
            PesquisaTributacaoCSOSN(false);

            AtualizarCodTribAnterior();
        }
        #endregion

        #region CST PIS E COFINS VENDA

        /// <summary>
        /// usaNaturezaReceita is called after each sale CST lookup with the same enmPesquisa value.
        /// The mirrored PIS lookup gets its own call, so it runs once for every CST that was looked
        /// up.
        /// </summary>
        private void btnCstPesqCofinsVenda_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CSTCOFINS_VENDA, true);
            usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);

            // Mirrors only into an empty PIS field and never for "0". For example, COFINS "1" with
            // PIS empty runs the PIS lookup with "1", while a PIS field already holding "2" is
            // left alone.
            if (txtCstCodPisVenda.Text == "" && txtCstCodCofinsVenda.Text != "" && txtCstCodCofinsVenda.Text != "0")
            {
                pesquisa(enmPesquisa.CSTPIS_VENDA, txtCstCodCofinsVenda.Text, false);
                usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);
            }
        }

        /// <summary>
        /// Same chain as the button, but through pesquisa with false and without the "0" exclusion,
        /// so leaving with "0" still runs the PIS lookup with "0".
        /// </summary>
        private void txtCstCodCofinsVenda_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CSTCOFINS_VENDA, false);
            usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);

            if (txtCstCodPisVenda.Text == "" && txtCstCodCofinsVenda.Text != "")
            {
                pesquisa(enmPesquisa.CSTPIS_VENDA, txtCstCodCofinsVenda.Text, false);
                usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);
            }
        }

        /// <summary>
        /// Enter path: Pesquisar with false, then the same "0"-excluding mirror as the button.
        /// </summary>
        private void txtCstCodCofinsVenda_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.CSTCOFINS_VENDA, false);
                usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);

                if (txtCstCodPisVenda.Text == "" && txtCstCodCofinsVenda.Text != "" && txtCstCodCofinsVenda.Text != "0")
                {
                    pesquisa(enmPesquisa.CSTPIS_VENDA, txtCstCodCofinsVenda.Text, false);
                    usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);
                }
            }
        }

        /// <summary>
        /// These labels are compared with their PIS counterparts in the nature-of-revenue handlers,
        /// so clearing them here changes whether those handlers mirror.
        /// </summary>
        private void txtCstCodCofinsVenda_TextChanged(object sender, EventArgs e)
        {
            lblCstCofinsVenda.Text = "";
            lblCstDescricaoCofinsVenda.Text = "";
        }

        /// <summary>
        /// PIS-to-COFINS direction of the sale CST pair. The condition lists PIS first, but it
        /// tests the same three things as the COFINS button: source filled, partner empty, source
        /// not "0".
        /// </summary>
        private void btnCstPesqPisVenda_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CSTPIS_VENDA, true);
            usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);

            if (txtCstCodPisVenda.Text != "" && txtCstCodCofinsVenda.Text == "" && txtCstCodPisVenda.Text != "0")
            {
                pesquisa(enmPesquisa.CSTCOFINS_VENDA, txtCstCodPisVenda.Text, false);
                usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);
            }
        }

        /// <summary>
        /// Exit path without the "0" exclusion. Each lookup is still followed by its own
        /// usaNaturezaReceita call.
        /// </summary>
        private void txtCstCodPisVenda_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CSTPIS_VENDA, false);
            usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);

            if (txtCstCodPisVenda.Text != "" && txtCstCodCofinsVenda.Text == "")
            {
                pesquisa(enmPesquisa.CSTCOFINS_VENDA, txtCstCodPisVenda.Text, false);
                usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);
            }
        }

        /// <summary>
        /// Enter path for the PIS sale CST, mirroring into an empty COFINS field unless the text is
        /// "0".
        /// </summary>
        private void txtCstCodPisVenda_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.CSTPIS_VENDA, false);
                usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);

                if (txtCstCodPisVenda.Text != "" && txtCstCodCofinsVenda.Text == "" && txtCstCodPisVenda.Text != "0")
                {
                    pesquisa(enmPesquisa.CSTCOFINS_VENDA, txtCstCodPisVenda.Text, false);
                    usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);
                }
            }
        }

        /// <summary>
        /// Clearing lblCstPisVenda makes it equal to an empty lblCstCofinsVenda. That equality is
        /// the condition the nature-of-revenue handlers check before they mirror.
        /// </summary>
        private void txtCstCodPisVenda_TextChanged(object sender, EventArgs e)
        {
            lblCstPisVenda.Text = "";
            lblCstDescricaoPisVenda.Text = "";
        }

        #endregion

        #region CST PIS E COFINS COMPRA

        #region CST PIS COMPRA

        /// <summary>
        /// Purchase CSTs follow the sale pattern but never call usaNaturezaReceita. Enter mirrors
        /// PIS into an empty COFINS field unless the PIS text is "0".
        /// </summary>
        private void txtCstCodPisCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.CSTPIS_COMPRA, false);

                if (txtCstCodPisCompra.Text != "" && txtCstCodCofinsCompra.Text == "" && txtCstCodPisCompra.Text != "0")
                {
                    pesquisa(enmPesquisa.CSTCOFINS_COMPRA, txtCstCodPisCompra.Text, false);
                }
            }
        }

        /// <summary>
        /// On exit the mirror has no "0" exclusion, so "0" is passed on to an empty COFINS field.
        /// </summary>
        private void txtCstCodPisCompra_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CSTPIS_COMPRA, false);

            if (txtCstCodPisCompra.Text != "" && txtCstCodCofinsCompra.Text == "")
            {
                pesquisa(enmPesquisa.CSTCOFINS_COMPRA, txtCstCodPisCompra.Text, false);
            }
        }

        /// <summary>
        /// Clears both PIS purchase labels so they only show values from a lookup of the current
        /// text.
        /// </summary>
        private void txtCstCodPisCompra_TextChanged(object sender, EventArgs e)
        {
            lblCstPisCompra.Text = "";
            lblCstDescricaoPisCompra.Text = "";
        }

        /// <summary>
        /// The button path passes true and keeps the "0" exclusion of the Enter path.
        /// </summary>
        private void btnCstPesqPisCompra_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CSTPIS_COMPRA, true);

            if (txtCstCodPisCompra.Text != "" && txtCstCodCofinsCompra.Text == "" && txtCstCodPisCompra.Text != "0")
            {
                pesquisa(enmPesquisa.CSTCOFINS_COMPRA, txtCstCodPisCompra.Text, false);
            }
        }

        #endregion

        #region CST COFINS COMPRA

        /// <summary>
        /// COFINS-to-PIS direction of the purchase pair. Enter mirrors only into an empty PIS field
        /// and never for "0".
        /// </summary>
        private void txtCstCodCofinsCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.CSTCOFINS_COMPRA, false);

                if (txtCstCodPisCompra.Text == "" && txtCstCodCofinsCompra.Text != "" && txtCstCodCofinsCompra.Text != "0")
                {
                    pesquisa(enmPesquisa.CSTPIS_COMPRA, txtCstCodCofinsCompra.Text, false);
                }
            }
        }

        /// <summary>
        /// On exit, any non-empty COFINS text, "0" included, is looked up for an empty PIS field.
        /// </summary>
        private void txtCstCodCofinsCompra_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CSTCOFINS_COMPRA, false);

            if (txtCstCodPisCompra.Text == "" && txtCstCodCofinsCompra.Text != "")
            {
                pesquisa(enmPesquisa.CSTPIS_COMPRA, txtCstCodCofinsCompra.Text, false);
            }
        }

        /// <summary>
        /// Clears both COFINS purchase labels on every edit.
        /// </summary>
        private void txtCstCodCofinsCompra_TextChanged(object sender, EventArgs e)
        {
            lblCstCofinsCompra.Text = "";
            lblCstDescricaoCofinsCompra.Text = "";
        }

        /// <summary>
        /// Button lookup with true, followed by the same guarded mirror as Enter.
        /// </summary>
        private void btnCstPesqCofinsCompra_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CSTCOFINS_COMPRA, true);

            if (txtCstCodPisCompra.Text == "" && txtCstCodCofinsCompra.Text != "" && txtCstCodCofinsCompra.Text != "0")
            {
                pesquisa(enmPesquisa.CSTPIS_COMPRA, txtCstCodCofinsCompra.Text, false);
            }
        }

        #endregion

        #endregion

        #region CODIGOS BASE CALCULO CRED

        #region PIS
        /// <summary>
        /// The credit base code pair repeats the PIS/COFINS mirror pattern without any extra
        /// handling. Edits clear both labels of the PIS side.
        /// </summary>
        private void txtIdBaseCalcCredPis_TextChanged(object sender, EventArgs e)
        {
            lblCodBaseCalcCredPis.Text = "";
            lblDescBaseCalcCredPis.Text = "";
        }
        /// <summary>
        /// Enter mirrors a non-zero PIS credit base code into an empty COFINS field.
        /// </summary>
        private void txtIdBaseCalcCredPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.BASECALCCREDPIS, false);

                if (txtIdBaseCalcCredCofins.Text == "" && txtIdBaseCalcCredPis.Text != "" && txtIdBaseCalcCredPis.Text != "0")
                {
                    pesquisa(enmPesquisa.BASECALCCREDCOFINS, txtIdBaseCalcCredPis.Text, false);
                }
            }
        }
        /// <summary>
        /// Exit path mirrors without the "0" check.
        /// </summary>
        private void txtIdBaseCalcCredPis_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.BASECALCCREDPIS, false);

            if (txtIdBaseCalcCredCofins.Text == "" && txtIdBaseCalcCredPis.Text != "")
            {
                pesquisa(enmPesquisa.BASECALCCREDCOFINS, txtIdBaseCalcCredPis.Text, false);
            }
        }
        /// <summary>
        /// Button path passes true and keeps the "0" check.
        /// </summary>
        private void btnBaseCalcCredPis_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.BASECALCCREDPIS, true);

            if (txtIdBaseCalcCredCofins.Text == "" && txtIdBaseCalcCredPis.Text != "" && txtIdBaseCalcCredPis.Text != "0")
            {
                pesquisa(enmPesquisa.BASECALCCREDCOFINS, txtIdBaseCalcCredPis.Text, false);
            }
        }
        #endregion
        #region COFINS
        /// <summary>
        /// Clears both labels of the COFINS credit base code.
        /// </summary>
        private void txtIdBaseCalcCredCofins_TextChanged(object sender, EventArgs e)
        {
            lblCodBaseCalcCredCofins.Text = "";
            lblDescBaseCalcCredCofins.Text = "";
        }

        /// <summary>
        /// Enter mirrors a non-zero COFINS credit base code into an empty PIS field.
        /// </summary>
        private void txtIdBaseCalcCredCofins_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.BASECALCCREDCOFINS, false);

                if (txtIdBaseCalcCredCofins.Text != "" && txtIdBaseCalcCredPis.Text == "" && txtIdBaseCalcCredCofins.Text != "0")
                {
                    pesquisa(enmPesquisa.BASECALCCREDPIS, txtIdBaseCalcCredCofins.Text, false);
                }
            }
        }

        /// <summary>
        /// Exit path mirrors any non-empty text, "0" included.
        /// </summary>
        private void txtIdBaseCalcCredCofins_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.BASECALCCREDCOFINS, false);

            if (txtIdBaseCalcCredCofins.Text != "" && txtIdBaseCalcCredPis.Text == "")
            {
                pesquisa(enmPesquisa.BASECALCCREDPIS, txtIdBaseCalcCredCofins.Text, false);
            }
        }

        /// <summary>
        /// Button lookup with true, mirroring under the same conditions as Enter.
        /// </summary>
        private void btnBaseCalcCredCofins_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.BASECALCCREDCOFINS, true);

            if (txtIdBaseCalcCredCofins.Text != "" && txtIdBaseCalcCredPis.Text == "" && txtIdBaseCalcCredCofins.Text != "0")
            {
                pesquisa(enmPesquisa.BASECALCCREDPIS, txtIdBaseCalcCredCofins.Text, false);
            }
        }
        #endregion
        #endregion

        #region TIPOS CRED APURA PERIODO

        #region PIS
        /// <summary>
        /// Credit type codes use the same paired pattern. Edits clear both PIS-side labels.
        /// </summary>
        private void txtIdTipoCredApurPis_TextChanged(object sender, EventArgs e)
        {
            lblCodTipoCredApurPis.Text = "";
            lblDescTipoCredApurPis.Text = "";
        }

        /// <summary>
        /// Enter mirrors a non-zero PIS credit type into an empty COFINS field.
        /// </summary>
        private void txtIdTipoCredApurPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.TIPOCREDAPURPERIODOPIS, false);

                if (txtIdTipoCredApurPis.Text != "" && txtIdTipoCredApurCofins.Text == "" && txtIdTipoCredApurPis.Text != "0")
                {
                    pesquisa(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, txtIdTipoCredApurPis.Text, false);
                }
            }
        }

        /// <summary>
        /// Exit path mirrors without the "0" check.
        /// </summary>
        private void txtIdTipoCredApurPis_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.TIPOCREDAPURPERIODOPIS, false);

            if (txtIdTipoCredApurPis.Text != "" && txtIdTipoCredApurCofins.Text == "")
            {
                pesquisa(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, txtIdTipoCredApurPis.Text, false);
            }
        }

        /// <summary>
        /// Button lookup with true, then the "0"-excluding mirror.
        /// </summary>
        private void btnTipoCredApurPis_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.TIPOCREDAPURPERIODOPIS, true);

            if (txtIdTipoCredApurPis.Text != "" && txtIdTipoCredApurCofins.Text == "" && txtIdTipoCredApurPis.Text != "0")
            {
                pesquisa(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, txtIdTipoCredApurPis.Text, false);
            }
        }
        #endregion
        #region COFINS
        /// <summary>
        /// Clears both COFINS-side labels of the credit type.
        /// </summary>
        private void txtIdTipoCredApurCofins_TextChanged(object sender, EventArgs e)
        {
            lblCodTipoCredApurCofins.Text = "";
            lblDescTipoCredApurCofins.Text = "";
        }

        /// <summary>
        /// Enter mirrors a non-zero COFINS credit type into an empty PIS field.
        /// </summary>
        private void txtIdTipoCredApurCofins_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, false);

                if (txtIdTipoCredApurPis.Text == "" && txtIdTipoCredApurCofins.Text != "" && txtIdTipoCredApurCofins.Text != "0")
                {
                    pesquisa(enmPesquisa.TIPOCREDAPURPERIODOPIS, txtIdTipoCredApurCofins.Text, false);
                }
            }
        }

        /// <summary>
        /// Exit path mirrors any non-empty text.
        /// </summary>
        private void txtIdTipoCredApurCofins_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, false);

            if (txtIdTipoCredApurPis.Text == "" && txtIdTipoCredApurCofins.Text != "")
            {
                pesquisa(enmPesquisa.TIPOCREDAPURPERIODOPIS, txtIdTipoCredApurCofins.Text, false);
            }
        }

        /// <summary>
        /// Button lookup with true, then the guarded mirror.
        /// </summary>
        private void btnTipoCredApurCofins_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.TIPOCREDAPURPERIODOCOFINS, true);

            if (txtIdTipoCredApurPis.Text == "" && txtIdTipoCredApurCofins.Text != "" && txtIdTipoCredApurCofins.Text != "0")
            {
                pesquisa(enmPesquisa.TIPOCREDAPURPERIODOPIS, txtIdTipoCredApurCofins.Text, false);
            }
        }
        #endregion

        #endregion
        
        #region CODIGOS NATUREZA RECEITA
        #region COFINS
        /// <summary>
        /// Clears the code and description labels of the COFINS nature of revenue.
        /// </summary>
        private void txtIdNaturezaReceitaCofins_TextChanged(object sender, EventArgs e)
        {
            lblCodNaturezaReceitaCofins.Text = "";
            lblDescnaturezaReceitaCofins.Text = "";
        }

        /// <summary>
        /// Uses PesquisaNaturezareceita instead of Pesquisar. The PIS mirror also requires
        /// lblCstPisVenda and lblCstCofinsVenda to hold the same text: labels showing the same CST,
        /// or both empty, allow it, and different CSTs block it.
        /// </summary>
        private void txtIdNaturezaReceitaCofins_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                PesquisaNaturezareceita(enmPesquisa.NATRECEITACOFINS, false);

                if (txtIdNaturezaReceitaCofins.Text != "" && txtIdNaturezaReceitaPis.Text == "" && txtIdNaturezaReceitaCofins.Text != "0" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
                {
                    pesquisa(enmPesquisa.NATRECEITAPIS, txtIdNaturezaReceitaCofins.Text, false);
                }
            }
        }

        /// <summary>
        /// Does nothing while txtCstCodCofinsVenda reports Focused or while this field is empty.
        /// The mirror here has no "0" check but keeps the CST label equality rule.
        /// </summary>
        private void txtIdNaturezaReceitaCofins_Leave(object sender, EventArgs e)
        {
            if (!txtCstCodCofinsVenda.Focused && txtIdNaturezaReceitaCofins.Text != "")
            {
                PesquisaNaturezareceita(enmPesquisa.NATRECEITACOFINS, false);

                if (txtIdNaturezaReceitaPis.Text == "" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
                {
                    pesquisa(enmPesquisa.NATRECEITAPIS, txtIdNaturezaReceitaCofins.Text, false);
                }
            }
        }

        /// <summary>
        /// Button path with true. The mirror needs PIS empty, COFINS non-zero and equal CST labels.
        /// </summary>
        private void btnNaturezaReceitaCofins_Click(object sender, EventArgs e)
        {
            PesquisaNaturezareceita(enmPesquisa.NATRECEITACOFINS, true);

            if (txtIdNaturezaReceitaPis.Text == "" && txtIdNaturezaReceitaCofins.Text != "" && txtIdNaturezaReceitaCofins.Text != "0" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
            {
                pesquisa(enmPesquisa.NATRECEITAPIS, txtIdNaturezaReceitaCofins.Text, false);
            }
        }
        #endregion
        #region PIS
        /// <summary>
        /// Clears the code and description labels of the PIS nature of revenue.
        /// </summary>
        private void txtIdNaturezaReceitaPis_TextChanged(object sender, EventArgs e)
        {
            lblCodNaturezaReceitaPis.Text = "";
            lblDescNaturezaReceitaPis.Text = "";
        }

        /// <summary>
        /// Enter mirrors into an empty COFINS field only for a non-zero code and only when both
        /// sale CST labels match.
        /// </summary>
        private void txtIdNaturezaReceitaPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                PesquisaNaturezareceita(enmPesquisa.NATRECEITAPIS, false);

                if (txtIdNaturezaReceitaPis.Text != "" && txtIdNaturezaReceitaCofins.Text == "" && txtIdNaturezaReceitaPis.Text != "0" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
                {
                    pesquisa(enmPesquisa.NATRECEITACOFINS, txtIdNaturezaReceitaPis.Text, false);
                }
            }
        }

        /// <summary>
        /// Skipped while txtCstCodPisVenda reports Focused or when the field is empty. Otherwise it
        /// looks up the code and mirrors under the CST label equality rule.
        /// </summary>
        private void txtIdNaturezaReceitaPis_Leave(object sender, EventArgs e)
        {
            if (!txtCstCodPisVenda.Focused && txtIdNaturezaReceitaPis.Text != "")
            {
                PesquisaNaturezareceita(enmPesquisa.NATRECEITAPIS, false);

                if (txtIdNaturezaReceitaCofins.Text == "" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
                {
                    pesquisa(enmPesquisa.NATRECEITACOFINS, txtIdNaturezaReceitaPis.Text, false);
                }
            }
        }

        /// <summary>
        /// Button path with true, using the same mirror conditions as Enter.
        /// </summary>
        private void btnNaturezaReceitaPis_Click(object sender, EventArgs e)
        {
            PesquisaNaturezareceita(enmPesquisa.NATRECEITAPIS, true);

            if (txtIdNaturezaReceitaPis.Text != "" && txtIdNaturezaReceitaCofins.Text == "" && txtIdNaturezaReceitaPis.Text != "0" && lblCstPisVenda.Text == lblCstCofinsVenda.Text)
            {
                pesquisa(enmPesquisa.NATRECEITACOFINS, txtIdNaturezaReceitaPis.Text, false);
            }
        }
        #endregion
        #endregion

        private void btnHelpSped_Click(object sender, EventArgs e)
        {
            SolusApplication.AbrirBrowserLinkSped();
        }

        #region Verifica se o codigo de barras já esta sendo usado

        /// <summary>
        /// Runs VerificarCodigoBarras on every exit from the barcode field, even when the text did
        /// not change.
        /// </summary>
        private void txtCodBarra_Leave(object sender, EventArgs e)
        {
            VerificarCodigoBarras();
        }

        #endregion

        #region Setor KDS

        /// <summary>
        /// The KDS sector has no partner field, so its handlers only run the lookup: the button
        /// with true, and Enter and Leave with false.
        /// </summary>
        private void btnPesqSetorKds_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.SetorKDS, true);
        }

        private void txtCodSetorKds_TextChanged(object sender, EventArgs e)
        {
            lblSetorKds.Text = "";
        }

        private void txtCodSetorKds_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.SetorKDS, false);
        }

        private void txtCodSetorKds_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.SetorKDS, false);
            }
        }
        #endregion

        #region Produto Auxiliar

        /// <summary>
        /// Checking forces commission off and locks it. Unchecking only re-enables the box and does
        /// not restore its earlier value.
        /// </summary>
        private void chkProdutoAux_CheckedChanged(object sender, EventArgs e)
        {
            if (chkProdutoAux.Checked == true)
            {
                chkComissao.Checked = false;
                chkComissao.Enabled = false;
            }
            else
            {
                chkComissao.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Only the change to checked is tested against the database, so unchecking never queries.
        /// A failing query is logged and leaves the box checked.
        /// </summary>
        private void chkInativo_CheckedChanged(object sender, EventArgs e)
        {
            if (chkInativo.Checked)
            {
                //Verifica se existem embalagens ou composições que esse produto faça parte
                try
                {
                    // Single quotes in the barcode are doubled so the typed text stays inside one
                    // SQL string literal; for example, 12'3 becomes '12''3'.
                    DataSet dtEmbal = Global.Dados.db.AsDataset(string.Concat("SELECT * FROM CDEMBALAGEM WHERE CODBARRA_PROD = '", txtCodBarra.Text.Replace("'", "''"), "' order by CODBARRA_EMBAL"));

                    // The composition query runs only when the packaging query returned no rows,
                    // so a product in both shows only the packaging warning.
                    if (dtEmbal.Tables[0].Rows.Count > 0)
                    {
                        string codBarra_Embal = RetornaCodigosCompEmbal(dtEmbal, "CODBARRA_EMBAL");

                        // The warning and the uncheck depend on RetornaCodigosCompEmbal returning
                        // a non-empty string, not on the row count alone.
                        if (codBarra_Embal.Length > 0)
                        {
                            Msg.Warning("Produto que faz parte de uma embalagem não pode ser inativado." + Environment.NewLine + "Embalagem de código de barras: " + codBarra_Embal);
                            // Setting Checked to false raises this handler again, but the
                            // unchecked branch does nothing.
                            chkInativo.Checked = false;
                        }
                    }
                    else
                    {
                        DataSet dtComp = Global.Dados.db.AsDataset(string.Concat("SELECT * FROM CDCOMPOSICAO WHERE CODBARRA_PROD = '", txtCodBarra.Text.Replace("'", "''"), "' order by CODBARRA_COMP"));

                        if (dtComp.Tables[0].Rows.Count > 0)
                        {
                            string CodBarra_Comp = RetornaCodigosCompEmbal(dtComp, "CODBARRA_COMP");

                            if (CodBarra_Comp.Length > 0)
                            {
                                Msg.Warning("Produto que faz parte de uma composição não pode ser inativado." + Environment.NewLine + "Composição de código de barras: " + CodBarra_Comp);
                                chkInativo.Checked = false;
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    // A failure at any step is only logged, with no message to the user, and the
                    // checkbox stays as it was.
                    Global.logEv.Save("Erro ao verificar inativação de produto", err);
                }
            }
        }

        #region Unidade de compra

        /// <summary>
        /// Captures the current quantity before the format switch so it can be written back as an
        /// integer afterwards.
        /// </summary>
        private void lblUndCompra_TextChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 on a decimal rounds to nearest with ties to even: 2.7 gives 3, 2.5
            // gives 2 and 3.5 gives 4. Values outside the int range throw OverflowException.
            int vlrEmbalAtuInt = Convert.ToInt32(txtQtdEmbalagem.AsDecimal);  //Pega valor atual
            decimal vlrEmbalAtuDec = Convert.ToDecimal(txtQtdEmbalagem.AsDecimal);  //Pega valor atual

            // Only an empty purchase unit switches the quantity to integer form. A non-empty unit
            // leaves the current format untouched.
            if (string.IsNullOrEmpty(txtUndCompra.Text))
            {
                //Alterar para números inteiros
                txtQtdEmbalagem.AmountOfDecimals = 0;  //Nãe existem decimais
                txtQtdEmbalagem.AutoTypeValue = enmAutoTypeValue.Integer;  //Formato exibição 999999
                txtQtdEmbalagem.AsInt = vlrEmbalAtuInt; //Atrubui o valor do inteiro
            }
        }

        #endregion

        #region CEST

        /// <summary>
        /// CEST uses the single-field pattern with no partner: the button passes true, Enter goes
        /// through Pesquisar and Leave through pesquisa.
        /// </summary>
        private void btnProcuraCEST_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CEST, true);
        }
        private void txtCodCEST_TextChanged(object sender, EventArgs e)
        {
            lblDescricaoCEST.Text = "";
        }
        private void txtCodCEST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.CEST, false);
        }
        private void txtCodCEST_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CEST, false);
        }

        #endregion//CEST

        #region CNPJ Fabricante

        /// <summary>
        /// Unchecking disables the CNPJ field without clearing it, so a CNPJ typed earlier stays in
        /// the text.
        /// </summary>
        private void chkProduzidoEscalaRele_CheckedChanged(object sender, EventArgs e)
        {
            if (chkProduzidoEscalaRele.Checked == true)
            {
                txtCnpjFabricante.Enabled = true;                                
            }
            else
            {
                txtCnpjFabricante.Enabled = false;
            }
        }

        /// <summary>
        /// Validation runs on every exit from the field.
        /// </summary>
        private void txtCnpjFabricante_Leave(object sender, EventArgs e)
        {
            Valida_Cnpj();
        }

        /// <summary>
        /// Valido ends up true when the text is empty or Utils.ValidCNPJ returns false, and only
        /// then does the method clear the text, return focus to the field and warn. An accepted
        /// CNPJ leaves everything unchanged, while an empty field also produces the warning.
        /// </summary>
        private void Valida_Cnpj()
        {
            bool Valido = false;

            if (!string.IsNullOrEmpty(txtCnpjFabricante.Text))
            {
                if (Draberix.Functions.Utils.ValidCNPJ(txtCnpjFabricante.Text))
                {
                    Valido = false;
                }
                else
                {
                    Valido = true;
                }
            }
            else
            {
                Valido = true;
            }

            if (Valido)
            {
                // Clearing comes before Select, so focus returns to an empty field, and leaving it
                // empty again repeats the warning.
                txtCnpjFabricante.Text = "";
                txtCnpjFabricante.Select();
                Msg.Warning("CNPJ inválido!");                
            }

        }

        #endregion

        #region Produtos Auxiliares

        /// <summary>
        /// Both Enter and exit call AlterarQtdeProdutoAuxiliar, so pressing Enter and then leaving
        /// the field runs it twice.
        /// </summary>
        private void txtQuantidadeProdutoAuxiliar_Leave(object sender, EventArgs e)
        {
            AlterarQtdeProdutoAuxiliar();
        }

        private void txtQuantidadeProdutoAuxiliar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                AlterarQtdeProdutoAuxiliar();
            }
        }

        #endregion



        #endregion

    

        
    }
}
