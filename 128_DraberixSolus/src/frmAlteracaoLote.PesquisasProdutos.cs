/*
 * Lookup and loading helpers for the batch product-change form. Each lookup takes a code, or opens
 * an AdvancedQuery search dialog when the code is empty or zero. It then reads the chosen row back
 * from the database and shows its code and description in a textbox and label pair. The
 * revenue-nature lookup first checks the PIS or COFINS CST field and narrows the search to that
 * CST's code through pesquisaCodCST. The CEST and remote printer lookups quote user text through
 * EscapaSql and clear their fields when nothing is found or a query fails. AdicionarProdutos fills
 * the product list from a joined query while advancing a progress bar, and PodeGravar and
 * ExistemItens report whether any change is ticked and whether any product is listed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Draberix.Solus.Enums;
using static Draberix.Solus.Enums.enmProdutos;

namespace Draberix.Solus
{
    public partial class frmAlteracaoLote : Form
    {
        #region//****************PESQUISAS***************//

        /// <summary>
        /// Fills the PIS or COFINS revenue-nature fields, chosen by enm. A cod of 0 lets the user
        /// pick from a dialog, and any other value is looked up directly. Any enm value other than
        /// NATRECEITAPIS is handled as COFINS in the checks and in the choice of CST below.
        /// </summary>
        private void PesquisaNatReceita(int cod, enmProdutos.enmPesquisa enm)
        {
            // A nature can only be chosen once a CST is entered. The message appears only when
            // both the code box and its description label are empty, so a filled box with an empty
            // label still passes this check.
            if (enm == enmProdutos.enmPesquisa.NATRECEITAPIS)
            {
                if ((txtCstPisCodVenda.Text == "") && (lblCstPisDescricaoVenda.Text == ""))
                {
                    Draberix.Dialog.Msg.Information("Para a pesquisa da Natureza de Receita,\n é necessário preencher o CST!");
                    txtCstPisCodVenda.Select();
                    return;
                }
                else if (!cst.Exists(c => c == txtCstPisCodVenda.AsInt))
                {
                    // The CST must be one of the values in the form's cst collection. Otherwise
                    // any old nature id is cleared and focus moves to that box.
                    Draberix.Dialog.Msg.Information("CST não possuí Natureza de Receita.");
                    txtIdNaturezaReceitaPis.Text = "";
                    txtIdNaturezaReceitaPis.Select();
                    return;
                }
            }
            else
            {
                // The same two checks, applied to the COFINS CST fields.
                if ((txtCstCofinsCodVenda.Text == "") && (lblCstCofinsDescricaoVenda.Text == ""))
                {
                    Draberix.Dialog.Msg.Information("Para a pesquisa da Natureza de Receita,\n é necessário preencher o CST!");
                    txtCstCofinsCodVenda.Select();
                    return;
                }
                else if (!cst.Exists(c => c == txtCstCofinsCodVenda.AsInt))
                {
                    Draberix.Dialog.Msg.Information("CST não possuí Natureza de Receita.");
                    txtIdNaturezaReceitaCofins.Text = "";
                    txtIdNaturezaReceitaCofins.Select();
                    return;
                }
            }

            // The description is cleared before searching, so a cancelled dialog or failed lookup
            // never leaves an old description beside a new id.
            if (enm == enmProdutos.enmPesquisa.NATRECEITAPIS)
            {
                lblDescNaturezaReceitaPis.Text = "";
            }
            else lblDescNaturezaReceitaCofins.Text = "";

            string sql = @" SELECT id_fis_natureza_receita_pis_cofins, descricao, cod_fis_natureza_receita_pis_cofins, cst_fis_natureza_receita_pis_cofins 
                            FROM fis_natureza_receita_pis_cofins";

            // tipoDevolucao receives the code stored for the typed CST id. The filter keeps only
            // natures whose CST column equals that text, and both the dialog and the direct lookup
            // use it, so an id belonging to another CST is rejected.
            string tipoDevolucao = "";
            if(enm == enmProdutos.enmPesquisa.NATRECEITAPIS)
            {
                tipoDevolucao = pesquisaCodCST(enmTipo.PIS, txtCstPisCodVenda.AsInt);
            }
            else
            {
                tipoDevolucao = pesquisaCodCST(enmTipo.COFINS, txtCstCofinsCodVenda.AsInt);
            }
            string filter = "cst_fis_natureza_receita_pis_cofins = '" + tipoDevolucao + "'";


            // With no code, the dialog lists only the filtered rows. If the user cancels, cod
            // stays 0 and the method ends with the description already cleared.
            if (cod == 0)
            {
                Draberix.Forms.AdvancedQuery query = new Draberix.Forms.AdvancedQuery(Global.Dados.db, this.Name, "Pesquisa");
                query.Text += " de Códigos de Natureza de Receita";
                query.Sql = sql;
                query.AditionalFilter = filter;

                query.AddColumn("Código", "id_fis_natureza_receita_pis_cofins", 60, HorizontalAlignment.Right);
                query.AddColumn("Descrição", "descricao", 500);
                query.AddColumn("Cód. Nat. Receita", "cod_fis_natureza_receita_pis_cofins", 100);
                query.AddColumn("Cód. CST", "cst_fis_natureza_receita_pis_cofins", 80);

                // The id of the confirmed row becomes cod and is then read through the same path
                // as a typed id.
                if (query.Confirmed())
                {
                    cod = query.ID.ToInt();
                }
            }

            if (cod != 0)
            {
                // The integer id and the filter are joined with AND, so the row must match both.
                // For example, cod 12 under CST code '01' returns row 12 only if its CST column is
                // '01'.
                DataSet dsNat = Global.Dados.db.AsDataset(sql + " WHERE id_fis_natureza_receita_pis_cofins = " + cod.ToString() + " AND " + filter);

                if (dsNat != null && dsNat.Tables.Count > 0 && dsNat.Tables[0].Rows.Count > 0)
                {
                    string desc = "";


                    // The description shown is the nature code and its text joined by " - ".
                    switch (enm)
                    {
                        case enmProdutos.enmPesquisa.NATRECEITACOFINS:
                            txtIdNaturezaReceitaCofins.AsInt = Draberix.Class.ConvertValue.ToInt("id_fis_natureza_receita_pis_cofins", dsNat);
                            desc = Draberix.Class.ConvertValue.ToString("cod_fis_natureza_receita_pis_cofins", dsNat) + " - " + Draberix.Class.ConvertValue.ToString("descricao", dsNat);
                            lblDescNaturezaReceitaCofins.Text = desc;
                            break;
                        case enmProdutos.enmPesquisa.NATRECEITAPIS:
                            txtIdNaturezaReceitaPis.AsInt = Draberix.Class.ConvertValue.ToInt("id_fis_natureza_receita_pis_cofins", dsNat);
                            desc = Draberix.Class.ConvertValue.ToString("cod_fis_natureza_receita_pis_cofins", dsNat) + " - " + Draberix.Class.ConvertValue.ToString("descricao", dsNat);
                            lblDescNaturezaReceitaPis.Text = desc;
                            break;
                    }
                }
                else
                {
                    // When no row is found, the id box for the chosen tax is cleared before the
                    // warning, so an invalid id is not kept.
                    switch (enm)
                    {
                        case enmProdutos.enmPesquisa.NATRECEITAPIS:
                            txtIdNaturezaReceitaPis.Text = "";
                            break;
                        case enmProdutos.enmPesquisa.NATRECEITACOFINS:
                            txtIdNaturezaReceitaCofins.Text = "";
                            break;
                    }
                    Draberix.Dialog.Msg.Warning("Natureza de Receita não encontrado!");
                }
            }
        }

        /// <summary>
        /// Returns, as text, the cod_cst_pis value of the fis_cst_pis row whose id is cod.
        /// PesquisaNatReceita compares this text with the CST column of the nature table.
        /// </summary>
        private string pesquisaCodCST(enmProdutos.enmTipo enm, int cod)
        {
            return Global.Dados.db.SQL("SELECT cod_cst_pis FROM fis_cst_pis WHERE id_fis_cst_pis = " + cod.ToString()).ToString();
        }

        /// <summary>
        /// Fills txtImpRemota and lblImpRemota from the remote printer table, opening a search
        /// dialog first when id is empty. Every path except a successful read ends with both fields
        /// cleared.
        /// </summary>
        private void PesquisaImpRemota(string id)
        {
            try
            {
                string sql = @" SELECT CODIMP_REMOTA, DESCRICAO, PORTA, PERM_FECHAR, INTERPRETADOR, INATIVO FROM CDIMP_REMOTA ";

                if (id == "")
                {
                    Draberix.Forms.AdvancedQuery query = new Draberix.Forms.AdvancedQuery(Global.Dados.db, "IMP_REMOTA", "SEARCH_IMP_REMOTA");
                    query.Text += " de Impressora Remota Simples";
                    query.Sql = sql;
                    query.Table = "CDIMP_REMOTA";

                    query.AddColumn("Id.", "CODIMP_REMOTA", 40);
                    query.AddColumn("Descrição", "DESCRICAO", 300);
                    query.AddColumn("Porta", "PORTA", 100);
                    query.AddColumn("Fechamento", "PERM_FECHAR", 40);
                    query.AddColumn("Interpretador", "INTERPRETADOR", 60);
                    query.AddColumn("Inativo", "INATIVO", 40);

                    if (query.Confirmed())
                    {
                        id = query.ID.ToString();
                    }
                }

                // Reached with an id typed by the user or returned by the dialog. A cancelled
                // dialog leaves id empty, so the code skips straight to clearing.
                if (id != "")
                {
                    // The id is compared as quoted text, with EscapaSql doubling any single quote
                    // inside it.
                    DataSet impRemota = Global.Dados.db.AsDataset(sql + " WHERE CODIMP_REMOTA = '" + EscapaSql(id) + "'");

                    if (impRemota.Tables[0].Rows.Count > 0)
                    {
                        txtImpRemota.Text = Draberix.Class.ConvertValue.ToString("CODIMP_REMOTA", impRemota);
                        lblImpRemota.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", impRemota);
                        
                        // Returning here skips the clearing below, which runs both for a missing
                        // row and for a cancelled search.
                        return;
                    }
                    else Draberix.Dialog.Msg.Warning("Não existe impressora remota cadastrada com este id!\nPor favor refaça a busca!");
                }


                //Se não encontrou nada ou limpou o campo, limpa os dados da pesquisa.
                txtImpRemota.Clear();
                lblImpRemota.Text = "";
            }
            catch (Exception Sqlex)
            {
                // Any exception thrown inside the try is shown to the user, logged with its
                // source, and followed by the same clearing as a miss.
                Draberix.Dialog.Msg.Error("Ocorreu uma falha ao realizar esta pesquisa!\nUm log de erro será gerado!");

                Global.logEv.Save("Ocorreu uma falha ao pesquisar o id de impressora remota\nSrc: " + Sqlex.Source, Sqlex);

                //Se não encontrou nada ou limpou o campo, limpa os dados da pesquisa.
                txtImpRemota.Clear();
                lblImpRemota.Text = "";
            }
        }

        #endregion

        #region//****************PESQUISASCEST***************//

        /// <summary>
        /// Works like PesquisaImpRemota, but for CEST codes. An empty code opens the dialog, and a
        /// found code fills txtCodCest with the stored code and lblDescricaoCest with its
        /// description. A miss, a cancel or an exception clears both.
        /// </summary>
        private void PesquisaCest(string cod)
        {
            try
            {
                string sql = @" SELECT CODCEST, ID_CEST, DESCRICAO, INATIVO FROM CDCEST ";

                if (cod == "")
                {
                    Draberix.Forms.AdvancedQuery query = new Draberix.Forms.AdvancedQuery(Global.Dados.db, "CEST", "SEARCHCEST");
                    query.Text += " de CEST";
                    query.Sql = sql;
                    query.Table = "CODCEST";

                    query.AddColumn("Cód.CEST", "CODCEST", 100);
                    query.AddColumn("Id.", "ID_CEST", 100);
                    query.AddColumn("Descrição", "DESCRICAO", 300);
                    query.AddColumn("Inativo", "INATIVO", 100);

                    if (query.Confirmed())
                    {
                        // The dialog's ID is used as the CEST code and is matched below against
                        // CODCEST.
                        cod = query.ID.ToString();
                    }
                }
                if (cod != "")
                {
                    DataSet cest = Global.Dados.db.AsDataset(sql + " WHERE CODCEST = '" + EscapaSql(cod) + "'");

                    if (cest.Tables[0].Rows.Count > 0)
                    {
                        txtCodCest.Text = Draberix.Class.ConvertValue.ToString("CODCEST", cest);
                        lblDescricaoCest.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", cest);
                        return;
                    }
                    else Draberix.Dialog.Msg.Warning("Não existe um CEST cadastrado com este código!\nPor favor refaça a busca!");
                }

                
                //Se não encontrou nada ou limpou o campo, limpa os dados da pesquisa.
                txtCodCest.Clear();
                lblDescricaoCest.Text = "";
            }
            catch (Exception Sqlex)
            {
                // Errors are reported, logged and followed by clearing, so the box never keeps a
                // code that could not be confirmed.
                Draberix.Dialog.Msg.Error("Ocorreu uma falha ao realizar esta pesquisa!\nUm log de erro será gerado!");

                Global.logEv.Save("Ocorreu uma falha ao pesquisar o Código de CEST\nSrc: " + Sqlex.Source, Sqlex);

                //Se não encontrou nada ou limpou o campo, limpa os dados da pesquisa.
                txtCodCest.Clear();
                lblDescricaoCest.Text = "";
            }
        }

        /// <summary>
        /// Maps a CEST code to its ID_CEST. On any exception the failure is logged and 0 is
        /// returned, so callers receive 0 when no id could be read.
        /// </summary>
        private int pesquisaIdCest(string codCest)
        {
            try
            {
                return Global.Dados.db.SQL("SELECT ID_CEST FROM CDCEST WHERE CODCEST = '"+ EscapaSql(codCest) +"'").ToInt();
            }
            catch(Exception SqlEx)
            {
                Global.logEv.Save("Ocorreu uma falha ao pesquisa o IDCEST!\nSrc:" + SqlEx.Source, SqlEx);
                return 0;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example,
        /// O'Brien becomes O''Brien. A null value becomes the empty string.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        #endregion
        


        /// <summary>
        /// Appends one list row for each product the query returns. The where text is added after
        /// the last join exactly as given, so it must be empty or a complete clause starting with
        /// WHERE. It may use any alias, including F for the supplier.
        /// </summary>
        public void AdicionarProdutos(string where)
        {
            // No supplier columns are selected, so DISTINCT folds the repeated rows that the
            // PRODFORN join gives for a product with several suppliers into one.
            string sql = "SELECT DISTINCT " +
                  "P.CODBARRA, P.DESCRICAO, G.DESCRICAO AS GENERO, GP.GRUPO, SGP.DESCRICAO AS SUBGRUPO, P.UNIDADE,  " +
                  "P.UNDCOMPRA, TP.DESCRICAO AS TIPOPRODUTO, SB.DESCRICAO AS SETORBALANCA, FM.DESCRICAO AS FAMILIA,  " +
                  "ALNF.DESCRCAD AS ALIQNF, AL.DESCRCAD AS ALIQUOTA, CL.CLASSIFICACAO AS IPI, TR.DESCRICAO AS TRIBUTACAO,  " +
                  "TC.DESCRICAO AS TIPOCOFINS, TPIS.DESCRICAO AS TIPOPIS, P.PESAVEL, P.ISS AS SERVICO,  " +
                  "P.IMPRIME, P.COMBUSTIVEL, P.PEGAR_PESO, P.PROMOCAO, P.CELULAR, P.INATIVO, P.PRODAUX,  " +
                  "P.USAPDA, P.PUBLICAWEB, P.DESTAQUEVITRINE, P.MARGPARAM, P.CORREDOR, P.CODCFOP, N.CODNCM, P.OBS,   " +
                  "P.ESTOATU, P.PRECOVEND, P.CODPROD, P.CODFABRIC, P.CODGRUPOFISCAL, P.PRECOCUSTO, P.MARGBRUT, P.ESTOMIN, P.ESTOIDEAL, " +
                  "P.CODALIQ, P.CODALIQNF, P.CODALIQECF, P.CODTRIB, P.CODTRIBSN " +
                  "FROM CDPRODUTOS P " +
                  "LEFT OUTER JOIN CDGENEROS G ON (G.CODGENERO = P.CODGENERO) " +
                  "LEFT OUTER JOIN CDGRUPOS GP ON (GP.CODGENERO = P.CODGENERO AND GP.CODGRUPO = P.CODGRUPO) " +
                  "LEFT OUTER JOIN CDSUBGRUPOS SGP ON (SGP.CODSUBGRUPO = P.CODSUBGRUPO AND SGP.CODGRUPO = GP.CODGRUPO AND SGP.CODGENERO = G.CODGENERO) " +
                  "LEFT OUTER JOIN CDTIPOPRODUTO TP ON (TP.CODTIPOPRODUTO = P.CODTIPOPRODUTO) " +
                  "LEFT OUTER JOIN CDSETORBALANCA SB ON (SB.CODSETOR = P.CODSETOR) " +
                  "LEFT OUTER JOIN CDFAMILIAS FM ON (FM.CODFAMILIA = P.CODFAMILIA) " +
                  "LEFT OUTER JOIN CDALIQUOTA ALNF ON (ALNF.CODALIQ = P.CODALIQNF) " +
                  "LEFT OUTER JOIN CDALIQUOTA AL ON (AL.CODALIQ = P.CODALIQ) " +
                  "LEFT OUTER JOIN CDCLASSIFICACAO CL ON (CL.CODCLASIPI = P.CODCLASIPI) " +
                  "LEFT OUTER JOIN CDTRIBUTACAO TR ON (TR.CODTRIB = P.CODTRIB) " +
                  "LEFT OUTER JOIN CDTIPOCOFINS TC ON (TC.IDCDTIPOCOFINS = P.IDCDTIPOCOFINS) " +
                  "LEFT OUTER JOIN CDTIPOPIS TPIS ON (TPIS.IDCDTIPOPIS = P.IDCDTIPOPIS) " +
                  "LEFT OUTER JOIN CDNCM N ON N.IDNCM = P.IDNCM "+
                  "LEFT OUTER JOIN PRODFORN PF ON P.CODBARRA = PF.CODBARRA "+
                  "LEFT OUTER JOIN CDFORNECEDOR F ON PF.CODFORN = F.CODFORN "+ where;

            // A null, table-less or empty result adds nothing and leaves the progress bar
            // untouched.
            DataSet Rs = Consulta_Base(sql);

            // BeginUpdate suspends redrawing of the list while rows are added, and the finally
            // block makes sure EndUpdate runs even if reading a row throws.
            lstProdutos.BeginUpdate();
            try
            {
                if (Rs != null && Rs.Tables.Count > 0 && Rs.Tables[0].Rows.Count > 0)
                {
                    // The bar counts rows: with 250 rows, Maximum is 250 and each pass adds 1, so
                    // the bar reaches its maximum on the last row.
                    pbPercent.Maximum = Rs.Tables[0].Rows.Count;
                    pbPercent.Minimum = 0;
                    pbPercent.Value = 0;
                    for (int i = 0; i <= Rs.Tables[0].Rows.Count - 1; i++)
                    {
                        // DoEvents lets the window process messages so the bar repaints during the
                        // loop. The 10 ms pause on each row adds about 2.5 s for 250 rows.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                        pbPercent.Value = pbPercent.Value + 1;
                        pbPercent.Update();
                        // The values below are added in a fixed order that must match the column
                        // order of lstProdutos.
                        List<string> lst = new List<string>();
                        lst.Add(Draberix.Class.ConvertValue.ToString("CODBARRA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("DESCRICAO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("GENERO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("GRUPO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("SUBGRUPO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("UNIDADE", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("UNDCOMPRA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("TIPOPRODUTO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("SETORBALANCA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("FAMILIA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("ALIQNF", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("ALIQUOTA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("IPI", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("TRIBUTACAO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("TIPOCOFINS", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("TIPOPIS", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("PESAVEL", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("SERVICO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("IMPRIME", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("COMBUSTIVEL", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("PEGAR_PESO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("CELULAR", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("INATIVO", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("PRODAUX", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("USAPDA", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("PUBLICAWEB", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("DESTAQUEVITRINE", i, Rs));
                        // Margins and prices are read as decimals and formatted with the mask
                        // RetMascara returns for the configured DigitsQtde setting.
                        lst.Add(Draberix.Class.ConvertValue.ToDecimal("MARGPARAM", i, Rs).ToString(RetMascara(Global.Dados.par.Geral.DigitsQtde)));
                        lst.Add(Draberix.Class.ConvertValue.ToDecimal("MARGBRUT", i, Rs).ToString(RetMascara(Global.Dados.par.Geral.DigitsQtde)));
                        lst.Add(Draberix.Class.ConvertValue.ToDecimal("PRECOCUSTO", i, Rs).ToString(RetMascara(Global.Dados.par.Geral.DigitsQtde)));
                        lst.Add(Draberix.Class.ConvertValue.ToDecimal("PRECOVEND", i, Rs).ToString(RetMascara(Global.Dados.par.Geral.DigitsQtde)));
                        lst.Add(Draberix.Class.ConvertValue.ToString("CORREDOR", i, Rs));
                        lst.Add(Draberix.Class.ConvertValue.ToString("CODCFOP", i, Rs));

                        lstProdutos.AddItems(lst.ToArray());
                    }
                    // Resets the bar once the last row has been added.
                    pbPercent.Value = 0;
                }
            }
            finally
            {
                lstProdutos.EndUpdate();
            }

        }
        
        /// <summary>
        /// Returns true when at least one checkbox directly inside pnDadosAlteracao, gbWeb, grpPis
        /// or grpCofins is fully checked. Each loop also tests !retorno, so scanning stops at the
        /// first match and later containers are skipped.
        /// </summary>
        private bool PodeGravar()
        {
            bool retorno = false;
            for (int i = 0; (i <= pnDadosAlteracao.Controls.Count - 1) && !retorno; i++)
            {
                Type tipo = pnDadosAlteracao.Controls[i].GetType();
                // The type name must be exactly CheckBox, so controls of a derived type, or
                // checkboxes nested in inner containers, are not examined.
                if (tipo.Name == "CheckBox")
                {
                    CheckBox chk = (CheckBox)pnDadosAlteracao.Controls[i];
                    // Checked is also true in the Indeterminate state, so that state is excluded
                    // explicitly.
                    if (chk.Checked && chk.CheckState != CheckState.Indeterminate) retorno = true;
                }
            }

            for (int i = 0; (i <= gbWeb.Controls.Count - 1) && !retorno; i++)
            {
                Type tipo = gbWeb.Controls[i].GetType();
                if (tipo.Name == "CheckBox")
                {
                    CheckBox chk = (CheckBox)gbWeb.Controls[i];
                    if (chk.Checked && chk.CheckState != CheckState.Indeterminate) retorno = true;
                }
            }

            for (int i = 0; (i <= grpPis.Controls.Count - 1) && !retorno; i++)
            {
                Type tipo = grpPis.Controls[i].GetType();
                if (tipo.Name == "CheckBox")
                {
                    CheckBox chk = (CheckBox)grpPis.Controls[i];
                    if (chk.Checked && chk.CheckState != CheckState.Indeterminate) retorno = true;
                }
            }

            for (int i = 0; (i <= grpCofins.Controls.Count - 1) && !retorno; i++)
            {
                Type tipo = grpCofins.Controls[i].GetType();
                if (tipo.Name == "CheckBox")
                {
                    CheckBox chk = (CheckBox)grpCofins.Controls[i];
                    if (chk.Checked && chk.CheckState != CheckState.Indeterminate) retorno = true;
                }
            }

            return retorno;
        }

        /// <summary>
        /// True when the product list holds at least one row.
        /// </summary>
        private bool ExistemItens()
        {
            return lstProdutos.Items.Count > 0;
        }
    }
}
