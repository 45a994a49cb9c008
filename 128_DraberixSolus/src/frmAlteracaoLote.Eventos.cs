/*
 * Event handlers for a form that changes many products in one batch, where each checkbox marks a
 * field for change. Lookup buttons call a Pesquisa method with a fixed 0 or empty key, while
 * pressing Enter in a code box passes the typed code and then moves focus down a fixed chain of
 * fields. Each TextChanged handler empties the description label that belongs to its code box.
 * Each CheckedChanged handler hands its checkbox to HabilitaControles. Confirming runs
 * ExistemItens, PodeGravar and FaltaPreencher in that order, and only then calls Gravar.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Dialog;
using Draberix.Solus.Enums;
using enmTipoES = Draberix.Solus.Enums.enmProdutos.enmTipoES;
using enmPesquisa = Draberix.Solus.Enums.enmProdutos.enmPesquisa;

namespace Draberix.Solus
{
	public partial class frmAlteracaoLote : Form
	{
		/// <summary>
		/// The lookup buttons pass a fixed 0 or empty string instead of the box's content. The
		/// matching KeyDown handler passes the typed code instead, for example
		/// txtCodSubGrupo.AsInt.
		/// </summary>
		private void btnPesqSubGrupo_Click(object sender, EventArgs e)
		{
			PesquisaSubGrupo(0);
		}

		private void btnPesqUnidade_Click(object sender, EventArgs e)
		{
			PesquisaUnidade(string.Empty);
		}

		private void btnPesqUndCompra_Click(object sender, EventArgs e)
		{
			PesquisaUnidadeCompra(string.Empty);
		}

		private void btnPesqTipoProduto_Click(object sender, EventArgs e)
		{
			PesquisaTipoProduto(0);
		}

		private void btnPesqSetorBalanca_Click(object sender, EventArgs e)
		{
			PesquisaSetorBalanca(0);
		}

		private void btnPesqAliqNF_Click(object sender, EventArgs e)
		{
			PesquisaAliqNf(0);
		}

		private void btnPesqFamilia_Click(object sender, EventArgs e)
		{
			PesquisaFamilia(0);
		}

		private void btnPesqIPI_Click(object sender, EventArgs e)
		{
			PesquisaIPI(0);
		}

		private void btnPesqTipoCofins_Click(object sender, EventArgs e)
		{
			PesquisaTipoCofins(0);
		}

		private void btnPesqTipoPis_Click(object sender, EventArgs e)
		{
			PesquisaTipoPis(0);
		}

		/// <summary>
		/// The checks are nested so that only the first failing one reports. With no products, the
		/// user is sent to tbProdutos. With no change selected, the user is sent to tbDados.
		/// FaltaPreencher is consulted only after both checks pass.
		/// </summary>
		private void btnConfirmar_Click(object sender, EventArgs e)
		{
			if (ExistemItens())
			{
				if (PodeGravar())
				{
					// Selecting the button takes focus away from the field being edited. WinForms
					// then raises that field's Leave event, for example txtImpRemota_Leave, before
					// FaltaPreencher inspects the form. If FaltaPreencher reports a gap, nothing
					// more happens in this handler.
					btnConfirmar.Select();
					if (!FaltaPreencher())
					{
						Gravar();
					}
				}
				else
				{
					// The user is taken to the tab where the missing choice is made before the
					// warning appears.
					tcAlteracaoLote.SelectedTab = tbDados;
					Msg.Warning("Selecione pelo menos uma alteração para realizar esta operação!");
				}
			}
			else
			{
				tcAlteracaoLote.SelectedTab = tbProdutos;
				Msg.Warning("Não há produto a alterar. Favor verificar");
			}
		}

		private void btnPesqTributacao_Click(object sender, EventArgs e)
		{
			// The same PesquisaTributacao method serves both tax regimes. The regime argument
			// chooses which one; btnPesqTributacaoSimplesNacional_Click passes SimplesNacional.
			PesquisaTributacao(0, enmRegimeTributario.RegimeNormal);
		}

		private void btnPesqAliq_Click(object sender, EventArgs e)
		{
			PesquisaAliq(0);
		}

		private void btnPesquisaNCM_Click(object sender, EventArgs e)
		{
			PesquisaNcm("");
		}

		private void btnPesqTributacaoSimplesNacional_Click(object sender, EventArgs e)
		{
			PesquisaTributacao(0, enmRegimeTributario.SimplesNacional);
		}

		private void btnAliquotaECF_Click(object sender, EventArgs e)
		{
			PesquisaAliquotaECF(0);
		}

		/// <summary>
		/// Each click advances the box through three states in a cycle: Checked becomes
		/// Indeterminate, Indeterminate becomes Unchecked, and Unchecked becomes Checked. For
		/// example, a box that starts Checked reads Unchecked after two clicks and Checked again
		/// after three.
		/// </summary>
		private void cb_Click(object sender, EventArgs e)
		{
			switch (((CheckBox)sender).CheckState)
			{
				case CheckState.Checked:
					((CheckBox)sender).CheckState = CheckState.Indeterminate;
					break;
				case CheckState.Indeterminate:
					((CheckBox)sender).CheckState = CheckState.Unchecked;
					break;
				case CheckState.Unchecked:
					((CheckBox)sender).CheckState = CheckState.Checked;
					break;
			}
		}

		private void btnPesqCstPis_Click(object sender, EventArgs e)
		{
			// CST lookups for PIS and COFINS share one method per tax. The enmTipoES argument
			// picks the sale side (SAIDA) here, and the entry side (ENTRADA) in the Entrada
			// buttons.
			PesquisaCstPis(0, enmTipoES.SAIDA);
		}

		private void btnPesqCstCofins_Click(object sender, EventArgs e)
		{
			PesquisaCstCofins(0, enmTipoES.SAIDA);
		}

		private void btnBaseCalcCredPis_Click(object sender, EventArgs e)
		{
			// One PesquisaBaseCalcCred method serves both taxes. The enmPesquisa value tells it
			// whether the PIS or the COFINS field is being searched; the same applies to the
			// credit-type and revenue-nature lookups below.
			PesquisaBaseCalcCred(0, enmPesquisa.BASECALCCREDPIS);
		}

		private void btnTipoCredApurPis_Click(object sender, EventArgs e)
		{
			PesquisaTipoCredApurPer(0, enmPesquisa.TIPOCREDAPURPERIODOPIS);
		}

		private void btnNaturezaReceitaPis_Click(object sender, EventArgs e)
		{
			PesquisaNatReceita(0, enmPesquisa.NATRECEITAPIS);
		}

		private void btnBaseCalcCredCofins_Click(object sender, EventArgs e)
		{
			PesquisaBaseCalcCred(0, enmPesquisa.BASECALCCREDCOFINS);
		}

		private void btnTipoCredApurCofins_Click(object sender, EventArgs e)
		{
			PesquisaTipoCredApurPer(0, enmPesquisa.TIPOCREDAPURPERIODOCOFINS);
		}

		private void btnNaturezaReceitaCofins_Click(object sender, EventArgs e)
		{
			PesquisaNatReceita(0, enmPesquisa.NATRECEITACOFINS);
		}

		private void btnPesqCstPisEntrada_Click(object sender, EventArgs e)
		{
			PesquisaCstPis(0, enmTipoES.ENTRADA);
		}

		private void btnPesqCstCofinsEntrada_Click(object sender, EventArgs e)
		{
			PesquisaCstCofins(0, enmTipoES.ENTRADA);
		}

		/// <summary>
		/// Every code box follows the same pattern. Keys other than Return are ignored. The lookup
		/// runs with the typed code, and focus moves on only if the box still holds text
		/// afterwards. The sale-side chain runs Genero, Grupo, SubGrupo, Unidade, UndCompra,
		/// TipoProduto, SetorBalanca, Familia, AliqNF, Aliq, IPI, Tributacao, Simples Nacional,
		/// AliquotaECF, NCM, and then the CST fields.
		/// </summary>
		private void txtCodGenero_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaGenero(txtCodGenero.AsInt);
			if (txtCodGenero.Text != "")
			{
				txtCodGrupo.Select();
			}
		}

		private void txtCodGrupo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaGrupo(txtCodGrupo.AsInt);
			if (txtCodGrupo.Text != "")
			{
				txtCodSubGrupo.Select();
			}
		}

		private void txtCodSubGrupo_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaSubGrupo(txtCodSubGrupo.AsInt);
			if (txtCodSubGrupo.Text != "")
			{
				txtCodUnidade.Select();
			}
		}

		private void txtCodUnidade_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			// Unit codes are strings, so the trimmed text is passed rather than AsInt. The
			// emptiness check uses the untrimmed Text. A box holding only spaces therefore sends
			// "" to the lookup and still moves focus on.
			PesquisaUnidade(txtCodUnidade.Text.Trim());
			if (txtCodUnidade.Text != "")
			{
				txtCodUndCompra.Select();
			}
		}

		private void txtCodUndCompra_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaUnidadeCompra(txtCodUndCompra.Text.Trim());
			if (txtCodUndCompra.Text != "")
			{
				txtCodTipoProduto.Select();
			}
		}

		private void txtCodSetorBalanca_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaSetorBalanca(txtCodSetorBalanca.AsInt);
			if (txtCodSetorBalanca.Text != "")
			{
				txtCodFamilia.Select();
			}
		}

		private void txtIPI_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaIPI(txtIPI.AsInt);
			if (txtIPI.Text != "")
			{
				txtCodTributacao.Select();
			}
		}

		private void txtCodTipoPis_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaTipoPis(txtCodTipoPis.AsInt);
			if (txtCodTipoPis.Text != "")
			{
				// Focus goes to the first enabled box among PIS base, credit type and revenue
				// nature. If none of them is enabled, it falls back to txtPercPis.
				if (txtIdBaseCalcCredPis.Enabled)
				{
					txtIdBaseCalcCredPis.Select();
				}
				else if (txtIdTipoCredApurPis.Enabled)
				{
					txtIdTipoCredApurPis.Select();
				}
				else if (txtIdNaturezaReceitaPis.Enabled)
				{
					txtIdNaturezaReceitaPis.Select();
				}
				else
				{
					txtPercPis.Select();
				}
			}
		}

		/// <summary>
		/// Sends a Tab keystroke, so Enter on a checkbox moves to the next control in tab order.
		/// </summary>
		private void checkBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void txtCodTipoCofins_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaTipoCofins(txtCodTipoCofins.AsInt);
			if (txtCodTipoCofins.Text != "")
			{
				// Unlike the PIS branch, COFINS always selects txtIdBaseCalcCredCofins and does
				// not check whether it is enabled.
				txtIdBaseCalcCredCofins.Select();
			}
		}

		private void txtCodTributacao_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaTributacao(txtCodTributacao.AsInt, enmRegimeTributario.RegimeNormal);
			if (txtCodTributacao.Text != "")
			{
				txtCodTributacaoSimplesNacional.Select();
			}
		}

		/// <summary>
		/// This handler reads and looks up txtCodAliq, not a control named after AliqEcf. On a
		/// non-empty code, focus then moves to txtIPI.
		/// </summary>
		private void txtCodAliqEcf_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaAliq(txtCodAliq.AsInt);
			if (txtCodAliq.Text != "")
			{
				txtIPI.Select();
			}
		}

		private void txtCodAliqNF_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaAliqNf(txtCodAliqNF.AsInt);
			if (txtCodAliqNF.Text != "")
			{
				txtCodAliq.Select();
			}
		}

		private void txtCodFamilia_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaFamilia(txtCodFamilia.AsInt);
			if (txtCodFamilia.Text != "")
			{
				txtCodAliqNF.Select();
			}
		}

		private void txtCodTipoProduto_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaTipoProduto(txtCodTipoProduto.AsInt);
			if (txtCodTipoProduto.Text != "")
			{
				txtCodSetorBalanca.Select();
			}
		}

		/// <summary>
		/// Setting Handled stops the Enter from being processed further by the checkbox. Focus then
		/// jumps to the paired text box, txtMargemParam.
		/// </summary>
		private void cbMargemParam_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				txtMargemParam.Select();
			}
		}

		private void cbCorredor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				txtCorredor.Select();
			}
		}

		private void cbCFOP_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				txtCFOP.Select();
			}
		}

		/// <summary>
		/// The test uses KeyData, which includes modifier keys. Shift+Enter therefore does not
		/// trigger the lookup here, whereas handlers that test KeyCode react to Enter with or
		/// without modifiers.
		/// </summary>
		private void txtCodAliquotaECF_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaAliquotaECF(txtCodAliquotaECF.AsInt);
			if (txtCodAliquotaECF.Text != "")
			{
				txtCodNCM.Select();
			}
		}

		private void txtCodNCM_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaNcm(txtCodNCM.Text);
			if (txtCodNCM.Text != "")
			{
				txtCstPisCodVenda.Select();
			}
		}

		private void txtCodTributacaoSimplesNacional_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaTributacao(txtCodTributacaoSimplesNacional.AsInt, enmRegimeTributario.SimplesNacional);
			if (txtCodTributacaoSimplesNacional.Text != "")
			{
				txtCodAliquotaECF.Select();
			}
		}

		private void cbTributacaoSimplesNacional_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void txtCstPisCod_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaCstPis(txtCstPisCodVenda.AsInt, enmTipoES.SAIDA);
			// The form field ultimoCstPisVenda keeps the sale CST as it reads after the lookup.
			// This happens whether or not focus moves on.
			ultimoCstPisVenda = txtCstPisCodVenda.AsInt;
			if (txtCstPisCodVenda.Text != "")
			{
				txtCstPisCodCompra.Select();
			}
		}

		private void txtCstCofinsCod_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaCstCofins(txtCstCofinsCodVenda.AsInt, enmTipoES.SAIDA);
			// ultimoCstCofinsVenda keeps the COFINS sale CST in the same way as ultimoCstPisVenda
			// does for PIS.
			ultimoCstCofinsVenda = txtCstCofinsCodVenda.AsInt;
			if (txtCstCofinsCodVenda.Text != "")
			{
				txtCstCofinsCodCompra.Select();
			}
		}

		private void txtIdBaseCalcCredPis_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaBaseCalcCred(txtIdBaseCalcCredPis.AsInt, enmPesquisa.BASECALCCREDPIS);
			// These credit boxes advance on AsInt > 0 rather than on non-empty text. A code of 0
			// keeps focus in place even though the box holds text.
			if (txtIdBaseCalcCredPis.AsInt > 0)
			{
				txtIdTipoCredApurPis.Select();
			}
		}

		private void txtIdTipoCredApurPis_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaTipoCredApurPer(txtIdTipoCredApurPis.AsInt, enmPesquisa.TIPOCREDAPURPERIODOPIS);
			if (txtIdTipoCredApurPis.AsInt > 0)
			{
				// If revenue nature is disabled, it is skipped and focus goes straight to the PIS
				// percentage.
				if (txtIdNaturezaReceitaPis.Enabled)
				{
					txtIdNaturezaReceitaPis.Select();
				}
				else
				{
					txtPercPis.Select();
				}
			}
		}

		private void txtIdNaturezaReceitaPis_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaNatReceita(txtIdNaturezaReceitaPis.AsInt, enmPesquisa.NATRECEITAPIS);
			if (txtIdNaturezaReceitaPis.AsInt > 0)
			{
				txtPercPis.Select();
			}
		}

		private void txtPercPis_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Enter on the PIS percentage closes the PIS block and moves on to the COFINS sale
				// CST. There is no lookup here.
				txtCstCofinsCodVenda.Select();
			}
		}

		private void txtIdBaseCalcCredCofins_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaBaseCalcCred(txtIdBaseCalcCredCofins.AsInt, enmPesquisa.BASECALCCREDCOFINS);
			if (txtIdBaseCalcCredCofins.AsInt > 0)
			{
				txtIdTipoCredApurCofins.Select();
			}
		}

		private void txtIdTipoCredApurCofins_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaTipoCredApurPer(txtIdTipoCredApurCofins.AsInt, enmPesquisa.TIPOCREDAPURPERIODOCOFINS);
			if (txtIdTipoCredApurCofins.AsInt > 0)
			{
				if (txtIdNaturezaReceitaCofins.Enabled)
				{
					txtIdNaturezaReceitaCofins.Select();
				}
				else
				{
					txtPercCofins.Select();
				}
			}
		}

		private void txtIdNaturezaReceitaCofins_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}
			PesquisaNatReceita(txtIdNaturezaReceitaCofins.AsInt, enmPesquisa.NATRECEITACOFINS);
			if (txtIdNaturezaReceitaCofins.AsInt > 0)
			{
				txtPercCofins.Select();
			}
		}

		private void txtPercCofins_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				// Enter on the COFINS percentage leaves the tax fields and moves to txtCorredor.
				txtCorredor.Select();
			}
		}

		private void txtCstPisCodEntrada_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaCstPis(txtCstPisCodCompra.AsInt, enmTipoES.ENTRADA);
			if (txtCstPisCodCompra.Text != "")
			{
				// After the entry CST for PIS, focus goes to txtCodTipoPis, the start of the PIS
				// type and credit fields.
				txtCodTipoPis.Select();
			}
		}

		private void txtCstCofinsCodEntrada_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			PesquisaCstCofins(txtCstCofinsCodCompra.AsInt, enmTipoES.ENTRADA);
			if (txtCstCofinsCodCompra.Text != "")
			{
				txtCodTipoCofins.Select();
			}
		}

		private void txtCodGrupo_TextChanged(object sender, EventArgs e)
		{
			// Any edit to a code empties its description label. The label therefore never keeps
			// the description of an earlier code.
			lblDescGrupo.Text = "";
		}

		private void txtCodSubGrupo_TextChanged(object sender, EventArgs e)
		{
			lblDescSubGrupo.Text = "";
		}

		private void txtCodUnidade_TextChanged(object sender, EventArgs e)
		{
			lblDescUnidade.Text = "";
		}

		private void txtCodUndCompra_TextChanged(object sender, EventArgs e)
		{
			lblDescUndCompra.Text = "";
		}

		private void txtCodTipoProduto_TextChanged(object sender, EventArgs e)
		{
			lblDescTipoProduto.Text = "";
		}

		private void txtCodSetorBalanca_TextChanged(object sender, EventArgs e)
		{
			lblDescSetorBalanca.Text = "";
		}

		private void txtCodFamilia_TextChanged(object sender, EventArgs e)
		{
			lblDescFamilia.Text = "";
		}

		private void txtCodAliqNF_TextChanged(object sender, EventArgs e)
		{
			lblDescAliqNF.Text = "";
		}

		private void txtCodAliqEcf_TextChanged(object sender, EventArgs e)
		{
			// This handler is named after AliqEcf but clears lblDescAliq, the label paired with
			// txtCodAliq in the KeyDown handler above.
			lblDescAliq.Text = "";
		}

		private void txtIPI_TextChanged(object sender, EventArgs e)
		{
			lblDescIPI.Text = "";
		}

		private void txtCodTributacao_TextChanged(object sender, EventArgs e)
		{
			lblDescTributacao.Text = "";
		}

		private void txtCodTipoCofins_TextChanged(object sender, EventArgs e)
		{
			lblDescTipoCofins.Text = "";
		}

		private void txtCodTipoPis_TextChanged(object sender, EventArgs e)
		{
			lblDescTipoPis.Text = "";
		}

		private void txtCodGenero_TextChanged(object sender, EventArgs e)
		{
			lblDescrGenero.Text = "";
		}

		private void txtCodAliquotaECF_TextChanged(object sender, EventArgs e)
		{
			lblAliquotaECF.Text = "";
		}

		private void txtCodNCM_TextChanged(object sender, EventArgs e)
		{
			lblDescricaoNCM.Text = "";
		}

		private void txtCodTributacaoSimplesNacional_TextChanged(object sender, EventArgs e)
		{
			lblDescTributacaoSimplesNacional.Text = "";
		}

		private void txtCstPisCod_TextChanged(object sender, EventArgs e)
		{
			lblCstPisDescricaoVenda.Text = "";
		}

		private void txtCstCofinsCod_TextChanged(object sender, EventArgs e)
		{
			lblCstCofinsDescricaoVenda.Text = "";
		}

		private void txtCstPisCodEntrada_TextChanged(object sender, EventArgs e)
		{
			lblCstPisDescricaoCompra.Text = "";
		}

		private void txtCstCofinsCodEntrada_TextChanged(object sender, EventArgs e)
		{
			lblCstCofinsDescricaoCompra.Text = "";
		}

		private void cbGrupo_CheckedChanged(object sender, EventArgs e)
		{
			// Each checkbox passes itself, so HabilitaControles can tell which field was toggled.
			HabilitaControles(cbGrupo);
		}

		private void cbSubGrupo_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbSubGrupo);
		}

		private void cbGenero_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbGenero);
		}

		private void cbUnidade_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbUnidade);
		}

		private void cbUndCompra_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbUndCompra);
		}

		private void cbTipoProduto_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTipoProduto);
		}

		private void cbBalancaSetor_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbBalancaSetor);
		}

		private void cbFamilia_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbFamilia);
		}

		private void cbAliqNf_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbAliqNf);
		}

		private void cbAliq_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbAliq);
		}

		private void cbIPI_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbIPI);
		}

		private void cbTributacao_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTributacao);
		}

		private void cbTributacaoSimplesNacional_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTributacaoSimplesNacional);
		}

		private void cbAliquotaECF_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbAliquotaECF);
		}

		private void chkCodNcm_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCodNcm);
		}

		private void chkCstPisVenda_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCstPisVenda);
		}

		private void chkCstPisCompra_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCstPisCompra);
		}

		private void cbTipoPis_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTipoPis);
		}

		private void chkBaseCalcCredPis_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkBaseCalcCredPis);
		}

		private void chkTipoCredApurPis_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkTipoCredApurPis);
		}

		private void chkNaturezaReceitaPis_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkNaturezaReceitaPis);
		}

		private void chkPercPis_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkPercPis);
		}

		private void chkPercPisCompra_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkPercPisCompra);
		}

		private void chkCstCofinsVenda_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCstCofinsVenda);
		}

		private void chkCstCofinsCompra_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCstCofinsCompra);
		}

		private void cbTipoCofins_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTipoCofins);
		}

		private void chkBaseCalcCredCofins_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkBaseCalcCredCofins);
		}

		private void chkTipoCredApurCofins_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkTipoCredApurCofins);
		}

		private void chkNaturezaReceitaCofins_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkNaturezaReceitaCofins);
		}

		private void chkPercCofins_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkPercCofins);
		}

		private void chkPercCofinsCompra_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkPercCofinsCompra);
		}

		private void cbCorredor_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbCorredor);
		}

		private void chkExcNcm_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkExcNcm);
		}

		private void cbSubTrib_CheckedChanged(object sender, EventArgs e)
		{
			// The handler is named cbSubTrib but passes cbSubTribMVA to HabilitaControles.
			HabilitaControles(cbSubTribMVA);
		}

		private void cbSubTribNF_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbSubTribNF);
		}

		private void cbMargemParam_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbMargemParam);
		}

		private void cbCFOP_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbCFOP);
		}

		private void chkCfopEntrada_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCfopEntrada);
		}

		private void cbTipoSubtrib_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTipoSubtrib);
		}

		private void cbCodGrupoFiscal_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbCodGrupoFiscal);
		}

		private void chkComissao_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkComissao);
		}

		private void cbRedBCIcms_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbRedBCIcms);
		}

		private void cbCreditoIcms_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbCreditoIcms);
		}

		private void cbRedBCST_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbRedBCST);
		}

		private void chkImpRemota_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkImpRemota);
		}

		private void chkCodCest_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(chkCodCest);
		}

		private void txtImpRemota_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				return;
			}
			// txtImpRemota is looked up with its raw text, not trimmed and not converted with
			// AsInt. On a non-empty value, focus jumps to txtCodNCM.
			PesquisaImpRemota(txtImpRemota.Text);
			if (txtImpRemota.Text != "")
			{
				txtCodNCM.Select();
			}
		}

		private void txtImpRemota_Leave(object sender, EventArgs e)
		{
			// Leaving the box repeats the lookup when AsInt is non-zero, so a code typed without
			// pressing Enter is still looked up. An empty box or a zero code skips this step.
			if (txtImpRemota.AsInt != 0)
			{
				PesquisaImpRemota(txtImpRemota.Text);
			}
		}

		private void txtImpRemota_TextChanged(object sender, EventArgs e)
		{
			lblImpRemota.Text = "";
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// The button next to txtImpRemota opens its lookup with an empty string, like the
			// other lookup buttons.
			PesquisaImpRemota("");
		}

		private void cbTaxaServico_CheckedChanged(object sender, EventArgs e)
		{
			HabilitaControles(cbTaxaServico);
		}

		private void btnEtiqLote_Click(object sender, EventArgs e)
		{
			// The label batch is sent only when there are products. Unlike the Confirm button,
			// this gives no warning when the list is empty.
			if (ExistemItens())
			{
				enviarLoteEtiq();
			}
		}

		private void btnPesquisaCest_Click(object sender, EventArgs e)
		{
			// The CEST lookup starts from an empty string, as the NCM button does.
			PesquisaCest("");
		}
	}
}
