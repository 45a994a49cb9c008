/*
 * Lets a user load one sale item by its ID, asks a validator which of its columns are invalid,
 * unlocks only the panels for those columns, and writes the corrected values back to VDAPDVITEM.
 * The Pesquisar methods share one pattern: a "no key" argument opens a search dialog, otherwise
 * the key is used directly, and a single-row query fills the id box and its labels or clears them
 * and shows a message. Text-changed handlers empty the labels, Leave handlers re-run the lookup,
 * and Enter runs it and moves focus to the next enabled panel. The natureza lookups filter on the
 * CST code label, so the CST must be loaded first. canConfirm links a successful load to
 * ToConfirm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Draberix.Functions;
using System.Linq;
using Draberix.Solus.EFD.PisCofins.Services;
using Draberix.Models;
using Draberix.ExtensionMethods;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucCorrecaoVendaPDV : UserControl
    {
        /// <summary>
        /// Created in the constructor. PesquisarVDAPDVITEM uses it to build a DataSet and fill it
        /// with the item's invalid-column information.
        /// </summary>
        private ValidaInfo valida;
        /// <summary>
        /// Gate checked by ToConfirm. It is set to true only after PesquisarVDAPDVITEM succeeds,
        /// from the button or from Enter. Any change to the txtID text sets it back to false, so
        /// editing the ID after a load forces a new search before anything can be saved.
        /// </summary>
        private Boolean canConfirm = false;

        public ucCorrecaoVendaPDV()
        {
            InitializeComponent();

            valida = new ValidaInfo();
        }

        /// <summary>
        /// Loads the PIS natureza row for the current PIS CST. It works only when the CST id in
        /// txtIDCSTPIS is 4 through 9; outside that range it only shows a message. For example,
        /// with CST id 3 and cod 7 no query runs and the method returns false. A cod of 0 opens the
        /// search dialog; any other value is queried directly. Returns true only when a row is
        /// found for both the id and the CST code.
        /// </summary>
        private Boolean PesquisarNaturezaReceitaPIS(int cod)
        {
            if (txtIDCSTPIS.AsInt >= 4 && txtIDCSTPIS.AsInt <= 9)
            {
                Int32 ID = 0;
                string sql = @" SELECT id_fis_natureza_receita_pis_cofins, descricao, cod_fis_natureza_receita_pis_cofins, cst_fis_natureza_receita_pis_cofins FROM fis_natureza_receita_pis_cofins ";

                if (cod == 0)
                {
                    Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de Natureza da Receita", "NR");
                    frm.Sql = sql;
                    // Limits the dialog to natureza rows whose CST column equals the code
                    // currently shown in lblCodCSTPIS, which the CST lookup filled in.
                    frm.AditionalFilter = " cst_fis_natureza_receita_pis_cofins = " + lblCodCSTPIS.Text.AsQuoted();
                    frm.Table = "fis_natureza_receita_pis_cofins";
                    frm.AddColumn("Código", "id_fis_natureza_receita_pis_cofins", 60, HorizontalAlignment.Left);
                    frm.AddColumn("Descrição", "descricao", 443, HorizontalAlignment.Left);
                    frm.AddColumn("Sit. Trib.", "cod_fis_natureza_receita_pis_cofins", 90, HorizontalAlignment.Left);

                    if (frm.Confirmed())
                    {
                        // A confirmed dialog with a null ID gives 0, so the query that follows
                        // looks for natureza id 0.
                        ID = (frm.ID != null ? frm.ID.ToInt() : 0);
                    }
                    else
                    {
                        // Cancelling the dialog clears the natureza box and both labels, so
                        // nothing from the earlier value is kept.
                        txtCODNATRECEITAPIS.Text = string.Empty;
                        lblNATRECEITAPIS.Text = string.Empty;
                        lblCODNATRECEITAPIS.Text = string.Empty;
                        return false;
                    }
                }
                else
                {
                    ID = cod;
                }

                // Both conditions must match. A natureza id that exists but belongs to a different
                // CST code counts as not found.
                DataSet ds = Globals.db.AsDataset(sql + " WHERE id_fis_natureza_receita_pis_cofins = " + ID.ToString() + " and cst_fis_natureza_receita_pis_cofins = " + lblCodCSTPIS.Text.AsQuoted());

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The box text is set before the labels because its TextChanged handler
                    // empties both labels.
                    txtCODNATRECEITAPIS.Text = Draberix.Class.ConvertValue.ToString("id_fis_natureza_receita_pis_cofins", ds);
                    lblCODNATRECEITAPIS.Text = Draberix.Class.ConvertValue.ToString("cod_fis_natureza_receita_pis_cofins", ds);
                    lblNATRECEITAPIS.Text = Draberix.Class.ConvertValue.ToString("descricao", ds);
                    return true;
                }
                else
                {
                    // The not-found branch shows its message and then falls through to the final
                    // return false.
                    txtCODNATRECEITAPIS.Text = string.Empty;
                    lblNATRECEITAPIS.Text = string.Empty;
                    lblCODNATRECEITAPIS.Text = string.Empty;
                    Draberix.Dialog.Msg.Information("Natureza de Receita de PIS não encontrado!");
                }

            }
            else
            {
                // Tells apart a CST outside 4 through 9 (id greater than 0) from no CST chosen at
                // all.
                if (txtIDCSTPIS.AsInt > 0)
                {
                    Draberix.Dialog.Msg.Information("CST não possui Natureza de Receita.");
                    return false;
                }
                else
                {
                    Draberix.Dialog.Msg.Information("É necessário escolher o CST primeiro.");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads a COFINS CST by its table id. A codCST of 0 opens a dialog that hides rows with
        /// TIPOES 'E'. Any other value is queried directly, without that TIPOES filter. On success
        /// the id box holds ID_FIS_CST_COFINS, which the 4-through-9 checks test, and
        /// lblCodCSTCOFINS holds COD_CST_COFINS, which the natureza lookups filter on.
        /// </summary>
        private Boolean PesquisarCSTCOFINS(int codCST)
        {
            int IDCST = 0;
            string sql = @" select ID_FIS_CST_COFINS, DESCRICAO, COD_CST_COFINS from FIS_CST_COFINS ";

            if (codCST == 0)
            {
                Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de CST", "CST");
                frm.Sql = sql;
                frm.AditionalFilter = " (TIPOES != 'E' OR TIPOES IS NULL) ";
                frm.Table = "FIS_CST_COFINS";
                frm.AddColumn("Código", "ID_FIS_CST_COFINS", 60, HorizontalAlignment.Left);
                frm.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                frm.AddColumn("Sit. Trib.", "COD_CST_COFINS", 90, HorizontalAlignment.Left);

                if (frm.Confirmed())
                {
                    // A confirmed dialog with a null ID becomes 0. The query then looks for id 0,
                    // and if no such row exists the not-found message is shown.
                    IDCST = (frm.ID != null ? frm.ID.ToInt() : 0);
                }
                else
                {
                    txtIDCSTCOFINS.Text = string.Empty;
                    lblCodCSTCOFINS.Text = string.Empty;
                    lblCSTCOFINS.Text = string.Empty;
                    return false;
                }
            }
            else
            {
                IDCST = codCST;
            }

            DataSet ds = Globals.db.AsDataset(sql + " WHERE ID_FIS_CST_COFINS = " + IDCST.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The id box is written first because txtIDCSTCOFINS_TextChanged empties both CST
                // labels. Writing the labels afterwards keeps them filled.
                txtIDCSTCOFINS.Text = Draberix.Class.ConvertValue.ToString("ID_FIS_CST_COFINS", ds);
                lblCodCSTCOFINS.Text = Draberix.Class.ConvertValue.ToString("COD_CST_COFINS", ds);
                lblCSTCOFINS.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds);
                return true;
            }
            else
            {
                txtIDCSTCOFINS.Text = string.Empty;
                lblCodCSTCOFINS.Text = string.Empty;
                lblCSTCOFINS.Text = string.Empty;
                Draberix.Dialog.Msg.Information("CST de operação de venda de COFINS não encontrado!");
                return false;
            }
        }

        /// <summary>
        /// Counts natureza rows that match both the id and the CST code. When the id is 0 or less,
        /// or the code is null or empty, it returns false without running a query. The CST Leave
        /// handlers use it to drop a natureza that does not belong to the newly chosen CST. For
        /// example, natureza 12 is stored under code A, the user switches to a CST whose code label
        /// shows B, the count is 0, and the natureza boxes are cleared.
        /// </summary>
        private bool ExistsNaturezaReceitaToCST(int idNatReceita, string codCST)
        {
            if (idNatReceita > 0 && !string.IsNullOrEmpty(codCST))
            {
                return Globals.db.SQL(@" SELECT count(*) FROM fis_natureza_receita_pis_cofins WHERE id_fis_natureza_receita_pis_cofins = " + idNatReceita.ToString() + " and " +
                                            " cst_fis_natureza_receita_pis_cofins = " + codCST.AsQuoted()).ToInt() > 0;
            }
            return false;

        }

        /// <summary>
        /// Same steps as the PIS version, using the COFINS CST box and code label and the COFINS
        /// natureza controls. It runs only for COFINS CST ids 4 through 9, and cod 0 opens the
        /// dialog filtered by lblCodCSTCOFINS.
        /// </summary>
        private Boolean PesquisarNaturezaReceitaCOFINS(int cod)
        {
            if (txtIDCSTCOFINS.AsInt >= 4 && txtIDCSTCOFINS.AsInt <= 9)
            {
                Int32 ID = 0;
                string sql = @" SELECT id_fis_natureza_receita_pis_cofins, descricao, cod_fis_natureza_receita_pis_cofins, cst_fis_natureza_receita_pis_cofins FROM fis_natureza_receita_pis_cofins ";
                    
                if (cod == 0)
                {
                    Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de Natureza da Receita", "NR");
                    frm.Sql = sql;
                    frm.AditionalFilter = " cst_fis_natureza_receita_pis_cofins = " + lblCodCSTCOFINS.Text.AsQuoted();
                    frm.Table = "fis_natureza_receita_pis_cofins";
                    frm.AddColumn("Código", "id_fis_natureza_receita_pis_cofins", 60, HorizontalAlignment.Left);
                    frm.AddColumn("Descrição", "descricao", 443, HorizontalAlignment.Left);
                    frm.AddColumn("Sit. Trib.", "cod_fis_natureza_receita_pis_cofins", 90, HorizontalAlignment.Left);

                    if (frm.Confirmed())
                    {
                        ID = (frm.ID != null ? frm.ID.ToInt() : 0);
                    }
                    else
                    {
                        txtCODNATRECEITACOFINS.Text = string.Empty;
                        lblNATRECEITACOFINS.Text = string.Empty;
                        lblCODNATRECEITACOFINS.Text = string.Empty;
                        return false;
                    }
                }
                else
                {
                    ID = cod;
                }

                // The CST code must match as well, so a natureza belonging to another CST counts
                // as not found.
                DataSet ds = Globals.db.AsDataset(sql + " WHERE id_fis_natureza_receita_pis_cofins = " + ID.ToString() + " and " +
                                            " cst_fis_natureza_receita_pis_cofins = " + lblCodCSTCOFINS.Text.AsQuoted());

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    txtCODNATRECEITACOFINS.Text = Draberix.Class.ConvertValue.ToString("id_fis_natureza_receita_pis_cofins", ds);
                    lblCODNATRECEITACOFINS.Text = Draberix.Class.ConvertValue.ToString("cod_fis_natureza_receita_pis_cofins", ds);
                    lblNATRECEITACOFINS.Text = Draberix.Class.ConvertValue.ToString("descricao", ds);
                    return true;
                }
                else
                {
                    txtCODNATRECEITACOFINS.Text = string.Empty;
                    lblNATRECEITACOFINS.Text = string.Empty;
                    lblCODNATRECEITACOFINS.Text = string.Empty;
                    Draberix.Dialog.Msg.Information("Natureza de Receita de COFINS não encontrado!");
                }

            }
            else
            {
                if (txtIDCSTCOFINS.AsInt > 0)
                {
                    Draberix.Dialog.Msg.Information("CST não possui Natureza de Receita.");
                    return false;
                }
                else
                {
                    Draberix.Dialog.Msg.Information("É necessário escolher o CST primeiro.");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Same steps as PesquisarCSTCOFINS, using FIS_CST_PIS. Zero opens a dialog that hides
        /// TIPOES 'E' rows, and other ids are queried directly. lblCodCSTPIS receives COD_CST_PIS,
        /// which the PIS natureza lookups filter on.
        /// </summary>
        private Boolean PesquisarCSTPIS(int codCST)
        {
            int IDCST = 0;
            string sql = @" select ID_FIS_CST_PIS, DESCRICAO, COD_CST_PIS from FIS_CST_PIS ";

            if (codCST == 0)
            {
                Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de CST", "CST");
                frm.Sql = sql;
                frm.AditionalFilter = " (TIPOES != 'E' OR TIPOES IS NULL) ";
                frm.Table = "FIS_CST_PIS";
                frm.AddColumn("Código", "ID_FIS_CST_PIS", 60, HorizontalAlignment.Left);
                frm.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                frm.AddColumn("Sit. Trib.", "COD_CST_PIS", 90, HorizontalAlignment.Left);

                if (frm.Confirmed())
                {
                    IDCST = (frm.ID != null ? frm.ID.ToInt() : 0);
                }
                else
                {
                    txtIDCSTPIS.Text = string.Empty;
                    lblCodCSTPIS.Text = string.Empty;
                    lblCSTPIS.Text = string.Empty;
                    return false;
                }
            }
            else
            {
                IDCST = codCST;
            }

            DataSet ds = Globals.db.AsDataset(sql + " WHERE ID_FIS_CST_PIS = " + IDCST.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The id box is written before the labels because txtIDCSTPIS_TextChanged clears
                // both labels.
                txtIDCSTPIS.Text = Draberix.Class.ConvertValue.ToString("ID_FIS_CST_PIS", ds);
                lblCodCSTPIS.Text = Draberix.Class.ConvertValue.ToString("COD_CST_PIS", ds);
                lblCSTPIS.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds);
                return true;
            }
            else
            {
                txtIDCSTPIS.Text = string.Empty;
                lblCodCSTPIS.Text = string.Empty;
                lblCSTPIS.Text = string.Empty;
                Draberix.Dialog.Msg.Information("CST de operação de venda de PIS não encontrado!");
                return false;
            }
        }

        /// <summary>
        /// The unit key is text, so null or empty is the "open dialog" signal rather than 0. The
        /// dialog shows only units with INATIVO = 'N', while a unit typed in is queried without
        /// that filter. The box accepts at most 3 characters.
        /// </summary>
        private Boolean PesquisarUnidade(string unidade)
        {
            string sql = " select UNIDADE,DESCRICAO,PERMFRACIONAR from CDUNIDADES ";

            string unidadeSelecionada = string.Empty;

            if (string.IsNullOrEmpty(unidade))
            {
                Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de Unidades", "UNP");
                frm.Sql = sql;
                frm.AditionalFilter = " INATIVO = 'N' ";
                frm.Table = "CDUNIDADES";
                frm.AddColumn("Código", "UNIDADE", 60, HorizontalAlignment.Left);
                frm.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                frm.AddColumn("Perm. Fracionar", "PERMFRACIONAR", 90, HorizontalAlignment.Left);

                if (frm.Confirmed())
                {
                    // The dialog ID is converted with ToString, not ToInt, because unit codes are
                    // text; a null ID becomes empty.
                    unidadeSelecionada = (frm.ID != null ? frm.ID.ToString() : string.Empty);
                }
                else
                {
                    txtIDUNIDADE.Text = string.Empty;
                    lblUNIDADE.Text = string.Empty;
                    return false;
                }
            }
            else
                unidadeSelecionada = unidade;


            // The unit is compared as a quoted string.
            DataSet ds = Globals.db.AsDataset(sql + " WHERE UNIDADE = " + unidadeSelecionada.AsQuoted());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                txtIDUNIDADE.Text = Draberix.Class.ConvertValue.ToString("UNIDADE", ds);
                lblUNIDADE.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds);
                return true;
            }
            else
            {
                txtIDUNIDADE.Text = string.Empty;
                lblUNIDADE.Text = string.Empty;
                Draberix.Dialog.Msg.Information("Unidade não encontrado!");
                return false;
            }

        }

        /// <summary>
        /// A codTipoProduto of 0 opens a dialog of active types (INATIVO = 'N'); other values are
        /// queried directly. PesquisarVDAPDVITEM passes CODTIPOPRODUTO ?? 0, so a locked panel
        /// whose stored type is null opens this dialog while the record is loading.
        /// </summary>
        private Boolean PesquisarTipoProduto(int codTipoProduto)
        {
            int IDTipoProduto = 0;
            string sql = " select CODTIPOPRODUTO, DESCRICAO, VENDE from CDTIPOPRODUTO";
            if (codTipoProduto == 0)
            {
                Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de Tipo de Produto", "PTP");
                frm.Sql = sql;
                frm.AditionalFilter = " INATIVO = 'N' ";
                frm.Table = "CDTIPOPRODUTO";
                frm.AddColumn("Código", "CODTIPOPRODUTO", 60, HorizontalAlignment.Left);
                frm.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                frm.AddColumn("Perm. Vender", "VENDE", 90, HorizontalAlignment.Left);

                if (frm.Confirmed())
                {
                    IDTipoProduto = (frm.ID != null ? frm.ID.ToInt() : 0);
                }
                else
                {
                    txtIDTIPOPRODUTO.Text = string.Empty;
                    lblTIPOPRODUTO.Text = string.Empty;
                    return false;
                }
            }
            else
            {
                IDTipoProduto = codTipoProduto;
            }

            DataSet ds = Globals.db.AsDataset(sql + " WHERE CODTIPOPRODUTO = " + IDTipoProduto.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                txtIDTIPOPRODUTO.Text = Draberix.Class.ConvertValue.ToString("CODTIPOPRODUTO", ds);
                lblTIPOPRODUTO.Text = Draberix.Class.ConvertValue.ToString("DESCRICAO", ds);
                return true;
            }
            else
            {
                txtIDTIPOPRODUTO.Text = string.Empty;
                lblTIPOPRODUTO.Text = string.Empty;
                Draberix.Dialog.Msg.Information("Tipo de Produto não encontrado!");
                return false;
            }

        }

        /// <summary>
        /// Unlike the other lookups, only a negative argument opens the dialog, so 0 is queried as
        /// product 0. PesquisarVDAPDVITEM passes CODPROD ?? 0, so a null stored product runs a
        /// query instead of opening the dialog. A cancelled dialog clears the box and both labels.
        /// </summary>
        private Boolean PesquisarProduto(int codprod)
        {
            int CODPROD = -1;
            string sql = "SELECT CODPROD,CODBARRA,DESCRNF , DESCRICAO  FROM CDPRODUTOS ";
            if (codprod < 0)
            {
                Draberix.Forms.AdvancedQuery frm = new Draberix.Forms.AdvancedQuery(Globals.db, "Pesquisa de Produtos", "PP");
                frm.Sql = sql;
                frm.Table = "CDPRODUTOS";
                frm.AddColumn("CodProd", "CODPROD", 60, HorizontalAlignment.Left);
                frm.AddColumn("Cód. Barra", "CODBARRA", 60, HorizontalAlignment.Left);
                frm.AddColumn("Descrição PDV", "DESCRNF", 443, HorizontalAlignment.Left);
                frm.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);

                if (frm.Confirmed())
                {
                    // A confirmed dialog with a null ID falls back to -1, which is then queried as
                    // CODPROD = -1.
                    CODPROD = (frm.ID != null ? frm.ID.ToInt() : -1);
                }
                else
                {
                    txtIDPRODUTO.Text = string.Empty;
                    lblPRODUTO.Text = string.Empty;
                    lblPRODUTOCODBARRA.Text = string.Empty;
                    return false;
                }
            }
            else
            {
                CODPROD = codprod;
            }

            DataSet ds = Globals.db.AsDataset(sql + " WHERE CODPROD = " + CODPROD.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                txtIDPRODUTO.Text = Draberix.Class.ConvertValue.ToString("CODPROD", ds);
                // The description label shows DESCRNF. The barcode label keeps CODBARRA, which
                // ToConfirm writes back together with CODPROD.
                lblPRODUTO.Text = Draberix.Class.ConvertValue.ToString("DESCRNF", ds);
                lblPRODUTOCODBARRA.Text = Draberix.Class.ConvertValue.ToString("CODBARRA", ds);
                return true;
            }
            else
            {
                txtIDPRODUTO.Text = string.Empty;
                lblPRODUTO.Text = string.Empty;
                lblPRODUTOCODBARRA.Text = string.Empty;
                Draberix.Dialog.Msg.Information("Produto não encontrado!");
                return false;
            }

        }

        /// <summary>
        /// Empties the header boxes and every id box. Each id box's TextChanged handler then
        /// empties its labels when the text actually changes, so the labels are not reset here
        /// directly.
        /// </summary>
        private void LimparControles()
        {
            string limpar = string.Empty;

            LimparControlesInfoBasica();
            txtIDPRODUTO.Text = limpar;
            txtIDTIPOPRODUTO.Text = limpar;
            txtIDUNIDADE.Text = limpar;
            txtIDCSTPIS.Text = limpar;
            txtIDCSTCOFINS.Text = limpar;
            txtCODNATRECEITAPIS.Text = limpar;
            txtCODNATRECEITACOFINS.Text = limpar;
        }

        /// <summary>
        /// Touches only the five read-only header boxes that PesquisarInfoBasica fills.
        /// </summary>
        private void LimparControlesInfoBasica()
        {
            string limpar = string.Empty;
            txtCODPDV.Text = limpar;
            txtCOO.Text = limpar;
            txtDTMOVTO.Text = limpar;
            txtOPERADOR.Text = limpar;
            txtVLRTOTAL.Text = limpar;
        }

        /// <summary>
        /// Switches all eight panels together. txtID, btnBuscaID and btnConfirmar sit outside these
        /// panels, so the ID entry stays usable while everything else is locked.
        /// </summary>
        private void HabilitarControles(Boolean enabled)
        {
            pnlCSTCOFINS.Enabled = enabled;
            pnlCSTPIS.Enabled = enabled;
            pnlInfoBasica.Enabled = enabled;
            pnlPRODUTO.Enabled = enabled;
            pnlTIPOPRODUTO.Enabled = enabled;
            pnlUNIDADE.Enabled = enabled;
            pnlNATRECEITACOFINS.Enabled = enabled;
            pnlNATRECEITAPIS.Enabled = enabled;
        }

        /// <summary>
        /// Loads the VDAPDV header for the item and looks up the operator's name in CDOPERADORES by
        /// CODOPER. If no operator matches, the name box stays empty. A null COO shows 0, a null
        /// DTMOVTO shows the default DateTime, and a null VLRTOTAL shows 0 formatted. The
        /// "#,##0.00" format turns 1234.5 into 1,234.50 with separators taken from the current
        /// culture. Exceptions are logged and the method returns false without a message.
        /// </summary>
        private bool PesquisarInfoBasica(int iDVDAPDV)
        {
            try
            {
                VDAPDV vdapdv = Globals.DBSOLUS.CreateQueryableObject<VDAPDV>("select * from VDAPDV where IDVDAPDV = " + iDVDAPDV.ToString()).FirstOrDefault<VDAPDV>();
                if (vdapdv == null)
                {
                    // Clearing txtID fires txtID_TextChanged, which locks every panel, clears all
                    // fields and resets canConfirm.
                    txtID.Text = string.Empty;
                    LimparControlesInfoBasica();
                    Draberix.Dialog.Msg.Information("Registro não encontrado!");
                    return false;
                }
                else
                {
                    CDOPERADORES operador = Globals.DBSOLUS.Tables.CDOPERADORES.FirstOrDefault(o => o.CODOPER == vdapdv.CODOPER);
                    txtCODPDV.AsInt = vdapdv.CODPDV;
                    txtCOO.AsInt = vdapdv.COO??0;
                    txtDTMOVTO.AsDateTime = vdapdv.DTMOVTO.GetValueOrDefault();
                    txtOPERADOR.Text = operador != null ? operador.NOME.GetValueOrDefault() : string.Empty;
                    txtVLRTOTAL.Text = (vdapdv.VLRTOTAL ?? 0).ToString("#,##0.00");
                    return true;
                }
            }
            catch (Exception ex) { Globals.log.Save(ex); }
            return false;
        }

        /// <summary>
        /// The main load step. It fetches the item row, asks the validator which columns are
        /// invalid, loads the header, and unlocks only the panels for the invalid columns. Locked
        /// panels are filled with the stored values so they can be seen. It returns true only on
        /// that full path. When no row is found, when there are no invalid columns, or when the
        /// header load fails, it returns false.
        /// </summary>
        private Boolean PesquisarVDAPDVITEM(int iDVDAPDVITEM)
        {
            try
            {
                IQueryable<VDAPDVITEMPIS> vdasaitem = Globals.DBSOLUS.CreateQueryableObject<VDAPDVITEMPIS>("select * from VDAPDVITEM where IDVDAPDVITEM = " + iDVDAPDVITEM.ToString());
                VDAPDVITEMPIS vda = vdasaitem.FirstOrDefault<VDAPDVITEMPIS>();
                if (vda == null)
                {
                    txtID.Text = string.Empty;
                    LimparControlesInfoBasica();
                    Draberix.Dialog.Msg.Information("Registro não encontrado!");
                    return false;
                }
                else
                {
                    // The validator receives the same queryable used for vda and fills ds. Any row
                    // in ds means the item has something to correct.
                    DataSet ds = valida.CriaDataSet();
                    valida.GetVDAPDVITEMInfoInvalidos(vdasaitem, ds);

                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        if (PesquisarInfoBasica(vda.IDVDAPDV))
                        {
                            pnlInfoBasica.Enabled = true;

                            // NOMECOLUNAS is a comma-separated list of column names. Matching
                            // below is exact and case-sensitive with no trimming, so names must
                            // appear bare, as in CODPROD,UNIDADE.
                            string colunas = Draberix.Class.ConvertValue.ToString("NOMECOLUNAS", ds);
                            List<string> lstColunasInvalidas = colunas.Split(',').ToList();

                            pnlPRODUTO.Enabled = lstColunasInvalidas.Exists(c => c.Equals("CODPROD"));
                            pnlTIPOPRODUTO.Enabled = lstColunasInvalidas.Exists(c => c.Equals("CODTIPOPRODUTO"));
                            pnlUNIDADE.Enabled = lstColunasInvalidas.Exists(c => c.Equals("UNIDADE"));
                            // A natureza panel unlocks when either the natureza or its CST is
                            // invalid. A CST panel unlocks when its own column is invalid or its
                            // natureza panel is unlocked. For example, "NAT_RECEITA_PIS" alone
                            // unlocks both PIS panels and leaves the others locked.
                            pnlNATRECEITAPIS.Enabled = lstColunasInvalidas.Exists(c => c.Equals("NAT_RECEITA_PIS")) || lstColunasInvalidas.Exists(c => c.Equals("CSTPIS"));
                            pnlNATRECEITACOFINS.Enabled = lstColunasInvalidas.Exists(c => c.Equals("NAT_RECEITA_COFINS")) || lstColunasInvalidas.Exists(c => c.Equals("CSTCOFINS"));
                            pnlCSTPIS.Enabled = lstColunasInvalidas.Exists(c => c.Equals("CSTPIS")) || pnlNATRECEITAPIS.Enabled;
                            pnlCSTCOFINS.Enabled = lstColunasInvalidas.Exists(c => c.Equals("CSTCOFINS")) || pnlNATRECEITACOFINS.Enabled;

                            // Locked panels are filled from the stored values. Setting their text
                            // fires only TextChanged, not Leave, so no further lookups run.
                            if (!pnlPRODUTO.Enabled)
                            {
                                PesquisarProduto(vda.CODPROD ?? 0);
                            }

                            if (!pnlTIPOPRODUTO.Enabled)
                            {
                                PesquisarTipoProduto(vda.CODTIPOPRODUTO ?? 0);
                            }

                            // The CST is also loaded into an unlocked panel when a stored value
                            // above 0 exists, so the user edits from the current value. A locked
                            // panel with a null stored CST passes 0, which opens the search
                            // dialog.
                            if (!pnlCSTPIS.Enabled || (vda.CSTPIS ?? 0) > 0)
                            {
                                PesquisarCSTPIS(vda.CSTPIS ?? 0);
                            }

                            if (!pnlCSTCOFINS.Enabled || (vda.CSTCOFINS ?? 0) > 0)
                            {
                                PesquisarCSTCOFINS(vda.CSTCOFINS ?? 0);
                            }

                            if (!pnlUNIDADE.Enabled)
                            {
                                PesquisarUnidade(vda.UNIDADE ?? string.Empty);
                            }

                            // A natureza is preloaded only into a locked panel, and only when the
                            // stored CST is above 0 and the loaded CST id is 4 through 9. Unlocked
                            // natureza panels stay empty, which FaltaPreencher then requires the
                            // user to fill. If the converted stored natureza is 0, the call opens
                            // the dialog.
                            if (!pnlNATRECEITAPIS.Enabled && (vda.CSTPIS ?? 0) > 0)
                            {
                                if (txtIDCSTPIS.AsInt >= 4 && txtIDCSTPIS.AsInt <= 9)
                                {
                                    PesquisarNaturezaReceitaPIS(Draberix.Class.ConvertValue.ToInt(vda.NAT_RECEITA_PIS.GetValueOrDefault()));
                                }
                            }

                            if (!pnlNATRECEITACOFINS.Enabled && (vda.CSTCOFINS ?? 0) > 0)
                            {
                                if (txtIDCSTCOFINS.AsInt >= 4 && txtIDCSTCOFINS.AsInt <= 9)
                                {
                                    PesquisarNaturezaReceitaCOFINS(Draberix.Class.ConvertValue.ToInt(vda.NAT_RECEITA_COFINS.GetValueOrDefault()));
                                }
                            }

                            return true;
                        }
                    }
                    else
                    {
                        // No invalid columns means nothing to correct. Clearing txtID resets the
                        // whole form through its TextChanged handler.
                        txtID.Text = string.Empty;
                        LimparControlesInfoBasica();
                        Draberix.Dialog.Msg.Information("Este registro não necessita de correção!");
                    }
                }
            }
            catch (Exception ex) { Globals.log.Save(ex); }
            return false;
        }

        private void AlterarDados()
        {
            try
            {
            }
            catch (Exception ex) { Globals.log.Save(ex); }
        }

        /// <summary>
        /// Moves focus along a fixed order: product, PIS CST, PIS natureza, COFINS CST, COFINS
        /// natureza, unit, product type, Confirm. Starting after the given control, it picks the
        /// first box whose panel is enabled. For example, leaving txtIDCSTPIS with the PIS natureza
        /// panel locked and the COFINS CST panel unlocked lands on txtIDCSTCOFINS. An unrecognised
        /// control goes straight to Confirm.
        /// </summary>
        private void FocusToNextControl(object ctrl)
        {
            if (txtID.Equals(ctrl))
            {
                // From the ID box the whole chain is tried, so after a load focus lands on the
                // first unlocked field.
                if (pnlPRODUTO.Enabled)
                    txtIDPRODUTO.Focus();
                else if (pnlCSTPIS.Enabled)
                    txtIDCSTPIS.Focus();
                else if (pnlNATRECEITAPIS.Enabled)
                    txtCODNATRECEITAPIS.Focus();
                else if (pnlCSTCOFINS.Enabled)
                    txtIDCSTCOFINS.Focus();
                else if (pnlNATRECEITACOFINS.Enabled)
                    txtCODNATRECEITACOFINS.Focus();
                else if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtIDPRODUTO.Equals(ctrl))
            {
                if (pnlCSTPIS.Enabled)
                    txtIDCSTPIS.Focus();
                else if (pnlNATRECEITAPIS.Enabled)
                    txtCODNATRECEITAPIS.Focus();
                else if (pnlCSTCOFINS.Enabled)
                    txtIDCSTCOFINS.Focus();
                else if (pnlNATRECEITACOFINS.Enabled)
                    txtCODNATRECEITACOFINS.Focus();
                else if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtIDCSTPIS.Equals(ctrl))
            {
                if (pnlNATRECEITAPIS.Enabled)
                    txtCODNATRECEITAPIS.Focus();
                else if (pnlCSTCOFINS.Enabled)
                    txtIDCSTCOFINS.Focus();
                else if (pnlNATRECEITACOFINS.Enabled)
                    txtCODNATRECEITACOFINS.Focus();
                else if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtCODNATRECEITAPIS.Equals(ctrl))
            {
                if (pnlCSTCOFINS.Enabled)
                    txtIDCSTCOFINS.Focus();
                else if (pnlNATRECEITACOFINS.Enabled)
                    txtCODNATRECEITACOFINS.Focus();
                else if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtIDCSTCOFINS.Equals(ctrl))
            {
                if (pnlNATRECEITACOFINS.Enabled)
                    txtCODNATRECEITACOFINS.Focus();
                else if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtCODNATRECEITACOFINS.Equals(ctrl))
            {
                if (pnlUNIDADE.Enabled)
                    txtIDUNIDADE.Focus();
                else if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtIDUNIDADE.Equals(ctrl))
            {
                if (pnlTIPOPRODUTO.Enabled)
                    txtIDTIPOPRODUTO.Focus();
                else
                    btnConfirmar.Focus();
            }
            else if (txtIDTIPOPRODUTO.Equals(ctrl))
            {
                btnConfirmar.Focus();
            }
            else
            {
                btnConfirmar.Focus();
            }
        }

        /// <summary>
        /// Saves the loaded item only when canConfirm is set and FaltaPreencher reports nothing
        /// missing. CODTIPOPRODUTO, CSTPIS, CSTCOFINS and UNIDADE are written whether or not their
        /// panels were unlocked. Values in locked panels come from the stored row that
        /// PesquisarVDAPDVITEM loaded.
        /// </summary>
        private void ToConfirm()
        {
            try
            {
                if (canConfirm)
                {
                    if (!FaltaPreencher())
                    {
                        Draberix.Sql_Assistant.SqlAssistant sa = new Draberix.Sql_Assistant.SqlAssistant(Globals.db);
                        sa.Table = "VDAPDVITEM";

                        // The CST columns receive the table ids from the id boxes, not the codes
                        // shown in the code labels.
                        sa.AddField("CODTIPOPRODUTO", txtIDTIPOPRODUTO.AsInt);
                        sa.AddField("CSTPIS", txtIDCSTPIS.AsInt);
                        sa.AddField("CSTCOFINS", txtIDCSTCOFINS.AsInt);
                        sa.AddField("UNIDADE", txtIDUNIDADE.Text);

                        // The panel's Enabled state, or a natureza loaded into a locked box, decides
                        // between writing the natureza and writing null. The CST handlers reset that
                        // state from the CST id range.
                        if (pnlNATRECEITACOFINS.Enabled || txtCODNATRECEITACOFINS.Text != string.Empty)
                        {
                            sa.AddField("NAT_RECEITA_COFINS", txtCODNATRECEITACOFINS.AsInt);
                        }
                        else
                        {
                            sa.AddField("NAT_RECEITA_COFINS", null);
                        }
                        if (pnlNATRECEITAPIS.Enabled || txtCODNATRECEITAPIS.Text != string.Empty)
                        {
                            sa.AddField("NAT_RECEITA_PIS", txtCODNATRECEITAPIS.AsInt);
                        }
                        else
                        {
                            sa.AddField("NAT_RECEITA_PIS", null);
                        }

                        // Product and barcode are written only when the product box holds text, so
                        // an empty product box leaves both stored columns unchanged.
                        if (txtIDPRODUTO.Text != string.Empty)
                        {
                            sa.AddField("CODPROD", txtIDPRODUTO.AsInt);
                            sa.AddField("CODBARRA", lblPRODUTOCODBARRA.Text);
                        }

                        // The row is chosen by the ID box. txtID cannot change after a load
                        // without resetting canConfirm, so this is the row that was loaded.
                        if (sa.Update(" where IDVDAPDVITEM = " + txtID.AsInt.ToString()))
                        {
                            // Clearing the ID locks and clears the form and resets canConfirm, so
                            // the next save needs a new search.
                            txtID.Text = string.Empty;
                            Draberix.Dialog.Msg.Information("O registro foi alterado com êxito!");
                            txtID.Focus();
                        }
                        else
                        {
                            // The failure path leaves all values in place so the user can retry.
                            Draberix.Dialog.Msg.Error("Houve uma falha ao atualizar o registro.\r\nConsulte o log do evento gerado.");
                        }
                    }
                }
                else
                {
                    // Reached when no record has been loaded, or when the ID text changed after
                    // the last load.
                    Draberix.Dialog.Msg.Information("Por favor, primeiro informe qual registro deverá ser alterado.");
                }
            }
            catch (Exception ex)
            {
                // Any exception during the update is shown to the user as well as logged.
                Draberix.Dialog.Msg.Error(ex.Message);
                Globals.log.Save(ex);
            }
        }

        /// <summary>
        /// Each field is required only when its box is empty and its panel is enabled, so locked
        /// fields never block a save. ToConfirm goes ahead only when this returns false.
        /// </summary>
        private Boolean FaltaPreencher()
        {
            Draberix.Controls.ValidadeField valid = new Draberix.Controls.ValidadeField();
            valid.Add(txtIDPRODUTO, "* Código do Produto", txtIDPRODUTO.Text == string.Empty && pnlPRODUTO.Enabled);
            valid.Add(txtIDTIPOPRODUTO, "* Tipo do Produto", txtIDTIPOPRODUTO.Text == string.Empty && pnlTIPOPRODUTO.Enabled);
            valid.Add(txtIDUNIDADE, "* Unidade", txtIDUNIDADE.Text == string.Empty && pnlUNIDADE.Enabled);
            valid.Add(txtIDCSTPIS, "* CST de PIS", txtIDCSTPIS.Text == string.Empty && pnlCSTPIS.Enabled);
            valid.Add(txtIDCSTCOFINS, "* CST de COFINS", txtIDCSTCOFINS.Text == string.Empty && pnlCSTCOFINS.Enabled);
            valid.Add(txtCODNATRECEITAPIS, "* Natureza de Receita de PIS", txtCODNATRECEITAPIS.Text == string.Empty && pnlNATRECEITAPIS.Enabled);
            valid.Add(txtCODNATRECEITACOFINS, "* Natureza de Receita de COFINS", txtCODNATRECEITACOFINS.Text == string.Empty && pnlNATRECEITACOFINS.Enabled);

            return valid.Exec("Falta preencher: ", false, true);
        }

        /// <summary>
        /// Loads the record without moving focus, unlike pressing Enter in the ID box.
        /// </summary>
        private void btnBuscaID_Click(object sender, EventArgs e)
        {
            if (PesquisarVDAPDVITEM(txtID.AsInt))
            {
                canConfirm = true;
            }
        }

        private void txtID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // canConfirm is raised only on a successful load; a failed load leaves it false.
                if (PesquisarVDAPDVITEM(txtID.AsInt))
                {
                    FocusToNextControl(sender);
                    canConfirm = true;
                }
            }
        }

        /// <summary>
        /// Fires for any change to the ID, including the programmatic clears after a save or a
        /// failed load. The form returns to its locked, empty state and saving is blocked until the
        /// next successful load.
        /// </summary>
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            HabilitarControles(false);
            LimparControlesInfoBasica();
            LimparControles();
            canConfirm = false;
        }

        private void txtID_Leave(object sender, EventArgs e)
        {
        }

        private void btnBuscaPRODUTO_Click(object sender, EventArgs e)
        {
            // Passes -1 because PesquisarProduto opens its dialog only for negative arguments.
            PesquisarProduto(-1);
        }

        private void txtIDPRODUTO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // An empty box becomes -1 and opens the dialog. A typed "0" is queried as product
                // 0.
                if (PesquisarProduto(txtIDPRODUTO.Text == string.Empty ? -1 : txtIDPRODUTO.AsInt))
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void txtIDPRODUTO_TextChanged(object sender, EventArgs e)
        {
            // Empties the labels on every edit so a description never shows next to a code that
            // has not been looked up.
            lblPRODUTO.Text = "";
            lblPRODUTOCODBARRA.Text = "";
        }

        /// <summary>
        /// Looks up a typed product when focus leaves; a failed lookup clears the box. Leave also
        /// fires after a successful Enter moves focus, so the row is queried a second time. A lone
        /// "0" is cleared instead of being looked up.
        /// </summary>
        private void txtIDPRODUTO_Leave(object sender, EventArgs e)
        {

            if (txtIDPRODUTO.AsInt > 0 && txtIDPRODUTO.Text != "")
            {
                PesquisarProduto(txtIDPRODUTO.AsInt);
            }
            else
            {
                if (txtIDPRODUTO.Text == "0")
                    txtIDPRODUTO.Text = "";
            }
        }

        private void btnBuscaTIPOPRODUTO_Click(object sender, EventArgs e)
        {
            // 0 is the value that makes PesquisarTipoProduto open its dialog.
            PesquisarTipoProduto(0);
        }

        private void txtIDTIPOPRODUTO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // A box whose AsInt is 0 opens the search dialog instead of querying.
                if (PesquisarTipoProduto(txtIDTIPOPRODUTO.AsInt))
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void txtIDTIPOPRODUTO_TextChanged(object sender, EventArgs e)
        {
            lblTIPOPRODUTO.Text = "";
        }

        private void txtIDTIPOPRODUTO_Leave(object sender, EventArgs e)
        {
            // Looks up only positive values. A typed "0" is cleared, and an empty box is left as
            // it is.
            if (txtIDTIPOPRODUTO.AsInt > 0 && txtIDTIPOPRODUTO.Text != "")
            {
                PesquisarTipoProduto(txtIDTIPOPRODUTO.AsInt);
            }
            else
            {
                if (txtIDTIPOPRODUTO.Text == "0")
                    txtIDTIPOPRODUTO.Text = "";

            }
        }

        private void btnBuscaUNIDADE_Click(object sender, EventArgs e)
        {
            // An empty key makes PesquisarUnidade open its dialog.
            PesquisarUnidade(string.Empty);
        }

        private void txtIDUNIDADE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter on an empty box opens the dialog. Leaving an empty box does nothing
                // because of the check in the Leave handler.
                if (PesquisarUnidade(txtIDUNIDADE.Text))
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void txtIDUNIDADE_Leave(object sender, EventArgs e)
        {
            // Leave looks up only non-empty text, so tabbing past an empty unit box opens no
            // dialog.
            if (txtIDUNIDADE.Text != "")
            {
                PesquisarUnidade(txtIDUNIDADE.Text);
            }
        }

        private void txtIDUNIDADE_TextChanged(object sender, EventArgs e)
        {
            lblUNIDADE.Text = "";
        }

        private void btnBuscaCSTPIS_Click_1(object sender, EventArgs e)
        {
            // 0 is the value that makes PesquisarCSTPIS open its dialog.
            PesquisarCSTPIS(0);
        }

        private void txtIDCSTPIS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Boolean ok = false;
                // The lookup runs first. Afterwards the box holds either the loaded CST id or
                // nothing, and the panel state is worked out from that result.
                ok =  PesquisarCSTPIS(txtIDCSTPIS.AsInt);
                // Recomputes the natureza panel from the CST id whether or not the lookup
                // succeeded. For example, CST id 2 locks and empties the natureza, so ToConfirm
                // writes null for NAT_RECEITA_PIS. This handler does not check that an existing
                // natureza still matches the new CST; the Leave handler does.
                pnlNATRECEITAPIS.Enabled = (txtIDCSTPIS.AsInt >= 4 && txtIDCSTPIS.AsInt <= 9);
                if (!pnlNATRECEITAPIS.Enabled)
                {
                    txtCODNATRECEITAPIS.Text = string.Empty;
                    lblNATRECEITAPIS.Text = string.Empty;
                    lblCODNATRECEITAPIS.Text = string.Empty;
                }

                if (ok == true)
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void txtIDCSTPIS_Leave(object sender, EventArgs e)
        {
            // A failed lookup clears the box, so the range check below sees 0 and locks the
            // natureza panel.
            if (txtIDCSTPIS.AsInt > 0 && txtIDCSTPIS.Text != "")
            {
                PesquisarCSTPIS(txtIDCSTPIS.AsInt);
            }
            else
            {
                if (txtIDCSTPIS.Text == "0")
                    txtIDCSTPIS.Text = "";

            }
            // Same rule as on Enter: the natureza panel is unlocked only for CST ids 4 through 9.
            pnlNATRECEITAPIS.Enabled = (txtIDCSTPIS.AsInt >= 4 && txtIDCSTPIS.AsInt <= 9);
            
            if (!pnlNATRECEITAPIS.Enabled)
            {
                txtCODNATRECEITAPIS.Text = string.Empty;
                lblNATRECEITAPIS.Text = string.Empty;
                lblCODNATRECEITAPIS.Text = string.Empty;
            }
            else
            {
                //Check if CST of NatReceita is the same of CST PIS selected.
                if(!ExistsNaturezaReceitaToCST(txtCODNATRECEITAPIS.AsInt, lblCodCSTPIS.Text))
                {
                    // The natureza no longer belongs to the chosen CST code, or none was set, so
                    // the natureza box and its labels are emptied and FaltaPreencher will ask for
                    // a new one.
                    txtCODNATRECEITAPIS.Text = string.Empty;
                    lblNATRECEITAPIS.Text = string.Empty;
                    lblCODNATRECEITAPIS.Text = string.Empty;
                }
            }
        }

        private void txtIDCSTPIS_TextChanged(object sender, EventArgs e)
        {
            // Emptying lblCodCSTPIS here means the code label shows a value only after a
            // successful CST lookup.
            lblCSTPIS.Text = string.Empty;
            lblCodCSTPIS.Text = string.Empty;
        }

        private void txtCODNATRECEITAPIS_TextChanged(object sender, EventArgs e)
        {
            lblNATRECEITAPIS.Text = string.Empty;
            lblCODNATRECEITAPIS.Text = string.Empty;
        }

        private void txtCODNATRECEITAPIS_Leave(object sender, EventArgs e)
        {
            // Looks up only positive values. A typed "0" is cleared, and the lookup itself shows
            // messages when the CST is missing or outside 4 through 9.
            if (txtCODNATRECEITAPIS.AsInt > 0 && txtCODNATRECEITAPIS.Text != "")
            {
                PesquisarNaturezaReceitaPIS(txtCODNATRECEITAPIS.AsInt);
            }
            else
            {
                if (txtCODNATRECEITAPIS.Text == "0")
                    txtCODNATRECEITAPIS.Text = "";

            }
        }

        private void txtCODNATRECEITAPIS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // An empty box gives 0 here, which opens the dialog filtered by the current CST
                // code.
                if (PesquisarNaturezaReceitaPIS(txtCODNATRECEITAPIS.AsInt))
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void btnBuscaNATRECEITAPIS_Click(object sender, EventArgs e)
        {
            // 0 opens the dialog, which works only when a PIS CST id 4 through 9 is already
            // loaded.
            PesquisarNaturezaReceitaPIS(0);
        }

        private void btnBuscaCSTCOFINS_Click(object sender, EventArgs e)
        {
            // 0 is the value that makes PesquisarCSTCOFINS open its dialog.
            PesquisarCSTCOFINS(0);
        }

        private void txtIDCSTCOFINS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Boolean ok = false;
                ok =  PesquisarCSTCOFINS(txtIDCSTCOFINS.AsInt);
                // Same as the PIS handler: the COFINS natureza panel follows the CST id range
                // whether or not the lookup succeeded, and outside 4 through 9 the natureza is
                // emptied.
                pnlNATRECEITACOFINS.Enabled = (txtIDCSTCOFINS.AsInt >= 4 && txtIDCSTCOFINS.AsInt <= 9);
                if (!pnlNATRECEITACOFINS.Enabled)
                {
                    txtCODNATRECEITACOFINS.Text = string.Empty;
                    lblNATRECEITACOFINS.Text = string.Empty;
                    lblCODNATRECEITACOFINS.Text = string.Empty;
                }

                if (ok == true)
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void txtIDCSTCOFINS_Leave(object sender, EventArgs e)
        {
            // A failed lookup empties the box, so the range check below locks the COFINS natureza
            // panel.
            if (txtIDCSTCOFINS.AsInt > 0 && txtIDCSTCOFINS.Text != "")
            {
                PesquisarCSTCOFINS(txtIDCSTCOFINS.AsInt);
            }
            else
            {
                if (txtIDCSTCOFINS.Text == "0")
                    txtIDCSTCOFINS.Text = "";

            }
            pnlNATRECEITACOFINS.Enabled = (txtIDCSTCOFINS.AsInt >= 4 && txtIDCSTCOFINS.AsInt <= 9);

            if (!pnlNATRECEITACOFINS.Enabled)
            {
                txtCODNATRECEITACOFINS.Text = string.Empty;
                lblNATRECEITACOFINS.Text = string.Empty;
                lblCODNATRECEITACOFINS.Text = string.Empty;
            }
            else
            {
                //Check if CST of NatReceita is the same of CST COFINS selected.
                if (!ExistsNaturezaReceitaToCST(txtCODNATRECEITACOFINS.AsInt, lblCodCSTCOFINS.Text))
                {
                    // Drops a COFINS natureza whose CST code no longer matches lblCodCSTCOFINS.
                    txtCODNATRECEITACOFINS.Text = string.Empty;
                    lblNATRECEITACOFINS.Text = string.Empty;
                    lblCODNATRECEITACOFINS.Text = string.Empty;
                }
            }
        }

        private void txtIDCSTCOFINS_TextChanged(object sender, EventArgs e)
        {
            // Clears both CST labels so the code used by COFINS natureza lookups comes only from a
            // confirmed CST lookup.
            lblCSTCOFINS.Text = string.Empty;
            lblCodCSTCOFINS.Text = string.Empty;
        }

        private void txtCODNATRECEITACOFINS_TextChanged(object sender, EventArgs e)
        {
            lblNATRECEITACOFINS.Text = string.Empty;
            lblCODNATRECEITACOFINS.Text = string.Empty;
        }

        private void txtCODNATRECEITACOFINS_Leave(object sender, EventArgs e)
        {
            // Looks up only positive values. A typed "0" is cleared.
            if (txtCODNATRECEITACOFINS.AsInt > 0 && txtCODNATRECEITACOFINS.Text != "")
            {
                PesquisarNaturezaReceitaCOFINS(txtCODNATRECEITACOFINS.AsInt);
            }
            else
            {
                if (txtCODNATRECEITACOFINS.Text == "0")
                    txtCODNATRECEITACOFINS.Text = "";

            }
        }

        private void txtCODNATRECEITACOFINS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // An AsInt of 0 opens the dialog limited to the current COFINS CST code.
                if (PesquisarNaturezaReceitaCOFINS(txtCODNATRECEITACOFINS.AsInt))
                {
                    FocusToNextControl(sender);
                }
            }
        }

        private void btnBuscaNATRECEITACOFINS_Click(object sender, EventArgs e)
        {
            // Opens the dialog, which needs a COFINS CST id 4 through 9 to be loaded first.
            PesquisarNaturezaReceitaCOFINS(0);
        }

        private void ucCorrecaoVendaPDV_Load(object sender, EventArgs e)
        {
            // Starts with every panel locked so nothing can be edited until a record has been
            // loaded through the ID box.
            HabilitarControles(false);
            txtID.Focus();
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // All checks live in ToConfirm, including the canConfirm gate.
            ToConfirm();
        }

    }
}
