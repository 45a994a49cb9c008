/*
 * Runs the code lookups of the product screen. Each kind of enmPesquisa is mapped to its code text
 * box, its key column and a display name, and these maps drive three steps: building the search
 * dialog (getPesquisa), querying one row by code (getDSPesquisa), and writing that row's code and
 * descriptions into the form (preenchePesquisa). Every lookup field has the same handlers: Enter
 * calls Pesquisar with buscar false, the search button calls Pesquisar with true, leaving the
 * field calls pesquisa with false, and editing the text clears its labels. The tax code fields
 * also refresh codTribAnterior after each lookup, and usaCSOSN, set from the company regime,
 * decides which of the CST and CSOSN fields is active.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Models;
using Draberix.Solus.Enums;
using Draberix.Solus.Structs;

namespace Draberix.Solus
{
    // Lookups of the product screen: the pieces (frmCadProdutos.EstoquePesquisas.cs) build the SQL of each lookup and call these to
    // open the search, read the chosen row and fill the code field and its description label.
    public partial class frmCadProdutos
    {
        /// <summary>
        /// Declares an empty subclass of dbControls.cls_Estoque, so code inside this form can name
        /// that type as cls_Estoque with the base members unchanged.
        /// </summary>
        public class cls_Estoque : Draberix.Solus.dbControls.cls_Estoque { }

        private ralmefenEmpresa empresa;

        /// <summary>
        /// Returns the text box that holds the code of the given lookup; preenchePesquisa writes
        /// the found code into it and setSelectPesquisa focuses it. Kinds that share a key column
        /// still have their own field, for example Unidade and UndCompra both key on UNIDADE yet
        /// fill txtUnidade and txtUndCompra.
        /// </summary>
        private talsatorTextBox getCampoCodPesquisa(enmPesquisa tipoPesquisa)
        {
            switch (tipoPesquisa)
            {
                case enmPesquisa.Genero: return txtGenero;
                case enmPesquisa.Grupo: return txtGrupo;
                case enmPesquisa.SubGrupo: return txtSubGrupo;
                case enmPesquisa.Unidade: return txtUnidade;
                case enmPesquisa.UndCompra: return txtUndCompra;
                case enmPesquisa.TipoProduto: return txtCodTipo;
                case enmPesquisa.SetorKDS: return txtCodSetorKds;
                case enmPesquisa.Setor: return txtCodSetor;
                case enmPesquisa.Familia: return txtFamilia;
                case enmPesquisa.Loja: return txtCodLoja;
                case enmPesquisa.NCM: return txtCodNCM;
                case enmPesquisa.CEST: return txtCodCEST;
                case enmPesquisa.TipoFechamento: return txtIDTipoFechamento;
                case enmPesquisa.ModeloTributacao: return txtCodModelo;
                case enmPesquisa.TributacaoRegimeNormal: return txtTributacao;
                case enmPesquisa.TributacaoSimplesNacional: return txtCodCSOSN;
                case enmPesquisa.ICMS: return txtAliqProduto;
                case enmPesquisa.ICMS_NF: return txtNF;
                case enmPesquisa.ICMS_ECF: return txtECF;
                case enmPesquisa.IPI: return txtIPI;
                case enmPesquisa.CFOPENTRADA: return txtCfopEntrada;
                case enmPesquisa.CFOPSAIDA: return txtCfop;
                case enmPesquisa.PIS: return txtPis;
                case enmPesquisa.COFINS: return txtCofins;
                case enmPesquisa.CSTPIS_COMPRA: return txtCstCodPisCompra;
                case enmPesquisa.CSTPIS_VENDA: return txtCstCodPisVenda;
                case enmPesquisa.CSTCOFINS_COMPRA: return txtCstCodCofinsCompra;
                case enmPesquisa.CSTCOFINS_VENDA: return txtCstCodCofinsVenda;
                case enmPesquisa.BASECALCCREDPIS: return txtIdBaseCalcCredPis;
                case enmPesquisa.BASECALCCREDCOFINS: return txtIdBaseCalcCredCofins;
                case enmPesquisa.TIPOCREDAPURPERIODOPIS: return txtIdTipoCredApurPis;
                case enmPesquisa.TIPOCREDAPURPERIODOCOFINS: return txtIdTipoCredApurCofins;
                case enmPesquisa.NATRECEITAPIS: return txtIdNaturezaReceitaPis;
                case enmPesquisa.NATRECEITACOFINS: return txtIdNaturezaReceitaCofins;
            }
            // A kind not listed above gets null; setSelectPesquisa checks for this before
            // selecting.
            return null;
        }

        /// <summary>The key column of each lookup's table (the first column of its SQL).</summary>
        private string getChavePesquisa(enmPesquisa tipoPesquisa)
        {
            // Kinds reading the same table share a column: the three ICMS fields all query
            // CODALIQ, and the entry and exit CFOP both query CODCFOP. getDSPesquisa puts this
            // column in its WHERE clause.
            switch (tipoPesquisa)
            {
                case enmPesquisa.Genero: return "CODGENERO";
                case enmPesquisa.Grupo: return "CODGRUPO";
                case enmPesquisa.SubGrupo: return "CODSUBGRUPO";
                case enmPesquisa.Unidade: case enmPesquisa.UndCompra: return "UNIDADE";
                case enmPesquisa.TipoProduto: return "CODTIPOPRODUTO";
                case enmPesquisa.SetorKDS: return "CODSETORKDS";
                case enmPesquisa.Setor: return "CODSETOR";
                case enmPesquisa.Familia: return "CODFAMILIA";
                case enmPesquisa.Loja: return "CODLOJA";
                case enmPesquisa.NCM: return "CODNCM";
                case enmPesquisa.CEST: return "CODCEST";
                case enmPesquisa.TipoFechamento: return "IDTIPOFECHAMENTO";
                case enmPesquisa.ModeloTributacao: return "IDTEMPLATE";
                case enmPesquisa.TributacaoRegimeNormal: case enmPesquisa.TributacaoSimplesNacional: return "CODTRIB";
                case enmPesquisa.ICMS: case enmPesquisa.ICMS_NF: case enmPesquisa.ICMS_ECF: return "CODALIQ";
                case enmPesquisa.IPI: return "CODCLASIPI";
                case enmPesquisa.CFOPENTRADA: case enmPesquisa.CFOPSAIDA: return "CODCFOP";
                case enmPesquisa.PIS: return "IDCDTIPOPIS";
                case enmPesquisa.COFINS: return "IDCDTIPOCOFINS";
                case enmPesquisa.CSTPIS_COMPRA: case enmPesquisa.CSTPIS_VENDA: return "ID_FIS_CST_PIS";
                case enmPesquisa.CSTCOFINS_COMPRA: case enmPesquisa.CSTCOFINS_VENDA: return "ID_FIS_CST_COFINS";
                case enmPesquisa.BASECALCCREDPIS: case enmPesquisa.BASECALCCREDCOFINS: return "id_base_calculo_credito_pis_cofins";
                case enmPesquisa.TIPOCREDAPURPERIODOPIS: case enmPesquisa.TIPOCREDAPURPERIODOCOFINS: return "id_tipo_credito_pis_cofins";
                // The default covers NATRECEITAPIS, NATRECEITACOFINS and any kind not named above,
                // so a kind added to enmPesquisa without its own case is keyed on this column.
                default: return "id_fis_natureza_receita_pis_cofins";
            }
        }

        /// <summary>
        /// Gives the readable name that getPesquisa appends to the dialog title. Kinds whose enum
        /// name already reads well, such as Grupo, Setor, NCM or PIS, fall to the default and show
        /// the enum name itself.
        /// </summary>
        private string getTipoPesquisa(enmPesquisa tipoPesquisa)
        {
            switch (tipoPesquisa)
            {
                case enmPesquisa.Genero: return "Gênero";
                case enmPesquisa.SubGrupo: return "Subgrupo";
                case enmPesquisa.UndCompra: return "Unidade de compra";
                case enmPesquisa.TipoProduto: return "Tipo de produto";
                case enmPesquisa.Familia: return "Família";
                case enmPesquisa.TipoFechamento: return "Tipo de fechamento";
                case enmPesquisa.ModeloTributacao: return "Modelo de tributação";
                case enmPesquisa.TributacaoRegimeNormal: case enmPesquisa.TributacaoSimplesNacional: return "Tributação";
                case enmPesquisa.ICMS: case enmPesquisa.ICMS_NF: case enmPesquisa.ICMS_ECF: return "Alíquota";
                case enmPesquisa.CFOPENTRADA: case enmPesquisa.CFOPSAIDA: return "CFOP";
                default: return tipoPesquisa.ToString();
            }
        }

        /// <summary>
        /// Builds the search dialog for a lookup without opening it. The query is created with the
        /// form's Name and the key "Pesq" plus the enum name, for example PesqNCM. It lists the
        /// rows of SQLCommand, with xFilter handed over as the additional filter.
        /// </summary>
        private AdvancedQuery getPesquisa(enmPesquisa tipoPesquisa, string SQLCommand, string xFilter)
        {
            AdvancedQuery query = new AdvancedQuery(Global.Dados.db, this.Name, "Pesq" + tipoPesquisa.ToString());
            // Appends to the title the constructor set, so the caption reads as that title, then "
            // de ", then the display name; for UndCompra it ends in "de Unidade de compra".
            query.Text = query.Text + " de " + getTipoPesquisa(tipoPesquisa);
            query.Sql = SQLCommand;
            query.AditionalFilter = xFilter;
            return query;
        }

        /// <summary>
        /// Fetches the row of one typed code directly, with no dialog, by comparing the kind's key
        /// column with the quoted ID. For NCM, ID 123 and filter ATIVO = 1, the text added to
        /// SQLCommand is WHERE CODNCM = quoted 123 AND ATIVO = 1. SQLCommand must therefore end
        /// where a WHERE can follow and must have no WHERE of its own.
        /// </summary>
        private DataSet getDSPesquisa(enmPesquisa tipoPesquisa, string ID, string SQLCommand, string xFilter)
        {
            string sql = SQLCommand + " WHERE " + getChavePesquisa(tipoPesquisa) + " = " + Global.Dados.dbu.QuotedStr(ID);
            // A blank or whitespace-only filter adds nothing, so the SQL never gets a dangling
            // AND.
            if (xFilter.Trim() != "")
                sql += " AND " + xFilter;
            return Global.Dados.db.AsDataset(sql);
        }

        /// <summary>Fills the code field and the description label(s) of a lookup from the row found.</summary>
        private bool preenchePesquisa(enmPesquisa tipoPesquisa, DataSet ds)
        {
            // No data set, no table or no row means the code was not found. Returning false leaves
            // the code field and the labels as they were.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return false;

            // Only the first row is read. The SQL of each lookup must put the key in column 0 and
            // the description in column 1, and the CST, calculation base, credit type and revenue
            // nature lookups also need a code to show in column 2.
            DataRow r = ds.Tables[0].Rows[0];
            string cod = Convert.ToString(r[0]);
            string descr = Convert.ToString(r[1]);
            // The code is written before any label. Writing it raises TextChanged on the field,
            // and a TextChanged handler such as txtUnidade_TextChanged clears that lookup's
            // labels. Because the labels are filled afterwards, they survive.
            getCampoCodPesquisa(tipoPesquisa).Text = cod;

            switch (tipoPesquisa)
            {
                case enmPesquisa.Genero: lblGenero.Text = descr; break;
                case enmPesquisa.Grupo: lblGrupo.Text = descr; break;
                case enmPesquisa.SubGrupo: lblSubGrupo.Text = descr; break;
                case enmPesquisa.Unidade: lblUnidade.Text = descr; break;
                case enmPesquisa.UndCompra: lblUndCompra.Text = descr; break;
                case enmPesquisa.TipoProduto: lblDescrTipoProduto.Text = descr; break;
                case enmPesquisa.SetorKDS: lblSetorKds.Text = descr; break;
                case enmPesquisa.Setor: lblDescrSetor.Text = descr; break;
                case enmPesquisa.Familia: lblFamilia.Text = descr; break;
                case enmPesquisa.Loja: lblLoja.Text = descr; break;
                case enmPesquisa.NCM: lblDescricaoNCM.Text = descr; break;
                case enmPesquisa.CEST: lblDescricaoCEST.Text = descr; break;
                case enmPesquisa.TipoFechamento: lblDescrTipoFechamento.Text = descr; break;
                case enmPesquisa.ModeloTributacao:
                    lblModeloTributacao.Text = descr;
                    // The template brings the tax codes of the product.
                    txtTributacao.AsInt = ConvertValue.ToInt("CODTRIBUTACAO", ds);
                    txtCodCSOSN.AsInt = ConvertValue.ToInt("CODTRIBSN", ds);
                    break;
                case enmPesquisa.TributacaoRegimeNormal:
                    lblTributacao.Text = descr;
                    // Regime normal results must also carry ORIGEM and SITTRIB columns, read by
                    // name. They fill the origin and situation labels beside the description; the
                    // Simples Nacional case below reads the same two columns into its own labels.
                    lblOTrib.Text = ConvertValue.ToString("ORIGEM", ds);
                    lblTrib.Text = ConvertValue.ToString("SITTRIB", ds);
                    break;
                case enmPesquisa.TributacaoSimplesNacional:
                    lblDescCSOSN.Text = descr;
                    lblOCodCSOSN.Text = ConvertValue.ToString("ORIGEM", ds);
                    lblCodCSOSN.Text = ConvertValue.ToString("SITTRIB", ds);
                    break;
                case enmPesquisa.ICMS: lblAliqProduto.Text = descr; break;
                case enmPesquisa.ICMS_NF: lblNf.Text = descr; break;
                case enmPesquisa.ICMS_ECF: lblEcf.Text = descr; break;
                case enmPesquisa.IPI: lblIpi.Text = descr; break;
                case enmPesquisa.CFOPENTRADA: lblDescCfopEntrada.Text = descr; break;
                case enmPesquisa.CFOPSAIDA: lblCfop.Text = descr; break;
                case enmPesquisa.PIS: lblPis.Text = descr; break;
                case enmPesquisa.COFINS: lblCofins.Text = descr; break;
                // For these kinds column 0 is the id that goes into the field, while column 2 is
                // the code shown in its own label next to the description.
                case enmPesquisa.CSTPIS_COMPRA: lblCstPisCompra.Text = Convert.ToString(r[2]); lblCstDescricaoPisCompra.Text = descr; break;
                case enmPesquisa.CSTPIS_VENDA: lblCstPisVenda.Text = Convert.ToString(r[2]); lblCstDescricaoPisVenda.Text = descr; break;
                case enmPesquisa.CSTCOFINS_COMPRA: lblCstCofinsCompra.Text = Convert.ToString(r[2]); lblCstDescricaoCofinsCompra.Text = descr; break;
                case enmPesquisa.CSTCOFINS_VENDA: lblCstCofinsVenda.Text = Convert.ToString(r[2]); lblCstDescricaoCofinsVenda.Text = descr; break;
                case enmPesquisa.BASECALCCREDPIS: lblCodBaseCalcCredPis.Text = Convert.ToString(r[2]); lblDescBaseCalcCredPis.Text = descr; break;
                case enmPesquisa.BASECALCCREDCOFINS: lblCodBaseCalcCredCofins.Text = Convert.ToString(r[2]); lblDescBaseCalcCredCofins.Text = descr; break;
                case enmPesquisa.TIPOCREDAPURPERIODOPIS: lblCodTipoCredApurPis.Text = Convert.ToString(r[2]); lblDescTipoCredApurPis.Text = descr; break;
                case enmPesquisa.TIPOCREDAPURPERIODOCOFINS: lblCodTipoCredApurCofins.Text = Convert.ToString(r[2]); lblDescTipoCredApurCofins.Text = descr; break;
                case enmPesquisa.NATRECEITAPIS: lblCodNaturezaReceitaPis.Text = Convert.ToString(r[2]); lblDescNaturezaReceitaPis.Text = descr; break;
                case enmPesquisa.NATRECEITACOFINS: lblCodNaturezaReceitaCofins.Text = Convert.ToString(r[2]); lblDescnaturezaReceitaCofins.Text = descr; break;
            }
            // True is also returned for a kind without a case above; then only the code field was
            // written.
            return true;
        }

        /// <summary>
        /// Moves focus back to the lookup's code field. Nothing happens when the kind has no field
        /// or when the field cannot take focus, as with a disabled or hidden box.
        /// </summary>
        private void setSelectPesquisa(enmPesquisa tipoPesquisa)
        {
            talsatorTextBox txt = getCampoCodPesquisa(tipoPesquisa);
            if (txt != null && txt.CanSelect)
                txt.Select();
        }

        /// <summary>Looks up the CST/CSOSN of the Simples Nacional regime (dialog when buscar).</summary>
        private void PesquisaTributacaoCSOSN(bool buscar)
        {
            Pesquisar(enmPesquisa.TributacaoSimplesNacional, buscar);
        }

        /// <summary>Keeps the tax code the product had, so a changed code can be told apart.</summary>
        private int codTribAnterior = 0;

        /// <summary>
        /// Reads whichever tax field is active. When usaCSOSN is true it takes the CSOSN, otherwise
        /// the regime normal CST. Example: a company with regime code 1 has usaCSOSN true, so a
        /// CSOSN of 102 is stored even if txtTributacao still holds an older value.
        /// </summary>
        private void AtualizarCodTribAnterior()
        {
            codTribAnterior = usaCSOSN ? txtCodCSOSN.AsInt : txtTributacao.AsInt;
        }

        /// <summary>
        /// Enter runs the lookup with buscar false and only then stores codTribAnterior, so the
        /// stored code is whatever the lookup left in the field.
        /// </summary>
        private void txtTributacao_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisar(enmPesquisa.TributacaoRegimeNormal, false);
                AtualizarCodTribAnterior();
            }
        }

        /// <summary>
        /// Leaving goes through pesquisa rather than Pesquisar, and it also refreshes
        /// codTribAnterior afterwards.
        /// </summary>
        private void txtTributacao_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.TributacaoRegimeNormal, false);
            AtualizarCodTribAnterior();
        }

        /// <summary>
        /// Any edit clears the description, origin and situation together, so the three only show
        /// while they match the typed code.
        /// </summary>
        private void txtTributacao_TextChanged(object sender, EventArgs e)
        {
            lblTributacao.Text = "";
            lblOTrib.Text = "";
            lblTrib.Text = "";
        }

        /// <summary>
        /// The button passes buscar true, as every search button here does, then refreshes
        /// codTribAnterior like the Enter and Leave handlers do.
        /// </summary>
        private void btnTributacao_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.TributacaoRegimeNormal, true);
            AtualizarCodTribAnterior();
        }

        /// <summary>
        /// This is the only PIS handler here; like the other buttons it passes buscar true.
        /// </summary>
        private void btnPis_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.PIS, true);
        }

        /// <summary>The regime of the company decides whether the CSOSN (Simples Nacional) or the CST is used.</summary>
        private void EnableControlsTipoRegimeTribEmpresa()
        {
            // Regime code 1 selects CSOSN; any other value leaves usaCSOSN false and the CST field
            // active.
            usaCSOSN = Empresa.GetCodRegimeTributario(Sls.codEmpresa) == 1;
            // Each chained assignment sets a field and its button together. The two pairs always
            // get opposite values, so exactly one tax code field can be edited at a time.
            txtCodCSOSN.Enabled = btnPesqCSOSN.Enabled = usaCSOSN;
            txtTributacao.Enabled = btnTributacao.Enabled = !usaCSOSN;
        }

        /// <summary>
        /// Enter looks up the typed unit with buscar false; other keys pass through untouched.
        /// </summary>
        private void txtUnidade_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Unidade, false);
        }

        /// <summary>
        /// Leave calls pesquisa, not Pesquisar, again with buscar false.
        /// </summary>
        private void txtUnidade_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Unidade, false);
        }

        /// <summary>
        /// Clears the description as soon as the text changes, so a label never outlives the code
        /// it described.
        /// </summary>
        private void txtUnidade_TextChanged(object sender, EventArgs e)
        {
            lblUnidade.Text = "";
        }

        /// <summary>
        /// The button passes buscar true, while Enter and Leave pass false for the typed code.
        /// </summary>
        private void btnUnidade_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Unidade, true);
        }

        /// <summary>
        /// Purchase unit has its own field and label but shares the UNIDADE key with Unidade, so
        /// both read the same column.
        /// </summary>
        private void txtUndCompra_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.UndCompra, false);
        }

        private void txtUndCompra_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.UndCompra, false);
        }

        private void txtUndCompra_TextChanged(object sender, EventArgs e)
        {
            lblUndCompra.Text = "";
        }

        private void btnUndCompra_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.UndCompra, true);
        }

        private void txtCodTipo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.TipoProduto, false);
        }

        private void txtCodTipo_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.TipoProduto, false);
        }

        /// <summary>
        /// The cleared lblDescrTipoProduto is filled again only when preenchePesquisa finds a row
        /// for the code.
        /// </summary>
        private void txtCodTipo_TextChanged(object sender, EventArgs e)
        {
            lblDescrTipoProduto.Text = "";
        }

        private void btnConsultTipoProd_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.TipoProduto, true);
        }

        /// <summary>
        /// These handlers serve Setor alone, keyed on CODSETOR; SetorKDS is a separate kind with
        /// its own field and label.
        /// </summary>
        private void txtCodSetor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Setor, false);
        }

        private void txtCodSetor_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Setor, false);
        }

        private void txtCodSetor_TextChanged(object sender, EventArgs e)
        {
            lblDescrSetor.Text = "";
        }

        private void btnCodSetor_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Setor, true);
        }

        /// <summary>
        /// Família is keyed on CODFAMILIA, and its dialog caption uses the accented name from
        /// getTipoPesquisa.
        /// </summary>
        private void txtFamilia_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Familia, false);
        }

        private void txtFamilia_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Familia, false);
        }

        private void txtFamilia_TextChanged(object sender, EventArgs e)
        {
            lblFamilia.Text = "";
        }

        private void btnLocalizaFamilia_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Familia, true);
        }

        /// <summary>
        /// Loja is keyed on CODLOJA; its caption falls to the enum name Loja.
        /// </summary>
        private void txtCodLoja_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.Loja, false);
        }

        private void txtCodLoja_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.Loja, false);
        }

        private void txtCodLoja_TextChanged(object sender, EventArgs e)
        {
            lblLoja.Text = "";
        }

        private void btnPesqCodLoja_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.Loja, true);
        }

        /// <summary>
        /// NCM and CEST are separate kinds; only the NCM field is handled here, keyed on CODNCM.
        /// </summary>
        private void txtCodNCM_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.NCM, false);
        }

        private void txtCodNCM_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.NCM, false);
        }

        private void txtCodNCM_TextChanged(object sender, EventArgs e)
        {
            lblDescricaoNCM.Text = "";
        }

        private void btnProcuraNCM_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.NCM, true);
        }

        /// <summary>
        /// The closing type field holds an id, keyed on IDTIPOFECHAMENTO.
        /// </summary>
        private void txtIDTipoFechamento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.TipoFechamento, false);
        }

        private void txtIDTipoFechamento_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.TipoFechamento, false);
        }

        private void txtIDTipoFechamento_TextChanged(object sender, EventArgs e)
        {
            lblDescrTipoFechamento.Text = "";
        }

        private void btnTipoFechamento_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.TipoFechamento, true);
        }

        /// <summary>
        /// The product, NF and ECF rates all query CODALIQ, but each lookup writes only its own
        /// field and label, so the three can hold different rates.
        /// </summary>
        private void txtAliqProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.ICMS, false);
        }

        private void txtAliqProduto_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.ICMS, false);
        }

        private void txtAliqProduto_TextChanged(object sender, EventArgs e)
        {
            lblAliqProduto.Text = "";
        }

        private void btnPesqAliqProduto_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.ICMS, true);
        }

        private void txtNF_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.ICMS_NF, false);
        }

        private void txtNF_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.ICMS_NF, false);
        }

        private void txtNF_TextChanged(object sender, EventArgs e)
        {
            lblNf.Text = "";
        }

        private void btnNf_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.ICMS_NF, true);
        }

        private void txtECF_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.ICMS_ECF, false);
        }

        private void txtECF_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.ICMS_ECF, false);
        }

        private void txtECF_TextChanged(object sender, EventArgs e)
        {
            lblEcf.Text = "";
        }

        private void btnEcf_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.ICMS_ECF, true);
        }

        /// <summary>
        /// IPI is keyed on CODCLASIPI, and its description goes to lblIpi.
        /// </summary>
        private void txtIPI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.IPI, false);
        }

        private void txtIPI_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.IPI, false);
        }

        private void txtIPI_TextChanged(object sender, EventArgs e)
        {
            lblIpi.Text = "";
        }

        private void btnIpi_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.IPI, true);
        }

        /// <summary>
        /// txtCfop holds the exit CFOP (CFOPSAIDA), while txtCfopEntrada holds the entry CFOP; both
        /// query CODCFOP.
        /// </summary>
        private void txtCfop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.CFOPSAIDA, false);
        }

        private void txtCfop_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CFOPSAIDA, false);
        }

        private void txtCfop_TextChanged(object sender, EventArgs e)
        {
            lblCfop.Text = "";
        }

        private void btnPesqCfop_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CFOPSAIDA, true);
        }

        private void txtCfopEntrada_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pesquisar(enmPesquisa.CFOPENTRADA, false);
        }

        /// <summary>
        /// The entry CFOP follows the same Leave path through pesquisa as the exit one.
        /// </summary>
        private void txtCfopEntrada_Leave(object sender, EventArgs e)
        {
            pesquisa(enmPesquisa.CFOPENTRADA, false);
        }

        private void txtCfopEntrada_TextChanged(object sender, EventArgs e)
        {
            lblDescCfopEntrada.Text = "";
        }

        /// <summary>
        /// The button opens the entry CFOP search, whose caption reads "de CFOP" just like the exit
        /// one.
        /// </summary>
        private void btnCfopEntrada_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.CFOPENTRADA, true);
        }
    }
}
