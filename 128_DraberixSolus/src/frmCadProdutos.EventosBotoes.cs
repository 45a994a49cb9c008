/*
 * Handles the product registration form's load, button clicks and list double-clicks. These feed
 * in-memory collections for auxiliary items, alternate codes, accessories, similar products and
 * current stock. Load branches on StatusForm: a new product gets default values and generated
 * codes, while an update reloads the stored product into every tab. Most add and remove handlers
 * change the backing collection first and then call a refill method, so the ListView mirrors the
 * collection rather than holding the data itself. Child registration dialogs return an ID, which
 * is then used to query the database for the code and description shown on this form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Draberix.Class;
using Draberix.Models;
using Draberix.Class.Permission;
using Draberix.Resources;
using Draberix.Report;
using Draberix.Dialog;

using Draberix.Help;
using Draberix.Database;
using Draberix.Functions;

using Draberix.Solus;
using Draberix.Solus.Structs;
using static Draberix.Solus.FindProd;
using Draberix.Solus.Requirements;
using Draberix.Solus.Data;
using MasterPDV.Data;


namespace Draberix.Solus
{
    using p = Draberix.Solus.Properties.Resources;

    public partial class frmCadProdutos : mdlBaseEdit
    {
        #region Funções de Remoção/Alteração de Produto Auxiliar
        //Remove Itens Auxiliares
        private void RemoverProdutoAuxiliares()
        {
            // The whole removal is gated by the "generates auxiliary items" checkbox. When it is
            // unchecked, only the warning runs and no list is touched.
            if (chkProdutoGeraAux.Checked)
            {
                // Focuses the list so that the selection made below is visible while the
                // confirmation question is open.
                if (!lstAuxiliares.Focused)
                    lstAuxiliares.Select();

                //Seleciona o último item caso nenhum na lst esteja selecionado
                if (lstAuxiliares.SelectedItems.Count == 0)
                {
                    // Guards against an empty list, where indexing Count - 1 would be -1. With a
                    // non-empty list and no selection, a remove targets the last row.
                    if (lstAuxiliares.Items.Count > 0)
                    {
                        lstAuxiliares.Items[(lstAuxiliares.Items.Count - 1)].Focused = true;
                        lstAuxiliares.Items[(lstAuxiliares.Items.Count - 1)].Selected = true;
                    }
                }

                // Checked again because an empty list still has no selection at this point, so
                // nothing is asked or removed.
                if (lstAuxiliares.SelectedItems.Count > 0)
                {
                    if (Draberix.Dialog.Msg.Question("Confirma excluir o item selecionado?"))
                    {
                        // The loop reads codes from the ListView's selection but removes only from
                        // ItensAuxiliares. The selection stays intact until
                        // PreencherListaAuxiliares rebuilds the view, so the indices remain valid
                        // for the whole loop.
                        for (int i = 0; i <= (lstAuxiliares.SelectedItems.Count - 1); i++)
                        {
                            // Column 1 holds the auxiliary barcode. RemoveAll drops every entry
                            // carrying that code, so duplicates of the same barcode disappear
                            // together.
                            string codigo = lstAuxiliares.SelectedItems[i].SubItems[1].Text;
                            ItensAuxiliares.RemoveAll(x => x.CodBarraAuxiliar == codigo);
                        }
                        PreencherListaAuxiliares();

                        // Once the last auxiliary item is gone, the quantity box is zeroed so no
                        // stale quantity remains for the next edit.
                        if (lstAuxiliares.Items.Count == 0)
                            txtQuantidadeProdutoAuxiliar.AsDecimal = 0;
                    }
                }
            }
            else
                Draberix.Dialog.Msg.Warning("Para utilizar este recurso é necessário que na aba \"Informações Complementares\" esteja marcado o campo Produto gera Itens Auxiliares. Favor verificar!");
        }

        //Altera a Quantidade dos Itens Auxiliares, caso seja informa uma quantidade válida.
        private void AlterarQtdeProdutoAuxiliar()
        {
            // A zero or negative quantity is ignored without a message, as is an unchecked
            // auxiliary flag.
            if (chkProdutoGeraAux.Checked && txtQuantidadeProdutoAuxiliar.AsDecimal > 0)
            {
                if (lstAuxiliares.SelectedItems.Count > 0)
                {
                    // Only the first selected row is edited, even when several rows are selected.
                    ListViewItem lvwItem = lstAuxiliares.SelectedItems[0];
                    string aCodBarra = lvwItem.SubItems[1].Text;
                    decimal aQtde = txtQuantidadeProdutoAuxiliar.AsDecimal;

                    // Whole-number test, for example 3 % 1 = 0 takes the direct path, while 2.5 %
                    // 1 = 0.5 goes through the fraction check.
                    if (aQtde % 1 == 0)
                    {
                        // First throws if no entry in ItensAuxiliares has the barcode shown in
                        // column 1, so the list and the collection must stay in step.
                        ItensAuxiliares.First(x => x.CodBarraAuxiliar == aCodBarra).Qtde = aQtde;
                    }
                    else
                    {
                        var _itemSelect = ItensAuxiliares.First(x => x.CodBarraAuxiliar == aCodBarra);

                        // For a unit that cannot be split, the box and aQtde are both reset to the
                        // stored quantity, so the write below stores the unchanged value. For
                        // example, stored 2 and typed 2.5 warns and keeps 2.
                        if (_itemSelect.PermiteFracionar == false)
                        {
                            Msg.Warning("A unidade do produto selecionado não aceita fracionamento.");
                            txtQuantidadeProdutoAuxiliar.AsDecimal = (_itemSelect.Qtde);
                            aQtde = _itemSelect.Qtde;
                        }
                        ItensAuxiliares.First(x => x.CodBarraAuxiliar == aCodBarra).Qtde = aQtde;
                    }


                    // Column 3 shows the quantity, formatted with the mask built from the
                    // configured quantity digits. This row is updated in place instead of
                    // refilling the whole list.
                    lstAuxiliares.SelectedItems[0].SubItems[3].Text = aQtde.ToString(Global.RetMascara(Global.Dados.par.Geral.DigitsQtde)); //Altera o listview, com base no que foi alterado na classe e exibido nas textbox em frmCadQuery
                    lstAuxiliares.Select();
                }
            }
        }
        #endregion

        #region frmCadProdutos_Load
        /// <summary>
        /// Images, combos, printer data and permissions are loaded before the mode-specific
        /// branches, because those branches fill controls that depend on them.
        /// </summary>
        private void frmCadProdutos_Load(object sender, EventArgs e)
        {
            CarregarListaImagem(true);
            CarregarCombos();
            CarregarListaAlter();
            // The image folder is taken from the parameters only when they are loaded; otherwise
            // strPathProdutos keeps its previous value.
            if (Global.Dados.par != null)
                strPathProdutos = Global.Dados.par.Geral.PastaImagensProdutos;
            AtualizarListOrigens();

            CarregarImpressorasRemotas();
            CarregaOrigens();
            VerificarTipoImpressaoRemota();
            EnableControlsTipoRegimeTribEmpresa();
            // The company record is fetched here because the new-product branch copies its PIS and
            // COFINS rates into the tax fields.
            empresa = Empresa.GetEmpresa(Sls.codEmpresa);
            carregarPermissoesFormulario();

            // The validity and lot control receives the database and the form mode before it is
            // created and added to its tab.
            ralmefenUCCamposLoteValidade _structLoteValidade = new ralmefenUCCamposLoteValidade();
            _structLoteValidade.db = Global.Dados.db;
            _structLoteValidade.status = this.StatusForm;

            ucValidade = new ucValidadeProduto(_structLoteValidade);
            // A new product has no stored code yet, so the control is given -1; in update mode it
            // gets the current central ID.
            ucValidade.CodProduto = this.StatusForm == enmStatusForm.New ? -1 : (ConvertValue.ToInt(ID.CentralObject));
            tabValidade.Controls.Add(ucValidade);

            if (this.StatusForm == enmStatusForm.New)
            {
                CarregaEstoqueAtual();

                // Without a typed product type, the default from the purchase parameters is used,
                // and pesquisa then fills in its description.
                if (txtCodTipo.AsInt <= 0)
                {
                    txtCodTipo.AsInt = Global.Dados.par.Compras.CodTipoProduto;
                    pesquisa(enmPesquisa.TipoProduto, false);
                }

                lblDtAlteracao.Text = ConvertValue.ToDateTime(DateTime.Now).ToString("dd/MM/yyyy");
                lblDtCadastro.Text = ConvertValue.ToDateTime(DateTime.Now).ToString("dd/MM/yyyy");
                // The code label shows the value read from the CODPROD generator of CDPRODUTOS.
                lblCod.Text = Global.Dados.dbu.GeneratorID("CDPRODUTOS", "CODPROD", enmTypeGenerator.Reading).ToString();

                if (Global.Dados.par.Geral.GeraCodigoBarrasAutomatico)
                {
                    // When automatic barcodes are enabled, the barcode is built from the generator
                    // value returned for CDPRODUTOS/CODPROD.
                    txtCodBarra.Text = this.GeraCodBarraAutomatico(Global.Dados.dbu.GeneratorID("CDPRODUTOS", "CODPROD")).ToString();
                }

                //Preenche às aliquotas de pis e cofins com base na tabela da empresa
                txtPercCofins.AsDecimal = empresa.PERCCOFINS;
                txtPercPis.AsDecimal = empresa.PERCPIS;
                txtPercCofinsEntrada.AsDecimal = empresa.PERCCOFINS_ENTRADA;
                txtPercPisEntrada.AsDecimal = empresa.PERCPIS_ENTRADA;

                // Runs after the defaults above, so any further field filling sees the generated
                // code and barcode.
                LoadCompleteProdFields();

                txtCodBarra.Select();
            }
            else if (this.StatusForm == enmStatusForm.Update)
            {
                // Values are loaded first; CarregaItensSimilares later reads txtCodBarra.Text, so
                // it depends on the loads that run before it in this branch.
                CarregaValoresAlteracao();
                CarregaEstoqueAtual();
                CarregaAlternativo();
                CarregaFornecedores();
                CarregaAcessorios();
                CarregaItensSimilares(txtCodBarra.Text);
                // Price and stock controls are adjusted only when the parameters forbid editing
                // them on this form.
                if (!Global.Dados.par.Geral.AlteraPrecoCadProd)
                    HabilitaPrecos();
                if (!Global.Dados.par.Geral.AlteraEstoqueCadProd)
                    DesabilitaEstoque();
                CarregaProdutosCompostos();
                CarregaAuxiliares();
                ValidarEmbComp();
                ValidarPesavel();
                // The validity control's lists are loaded only in update mode, after it received
                // the stored product code at creation.
                ucValidade.carregaLstInfo();
                ucValidade.atualizarlstLoteValidade();
                ucValidade.carregaListView();
                txtDescricao.Select();
                LoadProdFornOnUpdate();
            }
            // Printer origins and the closing type are applied in both modes, after the branch has
            // loaded any stored values.
            CarregaOrigensImpressoras();
            setTipoFechamento(chkTipoFechamento.Checked);

            // In update mode, a parameter that forbids stock editing disables both stock buttons.
            if (!Global.Dados.par.Geral.AlteraEstoqueCadProd)
            {
                if (this.StatusForm == enmStatusForm.Update)
                {
                    btnAdicionarEstoque.Enabled = false;
                    btnRemoverEstoque.Enabled = false;
                }
            }

            // Without a configured stock type, both stock buttons are disabled in any mode.
            // HabilitarRemoverEstoque is called afterwards.
            if (Global.Dados.par.Compras.IdCdTipoEstoque == 0)
            {
                btnAdicionarEstoque.Enabled = false;
                btnRemoverEstoque.Enabled = false;
            }

            HabilitarRemoverEstoque();
            ValidaCodFabric(txtCodFabr.Text);
            atualizaPromocao();
            usaCSTPisCofins();

            // The revenue nature check runs once for the COFINS sale CST and once for the PIS sale
            // CST.
            usaNaturezaReceita(enmPesquisa.CSTCOFINS_VENDA);
            usaNaturezaReceita(enmPesquisa.CSTPIS_VENDA);
            usaTipoCredApur();
            usaBaseCalculoCred();
        }
        #endregion
        #region btnCodBarra_Click
        private void btnCodBarra_Click(object sender, EventArgs e)
        {
            // The button's Enabled state is checked, so the generation code never runs while the
            // button is disabled.
            if (btnCodBarra.Enabled)
            {
                // Stays None unless the dialog closes with OK, so cancelling leaves the barcode
                // field untouched.
                enmKindOfBarcode resultBarcode = enmKindOfBarcode.None;

                using (frmGeraCodBarra f = new frmGeraCodBarra())
                {
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        resultBarcode = f.kindOfBarcode;
                    }
                }//using

                // The dialog is already disposed here; only the chosen kind is kept from it.
                if (resultBarcode != enmKindOfBarcode.None)
                {
                    // EAN-13 and EAN-8 codes are both derived from the CODPROD generator value,
                    // while a weighable code comes from GeraCodBarraPesavel.
                    if (resultBarcode == enmKindOfBarcode.EAN13)
                    {
                        txtCodBarra.Text = this.GeraCodBarraAutomatico(Global.Dados.dbu.GeneratorID("CDPRODUTOS", "CODPROD")).ToString();
                    }
                    else if (resultBarcode == enmKindOfBarcode.EAN8)
                    {
                        txtCodBarra.Text = this.GeraCodBarraEAN8Automatico(Global.Dados.dbu.GeneratorID("CDPRODUTOS", "CODPROD")).ToString();
                    }
                    else if (resultBarcode == enmKindOfBarcode.PESAVEL)
                    {
                        txtCodBarra.Text = this.GeraCodBarraPesavel();
                        // The weighable flag is set only when a code was actually produced.
                        if (!String.IsNullOrEmpty(txtCodBarra.Text))
                        {
                            chkPesavel.Checked = true;
                        }
                    }
                    // Focus moves on to the genre field only when some barcode kind was chosen.
                    txtGenero.Select();
                }
            }
        }
        #endregion
        #region btnAdicionarEstoque_Click
        private void btnAdicionarEstoque_Click(object sender, EventArgs e)
        {
            if (btnAdicionarEstoque.Enabled)
            {
                // A blank unit falls back to "UN" so the fraction check always has a unit to look
                // up.
                string unidadeProduto = !String.IsNullOrEmpty(txtUnidade.Text.Trim()) ? txtUnidade.Text.Trim() : "UN"; //Pega a text da unidade, caso ela esteja em branco, assume UN como valor padrão
                bool permiteFracionamento = ProdutoPermiteFracionamento(unidadeProduto); //Verifica se essa unidade é fracionada ou não.

                // A new stock entry starts the dialog with type 0 and quantity 0, plus the
                // fraction rule of the product unit.
                using (frmAdicionarEstoque f = new frmAdicionarEstoque(0, 0, permiteFracionamento))
                {
                    f.StatusForm = enmStatusForm.New;
                    if (f.Confirmed())
                    {
                        // With stock types configured, each type may appear once, checked by
                        // PermiteIncluirEstoque. Its description is read from CDTIPOESTOQUE, and
                        // an unknown type id is rejected.
                        if (Global.Dados.par.Compras.IdCdTipoEstoque > 0)
                        {
                            if (PermiteIncluirEstoque(f.idCdTipoEstoque))
                            {
                                var _IdCdTipoEstoque = f.idCdTipoEstoque;
                                DataSet dsEstoque = Global.Dados.db.AsDataset(@"SELECT DESCRICAO FROM CDTIPOESTOQUE WHERE IDCDTIPOESTOQUE = " + _IdCdTipoEstoque);

                                if (dsEstoque != null && dsEstoque.Tables.Count > 0 && dsEstoque.Tables[0].Rows.Count > 0)
                                {
                                    cls_Estoque _newEstoque = new cls_Estoque();
                                    _newEstoque.IdCdTipoEstoque = f.idCdTipoEstoque;
                                    _newEstoque.Qtde = f.txtQtde.AsDecimal;
                                    _newEstoque.Descricao = ConvertValue.ToString("DESCRICAO", dsEstoque);
                                    EstoqueAtual.Add(_newEstoque);
                                    AtualizaListEstoqueAtual();
                                    HabilitarRemoverEstoque();
                                }
                                else
                                    Msg.Warning("Tipo de estoque inexistente!");
                            }
                            else
                                Msg.Warning("Estoque já adicionado aos Estoques Atuais. Favor verificar!");
                        }
                        else
                        {
                            // Without stock types, only a single entry is allowed: it has type id
                            // 0 and a fixed description, and any further add is refused.
                            if (EstoqueAtual.Count == 0)
                            {
                                cls_Estoque _newEstoque = new cls_Estoque();
                                _newEstoque.IdCdTipoEstoque = 0;
                                _newEstoque.Qtde = f.txtQtde.AsDecimal;
                                _newEstoque.Descricao = "ESTOQUE ATUAL";
                                EstoqueAtual.Add(_newEstoque);
                                AtualizaListEstoqueAtual();
                            }
                            else
                                Msg.Warning("Estoque já adicionado aos Estoques Atuais. Favor verificar!");
                        }
                    }
                }//using
            }
        }
        #endregion
        #region btnIncluir_Click
        /// <summary>
        /// Copies an existing product into the form as a starting point. Its code is looked up by
        /// barcode, and CentralObject is set to it temporarily so the load methods read that
        /// product.
        /// </summary>
        private void btnIncluir_Click(object sender, EventArgs e)
        {
            if (btnIncluir.Enabled)
            {
                String _barcode = frmAdvancedQueryProd.Run(Global.Dados.db, this.Name, Global.Dados.par.Compras.IdCdTipoEstoque);
                if (!String.IsNullOrEmpty(_barcode))
                {
                    try
                    {
                        string sql = @"SELECT CODPROD FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(_barcode);
                        this.ID.CentralObject = Global.Dados.db.SQL(sql).ToInt();
                        CarregaEstoqueAtual();
                        CarregaValoresAlteracao();
                        CarregaProdutosCompostos();
                        HabilitaDescontoComposicao(chkComposicao.Checked);
                        AtualizaEstoqueProdutosCompostos();
                        CarregaOrigensImpressoras();
                        // The registration date is taken from server time, and the alteration date
                        // and barcode are cleared so the copy needs a barcode of its own.
                        lblDtCadastro.Text = Global.Dados.db.DateTimeServer().ToString("dd/MM/yyyy");
                        lblDtAlteracao.Text = "";
                        txtCodBarra.Text = "";
                        txtCodBarra.Select();
                        // The central ID is reset to 0 here and in the catch, so the form does not
                        // keep pointing at the source product.
                        this.ID.CentralObject = 0;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the lookup or the loads is logged and reported as
                        // "product not found".
                        this.ID.CentralObject = 0;
                        Global.logEv.Save(ex);
                        Msg.Warning("Produto não encontrado!");
                    }
                }
            }
        }
        #endregion
        #region btnRemoverAcessorio_Click
        private void btnRemoverAcessorio_Click(object sender, EventArgs e)
        {
            RemoverItensAcessorios();
        }
        #endregion
        #region btnRemoverSimilar_Click
        private void btnRemoverSimilar_Click(object sender, EventArgs e)
        {
            if (!lstItensAcessorios.Focused)
                lstItensSimilares.Select();
            // Seleciona o último item caso nenhum na lst esteja selecionado
            if (lstItensSimilares.SelectedItems.Count == 0)
            {
                // With items present but none selected, the last row is selected so the removal
                // has a target.
                if (lstItensSimilares.Items.Count > 0)
                {
                    lstItensSimilares.Items[(lstItensSimilares.Items.Count - 1)].Focused = true;
                    lstItensSimilares.Items[(lstItensSimilares.Items.Count - 1)].Selected = true;
                }
            }
            if (lstItensSimilares.Items.Count > 0)
            {
                if (Msg.Question("Confirma excluir o item similar selecionado?"))
                {
                    // Removes the first entry in ItensSimilaresGravacao equal to the first
                    // selected row's text, then stops. If none matches, nothing is removed, but
                    // the list is still refreshed.
                    for (int i = 0; i <= (ItensSimilaresGravacao.Count - 1); i++)
                    {
                        if (ItensSimilaresGravacao[i] == lstItensSimilares.SelectedItems[0].Text)
                        {
                            ItensSimilaresGravacao.Remove(lstItensSimilares.SelectedItems[0].Text);
                            break;
                        }
                    }
                    AtualizaItensSimilares();
                }
            }
        }
        #endregion
        #region btnRemoverImagem_Click
        private void btnRemoverImagem_Click(object sender, EventArgs e)
        {
            RemoverImagem();
        }
        #endregion
        #region btnDesvincImag_Click
        private void btnDesvincImag_Click(object sender, EventArgs e)
        {
            DesvincularImagem();
        }
        #endregion
        #region btnVincularImagem_Click
        private void btnVincularImagem_Click(object sender, EventArgs e)
        {
            VincularImagem();
        }
        #endregion
        #region btnRemoverAlternativo_Click
        private void btnRemoverAlternativo_Click(object sender, EventArgs e)
        {
            if (!lstAlter.Focused)
                lstAlter.Select();
            // Seleciona o último item caso nenhum na lst esteja selecionado
            if (lstAlter.SelectedItems.Count == 0)
            {
                if (lstAlter.Items.Count > 0)
                {
                    lstAlter.Items[(lstAlter.Items.Count - 1)].Focused = true;
                    lstAlter.Items[(lstAlter.Items.Count - 1)].Selected = true;
                }
            }
            if (lstAlter.Items.Count > 0)
            {
                if (Msg.Question("Deseja realmente excluir este cód. alternativo?"))
                {
                    try
                    {
                        // The same index is used for the ListView and for ItensCodAlternativo,
                        // which relies on both holding the codes in the same order.
                        int Index = lstAlter.SelectedIndices[0];
                        lstAlter.Items.RemoveAt(Index);
                        ItensCodAlternativo.RemoveAt(Index);
                        PreencherAlternativos();
                    }
                    catch
                    {
                        Msg.Information("Selecione um código alternativo antes!");
                    }

                }
            }
        }
        #endregion
        #region btnAdicionarAlternativo_Click
        private void btnAdicionarAlternativo_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only code is refused with a message and the box is cleared.
            if (txtCodAlternativo.Text.Trim() != "")
            {
                // When another barcode already exists, the add is skipped here without a further
                // message.
                if (!ExistirOutroCodBarra())
                {
                    // A non-empty result means the code is already stored in CDALTERNATIVO. Codes
                    // only added to ItensCodAlternativo are not part of this query.
                    string barcodeAlt = Global.Dados.db.SQL(@"SELECT BARRA FROM CDALTERNATIVO WHERE BARRA = " + Global.Dados.dbu.QuotedStr(txtCodAlternativo.Text.Trim())).ToString();
                    if (String.IsNullOrEmpty(barcodeAlt))
                    {
                        ItensCodAlternativo.Add(new lstAlternate(txtCodAlternativo.Text));
                        PreencherAlternativos();
                        txtCodAlternativo.Clear();
                        txtCodAlternativo.Select();

                    }
                    else
                    {
                        Msg.Warning("Código alternativo já criado!");
                        txtCodAlternativo.Text = "";
                        txtCodAlternativo.Select();
                    }
                }
            }
            else
            {
                Msg.Information("Digite um valor para o campo código alternativo!");
                txtCodAlternativo.Text = "";
                txtCodAlternativo.Select();
            }
        }
        #endregion
        #region btnAdicionarAcessorio_Click
        private void btnAdicionarAcessorio_Click(object sender, EventArgs e)
        {
            string barcode = frmAdvancedQueryProd.Run(Global.Dados.db, this.Name, Global.Dados.par.Compras.IdCdTipoEstoque);

            if (!String.IsNullOrEmpty(barcode))
            {
                // A product cannot be its own accessory, so a barcode equal to the main one is
                // refused.
                if (barcode != txtCodBarra.Text)
                {
                    // Each accessory entry pairs the main product's barcode with the chosen one.
                    lstAcessorios codAcessorios = new lstAcessorios(this.txtCodBarra.Text, barcode);

                    // Duplicate detection depends on how IndexOf compares lstAcessorios instances.
                    if (ItensAcessorios.IndexOf(codAcessorios) == -1)
                    {
                        ItensAcessorios.Add(codAcessorios);
                        Preenche_listViewItensAcessorios();
                    }
                    else
                        Msg.Warning("Acessório já inserido!");
                }
                else
                    Msg.Warning("O acessório não pode ser igual ao produto principal. Favor verificar!");
            }
        }
        #endregion
        #region btnAdicionarSimilar_Click
        private void btnAdicionarSimilar_Click(object sender, EventArgs e)
        {
            string _banrcode = frmAdvancedQueryProd.Run(Global.Dados.db, this.Name, Global.Dados.par.Compras.IdCdTipoEstoque);
            if (!String.IsNullOrEmpty(_banrcode))
            {
                if (_banrcode != txtCodBarra.Text)
                {
                    // A non-zero CODSIMILAR means the chosen product already belongs to a similar
                    // group.
                    int CodSimilar = Global.Dados.db.SQL(@"SELECT CODSIMILAR FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(_banrcode)).ToInt();
                    //Se o produto selecionado não for vazio, significa que ele já possui similares no banco de dados
                    if (CodSimilar != 0)
                    {
                        string strMessage = "O item que está sendo inserido já possui similares associados. \nConfirma associar o produto selecionado e seus produtos similares ao produto principal?";

                        // On confirmation, every product sharing that CODSIMILAR is added,
                        // including the chosen one. Declining adds nothing, but the list is still
                        // refreshed below.
                        if (Msg.Question(strMessage))
                        {
                            DataSet ds = Global.Dados.db.AsDataset(@"SELECT CODBARRA FROM CDPRODUTOS WHERE CODSIMILAR = " + CodSimilar);
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                for (int x = 0; x <= ds.Tables[0].Rows.Count - 1; x++)
                                {
                                    AdicionaSimilar(ConvertValue.ToString("CODBARRA", x, ds));
                                }
                            }
                        }
                    }
                    else
                    {
                        AdicionaSimilar(_banrcode);
                    }
                    AtualizaItensSimilares();
                }
                else
                    Msg.Warning("O item similar não pode ser igual ao produto principal. Favor verificar!");
            }
        }
        #endregion
        #region btnRemoverEmbalagemComposição_Click
        private void btnRemoverEmbalagemComposição_Click(object sender, EventArgs e)
        {
            RemoverEmbalagemComposicao();
        }
        #endregion
        #region btnAdicionarEmbComp_Click
        private void btnAdicionarEmbComp_Click(object sender, EventArgs e)
        {
            // Components can only be added when the product is marked as a package or a
            // composition.
            if (chkEmbalagem.Checked || chkComposicao.Checked)
            {
                AddProdutoComposto();
                // After each add, the quantity box is reset to 0 and the state of composed
                // products is updated.
                txtQuantidade.AsDecimal = 0;
                AtualizaEstadoProdutosCompostos();

                // Selects the last row of the package list, then recalculates points over its
                // items.
                if (lstEmbalagem.Items.Count > 0)
                {
                    lstEmbalagem.Items[(lstEmbalagem.Items.Count - 1)].Focused = true;
                    lstEmbalagem.Items[(lstEmbalagem.Items.Count - 1)].Selected = true;
                }

                CalculaPontosItensEmbalagem();
            }
            else
                Msg.Warning("O Produto não é uma Embalagem ou Composição. Favor verificar!");
        }
        #endregion
        #region btnRemoverFornecedor_Click
        private void btnRemoverFornecedor_Click(object sender, EventArgs e)
        {
            RemoverFornecedor();
        }
        #endregion
        #region btnAdicionarFornecedor_Click
        private void btnAdicionarFornecedor_Click(object sender, EventArgs e)
        {
            AdicionarVinculoProdutoFornecedor();
        }
        #endregion
        #region btnAddTipoProd_Click
        private void btnAddTipoProd_Click(object sender, EventArgs e)
        {
            using (CadTipoProduto f = new CadTipoProduto())
            {
                f.StatusForm = enmStatusForm.New;
                if (f.Confirmed())
                {
                    // After the new product type is confirmed, its code is filled in and its
                    // description is read from CDTIPOPRODUTO by the returned ID.
                    txtCodTipo.AsInt = f.ID.ToInt();
                    lblDescrTipoProduto.Text = Global.Dados.db.SQL(@"SELECT DESCRICAO FROM CDTIPOPRODUTO WHERE CODTIPOPRODUTO = " + f.ID).ToString();
                }
            }//using
        }
        #endregion
        #region btnIncluiFamilia_Click
        private void btnIncluiFamilia_Click(object sender, EventArgs e)
        {
            using (frmCadFamilia f = new frmCadFamilia(enmStatusForm.New))
            {
                if (f.Confirmed())
                {
                    // The new family's code and description fill the fields the same way, from
                    // CDFAMILIAS.
                    txtFamilia.AsInt = f.ID.ToInt();
                    lblFamilia.Text = Global.Dados.db.SQL(@"SELECT DESCRICAO FROM CDFAMILIAS WHERE CODFAMILIA = " + f.ID).ToString();
                }
            }//using
        }
        #endregion
        #region btnRemoverEstoque_Click
        private void btnRemoverEstoque_Click(object sender, EventArgs e)
        {
            removerEstoque();
        }
        #endregion
        #region btnAdicionarOrigem_Click
        private void btnAdicionarOrigem_Click(object sender, EventArgs e)
        {
            AdicionaOrigemGrid();
        }
        #endregion
        #region btnRemoverOrigensImp_Click
        private void btnRemoverOrigensImp_Click(object sender, EventArgs e)
        {
            RemoveOrigemGrid();
        }
        #endregion
        #region btnRemoverTodasOrigensImp_Click
        private void btnRemoverTodasOrigensImp_Click(object sender, EventArgs e)
        {
            RemoveTodasOrigensGrid();
        }
        #endregion
        #region btnCofins_Click
        private void btnCofins_Click(object sender, EventArgs e)
        {
            Pesquisar(enmPesquisa.COFINS, true);

            // After the COFINS search, an empty PIS field is filled by looking up PIS from the
            // COFINS code, unless that code is empty or "0".
            if ((txtPis.Text == "") && (txtCofins.Text != "") && (txtCofins.Text != "0"))
            {
                pesquisa(enmPesquisa.PIS, txtCofins.Text, false);
            }
        }//btnCofins_Click
        #endregion
        #region btnAddGenero_Click
        private void btnAddGenero_Click(object sender, EventArgs e)
        {
            using (mdfCadGenero frmG = new mdfCadGenero())
            {
                frmG.StatusForm = enmStatusForm.New;
                if (frmG.Confirmed())
                {
                    // The description of the new genre is read from CDGENEROS before the code
                    // field is set.
                    string sql = "SELECT DESCRICAO FROM CDGENEROS WHERE CODGENERO = " + frmG.ID.ToString();
                    string descricao = Global.Dados.db.SQL(sql).ToString();
                    txtGenero.AsInt = frmG.ID.ToInt();
                    lblGenero.Text = descricao;
                }
            }
        }
        #endregion
        #region btnAddGrupo_Click
        private void btnAddGrupo_Click(object sender, EventArgs e)
        {
            using (mdfCadGrupo f = new mdfCadGrupo())
            {
                f.StatusForm = enmStatusForm.New;
                if (f.Confirmed())
                {
                    int codgenero = Global.Dados.db.SQL(@"SELECT CODGENERO FROM CDGRUPOS WHERE IDGRUPO = " + f.ID).ToInt();

                    // The new group is used only when it belongs to the genre already on the form;
                    // otherwise focus goes to the group field.
                    if (codgenero == txtGenero.AsInt)
                    {
                        // The form shows CODGRUPO, not IDGRUPO, so both are queried by genre and
                        // by the new ID.
                        DataSet dsGrupo = Global.Dados.db.AsDataset(@"SELECT CODGRUPO, GRUPO FROM CDGRUPOS WHERE CODGENERO = " + Global.Dados.dbu.QuotedStr(txtGenero.Text) + " AND IDGRUPO = " + f.ID);
                        if (dsGrupo.Tables.Count > 0 && dsGrupo.Tables[0].Rows.Count > 0)
                        {
                            txtGrupo.AsInt = ConvertValue.ToInt(dsGrupo.Tables[0].Rows[0][0]);
                            lblGrupo.Text = dsGrupo.Tables[0].Rows[0][1].ToString();
                        }
                    }
                    else
                        txtGrupo.Select();
                }
            }//using
        }
        #endregion
        #region btnAddSubGrupo_Click
        private void btnAddSubGrupo_Click(object sender, EventArgs e)
        {
            using (mdfCadSubGrupo f = new mdfCadSubGrupo())
            {
                f.StatusForm = enmStatusForm.New;
                if (f.Confirmed())
                {
                    DataSet dsExiste = Global.Dados.db.AsDataset(@"SELECT CODGENERO, CODGRUPO FROM CDSUBGRUPOS WHERE IDSUBGRUPO = " + f.ID);
                    // The new subgroup is used only when both its genre and its group match the
                    // form; the same check on the values shown then reads CODSUBGRUPO and
                    // DESCRICAO.
                    if ((ConvertValue.ToInt(dsExiste.Tables[0].Rows[0][0]) == txtGenero.AsInt) && (ConvertValue.ToInt(dsExiste.Tables[0].Rows[0][1]) == txtGrupo.AsInt))
                    {
                        dsExiste.Clear();
                        dsExiste = Global.Dados.db.AsDataset(@"SELECT CODSUBGRUPO, DESCRICAO FROM CDSUBGRUPOS WHERE CODGENERO = " + Global.Dados.dbu.QuotedStr(txtGenero.Text) +
                                                             " AND CODGRUPO = " + Global.Dados.dbu.QuotedStr(txtGrupo.Text) + " AND IDSUBGRUPO = " + f.ID);
                        if (dsExiste.Tables.Count > 0 && dsExiste.Tables[0].Rows.Count > 0)
                        {
                            txtSubGrupo.AsInt = ConvertValue.ToInt(dsExiste.Tables[0].Rows[0][0]);
                            lblSubGrupo.Text = dsExiste.Tables[0].Rows[0][1].ToString();
                        }
                    }
                    else
                        txtSubGrupo.Select();
                }
            }//using
        }
        #endregion
        #region lstFornecedores_DoubleClick
        private void lstFornecedores_DoubleClick(object sender, EventArgs e)
        {
            AdicionarCodProdVinculoFornecedor();
        }
        #endregion
        #region lstEstoquesAtuais_DoubleClick
        private void lstEstoquesAtuais_DoubleClick(object sender, EventArgs e)
        {
            // Double-click editing of stock works only when the parameters allow stock changes on
            // this form.
            if (Global.Dados.par.Geral.AlteraEstoqueCadProd)
            {
                if (lstEstoquesAtuais.SelectedItems.Count > 0)
                {
                    // Each row's Tag holds its cls_Estoque, which supplies the type and quantity
                    // that preload the dialog.
                    int _IdCdTipoEstoque = ((Draberix.Solus.frmCadProdutos.cls_Estoque)lstEstoquesAtuais.SelectedItems[0].Tag).IdCdTipoEstoque;
                    decimal _Qtde = ((Draberix.Solus.frmCadProdutos.cls_Estoque)lstEstoquesAtuais.SelectedItems[0].Tag).Qtde;
                    string unidadeProduto = !String.IsNullOrEmpty(txtUnidade.Text.Trim()) ? txtUnidade.Text.Trim() : "UN"; //Pega a text da unidade, caso ela esteja em branco, assume UN como valor padrão
                    bool permiteFracionamento = ProdutoPermiteFracionamento(unidadeProduto); //Verifica se essa unidade é fracionada ou não.

                    using (frmAdicionarEstoque f = new frmAdicionarEstoque(_IdCdTipoEstoque, _Qtde, permiteFracionamento))
                    {
                        f.StatusForm = enmStatusForm.Update;
                        if (f.Confirmed())
                        {
                            // Only the quantity is read back from the dialog, and it goes to the
                            // first entry whose type matches the type captured before the dialog
                            // opened.
                            foreach (cls_Estoque _estoque in EstoqueAtual)
                            {
                                if (_estoque.IdCdTipoEstoque == _IdCdTipoEstoque)
                                {
                                    _estoque.Qtde = f.txtQtde.AsDecimal;
                                    break;
                                }
                            }
                            AtualizaListEstoqueAtual();
                        }
                    }//using
                }
            }
        }
        #endregion
    }
}
