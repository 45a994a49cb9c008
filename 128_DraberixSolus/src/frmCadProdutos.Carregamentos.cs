/*
 * Loads the product registration form's auxiliary data and combo boxes, and keeps the
 * remote-printer origin panel consistent. The loaders read the current barcode from txtCodBarra,
 * query the database through Global.Dados.db, append rows to the form's shared lists (packaging or
 * composition items, similar items, stock, suppliers, alternate codes, accessories) and then call
 * the matching refresh method to redraw the list views. The origin/printer methods share
 * listOrigens, ListOrigemImpressoras and ImpressorasRemotas. CarregaOrigens must run first,
 * because AtualizarListOrigens filters the list it builds. Combo loaders turn enum members into
 * display strings, and CarregaDecimais sets the numeric precision of every amount field from the
 * general parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Data;
using Draberix.Data.Controls;
using Draberix.Dialog;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Security;
using Draberix.Solus.Comanda;
using Draberix.Solus.MovEstoque;
using Draberix.Sql_Assistant;
using Draberix.Solus.EFD.PisCofins;
using Draberix.Params;
using Draberix.Serialization;
using Draberix.Controls;
namespace Draberix.Solus
{
    public partial class frmCadProdutos : mdlBaseEdit
    {
        #region Campos

        /// <summary>
        /// Public text boxes for the package quantity, the quantity per unit of measure and the
        /// price per unit of measure; CarregaDecimais sets their decimal precision along with the
        /// other fields.
        /// </summary>
        public talsatorTextBox txtQtdEmbalagem;
        public talsatorTextBox txtQtdPorUnidadeMedida;
        public talsatorTextBox txtPrecoPorUnidadeMedida;

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds listOrigens from the active rows of CDORIGEM and binds it to cmbOrigemImp,
        /// showing DescricaoOrigem and using IdOrigem as the value. If the query or binding throws,
        /// the error is logged and the combo can be left empty.
        /// </summary>
        private void CarregaOrigens()
        {
            try
            {
                cmbOrigemImp.Items.Clear();

                string SQL = "SELECT IDCDORIGEM,DESCRICAO FROM CDORIGEM WHERE INATIVO = 'N'";

                DataSet ds = Global.Dados.db.AsDataset(SQL);

                // The list is replaced rather than cleared, so listOrigens always holds every
                // active origin. AtualizarListOrigens only filters a copy of it, which lets a
                // hidden origin come back once its printers are freed.
                listOrigens = new List<strOrigensImp>();

                // The "<Nenhum>" entry with id 0 is always at index 0. AtualizarListOrigens starts
                // its loop at 1 and relies on this so the placeholder is never removed.
                strOrigensImp str = new strOrigensImp(0, "<Nenhum>");
                listOrigens.Add(str);

                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            int idCdOrigem = ConvertValue.ToInt("IDCDORIGEM", i, ds);
                            string descricao = ConvertValue.ToString("DESCRICAO", i, ds);

                            listOrigens.Add(new strOrigensImp(idCdOrigem, descricao));
                        }
                    }
                }

                cmbOrigemImp.DataSource = listOrigens;
                cmbOrigemImp.DisplayMember = "DescricaoOrigem";
                cmbOrigemImp.ValueMember = "IdOrigem";
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao carregar comboBox de Origens", ex);
            }
        }

        /// <summary>
        /// Hides from cmbOrigemImp every origin that already has an entry in ListOrigemImpressoras
        /// for each registered remote printer. Example: with 3 remote printers, an origin that
        /// appears 3 times in ListOrigemImpressoras is dropped, and one that appears twice stays.
        /// The filtered copy is bound, and listOrigens is left untouched.
        /// </summary>
        private void AtualizarListOrigens()
        {
            try
            {
                int nQtdOrigens = listOrigens.Count;

                // A count of 1 or less means only the "<Nenhum>" placeholder is present, so there
                // is nothing to filter and the current binding is kept.
                if (nQtdOrigens > 1)
                {
                    int nQtdImpRemotasCadastradas = ImpressorasRemotas.Count;
                    int nQtdOrigemImpressoras = ListOrigemImpressoras.Count;

                    List<strOrigensImp> tmpLstOrigens = new List<strOrigensImp>();

                    for (int i = 0; i < nQtdOrigens; i++)
                    {
                        tmpLstOrigens.Add(listOrigens[i]);
                    }

                    // Starts at 1 to skip the placeholder. Ids that convert to 0 or less are never
                    // removed.
                    for (int i = 1; i < nQtdOrigens; i++)
                    {
                        int idOrigem = ConvertValue.ToInt(listOrigens[i].IdOrigem);

                        if (idOrigem > 0)
                        {
                            int nQtdExistentes = 0;

                            for (int j = 0; j < nQtdOrigemImpressoras; j++)
                            {
                                int WOrgem = ConvertValue.ToInt(ListOrigemImpressoras[j].IdOrigem);

                                if (WOrgem == idOrigem)
                                    nQtdExistentes++;
                            }

                            // The origin counts as full only when the number of its entries
                            // exactly equals the number of remote printers registered.
                            if (nQtdExistentes == nQtdImpRemotasCadastradas)
                            {
                                int w = tmpLstOrigens.FindIndex(imp => ConvertValue.ToInt(imp.IdOrigem) == idOrigem);
                                tmpLstOrigens.RemoveAt(w);
                            }
                        }
                    }

                    // DataSource is set to null before the copy is assigned, so the combo rebinds
                    // to the new list instead of keeping the previous binding.
                    cmbOrigemImp.DataSource = null;
                    cmbOrigemImp.DataSource = tmpLstOrigens;
                }

            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao atualizar lista de origens! Src: AtualizarListOrigens()", ex);
            }
        }

        /// <summary>
        /// Fills in the printer description of the last entry in ListOrigemImpressoras by matching
        /// its IdImpressora against CodImp_Remota in ImpressorasRemotas. Entries without a printer
        /// id are left as they are. On an empty list the index is -1, and the resulting exception
        /// is caught and logged.
        /// </summary>
        private void AtualizarListOrigemImpressoras()
        {
            try
            {
                int nCount = ListOrigemImpressoras.Count - 1;

                string impressoraId = ListOrigemImpressoras[nCount].IdImpressora;

                if (impressoraId != null)
                {
                    clsImpRemota w = ImpressorasRemotas.Find(printer => printer.CodImp_Remota == impressoraId);
                    ListOrigemImpressoras[nCount].Impressora = w.Descricao;
                }

            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro na função: AtualizarListOrigemImpressoras(); ", ex);
            }
        }

        /// <summary>
        /// Tells whether the most recent origin/printer entry still lacks a printer (IdImpressora
        /// null). Returns false for an empty list and when an error occurs.
        /// </summary>
        private bool FaltaAdicionarImpressora()
        {
            try
            {
                int nCount = ListOrigemImpressoras.Count - 1;

                if (nCount < 0)
                    return false;

                return ListOrigemImpressoras[nCount].IdImpressora == null;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao verificar se falta adicionar impressora à uma origem! Src: FaltaAdicionarImpressora();", ex);

                return false;
            }
        }

        /// <summary>
        /// Validates the last origin/printer entry against all earlier ones. If an earlier entry
        /// has the same origin and the same printer id, it optionally warns, disables the origin
        /// controls and returns false. Example: entries (origin 2, printer A) and then (origin 2,
        /// printer A) again give false, while (origin 2, printer B) gives true.
        /// </summary>
        private bool VerificarImpressoraSelecionada(bool exibeMsg)
        {
            try
            {
                // The description is refreshed first so that entries carry the printer name. The
                // warning text reads the Impressora of the earlier matching entry.
                AtualizarListOrigemImpressoras();

                int nCount = ListOrigemImpressoras.Count - 1;

                // With a single entry there is nothing to compare, so validation goes straight to
                // enabling controls. Only entries before the last one (i < nCount) are compared.
                if (ListOrigemImpressoras.Count > 1)
                {
                    int ultimaOrigem = ConvertValue.ToInt(ListOrigemImpressoras[nCount].IdOrigem);

                    for (int i = 0; i < nCount; i++)
                    {
                        int tmpOrigem = ConvertValue.ToInt(ListOrigemImpressoras[i].IdOrigem);

                        if (ultimaOrigem == tmpOrigem)
                        {
                            //Se a última impressora inserida for igual à alguma que já existe na lista...
                            if (ListOrigemImpressoras[nCount].IdImpressora == ListOrigemImpressoras[i].IdImpressora)
                            {
                                if (exibeMsg)
                                {
                                    Msg.Warning("Já foi adicionada a impressora \"" + ListOrigemImpressoras[i].Impressora +
                                                "\" para a origem \"" + ListOrigemImpressoras[i].Origem +
                                                "\"!\r\nSelecione outra impressora que ainda não tenha sido adicionada à esta origem!");
                                }

                                HabilitaControlesOrigens(false);

                                return false;
                            }
                        }
                    }
                }

                // Controls are re-enabled only once the last entry actually has a printer chosen.
                // An entry still waiting for its printer leaves the enabled state as it was.
                if (ListOrigemImpressoras[nCount].IdImpressora != null)
                {
                    HabilitaControlesOrigens(true);
                }

                cmbOrigemImp.Focus();
                return true;
            }
            catch (Exception ex)
            {
                Global.logEv.Save("Erro ao examinar impressoras que já foram adicionadas à impressora que está sendo adicionada!  Src:", ex);
                // Any exception makes the check return true, so an error never blocks adding the
                // entry. This includes an empty list, where index -1 throws.
                return true;
            }
        }

        /// <summary>
        /// Reads TIPO_IMP_REMOTA from PARAM_GERAL and enables exactly one printer group. "S"
        /// enables the simple group and "M" enables the multiple group. Any other value disables
        /// both. If the query fails, the error is logged and the groups keep their current state.
        /// </summary>
        private void VerificarTipoImpressaoRemota()
        {
            try
            {
                string SQL = "SELECT TIPO_IMP_REMOTA FROM PARAM_GERAL";

                string tipoImpressaoRemota = Global.Dados.db.SQL(SQL).ToString();

                switch (tipoImpressaoRemota)
                {
                    case "S":
                        grpImpMultipla.Enabled = false;
                        grpImpSimples.Enabled = true;
                        break;

                    case "M":
                        grpImpMultipla.Enabled = true;
                        grpImpSimples.Enabled = false;
                        break;

                    default:
                        grpImpMultipla.Enabled = false;
                        grpImpSimples.Enabled = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Turns the remote-printer panel on or off. Turning it off disables both groups, shows the
        /// info label and discards every origin/printer entry. Turning it on hides the label and
        /// lets the stored remote-print mode decide which group is enabled, so both groups are
        /// never enabled together.
        /// </summary>
        private void HabilitarPainelImpressoras(bool habilita)
        {
            HabilitaControlesOrigens(habilita);

            if (!habilita)
            {
                grpImpMultipla.Enabled = habilita;
                grpImpSimples.Enabled = habilita;

                lblInfoImpRemota.Visible = true;

                LimparControlesImpressoraRemota();
            }
            else
            {
                lblInfoImpRemota.Visible = false;
                VerificarTipoImpressaoRemota(); //Altera o painel de acordo com tipo impressão remota.
            }
        }

        /// <summary>
        /// Empties the shared origin/printer list and redraws the grid so that the grid and the
        /// list stay in step.
        /// </summary>
        private void LimparControlesImpressoraRemota()
        {
            ListOrigemImpressoras.Clear();
            RefazerGrid();
        }

        /// <summary>
        /// Carrega a quantidade de decimais dos campos.
        /// </summary>
        private void CarregaDecimais()
        {
            // Prices and money amounts use the value, cost or sale-price precision. Margins,
            // commissions, tax rates and reductions use the percentage precision. Quantities,
            // weights and dimensions use the quantity precision.
            txtPrecoEntrada.AmountOfDecimals = Global.Dados.par.Geral.DigitsValor;
            txtPrecoCusto.AmountOfDecimals = Global.Dados.par.Geral.DigitsPrecoCusto;
            txtMargBruta.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPrecoVenda.AmountOfDecimals = Global.Dados.par.Geral.DigitsPrecoVenda;
            txtMargParam.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPrecoMedio.AmountOfDecimals = Global.Dados.par.Geral.DigitsValor;
            txtComissao.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPctTaxaServico.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtEstIdeal.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtEstMinimo.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtQtdEmbalagem.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtQtdPorUnidadeMedida.AmountOfDecimals = 0; // Sempre será inteiro, pois é referente a Caixa e o seu conteúdo.
            txtPrecoPorUnidadeMedida.AmountOfDecimals = Global.Dados.par.Geral.DigitsPrecoVenda;

            txtReducao.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtReducaoST.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtIcmsCredito.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;

            txtQtde.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;

            txtDescPerc.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtDesc.AmountOfDecimals = Global.Dados.par.Geral.DigitsValor;
            txtLiquido.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtBruto.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;

            txtLargura.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtAltura.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;
            txtProfundidade.AmountOfDecimals = Global.Dados.par.Geral.DigitsQtde;

            txtMargProdWeb.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtValorProdWeb.AmountOfDecimals = Global.Dados.par.Geral.DigitsValor;

            txtPercSubTribMVA.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercAliqSubTribNF.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercCofins.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercCofinsEntrada.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercPis.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
            txtPercPisEntrada.AmountOfDecimals = Global.Dados.par.Geral.DigitsPercentual;
        }

        /// <summary>
        /// Carrega os itens de produtos que fazem parte de uma embalagem, na lista de produtos da embalagem composta.
        /// </summary>
        private void CarregaItensEmbalagem()
        {
            // Loads the CDEMBALAGEM rows whose package barcode is the form's barcode and appends
            // one item per row to ItensEmbalComposicao. The list is not cleared here, so calling
            // this twice duplicates the items. Rows whose product BuscaProduto cannot find are
            // skipped.
            DataSet resultTable = Global.Dados.db.AsDataset("SELECT * FROM CDEMBALAGEM WHERE CODBARRA_EMBAL = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            if ((resultTable != null && resultTable.Tables.Count > 0) && resultTable.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i <= resultTable.Tables[0].Rows.Count - 1; i++)
                {
                    Prod pItem = new Prod();
                    FindProd find = new FindProd(Global.Dados.db, Global.Dados.dbu);
                    if (find.BuscaProduto(ref pItem, ConvertValue.ToString("CODBARRA_PROD", i, resultTable)))
                    {
                        try
                        {
                            // The sale price is re-read from CDPRODUTOS.PRECOVEND. If that query
                            // fails, the exception is swallowed and the VlrVenda filled in by
                            // BuscaProduto is kept.
                            pItem.VlrVenda = Global.Dados.db.SQL("SELECT PRECOVEND FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(ConvertValue.ToString("CODBARRA_PROD", i, resultTable))).ToDecimal();
                        }
                        catch (Exception) { }
                        // For packaging, total cost, discount percent and discount value are
                        // stored as 0. The total is sale price times quantity, for example 2.50 ×
                        // 6 = 15.00.
                        ItensEmbalComposicao.Add(new lstEmbalComposicao(ConvertValue.ToString("CODBARRA_PROD", i, resultTable),
                                                                        ConvertValue.ToString("CODBARRA_EMBAL", i, resultTable),
                                                                        pItem.DescricaoPDV,
                                                                        ConvertValue.ToDecimal("QTDE", i, resultTable),
                                                                        pItem.Custo,
                                                                        0,
                                                                        pItem.VlrVenda,
                                                                        ((pItem.VlrVenda) * (ConvertValue.ToDecimal("QTDE", i, resultTable))),
                                                                        0,
                                                                        0,
                                                                        pItem.Flags.PermiteFracionar));
                    }
                }

                // List refresh and state update run only when at least one row was found. Price
                // editing is then turned off, which is the difference from the composition loader.
                PreencherListaEmbComp();
                txtQuantidade.AsDecimal = 0;
                AtualizaEstadoProdutosCompostos();
                HabilitaPrecos(false);
            }
        }

        /// <summary>
        /// Carrega os itens de produtos que fazem parte de uma composição, na lista de produtos da embalagem composta.
        /// </summary>
        private void CarregaItensComposicao()
        {
            // Loads the CDCOMPOSICAO rows for the form's barcode and appends one item per found
            // product to ItensEmbalComposicao, without clearing it first. Unlike packaging, it
            // computes cost and discount per row and leaves the price fields enabled.
            DataSet resultTable = Global.Dados.db.AsDataset("SELECT * FROM CDCOMPOSICAO WHERE CODBARRA_COMP = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            if ((resultTable != null && resultTable.Tables.Count > 0) && resultTable.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i <= resultTable.Tables[0].Rows.Count - 1; i++)
                {
                    Prod pItem = new Prod();
                    FindProd find = new FindProd(Global.Dados.db, Global.Dados.dbu);
                    if (find.BuscaProduto(ref pItem, ConvertValue.ToString("CODBARRA_PROD", i, resultTable)))
                    {
                        decimal valorDesconto = ((pItem.VlrVenda) * (ConvertValue.ToDecimal("QTDE", i, resultTable))) * (ConvertValue.ToDecimal("PERC_DESC", i, resultTable)) / 100;
                        decimal valorTotal = ((pItem.VlrVenda) * (ConvertValue.ToDecimal("QTDE", i, resultTable))) - valorDesconto;
                        ItensEmbalComposicao.Add(new lstEmbalComposicao(ConvertValue.ToString("CODBARRA_PROD", i, resultTable),
                                                                        ConvertValue.ToString("CODBARRA_COMP", i, resultTable),
                                                                        pItem.DescricaoPDV,
                                                                        ConvertValue.ToDecimal("QTDE", i, resultTable),
                                                                        pItem.Custo,
                                                                        pItem.Custo * ConvertValue.ToDecimal("QTDE", i, resultTable),
                                                                         pItem.VlrVenda,
                                                                         valorTotal,
                                                                         ConvertValue.ToDecimal("PERC_DESC", i, resultTable),
                                                                         valorDesconto,
                                                                         pItem.Flags.PermiteFracionar));
                    }
                }

                // After loading, the entry fields for quantity, discount percent and discount
                // value are reset to 0, ready for the next manual item.
                PreencherListaEmbComp();
                txtQuantidade.AsDecimal = 0;
                txtDescPerc.AsDecimal = 0;
                txtDesc.AsDecimal = 0;
                AtualizaEstadoProdutosCompostos();
            }
        }

        /// <summary>
        /// Carrega os itens/produtos da embalagem/composição.
        /// </summary>
        private void CarregaProdutosCompostos()
        {
            // Packaging takes precedence, so when both boxes are checked only the packaging items
            // are loaded. When neither is checked, nothing is loaded.
            if (chkEmbalagem.Checked)           //Embalagem.
            {
                CarregaItensEmbalagem();
            }

            else if (chkComposicao.Checked)     //Composição.
            {
                CarregaItensComposicao();
            }
        }

        /// <summary>
        /// Carrega os Itens Similares do produto.
        /// </summary>
        /// <param name="aCodBarra">Código de Barra.</param>
        private void CarregaItensSimilares(string aCodBarra)
        {
            // Reads the product's CODSIMILAR group and adds every other product in that group to
            // both ItensSimilaresAtuais and ItensSimilaresGravacao, so they start with the same
            // contents. An empty barcode skips everything. A group of 0 loads nothing.
            if (!string.IsNullOrEmpty(aCodBarra))
            {
                int CodSimilar = Global.Dados.db.SQL("SELECT CODSIMILAR FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(aCodBarra)).ToInt();
                if (CodSimilar != 0)
                {
                    DataSet resultado = Global.Dados.db.AsDataset("SELECT CODBARRA FROM CDPRODUTOS WHERE CODSIMILAR = " + CodSimilar.ToString() + " AND CODBARRA <> " + Global.Dados.dbu.QuotedStr(aCodBarra));
                    if ((resultado != null && resultado.Tables.Count > 0) && resultado.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i <= resultado.Tables[0].Rows.Count - 1; i++)
                        {
                            ItensSimilaresAtuais.Add(ConvertValue.ToString("CODBARRA", i, resultado));
                            ItensSimilaresGravacao.Add(ConvertValue.ToString("CODBARRA", i, resultado));
                        }
                    }
                }

                // The refresh runs whenever the save list is non-empty. Because neither list is
                // cleared here, it can also run for items already present before this call.
                if (ItensSimilaresGravacao.Count > 0)
                {
                    AtualizaItensSimilares();
                }
            }
        }

        /// <summary>
        /// Carrega o estoque atual.
        /// </summary>
        private void CarregaEstoqueAtual()
        {
            // The list is cleared first, so it always reflects a fresh load. When PossuiEstoque()
            // is true, there is one entry per CDESTOQUE row joined to its stock type. Otherwise
            // there is a single entry holding CDPRODUTOS.ESTOATU.
            EstoqueAtual.Clear();
            if (PossuiEstoque())
            {
                DataSet tabelaResult = Global.Dados.db.AsDataset(
                "SELECT E.IDCDTIPOESTOQUE, E.QTDE, T.DESCRICAO FROM CDESTOQUE E INNER JOIN CDTIPOESTOQUE T ON (T.IDCDTIPOESTOQUE = E.IDCDTIPOESTOQUE) WHERE E.CODBARRA = "
                + Global.Dados.dbu.QuotedStr(txtCodBarra.Text.Trim()));

                if ((tabelaResult != null) && (tabelaResult.Tables.Count > 0))
                {
                    if (tabelaResult.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i <= tabelaResult.Tables[0].Rows.Count - 1; i++)
                        {
                            cls_Estoque estoque = new cls_Estoque();
                            estoque.IdCdTipoEstoque = ConvertValue.ToInt("IDCDTIPOESTOQUE", i, tabelaResult);
                            estoque.Qtde = ConvertValue.ToDecimal("QTDE", i, tabelaResult);
                            estoque.Descricao = ConvertValue.ToString("DESCRICAO", i, tabelaResult);

                            EstoqueAtual.Add(estoque);
                        }
                    }
                }
            }
            else
            {
                int idCdTipoEstoque = 0;
                decimal estoqueAtual = 0;
                string tipoDescricao = "";

                // When the purchase parameter names a stock type (greater than 0), the single
                // entry takes its id and description from the active CDTIPOESTOQUE record with id
                // 1. If that record is missing or inactive, the id stays 0 and the description
                // stays empty. Without the parameter, the id is 0 and the label is "ESTOQUE
                // ATUAL".
                if (Global.Dados.par.Compras.IdCdTipoEstoque > 0)
                {
                    DataSet dsCdTipoEstoque = Global.Dados.db.AsDataset("SELECT * FROM CDTIPOESTOQUE WHERE IDCDTIPOESTOQUE = 1 AND INATIVO = 'N' ");

                    if (dsCdTipoEstoque != null && dsCdTipoEstoque.Tables.Count > 0 && dsCdTipoEstoque.Tables[0].Rows.Count > 0)
                    {
                        idCdTipoEstoque = ConvertValue.ToInt("IDCDTIPOESTOQUE", dsCdTipoEstoque);
                        tipoDescricao = ConvertValue.ToString("DESCRICAO", dsCdTipoEstoque);
                    }
                }
                else
                {
                    tipoDescricao = "ESTOQUE ATUAL";
                }

                #region Coloca ESTOQUE ATUAL
                // The barcode is trimmed here and in the per-type query, so padding spaces typed
                // in the field do not prevent a match.
                estoqueAtual = Global.Dados.db.SQL("SELECT ESTOATU FROM CDPRODUTOS WHERE CODBARRA = "
                    + Global.Dados.dbu.QuotedStr(txtCodBarra.Text.Trim())).ToDecimal();

                cls_Estoque estoqueDefault = new cls_Estoque();
                estoqueDefault.IdCdTipoEstoque = idCdTipoEstoque;
                estoqueDefault.Qtde = estoqueAtual;
                estoqueDefault.Descricao = tipoDescricao;

                EstoqueAtual.Add(estoqueDefault);
                #endregion
            }

            AtualizaListEstoqueAtual();
        }

        /// <summary>
        /// Carrega os fornecedores do produto.
        /// </summary>
        private void CarregaFornecedores()
        {
            // Joins PRODFORN with CDFORNECEDOR to get each supplier's name and its own product
            // code, and appends the results to ItensFornecedor. Every loaded entry starts with
            // status none. The list view is refreshed even when no rows come back.
            DataSet resultTable = Global.Dados.db.AsDataset("SELECT P.CODBARRA, P.CODFORN, F.RAZAOSOCIAL, P.CODPRODFORN FROM PRODFORN P, CDFORNECEDOR F WHERE P.CODFORN = F.CODFORN AND P.CODBARRA = "
                                                            + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            if ((resultTable != null && resultTable.Tables.Count > 0) && resultTable.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < resultTable.Tables[0].Rows.Count; i++)
                {
                    lstFornecedores forn = new lstFornecedores();
                    forn.CodForn = ConvertValue.ToInt("CODFORN", i, resultTable);
                    forn.RazaoSocial = ConvertValue.ToString("RAZAOSOCIAL", i, resultTable);
                    forn.CodBarra = ConvertValue.ToString("CODBARRA", i, resultTable);
                    forn.status = status_forn.none;
                    forn.CodProdForn = ConvertValue.ToString("CODPRODFORN", i, resultTable);
                    ItensFornecedor.Add(forn);
                }
            }

            AtualizaListViewProdutoFornecedor();
        }

        /// <summary>
        /// Carrega os códigos alternativos do produto.
        /// </summary>
        private void CarregaAlternativo()
        {
            // Appends only the BARRA column of each CDALTERNATIVO row for this product. The
            // display is refreshed whenever the result has a table, even when that table has zero
            // rows.
            DataSet resultTable = Global.Dados.db.AsDataset("SELECT BARRA, CODBARRA, CODALTERNATIVO FROM CDALTERNATIVO WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
            if (resultTable.Tables.Count != 0)
            {
                for (int i = 0; i < resultTable.Tables[0].Rows.Count; i++)
                {
                    ItensCodAlternativo.Add(new lstAlternate(ConvertValue.ToString("BARRA", i, resultTable)));
                }

                PreencherAlternativos();
            }
        }

        /// <summary>
        /// Carrega os itens de acessórios do produto.
        /// </summary>
        private void CarregaAcessorios()
        {
            // With an empty barcode, no query runs. Accessory pairs (main barcode, accessory
            // barcode) are appended and the list view is refreshed only when rows exist.
            if (!string.IsNullOrEmpty(txtCodBarra.Text))
            {
                DataSet acessorios = Global.Dados.db.AsDataset("SELECT * FROM CDPRODUTOSACES WHERE CODBARRA_PRIN = " + Global.Dados.dbu.QuotedStr(txtCodBarra.Text));
                if ((acessorios != null && acessorios.Tables.Count > 0) && acessorios.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i <= acessorios.Tables[0].Rows.Count - 1; i++)
                    {
                        ItensAcessorios.Add(new lstAcessorios(ConvertValue.ToString("CODBARRA_PRIN", i, acessorios), ConvertValue.ToString("CODBARRA_ACES", i, acessorios)));
                    }

                    Preenche_listViewItensAcessorios();
                }
            }
        }

        /// <summary>
        /// Carrega os Combobox's.
        /// </summary>
        private void CarregarCombos()
        {
            // Fills the warranty period, measure type and tax-substitution type combos. Each one
            // is cleared and its first item is selected.
            CarregarPeriodoGarantia();
            CarregarTipoMedida();
            CarregarTipoSubTrib();
        }

        public void CarregarModalidadeBCIcms()
        {
        }

        /// <summary>
        /// Carrega os períodos de garantia.
        /// </summary>
        private void CarregarPeriodoGarantia()
        {
            // Items follow the order returned by Enum.GetNames, which is the order of the
            // underlying values, so a combo index matches a member's position in that order. A
            // member without a case in getPeriodoGarantia is added as an empty string.
            cmbPeriodo.Items.Clear();

            string[] names = Enum.GetNames(typeof(enmPeriodoGarantia));

            foreach (string nameValue in names)
            {
                enmPeriodoGarantia periodo = (enmPeriodoGarantia)Enum.Parse(typeof(enmPeriodoGarantia), nameValue);
                string periodoDescricao = getPeriodoGarantia(periodo);
                cmbPeriodo.Items.Add(periodoDescricao);
            }

            cmbPeriodo.SelectedIndex = 0;
        }

        /// <summary>
        /// Retorna a descrição do período de garantia.
        /// </summary>
        /// <param name="periodo">Período de garantia.</param>
        /// <returns>Retorna a descrição do período de garantia.</returns>
        private string getPeriodoGarantia(enmPeriodoGarantia periodo)
        {
            // Maps each warranty period member to its display text. Any other value gives an empty
            // string.
            switch (periodo)
            {
                case enmPeriodoGarantia.SEM_GARANTIA:
                    return "Sem Garantia";

                case enmPeriodoGarantia.ANO:
                    return "Ano";

                case enmPeriodoGarantia.MES:
                    return "Mes";

                case enmPeriodoGarantia.DIA:
                    return "Dia";

                case enmPeriodoGarantia.SEMANA:
                    return "Semana";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Uses the raw enum member names as display text, so renaming a member changes what the
        /// user sees.
        /// </summary>
        private void CarregarTipoMedida()
        {
            cmbTipoMedida.Items.Clear();

            string[] names = Enum.GetNames(typeof(enmTipoMedida));

            foreach (string nameValue in names)
            {
                cmbTipoMedida.Items.Add(nameValue);
            }

            cmbTipoMedida.SelectedIndex = 0;
        }

        /// <summary>
        /// Carrega os tipos de substituicao tributária.
        /// </summary>
        private void CarregarTipoSubTrib()
        {
            // Adds one description per member, built from the member's name through
            // getTipoSubTrib, so the combo never holds the raw names.
            cbTipoSubTrib.Items.Clear();

            string[] names = Enum.GetNames(typeof(enmTipoSubTrib));

            foreach (string nameValue in names)
            {
                enmTipoSubTrib tipo = (enmTipoSubTrib)Enum.Parse(typeof(enmTipoSubTrib), nameValue);
                string tipoDescricao = getTipoSubTrib(tipo);
                cbTipoSubTrib.Items.Add(tipoDescricao);
            }

            cbTipoSubTrib.SelectedIndex = 0;
        }

        /// <summary>
        /// Gets the description of the selected item by chaining the overloads: the selected index
        /// becomes an enum value, the value becomes its name, and the name becomes a description.
        /// With no selection, the index is -1.
        /// </summary>
        private string getTipoSubTrib()
        {
            int selectedIndex = cbTipoSubTrib.SelectedIndex;
            enmTipoSubTrib tipo = getTipoSubTrib(selectedIndex);
            return getTipoSubTrib(tipo);
        }

        private string getTipoSubTrib(enmTipoSubTrib tipo)
        {
            string desc = tipo.ToString();
            return getTipoSubTrib(desc);
        }

        /// <summary>
        /// Only the member names "E" and "A" have descriptions ("Custo Efetivo" and "Arbitrado").
        /// Any other name gives an empty string.
        /// </summary>
        private string getTipoSubTrib(string tipo)
        {
            switch (tipo)
            {
                case "E":
                    return "Custo Efetivo";

                case "A":
                    return "Arbitrado";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Casts the combo index directly to the enum. This matches the intended member only when
        /// the members' underlying values equal their positions in the combo.
        /// </summary>
        private enmTipoSubTrib getTipoSubTrib(int index)
        {
            enmTipoSubTrib r = (enmTipoSubTrib)index;
            return r;
        }
        #endregion
    }
}
