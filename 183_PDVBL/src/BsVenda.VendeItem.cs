/*
 * Sells one scanned item at the point of sale, driven by per-item state fields of BsVenda such as
 * CodBarra, Qtde, idEmbalagem, CodBarraEmbalagem and VlrProduto that callers set before calling
 * VendeProdutoPDV. VendeProdutoPDV checks the till and sale state, looks the product up, and then
 * either splits a unit quantity into several lines or passes the whole quantity to VendeItem once.
 * VendeItem asks for a serial number, prescription or client when the product requires one. It
 * then either records the line through VendeItemInterpretador or, for a package, reloads that
 * state for each component and calls VendeProdutoPDV again, so the two methods recurse once per
 * package level. The static helpers query the local database with barcodes quoted by EscapaSql and
 * report a package component that the product and tax join does not return, with
 * VerificaProdInativoEmbalagem and VerificaProdInativoEmbInterna calling each other for nested
 * packages.
 */
using Draberix.Framework.Core;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace PDV.BL
{
    /// <summary>
    /// Contém as regras de negócio do PDV.
    /// </summary>
    public partial class BsVenda
    {
        #region Metodos
        /// <summary>
        /// Entry point for selling the barcode in CodBarra with quantity Qtde. It returns true only
        /// when the last VendeItem call it made succeeded. prodTaxa is passed on to VendeItem,
        /// comanda decides whether the current comanda code is attached, and EmbInterna marks a
        /// call made for a component of a package. The per-item state is cleared at the end unless
        /// RecuperacaoFalha is set, so every caller must set it again before each call.
        /// </summary>
        public bool VendeProdutoPDV(bool prodTaxa, bool comanda, bool EmbInterna, int idPdvVendaCfItem = -1)
        {
            try
            {
                // Stays false on every refusal path (closed till, totalized sale, product not
                // found, fractioned package), so only a completed VendeItem call makes the method
                // return true.
                var result = false;
                // The checks run in order: closed till first, then an already totalized sale. Each
                // one shows its own message and leaves result false.
                if (!Status.CaixaFechado)
                {
                    if (!Status.VendaTotalizada)
                    {
                        // The lookup reads only local data (PdvOnline false) and does not accept
                        // inactive products. It uses the PDV's decimal settings for quantity and
                        // value and the scale's digit count, so weighed barcodes are read the same
                        // way as elsewhere.
                        BsBuscaProd p = new BsBuscaProd(bsPdv.dbLocal);
                        Produto prod = new Produto();
                        prod.idPdvVendaCfItem = idPdvVendaCfItem;
                        p.SYS_NUM_DEC_QTDE = bsPdv.SYS_NUM_DEC_QTDE;
                        p.SYS_NUM_DEC_VLR = bsPdv.SYS_NUM_DEC_VLR;
                        p.PdvOnline = false;
                        p.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                        p.PermiteInativo = false;
                        // Assembly ids are carried only when ProdMontado is set; otherwise they
                        // are 0, so ordinary items are not linked to an assembly.
                        prod.produto.CodMontagem = ProdMontado == true ? idMontagem : 0;
                        prod.IdMontagem = ProdMontado == true ? idMontagem : 0;
                        prod.IdEmbalagem = idEmbalagem;
                        prod.produto.IdProduto = idEmbalagem;
                        prod.IdEmbalagemPai = 0;
                        // A parent package id is recorded only when the item belongs to a package
                        // (IdEmbalagem above zero). Stand-alone items keep IdEmbalagemPai at 0.
                        if (prod.IdEmbalagem > 0)
                        {
                            prod.IdEmbalagemPai = idEmbPai;
                        }
                        prod.produto.QtdeVenda = Qtde;
                        p.QtdeVendaBusca = Qtde;
                        prod.ObsItemVenda = ObservacaoItem;
                        prod.produto.CodBarraEmbal = CodBarraEmbalagem;

                        // The comanda code is attached only when the caller asks for it. Package
                        // components are sold with comanda false, so they never carry it.
                        prod.codComanda = comanda == true ? bsPdv.VendaPdv.CodcomandaAtual : 0;
                        prod.codPedido = bsPdv.VendaPdv.CodPedido;
                        // In failure recovery the item number stored in the sale is reused, so a
                        // replayed line keeps its original number. Otherwise a new number is taken
                        // from NumeroItemBanco for the current sale.
                        prod.idCfItem = RecuperacaoFalha == true ? bsPdv.VendaPdv.idCFItem : NumeroItemBanco(IdPdvVendaCf);
                        prod.vlrProdTaxa = bsPdv.VendaPdv.vlrProdTx;
                        prod.prodTaxa = prodTaxa;

                        // For an assembled product the price is preset to the assembly subtotal
                        // before the lookup receives the same object by ref.
                        if (ProdMontado)
                            prod.produto.VlrPrecoVenda = bsPdv.VendaPdv.vlrSubTotMontagem;

                        // TentaBuscar receives prod.produto by ref together with the
                        // promotion-card flag. When it returns false, the else branch shows the
                        // barcode and the search's UltimaMensagem.
                        if (p.TentaBuscar(CodBarra, ref prod.produto, bsPdv.VendaPdv.cartaoPromocaoAtivo))
                        {
                            // When several observations are selected, adicionaObsItem gets the
                            // product's genre and group, and the combined observation text
                            // replaces the single one set earlier.
                            if (bsPdv.VendaPdv.idsMultObsItem.IsNotNullOrEmpty())
                            {
                                adicionaObsItem(prod.produto.IdGenero, prod.produto.IdGrupo, bsPdv.VendaPdv.idsMultObsItem);
                                prod.ObsItemVenda = bsPdv.VendaPdv.MultObservacaoItem;
                            }

                            // Set again after the lookup, so the package barcode from state is
                            // kept whatever the lookup did to the object it received by ref.
                            prod.produto.CodBarraEmbal = CodBarraEmbalagem;

                            var validQtde = true;

                            // Bloqueia a venda fracionada
                            //Se for digitado cod_barras e qtd 1 == ex 251 pedaços fatiado o item passado a QtdeVenda 
                            //passando a ser 1,251unid 
                            decimal qtdeVenda = prod.produto.QtdeVenda;
                            // resUnid is the part of the quantity that the conversion with 0
                            // decimals and the Trunca rule leaves out; any value other than zero
                            // means a fractional quantity.
                            decimal resUnid = prod.produto.QtdeVenda - BsConversao.ConverteValor(prod.produto.QtdeVenda, 0, Draberix.Solus.GB.EnmIAT_SYS.Trunca);
                            // Only packages are refused for a fractional quantity. A loose product
                            // with the same quantity continues to the sale below.
                            if (prod.produto.Embalagem)
                            {
                                if (resUnid != 0)
                                {
                                    validQtde = false;
                                }
                            }

                            if (validQtde)
                            {
                                // For imported products the SeparaUnidade flag from state replaces
                                // the one the lookup returned.
                                if (ProdImportado)
                                {
                                    prod.produto.SeparaUnidade = SeparaUnidade;
                                }

                                // The split runs only for quantities above 1 on products marked
                                // SeparaUnidade that are not weighed. Weighed items and quantities
                                // of 1 or less are sold as one line.
                                if (prod.produto.QtdeVenda > 1 && prod.produto.SeparaUnidade && !prod.produto.Pesavel)
                                {
                                    // Nessa parte eu quebro quando é unitário em varios itens.
                                    #region Quebra unitário
                                    var Unitario = Math.Floor(qtdeVenda);
                                    var intUnitario = Unitario.ToInt32();
                                    decimal dcmFraction = 0;
                                    // Each whole unit becomes its own line with quantity 1, and
                                    // result keeps only the outcome of the latest call. Split
                                    // lines are always sold with embInterna false, whatever the
                                    // caller passed. Example: 3.4 gives three lines of 1 and then
                                    // one line of 0.4.
                                    for (int i = 0; i < intUnitario; i++)
                                    {
                                        prod.produto.QtdeVenda = 1;
                                        result = VendeItem(prodTaxa, ref prod, false);
                                    }
                                    // The remainder after the whole units, 0.4 in the 3.4 example.
                                    // It becomes a final line only when it is above zero, so a
                                    // whole quantity such as 3 adds no empty line.
                                    dcmFraction = qtdeVenda - intUnitario;
                                    if (dcmFraction > 0)
                                    {
                                        prod.produto.QtdeVenda = dcmFraction;
                                        result = VendeItem(prodTaxa, ref prod, false);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // Aqui é realizado a venda do produto. Se não for unitário o item vai inteiro sem ser individual.
                                    result = this.VendeItem(prodTaxa, ref prod, EmbInterna);
                                }
                            }
                            else
                            {
                                // On the reduced keyboard the display is reset to the
                                // start-of-sale state before the on-screen message about a
                                // fractioned package.
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                }
                                bsPdv.ExibirTelaMsg(new List<string> { "Não é possível fracionar embalagem" });
                            }
                        }
                        else
                        {
                            // Product not found: the reduced keyboard display shows the barcode
                            // and a fixed text, while the screen message shows the barcode (or
                            // "null") and the reason from the search.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto(CodBarra.ToString(), "Produto nao encontrado.");
                            }
                            bsPdv.ExibirTelaMsg(new List<string> { CodBarra ?? "null", p.UltimaMensagem });
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                            }
                            // In failure recovery an item that can no longer be found is
                            // cancelled, using the stored item number and the current line count,
                            // so the replay can go on without it.
                            if (RecuperacaoFalha)
                                CancelarItemSistema(bsPdv.VendaPdv.idCFItem, bsPdv.VendaPdv.listaProd.Count, false, false);
                        }
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(new List<string> { "Venda já totalizada." });
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("O Caixa esta fechado.");
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { "O Caixa está fechado." });
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                    }
                }
                // Clears the per-item inputs on every non-recovery path, whether the sale worked
                // or not, so the next scan does not inherit a package id, package barcode or
                // observation. The package loop in VendeItem depends on this and sets these fields
                // again before each component.
                if (!RecuperacaoFalha)
                {
                    idEmbalagem = 0;
                    CodBarraEmbalagem = "";
                    ObservacaoItem = "";
                }
                // With an active promotion card the discount is applied once, after the whole
                // call. It targets the entry at the end of listaProd at that moment, so after a
                // unit split only the last line added gets it here.
                if (result)
                {
                    if (bsPdv.VendaPdv.cartaoPromocaoAtivo)
                    {
                        // The discount is applied by DescontoItemSistema to the entry at index
                        // listaProd.Count - 1, with an empty second argument and true as the
                        // third.
                        this.DescontoItemSistema(bsPdv.VendaPdv.listaProd.Count - 1, "", true);
                    }
                }
                return result;
            }
            catch
            {
                // Any exception ends with a generic message and false. The state reset above is
                // skipped on this path.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro na Venda." });
                return false;
            }
        }

        /// <summary>
        /// Validates the product, collects any extra data it requires, and then records it. A
        /// package is sold as its components through recursive VendeProdutoPDV calls; any other
        /// product is recorded through VendeItemInterpretador. produto is passed by ref, so the
        /// serial number, prescription, imported flag and assembly id set here stay on the caller's
        /// object. It returns false on every cancelled prompt or refusal.
        /// </summary>
        private bool VendeItem(bool prodTaxa, ref Produto produto, bool embInterna)
        {
            bool result = false;
            string codProdInativo = "";
            try
            {
                // An imported line with a total value but no unit price gets its unit price from
                // the total, e.g. VlrProduto 10.00 and Qtde 4 give 2.50. The Qtde check avoids a
                // division by zero, and any error in this step is ignored so the sale still
                // continues.
                if (ProdImportado && produto.produto.VlrPrecoVenda == 0 && VlrProduto > 0)
                {
                    try
                    {
                        if (Qtde > 0)
                            produto.produto.VlrPrecoVenda = VlrProduto / Qtde;
                    }
                    catch { }
                }
                // FNC.AnalisaProduto decides whether the product can be sold with the current
                // value and quantity flags. When it refuses, only the reduced keyboard display is
                // restored and the method returns false.
                if (FNC.AnalisaProduto(ref produto.produto, CodBarra, VlrProduto, ProdImportado, QtdeInfo, VendePeloTotal, false, Qtde))
                {
                    // The informed total is used only for this item, so it is cleared once the
                    // product is accepted and cannot affect the next scan.
                    VlrProduto = 0;

                    // The service fee applies only while a comanda is open; without one it is set
                    // to zero for this line.
                    if (CodcomandaAtual == 0)
                        produto.produto.VlrTaxaServico = 0;

                    // A blank barcode after analysis is rejected with "Código de barras inválido."
                    // and result stays false.
                    if (produto.produto.CodBarra.Trim() != "")
                    {
                        string descricaoAdicional = null;
                        //proudo vendido por numero de serie
                        if (produto.produto.PedeNrSerie)
                        {
                            // A serial-number product also turns QtdeInfo on. A serial already
                            // placed in NrSerie is used as it is; only an empty or null one leads
                            // to a prompt.
                            this.FormataProdutoPedeString(ref descricaoAdicional, produto.produto, null, true);
                            QtdeInfo = true;
                            if (NrSerie == "" || NrSerie == null)
                            {
                                produto.NrSerie = "";
                                string numeroSerie = "";
                                bool retorno = false;
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto(Enumerados.TipoOperacaoDisplay.NumeroSerie);
                                }
                                // Cancelling the prompt stops the sale of this item. On the
                                // reduced keyboard the display is redrawn with the last line
                                // already sold, or reset when the sale has no lines yet.
                                retorno = bsPdv.PedeString("Nr. de série", ref numeroSerie, true, "", "", true);
                                if (retorno == false)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        if (bsPdv.VendaPdv.listaProd.Count == 0)
                                        {
                                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                        }
                                        else
                                        {
                                            // Line total of the last sold item, rounded to 2
                                            // decimals with the system rule. For example, 2 ×
                                            // 1.333 = 2.666 shows as 2.66 under Trunca and as 2.67
                                            // otherwise.
                                            var valorTotalBrutoVendaAnterior = (bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.QtdeVenda * bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrPrecoVenda).ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);
                                            bsPdv.TECBLO.LimpaDisplay();
                                            bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.Descricao, bsPdv.VendaPdv.vendaCf.vlr_subtotal, valorTotalBrutoVendaAnterior);
                                        }
                                    }
                                    return false;
                                }
                                else
                                {
                                    produto.NrSerie = numeroSerie;
                                }
                            }
                            else
                            {
                                produto.NrSerie = NrSerie;
                            }
                        }

                        //prouto vendido com nr de receita para produtos restritos
                        if (produto.produto.PedeReceita)
                        {
                            // Prescription products follow the same pattern as serial numbers: a
                            // value already in Receita is used, otherwise the operator is
                            // prompted, and cancelling ends the item with false.
                            this.FormataProdutoPedeString(ref descricaoAdicional, produto.produto, null, true);
                            if (Receita == "" || Receita == null)
                            {
                                produto.NrReceita = "";
                                string nrReceita = "";
                                bool retorno = false;
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirTexto(Enumerados.TipoOperacaoDisplay.NumeroReceita);
                                }
                                retorno = bsPdv.PedeString("Nr. da receita", ref nrReceita, true, "", "", true);
                                if (retorno == false)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        if (bsPdv.VendaPdv.listaProd.Count == 0)
                                        {
                                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                        }
                                        else
                                        {
                                            var valorTotalBrutoVendaAnterior = (bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.QtdeVenda * bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrBruto).ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);
                                            bsPdv.TECBLO.LimparLinha(1);
                                            bsPdv.TECBLO.LimparLinha(2);
                                            bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.Descricao, bsPdv.VendaPdv.vendaCf.vlr_subtotal, valorTotalBrutoVendaAnterior);
                                        }
                                    }
                                    return false;
                                }
                                else
                                {
                                    produto.NrReceita = nrReceita.ToString();
                                }
                            }
                            else
                            {
                                produto.NrReceita = Receita;
                            }
                        }

                        //pede o cliente se o produto obrigar o cliente na receita
                        if (produto.produto.PedeCliente && ((cadClienteVenda.Nome == "" || cadClienteVenda.Nome == null) || cadClienteVenda.Nome.ToUpper() == "CONSUMIDOR"))
                        {
                            // Runs when the product needs an identified client and the sale has
                            // none, either an empty name or the generic "CONSUMIDOR" name. The
                            // client is requested through a form, or through FNC.PedeCli on the
                            // reduced keyboard.
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Produto exige identificação do cliente.", true), FNC.ReduzTexto("Pressione <ESC> para continuar.", false));
                            }
                            bsPdv.ExibirTelaMsg(new List<string> { "Produto exige identificação do cliente." + Environment.NewLine + "Favor identificar." });
                            if (!bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                if (!FNC.PedeFrmCliente()) { }
                            }
                            else
                            {
                                FNC.PedeCli();
                            }

                            // A name still equal to "CONSUMIDOR" after the prompt does not count
                            // as an identified client. The sale's client is replaced with an empty
                            // CadCliente record.
                            if (cadClienteVenda.Nome.ToUpper() == "CONSUMIDOR")
                                bsPdv.VendaPdv.cadClienteVenda = new CadCliente();

                            // Without a client name the client shown on screen is cleared and the
                            // item is refused. Otherwise the chosen name is shown on screen.
                            if (cadClienteVenda.Nome == "" || cadClienteVenda.Nome == null)
                            {
                                bsPdv.SetaCliente_UI("");
                                return false;
                            }
                            else
                            {
                                bsPdv.SetaCliente_UI(bsPdv.VendaPdv.cadClienteVenda.Nome);
                            }
                        }

                        produto.Importado = ProdImportado;

                        // Outside recovery, an assembled item takes the assembly id of the current
                        // sale, replacing the one set in VendeProdutoPDV.
                        if (ProdMontado && !RecuperacaoFalha)
                        {
                            produto.IdMontagem = bsPdv.VendaPdv.idMontagem;
                            produto.produto.CodMontagem = produto.IdMontagem;
                        }
                        // Package path. It runs for a product flagged as a package, and also in
                        // recovery for a line that carries a package barcode whose package has not
                        // been checked yet.
                        if (produto.produto.Embalagem || (produto.Prod.CodBarraEmbal.IsNotNullOrEmpty() && RecuperacaoFalha && !verificouEmb))
                        {
                            int idEmbal = 0;
                            // Package ids are numbered only outside recovery. If listaProd already
                            // has a package line, the new id is the last package line's id + 1
                            // (last id 2 gives 3). idEmbPai also moves up by one, except for a
                            // package nested inside another one, which keeps its parent. The first
                            // package of a sale gets 1 for both.
                            if (!RecuperacaoFalha)
                            {
                                if (listaProd.FindLast(p => p.IdEmbalagem > 0) != null)
                                {
                                    idEmbPai = embInterna == true ? idEmbPai : idEmbPai + 1;
                                    idEmbal = listaProd.FindLast(p => p.IdEmbalagem > 0).IdEmbalagem + 1;
                                }
                                else
                                {
                                    idEmbal = 1;
                                    idEmbPai = 1;
                                }
                            }
                            // Components are normally read by the package's product id. In
                            // recovery they are read by joining the package barcode to its
                            // product, since the line being replayed carries that barcode.
                            string sDs = "select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem WHERE ID_PRODUTO =" + produto.produto.IdProduto.ToString();
                            if (RecuperacaoFalha) sDs = "select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem e inner join cad_produto_codbarra c on e.id_produto = c.id_produto  where c.cod_barra = '" + EscapaSql(produto.Prod.CodBarraEmbal) + "'";

                            try
                            {
                                DataSet ds = bsPdv.dbLocal.GetDataSet(sDs);
                                if (ds.Tables[0].Rows.Count != 0)
                                {
                                    // The component check runs only while verificouEmb is false.
                                    // It stops the sale when VerificaProdInativoEmbalagem reports
                                    // a component missing from the product and tax join, at any
                                    // nesting level.
                                    if (!verificouEmb)
                                    {
                                        if (VerificaProdInativoEmbalagem(ds, RecuperacaoFalha ? produto.Prod.CodBarraEmbal : produto.produto.CodBarra, out codProdInativo))
                                        {
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.LimpaDisplay();
                                                // A code of "0" comes from an internal package
                                                // without components. It suppresses the "not found"
                                                // messages, but the item is still refused.
                                                if (codProdInativo != "0")
                                                {
                                                    bsPdv.TECBLO.ExibirTexto(codProdInativo, 1, 0);
                                                    bsPdv.TECBLO.ExibirTexto("Item da embalagem não encontrado.", 2, 0); 
                                                }
                                            }
                                            if(codProdInativo != "0")
                                            // validação para caso o cod de barra da embalagem for inexistente no banco
                                            bsPdv.ExibirTelaMsg(new List<string> { codProdInativo + "\nItem da embalagem não encontrado." });
                                            if (bsPdv.Pdv.UsaTecladoReduzido)
                                            {
                                                bsPdv.TECBLO.LimpaDisplay();
                                                bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                            }
                                            return false;
                                        }
                                    }
                                    // Set before the components are sold, so nested
                                    // VendeProdutoPDV calls for inner packages skip a check that
                                    // the recursive validation has already covered.
                                    verificouEmb = true;
                                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                    {
                                        CodBarra = ds.GetRowCell<string>(i, "COD_BARRA_ITEM");
                                        // Component quantity is the quantity per package times the
                                        // number of packages sold, e.g. QTDE 6 with 2 packages
                                        // gives 12. The fields set here are the state
                                        // VendeProdutoPDV reads, and they overwrite the package's
                                        // own CodBarra and Qtde.
                                        Qtde = ds.GetRowCell<decimal>(i, "QTDE") * produto.produto.QtdeVenda;
                                        CodBarraEmbalagem = RecuperacaoFalha ? produto.produto.CodBarraEmbal : produto.produto.CodBarra;
                                        idEmbalagem = RecuperacaoFalha ? idEmbalagem : idEmbal;
                                        VlrProduto = 0;
                                        // Each component is sold recursively with comanda false
                                        // and EmbInterna true, so a component that is itself a
                                        // package keeps the current parent id.
                                        if (!this.VendeProdutoPDV(prodTaxa, false, true))
                                        {
                                            // On failure, the first active line with this package
                                            // id is found. The lines already sold for the package
                                            // are cancelled only if this was not the first
                                            // component and such a line exists.
                                            int indexProd = bsPdv.VendaPdv.listaProd != null && bsPdv.VendaPdv.listaProd.Count > 0 ? bsPdv.VendaPdv.listaProd.FindIndex(p => !p.Inativo && p.IdEmbalagem == idEmbal): -1;
                                            // verifica se não é a primeira venda da embalagem (nunca bipa a embalagem errada!!!)
                                            if (i > 0 && indexProd != -1)
                                            {
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.LimpaDisplay();
                                                    bsPdv.TECBLO.ExibirTexto("Erro ao vender um item da embalagem.\nTodos os itens já vendidos da embalagem serão cancelados.");
                                                }
                                                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao vender um item da embalagem.\nTodos os itens já vendidos da embalagem serão cancelados."});
                                                CancelarEmbalagemSistema(indexProd,"Erro ao vender item da embalagem");
                                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                                {
                                                    bsPdv.TECBLO.LimpaDisplay();
                                                    bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                                }
                                            }
                                            // The first failing component ends the loop with
                                            // false, and the remaining components are not sold.
                                            result = false;
                                            break;
                                        }
                                        else
                                        {
                                            result = true;
                                            // In recovery the loop stops after the first component
                                            // that sells.
                                            if (RecuperacaoFalha)
                                            {
                                                break;
                                            }
                                            // When a salesperson is required and none is set yet,
                                            // the loop stops after the first component that sells.
                                            if (bsPdv.Parametros.SolicitaVendedor && bsPdv.VendaPdv.Vendedor == null)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else {
                                    // A package with no component rows is refused with a message,
                                    // and result stays false.
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.ExibirTexto("Embalagem não possui itens.");
                                    }
                                    bsPdv.ExibirTelaMsg(new List<string> { "Embalagem não possui itens." });
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                                    }
                                }
                            }
                            catch (Exception vendaEmbalagem)
                            {
                                // Errors while loading or selling components are logged and shown.
                                // The method then returns whatever result the loop had reached.
                                bsPdv.GravarErroExibirTela(vendaEmbalagem, true);
                            }
                        }
                        else
                        {
                            // aqui a venda é realmente do item por isso ele é pego e vai para as tags da venda.
                            if (VendeItemInterpretador(prodTaxa, produto))
                            {
                                // The item was recorded by VendeItemInterpretador. Outside
                                // recovery, the reduced keyboard shows the description, the sale
                                // subtotal and this line's total.
                                if (bsPdv.Pdv.UsaTecladoReduzido && !bsPdv.VendaPdv.RecuperacaoFalha)
                                {
                                    decimal vlrUnit = produto.produto.VlrPrecoVenda;
                                    // The line total is quantity × unit price, rounded to 2
                                    // decimals with the same system rule as the other display
                                    // totals.
                                    vlrUnit = (produto.produto.QtdeVenda * produto.produto.VlrPrecoVenda).ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);

                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.ExibirProduto(produto.produto.Descricao, bsPdv.VendaPdv.vendaCf.vlr_subtotal, vlrUnit);
                                }
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the barcode is blank after FNC.AnalisaProduto accepts the
                        // product.
                        bsPdv.ExibirTelaMsg(new List<string> { "Código de barras inválido." });
                    }
                }
                else
                {
                    // FNC.AnalisaProduto refused the product: only the reduced keyboard display is
                    // restored, and the method returns false.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        if (bsPdv.VendaPdv.listaProd.Count == 0)
                        {
                            bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);
                        }
                        else
                        {
                            var valorTotalBrutoVendaAnterior = (bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.QtdeVenda * bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.VlrBruto).ToDecimal(2, bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Trunca ? RoundingRule.Truncate : RoundingRule.AwayFromZero);
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirProduto(bsPdv.VendaPdv.listaProd[bsPdv.VendaPdv.listaProd.Count - 1].produto.Descricao, bsPdv.VendaPdv.vendaCf.vlr_subtotal, valorTotalBrutoVendaAnterior);
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // An unexpected error shows a generic message and returns result as it was at that
                // point, which can be true if a package component had already sold.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro na venda do Item." });
                return result;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value gives an empty string.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Looks for inner packages among the component barcodes in lista. Each one found is
        /// checked with VerificaProdInativoEmbalagem, which calls back into this method for deeper
        /// levels. Returns true as soon as a nested check reports a missing component.
        /// </summary>
        private static bool VerificaProdInativoEmbInterna(DataSet dsEmb, List<string> lista, string codbarra, out string codProdInativo)
        {
            DataTable dt = new DataTable();
            codProdInativo = "";
            try
            {
                foreach (var item in lista)
                {
                    // A component counts as an internal package when its product's embalagem
                    // column is "1". Components whose barcode matches no product, or that are not
                    // packages, are skipped.
                    string sQuery = "select embalagem from cad_produto c where c.id_produto =  (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + EscapaSql(item) + "')";
                    DataTable dt2 = bsPdv.dbLocal.GetDataTable(sQuery);
                    // -----------------------------1------- verifica se é embalagem interna
                    if (dt2.Rows.Count > 0 && dt2.Rows[0]["embalagem"].ToString() == "1")
                    {
                        // pega os codigos de barras dos itens da embalagem interna
                        string sQuery2 = "select e.cod_barra_item from cad_produto p Right join cad_produto_embalagem e on e.id_produto_item = p.id_produto where e.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + EscapaSql(item) + "')";

                        // The right join lists the inner package's component rows even when the
                        // component product is missing from cad_produto. Only the row count is
                        // used here.
                        dt = bsPdv.dbLocal.GetDataTable(sQuery2);
                        // -----------------------------2------
                        if (dt.Rows.Count > 0)
                        {
                            // The inner package's components are loaded by its barcode, in the
                            // same shape as the outer check, and validated recursively with that
                            // barcode.
                            DataSet ds = bsPdv.dbLocal.GetDataSet("select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem e inner join cad_produto_codbarra c on e.id_produto = c.id_produto where c.cod_barra = '" + EscapaSql(item) + "'");
                            if (VerificaProdInativoEmbalagem(ds, item, out codProdInativo))
                                return true;
                        }
                        else
                        {
                            // An internal package with no components stops the scan at once with
                            // the code "0" and false. Barcodes later in the list are not checked.
                            codProdInativo = "0";
                            return false;
                        }
                    }
                }
            }
            catch { }
            // Any database or conversion error makes the check return false, with codProdInativo
            // holding whatever it held at that point.
            return false;
        }

        /// <summary>
        /// Compares the package's components in dsEmb with the components that the product and tax
        /// join returns for barcode codbarra. Returns true when one is missing or the counts
        /// differ, and puts the missing barcode in codProdInativo when it has one.
        /// </summary>
        private static bool VerificaProdInativoEmbalagem(DataSet dsEmb, string codbarra, out string codProdInativo) // validar a embalagem
        {
            bool result = false;
            codProdInativo = "";
            try
            {
                // The inner joins keep only components that exist in cad_produto and have a row in
                // cad_produto_tributacao. A component without either one is left out of dt.
                string sQuery = "select e.cod_barra_item from cad_produto p inner join cad_produto_tributacao t on t.id_produto = p.id_produto inner join cad_produto_embalagem e on e.id_produto_item = p.id_produto where e.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + EscapaSql(codbarra) + "')";
                DataTable dt = bsPdv.dbLocal.GetDataTable(sQuery);
                DataTable dtItemEmb = dsEmb.Tables[0];
                // Barcodes that passed the joins are compared with the barcodes listed for the
                // package, as exact, case-sensitive strings.
                List<string> lstItensOriginaisEmb = dt.AsEnumerable().Select(row => row["cod_barra_item"].ToString()).ToList();
                List<string> lstItensBancoEmb = dtItemEmb.AsEnumerable().Select(row => row["cod_barra_item"].ToString()).ToList();

                // Only the first listed barcode not found among the joined ones is reported.
                foreach (var item in lstItensBancoEmb)
                {
                    if (lstItensOriginaisEmb.FindIndex(x => x.Equals(item)) == -1)
                    {
                        codProdInativo = item;
                        result = true;
                        break;
                    }
                }
                // valida se existe alguma diferença com a quantidade de itens - inseridos / banco 
                if (dtItemEmb.Rows.Count != dt.Rows.Count)
                    result = true;
                else
                    if (VerificaProdInativoEmbInterna(dsEmb, lstItensOriginaisEmb, codbarra, out codProdInativo))
                    {
                      // Reached only when both lists have the same number of rows. The nested
                      // check reassigns codProdInativo, including to "" or "0", while result stays
                      // true if the loop above had set it.
                      result = true;
                    }
            }
            catch { }

            // Summary: true when a component is missing, when the row counts differ, or when an
            // inner package fails its own check. Any exception is ignored and returns the value
            // reached so far.
            return result;
        }

        /// <summary>
        /// Verifica se itens do pedido estão inativos
        /// </summary>
        /// <returns></returns>
        public static bool VerificaProdInativoPedido(DataTable dsPedido)
        {
            // Returns true at the first barcode of the order that fails, after showing a message
            // for it. Returns false when every barcode passes or when an exception stops the scan.
            bool result = false;
            string codProdInativo = "";
            try
            {
                // Every CODBARRA value of the order table is collected as text before any query
                // runs.
                List<string> lstItensOriginaisEmb = new List<string>();
                for (int i = 0; i < dsPedido.Rows.Count; i++)
                {
                    lstItensOriginaisEmb.Add(dsPedido.Rows[i]["CODBARRA"].ToString());
                }

                foreach (var item in lstItensOriginaisEmb)
                {
                    // A barcode passes only if its product exists and has a tax row. The query
                    // compares with like, so the escaped barcode is used as a pattern.
                    string sQuery = "select * from cad_produto p inner join cad_produto_tributacao t on t.id_produto = p.id_produto where P.id_produto = (select b.id_produto from cad_produto_codbarra b where b.cod_barra like '" + EscapaSql(item) + "')";
                    DataTable dt = bsPdv.dbLocal.GetDataTable(sQuery);
                    // No matching product stops the scan with a "Produto não encontrado." message.
                    if (dt.Rows.Count < 1)
                    {
                        bsPdv.ExibirTelaMsg(new List<string> { item + "\nProduto não encontrado." });
                        result = true;
                        break;
                    }
                    else
                    {
                        // Only products whose EMBALAGEM column is "1" get the package check. Other
                        // products pass as soon as the product query finds them.
                        if (dt.Rows[0]["EMBALAGEM"].ToString().IsNotNullOrEmpty())
                        {
                            if (dt.Rows[0]["EMBALAGEM"].ToString() == "1")
                            {
                                // The package's components are read by the product id from the
                                // same row. A package with no component rows passes here without
                                // further checks.
                                string sDs = "select COD_BARRA_ITEM, QTDE FROM cad_produto_embalagem WHERE ID_PRODUTO =" + dt.Rows[0]["ID_PRODUTO"]?.ToString();
                                DataSet dsEmb = bsPdv.dbLocal.GetDataSet(sDs);
                                if (dsEmb.Tables[0].Rows.Count > 0)
                                {
                                    // The same component validation used during the sale runs
                                    // here, so an order with a missing package component is
                                    // refused before its items are sold.
                                    if (VerificaProdInativoEmbalagem(dsEmb, item, out codProdInativo))
                                    {
                                        bsPdv.ExibirTelaMsg(new List<string> { codProdInativo + "\nItem da embalagem não encontrado." });
                                        result = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            // Any exception in the scan is ignored, and the result reached so far is returned.
            return result;
        }
        #endregion
    }
}
