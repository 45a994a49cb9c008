/*
 * Lets a user correct the fields that validation marks as invalid on one inbound invoice header
 * (NFENTRADA, "Capa") or one invoice item (NFENTRADAITEM, "Item"). The two checkboxes pick the
 * mode, which HabilitaControles stores in tipoPesquisa. Entering an ID runs Pesquisa, which clears
 * the form and asks ValidaInfo for the invalid column names. Only the panels for those columns are
 * enabled; every other field is filled read-only from the stored record through the Pesquisa*
 * lookup methods. Confirmar runs Gravar, which checks the enabled panels and sends one UPDATE
 * containing only their fields, keyed by the ID in txtId. The panels' Enabled flags are the shared
 * state: they decide what is editable, what is required and what is written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Draberix.Models;
using Draberix.Dialog;
using Draberix.Forms;
using Draberix.Sql_Assistant;
using Draberix.Functions;
using Draberix.Controls;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.EFD.PisCofins.BLL.Rules;
using Draberix.Solus.EFD.PisCofins.Services;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    using SAF = Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
    using Utils = Draberix.Functions.Utils;
    public partial class ucCorrecaoEntradaNota : UserControl
    {
        /// <summary>
        /// Validator shared by the header and item paths. CriaDataSet builds the result DataSet,
        /// and the Get*InfoInvalidos methods fill it with the invalid columns of a queried record,
        /// both as column names and as readable names.
        /// </summary>
        private ValidaInfo validaIno;
        /// <summary>
        /// Current mode, set only by HabilitaControles. Pesquisa reads it to choose between header
        /// and item lookup, and it starts as Nenhum so that a search before a checkbox is ticked
        /// asks the user to choose.
        /// </summary>
        private enm_pesquisa tipoPesquisa = enm_pesquisa.Nenhum;
        /// <summary>
        /// Backing list of the agrupamento combo. Index 0 is a default entry, so the combo's
        /// SelectedIndex doubles as an index into this list when saving and when validating.
        /// </summary>
        private List<ralmefenAgrupamento> ItensAgrupamento = new List<ralmefenAgrupamento>();
        /// <summary>
        /// Document-model codes for which PesquisaFisDocIcms enables the Série panel, and only
        /// while the series box is still empty.
        /// </summary>
        private List<string> lstCodDocIcms = new List<string> { "02", "2D", "2E", "59" };

        /// <summary>
        /// Search mode. Capa edits an NFENTRADA header, Item edits an NFENTRADAITEM row, and Nenhum
        /// disables the ID box and search button.
        /// </summary>
        private enum enm_pesquisa
        {
            Capa,
            Item,
            Nenhum
        }

        /// <summary>
        /// One agrupamento option as loaded by CarregaAgrupamento. Only ID_NF_AGRUPAMENTO is read
        /// back, when saving or re-validating the header.
        /// </summary>
        public struct ralmefenAgrupamento
        {
            public int ID_NF_AGRUPAMENTO { get; set; }
            public string DESCRICAO { get; set; }
            /// <summary>
            /// True only when the source row's obrigatorio_itens is exactly "S". Any other value,
            /// including a different case, gives false.
            /// </summary>
            public Boolean OBRIGA_ITENS { get; set; }
            public string BLOCO_EFD_PIS_COFINS { get; set; }
        }

        public ucCorrecaoEntradaNota()
        {
            InitializeComponent();

            // The validator is created once per control and reused for every search, so it keeps
            // no per-record state that this control relies on.
            validaIno = new ValidaInfo();
        }

        #region Controles da UserControl

        /// <summary>
        /// Ticking Capa switches to header mode, and HabilitaControles also disables the Item box.
        /// Unticking returns to Nenhum, which disables every edit panel and re-enables both
        /// checkboxes.
        /// </summary>
        private void chkCapa_CheckedChanged(object sender, EventArgs e)
        {
            if (chkCapa.Checked)
            {
                HabilitaControles(enm_pesquisa.Capa);
            }
            else
            {
                HabilitaControles(enm_pesquisa.Nenhum);
            }
        }

        /// <summary>
        /// Mirror of chkCapa_CheckedChanged for item mode, so at most one of the two modes is
        /// active at a time.
        /// </summary>
        private void chkItem_CheckedChanged(object sender, EventArgs e)
        {
            if (chkItem.Checked)
            {
                HabilitaControles(enm_pesquisa.Item);
            }
            else
            {
                HabilitaControles( enm_pesquisa.Nenhum);
            }
        }

        /// <summary>
        /// The agrupamento list is filled on Load, not in the constructor, so the combo has its
        /// data before any header search selects an index in it.
        /// </summary>
        private void ucCorrecaoEntradaNota_Load(object sender, EventArgs e)
        {
            CarregaAgrupamento();
        }

        /// <summary>
        /// An empty txtId means no record is loaded. Each lookup failure clears txtId, so this
        /// check also blocks saving after a failed search.
        /// </summary>
        private void btnConfirma_Click(object sender, EventArgs e)
        {
            if (txtId.Text != "")
            {
               Gravar();
            }
            else
            {
                Msg.Information("Nenhuma informação de capa selecionada ou Nenhum item selecionado!");
            }
        }
        
        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            // AsInt of the custom text box must be positive. A zero or negative ID never reaches
            // Pesquisa.
            if (txtId.Text.Trim() != "" && txtId.AsInt > 0)
            {
                Pesquisa(txtId.AsInt);
                // Pesquisa clears txtId when the record is missing or needs no correction, so
                // focus only moves on when a record was actually loaded.
                if (txtId.Text != "")
                {
                    FocusToNextControlCapa(sender);
                }
            }
        }

        /// <summary>
        /// Enter starts the same search as the button. On success, focus moves into the first
        /// enabled panel of the current mode.
        /// </summary>
        private void txtId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtId.Text.Trim() != "" && txtId.AsInt > 0)
                {
                    Pesquisa(txtId.AsInt);
                    if (txtId.Text != "")
                    {
                        // Moving focus away from txtId raises its Leave event, and txtId_Leave
                        // would run Pesquisa again, clearing and reloading the form. The handler
                        // is detached while focus moves and re-attached right after.
                        txtId.Leave -= new EventHandler(txtId_Leave);
                        if (chkCapa.Checked)
                        {
                            FocusToNextControlCapa(sender);
                        }
                        else
                        {
                            FocusToNextControlItem(sender);
                        }
                        txtId.Leave += new EventHandler(txtId_Leave);
                    }
                }
            }
        }

        /// <summary>
        /// Any edit of the ID makes the displayed note number, trade name and total stale, so they
        /// are cleared until the next search fills them.
        /// </summary>
        private void txtId_TextChanged(object sender, EventArgs e)
        {
            LimpaControlesBasico();
        }
        
        /// <summary>
        /// Tabbing out of the ID box searches like Enter does. It uses the same detach and
        /// re-attach of this handler around the focus move, so the move cannot start a second
        /// search.
        /// </summary>
        private void txtId_Leave(object sender, EventArgs e)
        {
            if (txtId.Text.Trim() != "" && txtId.AsInt > 0)
            {
                    Pesquisa(txtId.AsInt);
                    if (txtId.Text != "")
                    {
                        txtId.Leave -= new EventHandler(txtId_Leave);
                        if (chkCapa.Checked)
                        {
                            FocusToNextControlCapa(sender);
                        }
                        else
                        {
                            FocusToNextControlItem(sender);
                        }
                        txtId.Leave += new EventHandler(txtId_Leave);
                    }
            }
        }

        /// <summary>
        /// The description label only stays valid for the code that produced it, so typing clears
        /// it.
        /// </summary>
        private void txtid_fis_doc_icms_TextChanged(object sender, EventArgs e)
        {
            lblfis_doc_icms_descricao.Text = "";
        }

        /// <summary>
        /// Leave searches only for non-empty text. An empty box is left as is instead of opening
        /// the selection dialog.
        /// </summary>
        private void txtid_fis_doc_icms_Leave(object sender, EventArgs e)
        {
            if (txtid_fis_doc_icms.Text.Trim() != "")
            {
                PesquisaFisDocIcms(txtid_fis_doc_icms.Text);
            }
        }

        /// <summary>
        /// Enter on an empty box passes "" to PesquisaFisDocIcms, which opens the selection dialog.
        /// A non-empty box is looked up directly by code.
        /// </summary>
        private void txtid_fis_doc_icms_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtid_fis_doc_icms.Text.Trim() != "")
                {
                    PesquisaFisDocIcms(txtid_fis_doc_icms.Text);
                }
                else
                {
                    PesquisaFisDocIcms("");
                }

                // Focus only advances when the lookup kept a code in the box, because a failed
                // lookup or a cancelled dialog leaves it empty.
                if (txtid_fis_doc_icms.Text.Trim() != "")
                {
                    FocusToNextControlCapa(sender);
                }
            }
        }

        /// <summary>
        /// The button always opens the dialog, by passing an empty code.
        /// </summary>
        private void btnPesquisaDocumentoFiscalICMS_Click(object sender, EventArgs e)
        {
            PesquisaFisDocIcms("");

            if (txtid_fis_doc_icms.Text != "")
            {
                FocusToNextControlCapa(sender);
            }
            
        }

        /// <summary>
        /// Both supplier labels belong to the code that was looked up last. The lookup methods set
        /// the text box before the labels, because this handler would otherwise blank them.
        /// </summary>
        private void txtIdFornecedor_TextChanged(object sender, EventArgs e)
        {
            lblFantasiaForn.Text = "";
            lblCnpjForn.Text = "";
        }

        /// <summary>
        /// Leave looks up only positive codes. An empty box or a zero code does nothing.
        /// </summary>
        private void txtIdFornecedor_Leave(object sender, EventArgs e)
        {
            if (txtIdFornecedor.Text != "")
            {
                int cod = Convert.ToInt32(txtIdFornecedor.Text);
                if (cod > 0)
                {
                    PesquisaFornecedor(cod);
                }
            }
        }

        /// <summary>
        /// Enter on an empty box passes -1, which makes PesquisaFornecedor open its dialog. A
        /// non-empty code of zero or less does nothing.
        /// </summary>
        private void txtIdFornecedor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIdFornecedor.Text != "")
                {
                    int cod = Convert.ToInt32(txtIdFornecedor.Text);
                    if (cod > 0)
                    {
                        PesquisaFornecedor(cod);
                    }
                }
                else
                {
                    PesquisaFornecedor(-1);
                }

                if (txtIdFornecedor.Text != "")
                {
                    FocusToNextControlCapa(sender);
                }
            }
        }

        /// <summary>
        /// -1 makes PesquisaFornecedor open the selection dialog instead of looking up a code.
        /// </summary>
        private void btnPesquisaForncedor_Click(object sender, EventArgs e)
        {
            PesquisaFornecedor(-1);

            if (txtIdFornecedor.Text != "")
            {
                FocusToNextControlCapa(sender);
            }
        }
        
        /// <summary>
        /// The combo needs no lookup, so Enter only moves focus to the next enabled header field.
        /// </summary>
        private void cmbAgrupamento_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                FocusToNextControlCapa(sender);
            }
        }

        /// <summary>
        /// Clears the barcode and description shown for the previous product code whenever the code
        /// text changes.
        /// </summary>
        private void txtIDPRODUTO_TextChanged(object sender, EventArgs e)
        {
            lblPRODUTOCODBARRA.Text = "";
            lblPRODUTO.Text = "";
        }

        /// <summary>
        /// Same pattern as the supplier box. Enter on an empty box opens the product dialog with
        /// -1, a positive code is looked up directly, and focus moves on only if a code remains.
        /// </summary>
        private void txtIDPRODUTO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIDPRODUTO.Text != "")
                {
                    int cod = Convert.ToInt32(txtIDPRODUTO.Text);
                    if (cod > 0)
                    {
                        PesquisaProduto(cod);
                    }
                }
                else
                {
                    PesquisaProduto(-1);
                }

                if (txtIDPRODUTO.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        /// <summary>
        /// Leave searches only for positive codes, so leaving an empty box never opens a dialog.
        /// </summary>
        private void txtIDPRODUTO_Leave(object sender, EventArgs e)
        {
            if (txtIDPRODUTO.Text != "")
            {
                int cod = Convert.ToInt32(txtIDPRODUTO.Text);
                if (cod > 0)
                {
                    PesquisaProduto(cod);
                }
            }
        }

        /// <summary>
        /// The search button always opens the product dialog.
        /// </summary>
        private void btnBuscaPRODUTO_Click(object sender, EventArgs e)
        {
            PesquisaProduto(-1);

            if (txtIDPRODUTO.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Clears the product-type description left from the previous code.
        /// </summary>
        private void txtIDTIPOPRODUTO_TextChanged(object sender, EventArgs e)
        {
            lblTIPOPRODUTO.Text = string.Empty;
        }

        /// <summary>
        /// Enter on an empty box passes -1 here. PesquisaTipoProduto opens its dialog only for 0
        /// and looks up any other value directly.
        /// </summary>
        private void txtIDTIPOPRODUTO_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIDTIPOPRODUTO.Text != "")
                {
                    int cod = Convert.ToInt32(txtIDTIPOPRODUTO.Text);
                    if (cod > 0)
                    {
                        PesquisaTipoProduto(cod);
                    }
                }
                else
                {
                    PesquisaTipoProduto(-1);
                }

                if (txtIDTIPOPRODUTO.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        private void txtIDTIPOPRODUTO_Leave(object sender, EventArgs e)
        {
            if (txtIDTIPOPRODUTO.Text != "")
            {
                int cod = Convert.ToInt32(txtIDTIPOPRODUTO.Text);
                if (cod > 0)
                {
                    PesquisaTipoProduto(cod);
                }
            }
        }

        /// <summary>
        /// Unlike the other search buttons, this one passes 0, because PesquisaTipoProduto opens
        /// its selection dialog only for that value.
        /// </summary>
        private void btnBuscaTIPOPRODUTO_Click(object sender, EventArgs e)
        {
            PesquisaTipoProduto(0);

            if (txtIDTIPOPRODUTO.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Both the CST code and its description come from the last lookup, so both are cleared on
        /// edit.
        /// </summary>
        private void txtIDCSTPIS_TextChanged(object sender, EventArgs e)
        {
            lblCodCSTPIS.Text = string.Empty;
            lblCSTPIS.Text = string.Empty;
        }

        /// <summary>
        /// Enter on an empty box opens the CST PIS dialog with -1. A positive ID is looked up, and
        /// focus advances only if the lookup kept an ID.
        /// </summary>
        private void txtIDCSTPIS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIDCSTPIS.Text != "")
                {
                    int cod = Convert.ToInt32(txtIDCSTPIS.Text);
                    if (cod > 0)
                    {
                        PesquisaCstPis(cod);
                    }
                }
                else
                {
                    PesquisaCstPis(-1);
                }

                if (txtIDCSTPIS.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        /// <summary>
        /// The box holds the table ID of the CST row, not the CST code itself. The code is shown in
        /// lblCodCSTPIS.
        /// </summary>
        private void txtIDCSTPIS_Leave(object sender, EventArgs e)
        {
            if (txtIDCSTPIS.Text != "")
            {
                int cod = Convert.ToInt32(txtIDCSTPIS.Text);
                if (cod > 0)
                {
                    PesquisaCstPis(cod);
                }
            }
        }

        /// <summary>
        /// -1 opens the entry-CST PIS dialog.
        /// </summary>
        private void btnBuscaCSTPIS_Click(object sender, EventArgs e)
        {
            PesquisaCstPis(-1);

            if (txtIDCSTPIS.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Clears the CST COFINS code and description when the ID text changes.
        /// </summary>
        private void txtIDCSTCOFINS_TextChanged(object sender, EventArgs e)
        {
            lblCodCSTCOFINS.Text = string.Empty;
            lblCSTCOFINS.Text = string.Empty;
        }

        /// <summary>
        /// Opens the CST COFINS dialog. Focus advances only if a row was selected and accepted as
        /// an entry CST.
        /// </summary>
        private void btnBuscaCSTCOFINS_Click(object sender, EventArgs e)
        {
            PesquisaCstCofins(-1);

            if (txtIDCSTCOFINS.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        private void txtIDCSTCOFINS_Leave(object sender, EventArgs e)
        {
            if (txtIDCSTCOFINS.Text != "")
            {
                int cod = Convert.ToInt32(txtIDCSTCOFINS.Text);
                if (cod > 0)
                {
                    PesquisaCstCofins(cod);
                }
            }
        }

        private void txtIDCSTCOFINS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIDCSTCOFINS.Text != "")
                {
                    int cod = Convert.ToInt32(txtIDCSTCOFINS.Text);
                    if (cod > 0)
                    {
                        PesquisaCstCofins(cod);
                    }
                }
                else
                {
                    PesquisaCstCofins(-1);
                }

                if (txtIDCSTCOFINS.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }
        
        /// <summary>
        /// The PIS credit-type box holds the table ID. The lookup shows the code and description
        /// beside it.
        /// </summary>
        private void txtIdTipoCredApurPis_TextChanged(object sender, EventArgs e)
        {
            lblCodTipoCredApurPis.Text = string.Empty;
            lblDescTipoCredApurPis.Text = string.Empty;
        }

        private void txtIdTipoCredApurPis_Leave(object sender, EventArgs e)
        {
            if (txtIdTipoCredApurPis.Text != "")
            {
                int cod = Convert.ToInt32(txtIdTipoCredApurPis.Text);
                if (cod > 0)
                {
                    PesquisaTipoPis(cod);
                }
            }
        }

        private void txtIdTipoCredApurPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIdTipoCredApurPis.Text != "")
                {
                    int cod = Convert.ToInt32(txtIdTipoCredApurPis.Text);
                    if (cod > 0)
                    {
                        PesquisaTipoPis(cod);
                    }
                }
                else
                {
                    PesquisaTipoPis(-1);
                }

                if (txtIdTipoCredApurPis.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        private void btnTipoCredApurPis_Click(object sender, EventArgs e)
        {
            PesquisaTipoPis(-1);

            if (txtIdTipoCredApurPis.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Same clearing rule for the COFINS credit type, which is looked up in the same table as
        /// the PIS one.
        /// </summary>
        private void txtIdTipoCredApurCofins_TextChanged(object sender, EventArgs e)
        {
            lblCodTipoCredApurCofins.Text = string.Empty;
            lblDescTipoCredApurCofins.Text = string.Empty;
        }

        private void txtIdTipoCredApurCofins_Leave(object sender, EventArgs e)
        {
            if (txtIdTipoCredApurCofins.Text != "")
            {
                int cod = Convert.ToInt32(txtIdTipoCredApurCofins.Text);
                if (cod > 0)
                {
                    PesquisaTipoCofins(cod);
                }
            }
        }

        private void txtIdTipoCredApurCofins_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIdTipoCredApurCofins.Text != "")
                {
                    int cod = Convert.ToInt32(txtIdTipoCredApurCofins.Text);
                    if (cod > 0)
                    {
                        PesquisaTipoCofins(cod);
                    }
                }
                else
                {
                    PesquisaTipoCofins(-1);
                }

                if (txtIdTipoCredApurCofins.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        private void btnTipoCredApurCofins_Click(object sender, EventArgs e)
        {
            PesquisaTipoCofins(-1);

            if (txtIdTipoCredApurCofins.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Clears the PIS credit base-of-calculation code and description on edit.
        /// </summary>
        private void txtIdBaseCalcCredPis_TextChanged(object sender, EventArgs e)
        {
            lblCodBaseCalcCredPis.Text = string.Empty;
            lblDescBaseCalcCredPis.Text = string.Empty;
        }

        private void txtIdBaseCalcCredPis_Leave(object sender, EventArgs e)
        {
            if (txtIdBaseCalcCredPis.Text != "")
            {
                int cod = Convert.ToInt32(txtIdBaseCalcCredPis.Text);
                if (cod > 0)
                {
                    PesquisaBaseCalculoPis(cod);
                }
            }
        }

        private void txtIdBaseCalcCredPis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIdBaseCalcCredPis.Text != "")
                {
                    int cod = Convert.ToInt32(txtIdBaseCalcCredPis.Text);
                    if (cod > 0)
                    {
                        PesquisaBaseCalculoPis(cod);
                    }
                }
                else
                {
                    PesquisaBaseCalculoPis(-1);
                }

                if (txtIdBaseCalcCredPis.Text != "")
                {
                    FocusToNextControlItem(sender);
                }
            }
        }

        private void btnBaseCalcCredPis_Click(object sender, EventArgs e)
        {
            PesquisaBaseCalculoPis(-1);

            if (txtIdBaseCalcCredPis.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Clears the COFINS credit base-of-calculation code and description on edit.
        /// </summary>
        private void txtIdBaseCalcCredCofins_TextChanged(object sender, EventArgs e)
        {
            lblCodBaseCalcCredCofins.Text = string.Empty;
            lblDescBaseCalcCredCofins.Text = string.Empty;
        }

        private void txtIdBaseCalcCredCofins_Leave(object sender, EventArgs e)
        {
            if (txtIdBaseCalcCredCofins.Text != "")
            {
                int cod = Convert.ToInt32(txtIdBaseCalcCredCofins.Text);
                if (cod > 0)
                {
                    PesquisaBaseCalculoCofins(cod);
                }
            }
        }

        /// <summary>
        /// Enter here acts only when the box has text. A code of zero or less opens the dialog, and
        /// an empty box does nothing.
        /// </summary>
        private void txtIdBaseCalcCredCofins_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtIdBaseCalcCredCofins.Text != "")
                {
                    int cod = Convert.ToInt32(txtIdBaseCalcCredCofins.Text);
                    if (cod > 0)
                    {
                        PesquisaBaseCalculoCofins(cod);
                    }
                    else
                    {
                        PesquisaBaseCalculoCofins(-1);
                    }
                    if (txtIdBaseCalcCredCofins.Text != "")
                    {
                        FocusToNextControlItem(sender);
                    }
                }
            }
        }

        private void btnBaseCalcCredCofins_Click(object sender, EventArgs e)
        {
            PesquisaBaseCalculoCofins(-1);

            if (txtIdBaseCalcCredCofins.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }

        /// <summary>
        /// Clears the CFOP nature shown for the previous code.
        /// </summary>
        private void txtCFOP_TextChanged(object sender, EventArgs e)
        {
            lblCfopDesc.Text = string.Empty;
        }

        private void txtCFOP_Leave(object sender, EventArgs e)
        {
            if (txtCFOP.Text != "")
            {
                int cod = Convert.ToInt32(txtCFOP.Text);
                if (cod > 0)
                {
                    PesquisaCFOPEntrada(cod);
                }
            }
        }

        /// <summary>
        /// As with the COFINS base box, Enter on an empty CFOP box does nothing, and a code of zero
        /// or less opens the CFOP dialog.
        /// </summary>
        private void txtCFOP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                if (txtCFOP.Text != "")
                {
                    int cod = Convert.ToInt32(txtCFOP.Text);
                    if (cod > 0)
                    {
                        PesquisaCFOPEntrada(cod);
                    }
                    else
                    {
                        PesquisaCFOPEntrada(-1);
                    }
                    if (txtCFOP.Text != "")
                    {
                        FocusToNextControlItem(sender);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the CFOP dialog. PesquisaCFOPEntrada can also enable the credit panels if the
        /// chosen CFOP generates credit.
        /// </summary>
        private void btnBuscaCfop_Click(object sender, EventArgs e)
        {
            PesquisaCFOPEntrada(-1);

            if (txtCFOP.Text != "")
            {
                FocusToNextControlItem(sender);
            }
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Rebuilds the combo's list from the cached FIS_NF_AGRUPAMENTO table. It is cleared first,
        /// so a repeated call doesn't duplicate entries.
        /// </summary>
        private void CarregaAgrupamento()
        {
            ItensAgrupamento.Clear();

            // The default struct at index 0 has ID 0 and no description. It is the "nothing
            // chosen" entry that FaltaPreencherCapa rejects and that LimpaControlesCapa selects.
            ItensAgrupamento.Add(new ralmefenAgrupamento());
            
            if (Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO != null)
            {
                Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO.ForEach(a =>
                {
                    ralmefenAgrupamento agrupar = new ralmefenAgrupamento();
                    agrupar.ID_NF_AGRUPAMENTO = a.id_nf_agrupamento;
                    agrupar.DESCRICAO = a.descricao;
                    agrupar.OBRIGA_ITENS = a.obrigatorio_itens.Equals("S") ? true : false;
                    agrupar.BLOCO_EFD_PIS_COFINS = a.bloco_efd_pis_cofins;
                    ItensAgrupamento.Add(agrupar);
                });
            }
            
            // Member names are set before DataSource, so the binding picks them up when the list
            // is attached. List order equals combo order, which GravarCapa and
            // ErroPreenchimentoCapa rely on when they index by SelectedIndex.
            cmbAgrupamento.DisplayMember = "descricao";
            cmbAgrupamento.ValueMember = "id_nf_agrupamento";
            cmbAgrupamento.DataSource = ItensAgrupamento;
        }

        /// <summary>
        /// Switches the mode. It first disables all fourteen edit panels, so a new mode starts with
        /// nothing editable until a search enables the invalid fields.
        /// </summary>
        private void HabilitaControles(enm_pesquisa enm)
        {
            HabilitarPaineis(false);

            switch (enm)
            {
                case enm_pesquisa.Capa:
                        btnPesquisa.Enabled = true;
                        txtId.Enabled = true;
                        // Setting Checked to the value it already has raises no CheckedChanged. In
                        // the usual flow these assignments confirm the state and do not re-enter
                        // this method.
                        chkCapa.Checked = true;
                        pnlCapa.Enabled = true;
                        chkItem.Checked = false;
                        // Disabling the other checkbox keeps the user from entering the other mode
                        // until this one is left through Nenhum.
                        chkItem.Enabled = false;
                        if (txtId.CanSelect) { txtId.Select(); }
                    break;
                case enm_pesquisa.Item:
                        btnPesquisa.Enabled = true;
                        txtId.Enabled = true;
                        chkItem.Checked = true;
                        pnlItem.Enabled = true;
                        chkCapa.Checked = false;
                        chkCapa.Enabled = false;
                        if (txtId.CanSelect) { txtId.Select(); }
                    break;
                case enm_pesquisa.Nenhum:
                        btnPesquisa.Enabled = false;
                        txtId.Enabled = false;
                        chkCapa.Enabled = true;
                        chkItem.Enabled = true;
                    break;
                default:
                    break;
            }

            // The mode is stored last, after all checkbox assignments, so it is the value of this
            // call that stays in effect.
            tipoPesquisa = enm;
        }
        
        /// <summary>
        /// Sets every header field panel (six) and item field panel (eight) at once. The container
        /// panels pnlCapa and pnlItem are not touched here.
        /// </summary>
        private void HabilitarPaineis(Boolean enabled)
        {
            pnlAgrupamento.Enabled = enabled;
            pnlModeloDocIcms.Enabled = enabled;
            pnlFornecedor.Enabled = enabled;
            pnlSerie.Enabled = enabled;
            pnlChaveAcesso.Enabled = enabled;
            pnlCodNota.Enabled = enabled;

            pnlPRODUTO.Enabled = enabled;
            pnlCSTPIS.Enabled = enabled;
            pnlCOD_NAT_BC_CRED_PIS.Enabled = enabled;
            pnlCOD_TIPO_CREDITO_PIS.Enabled = enabled;
            pnlTIPOPRODUTO.Enabled = enabled;
            pnlCSTCOFINS.Enabled = enabled;
            pnlCOD_NAT_BC_CRED_COFINS.Enabled = enabled;
            pnlCOD_TIPO_CREDITO_COFINS.Enabled = enabled;            
        }

        /// <summary>
        /// Clears only the three read-only summary labels that PesquisaInfoBasica fills.
        /// </summary>
        private void LimpaControlesBasico()
        {
            lblCodNota.Text = "";
            lblFantasia.Text = "";
            lblVlrTotNota.Text = "";
        }
        
        /// <summary>
        /// Resets the header fields before a search. Index 0 selects the default agrupamento entry,
        /// and assigning Text raises the TextChanged handlers that clear the related labels.
        /// </summary>
        private void LimpaControlesCapa()
        {
            cmbAgrupamento.SelectedIndex = 0;
            txtSerie.Text = "";
            txtid_fis_doc_icms.Text = "";
            lblfis_doc_icms_descricao.Text = "";
            txtChaveAcesso.Text = "";
            txtCodNota.Text = "";
            txtIdFornecedor.Text = "";
            lblFantasiaForn.Text = "";
            lblCnpjForn.Text = "";
                                    
        }

        /// <summary>
        /// Resets every item field and label before a search. PesquisaCFOPEntrada and PesquisaItem
        /// test these boxes for emptiness later, so this reset must run first.
        /// </summary>
        private void LimpaControlesItem()
        {
            txtIDPRODUTO.Text = string.Empty;
            lblPRODUTO.Text = string.Empty;
            lblPRODUTOCODBARRA.Text = string.Empty;

            txtIDTIPOPRODUTO.Text = string.Empty;
            lblTIPOPRODUTO.Text = string.Empty ;

            txtIDCSTPIS.Text = string.Empty;
            lblCSTPIS.Text = string.Empty;
            
            txtIDCSTCOFINS.Text = string.Empty;
            lblCSTCOFINS.Text = string.Empty;

            txtIdTipoCredApurPis.Text = string.Empty;
            lblCodTipoCredApurPis.Text = string.Empty;
            lblDescTipoCredApurPis.Text = string.Empty;
            
            txtIdTipoCredApurCofins.Text = string.Empty;
            lblCodTipoCredApurCofins.Text = string.Empty;
            lblDescTipoCredApurCofins.Text = string.Empty;
            
            txtIdBaseCalcCredPis.Text = string.Empty;
            lblCodBaseCalcCredPis.Text = string.Empty;
            lblDescBaseCalcCredPis.Text = string.Empty;

            txtIdBaseCalcCredCofins.Text = string.Empty;
            lblCodBaseCalcCredCofins.Text = string.Empty;
            lblDescBaseCalcCredCofins.Text = string.Empty;

            txtCFOP.Text = string.Empty;
            lblCfopDesc.Text = string.Empty;
        }

        /// <summary>
        /// Moves focus to the first enabled header field after the one in ctrl. The order is
        /// agrupamento, supplier, note code, document model, access key, series. If none follows,
        /// focus goes to Confirmar. Example: from txtIdFornecedor, with pnlCodNota disabled and
        /// pnlModeloDocIcms enabled, focus lands on txtid_fis_doc_icms.
        /// </summary>
        private void FocusToNextControlCapa(object ctrl)
        {
            // The ID box and the search button start the chain from the first field. Each lookup's
            // text box and its search button share a branch.
            if (txtId.Equals(ctrl) || btnPesquisa.Equals(ctrl))
            {
                if (pnlAgrupamento.Enabled) { cmbAgrupamento.Focus(); return; }
                else if (pnlFornecedor.Enabled) { txtIdFornecedor.Focus(); return; }
                else if (pnlCodNota.Enabled) { txtCodNota.Focus(); return; }
                else if (pnlModeloDocIcms.Enabled) { txtid_fis_doc_icms.Focus(); return; }
                else if (pnlChaveAcesso.Enabled) { txtChaveAcesso.Focus(); return; }
                else if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
            else if (cmbAgrupamento.Equals(ctrl))
            {
                if (pnlFornecedor.Enabled) { txtIdFornecedor.Focus(); return; }
                else if (pnlCodNota.Enabled) { txtCodNota.Focus(); return; }
                else if (pnlModeloDocIcms.Enabled) { txtid_fis_doc_icms.Focus(); return; }
                else if (pnlChaveAcesso.Enabled) { txtChaveAcesso.Focus(); return; }
                else if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
            else if (txtIdFornecedor.Equals(ctrl) || btnPesquisaForncedor.Equals(ctrl))
            {
                if (pnlCodNota.Enabled) { txtCodNota.Focus(); return; }
                else if (pnlModeloDocIcms.Enabled) { txtid_fis_doc_icms.Focus(); return; }
                else if (pnlChaveAcesso.Enabled) { txtChaveAcesso.Focus(); return; }
                else if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
            else if (txtCodNota.Equals(ctrl))
            {
                if (pnlModeloDocIcms.Enabled) { txtid_fis_doc_icms.Focus(); return; }
                else if (pnlChaveAcesso.Enabled) { txtChaveAcesso.Focus(); return; }
                else if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
            else if (txtid_fis_doc_icms.Equals(ctrl) || btnPesquisaDocumentoFiscalICMS.Equals(ctrl))
            {
                if (pnlChaveAcesso.Enabled) { txtChaveAcesso.Focus(); return; }
                else if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
            else if (txtChaveAcesso.Equals(ctrl))
            {
                if (pnlSerie.Enabled) { txtSerie.Focus(); return; }
            }
        
            // Reached when no later panel is enabled or ctrl is not a known header control, for
            // example the Série box.
            btnConfirma.Focus();
        }

        /// <summary>
        /// Moves focus to the next enabled item field. From product the order is product type, then
        /// CFOP, then the CST, credit-type and base-of-calculation boxes, and after the last field
        /// focus goes to Confirmar.
        /// </summary>
        private void FocusToNextControlItem(object ctrl)
        {
            // Starting from the ID box or search button, the first enabled item panel in layout
            // order gets focus.
            if (txtId.Equals(ctrl) || btnPesquisa.Equals(ctrl))
            { if (pnlPRODUTO.Enabled) { txtIDPRODUTO.Focus(); return; } 
              else if (pnlTIPOPRODUTO.Enabled) { txtIDTIPOPRODUTO.Focus(); return; }
              else if (pnlCSTPIS.Enabled) { txtIDCSTPIS.Focus(); return; }
              else if (pnlCSTCOFINS.Enabled) { txtIDCSTCOFINS.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_PIS.Enabled) { txtIdTipoCredApurPis.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; } 
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIDPRODUTO.Equals(ctrl) || btnBuscaPRODUTO.Equals(ctrl))
            { if (pnlTIPOPRODUTO.Enabled) { txtIDTIPOPRODUTO.Focus(); return; }
              else if (pnlCSTPIS.Enabled) { txtIDCSTPIS.Focus(); return; }
              else if (pnlCSTCOFINS.Enabled) { txtIDCSTCOFINS.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_PIS.Enabled) { txtIdTipoCredApurPis.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIDTIPOPRODUTO.Equals(ctrl) || btnBuscaTIPOPRODUTO.Equals(ctrl))
            { if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtCFOP.Equals(ctrl) || btnBuscaCfop.Equals(ctrl))
            {
              // After CFOP the chain continues with the PIS/COFINS fields. Its last branch, back
              // to CFOP itself, is only reached when all the panels before it are disabled.
              if (pnlCSTPIS.Enabled) { txtIDCSTPIS.Focus(); return; }
              else if (pnlCSTCOFINS.Enabled) { txtIDCSTCOFINS.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_PIS.Enabled) { txtIdTipoCredApurPis.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIDCSTPIS.Equals(ctrl) || btnBuscaCSTPIS.Equals(ctrl))
            { if (pnlCSTCOFINS.Enabled) { txtIDCSTCOFINS.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_PIS.Enabled) { txtIdTipoCredApurPis.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIDCSTCOFINS.Equals(ctrl) || btnBuscaCSTCOFINS.Equals(ctrl))
            { if (pnlCOD_TIPO_CREDITO_PIS.Enabled) { txtIdTipoCredApurPis.Focus(); return; }
              else if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIdTipoCredApurPis.Equals(ctrl) || btnTipoCredApurPis.Equals(ctrl))
            { if (pnlCOD_TIPO_CREDITO_COFINS.Enabled) { txtIdTipoCredApurCofins.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
              else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if(txtIdTipoCredApurCofins.Equals(ctrl) || btnTipoCredApurCofins.Equals(ctrl))
            {
                // From the COFINS credit type the chain tries the PIS base, then the COFINS base,
                // then CFOP.
                if (pnlCOD_NAT_BC_CRED_PIS.Enabled) { txtIdBaseCalcCredPis.Focus(); return; }
                else if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
                else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            else if (txtIdBaseCalcCredPis.Equals(ctrl) || btnBaseCalcCredPis.Equals(ctrl))
            { if (pnlCOD_NAT_BC_CRED_COFINS.Enabled) { txtIdBaseCalcCredCofins.Focus(); return; }
              else if (pnlCfop_entrada.Enabled) { txtCFOP.Focus(); return; }
            }
            // Fallback target when no later item panel is enabled or ctrl is not an item control.
            btnConfirma.Focus();
        }

        /// <summary>
        /// Fills the summary labels (note number, supplier trade name, rounded total) for header ID
        /// idNfentrada. It returns true only when the header exists and the query succeeded, and it
        /// clears txtId when the header is missing.
        /// </summary>
        private Boolean PesquisaInfoBasica(int idNfentrada)
        {
            Boolean bgl;
            try
            {
                // The ID is an int, so the query text is built from its decimal digits only.
                // FirstOrDefault gives null when no row matches.
                var nf = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADA>("select * from NFENTRADA where idenf = " + idNfentrada.ToString()).FirstOrDefault();
                if (nf == null)
                {
                    txtId.Text = "";
                    LimpaControlesBasico();
                    Msg.Information("Registro não encontrado!");
                    bgl = false;
                }
                else
                {
                    // The supplier comes from the cached CDFORNECEDOR table, not from a new query.
                    var fornecedor = Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == nf.CODFORN);

                    lblCodNota.Text = nf.CODNOTA.ToString();
                    // A missing supplier still counts as found, with a placeholder text instead of
                    // the trade name.
                    lblFantasia.Text = fornecedor == null ? "******* FORNECEDOR NÃO LOCALIZADO *******" : fornecedor.FANTASIA;
                    // The total is rounded to the number of value digits in the global parameters
                    // before it is shown.
                    lblVlrTotNota.Text = Class.ConvertValue.ToDecimal(nf.TOTNOTA.Value, Class.enmCalcType.Round, Globals.par.Geral.DigitsValor).ToString();
                    bgl = true;
                }
            }
            catch (Exception err)
            {
                Globals.log.Save(err);
                // Errors are only logged. The caller sees false and, in the item and header paths,
                // leaves the panels untouched.
                bgl = false;
            }
            
            return bgl;
        }

        /// <summary>
        /// Entry point for the ID search. Both field groups are cleared before dispatching, so no
        /// value from an earlier record can be saved with the new one.
        /// </summary>
        private void Pesquisa(int id)
        {
            LimpaControlesCapa();
            LimpaControlesItem();

            switch (tipoPesquisa)
            {
                case enm_pesquisa.Capa:
                    PesquisaCapa(id);
                    break;
                case enm_pesquisa.Item:
                    PesquisaItem(id);
                    break;
                // With no mode chosen, the ID is cleared. txtId's TextChanged then also clears the
                // summary labels.
                case enm_pesquisa.Nenhum:
                    Msg.Information("Por favor selecionar entre Capa ou Item!");
                    txtId.Text = "";
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// A header search is a validation run without user values (corrigidoByUser false), so the
        /// stored record is judged as it is.
        /// </summary>
        private void PesquisaCapa(int id)
        {
            ErroPreenchimentoCapa(id,false);
        }
        
        /// <summary>
        /// Loads item idenfitens = id, asks ValidaInfo which of its columns are invalid, enables
        /// only those panels, and fills every other item field from the stored row. An item with no
        /// invalid column clears the ID and reports that nothing needs correcting.
        /// </summary>
        private void PesquisaItem(int id)
        {
            // The query object is kept as well as the first row, because
            // GetNFENTRADAITEMInfoInvalidos takes the query result, not the single row.
            var nfentradaitem = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADAITEM>("select * from NFENTRADAITEM where idenfitens = " + id.ToString());
            var nfitens = nfentradaitem.FirstOrDefault();

            if (nfitens == null)
            {
                txtId.Text = "";
                Msg.Information("Registro não encontrado!");
            }
            else
            {
                var ds = validaIno.CriaDataSet();
                validaIno.GetNFENTRADAITEMInfoInvalidos(nfentradaitem, ds);

                // A result table with at least one row means at least one invalid column.
                // Otherwise the item is reported as not needing correction.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The summary labels come from the item's parent header (IDENF). If that
                    // header can't be read, no panel is enabled.
                    if (PesquisaInfoBasica(nfitens.IDENF))
                    {
                        // NOMECOLUNAS is read as one comma-separated string of invalid column
                        // names and split into a list. Matching uses exact, case-sensitive Equals,
                        // so a name with a different case or extra spaces enables nothing.
                        string camposInvalidos = Class.ConvertValue.ToString("NOMECOLUNAS", ds);

                        List<string> vetorCampo = camposInvalidos.Split(',').ToList();

                        // Example: names "CSTPIS,CFOP_ENTRADA" enable only pnlCSTPIS and
                        // pnlCfop_entrada. Product, product type and CST COFINS are then filled
                        // from the row below.
                        pnlPRODUTO.Enabled = vetorCampo.Exists(c => c.Equals("CODPROD"));
                        pnlTIPOPRODUTO.Enabled = vetorCampo.Exists(c => c.Equals("CODTIPOPRODUTO"));
                        pnlCSTPIS.Enabled = vetorCampo.Exists(c => c.Equals("CSTPIS"));
                        pnlCSTCOFINS.Enabled = vetorCampo.Exists(c => c.Equals("CSTCOFINS"));
                        pnlCfop_entrada.Enabled = vetorCampo.Exists(c => c.Equals("CFOP_ENTRADA"));

                        // CFOP is filled before the credit panels are decided, because the credit
                        // check below reads txtCFOP. PesquisaCFOPEntrada can enable all four
                        // credit panels here, since LimpaControlesItem left their boxes empty.
                        if (!pnlCfop_entrada.Enabled) { PesquisaCFOPEntrada(Convert.ToInt32(nfitens.CFOP_ENTRADA)); }

                        // The assignments inside this block run after the CFOP lookup and
                        // overwrite whatever it enabled. The credit panels end up enabled exactly
                        // for the flagged columns, and only when the CFOP generates credit.
                        if (CFOP.GetTipoReceita(txtCFOP.Text) == CFOPReceita.GeraCredito)
                        {
                            // When the CFOP does not generate credit, this block is skipped and
                            // the credit panels keep the state the CFOP lookup left, which is
                            // disabled from HabilitaControles if that lookup enabled nothing.
                            pnlCOD_TIPO_CREDITO_PIS.Enabled = vetorCampo.Exists(c => c.Equals("COD_TIPO_CREDITO_PIS"));
                            pnlCOD_TIPO_CREDITO_COFINS.Enabled = vetorCampo.Exists(c => c.Equals("COD_TIPO_CREDITO_COFINS"));
                            pnlCOD_NAT_BC_CRED_PIS.Enabled = vetorCampo.Exists(c => c.Equals("COD_NAT_BC_CRED_PIS"));
                            pnlCOD_NAT_BC_CRED_COFINS.Enabled = vetorCampo.Exists(c => c.Equals("COD_NAT_BC_CRED_COFINS"));
                        }
                                              
                        //Pesquisa Itens
                        if (!pnlPRODUTO.Enabled) { PesquisaProduto(Convert.ToInt32(nfitens.CODPROD)); }
                        // Each disabled (valid) field is shown by running its lookup with the
                        // stored value. Each lookup writes the ID into the box and the description
                        // into the labels.
                        if (!pnlTIPOPRODUTO.Enabled) { PesquisaTipoProduto(Convert.ToInt32(nfitens.CODTIPOPRODUTO)); }
                        if (!pnlCSTPIS.Enabled) { PesquisaCstPis(Convert.ToInt32(nfitens.CSTPIS)); }
                        if (!pnlCSTCOFINS.Enabled) { PesquisaCstCofins(Convert.ToInt32(nfitens.CSTCOFINS)); }
                        // This test uses the stored CFOP_ENTRADA, not txtCFOP, so the credit
                        // fields are filled from the row whenever the stored CFOP generates
                        // credit.
                        if (nfitens.CFOP_ENTRADA != null && CFOP.GetTipoReceita(nfitens.CFOP_ENTRADA.ToString()) == CFOPReceita.GeraCredito)
                        {
                            if (!pnlCOD_TIPO_CREDITO_PIS.Enabled) { PesquisaTipoPis(Convert.ToInt32(nfitens.COD_TIPO_CREDITO_PIS)); }
                            if (!pnlCOD_TIPO_CREDITO_COFINS.Enabled) { PesquisaTipoCofins(Convert.ToInt32(nfitens.COD_TIPO_CREDITO_COFINS)); }
                            if (!pnlCOD_NAT_BC_CRED_PIS.Enabled) { PesquisaBaseCalculoPis(Convert.ToInt32(nfitens.COD_NAT_BC_CRED_PIS)); }
                            if (!pnlCOD_NAT_BC_CRED_COFINS.Enabled) { PesquisaBaseCalculoCofins(Convert.ToInt32(nfitens.COD_NAT_BC_CRED_COFINS)); }
                            // When both base-of-calculation panels are editable, the stored values
                            // are still shown if present, so the user starts from the current
                            // data. FaltaPreencherItem later requires both to be equal.
                            if (pnlCOD_NAT_BC_CRED_PIS.Enabled && pnlCOD_NAT_BC_CRED_COFINS.Enabled)
                            {
                                if(!string.IsNullOrEmpty(nfitens.COD_NAT_BC_CRED_PIS))
                                {
                                    PesquisaBaseCalculoPis(Convert.ToInt32(nfitens.COD_NAT_BC_CRED_PIS));
                                }
                                if (!string.IsNullOrEmpty(nfitens.COD_NAT_BC_CRED_COFINS))
                                {
                                    PesquisaBaseCalculoCofins(Convert.ToInt32(nfitens.COD_NAT_BC_CRED_COFINS));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No invalid columns: the ID is cleared, and since clearing it also clears the
                    // summary labels through TextChanged, no record stays loaded for saving.
                    txtId.Text = "";
                    LimpaControlesBasico();
                    Msg.Information("Este registro não necessita de correção!");
                }
            }
        }
        
        /// <summary>
        /// Looks up a fiscal document model by its code (COD_DOC_ICMS), not by table ID. An empty
        /// code opens the selection dialog first. On success it shows code and description and can
        /// open the Série panel. On failure it clears the box and shows a message.
        /// </summary>
        private void PesquisaFisDocIcms(string id)
        {
            // The cached code is compared after upper-casing the input, so typed lowercase codes
            // match upper-case stored codes.
            string _id = id.ToUpper();
            
            string sql = @"SELECT ID_FIS_DOC_ICMS, 
                            COD_DOC_ICMS, 
                            DESCRICAO,
                            MODELO
                            FROM FIS_DOC_ICMS ";

            // The dialog returns the row ID. The code for that ID is then read with a separate SQL
            // query, so the rest of the method always works on a code.
            if (string.IsNullOrEmpty(_id))
            {
                var avq = new AdvancedQuery(Globals.db,this.Name, "PesquisaDocumentoFiscalICMS");
                avq.Sql = sql;
                avq.Table = " FIS_DOC_ICMS";
                avq.AddColumn("ID.", "ID_FIS_DOC_ICMS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_DOC_ICMS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                avq.AddColumn("Modelo", "MODELO", 60, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    // Control.Update repaints the control right away after the dialog closes,
                    // before the lookup continues.
                    Update();
                    int idAux = avq.ID != null ? avq.ID.ToInt() : 0;
                    _id = Globals.db.SQL("SELECT COD_DOC_ICMS FROM FIS_DOC_ICMS WHERE ID_FIS_DOC_ICMS = " + idAux.ToString()).ToString();
                }
                else
                {
                    return;
                }
            }

            if (!string.IsNullOrEmpty(_id))
            {
                // Found in the cached fis_doc_icms table with an exact comparison against the
                // upper-cased code.
                var fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f=> f.cod_doc_icms == _id);
                if (fis_doc_icms != null)
                {
                    txtid_fis_doc_icms.Text = fis_doc_icms.cod_doc_icms;
                    lblfis_doc_icms_descricao.Text = fis_doc_icms.descricao;

                    // For the listed models, an empty series means the field has to be filled, so
                    // the Série panel is enabled even if validation didn't flag SERIE.
                    if (lstCodDocIcms.Exists(mod => mod == fis_doc_icms.cod_doc_icms))
                    {
                        if (txtSerie.Text == "")
                        {
                            pnlSerie.Enabled = true;
                        }
                    }

                }
                else
                {
                    // Clearing the box raises its TextChanged, which also clears the description
                    // label.
                    Msg.Information("Modelo do Documento Fiscal ICMS não encontrado!");
                    txtid_fis_doc_icms.Text = "";
                }
            }
            else
            {
                Msg.Information("Modelo do Documento Fiscal ICMS não encontrado!");
                txtid_fis_doc_icms.Text = "";
            }
        }

        /// <summary>
        /// Looks up supplier id. A negative id opens a dialog of active suppliers (INATIVO = 'N').
        /// A found supplier fills code, trade name and document number. A missing supplier, or a
        /// legal entity with an invalid CNPJ, clears the code box.
        /// </summary>
        private void PesquisaFornecedor(int id)
        {
            int cod = id;

            if (cod < 0) 
            {
                AdvancedQuery avq = new AdvancedQuery(Globals.db,this.Name, "PesquisaFornecedor");
                avq.Table = "CDFORNECEDOR";
                avq.Sql = "SELECT CODFORN, RAZAOSOCIAL, CNPJ, FANTASIA FROM CDFORNECEDOR";
                // The inactive filter applies only to the dialog. A code typed directly is looked
                // up without it.
                avq.AditionalFilter = " INATIVO = 'N' ";
                avq.AddColumn("Código", "CODFORN", 40, HorizontalAlignment.Right);
                avq.AddColumn("Razão Social", "RAZAOSOCIAL", 300, HorizontalAlignment.Left);
                avq.AddColumn("CNPJ", "CNPJ", 100, HorizontalAlignment.Left);
                avq.AddColumn("Fantasia", "FANTASIA", 300, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    cod = avq.ID.ToInt();
                }
                else
                {
                    return;
                }
            }

            // After a confirmed dialog, cod holds the chosen ID. Only a negative value reaches the
            // not-found message here.
            if (cod >= 0)
            {
                var fornecedor = Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == cod);
                if (fornecedor != null)
                {
                    // For TIPOJURFIS "J" the CNPJ must pass Utils.ValidCNPJ before the supplier is
                    // accepted. Any other type shows the CPF in the same label.
                    if (fornecedor.TIPOJURFIS.Equals("J"))
                    {
                        //Valida CNPJ
                        if (Utils.ValidCNPJ(fornecedor.CNPJ))
                        {
                            // The code box is set first, because its TextChanged clears both
                            // labels. Setting the labels afterwards keeps them.
                            txtIdFornecedor.Text = fornecedor.CODFORN.ToString();
                            lblFantasiaForn.Text = fornecedor.FANTASIA;
                            lblCnpjForn.Text = fornecedor.CNPJ;
                        }
                        else
                        {
                            Msg.Information("Fornecedor com CNPJ inválido! \n Favor alterar pelo cadastro de Fornecedores!");
                            txtIdFornecedor.Text = "";
                        }
                    }
                    else
                    {
                        txtIdFornecedor.Text = fornecedor.CODFORN.ToString();
                        lblFantasiaForn.Text = fornecedor.FANTASIA;
                        lblCnpjForn.Text = fornecedor.CPF;
                    }
                }
                else
                {
                    Msg.Information("Fornecedor não encontrado!");
                    txtIdFornecedor.Text = "";
                }
            }
            else
            {
                Msg.Information("Fornecedor não encontrado!");
                txtIdFornecedor.Text = "";
            }
        }

        /// <summary>
        /// Looks up product id. A negative id opens the product dialog. A found product fills code,
        /// barcode and the DESCRNF description. A missing product clears the code box.
        /// </summary>
        private void PesquisaProduto(int id)
        {
            int cod = id;

            String sql = "SELECT CODPROD,CODBARRA,DESCRNF , DESCRICAO  FROM CDPRODUTOS ";

            // Cancelling the product dialog clears the product-type fields, returns focus to the
            // product box and leaves the product code unchanged.
            if (cod < 0)
            {
                AdvancedQuery pp = new AdvancedQuery(Globals.db, "Pesquisa de Produtos", "PP");
                pp.Sql = sql;
                pp.Table = "CDPRODUTOS";
                pp.AddColumn("CodProd", "CODPROD", 60, HorizontalAlignment.Left);
                pp.AddColumn("Cód. Barra", "CODBARRA", 60, HorizontalAlignment.Left);
                pp.AddColumn("Descrição PDV", "DESCRNF", 443, HorizontalAlignment.Left);
                pp.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                if (pp.Confirmed())
                {
                    cod = pp.ID.ToInt();
                }
                else
                {
                    txtIDTIPOPRODUTO.Text = "";
                    lblTIPOPRODUTO.Text = "";
                    txtIDPRODUTO.Focus();
                    return;
                }
            }

            if (cod >= 0)
            {
                // Found in the cached CDPRODUTOS table by CODPROD.
                var produto = Globals.DBSOLUS.Tables.CDPRODUTOS.FirstOrDefault(p => p.CODPROD == cod);

                if (produto != null)
                {
                    // The code is written before the two labels, because the box's TextChanged
                    // clears them.
                    txtIDPRODUTO.Text = produto.CODPROD.ToString();
                    lblPRODUTOCODBARRA.Text = produto.CODBARRA;
                    lblPRODUTO.Text = produto.DESCRNF;
                }
                else
                {
                    Msg.Information("Produto não encontrado!");
                    txtIDPRODUTO.Text = "";
                }
            }
            else
            {

                Msg.Information("Produto não encontrado!");
                txtIDPRODUTO.Text = "";
            }
        }
        
        /// <summary>
        /// Unlike the other lookups, this one opens its dialog only for 0. Any other value,
        /// negative included, goes straight into the WHERE clause. The result is read from a new
        /// query, not from a cached table.
        /// </summary>
        private void PesquisaTipoProduto(int cod)
        {
            int idAux = 0;

            String sql = " select CODTIPOPRODUTO, DESCRICAO, VENDE from CDTIPOPRODUTO";

            // The dialog lists only active product types. A cancel clears the box and label and
            // returns without a message.
            if (cod == 0)
            {

                AdvancedQuery avq = new AdvancedQuery(Globals.db, "Pesquisa de Tipo de Produto", "PTP");
                avq.Sql = sql;
                avq.AditionalFilter = " INATIVO = 'N' ";
                avq.Table = "CDTIPOPRODUTO";
                avq.AddColumn("Código", "CODTIPOPRODUTO", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 443, HorizontalAlignment.Left);
                avq.AddColumn("Perm. Vender", "VENDE", 90, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    idAux = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    txtIDTIPOPRODUTO.Text = string.Empty;
                    lblTIPOPRODUTO.Text = string.Empty;
                    return;
                }
            }
            else
            {
                // A code passed in from outside, for example the stored CODTIPOPRODUTO of an item,
                // is queried without the inactive filter.
                idAux = cod;
            }

            // idAux is an int, so the filter text holds only its digits. An empty result counts as
            // not found.
            DataSet ds = Globals.db.AsDataset(sql + " WHERE CODTIPOPRODUTO = " + idAux.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // The box is filled from the result column, and the label after it, because the
                // box's TextChanged would otherwise clear the label.
                txtIDTIPOPRODUTO.Text = Class.ConvertValue.ToString("CODTIPOPRODUTO", ds);
                lblTIPOPRODUTO.Text = Class.ConvertValue.ToString("DESCRICAO", ds);
            }
            else
            {
                txtIDTIPOPRODUTO.Text = string.Empty;
                lblTIPOPRODUTO.Text = string.Empty;
                Msg.Information("Tipo de Produto não encontrado!");
            }
        }

        /// <summary>
        /// Looks up a CST PIS row by table ID and accepts it only as an entry CST. A negative id
        /// opens a dialog of rows whose TIPOES is 'E' or null.
        /// </summary>
        private void PesquisaCstPis(int id)
        {
            int cod = id;

            if (cod < 0) 
            {
                string sql = @"SELECT ID_FIS_CST_PIS
                                ,COD_CST_PIS
                                ,DESCRICAO
                            FROM FIS_CST_PIS";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaCSTPIS");
                avq.Sql = sql;
                avq.Table = " FIS_CST_PIS";
                // The dialog also lists rows with a null TIPOES, but the check below accepts only
                // "E". Selecting such a row therefore ends in the "não é um CST de entrada"
                // message.
                avq.AditionalFilter = string.Format(" (TIPOES = {0} OR TIPOES IS NULL) ", Globals.dbu.QuotedStr("E"));
                avq.AddColumn("ID.", "ID_FIS_CST_PIS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_CST_PIS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    // A confirmed dialog with a null ID gives 0. It is then looked up like any
                    // other ID and fails if no row has ID 0.
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                var fis_cst_pis = Globals.DBSOLUS.Tables.FIS_CST_PIS.FirstOrDefault(f => f.id_fis_cst_pis == cod);
                if (fis_cst_pis != null)
                {
                    // "E".Equals(...) with the literal first gives false for a null tipoes instead
                    // of throwing.
                    if ("E".Equals(fis_cst_pis.tipoes))
                    {
                        txtIDCSTPIS.Text = fis_cst_pis.id_fis_cst_pis.ToString();
                        lblCodCSTPIS.Text = fis_cst_pis.cod_cst_pis;
                        lblCSTPIS.Text = fis_cst_pis.descricao;
                    }
                    else
                    {
                        Msg.Information("CST de PIS não é um CST de entrada!");
                        txtIDCSTPIS.Text = "";
                    }
                }
                else
                {
                    Msg.Information("CST de PIS não encontrado!");
                    txtIDCSTPIS.Text = "";
                }
            }
            else
            {
                Msg.Information("CST de PIS não encontrado!");
                txtIDCSTPIS.Text = "";
            }
        }

        /// <summary>
        /// Same flow as PesquisaCstPis for the COFINS table. An ID is shown only when its row has
        /// TIPOES "E".
        /// </summary>
        private void PesquisaCstCofins(int id)
        {
            int cod = id;

            if (cod < 0)
            {
                string sql = @"SELECT ID_FIS_CST_COFINS
                                ,COD_CST_COFINS
                                ,DESCRICAO
                            FROM FIS_CST_COFINS";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaCSTCOFINS");
                avq.Sql = sql;
                avq.Table = " FIS_CST_COFINS";
                avq.AditionalFilter = string.Format(" (TIPOES = {0} OR TIPOES IS NULL) ", Globals.dbu.QuotedStr("E"));
                avq.AddColumn("ID.", "ID_FIS_CST_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_CST_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                var fis_cst_cofins = Globals.DBSOLUS.Tables.FIS_CST_COFINS.FirstOrDefault(f => f.id_fis_cst_cofins == cod);
                if (fis_cst_cofins != null)
                {
                    if ("E".Equals(fis_cst_cofins.tipoes))
                    {
                        txtIDCSTCOFINS.Text = fis_cst_cofins.id_fis_cst_cofins.ToString();
                        lblCodCSTCOFINS.Text = fis_cst_cofins.cod_cst_cofins;
                        lblCSTCOFINS.Text = fis_cst_cofins.descricao;
                    }
                    else
                    {
                        Msg.Information("CST de COFINS não é um CST de entrada!");
                        txtIDCSTCOFINS.Text = "";
                    }
                }
                else
                {
                    Msg.Information("CST de COFINS não encontrado!");
                    txtIDCSTCOFINS.Text = "";
                }
            }
            else
            {
                Msg.Information("CST de COFINS não encontrado!");
                txtIDCSTCOFINS.Text = "";
            }
        }

        /// <summary>
        /// Fills the PIS credit-type fields from FIS_TIPO_CREDITO_PIS_COFINS. PesquisaTipoCofins
        /// reads the same table, so both credit types draw on one set of codes.
        /// </summary>
        private void PesquisaTipoPis(int id)
        {
            int cod = id;

            if (cod < 0)
            {
                string sql = @"SELECT ID_TIPO_CREDITO_PIS_COFINS, COD_TIPO_CREDITO_PIS_COFINS, DESCRICAO
                               FROM FIS_TIPO_CREDITO_PIS_COFINS ";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaTipoCreditoPIS");
                avq.Sql = sql;
                avq.Table = " FIS_TIPO_CREDITO_PIS_COFINS";
                avq.AddColumn("ID.", "ID_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                // Lookup in the cached table by ID. The box gets the ID, the labels get the code
                // and description.
                var fis_tipo_credito_pis_cofins = Globals.DBSOLUS.Tables.FIS_TIPO_CREDITO_PIS_COFINS.FirstOrDefault(f => f.id_tipo_credito_pis_cofins == cod);
                if (fis_tipo_credito_pis_cofins != null)
                {
                    txtIdTipoCredApurPis.Text = fis_tipo_credito_pis_cofins.id_tipo_credito_pis_cofins.ToString();
                    lblCodTipoCredApurPis.Text = fis_tipo_credito_pis_cofins.cod_tipo_credito_pis_cofins;
                    lblDescTipoCredApurPis.Text = fis_tipo_credito_pis_cofins.descricao;
                }
                else
                {
                    Msg.Information("Tipo Crédito PIS não encontrado!");
                    txtIdTipoCredApurPis.Text = "";
                }
            }
            else
            {
                Msg.Information("Tipo Crédito PIS não encontrado!");
                txtIdTipoCredApurPis.Text = "";
            }
        }

        /// <summary>
        /// Same as PesquisaTipoPis but writes into the COFINS credit-type box and labels.
        /// </summary>
        private void PesquisaTipoCofins(int id)
        {
            int cod = id;

            if (cod < 0)
            {
                string sql = @"SELECT ID_TIPO_CREDITO_PIS_COFINS, COD_TIPO_CREDITO_PIS_COFINS, DESCRICAO
                               FROM FIS_TIPO_CREDITO_PIS_COFINS ";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaTipoCreditoCOFINS");
                avq.Sql = sql;
                avq.Table = " FIS_TIPO_CREDITO_PIS_COFINS";
                avq.AddColumn("ID.", "ID_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_TIPO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                var fis_tipo_credito_pis_cofins = Globals.DBSOLUS.Tables.FIS_TIPO_CREDITO_PIS_COFINS.FirstOrDefault(f => f.id_tipo_credito_pis_cofins == cod);
                if (fis_tipo_credito_pis_cofins != null)
                {
                    txtIdTipoCredApurCofins.Text = fis_tipo_credito_pis_cofins.id_tipo_credito_pis_cofins.ToString();
                    lblCodTipoCredApurCofins.Text = fis_tipo_credito_pis_cofins.cod_tipo_credito_pis_cofins;
                    lblDescTipoCredApurCofins.Text = fis_tipo_credito_pis_cofins.descricao;
                }
                else
                {
                    Msg.Information("Tipo Crédito COFINS não encontrado!");
                    txtIdTipoCredApurCofins.Text = "";
                }
            }
            else
            {
                Msg.Information("Tipo Crédito COFINS não encontrado!");
                txtIdTipoCredApurCofins.Text = "";
            }
        }

        /// <summary>
        /// Looks up a credit base of calculation in the table shared with COFINS and writes into
        /// the PIS fields. A negative id opens the selection dialog first.
        /// </summary>
        private void PesquisaBaseCalculoPis(int id)
        {
            int cod = id;

            if (cod < 0)
            {
                string sql = @"SELECT ID_BASE_CALCULO_CREDITO_PIS_COFINS, COD_BASE_CALCULO_CREDITO_PIS_COFINS, DESCRICAO
                               FROM FIS_BASE_CALCULO_CREDITO_PIS_COFINS ";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaBaseCalcCreditoPISCOFINS");
                avq.Sql = sql;
                avq.Table = " FIS_CST_PIS";
                avq.AddColumn("ID.", "ID_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                var fis_base_calculo_credito_pis_cofins = Globals.DBSOLUS.Tables.FIS_BASE_CALCULO_CREDITO_PIS_COFINS.FirstOrDefault(f => f.id_base_calculo_credito_pis_cofins == cod);
                if (fis_base_calculo_credito_pis_cofins != null)
                {
                    txtIdBaseCalcCredPis.Text = fis_base_calculo_credito_pis_cofins.id_base_calculo_credito_pis_cofins.ToString();
                    lblCodBaseCalcCredPis.Text = fis_base_calculo_credito_pis_cofins.cod_base_calculo_credito_pis_cofins;
                    lblDescBaseCalcCredPis.Text = fis_base_calculo_credito_pis_cofins.descricao;
                }
                else
                {
                    Msg.Information("Base Cálculo Crédito PIS não encontrado!");
                    txtIdBaseCalcCredPis.Text = "";
                }
            }
            else
            {
                Msg.Information("Base Cálculo Crédito PIS não encontrado!");
                txtIdBaseCalcCredPis.Text = "";
            }
        }

        /// <summary>
        /// Same table and flow as PesquisaBaseCalculoPis, writing into the COFINS fields.
        /// FaltaPreencherItem requires the two boxes to end up equal.
        /// </summary>
        private void PesquisaBaseCalculoCofins(int id)
        {
            int cod = id;

            if (cod < 0)
            {
              string sql = @"SELECT ID_BASE_CALCULO_CREDITO_PIS_COFINS, COD_BASE_CALCULO_CREDITO_PIS_COFINS, DESCRICAO
                               FROM FIS_BASE_CALCULO_CREDITO_PIS_COFINS ";

                AdvancedQuery avq = new AdvancedQuery(Globals.db, this.Name, "PesquisaBaseCalcCreditoPISCOFINS");
                avq.Sql = sql;
                avq.Table = " FIS_CST_PIS";
                avq.AddColumn("ID.", "ID_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Código", "COD_BASE_CALCULO_CREDITO_PIS_COFINS", 60, HorizontalAlignment.Left);
                avq.AddColumn("Descrição", "DESCRICAO", 503, HorizontalAlignment.Left);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                var fis_base_calculo_credito_pis_cofins = Globals.DBSOLUS.Tables.FIS_BASE_CALCULO_CREDITO_PIS_COFINS.FirstOrDefault(f => f.id_base_calculo_credito_pis_cofins == cod);
                if (fis_base_calculo_credito_pis_cofins != null)
                {
                    txtIdBaseCalcCredCofins.Text = fis_base_calculo_credito_pis_cofins.id_base_calculo_credito_pis_cofins.ToString();
                    lblCodBaseCalcCredCofins.Text = fis_base_calculo_credito_pis_cofins.cod_base_calculo_credito_pis_cofins;
                    lblDescBaseCalcCredCofins.Text = fis_base_calculo_credito_pis_cofins.descricao;
                }
                else
                {
                    Msg.Information("Base Cálculo Crédito COFINS não encontrado!");
                    txtIdBaseCalcCredCofins.Text = "";
                }
            }
            else
            {
                Msg.Information("Base Cálculo Crédito COFINS não encontrado!");
                txtIdBaseCalcCredCofins.Text = "";
            }
        }

        /// <summary>
        /// Looks up an entry CFOP. It accepts only rows with TIPOES "E". When the CFOP generates
        /// credit, it also enables each credit panel whose box is still empty.
        /// </summary>
        private void PesquisaCFOPEntrada(int id)
        {
            int cod = id;

            if (cod < 0)
            {
                String sql = " SELECT CODCFOP,NATUREZA,BAIXAESTOQ,TIPOES,TIPOOPERACAO,INATIVO FROM CDCFOP ";
                AdvancedQuery avq = new AdvancedQuery(Globals.db, "ucCorrecaoEntradaNota", "Pesquisa_CFOP");
                avq.Sql = sql;
                avq.AditionalFilter = "INATIVO = 'N'";
                avq.AditionalFilter = "TIPOES = 'E'";
                avq.AddColumn("Codigo", "CODCFOP", 90);
                avq.AddColumn("Natureza", "NATUREZA", 240);
                avq.AddColumn("Mov. Estoque", "BAIXAESTOQ", 90, HorizontalAlignment.Center);
                avq.AddColumn("Entrada/Saída", "TIPOES", 90, HorizontalAlignment.Center);
                avq.AddColumn("Operação", "TIPOOPERACAO", 70, HorizontalAlignment.Center);
                avq.AddColumn("Inativo", "INATIVO", 120, HorizontalAlignment.Center);
                if (avq.Confirmed())
                {
                    Update();
                    cod = avq.ID != null ? avq.ID.ToInt() : 0;
                }
                else
                {
                    return;
                }
            }

            if (cod >= 0)
            {
                // CODCFOP is stored as text and compared with the int's decimal form. Example: cod
                // 1102 matches only the text "1102", so a stored value with extra characters does
                // not match.
                var cdcfop = Globals.DBSOLUS.Tables.CDCFOP.FirstOrDefault(c => c.CODCFOP == cod.ToString());
                if (cdcfop != null)
                {
                    // Only entry CFOPs are accepted. Any other TIPOES value shows the "operação de
                    // compra" message and clears the box.
                    if (cdcfop.TIPOES.Equals("E"))
                    {
                        txtCFOP.Text = cdcfop.CODCFOP;
                        lblCfopDesc.Text = cdcfop.NATUREZA;

                        // A credit-generating CFOP makes the four credit fields relevant. Only
                        // empty ones are opened, so values already shown stay read-only.
                        if (CFOP.GetTipoReceita(cdcfop.CODCFOP) == CFOPReceita.GeraCredito)
                        {
                            if (txtIdTipoCredApurPis.Text == "")
                            {
                                pnlCOD_TIPO_CREDITO_PIS.Enabled = true;
                            }

                            if (txtIdTipoCredApurCofins.Text == "")
                            {
                                pnlCOD_TIPO_CREDITO_COFINS.Enabled = true;
                            }

                            if (txtIdBaseCalcCredPis.Text == "")
                            {
                                pnlCOD_NAT_BC_CRED_PIS.Enabled = true;
                            }

                            if (txtIdBaseCalcCredCofins.Text == "")
                            {
                                pnlCOD_NAT_BC_CRED_COFINS.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        Msg.Information("CFOP não corresponde a uma operação de compra!");
                        txtCFOP.Text = "";
                    }
                }
                else
                {
                    Msg.Information("CFOP não encontrado!");
                    txtCFOP.Text = "";
                }
            }
            else
            {
                Msg.Information("CFOP não encontrado!");
                txtCFOP.Text = "";
            }
        }

        /// <summary>
        /// Saves according to the ticked checkbox. With neither ticked nothing is written.
        /// </summary>
        private void Gravar()
        {
            if (chkCapa.Checked)
            {
                GravarCapa();
            }
            else if (chkItem.Checked)
            {
                GravarItem();
            }
        }

        /// <summary>
        /// Writes the corrected header. It first calls FaltaPreencherCapa, which also re-validates
        /// the user's values, then adds one UPDATE field per enabled panel and updates the row with
        /// IDENF equal to txtId. On success the form is reset for the next record.
        /// </summary>
        private void GravarCapa()
        {
            try
            {
                // FaltaPreencherCapa returns true when something is still missing or still
                // invalid. Only a false result lets the update be built.
                if (!FaltaPreencherCapa())
                {
                    bool alterado = false;

                    SqlAssistant sql = new SqlAssistant(Globals.db);
                    sql.Table = "NFENTRADA";

                    // Only enabled panels, meaning the fields that were flagged invalid, are
                    // written. Fields that are shown but disabled never go into the UPDATE.
                    if (pnlAgrupamento.Enabled)
                    {
                        // Works because ItensAgrupamento is the combo's DataSource in the same
                        // order, so SelectedIndex indexes the list directly.
                        sql.AddField("id_nf_agrupamento", ItensAgrupamento[cmbAgrupamento.SelectedIndex].ID_NF_AGRUPAMENTO);
                        alterado = true;
                    }

                    if (pnlModeloDocIcms.Enabled)
                    {
                        // The box holds the document-model code. It is mapped back to the table
                        // ID, which is the column stored in NFENTRADA.
                        sql.AddField("id_fis_doc_icms", Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f => f.cod_doc_icms == txtid_fis_doc_icms.Text).id_fis_doc_icms);
                        alterado = true;
                    }

                    if (pnlFornecedor.Enabled)
                    {
                        sql.AddField("CODFORN", txtIdFornecedor.Text);
                        var fornecedor = Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == Convert.ToInt32(txtIdFornecedor.Text));
                        // The CNPJFORN column is written for every supplier type. Legal entities
                        // get the CNPJ shown in the label, others get a fixed blank-mask string.
                        if (fornecedor.TIPOJURFIS.Equals("J"))
                        {
                            sql.AddField("CNPJFORN", lblCnpjForn.Text);
                        }
                        else
                        {
                            sql.AddField("CNPJFORN", "  .   .   /    -"); 
                        }
                        alterado = true;
                    }

                    if (pnlSerie.Enabled)
                    {
                        sql.AddField("SERIE", txtSerie.Text);
                        alterado = true;
                    }

                    if (pnlChaveAcesso.Enabled)
                    {
                        sql.AddField("CHAVEACESSO", txtChaveAcesso.Text);
                        alterado = true;
                    }

                    if (pnlCodNota.Enabled)
                    {
                        sql.AddField("CODNOTA", txtCodNota.Text);
                        alterado = true;
                    }

                    // alterado stays false only when no header panel is enabled. Then no UPDATE is
                    // sent and the user is told nothing changed.
                    if (alterado)
                    {
                        // The WHERE value goes through Convert.ToInt32, so only digits from txtId
                        // reach the statement.
                        if (sql.Update(" where IDENF = " + Convert.ToInt32(txtId.Text).ToString()))
                        {
                            // After a successful update, the summary, ID and header fields are
                            // cleared and all panels disabled. The next record starts from a clean
                            // form, with focus back on the ID box.
                            LimpaControlesBasico();
                            txtId.Text = "";
                            LimpaControlesCapa();
                            HabilitarPaineis(false);

                            Msg.Information("O registro foi alterado com êxito!");

                            txtId.Focus();
                        }
                        else
                        {
                            Msg.Error("Houve uma falha ao atualizar o registro.\r\nConsulte o log do evento gerado.");
                        }
                    }
                    else
                    {
                        Msg.Information("Nenhuma informção da capa foi alterada.");
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception while building or running the update is shown to the user and
                // logged, and the form keeps the entered values.
                Msg.Error(err.Message);
                Globals.log.Save(err);
            }
            
        }

        /// <summary>
        /// Writes the corrected item in the same way as GravarCapa. It checks required fields, adds
        /// one field per enabled item panel and updates the row with IDENFITENS equal to txtId.
        /// </summary>
        private void GravarItem()
        {
            try
            {
                if (!FaltaPreencherItem())
                {
                    bool alterado = false;

                    SqlAssistant sql = new SqlAssistant(Globals.db);
                    sql.Table = "NFENTRADAITEM";

                    if (pnlPRODUTO.Enabled)
                    {
                        // The barcode is saved together with the product code, taken from the
                        // label that the product lookup filled.
                        sql.AddField("CODPROD", txtIDPRODUTO.Text); 
                        sql.AddField("CODBARRA",  lblPRODUTOCODBARRA.Text);
                        alterado = true;
                    }
                    if (pnlTIPOPRODUTO.Enabled)
                    {
                        sql.AddField("CODTIPOPRODUTO", txtIDTIPOPRODUTO.Text);
                        alterado = true;
                    }
                    if (pnlCSTPIS.Enabled)
                    {
                        sql.AddField("CSTPIS", txtIDCSTPIS.Text);
                        alterado = true;
                    }
                    if (pnlCSTCOFINS.Enabled)
                    {
                        sql.AddField("CSTCOFINS", txtIDCSTCOFINS.Text);
                        alterado = true;
                    }
                    if (pnlCOD_TIPO_CREDITO_PIS.Enabled)
                    {
                        sql.AddField("COD_TIPO_CREDITO_PIS", txtIdTipoCredApurPis.Text);
                        alterado = true;
                    }
                    if (pnlCOD_TIPO_CREDITO_COFINS.Enabled)
                    {
                        sql.AddField("COD_TIPO_CREDITO_COFINS", txtIdTipoCredApurCofins.Text);
                        alterado = true;
                    }
                    if (pnlCOD_NAT_BC_CRED_PIS.Enabled)
                    {
                        sql.AddField("COD_NAT_BC_CRED_PIS", txtIdBaseCalcCredPis.Text);
                        alterado = true;
                    }
                    if (pnlCOD_NAT_BC_CRED_COFINS.Enabled)
                    {
                        sql.AddField("COD_NAT_BC_CRED_COFINS", txtIdBaseCalcCredCofins.Text);
                        alterado = true;
                    }
                    if(pnlCfop_entrada.Enabled)
                    {
                        sql.AddField("CFOP_ENTRADA", txtCFOP.Text);
                        alterado = true;
                    }

                    // Without any enabled item panel, no UPDATE is sent.
                    if (alterado)
                    {
                        // Keyed by IDENFITENS, the item ID, where the header path uses IDENF.
                        if (sql.Update(" where IDENFITENS = " + Convert.ToInt32(txtId.Text).ToString()))
                        {
                            LimpaControlesBasico();
                            txtId.Text = "";
                            LimpaControlesItem();
                            HabilitarPaineis(false);

                            Msg.Information("O registro foi alterado com êxito!");

                            txtId.Focus();
                        }
                        else
                        {
                            Msg.Error("Houve uma falha ao atualizar o registro.\r\nConsulte o log do evento gerado.");
                        }
                    }
                    else
                    {
                        Msg.Information("Nenhuma informção do item foi alterada.");
                    }
                }
            }
            catch (Exception err)
            {
                Msg.Error(err.Message);
                Globals.log.Save(err);
            }
        }
        
        /// <summary>
        /// Returns true when the header can't be saved yet. That happens when an enabled field is
        /// empty, or when the entered values, applied to the stored record, still fail validation.
        /// </summary>
        private Boolean FaltaPreencherCapa()
        {
            ValidadeField val = new ValidadeField();

            // Each rule fires only for an enabled panel, so disabled (already valid) fields are
            // never required. Index 0 of the combo is the default entry, so it counts as empty.
            val.Add(cmbAgrupamento,"* Agrupamento", pnlAgrupamento.Enabled && cmbAgrupamento.SelectedIndex == 0);
            val.Add(txtid_fis_doc_icms,"* Modelo de Documento Fiscal",pnlModeloDocIcms.Enabled && txtid_fis_doc_icms.Text.Trim() == "");
            val.Add(txtIdFornecedor,"* Fornecedor",pnlFornecedor.Enabled && txtIdFornecedor.Text.Trim() == "");
            val.Add(txtSerie,"* Série",pnlSerie.Enabled && txtSerie.Text.Trim() == "");
            val.Add(txtChaveAcesso,"* Chave de Acesso", pnlChaveAcesso.Enabled && txtChaveAcesso.Text.Trim() == "");
            val.Add(txtCodNota, "* Chave de Acesso", pnlCodNota.Enabled && txtCodNota.Text.Trim() == "");

            // Since FaltaPreencherItem returns Exec's result directly as "missing", a false here
            // means every enabled field has a value. The stored record is then re-validated with
            // the user's values.
            if (!val.Exec("Falta preencher: ", false, true))
            {
                // ErroPreenchimentoCapa with true returns false when the edited header passes
                // validation (or its summary can't be read), which lets GravarCapa save. It
                // returns true when fields are still invalid or the record is gone.
                return ErroPreenchimentoCapa(txtId.AsInt,true);
            }
            
            // Reached when Exec reported a missing field, so the save is blocked.
            return true;
        }

        /// <summary>
        /// Returns true when an enabled item field is empty, or when the PIS and COFINS credit
        /// bases differ.
        /// </summary>
        private Boolean FaltaPreencherItem()
        {
            ValidadeField val = new ValidadeField();

            val.Add(txtIDPRODUTO,"* Produto",pnlPRODUTO.Enabled && txtIDPRODUTO.Text == "");
            val.Add(txtIDTIPOPRODUTO,"* Tipo do Produto",pnlTIPOPRODUTO.Enabled && txtIDTIPOPRODUTO.Text == "");
            val.Add(txtIDCSTPIS,"* CST PIS",pnlCSTPIS.Enabled && txtIDCSTPIS.Text == "");
            val.Add(txtIDCSTCOFINS,"* CST COFINS",pnlCSTCOFINS.Enabled && txtIDCSTCOFINS.Text == "");
            val.Add(txtIdTipoCredApurPis, "* Tipo Crédito PIS", pnlCOD_TIPO_CREDITO_PIS.Enabled && txtIdTipoCredApurPis.Text == "");
            val.Add(txtIdTipoCredApurCofins, "* Tipo Crédito COFINS", pnlCOD_TIPO_CREDITO_COFINS.Enabled && txtIdTipoCredApurCofins.Text == "");
            val.Add(txtIdBaseCalcCredPis, "* Base Cálculo Crédito PIS", pnlCOD_NAT_BC_CRED_PIS.Enabled && txtIdBaseCalcCredPis.Text == "");
            val.Add(txtIdBaseCalcCredCofins, "* Base Cálculo Crédito COFINS", pnlCOD_NAT_BC_CRED_COFINS.Enabled && txtIdBaseCalcCredCofins.Text == "");
            val.Add(txtCFOP,"* CFOP - Operação de Compra", pnlCfop_entrada.Enabled && txtCFOP.Text.Trim() == "");
            // The two bases must be equal even when their panels were disabled. Example: PIS "3"
            // and COFINS "" differ, so both panels are enabled for editing and the rule below
            // fires. Two empty boxes are equal and add no rule.
            if(txtIdBaseCalcCredPis.Text != txtIdBaseCalcCredCofins.Text)
            {
                pnlCOD_NAT_BC_CRED_PIS.Enabled = true;
                pnlCOD_NAT_BC_CRED_COFINS.Enabled = true;
                // The condition repeats the if, so this rule always fires when it is added.
                val.Add(txtIdBaseCalcCredPis, "* Base de Cálculo de Crédito deve ser igual para PIS e para COFINS.", txtIdBaseCalcCredPis.Text != txtIdBaseCalcCredCofins.Text);
            }

            // Exec's result is returned as is, true meaning the save must not go ahead.
            return val.Exec("Falta preencher / Erro de Preenchimento: ", false, true);
            
        }

        /// <summary>
        /// Validates header id and sets up the header panels. With corrigidoByUser true, the user's
        /// field values are first applied to the loaded entity, so validation judges the edited
        /// values without writing them. It returns true when the record is missing or still has
        /// invalid fields after its summary is shown, and false when no field is invalid or the
        /// summary can't be read.
        /// </summary>
        private Boolean ErroPreenchimentoCapa(int id,Boolean corrigidoByUser)
        {
            
            var nfEntrada = Globals.DBSOLUS.CreateQueryableObject<SAF.NFENTRADA>("select * from NFENTRADA where idenf = " + id.ToString());
            var nf = nfEntrada.FirstOrDefault();

            if (nf == null)
            {
                // The text says Capa or Item from chkCapa, but this method always queries
                // NFENTRADA.
                Msg.Information("Registro " + (chkCapa.Checked ? "Capa " : "Item") + txtId.Text + " não encontrado!");
                txtId.Text = "";
                return true;
            }
            else
            {
                // Only the in-memory entity is changed. The database is written later, by
                // GravarCapa, through SqlAssistant.
                if (corrigidoByUser)
                {
                    // Relies on combo index and list index being the same, as in GravarCapa.
                    nf.id_nf_agrupamento = ItensAgrupamento[cmbAgrupamento.SelectedIndex].ID_NF_AGRUPAMENTO;
                    nf.CODFORN = Class.ConvertValue.ToInt(txtIdFornecedor.Text);
                    nf.SERIE = txtSerie.Text;
                    nf.id_fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f => f.cod_doc_icms == txtid_fis_doc_icms.Text).id_fis_doc_icms;
                    nf.CHAVEACESSO = txtChaveAcesso.Text;
                    nf.CODNOTA = Class.ConvertValue.ToInt(txtCodNota.Text);
                }

                // A fresh result DataSet per call, so columns from an earlier validation can't
                // carry over.
                var ds = validaIno.CriaDataSet();
                // The query object is passed, and the overlay above changes the entity it holds.
                // That only takes effect if this query returns the same entity instance instead of
                // querying again.
                validaIno.GetNFENTRADAInfoInvalidos(nfEntrada, ds);

                // Any result row means at least one header column is still invalid.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // If the summary can't be read, no panel changes and false is returned.
                    if (PesquisaInfoBasica(nf.IDENF))
                    {
                        string camposInvalidos = Class.ConvertValue.ToString("NOMECOLUNAS", ds);

                        // The comma-separated invalid column names decide which header panels
                        // open. Matches are exact and case-sensitive, as in the item path.
                        List<string> vetorCampo = camposInvalidos.Split(',').ToList();

                        pnlAgrupamento.Enabled = vetorCampo.Exists(c => c.Equals("id_nf_agrupamento"));
                        pnlModeloDocIcms.Enabled = vetorCampo.Exists(c => c.Equals("id_fis_doc_icms"));
                        // Either a bad supplier code or a bad CNPJFORN opens the supplier panel,
                        // because the two are saved together.
                        pnlFornecedor.Enabled = vetorCampo.Exists(c => c.Equals("CNPJFORN") || c.Equals("CODFORN"));
                        pnlSerie.Enabled = vetorCampo.Exists(c => c.Equals("SERIE"));
                        // CHAVEACESSO_CODNOTA opens both the access-key panel and the note-code
                        // panel, while CHAVEACESSO alone opens only the access key.
                        pnlChaveAcesso.Enabled = vetorCampo.Exists(c => c.Equals("CHAVEACESSO") || c.Equals("CHAVEACESSO_CODNOTA"));
                        pnlCodNota.Enabled = vetorCampo.Exists(c => c.Equals("CHAVEACESSO_CODNOTA"));
                        
                        //Pesquisa Capa
                        if (!pnlAgrupamento.Enabled) { cmbAgrupamento.SelectedIndex = ItensAgrupamento.FindIndex(a => a.ID_NF_AGRUPAMENTO == nf.id_nf_agrupamento); }
                        // Valid fields are refilled from the entity. After a user correction these
                        // are the user's own values, so the form keeps what was typed.
                        if (!pnlSerie.Enabled) { txtSerie.Text = nf.SERIE; }
                        if (!pnlModeloDocIcms.Enabled) { PesquisaFisDocIcms(Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(f=> f.id_fis_doc_icms == nf.id_fis_doc_icms).cod_doc_icms.ToString()); }
                        if (!pnlFornecedor.Enabled) { PesquisaFornecedor(nf.CODFORN); }
                        // Access key and note code are always refilled from the entity, whether or
                        // not their panels are enabled.
                        txtChaveAcesso.Text = nf.CHAVEACESSO;
                        txtCodNota.Text = nf.CODNOTA.ToString();
                    
                        //Funções Auxiliares
                        string camposInvalidadosTraduzido = Class.ConvertValue.ToString("CAMPOSINVALIDO", ds);

                        // CAMPOSINVALIDO holds the readable names of the same invalid columns.
                        // They are listed one per line in the warning.
                        List<string> vetorCampoTraduzido = camposInvalidadosTraduzido.Split(',').ToList();

                        string msg = null;

                        foreach (string campo in vetorCampoTraduzido) 
                        {
                            // Example: names "Série,Chave de Acesso" give two lines, "   - Série"
                            // and "   - Chave de Acesso".
                            msg += "   - " + campo + "\n";
                        }

                        // The warning appears only when re-validating user input. On a first
                        // search the enabled panels are the only hint.
                        if(corrigidoByUser && msg != null)
                        {
                            Msg.Warning("Valores inválidos:\n" + msg);
                        }
                        // After a successful setup, focus moves to the first enabled header field,
                        // as if the search had come from the ID box.
                        FocusToNextControlCapa(txtId);
                        return true;
                        
                    }
                    // Reached only when the summary lookup failed. It returns false without
                    // changing any panel.
                    return false;
                }
                else
                {
                    // On a first search, a valid header is reported and the ID cleared. After a
                    // user correction the same false result lets GravarCapa save, with no message.
                    if (!corrigidoByUser)
                    {
                        Msg.Information("Registro " + (chkCapa.Checked ? "Capa " : "Item") + txtId.Text + " não necessita de correção!");
                        txtId.Text = "";
                        if (txtId.CanSelect) { txtId.Select(); }
                    }
                    return false;
                }
            }
        }

        #endregion        
    }
}
