/*
 * Lets a user load one invoice item (NFFATITEM) or one invoice header (NFFAT) by ID, work out
 * which of its fiscal fields are invalid, and write corrected values back. A search first resets
 * and disables every lookup control. It then asks ValidaInfo for the invalid columns and fills the
 * lookups from the stored row. Only the lookups for the columns reported as invalid are
 * re-enabled. The CST and CFOP lookups' search-end handlers then turn the dependent revenue-nature
 * and credit lookups on or off. ToConfirm writes back only the columns whose lookups are enabled,
 * so the Enabled flags double as the record of which fields are being corrected.
 */
using System;
using System.Collections ;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Controls;
using Draberix.Dialog;
using Draberix.Functions;
using Draberix.Log_Events;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucCorrecaoEmissaoNota : UserControl
    {
        /// <summary>
        /// Validation service. Its GetNFFATITEMInfoInvalidos and GetNFFATInfoInvalidos methods fill
        /// the MontaDataset table with the invalid columns of the rows passed in.
        /// </summary>
        private Services.ValidaInfo Info = new Services.ValidaInfo();
        /// <summary>
        /// Header loaded by PesquisaNotaInvalida. ToConfirm compares its IDNFFAT with txtNotaID
        /// before updating NFFAT.
        /// </summary>
        Solus.Entity.Entities.DBSOLUS.SAF.NFFAT CapaNota;
        /// <summary>
        /// Invoice that owns the loaded item, read by IDNFFAT in PesquisaItemInvalido. Its TIPOES
        /// is what the CFOP search-end handler checks the chosen CFOP against.
        /// </summary>
        Solus.Entity.Entities.DBSOLUS.SAF.NFFAT ItemNota;
        /// <summary>
        /// Item loaded by the last successful item search. ToConfirm checks its IDNFFATITEM against
        /// txtItemID before writing.
        /// </summary>
        Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM Item;
        /// <summary>
        /// CST codes for which a revenue nature is asked for. They are matched as two-character
        /// strings against the CST lookup's Aux value, or against the stored CSTPIS formatted with
        /// "##00".
        /// </summary>
        List<string> CSTPISValidosParaReceita = new List<string>() { "04", "05", "06", "07", "08", "09" };
        List<string> CSTCOFINSValidosParaReceita = new List<string>() { "04", "05", "06", "07", "08", "09" };
        /// <summary>
        /// Builds the designer layout, then adds the result-grid columns (header, field, width,
        /// alignment) to each lookup's advanced search. Every lookup ends up disabled, so nothing
        /// can be edited until a search enables it.
        /// </summary>
        public ucCorrecaoEmissaoNota()
        {
            InitializeComponent();
            
            // The field names given here must be columns returned by each lookup's query or
            // filter, or the advanced-search grid has nothing to show for them.
            ucBuscaCodFormulario.AddAdvancedCol("Código", "CODFORM", 60, HorizontalAlignment.Left);
            ucBuscaCodFormulario.AddAdvancedCol("Modelo", "MODELO", 120, HorizontalAlignment.Left);
            ucBuscaCodCliente.AddAdvancedCol("Código", "CODCLI", 60, HorizontalAlignment.Left);
            ucBuscaCodCliente.AddAdvancedCol("Fantasia", "FANTASIA", 200, HorizontalAlignment.Left);
            ucBuscaItemCFOP.AddAdvancedCol("Código", "CODCFOP", 60, HorizontalAlignment.Left);
            ucBuscaItemCFOP.AddAdvancedCol("Descrição", "Natureza", 300, HorizontalAlignment.Left);
            ucBuscaItemCFOP.AddAdvancedCol("Tipo Entrada/Saída", "TIPOES", 60, HorizontalAlignment.Left);
            ucBuscaItemCFOP.AddAdvancedCol("Operação", "TIPOOPERACAO", 60, HorizontalAlignment.Left);
            ucBuscaItemCFOP.AddAdvancedCol("Inativo", "INATIVO", 60, HorizontalAlignment.Left);
            
            ucBuscaItemCSTPIS.AddAdvancedCol("ID", "id_fis_cst_pis", 60, HorizontalAlignment.Left);
            ucBuscaItemCSTPIS.AddAdvancedCol("Código", "cod_cst_pis", 60, HorizontalAlignment.Left);
            ucBuscaItemCSTPIS.AddAdvancedCol("Descrição", "descricao", 300, HorizontalAlignment.Left);
            ucBuscaItemCSTCOFINS.AddAdvancedCol("ID", "id_fis_cst_cofins", 60, HorizontalAlignment.Left);
            ucBuscaItemCSTCOFINS.AddAdvancedCol("Código", "cod_cst_cofins", 60, HorizontalAlignment.Left);
            ucBuscaItemCSTCOFINS.AddAdvancedCol("Descrição", "descricao", 300, HorizontalAlignment.Left);

            ucBuscaItemNaturezaReceitaPIS.AddAdvancedCol("Código", "id_fis_natureza_receita_pis_cofins", 60, HorizontalAlignment.Left);
            ucBuscaItemNaturezaReceitaPIS.AddAdvancedCol("Descrição", "descricao", 443, HorizontalAlignment.Left);
            ucBuscaItemNaturezaReceitaPIS.AddAdvancedCol("Sit. Trib.", "cod_fis_natureza_receita_pis_cofins", 90, HorizontalAlignment.Left);
            ucBuscaItemNaturezaReceitaCOFINS.AddAdvancedCol("Código", "id_fis_natureza_receita_pis_cofins", 60, HorizontalAlignment.Left);
            ucBuscaItemNaturezaReceitaCOFINS.AddAdvancedCol("Descrição", "descricao", 443, HorizontalAlignment.Left);
            ucBuscaItemNaturezaReceitaCOFINS.AddAdvancedCol("Sit. Trib.", "cod_fis_natureza_receita_pis_cofins", 90, HorizontalAlignment.Left);

            ucBuscaCodNatBaseCredCredPIS.AddAdvancedCol("ID.", "ID_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodNatBaseCredCredPIS.AddAdvancedCol("Código", "COD_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodNatBaseCredCredPIS.AddAdvancedCol("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
            ucBuscaCodNatBaseCredCredCOFINS.AddAdvancedCol("ID.", "ID_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodNatBaseCredCredCOFINS.AddAdvancedCol("Código", "COD_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodNatBaseCredCredCOFINS.AddAdvancedCol("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
            ucBuscaCodTipoCredPIS.AddAdvancedCol("ID.", "ID_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodTipoCredPIS.AddAdvancedCol("Código", "COD_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodTipoCredPIS.AddAdvancedCol("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
            ucBuscaCodTipoCredCOFINS.AddAdvancedCol("ID.", "ID_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodTipoCredCOFINS.AddAdvancedCol("Código", "COD_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
            ucBuscaCodTipoCredCOFINS.AddAdvancedCol("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
            ucBuscaTipoProduto.AddAdvancedCol("Código", "CODTIPOPRODUTO", 60, HorizontalAlignment.Left);
            ucBuscaTipoProduto.AddAdvancedCol("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
            ucBuscaTipoProduto.AddAdvancedCol("Perm. Vender", "VENDE", 90, HorizontalAlignment.Left);
            // Starting disabled matters: canAlterItem, canAlterNota, FaltaPreencher* and ToConfirm
            // all treat Enabled as "this field is being corrected".
            DesabilitaItem();
            DesabilitaNota();
        }

        /// <summary>
        /// Resets and disables the header lookups. After this canAlterNota is false, so ToConfirm
        /// will not touch NFFAT.
        /// </summary>
        private void DesabilitaNota()
        {
            ucBuscaCodCliente.ResetAll();
            ucBuscaCodCliente.Enabled = false;
            ucBuscaCodFormulario.ResetAll();
            ucBuscaCodFormulario.Enabled = false;
        }

        /// <summary>
        /// Clears the header summary labels. With S false the typed ID is kept, which is how a
        /// failed header search leaves the user's input in the box.
        /// </summary>
        private void LimpaBuscaNota(bool S = true)
        {
            if (S)
                txtNotaID.Clear();

            lblNotaCodNota.ResetText();
            lblNotaFantasiaCliente.ResetText();
            lblNotaVlrTotal.ResetText();
        }

        /// <summary>
        /// Resets and disables all ten item lookups. Every item search starts here, so no field
        /// stays enabled from a previous item.
        /// </summary>
        private void DesabilitaItem()
        {
            ucBuscaItemCFOP.ResetAll();
            ucBuscaItemCFOP.Enabled = false;
            ucBuscaItemCSTPIS.ResetAll();
            ucBuscaItemCSTPIS.Enabled = false;
            ucBuscaItemNaturezaReceitaPIS.ResetAll();
            ucBuscaItemNaturezaReceitaPIS.Enabled = false;
            ucBuscaItemCSTCOFINS.ResetAll();
            ucBuscaItemCSTCOFINS.Enabled = false;
            ucBuscaItemNaturezaReceitaCOFINS.ResetAll();
            ucBuscaItemNaturezaReceitaCOFINS.Enabled = false;
            ucBuscaCodNatBaseCredCredPIS.ResetAll();
            ucBuscaCodNatBaseCredCredPIS.Enabled = false;
            ucBuscaCodNatBaseCredCredCOFINS.ResetAll();
            ucBuscaCodNatBaseCredCredCOFINS.Enabled = false;
            ucBuscaCodTipoCredPIS.ResetAll();
            ucBuscaCodTipoCredPIS.Enabled = false;
            ucBuscaCodTipoCredCOFINS.ResetAll();
            ucBuscaCodTipoCredCOFINS.Enabled = false;
            ucBuscaTipoProduto.ResetAll();
            ucBuscaTipoProduto.Enabled = false;
        }
        /// <summary>
        /// Clears the item summary labels, and the ID box too unless LimpaCampoPesquisa is false.
        /// </summary>
        private void LimpaBuscaItem(bool LimpaCampoPesquisa = true)
        {
            if (LimpaCampoPesquisa)
                txtItemID.Clear();

            lblItemCodNota.ResetText();
            lblItemFantasiaCliente.ResetText();
            lblItemVlrTotal.ResetText();
        }

        /// <summary>
        /// Builds the empty one-table DataSet that ValidaInfo fills. The searches read column index
        /// 4, NOMECOLUNAS, of the first row as a comma-separated list of invalid column names.
        /// </summary>
        private DataSet MontaDataset()
        {
            DataSet R = new DataSet();
            R.Tables.Add("Tabela");
            R.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            R.Tables[0].Columns.Add(new DataColumn("ID", typeof(int)));
            R.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            R.Tables[0].Columns.Add(new DataColumn("CAMPOSINVALIDO", typeof(string)));
            R.Tables[0].Columns.Add(new DataColumn("NOMECOLUNAS", typeof(string)));
            return R;
        }

        /// <summary>
        /// Caso o campo Item.CSTCOFINS seja um valor que precisa de informação adicional na natureza da receita, 
        /// habilitar o componente para seleção de natureza de receita
        /// </summary>
        private void HabilitaNatReceitaCOFINS(object Sender)
        {
            // The enable decision is made only while the CST lookup itself is enabled. When it is
            // disabled, the nature lookup keeps whatever Enabled state it already has.
            if (ucBuscaItemCSTCOFINS.Enabled)
            {
                // Aux holds the CST lookup's AuxField, cod_cst_cofins. For example, an Aux of "05"
                // enables the nature lookup, while "01" disables it.
                if (CSTCOFINSValidosParaReceita.Exists(C => C.Equals(ucBuscaItemCSTCOFINS.Aux)))
                {
                    ucBuscaItemNaturezaReceitaCOFINS.Enabled = true;
                }
                else
                {
                    ucBuscaItemNaturezaReceitaCOFINS.Enabled = false;
                }
            }
            // Called with null, it only rebuilds the nature lookup's filters from the newly chosen
            // CST. No stored value is loaded.
            CarregarNaturezaReceitaCOFINS(null);
            // Any nature value that is not linked to the current CST in
            // fis_natureza_receita_pis_cofins is reset. This also happens when either value is
            // empty or not numeric.
            if (!ExistsNaturezaReceitaToCST(ucBuscaItemNaturezaReceitaCOFINS.Arg, ucBuscaItemCSTCOFINS.Arg))
            {
                ucBuscaItemNaturezaReceitaCOFINS.ResetAll();
            }
        }

        /// <summary>
        /// Returns true only when both strings parse as integers and at least one natureza-receita
        /// row has that ID and that CST. For example, idNatReceita "" gives false without querying
        /// the database.
        /// </summary>
        private bool ExistsNaturezaReceitaToCST(string idNatReceita, string codCST)
        {
            int idNat, cst;
            if (!int.TryParse(idNatReceita, out idNat) || !int.TryParse(codCST, out cst))
                return false;
            else
                return Globals.db.SQL(" SELECT count(*) FROM fis_natureza_receita_pis_cofins " +
                                "WHERE id_fis_natureza_receita_pis_cofins = " + idNat.ToString() + " and " +
                                " cst_fis_natureza_receita_pis_cofins = " + cst.ToString()).ToInt() > 0;
        }

        /// <summary>
        /// Caso o campo Item.CSTPIS seja um valor que precisa de informação adicional na natureza da receita, 
        /// habilitar o componente para seleção de natureza de receita
        /// </summary>
        private void HabilitaNatReceitaPIS(object Sender)
        {
            // Same flow as HabilitaNatReceitaCOFINS, using the PIS CST list and the PIS lookups.
            if (ucBuscaItemCSTPIS.Enabled)
            {
                if (CSTPISValidosParaReceita.Exists(C => C.Equals(ucBuscaItemCSTPIS.Aux)))
                {
                    ucBuscaItemNaturezaReceitaPIS.Enabled = true;
                }
                else
                {
                    ucBuscaItemNaturezaReceitaPIS.Enabled = false;
                }
            }
            CarregarNaturezaReceitaPIS(null);
            if (!ExistsNaturezaReceitaToCST(ucBuscaItemNaturezaReceitaPIS.Arg ,ucBuscaItemCSTPIS.Arg)) 
            {
                ucBuscaItemNaturezaReceitaPIS.ResetAll();
            }
        }

        /// <summary>
        /// Runs before the PIS nature lookup opens its advanced search. It limits the list to
        /// natures whose CST equals the PIS CST lookup's Aux, quoted by AsQuoted.
        /// </summary>
        private void AssociaFiltroNaturezaCSTPIS(object sender)
        {
            this.ucBuscaItemNaturezaReceitaPIS.AdvancedFilter = " cst_fis_natureza_receita_pis_cofins = " + ucBuscaItemCSTPIS.Aux.AsQuoted();
        }

        /// <summary>
        /// COFINS counterpart of AssociaFiltroNaturezaCSTPIS, filtering by the COFINS CST lookup's
        /// Aux.
        /// </summary>
        private void AssociaFiltroNaturezaCSTCOFINS(object sender)
        {
            this.ucBuscaItemNaturezaReceitaCOFINS.AdvancedFilter = " cst_fis_natureza_receita_pis_cofins = " + ucBuscaItemCSTCOFINS.Aux.AsQuoted();
        }

        /// <summary>
        /// Limits the PIS CST lookup to rows whose TIPOES matches the item's. The advanced search
        /// gets the bare condition, and the common filter gets it prefixed with " AND ". It then
        /// loads the stored CSTPIS into the lookup.
        /// </summary>
        private void CarregarCSTPIS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            ucBuscaItemCSTPIS.AdvancedFilter = string.Format("TIPOES = {0}", item.TIPOES.AsQuoted());
            ucBuscaItemCSTPIS.CommonFilter = string.Format(" AND {0}", ucBuscaItemCSTPIS.AdvancedFilter);
            if (item != null)
                if (Item.CSTPIS != null)
                {
                    // When Busca returns false, the stored code is still written into Arg, so the
                    // lookup holds the item's current value. Otherwise Pesquisa is called with it.
                    if (!ucBuscaItemCSTPIS.Busca(Convert.ToString(item.CSTPIS)))
                        ucBuscaItemCSTPIS.Arg = Convert.ToString(item.CSTPIS);
                    else
                        ucBuscaItemCSTPIS.Pesquisa(Convert.ToString(item.CSTPIS));
                }
        }

        /// <summary>
        /// COFINS counterpart of CarregarCSTPIS: it filters by the item's TIPOES and loads the
        /// stored CSTCOFINS.
        /// </summary>
        private void CarregarCSTCOFINS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            ucBuscaItemCSTCOFINS.AdvancedFilter = string.Format("TIPOES = {0}", item.TIPOES.AsQuoted());
            ucBuscaItemCSTCOFINS.CommonFilter = string.Format(" AND {0}", ucBuscaItemCSTCOFINS.AdvancedFilter);
            if (item != null)
                if (item.CSTCOFINS != null)
                {
                    if (!ucBuscaItemCSTCOFINS.Busca(Convert.ToString(item.CSTCOFINS)))
                        ucBuscaItemCSTCOFINS.Arg = Convert.ToString(item.CSTCOFINS);
                    else
                        ucBuscaItemCSTCOFINS.Pesquisa(Convert.ToString(item.CSTCOFINS));
                }
        }

        /// <summary>
        /// Filters the CFOP lookup by the item's TIPOES and loads the stored CODCFOP. Whether or
        /// not Busca succeeds, Arg ends up holding or searching that code.
        /// </summary>
        private void CarregarCFOP(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            ucBuscaItemCFOP.AdvancedFilter = string.Format("TIPOES = {0}", item.TIPOES.AsQuoted());
            ucBuscaItemCFOP.CommonFilter = string.Format(" AND {0}", ucBuscaItemCFOP.AdvancedFilter);
            if (item != null)
                if (item.CODCFOP != null)
                {
                    if (!ucBuscaItemCFOP.Busca(item.CODCFOP))
                        ucBuscaItemCFOP.Arg = item.CODCFOP;
                    else
                        ucBuscaItemCFOP.Pesquisa(item.CODCFOP);
                }
        }

        /// <summary>
        /// Loads the stored PIS credit base-calculation nature into its lookup. It is skipped when
        /// the item or the value is null, and it adds no TIPOES filter.
        /// </summary>
        private void CarregarNaturezaBaseCalculoCreditoPIS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            if (item != null)
                if (item.COD_NAT_BC_CRED_PIS != null)
                {
                    if (!ucBuscaCodNatBaseCredCredPIS.Busca(item.COD_NAT_BC_CRED_PIS))
                        ucBuscaCodNatBaseCredCredPIS.Arg = Convert.ToString(item.COD_NAT_BC_CRED_PIS);
                    else
                        ucBuscaCodNatBaseCredCredPIS.Pesquisa(item.COD_NAT_BC_CRED_PIS);
                }
        }

        private void CarregarNaturezaBaseCalculoCreditoCOFINS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            if (item != null)
                if (item.COD_NAT_BC_CRED_COFINS != null)
                {
                    if (!ucBuscaCodNatBaseCredCredCOFINS.Busca(item.COD_NAT_BC_CRED_COFINS))
                        ucBuscaCodNatBaseCredCredCOFINS.Arg = Convert.ToString(item.COD_NAT_BC_CRED_COFINS);
                    else
                        ucBuscaCodNatBaseCredCredCOFINS.Pesquisa(item.COD_NAT_BC_CRED_COFINS);
                }
        }

        /// <summary>
        /// Loads the stored PIS credit type into its lookup, using the same Busca-or-Arg pattern as
        /// the other loaders.
        /// </summary>
        private void CarregarTipoCreditoPIS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            if (item != null)
                if (item.COD_TIPO_CREDITO_PIS != null)
                {
                    if (!ucBuscaCodTipoCredPIS.Busca(item.COD_TIPO_CREDITO_PIS))
                        ucBuscaCodTipoCredPIS.Arg = Convert.ToString(item.COD_TIPO_CREDITO_PIS);
                    else
                        ucBuscaCodTipoCredPIS.Pesquisa(item.COD_TIPO_CREDITO_PIS);
                }
        }

        private void CarregarTipoCreditoCOFINS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            if (item != null)
                if (item.COD_TIPO_CREDITO_COFINS != null)
                {
                    if (!ucBuscaCodTipoCredCOFINS.Busca(item.COD_TIPO_CREDITO_COFINS))
                        ucBuscaCodTipoCredCOFINS.Arg = Convert.ToString(item.COD_TIPO_CREDITO_COFINS);
                    else
                        ucBuscaCodTipoCredCOFINS.Pesquisa(item.COD_TIPO_CREDITO_COFINS);
                }
        }

        /// <summary>
        /// Loads the stored product type. The nullable code is turned into a string before it is
        /// searched or assigned.
        /// </summary>
        private void CarregarTipoProduto(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            if (item != null)
                if (item.CODTIPOPRODUTO != null)
                {
                    if (!ucBuscaTipoProduto.Busca(Convert.ToString(item.CODTIPOPRODUTO)))
                        ucBuscaTipoProduto.Arg = Convert.ToString(item.CODTIPOPRODUTO);
                    else
                        ucBuscaTipoProduto.Pesquisa(Convert.ToString(item.CODTIPOPRODUTO));
                }
        }

        /// <summary>
        /// The filters are rebuilt on every call, even with a null item. This is how
        /// HabilitaNatReceitaPIS re-scopes the lookup to the CST currently held in the PIS CST
        /// lookup's Arg.
        /// </summary>
        private void CarregarNaturezaReceitaPIS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            ucBuscaItemNaturezaReceitaPIS.AdvancedFilter = string.Format("cst_fis_natureza_receita_pis_cofins = {0}", ucBuscaItemCSTPIS.Arg);
            ucBuscaItemNaturezaReceitaPIS.CommonFilter = string.Format(" AND {0}", ucBuscaItemNaturezaReceitaPIS.AdvancedFilter);
            if (item != null)
                if (item.NAT_RECEITA_PIS != null)
                {
                    // The stored CST is formatted with "##00", so 4 becomes "04" and 12 stays
                    // "12". A null CST becomes "00", which is not in the list and therefore leads
                    // to the reset branch.
                    if (CSTPISValidosParaReceita.Exists(C => C.Equals(Item.CSTPIS.GetValueOrDefault().ToString("##00"))))
                    {
                        if (!ucBuscaItemNaturezaReceitaPIS.Busca(Convert.ToString(item.NAT_RECEITA_PIS)))
                            ucBuscaItemNaturezaReceitaPIS.Arg = Convert.ToString(item.NAT_RECEITA_PIS);
                        else
                            ucBuscaItemNaturezaReceitaPIS.Pesquisa(Convert.ToString(item.NAT_RECEITA_PIS));
                    }
                    else {
                        // A stored nature whose CST is outside the list is not loaded, and the
                        // lookup is reset.
                        ucBuscaItemNaturezaReceitaPIS.ResetAll();
                    }
                }
        }

        /// <summary>
        /// COFINS counterpart of CarregarNaturezaReceitaPIS: it rebuilds filters from the COFINS
        /// CST lookup's Arg, then loads NAT_RECEITA_COFINS only for a listed CST.
        /// </summary>
        private void CarregarNaturezaReceitaCOFINS(Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM item)
        {
            ucBuscaItemNaturezaReceitaCOFINS.AdvancedFilter = string.Format("cst_fis_natureza_receita_pis_cofins = {0}", ucBuscaItemCSTCOFINS.Arg);
            ucBuscaItemNaturezaReceitaCOFINS.CommonFilter = string.Format(" AND {0}", ucBuscaItemNaturezaReceitaCOFINS.AdvancedFilter);
            if (item != null)
                if (item.NAT_RECEITA_COFINS != null)
                {
                    // Same two-digit formatting as the PIS version. A null CSTCOFINS becomes "00"
                    // and the lookup is reset.
                    if (CSTCOFINSValidosParaReceita.Exists(C => C.Equals(Item.CSTCOFINS.GetValueOrDefault().ToString("##00"))))
                    {
                        if (!ucBuscaItemNaturezaReceitaCOFINS.Busca(Convert.ToString(item.NAT_RECEITA_COFINS)))
                            ucBuscaItemNaturezaReceitaCOFINS.Arg = Convert.ToString(item.NAT_RECEITA_COFINS);
                        else
                            ucBuscaItemNaturezaReceitaCOFINS.Pesquisa(Convert.ToString(item.NAT_RECEITA_COFINS));
                    }
                    else
                    {
                        ucBuscaItemNaturezaReceitaCOFINS.ResetAll();
                    }
                }
        }

        /// <summary>
        /// Loads the item typed in txtItemID and enables only the lookups for its invalid columns.
        /// SkipMessage suppresses the "no correction needed" notice, and SkipTab suppresses the
        /// focus move after a successful load.
        /// </summary>
        private void PesquisaItemInvalido(bool SkipMessage = false, bool SkipTab = false)
        {
            // Starting from a fully disabled state means the Enabled flags set below reflect only
            // this item.
            DesabilitaItem();
            bool ok = true; int ID = txtItemID.AsInt;
            // The join to NFFAT brings the invoice's TIPOES into the item entity. The CST and CFOP
            // loaders use that TIPOES for their filters.
            var dbItem = (from I in Globals.DBSOLUS.CreateQueryableObject<Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM>("select i.*, n.TIPOES from NFFATITEM i " +
                " inner join NFFAT n " +
                " on i.IDNFFAT = n.IDNFFAT where IDNFFATITEM = " + ID.ToString())
                          where I.IDNFFATITEM == ID
                          select I);
            // An ID with no matching row goes to the "not found" branch instead of validation.
            if (dbItem.Count() > 0)
            {
                DataSet t = MontaDataset();
                // ValidaInfo adds rows to t only for invalid data. Zero rows means the item has
                // nothing to correct, and ok becomes false.
                Info.GetNFFATITEMInfoInvalidos(dbItem, t);
                int t1 = t.Tables[0].Rows.Count;
                if (t1 > 0)
                {
                    // Item and ItemNota are assigned before any lookup is filled, because the
                    // loaders and the CFOP search-end handler read them.
                    this.Item = dbItem.FirstOrDefault();
                    // The CFOP lookup's onSearchEnd handler compares against ItemNota.TIPOES, so
                    // the owning invoice is fetched before CarregarCFOP runs.
                    this.ItemNota = (from N in Globals.DBSOLUS.CreateQueryableObject<Solus.Entity.Entities.DBSOLUS.SAF.NFFAT>("select * from NFFAT where IDNFFAT = " + this.Item.IDNFFAT.ToString()) select N).FirstOrDefault();
                    // This first pass fills every lookup with the stored values while all of them
                    // are still disabled. Because HabilitaNatReceitaPIS/COFINS check Enabled, they
                    // make no enable decision during this pass.
                    CarregarCSTPIS(this.Item);
                    CarregarCSTCOFINS(this.Item);
                    CarregarCFOP(this.Item);
                    
                    CarregarNaturezaBaseCalculoCreditoPIS(this.Item);
                    CarregarNaturezaBaseCalculoCreditoCOFINS(this.Item);
                    CarregarTipoCreditoPIS(this.Item);
                    CarregarTipoCreditoCOFINS(this.Item);
                    CarregarTipoProduto(this.Item);

                    // Revenue natures are loaded after the CSTs, because their filters are built
                    // from the CST lookups' Arg.
                    CarregarNaturezaReceitaPIS(this.Item);
                    CarregarNaturezaReceitaCOFINS(this.Item);

                    if (t.Tables.Count > 0 && t.Tables[0].Rows.Count > 0)
                    {
                        // ItemArray[4] is the NOMECOLUNAS column. For example,
                        // "NAT_RECEITA_PIS,CSTPIS" splits into two names, and empty pieces from
                        // stray commas are dropped.
                        string[] Cols = t.Tables[0].Rows[0].ItemArray[4].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        StringComparer Comparer = StringComparer.CurrentCultureIgnoreCase;
                        // The sort is case-insensitive, so enabling follows alphabetical order. In
                        // the example, CSTPIS is handled before NAT_RECEITA_PIS.
                        Array.Sort(Cols, Comparer);
                        foreach (string Col in Cols)
                        {
                            // Case labels are matched exactly, so only these upper-case names
                            // enable anything. Enabled lookups are loaded a second time so that
                            // their search-end handlers run while Enabled is true.
                            switch (Col)
                            {
                                case "CSTPIS":
                                    ucBuscaItemCSTPIS.Enabled = true;
                                    CarregarCSTPIS(this.Item);
                                    break;
                                case "CSTCOFINS":
                                    ucBuscaItemCSTCOFINS.Enabled = true;
                                    CarregarCSTCOFINS(this.Item);
                                    break;
                                case "CODCFOP":
                                    ucBuscaItemCFOP.Enabled = true;
                                    CarregarCFOP(this.Item);
                                    break;
                                case "COD_NAT_BC_CRED_PIS":
                                    // An invalid PIS base-calculation nature enables the COFINS
                                    // one as well, and the reverse case below does the same.
                                    // FaltaPreencherItem then requires the two to hold the same
                                    // Aux.
                                    ucBuscaCodNatBaseCredCredCOFINS.Enabled = ucBuscaCodNatBaseCredCredPIS.Enabled = true;
                                    CarregarNaturezaBaseCalculoCreditoPIS(this.Item);
                                    break;
                                case "COD_NAT_BC_CRED_COFINS":
                                    ucBuscaCodNatBaseCredCredPIS.Enabled = ucBuscaCodNatBaseCredCredCOFINS.Enabled = true;
                                    CarregarNaturezaBaseCalculoCreditoCOFINS(this.Item);
                                    break;
                                case "COD_TIPO_CREDITO_PIS":
                                    ucBuscaCodTipoCredPIS.Enabled = true;
                                    CarregarTipoCreditoPIS(this.Item);
                                    break;
                                case "COD_TIPO_CREDITO_COFINS":
                                    ucBuscaCodTipoCredCOFINS.Enabled = true;
                                    CarregarTipoCreditoCOFINS(this.Item);
                                    break;
                                case "CODTIPOPRODUTO":
                                    ucBuscaTipoProduto.Enabled = true;
                                    CarregarTipoProduto(this.Item);
                                    break;
                                // An invalid nature also enables its CST lookup. The CST
                                // search-end handler can then decide whether the nature lookup
                                // stays enabled.
                                case "NAT_RECEITA_PIS":
                                    ucBuscaItemNaturezaReceitaPIS.Enabled = ucBuscaItemCSTPIS.Enabled = true;
                                    break;
                                case "NAT_RECEITA_COFINS":
                                    ucBuscaItemNaturezaReceitaCOFINS.Enabled = ucBuscaItemCSTCOFINS.Enabled = true;
                                    break;
                            }
                        }
                    }
                    else
                        ok = false;

                    // This is false when none of the reported columns matched a case above. In
                    // that event the item is treated as not needing correction.
                    if (canAlterItem())
                    {
                        lblItemFantasiaCliente.Text = ItemNota.NOMECLI;
                        lblItemVlrTotal.Text = Convert.ToString(ItemNota.TOTVLRNOTA);
                        lblItemCodNota.Text = Convert.ToString(ItemNota.CODNOTA);
                        // The simulated Tab moves focus from the search box to the next control
                        // once the item is loaded.
                        if (!SkipTab)
                            System.Windows.Forms.SendKeys.Send("{TAB}");
                    }
                    else
                        ok = false;
                }
                else
                    ok = false;
            }
            else
            {
                // This message replaces the generic notice. SkipMessage is forced on so the notice
                // below does not show as well.
                Msg.Information("Registro não encontrado!");
                ok = false;
                SkipMessage = true;
            }
            // Any failure leaves the item side empty and disabled, which also makes canAlterItem
            // false for ToConfirm.
            if (!ok)
            {
                LimpaBuscaItem(false);
                // The ID box is emptied even though LimpaBuscaItem was told to keep it.
                // ToConfirm's ID check then refuses to write for this ID.
                txtItemID.Text = ""; DesabilitaItem();
                if (!SkipMessage)
                {
                    Msg.Information("Este registro não necessita de correção!");
                }
            }
        }

        /// <summary>
        /// Header counterpart of PesquisaItemInvalido, covering only CODCLI and CODFORM. On failure
        /// the typed ID is kept and the labels are cleared.
        /// </summary>
        private void PesquisaNotaInvalida(bool SkipMessage = false, bool SkipTab = false)
        {
            DesabilitaNota();
            int ID = txtNotaID.AsInt;
            // Reads the header by IDNFFAT. ValidaInfo then reports which of its columns are
            // invalid.
            var db = Globals.DBSOLUS.CreateQueryableObject<Solus.Entity.Entities.DBSOLUS.SAF.NFFAT>(
                " select n.* from NFFAT n " +
                " where IDNFFAT = " + ID.ToString());
            var N = from I in db where I.IDNFFAT == ID select I;

            DataSet dsInvalidos = MontaDataset();
            Info.GetNFFATInfoInvalidos(N, dsInvalidos);
            int t2 = dsInvalidos.Tables[0].Rows.Count;
            bool ok = true;
            if (t2 > 0)
            {
                // The header is kept for ToConfirm's ID comparison and for filling the summary
                // labels.
                CapaNota = N.FirstOrDefault();
                if (dsInvalidos.Tables.Count > 0 && dsInvalidos.Tables[0].Rows.Count > 0)
                {
                    string[] Cols = dsInvalidos.Tables[0].Rows[0].ItemArray[4].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    StringComparer Comparer = StringComparer.CurrentCultureIgnoreCase;
                    Array.Sort(Cols, Comparer);
                    foreach (string Col in Cols)
                    {
                        switch (Col)
                        {
                            case "CODCLI":
                                ucBuscaCodCliente.Enabled = true;
                                // Each enabled header lookup is filled with the stored value,
                                // using the same Busca-then-Arg-or-Pesquisa pattern as the item
                                // loaders.
                                if (!ucBuscaCodCliente.Busca(Convert.ToString(CapaNota.CODCLI)))
                                    ucBuscaCodCliente.Arg = Convert.ToString(CapaNota.CODCLI);
                                else
                                    ucBuscaCodCliente.Pesquisa(Convert.ToString(CapaNota.CODCLI));
                                break;
                            case "CODFORM":
                                ucBuscaCodFormulario.Enabled = true;
                                if (!ucBuscaCodFormulario.Busca(Convert.ToString(CapaNota.CODFORM)))
                                    ucBuscaCodFormulario.Arg = Convert.ToString(CapaNota.CODFORM);
                                else
                                    ucBuscaCodFormulario.Pesquisa(Convert.ToString(CapaNota.CODFORM));
                                break;
                        }
                    }
                }
                else
                    ok = false;
                // This is false when no reported column was CODCLI or CODFORM, so a header with
                // only other invalid columns counts as needing no correction here.
                if (canAlterNota())
                {
                    lblNotaFantasiaCliente.Text = CapaNota.NOMECLI;
                    lblNotaVlrTotal.Text = Convert.ToString(CapaNota.TOTVLRNOTA);
                    lblNotaCodNota.Text = Convert.ToString(CapaNota.CODNOTA);
                    if (!SkipTab)
                        System.Windows.Forms.SendKeys.Send("{TAB}");
                }
                else
                    ok = false;
            }
            else
                ok = false;
            // On failure the header lookups stay disabled from DesabilitaNota, and only the labels
            // are cleared.
            if (!ok)
            {
                LimpaBuscaNota(false);
                if (!SkipMessage)
                    Msg.Information("Este item não necessita de correções!");
            }
        }

        /// <summary>
        /// True when either header lookup is enabled. The non-short-circuit | evaluates both
        /// operands.
        /// </summary>
        private bool canAlterNota()
        {
            return ucBuscaCodCliente.Enabled | ucBuscaCodFormulario.Enabled;
        }

        /// <summary>
        /// True when any of the ten item lookups is enabled, which means the current item has at
        /// least one field to correct.
        /// </summary>
        private bool canAlterItem()
        {
            return ucBuscaItemCSTCOFINS.Enabled | ucBuscaItemCSTPIS.Enabled |
                    ucBuscaItemCFOP.Enabled | ucBuscaItemNaturezaReceitaCOFINS.Enabled |
                    ucBuscaItemNaturezaReceitaPIS.Enabled | ucBuscaCodNatBaseCredCredCOFINS.Enabled |
                    ucBuscaCodNatBaseCredCredPIS.Enabled | ucBuscaCodTipoCredCOFINS.Enabled |
                    ucBuscaCodTipoCredPIS.Enabled | ucBuscaTipoProduto.Enabled;
        }

        /// <summary>
        /// Registers a required-field entry for each enabled header lookup whose Description is
        /// empty, meaning its code did not resolve to a row. ToConfirm writes the header only when
        /// this returns false.
        /// </summary>
        private bool FaltaPreencherNota()
        {
            ValidadeField F = new ValidadeField();
            if (ucBuscaCodCliente.Enabled)
                F.Add(ucBuscaCodCliente, "* Código do cliente", string.IsNullOrEmpty(ucBuscaCodCliente.Description));
            if (ucBuscaCodFormulario.Enabled)
                F.Add(ucBuscaCodFormulario, "* Código do formulário", string.IsNullOrEmpty(ucBuscaCodFormulario.Description));
            // The result is used as "something is missing": ToConfirm goes ahead only when it is
            // false.
            return F.Exec("Falta preencher: ", false, true);
        }

        /// <summary>
        /// Registers a required-field check for every enabled item lookup whose Description is
        /// empty. It adds one cross-field rule for the paired base-calculation natures.
        /// </summary>
        private bool FaltaPreencherItem()
        {
            ValidadeField F = new ValidadeField();
            if (ucBuscaItemCFOP.Enabled)
                F.Add(ucBuscaItemCFOP, "* Código CFOP", string.IsNullOrEmpty(ucBuscaItemCFOP.Description));
            if (ucBuscaItemCSTCOFINS.Enabled)
                F.Add(ucBuscaItemCSTCOFINS, "* CST de COFINS", string.IsNullOrEmpty(ucBuscaItemCSTCOFINS.Description));
            if (ucBuscaItemCSTPIS.Enabled)
                F.Add(ucBuscaItemCSTPIS, "* CST de PIS", string.IsNullOrEmpty(ucBuscaItemCSTPIS.Description));
            if (ucBuscaItemNaturezaReceitaCOFINS.Enabled)
                F.Add(ucBuscaItemNaturezaReceitaCOFINS, "* Natureza da receita de COFINS", string.IsNullOrEmpty(ucBuscaItemNaturezaReceitaCOFINS.Description));
            if (ucBuscaItemNaturezaReceitaPIS.Enabled)
                F.Add(ucBuscaItemNaturezaReceitaPIS, "* Natureza da receita de PIS", string.IsNullOrEmpty(ucBuscaItemNaturezaReceitaPIS.Description));
            if (ucBuscaCodNatBaseCredCredCOFINS.Enabled)
                F.Add(ucBuscaCodNatBaseCredCredCOFINS, "* Código da natureza da base de cálculo de crédito de COFINS", string.IsNullOrEmpty(ucBuscaCodNatBaseCredCredCOFINS.Description));
            if (ucBuscaCodNatBaseCredCredPIS.Enabled)
                F.Add(ucBuscaCodNatBaseCredCredPIS, "* Código da natureza da base de cálculo de crédito de PIS", string.IsNullOrEmpty(ucBuscaCodNatBaseCredCredPIS.Description));
            if (ucBuscaCodTipoCredCOFINS.Enabled)
                F.Add(ucBuscaCodTipoCredCOFINS, "* Código do tipo de crédito de COFINS", string.IsNullOrEmpty(ucBuscaCodTipoCredCOFINS.Description));
            if (ucBuscaCodTipoCredPIS.Enabled)
                F.Add(ucBuscaCodTipoCredPIS, "* Código do tipo de crédito de PIS", string.IsNullOrEmpty(ucBuscaCodTipoCredPIS.Description));
            if (ucBuscaTipoProduto.Enabled)
                F.Add(ucBuscaTipoProduto, "* Tipo de produto", string.IsNullOrEmpty(ucBuscaTipoProduto.Description));
            // When both base-calculation natures are being corrected, the COFINS Aux must equal
            // the PIS Aux. For example, Aux values "01" and "02" are reported against the COFINS
            // lookup.
            if (ucBuscaCodNatBaseCredCredPIS.Enabled & ucBuscaCodNatBaseCredCredCOFINS.Enabled)
                F.Add(ucBuscaCodNatBaseCredCredCOFINS, "* Código da natureza da base de cálculo de crédito de COFINS deve ser igual ao de PIS",
                    ucBuscaCodNatBaseCredCredCOFINS.Aux != ucBuscaCodNatBaseCredCredPIS.Aux);

            return F.Exec("Falta preencher: ", false, true);
        }

        private void btnCapaPesquisa_Click(object sender, EventArgs e)
        {
            PesquisaNotaInvalida();
        }

        private void btnItemPesquisa_Click(object sender, EventArgs e)
        {
            PesquisaItemInvalido();
        }

        private void btnItemPesquisa_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter with an ID runs the header search. Enter on an empty box clears the header labels
        /// and the box.
        /// </summary>
        private void txtNotaID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                if (!string.IsNullOrEmpty(txtNotaID.Text))
                PesquisaNotaInvalida();
                else
                    LimpaBuscaNota();
        }
        /// <summary>
        /// Enter runs the item search whatever the box holds. An empty box gives AsInt, and the
        /// search then usually ends in "not found".
        /// </summary>
        private void txtItemID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                PesquisaItemInvalido();
            }
        }

        /// <summary>
        /// Saves the item corrections and then, independently, the header corrections. Each part
        /// writes only the columns whose lookups are enabled. Any exception is shown and saved to
        /// the log.
        /// </summary>
        private void ToConfirm(object sender, EventArgs e)
        {
            try
            {
                // The item is written only when no enabled lookup is unresolved and the
                // base-calculation natures agree.
                if (!FaltaPreencherItem())
                {
                    SqlAssistant Update = new SqlAssistant(Globals.db);
                    Update.Table = "NFFATITEM";
                    // Each column is added only while its lookup is enabled, so untouched fields
                    // of the row are left out of the UPDATE. The lookup's Arg is the value stored.
                    if (ucBuscaItemCSTPIS.Enabled)
                        Update.AddField("CSTPIS", ucBuscaItemCSTPIS.Arg);
                    if (ucBuscaItemCSTCOFINS.Enabled)
                        Update.AddField("CSTCOFINS", ucBuscaItemCSTCOFINS.Arg);
                    if (ucBuscaItemCFOP.Enabled)
                        Update.AddField("CODCFOP", ucBuscaItemCFOP.Arg);
                    if (ucBuscaItemNaturezaReceitaCOFINS.Enabled)
                        Update.AddField("NAT_RECEITA_COFINS", ucBuscaItemNaturezaReceitaCOFINS.Arg);
                    if (ucBuscaItemNaturezaReceitaPIS.Enabled)
                        Update.AddField("NAT_RECEITA_PIS", ucBuscaItemNaturezaReceitaPIS.Arg);
                    if (ucBuscaCodNatBaseCredCredCOFINS.Enabled)
                        Update.AddField("COD_NAT_BC_CRED_COFINS", ucBuscaCodNatBaseCredCredCOFINS.Arg);
                    if (ucBuscaCodNatBaseCredCredPIS.Enabled)
                        Update.AddField("COD_NAT_BC_CRED_PIS", ucBuscaCodNatBaseCredCredPIS.Arg);
                    if (ucBuscaCodTipoCredCOFINS.Enabled)
                        Update.AddField("COD_TIPO_CREDITO_COFINS", ucBuscaCodTipoCredCOFINS.Arg);
                    if (ucBuscaCodTipoCredPIS.Enabled)
                        Update.AddField("COD_TIPO_CREDITO_PIS", ucBuscaCodTipoCredPIS.Arg);
                    if (ucBuscaTipoProduto.Enabled)
                        Update.AddField("CODTIPOPRODUTO", ucBuscaTipoProduto.Arg);
                    // With every item lookup disabled, for example before any search or after a
                    // failed one, the built UPDATE is never run.
                    if (canAlterItem())
                    {
                        // The row updated is the ID in the text box at save time, which must still
                        // be the one loaded by the search. The box is emptied when a search finds
                        // nothing to fix, and that is what this test catches.
                        if (!string.IsNullOrEmpty(txtItemID.Text) && txtItemID.AsInt == this.Item.IDNFFATITEM)
                        {
                            // The row is matched by IDNFFATITEM only. On success the form is reset
                            // to its post-constructor state, and focus goes back to the ID box for
                            // the next item.
                            if (Update.Update(" where IDNFFATITEM = " + txtItemID.AsInt.ToString()))
                            {
                                txtItemID.Clear();
                                DesabilitaItem();
                                LimpaBuscaItem();
                                Msg.Information("O registro foi alterado com êxito!");
                                txtItemID.Focus();
                            }
                            else Msg.Error("Houve uma falha ao atualizar o registro.\r\nConsulte o log do evento gerado.");
                        }
                        else
                            Msg.Information("Por favor, não altere os valores de pesquisa do registro.");
                    }
                }

                // This runs even after the item branch has saved or shown a message, so one click
                // can produce both an item message and a header message.
                if (!FaltaPreencherNota())
                {
                    SqlAssistant Update = new SqlAssistant(Globals.db);
                    Update.Table = "NFFAT";
                    if (ucBuscaCodCliente.Enabled)
                        Update.AddField("CODCLI", ucBuscaCodCliente.Arg);
                    if (ucBuscaCodFormulario.Enabled)
                        Update.AddField("CODFORM", ucBuscaCodFormulario.Arg);
                    // With both header lookups disabled, no NFFAT update is attempted.
                    if (canAlterNota())
                    {
                        // Same guard as the item branch: the ID in the box must still be the ID of
                        // the header loaded by the last search.
                        if (!string.IsNullOrEmpty(txtNotaID.Text) && txtNotaID.AsInt == CapaNota.IDNFFAT)
                        {
                            if (Update.Update(" where IDNFFAT = " + txtNotaID.AsInt.ToString()))
                            {
                                txtNotaID.Clear();
                                DesabilitaNota();
                                LimpaBuscaNota();
                                Msg.Information("A Nota foi alterada com êxito!");
                                txtNotaID.Focus();
                            }
                            else Msg.Error("Houve uma falha ao atualizar a nota.\r\nConsulte o log do evento gerado.");
                        }
                        else
                            Msg.Information("Por favor, não altere os valores de pesquisa da nota.");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown to the user and the full exception goes to the
                // application log.
                Msg.Error(ex.Message);
                Globals.log.Save(ex);
            }
        }

        /// <summary>
        /// Runs when the CFOP lookup finishes a search. It rejects a CFOP whose entry/exit type
        /// differs from the loaded invoice's, and for entry invoices it sets whether the credit
        /// lookups can be edited.
        /// </summary>
        private void ucBuscaItemCFOP_onSearchEnd(object sender)
        {
            // A code with no CDCFOP row leaves everything unchanged, with no message.
            var CFOP = (from C in Globals.DBSOLUS.Tables.CDCFOP 
                       where C.CODCFOP == ucBuscaItemCFOP.Arg.ToString() 
                       select C).FirstOrDefault();
            if (CFOP != null)
            {
                // Both TIPOES values must match exactly; for example an "S" CFOP on an "E" invoice
                // goes to the rejection branch.
                if (CFOP.TIPOES == this.ItemNota.TIPOES)
                {
                    if (this.ItemNota.TIPOES == "E")
                    {
                        // Se a Nota for de ENTRADA, poderá incluir crédito de PIS/COFINS
                        if (ucBuscaItemCFOP.Enabled)
                        {
                            // All four credit lookups are enabled together only when
                            // BLL.Rules.CFOP.GetTipoReceita returns CFOPReceita.GeraCredito.
                            // Otherwise all four are disabled, which also drops them from the
                            // save.
                            ucBuscaCodNatBaseCredCredCOFINS.Enabled =
                            ucBuscaCodNatBaseCredCredPIS.Enabled =
                            ucBuscaCodTipoCredCOFINS.Enabled =
                            ucBuscaCodTipoCredPIS.Enabled = BLL.Rules.CFOP.GetTipoReceita(CFOP.CODCFOP) == CFOPReceita.GeraCredito;
                        }
                    }
                }
                else
                {
                    // Names the invoice's own operation type ("S" gives Saída, anything else
                    // Entrada), then resets the CFOP and puts focus back on it.
                    Msg.Information(string.Format("CFOP não corresponde a uma operação de {0}!" , this.ItemNota.TIPOES  == "S" ? "Saída" : "Entrada"));
                    ucBuscaItemCFOP.ResetAll();
                    ucBuscaItemCFOP.Select();
                }
            }
        }

        /// <summary>
        /// Leaving an empty ID box disables all item lookups. This keeps ToConfirm from saving
        /// values for an item the user has since cleared.
        /// </summary>
        private void txtItemID_Leave(object sender, EventArgs e)
        {
            // Both conditions must hold; a box holding only text that AsInt reads as 0 is not
            // treated as empty here.
            if (txtItemID.Text == "" && txtItemID.AsInt == 0)
            {
                DesabilitaItem();
            }
        }
    }
}
