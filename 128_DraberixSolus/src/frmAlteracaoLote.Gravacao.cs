/*
 * Applies one set of edits to every product in lstProdutos, sending a separate update on
 * CDPRODUTOS for each barcode. Gravar asks for confirmation and locks the form. For each list row
 * it builds an SqlAssistant holding only the columns the user chose, and stops at the first update
 * that fails. The shared Gravou field carries that outcome to the code after the loop.
 * HabilitaControlesPisCofins sets which PIS/COFINS credit controls are enabled, and Gravar reads
 * those enabled states to decide whether the credit code fields are written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Sql_Assistant;
using Draberix.Controls;

namespace Draberix.Solus
{
    public partial class frmAlteracaoLote : System.Windows.Forms.Form
    {
        #region [.CONTROLS.]
        #endregion

        
        /// <summary>
        /// Runs the bulk change after a yes/no confirmation. If the user declines, nothing in the
        /// form or database changes.
        /// </summary>
        private void Gravar()
        {
            // The count shown is the number of rows in lstProdutos, which is also the number of
            // update calls the loop can make.
            string msgMsg = "ATENÇÃO!!! ESTE PROCEDIMENTO REALIZARÁ UMA ALTERAÇÃO DE PRODUTOS EM LOTE " +
                            "E DEPENDENDO DO NÚMERO DE PRODUTOS SELECIONADOS, ESTA OPERAÇÃO PODERÁ " +
                            "DEMORAR MUITOS MINUTOS.\n\n" +
                            "CONFIRMA A ALTERAÇÃO DE " + lstProdutos.Items.Count.ToString() +
                            " PRODUTOS EM LOTE?";

            if (Draberix.Dialog.Msg.Question(msgMsg))
            {
                // These flags are read before tcAlteracaoLote is disabled below. In WinForms a
                // control's Enabled getter returns false while any parent is disabled. If these
                // text boxes sit inside the tab control, reading them later would see false and
                // skip all six credit fields.
                bool habilitaIdBaseCalcCredPis = txtIdBaseCalcCredPis.Enabled; // permite alterar quando o campo for editável
                bool habilitaIdBaseCalcCredCofins = txtIdBaseCalcCredCofins.Enabled; // permite alterar quando o campo for editável
                bool habilitaIdTipoCredApurPis = txtIdTipoCredApurPis.Enabled; // permite alterar quando o campo for editável
                bool habilitaIdTipoCredApurCofins = txtIdTipoCredApurCofins.Enabled; // permite alterar quando o campo for editável 
                bool habilitaIdNaturezaReceitaPis = txtIdNaturezaReceitaPis.Enabled; // permite alterar quando o campo for editável
                bool habilitaIdNaturezaReceitaCofins = txtIdNaturezaReceitaCofins.Enabled; // permite alterar quando o campo for editável 

                btnConfirmar.Enabled = false;
                btnCancelar.Enabled = false;
                tcAlteracaoLote.Enabled = false;

                // The bar's range equals the product count, so each product moves it by exactly
                // one step.
                pbPercent.Maximum = lstProdutos.Items.Count;
                pbPercent.Minimum = 0;
                pbPercent.Value = 0;

                try
                {                    
                    List<string> SQls = new List<string>();
                    pbPercent.Value = 0;

                    // Each product gets its own Update call. A failure partway stops the loop but
                    // does not undo the products already updated before it.
                    for (int i = 0; i <= lstProdutos.Items.Count - 1; i++)
                    {
                        string codBarra = lstProdutos.Items[i].Text;
                        // The sale price comes from the list's column 30. The bulk margin uses it
                        // as the base, so this column index must match the list layout built in
                        // InicializaListaProdutos.
                        decimal precoVenda = Draberix.Class.ConvertValue.ToDecimal(lstProdutos.Items[i].SubItems[30].Text);

                        // The bar is advanced before the update runs, so after a failure it
                        // already counts the product that failed.
                        pbPercent.Value = pbPercent.Value + 1;
                        pbPercent.Update();
                        #region [.UPDATE ITEM.]
                        // A fresh assistant per product keeps the field list from carrying over
                        // between rows. Every row receives the same set of columns and values
                        // except PRECOVEND, which depends on that row's own price.
                        SqlAssistant sqlitem = new SqlAssistant(Global.Dados.db, "CDPRODUTOS");

                        // A checked box means the matching column is written with the form's
                        // value. An unchecked box leaves that column untouched in the database.
                        if (cbGenero.Checked) { sqlitem.AddField("CODGENERO", txtCodGenero.AsInt); }
                        if (cbGrupo.Checked) { sqlitem.AddField("CODGRUPO", txtCodGrupo.AsInt); }
                        if (cbSubGrupo.Checked) { sqlitem.AddField("CODSUBGRUPO", txtCodSubGrupo.AsInt); }
                        if (cbUnidade.Checked) { sqlitem.AddField("UNIDADE", txtCodUnidade.Text); }
                        if (cbUndCompra.Checked) { sqlitem.AddField("UNDCOMPRA", txtCodUndCompra.Text); }
                        if (cbTipoProduto.Checked) { sqlitem.AddField("CODTIPOPRODUTO", txtCodTipoProduto.AsInt); }
                        if (cbBalancaSetor.Checked) { sqlitem.AddField("CODSETOR", txtCodSetorBalanca.AsInt); }
                        if (cbFamilia.Checked) { sqlitem.AddField("CODFAMILIA", txtCodFamilia.AsInt); }
                        if (cbAliqNf.Checked) { sqlitem.AddField("CODALIQNF", txtCodAliqNF.AsInt); }
                        if (cbAliq.Checked) { sqlitem.AddField("CODALIQ", txtCodAliq.AsInt); }
                        if (cbIPI.Checked) { sqlitem.AddField("CODCLASIPI", txtIPI.AsInt); }
                        if (cbTributacao.Checked) { sqlitem.AddField("CODTRIB", txtCodTributacao.AsInt); }
                        if (cbTributacaoSimplesNacional.Checked) { sqlitem.AddField("CODTRIBSN", txtCodTributacaoSimplesNacional.AsInt); }
                        if (cbTipoCofins.Checked) { sqlitem.AddField("IDCDTIPOCOFINS", txtCodTipoCofins.AsInt); }
                        if (cbTipoPis.Checked) { sqlitem.AddField("IDCDTIPOPIS", txtCodTipoPis.AsInt); }

                        // Check box TRES estados
                        if (cbPesavel.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PESAVEL", cbPesavel.Checked); }
                        // For these three-state boxes, Indeterminate means leave the column as it
                        // is. Checked writes true and Unchecked writes false, so the user can both
                        // set and clear the flag in bulk.
                        if (cbServico.CheckState != CheckState.Indeterminate) { sqlitem.AddField("ISS", cbServico.Checked); }
                        if (cbSeparaUnidades.CheckState != CheckState.Indeterminate) { sqlitem.AddField("SEPARA_UNIDADES", cbSeparaUnidades.Checked); }
                        if (cbImprimirEtiq.CheckState != CheckState.Indeterminate) { sqlitem.AddField("IMPRIME", cbImprimirEtiq.Checked); }
                        if (cbCombustivel.CheckState != CheckState.Indeterminate) { sqlitem.AddField("COMBUSTIVEL", cbCombustivel.Checked); }
                        if (cbPegarPeso.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PEGAR_PESO", cbPegarPeso.Checked); }
                        if (chkDifereICMS.CheckState != CheckState.Indeterminate) { sqlitem.AddField("DIFEREICMS", chkDifereICMS.Checked); }
                        if (cbCelular.CheckState != CheckState.Indeterminate) { sqlitem.AddField("CELULAR", cbCelular.Checked); }
                        if (cbInativo.CheckState != CheckState.Indeterminate) { sqlitem.AddField("INATIVO", cbInativo.Checked); }
                        if (cbGeraProdAux.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PRODGERAAUX", cbGeraProdAux.Checked); }
                        if (cbProdAux.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PRODAUX", cbProdAux.Checked); }
                        if (cbUtilizaPDA.CheckState != CheckState.Indeterminate) { sqlitem.AddField("USAPDA", cbUtilizaPDA.Checked); }
                        if (cbPublicaWeb.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PUBLICAWEB", cbPublicaWeb.Checked); }
                        if (cbVitrine.CheckState != CheckState.Indeterminate) { sqlitem.AddField("DESTAQUEVITRINE", cbVitrine.Checked); }

                        if (cbMargemParam.Checked) { sqlitem.AddField("MARGPARAM", txtMargemParam.AsDecimal); }
                        // When the gross margin is applied, MARGBRUT is stored and the sale price
                        // is recomputed from this row's current price plus the margin percentage.
                        if (cbMargemBruta.Checked)
                        {
                            decimal margBruta = txtMargemBruta.AsDecimal;
                            sqlitem.AddField("MARGBRUT", margBruta);
                            decimal valorMargem = 0;

                            try
                            {
                                // Example: precoVenda 10.00 with margBruta 25 gives 10.00 * 25 /
                                // 100 = 2.50, and the sale price becomes 12.50.
                                valorMargem = ((precoVenda * margBruta) / 100);
                                // The margin amount is rounded to DigitsPrecoVenda decimals but
                                // never more than 4. With DigitsPrecoVenda 6, a margin of
                                // 1.2345678 becomes 1.2346.
                                valorMargem = Math.Round(valorMargem, Global.Dados.par.Geral.DigitsPrecoVenda > 4 ? 4 : Global.Dados.par.Geral.DigitsPrecoVenda);

                                valorMargem = precoVenda + valorMargem;
                            }
                            catch { valorMargem = 0; }

                            // The final price is rounded again with the full DigitsPrecoVenda. If
                            // the calculation above threw, the catch left 0 here, and PRECOVEND is
                            // written as 0.
                            valorMargem = Math.Round(valorMargem, Global.Dados.par.Geral.DigitsPrecoVenda);

                            sqlitem.AddField("PRECOVEND", valorMargem);
                        }
                        if (cbCorredor.Checked) { sqlitem.AddField("CORREDOR", txtCorredor.Text); }
                        if (cbCFOP.Checked) { sqlitem.AddField("CODCFOP", txtCFOP.AsInt); }
                        if (cbPedeNRSerie.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PEDE_NRSERIE", cbPedeNRSerie.Checked); }
                        if (cbPedeReceita.CheckState != CheckState.Indeterminate) { sqlitem.AddField("PEDE_RECEITA", cbPedeReceita.Checked); }

                        if (cbAliquotaECF.Checked) { sqlitem.AddField("CODALIQECF", txtCodAliquotaECF.AsInt); }
                        if (cbSubTribMVA.Checked) { sqlitem.AddField("PERCALIQSUBTRIB", txtPercMVA.AsDecimal); }
                        if (cbRedBCST.Checked) { sqlitem.AddField("PERCREDUCST", txtPercRedBCST.AsDecimal); }                       
                        if (cbRedBCIcms.Checked) { sqlitem.AddField("PERCREDUC", txtPercRedBCIcms.AsDecimal); }
                        if (cbCreditoIcms.Checked) { sqlitem.AddField("PERCICMSCR", txtCreditoIcms.AsDecimal); }
                        if (cbSubTribNF.Checked) { sqlitem.AddField("PERCALIQSUBTRIBNF", txtPercSubTribNF.AsDecimal); }
                        if (cbTipoSubtrib.Checked) { sqlitem.AddField("TIPOSUBTRIB", txtTipoSubTrib.Text); }
                        if (cbCodGrupoFiscal.Checked) { sqlitem.AddField("CODGRUPOFISCAL", txtGrupoFiscal.Text); }
                        if (chkComissao.Checked) { sqlitem.AddField("COMISSAO", txtComissao.AsDecimal); }
                        // IDNCM receives whatever pesquisaIdNcm returns for the typed code, not
                        // the text itself. ID_CEST below works the same way through
                        // pesquisaIdCest.
                        if (chkCodNcm.Checked) { sqlitem.AddField("IDNCM", pesquisaIdNcm(txtCodNCM.Text)); }
                        if (chkCstPisVenda.Checked) { sqlitem.AddField("CODCSTPIS", txtCstPisCodVenda.Text); }
                        if (chkCstCofinsVenda.Checked) { sqlitem.AddField("CODCSTCOFINS", txtCstCofinsCodVenda.Text); }
                        // The change date and time are added for every product regardless of the
                        // boxes. Even with nothing checked, each listed product gets an update
                        // that stamps DTALTER and HRALTER.
                        sqlitem.AddField("DTALTER", Draberix.Database.enmTypeDateField.Date, DateTime.Now);
                        sqlitem.AddField("HRALTER", Draberix.Database.enmTypeDateField.Time, DateTime.Now);

                        // The credit code fields need both their box checked and the text box
                        // enabled at the moment of confirmation. HabilitaControlesPisCofins
                        // disables these text boxes when the company does not claim the credit.
                        if (chkBaseCalcCredPis.Checked && habilitaIdBaseCalcCredPis) { sqlitem.AddField("COD_NAT_BC_CRED_PIS", txtIdBaseCalcCredPis.AsInt); }
                        if (chkTipoCredApurPis.Checked && habilitaIdTipoCredApurPis) { sqlitem.AddField("COD_TIPO_CREDITO_PIS", txtIdTipoCredApurPis.AsInt); }
                        if (chkNaturezaReceitaPis.Checked && habilitaIdNaturezaReceitaPis) { sqlitem.AddField("NAT_RECEITA_PIS", txtIdNaturezaReceitaPis.AsInt); }
                        if (chkPercPis.Checked) { sqlitem.AddField("PERCPIS", txtPercPis.AsDecimal); }
                        if (chkPercPisCompra.Checked) { sqlitem.AddField("PERCPIS_ENTRADA", txtPercPisCompra.AsDecimal); }
                        if (chkBaseCalcCredCofins.Checked && habilitaIdBaseCalcCredCofins) { sqlitem.AddField("COD_NAT_BC_CRED_COFINS", txtIdBaseCalcCredCofins.AsInt); }
                        if (chkTipoCredApurCofins.Checked && habilitaIdTipoCredApurCofins) { sqlitem.AddField("COD_TIPO_CREDITO_COFINS", txtIdTipoCredApurCofins.AsInt); }
                        if (chkNaturezaReceitaCofins.Checked && habilitaIdNaturezaReceitaCofins) { sqlitem.AddField("NAT_RECEITA_COFINS", txtIdNaturezaReceitaCofins.AsInt); }
                        if (chkPercCofins.Checked) { sqlitem.AddField("PERCCOFINS", txtPercCofins.AsDecimal); }
                        if (chkPercCofinsCompra.Checked) { sqlitem.AddField("PERCCOFINS_ENTRADA", txtPercCofinsCompra.AsDecimal); }
                        if (chkExcNcm.Checked) { sqlitem.AddField("EX_IPI", txtExcNcm.Text); }
                        if (chkCfopEntrada.Checked) { sqlitem.AddField("CODCFOP_ENTRADA", txtCfopEntrada.Text); }
                        if (chkCstPisCompra.Checked) { sqlitem.AddField("CODCSTPIS_ENTRADA", txtCstPisCodCompra.Text); }
                        if (chkCstCofinsCompra.Checked) { sqlitem.AddField("CODCSTCOFINS_ENTRADA", txtCstCofinsCodCompra.Text); }

                        if (cbTaxaServico.Checked) { sqlitem.AddField("PERCTAXA_SERV", txtTaxaServico.AsDecimal); }
                        if (chkImpRemota.Checked) { sqlitem.AddField("CODIMP_REMOTA", txtImpRemota.Text); }
                        if (chkCodCest.Checked) { sqlitem.AddField("ID_CEST", pesquisaIdCest(txtCodCest.Text)); }

                        if (chkFCP.Checked) { sqlitem.AddField("ALIQ_FCP", txtFCP.AsDecimal); } //ICMS FCP
                        if (chkFCPST.Checked) { sqlitem.AddField("ALIQ_FCPST", txtFCPST.AsDecimal); } //ICMS-ST FCP

                        // Rows are matched on CODBARRA, using the barcode from the list row's
                        // first column passed through QuotedStr. The result goes into the
                        // form-level Gravou field, which the code after the loop reads.
                        Gravou = sqlitem.Update("WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(codBarra));

                        // On the first failed update the user sees one error and the loop ends.
                        // Products after that row are not processed.
                        if (!Gravou)
                        {
                            Draberix.Dialog.Msg.Error("Não foi possivel gravar no banco de dados.");
                            break;
                        }

                        #endregion
                    }
                }
                finally
                {
                    // The finally block restores the controls even when an exception escapes the
                    // loop. chkProdInativo is re-enabled here as well.
                    btnConfirmar.Enabled = true;
                    btnCancelar.Enabled = true;
                    tcAlteracaoLote.Enabled = true;
                    chkProdInativo.Enabled = true;
                }

                // The list is rebuilt after both success and failure. If an exception escaped the
                // loop, this line and the steps after it do not run.
                InicializaListaProdutos();

                pbPercent.Value = 0;
                // With an empty product list the loop never runs, so Gravou keeps whatever value
                // it held before this call. Only when it is true are the data controls cleared and
                // the products tab shown.
                if (Gravou)
                {
                    LimparControlesDados();
                    Draberix.Dialog.Msg.Information("Operação realizada com sucesso!");
                    tcAlteracaoLote.SelectedTab = tbProdutos;
                }
            }
        }

        /// <summary>
        /// Sets which PIS/COFINS credit controls are enabled from apuraCredPisCofinsEmpresa. Gravar
        /// uses the enabled state of the credit text boxes to decide whether those columns are
        /// written.
        /// </summary>
        private void HabilitaControlesPisCofins()
        {
            if (this.apuraCredPisCofinsEmpresa == true)
            {
                // When the company claims the credit, only the four check boxes are enabled here.
                // The text boxes, buttons and labels keep whatever state they already had.
                chkBaseCalcCredPis.Enabled = chkTipoCredApurPis.Enabled = chkBaseCalcCredCofins.Enabled = chkTipoCredApurCofins.Enabled = true;
            }
            else
            {
                // Otherwise all sixteen base and credit-type controls for PIS and COFINS are
                // disabled. The natureza de receita controls are not touched by this method.
                chkBaseCalcCredPis.Enabled = txtIdBaseCalcCredPis.Enabled = btnBaseCalcCredPis.Enabled = lblDescBaseCalcCredPis.Enabled = chkTipoCredApurPis.Enabled =
                txtIdTipoCredApurPis.Enabled = btnTipoCredApurPis.Enabled = lblDescTipoCredApurPis.Enabled = chkBaseCalcCredCofins.Enabled =
                txtIdBaseCalcCredCofins.Enabled = btnBaseCalcCredCofins.Enabled = lblDescBaseCalcCredCofins.Enabled = chkTipoCredApurCofins.Enabled =
                txtIdTipoCredApurCofins.Enabled = btnTipoCredApurCofins.Enabled = lblDescTipoCredApurCofins.Enabled = false;
            }
        }
    }
}
