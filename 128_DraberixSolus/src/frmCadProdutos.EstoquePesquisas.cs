/*
 * Partial form logic for product editing that handles stock quantities, similar-item groups,
 * family price propagation, NCM/CEST code lookups and the lookup fields that fill form controls
 * from reference tables. A lookup runs from Pesquisar to pesquisa, which gets its query and filter
 * from getSQLPesquisa, opens an AdvancedQuery dialog when no code is typed, fills the form from
 * the chosen row, and then setProxCampo moves focus to the next field. The lists EstoqueAtual and
 * ItensSimilaresGravacao hold pending edits that gravaEstoques and gravaItensSimilares write to
 * the database. lstEstoquesAtuais is rebuilt from EstoqueAtual and must keep the same row order.
 * Stock saving branches on Global.Dados.par.Compras.IdCdTipoEstoque: when it is above zero, stock
 * is kept as one CDESTOQUE row per stock type; otherwise a single quantity is saved as a movement.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using Draberix.Models;
using Draberix.Forms;

namespace Draberix.Solus
{
	public partial class frmCadProdutos : mdlBaseEdit
	{
		/// <summary>
		/// Any listed similar item puts the current product and every listed barcode under one
		/// CODSIMILAR value. It reuses the product's existing value, or generates a new one when
		/// the query yields 0. An empty list removes the current product from its group. Any
		/// exception makes the method return false.
		/// </summary>
		private bool gravaItensSimilares()
		{
			try
			{
				if (ItensSimilaresGravacao.Count > 0)
				{
					int intCodSimilar = Global.Dados.db.SQL("SELECT CODSIMILAR FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text)).ToInt();
					
					if (intCodSimilar == 0)
						intCodSimilar = Global.Dados.dbu.GeneratorID("CODSIMILAR", "CODSIMILAR", enmTypeGenerator.Writing);
					
					// The current product is written first and with the same code as the listed
					// items, so it joins their group rather than staying apart.
					GravarItemSimilarIndividual(txtCodBarra.Text, intCodSimilar);
					
					for (int i=0; i <= ItensSimilaresGravacao.Count - 1; i++)
						GravarItemSimilarIndividual(ItensSimilaresGravacao[i], intCodSimilar);
				}
				else
					ApagaSimilarIndividual(txtCodBarra.Text);

				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// The duplicate check is an exact string comparison, so "123" and "123 " count as
		/// different items. A repeated barcode only shows a warning and leaves the list unchanged.
		/// </summary>
		private void AdicionaSimilar(string aCodBarra)
		{
			for (int i=0; i <= ItensSimilaresGravacao.Count - 1; i++)
				if (ItensSimilaresGravacao[i] == aCodBarra) {
					Msg.Warning("Item similar já inserido!");
					return;
				}

			ItensSimilaresGravacao.Add(aCodBarra);
		}
		
		/// <summary>
		/// With typed stock active, the add-stock button's enabled state decides whether stock can
		/// be edited; without typed stock editing is always allowed.
		/// </summary>
		private bool PodeEditarEstoque()
		{
			if (Global.Dados.par.Compras.IdCdTipoEstoque > 0)
				return btnAdicionarEstoque.Enabled;
			else
				return true;
		}
		
		/// <summary>
		/// This is true only in typed-stock mode when at least one CDESTOQUE row exists for the
		/// trimmed barcode; without typed stock it is always false.
		/// </summary>
		private bool PossuiEstoque()
		{
			if (Global.Dados.par.Compras.IdCdTipoEstoque > 0)
				return (Global.Dados.db.SQL("SELECT COUNT(*) AS QTDE FROM CDESTOQUE WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text.Trim())).ToInt() >= 1);
			else
				return false;
		}
		
		/// <summary>
		/// Each stock type may appear once in EstoqueAtual. An empty list allows any type.
		/// </summary>
		private bool PermiteIncluirEstoque(int aIdCdTipoEstoque)
		{
			for (int i=0; i <= EstoqueAtual.Count - 1; i++)
				if (EstoqueAtual[i].IdCdTipoEstoque == aIdCdTipoEstoque)
					return false;
			
			return true;
		}
		
		/// <summary>
		/// The view is cleared and rebuilt with its columns each time, so it always mirrors
		/// EstoqueAtual in the same order. removerEstoque depends on that order because it maps a
		/// selected row index straight to a list index.
		/// </summary>
		private void AtualizaListEstoqueAtual()
		{
			lstEstoquesAtuais.Clear();
			lstEstoquesAtuais.AddColumn("Tipo de Estoque", 300, HorizontalAlignment.Left);
			lstEstoquesAtuais.AddColumn("Qtde", 100, Global.RetMascara(Global.Dados.par.Geral.DigitsQtde), HorizontalAlignment.Right);
			
			for (int i=0; i <= EstoqueAtual.Count - 1; i++) {
				string[] items = new string[2];
				items[0] = EstoqueAtual[i].Descricao;
				items[1] = EstoqueAtual[i].Qtde.ToString();
				
				lstEstoquesAtuais.AddItems(items);
				
				// The row just added is the last one, so its Tag gets the matching EstoqueAtual
				// entry and a selected row leads back to its object.
				lstEstoquesAtuais.Items[lstEstoquesAtuais.Items.Count - 1].Tag = EstoqueAtual[i];
			}
		}
		
		/// <summary>
		/// An empty EstoqueAtual writes nothing and still returns true. In typed mode the CDESTOQUE
		/// rows are replaced. Otherwise only EstoqueAtual[0] is used and turned into a stock
		/// movement. A failure in the movement branch is logged by the inner catch and the method
		/// still returns true. A failure elsewhere returns false.
		/// </summary>
		private bool gravaEstoques(string aCodBarra)
		{
			try
			{
				DateTime dt = Global.Dados.db.DateTimeServer();
				
				string dtField = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Date, dt));
				string hrField = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.Time, dt));
				
				if (EstoqueAtual.Count > 0)
				{
					if (Global.Dados.par.Compras.IdCdTipoEstoque > 0)
					{

						// Deleting every row for the barcode first makes CDESTOQUE match
						// EstoqueAtual exactly; without it each save would add another row per
						// stock type.
						Global.Dados.db.ToModify("DELETE FROM CDESTOQUE WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(aCodBarra));
						
						for (int f=0; f<=EstoqueAtual.Count-1; f++) {
							SqlAssistant SQL = new SqlAssistant(Global.Dados.db, "CDESTOQUE");
							
							SQL.AddField("IDCDTIPOESTOQUE", EstoqueAtual[f].IdCdTipoEstoque);
							SQL.AddField("CODBARRA", aCodBarra);
							SQL.AddField("QTDE", EstoqueAtual[f].Qtde);
							// DHALTER takes the local DateTime.Now, while dt above comes from the
							// database server.
							SQL.AddField("DHALTER", enmTypeDateField.Date, DateTime.Now);
							SQL.AddField("CODUSUARIO", Usr.Codigo);
									
							SQL.Insert("IDCDESTOQUE");
						}

					}
					else
					{
						try
						{
							// The movement object is built with the sales stock type,
							// Vendas.IdCdTipoEstoque, and the current user is set on it before
							// Start is called.
							Solus.MovEstoque.AlterarEstoque MovEstoq = new Solus.MovEstoque.AlterarEstoque(Global.Dados.db, Global.Dados.dbu, Global.Dados.par.Vendas.IdCdTipoEstoque, 0, "", true);
							MovEstoq.CodigoUsuario = Usr.Codigo;
							MovEstoq.LoginUsuario = Usr.LoginUsuario;
							
							decimal EstoqueAtualValue = EstoqueAtual[0].Qtde;
							// The CDTELAS id for the CDPRODUTOS table is passed to Start with each
							// movement.
							Int32 TabID = Global.Dados.db.SQL("SELECT IDTELAS FROM CDTELAS WHERE NOME_TABELA = " + Global.Dados.dbu.QuotedStr("CDPRODUTOS")).ToInt();

							// On insert the whole quantity is moved from zero, and its sign picks
							// the direction: -5 becomes a Saida of 5, and 8 becomes an Entrada of
							// 8.
							if (StatusForm == enmStatusForm.dbInsert) {
								Solus.MovEstoque.TipoMovimentacao TipoMov = (EstoqueAtualValue < 0) ? Solus.MovEstoque.TipoMovimentacao.Saida : Solus.MovEstoque.TipoMovimentacao.Entrada;
								decimal QtdeMov = Math.Abs(EstoqueAtualValue);
								string ObsME = "Criação do cadastro do produto: " + aCodBarra + " - Data: " + dt.ToString("dd/MM/yyyy");
								
								MovEstoq.Start(aCodBarra, QtdeMov, ObsME, TipoMov, TabID, 0);
							} else {
								// The stored ESTOATU is the quantity before this save. For
								// example, old 10 and new 7 gives a Saida of 3, old 10 and new 12
								// gives an Entrada of 2, and equal values record no movement.
								decimal AntigoEstoque = Global.Dados.db.SQL("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(aCodBarra)).ToDecimal();

								if (AntigoEstoque != EstoqueAtualValue) {
									Solus.MovEstoque.TipoMovimentacao TipoMov = (EstoqueAtualValue < AntigoEstoque) ? Solus.MovEstoque.TipoMovimentacao.Saida : Solus.MovEstoque.TipoMovimentacao.Entrada;
									decimal QtdeMov = Math.Abs((EstoqueAtualValue - AntigoEstoque));
									string ObsME = "Alteração do produto: " + aCodBarra + " - pelo cadastro de produtos - Data: " + dt.ToString("dd/MM/yyyy");
									
									MovEstoq.Start(aCodBarra, QtdeMov, ObsME, TipoMov, TabID, 0);
								}
							}
						}
						catch (Exception exAlteraEstoque)
						{
							Global.logEv.Save(exAlteraEstoque);
						}
					}
				}

				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Only the first selected row is removed, and only after the user confirms. The remove
		/// button state is refreshed even when the user declines.
		/// </summary>
		private void removerEstoque()
		{
			if (lstEstoquesAtuais.SelectedIndices.Count > 0)
			{
				if (Msg.Question("Tem certeza que deseja remover este estoque do produto?")) {
					int index = lstEstoquesAtuais.SelectedIndices[0];

					// The same index removes the entry from EstoqueAtual because the list view was
					// built in EstoqueAtual order. The view is then rebuilt so both stay aligned.
					EstoqueAtual.RemoveAt(index);
					AtualizaListEstoqueAtual();
				}
				
				HabilitarRemoverEstoque();
			}
		}
		
		private void HabilitarRemoverEstoque()
		{
			// Removal is enabled only while more than one entry exists, so the button can never
			// take the last stock entry.
			btnRemoverEstoque.Enabled = EstoqueAtual.Count > 1;
		}
		
		/*
			Essa função verifica que um código de barra passado pertence a algum item do cadastro alternativo de produtos
			caso verdadeiro essa função retorna o código de barra do produto pai
		*/
		private bool PesquisaAlternativo(string CodBarraAlter, out string CodBarraPrinc) {
			string sqlComando = "SELECT CODBARRA FROM CDALTERNATIVO WHERE BARRA = " + Global.Dados.dbu.QuotedStr(CodBarraAlter);
			CodBarraPrinc = Global.Dados.db.SQL(sqlComando).ToString();
			return (CodBarraPrinc != "");
		}
		
		/// <summary>
		/// Prices and margins from the form are copied to every other product in the same family,
		/// after the user confirms. The caller's SqlAssistant is reused and cleared for each row,
		/// so any fields the caller added before this call are lost.
		/// </summary>
		private void PesquisaQtdeFamilias(int CodFamilia, SqlAssistant SQL)
		{
			bool RETORNO = false;
			
			///Faz a consulta para ver se os demais produtos da familia existem
			DataSet srTemp = Global.Dados.db.AsDataset("SELECT CODBARRA FROM CDPRODUTOS WHERE CODFAMILIA = " + CodFamilia.ToString() + " AND CODBARRA <> " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));

			// The first query excludes the current barcode, so it only finds other members of the
			// family; with no other member nothing is asked.
			if ((srTemp != null) && (srTemp.Tables.Count > 0) && (srTemp.Tables[0].Rows.Count > 0)) {
				///Se o retorno for verdadeiro pergunta se o usuario deseja editar os demais produtos da familia
				DataSet srFamilia = Global.Dados.db.AsDataset("SELECT PRECOENTR, PRECOCUSTO, PRECOMED, PRECOVEND, MARGBRUT, MARGPARAM FROM CDPRODUTOS WHERE CODFAMILIA = " + CodFamilia.ToString());
				// This count includes the current product when it is stored in that family. With
				// two members it is 2, which passes the check.
				int resultado = Global.Dados.db.SQL("SELECT COUNT(CODFAMILIA) FROM CDPRODUTOS WHERE CODFAMILIA = " + CodFamilia.ToString()).ToInt();
				
				if (resultado > 1) {
					if (Msg.Question("Este produto pertence a uma família. Deseja alterar os preços dos demais membros da família?"))
					{
						if (srFamilia.Tables.Count > 0 ) {
							if (srFamilia.Tables[0].Rows.Count > 0)
							{
								DateTime DataSistema = Global.Dados.db.DateTimeServer();

								for (int i=0; i<srTemp.Tables[0].Rows.Count; i++)
								{
									string CodBarra = Global.Dados.dbu.QuotedStr(ConvertValue.ToString("CODBARRA", i, srTemp));

									// Clearing on each pass keeps the previous row's fields from
									// piling up in the next UPDATE.
									SQL.Clear();
									
									SQL.AddField("PRECOENTR", txtPrecoEntrada.AsDecimal);
									SQL.AddField("PRECOCUSTO", txtPrecoCusto.AsDecimal);
									SQL.AddField("PRECOMED", txtPrecoMedio.AsDecimal);
									SQL.AddField("PRECOVEND", txtPrecoVenda.AsDecimal);
									SQL.AddField("MARGBRUT", txtMargBruta.AsDecimal);
									SQL.AddField("MARGPARAM", txtMargParam.AsDecimal);
									SQL.AddField("DTALTER", enmTypeDateField.Date, DataSistema);
									SQL.AddField("DTALTERPRECO", enmTypeDateField.Date, DataSistema);
									SQL.AddField("HRALTER", enmTypeDateField.Time, DataSistema);
									SQL.AddField("HRALTERPRECO", enmTypeDateField.Time, DataSistema);
									
									// Each UPDATE is limited to one other member's barcode, so the
									// product being edited is not touched here.
									RETORNO = SQL.Update("WHERE CODBARRA = " + CodBarra);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The NCM id for a code is returned, or 0 after a logged failure.
		/// </summary>
		private int pesquisaIdNcm(string codNcm){
			try
			{
				return Global.Dados.db.SQL("SELECT IDNCM FROM CDNCM WHERE CODNCM = " + Global.Dados.dbu.QuotedStr(codNcm)).ToInt();
			}
			catch (Exception ex)
			{
				Global.logEv.Save("Ocorreu uma falha ao pesquisa o IDNcm!\nSrc:" + ex.Source, ex);
				return 0;
			}
		}
		
		/// <summary>
		/// Reverse of pesquisaIdNcm: an id becomes its CODNCM text, or "" after a logged failure.
		/// </summary>
		private string pesquisaCodNcm(int idNcm){
			try
			{
				return Global.Dados.db.SQL("SELECT CODNCM FROM CDNCM WHERE IDNCM = '" + idNcm.ToString() + "'").ToString();
			}
			catch (Exception ex)
			{
				Global.logEv.Save("Ocorreu uma falha ao pesquisar o COD NCM!\nSrc:" + ex.Source, ex);
				return "";
			}
		}

		/// <summary>
		/// The string received is matched against CODCEST, and the ID_CEST found is returned as
		/// text, or "" after a logged failure.
		/// </summary>
		private string pesquisaIdCest(string idCest){
			try
			{
				return Global.Dados.db.SQL("SELECT ID_CEST FROM CDCEST WHERE CODCEST = " + Global.Dados.dbu.QuotedStr(idCest.ToString())).ToString();
			}
			catch (Exception ex)
			{
				Global.logEv.Save("Ocorreu uma falha ao pesquisar o ID CEST!\nSrc:" + ex.Source, ex);
				return "";
			}
		}

		/// <summary>
		/// A CEST id becomes its CODCEST text, or "" after a logged failure.
		/// </summary>
		private string pesquisaCodCest(int idCest){
			try
			{
				return Global.Dados.db.SQL("SELECT CODCEST FROM CDCEST WHERE ID_CEST = '" + idCest.ToString() + "'").ToString();
			}
			catch (Exception ex)
			{
				Global.logEv.Save("Ocorreu uma falha ao pesquisar o COD CEST!\nSrc:" + ex.Source, ex);
				return "";
			}
		}

		/// <summary>
		/// A nature-of-revenue lookup opens only when the sales CST is between 4 and 9, read from
		/// the label. A label showing 6 passes, while 1 shows a message and clears the nature
		/// field. An empty CST field asks for it first and sends focus there.
		/// </summary>
		private void PesquisaNaturezareceita(enmPesquisa tipoPesquisa, bool pesquisa)
		{
			bool temNaturezaR = false;

			switch (tipoPesquisa)
			{
				case enmPesquisa.NATRECEITACOFINS:
					if (txtCstCodCofinsVenda.Text != ""){
						if (ConvertValue.ToInt(lblCstCofinsVenda.Text) >= 4 && ConvertValue.ToInt(lblCstCofinsVenda.Text) <= 9) {
							temNaturezaR = true;
						}else{
							Msg.Information("CST não possui Natureza de Receita.");
							txtIdNaturezaReceitaCofins.Text = "";
						}
					} else {
						Msg.Information("É necessário escolher o CST primeiro.");
						txtCstCodCofinsVenda.Focus();
						txtIdNaturezaReceitaCofins.Text = "";
					}
				break;
				case enmPesquisa.NATRECEITAPIS:
					if (txtCstCodPisVenda.Text != ""){
						if (ConvertValue.ToInt(lblCstPisVenda.Text) >= 4 && ConvertValue.ToInt(lblCstPisVenda.Text) <= 9)
						{
							temNaturezaR = true;
						}else{
							Msg.Information("CST não possui Natureza de Receita.");
							txtIdNaturezaReceitaPis.Text = "";
						}
					}else{
						Msg.Information("É necessário escolher o CST primeiro.");
						txtCstCodPisVenda.Focus();
						txtIdNaturezaReceitaPis.Text = "";
					}
				break;
			}

			if (temNaturezaR) {
				Pesquisar(tipoPesquisa, pesquisa);
			}
		}

		/// <summary>
		/// When buscar is true the dialog is always forced. When it is false, the dialog opens only
		/// if the code field counts as empty. For example, a typed "15" is looked up directly and
		/// "" opens the dialog. Focus moves on only after a successful fill.
		/// </summary>
		private void Pesquisar(enmPesquisa tipoPesquisa, bool buscar)
		{
			buscar = ((! buscar) ? (getCodPesquisa(tipoPesquisa) == "") : true);
			
			if (pesquisa(tipoPesquisa, buscar))
				setProxCampo(tipoPesquisa);
		}
		
		/// <summary>
		/// Forcing the search drops any typed code so the dialog opens. With neither a forced
		/// search nor a code, nothing is searched and the result is false.
		/// </summary>
		private bool pesquisa(enmPesquisa tipoPesquisa, bool buscar)
		{
			bool RETORNO = false;
			
			string ID = (! buscar) ? getCodPesquisa(tipoPesquisa) : "";
			
			if ((buscar) || (ID != ""))
				RETORNO = pesquisa(tipoPesquisa, ID);

			return RETORNO;
		}
		
		private bool pesquisa(enmPesquisa tipoPesquisa, string ID)
		{
			return pesquisa(tipoPesquisa, ID, true);
		}
		
		/// <summary>
		/// An empty ID opens the search dialog, and cancelling it leaves ID empty. A missing or
		/// unfillable record calls setSelectPesquisa, with a message when exibeMSG is set.
		/// Exceptions are logged and return false without calling setSelectPesquisa.
		/// </summary>
		private bool pesquisa(enmPesquisa tipoPesquisa, string ID, bool exibeMSG)
		{
			try
			{
				bool RETORNO = false;
				
				string xFilter = "";
				
				string SQLCommand = getSQLPesquisa(tipoPesquisa, out xFilter);
				
				if (ID == "") {
					AdvancedQuery loFRM = getPesquisa(tipoPesquisa, SQLCommand, xFilter);
					
					if (loFRM.Confirmed())
						ID = loFRM.ID.ToString();
				}
				
				if (ID != "") {
					DataSet dsTemp = getDSPesquisa(tipoPesquisa, ID, SQLCommand, xFilter);
					RETORNO = preenchePesquisa(tipoPesquisa, dsTemp);

					if (! RETORNO) {
						string strTipoPesquisa = getTipoPesquisa(tipoPesquisa);
						
						if (exibeMSG)
							Msg.Information(strTipoPesquisa + " não encontrado!");
					}
				}
				
				if (! RETORNO)
					setSelectPesquisa(tipoPesquisa);
				
				return RETORNO;
			}
			catch(Exception Ex)
			{
				string strTipoPesquisa = getTipoPesquisa(tipoPesquisa);

				Global.logEv.Save("Houve um erro ao pesquisar " + strTipoPesquisa + "\nSrc:" + Ex.Message);
				return false;
			}
		}
		
		/// <summary>
		/// A typed "0" counts as no code, so a lookup dialog opens, except for Unidade and
		/// UndCompra, where "0" is kept as entered. The "0" is also kept when the box has an
		/// AutoTypeValue other than None. Any exception gives "".
		/// </summary>
		private string getCodPesquisa(enmPesquisa tipoPesquisa)
		{
			try
			{
				talsatorTextBox txt = getCampoCodPesquisa(tipoPesquisa);
				string strRETORNO = txt.Text;
				
				bool bRetirarCodigoZero = true;
				bRetirarCodigoZero &= (tipoPesquisa != enmPesquisa.Unidade);
				bRetirarCodigoZero &= (tipoPesquisa != enmPesquisa.UndCompra);

				if (bRetirarCodigoZero && ((txt.Text == "0") && (txt.AutoTypeValue == enmAutoTypeValue.None)))
					strRETORNO = "";

				return strRETORNO;
			}
			catch
			{
				return "";
			}
		}
		
		/// <summary>
		/// Focus order after a successful lookup. Some cases also switch the tax tab first. Types
		/// with no case here, such as SetorKDS, CEST and TributacaoSimplesNacional, leave focus
		/// where it is.
		/// </summary>
		private void setProxCampo(enmPesquisa tipoPesquisa)
		{
			switch (tipoPesquisa)
			{
				case enmPesquisa.Genero:
					txtGrupo.Select();
					
				break;
				case enmPesquisa.Grupo:
					txtSubGrupo.Select();
				break;
				
				case enmPesquisa.SubGrupo:
					txtUnidade.Select();
				break;
				
				case enmPesquisa.Unidade:
					txtUndCompra.Select();
				break;
				
				case enmPesquisa.UndCompra:
					txtCodTipo.Select();
				break;
				
				case enmPesquisa.TipoProduto:
					chkServico.Select();
				break;
				
				case enmPesquisa.Setor:
					txtDescrBalanca.Select();
				break;
				
				case enmPesquisa.Familia:
					txtCodLoja.Select();
				break;

				case enmPesquisa.Loja:
					txtCodReferencia.Select();
				break;
				
				case enmPesquisa.NCM:
					txtExIpi.Select();
				break;
				
				case enmPesquisa.TipoFechamento:
					// Two TAB keystrokes are queued to the active window, moving focus two
					// controls ahead in tab order instead of selecting a named field.
					SendKeys.Send("{TAB}");
					SendKeys.Send("{TAB}");
				break;
				
				case enmPesquisa.ModeloTributacao:
					txtTributacao.Select();
				break;
				
				case enmPesquisa.TributacaoRegimeNormal:
					SendKeys.Send("{TAB}");
					SendKeys.Send("{TAB}");
				break;
				
				case enmPesquisa.ICMS:
					txtNF.Select();
				break;
				
				case enmPesquisa.ICMS_NF:
					txtECF.Select();
				break;
				
				case enmPesquisa.ICMS_ECF:
					tabImpostos.SelectedTab = tabTribPISCOFINS;
					txtPercPis.Select();
				break;
				case enmPesquisa.IPI: 
					tabImpostos.SelectedTab = tabTribICMS;
					txtTributacao.Select();
				break;
				case enmPesquisa.CFOPSAIDA: 
					txtCfopEntrada.Select();
				break;
				case enmPesquisa.CFOPENTRADA: 
					txtCodNCM.Select();
				break;
				case enmPesquisa.CSTPIS_COMPRA:
					txtPercPisEntrada.Select();
				break;
				case enmPesquisa.CSTPIS_VENDA:
					txtPercPis.Select();
				break;
				case enmPesquisa.PIS:
					txtCstCodPisCompra.Select();
				break;
				case enmPesquisa.CSTCOFINS_COMPRA:
					txtPercCofinsEntrada.Select();
				break;
				case enmPesquisa.CSTCOFINS_VENDA:
					txtPercCofins.Select();
				break;
				case enmPesquisa.COFINS: 
					txtCstCodCofinsCompra.Select();
				break;

				case enmPesquisa.BASECALCCREDPIS:
					txtIdTipoCredApurPis.Select();
				break;
				case enmPesquisa.TIPOCREDAPURPERIODOPIS:
					txtCstCodPisVenda.Select();
				break;
				case enmPesquisa.NATRECEITAPIS:
					txtPercCofins.Select();
				break;
				case enmPesquisa.BASECALCCREDCOFINS:
					txtIdTipoCredApurCofins.Select();
				break;
				case enmPesquisa.TIPOCREDAPURPERIODOCOFINS:
					txtCstCodCofinsVenda.Select();
				break;
				case enmPesquisa.NATRECEITACOFINS:
					txtPercPis.Select();
				break;
			}
		}
		
		/// <summary>
		/// Every type starts from the filter " INATIVO = 'N' ". Each case then adds to it with AND,
		/// replaces it, or clears it. For example, Grupo with the genre field holding 3 gives "
		/// INATIVO = 'N'  AND CODGENERO=3". A type with no case returns an empty command.
		/// </summary>
		private string getSQLPesquisa(enmPesquisa tipoPesquisa, out string xFilter)
		{
			xFilter = " INATIVO = 'N' ";
			
			string SQLCommand = "";
			
			switch (tipoPesquisa)
			{
				case enmPesquisa.Genero:
					SQLCommand = " SELECT CODGENERO AS COD, DESCRICAO AS DESCRICAO FROM CDGENEROS ";
				break;
				
				case enmPesquisa.Grupo:
					SQLCommand = " SELECT CODGRUPO AS COD, GRUPO AS DESCRICAO FROM CDGRUPOS ";
					// The group list depends on the genre field, so the genre must be filled
					// before groups can be filtered correctly.
					xFilter += " AND CODGENERO=" + getCodPesquisa(enmPesquisa.Genero);
				break;
				
				case enmPesquisa.SubGrupo:
					SQLCommand = " SELECT CODSUBGRUPO AS COD, DESCRICAO AS DESCRICAO FROM CDSUBGRUPOS ";
					xFilter += " AND CODGRUPO=" + getCodPesquisa(enmPesquisa.Grupo);
					xFilter += " AND CODGENERO=" + getCodPesquisa(enmPesquisa.Genero);
				break;
				
				case enmPesquisa.Unidade: case enmPesquisa.UndCompra:
					SQLCommand = " SELECT UNIDADE AS COD, DESCRICAO AS DESCRICAO, PERMFRACIONAR FROM CDUNIDADES ";
				break;
				
				case enmPesquisa.TipoProduto:
					SQLCommand = " SELECT CODTIPOPRODUTO AS COD, DESCRICAO AS DESCRICAO, VENDE FROM CDTIPOPRODUTO ";
				break;

				case enmPesquisa.SetorKDS:
					SQLCommand = " SELECT CODSETORKDS AS COD, DESCRICAO AS DESCRICAO, INATIVO FROM CDSETORKDS  ";
				break;
				
				case enmPesquisa.Setor:
					SQLCommand = " SELECT CODSETOR AS COD, DESCRICAO AS DESCRICAO, ETIQUETA FROM CDSETORBALANCA ";
					xFilter = "";
				break;
				
				case enmPesquisa.Familia:
					SQLCommand = " SELECT CODFAMILIA AS COD, DESCRICAO AS DESCRICAO FROM CDFAMILIAS ";
				break;
				
				case enmPesquisa.Loja:
					SQLCommand = " SELECT CODLOJA AS COD, FANTASIA AS DESCRICAO FROM EMPRESA ";
					xFilter = "";
				break;

				case enmPesquisa.NCM:
					SQLCommand = " SELECT CODNCM AS COD, DESCRICAO AS DESCRICAO, IDNCM FROM CDNCM  ";
				break;
				
				case enmPesquisa.TipoFechamento:
					SQLCommand = " SELECT IDTIPOFECHAMENTO AS COD, DESCRICAO AS DESCRICAO FROM CDTIPOFECHAMENTO ";
				break;
				
				case enmPesquisa.ModeloTributacao:
					// The Simples Nacional column or the regular tax column must be set and
					// non-zero, depending on usaCSOSN.
					SQLCommand = " SELECT IDTEMPLATE AS COD, DESCRTEMPLATE AS DESCRICAO, CDTEMPLATETRIB.* FROM CDTEMPLATETRIB ";
					
					if (usaCSOSN)
						xFilter += " AND (CODTRIBSN IS NOT NULL AND CODTRIBSN <> 0)";
					else
						xFilter += " AND (CODTRIBUTACAO IS NOT NULL AND CODTRIBUTACAO <> 0) ";
					
				break;
				
				case enmPesquisa.TributacaoRegimeNormal:
					SQLCommand = " SELECT CODTRIB AS COD, DESCRICAO AS DESCRICAO, ORIGEM, SITTRIB, REDDENTRO, REDFORA, PERCREDUC, SUBTRIB, SIMPLESNACIONAL FROM CDTRIBUTACAO  ";
					xFilter = " SIMPLESNACIONAL = 'N'";
				break;
				
				case enmPesquisa.TributacaoSimplesNacional:
					SQLCommand = " SELECT CODTRIB AS COD, DESCRICAO AS DESCRICAO, ORIGEM, SITTRIB, REDDENTRO, REDFORA, PERCREDUC, SUBTRIB,SIMPLESNACIONAL FROM CDTRIBUTACAO  ";
					xFilter = " SIMPLESNACIONAL = 'S'";
				break;
				
				case enmPesquisa.ICMS:
					SQLCommand = " SELECT CODALIQ AS COD, DESCRCAD AS DESCRICAO, DESCRECF, PERCENTUAL FROM CDALIQUOTA  ";
				break;
				
				case enmPesquisa.ICMS_NF:
					// ICMS_NF and ICMS_ECF reuse the ICMS query and its filter through a recursive
					// call.
					SQLCommand = getSQLPesquisa(enmPesquisa.ICMS, out xFilter);
				break;
				
				case enmPesquisa.ICMS_ECF:
					SQLCommand = getSQLPesquisa(enmPesquisa.ICMS, out xFilter);
				break;
				
				case enmPesquisa.IPI:
					SQLCommand = " SELECT CODCLASIPI AS COD, CLASSIFICACAO AS DESCRICAO, PERCIPI FROM CDCLASSIFICACAO ";
				break;
				
				case enmPesquisa.CFOPENTRADA:
					SQLCommand = " SELECT CODCFOP AS COD, NATUREZA AS DESCRICAO FROM CDCFOP";
					// The added text has no leading space, so it relies on the trailing space in
					// the default filter, giving " INATIVO = 'N' AND TIPOES = 'E'".
					xFilter += "AND TIPOES = 'E'";
					
				break;
				
				case enmPesquisa.CFOPSAIDA:
					SQLCommand = " SELECT CODCFOP AS COD, NATUREZA AS DESCRICAO FROM CDCFOP";
					xFilter +="AND TIPOES = 'S'";
				break;
				
				case enmPesquisa.PIS:
					SQLCommand = " SELECT IDCDTIPOPIS AS COD, DESCRICAO AS DESCRICAO FROM CDTIPOPIS  ";
					xFilter = "";
				break;
				
				case enmPesquisa.COFINS:
					SQLCommand = " SELECT IDCDTIPOCOFINS AS COD, DESCRICAO AS DESCRICAO FROM CDTIPOCOFINS  ";
					xFilter = "";
				break;
				
				case enmPesquisa.CSTPIS_COMPRA:
					SQLCommand = "SELECT ID_FIS_CST_PIS, DESCRICAO, COD_CST_PIS FROM FIS_CST_PIS";
					// The active filter is replaced, so purchase CSTs include rows marked for
					// entry or unmarked, inactive ones included.
					xFilter = "(TIPOES != 'S' OR TIPOES IS NULL)";
				break;
				
				case enmPesquisa.CSTPIS_VENDA:
					SQLCommand = "SELECT ID_FIS_CST_PIS, DESCRICAO, COD_CST_PIS FROM FIS_CST_PIS";
					xFilter = "(TIPOES != 'E' OR TIPOES IS NULL)";
				break;
				
				case enmPesquisa.CSTCOFINS_COMPRA:
					SQLCommand = "SELECT ID_FIS_CST_COFINS, DESCRICAO, COD_CST_COFINS FROM FIS_CST_COFINS";
					xFilter = "(TIPOES != 'S' OR TIPOES IS NULL)";
				break;
				
				case enmPesquisa.CSTCOFINS_VENDA:
					SQLCommand = "SELECT ID_FIS_CST_COFINS, DESCRICAO, COD_CST_COFINS FROM FIS_CST_COFINS";
					xFilter = "(TIPOES != 'E' OR TIPOES IS NULL)";
				break;
				
				case enmPesquisa.BASECALCCREDPIS:
					SQLCommand = "SELECT id_base_calculo_credito_pis_cofins, descricao, cod_base_calculo_credito_pis_cofins FROM fis_base_calculo_credito_pis_cofins";
					xFilter = "";
				break;
				
				case enmPesquisa.BASECALCCREDCOFINS:
					SQLCommand = "SELECT id_base_calculo_credito_pis_cofins, descricao, cod_base_calculo_credito_pis_cofins FROM fis_base_calculo_credito_pis_cofins";
					xFilter = "";
				break;
				
				case enmPesquisa.TIPOCREDAPURPERIODOPIS:
				case enmPesquisa.TIPOCREDAPURPERIODOCOFINS:
					SQLCommand = "SELECT id_tipo_credito_pis_cofins, descricao, cod_tipo_credito_pis_cofins FROM fis_tipo_credito_pis_cofins";
					xFilter = "";
				break;
				
				case enmPesquisa.NATRECEITACOFINS:
					SQLCommand = "SELECT id_fis_natureza_receita_pis_cofins, descricao, cod_fis_natureza_receita_pis_cofins, cst_fis_natureza_receita_pis_cofins FROM fis_natureza_receita_pis_cofins";
					// Nature-of-revenue rows are limited to the CST shown in the sales COFINS
					// label, the same label PesquisaNaturezareceita checks.
					xFilter = "cst_fis_natureza_receita_pis_cofins = " + Global.Dados.dbu.QuotedStr(lblCstCofinsVenda.Text);
				break;
				
				case enmPesquisa.NATRECEITAPIS:
					SQLCommand = "SELECT id_fis_natureza_receita_pis_cofins, descricao, cod_fis_natureza_receita_pis_cofins, cst_fis_natureza_receita_pis_cofins FROM fis_natureza_receita_pis_cofins";
					// The PIS version uses the sales PIS label in the same way.
					xFilter = "cst_fis_natureza_receita_pis_cofins = " + Global.Dados.dbu.QuotedStr(lblCstPisVenda.Text);
				break;

				case enmPesquisa.CEST:
					SQLCommand = " SELECT CODCEST AS COD, DESCRICAO AS DESCRICAO, ID_CEST FROM CDCEST  ";
				break;
			}
			return SQLCommand;
		}
	}
}
