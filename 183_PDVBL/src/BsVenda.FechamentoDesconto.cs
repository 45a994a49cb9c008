/*
 * Cancels an open sale (the special closing) and applies discounts to single items or to the whole
 * coupon. These operations keep three things in step: the in-memory sale in bsPdv.VendaPdv, the
 * fiscal printer (ECF) when one is used, and the local PDV_VENDA_CF tables. FechamentoEspecial
 * cancels or deletes the open coupon and releases its tabs. DescontoItem checks the item and the
 * operator's permission, then hands off to DescontoItemSistema, which asks for the discount, sends
 * it to the printer when one is used and commits it through AtualizaItemVenda. DescontoCupom adds
 * a subtotal discount to the sale's Valores, and GravaVendaCf writes the sale header, inserting it
 * on opening and updating it afterwards, while valorDesc and valorDescPer are shared by the item
 * and coupon discount paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Windows;
using Draberix.Framework.IO;
using Draberix.Automacao.ECF;
using PDV.BL.Enumerados;
using PDV.BL;
using PDV.DL;
using PDV.DL.Tabelas;
using Draberix.Framework.Log;

namespace PDV.BL
{
    public partial class BsVenda
    {

        /// <summary>
        /// Returns true when the open coupon was cancelled. With no coupon open, it returns whether
        /// the operator confirmed. Every cancellation branch sets the same flags: cancelado = 1, an
        /// emptied product list and ok = true.
        /// </summary>
        public static bool FechamentoEspecial(bool verificarPermissao)
        {
            var ok = false;
            // seClear drives the retry loop below. It becomes true only when the operator asks to
            // try the cancellation again after the COO check fails.
            var seClear = false;
            // When true, retornoCorrige skips the COO comparison and sends the flow to the plain
            // database cancellation. Only the DRGEN driver sets it.
            bool retornoCorrige = false;
            try
            {
                // FA is the confirmation. It is true when the operator agrees to abort the tab
                // closing or passes the permission screen. It is also true when verificarPermissao
                // is false and no tab question applies.
                bool FA = false;
                if (Status.EmProcessoVenda && bsPdv.VendaPdv.CodComanda.Any() && !bsPdv.Pdv.UsaEcf)
                    FA = bsPdv.ExibirTelaPergunta("Fechamento especial", "Deseja abortar o fechamento da comanda?", false);
                else
                    FA = !verificarPermissao || bsPdv.ExibirTelaPermissaoOperador("Fechamento especial", TipoAcessoOperador.permite_canc_especial, true, true);

                // Without an open coupon nothing is cancelled, and the method returns the
                // confirmation FA as its result.
                if (bsPdv.VendaPdv.CupomFAberto && FA)
                {
                    // The newest PDV_VENDA_CF id is taken as the coupon to cancel. It is read
                    // once, before the loop, so every retry works on the same row.
                    DataTable dtUlTOrdem = bsPdv.dbLocal.GetDataTable("SELECT MAX(ID_PDV_VENDA_CF) FROM PDV_VENDA_CF");

                    var id_pdv_venda = dtUlTOrdem.Rows[0]["MAX"].ToString().ToInt32();

                    do
                    {
                        if (bsPdv.Pdv.UsaEcf)
                        {

                            var retorno = new RetornoIF();
                            // Only status code 264 lets the printer cancellation go on. Any other
                            // code just shows and logs the printer's message without setting ok.
                            retorno = bsPdv.ECFBLO.It_ecf.RetornaStatus(19);
                            if (retorno.Retorno.Codigo == 264)
                            {
                                // When VerificaCOOVenda returns false, the coupon is cancelled on
                                // the printer only. The database row is not touched, yet ok is
                                // still set to true.
                                if (FNC.VerificaCOOVenda())
                                {
                                    // In this file a printer return code of 0 is handled as the
                                    // failure path (errors logged and shown) and 1 as success. The
                                    // discount methods below follow the same rule.
                                    retorno = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                                    if (retorno.Retorno.Codigo == 0)
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgECF();
                                        }

                                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal", retorno.Erros);
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                                        // For the DRGEN driver, error 262 from the cancel sets
                                        // retornoCorrige. A later successful COO read clears it
                                        // again.
                                        if (bsPdv.Pdv.ItEcf == "DRGEN") retornoCorrige = retorno.Erros[0].Codigo == 262;
                                        var coocurrent = 0;
                                        // After a failed cancel, the printer's current COO is
                                        // compared with the COO stored for the newest coupon row.
                                        // If the printer counter has advanced past it, the
                                        // database row is cancelled to match.
                                        var retornoCo = bsPdv.ECFBLO.It_ecf.LeCooAtual(out coocurrent);
                                        if (bsPdv.Pdv.ItEcf == "DRGEN" && retornoCo.Erros.Count == 0) retornoCorrige = false;

                                        if (coocurrent != 0 && !retornoCorrige && retornoCo.Erros.Count == 0)
                                        {
                                            // Example: stored COO 120 with printer COO 121 leads
                                            // to the database cancellation. Printer COO 120 leads
                                            // to the retry question instead.
                                            DataTable dt2 = bsPdv.dbLocal.GetDataTable(" SELECT COO AS COO FROM PDV_VENDA_CF WHERE ID_PDV_VENDA_CF = (SELECT MAX(ID_PDV_VENDA_CF) FROM PDV_VENDA_CF)");
                                            var cooantt = dt2.Rows[0]["COO"].ToString().ToInt32();
                                            if (coocurrent > cooantt)
                                            {
                                                if (CancelaCupomBanco(id_pdv_venda))
                                                {
                                                    bsPdv.VendaPdv.cancelado = 1;
                                                    bsPdv.VendaPdv.GravaArquivoVenda();
                                                    bsPdv.VendaPdv.listaProd = new List<Produto>();
                                                    ok = true;
                                                }

                                                // TEF payments are reversed only when some payment
                                                // form carries a TEF transaction. This runs even
                                                // when CancelaCupomBanco returned false.
                                                if (bsPdv.Pdv.UsaTef)
                                                {
                                                    if (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1)
                                                    {
                                                        FNC.EstornarTransTef();
                                                    }
                                                }

                                                seClear = false;
                                            }
                                            else
                                            {
                                                // Answering yes keeps seClear true and repeats the
                                                // whole printer sequence for the same id. Answering
                                                // no cancels the row in the database anyway.
                                                seClear = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro no Fechamento Especial" + Environment.NewLine + "Deseja tentar novamente?", false);
                                                if (!seClear)
                                                {
                                                    if (CancelaCupomBanco(id_pdv_venda))
                                                    {
                                                        bsPdv.VendaPdv.cancelado = 1;
                                                        bsPdv.VendaPdv.GravaArquivoVenda();
                                                        bsPdv.VendaPdv.listaProd = new List<Produto>();

                                                        ok = true;
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Reached when the COO could not be read, was zero or
                                            // retornoCorrige is set. The database row is cancelled
                                            // without the COO comparison.
                                            if (CancelaCupomBanco(id_pdv_venda))
                                            {
                                                bsPdv.VendaPdv.cancelado = 1;
                                                bsPdv.VendaPdv.GravaArquivoVenda();
                                                bsPdv.VendaPdv.listaProd = new List<Produto>();

                                                ok = true;
                                                seClear = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // After a successful printer cancel, a sale still lacking
                                        // COO or CCF reads both from the printer. If both are
                                        // positive, the header is updated through
                                        // GravaVendaCf(false) so the cancelled row carries them.
                                        if (!(bsPdv.VendaPdv.coo > 0 && bsPdv.VendaPdv.ccf > 0))
                                        {
                                            var retornoCo = bsPdv.ECFBLO.It_ecf.RetornaCcfCoo(out int ccf, out int coo);
                                            bsPdv.VendaPdv.coo = coo;
                                            bsPdv.VendaPdv.ccf = ccf;
                                            if (coo > 0 && ccf > 0)
                                            {
                                                bsPdv.VendaPdv.GravaVendaCf(false);
                                            }
                                            // Code 0 from RetornaCcfCoo is the failure case. It is
                                            // only logged and the cancellation continues.
                                            if (retornoCo.Retorno.Codigo == 0)
                                            {
                                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaCcfCoo", retornoCo.Erros);
                                            }
                                        }

                                        if (CancelaCupomBanco(id_pdv_venda))
                                        {
                                            bsPdv.VendaPdv.cancelado = 1;
                                            bsPdv.VendaPdv.GravaArquivoVenda();
                                            bsPdv.VendaPdv.listaProd = new List<Produto>();

                                            ok = true;
                                            seClear = false;
                                        }

                                        if (bsPdv.Pdv.UsaTef)
                                        {
                                            if (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1)
                                            {
                                                FNC.EstornarTransTef();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "A venda não pode ser cancelada no sistema diferença de COO entre ECF e banco de dados" });
                                    FNC.GravaLogInfo(" A função Fechamento Especial retornou erro: A venda não pode ser cancelada no sistema diferença de COO entre ECF e banco de dados");

                                    retorno = bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal();
                                    if (retorno.Retorno.Codigo == 0)
                                    {
                                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal", retorno.Erros);
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
                                    }
                                    // The list is cleared and ok set even though this branch
                                    // changes no database row.
                                    bsPdv.VendaPdv.listaProd = new List<Produto>();

                                    ok = true;
                                    seClear = false;
                                }
                            }
                            else
                            {
                                // ok is not set here, so this attempt counts as not cancelled.
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string>() { retorno.Retorno.Mensagem.ToString() });
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomFiscal, " + retorno.Retorno.Mensagem.ToString());
                            }

                        }
                        else
                        {
                            // On a terminal without a printer, a sale in progress with tab codes
                            // has its coupon row deleted via ExcluiCupomBanco, and no sale file is
                            // written. Any other sale is marked cancelled and written with
                            // GravaArquivoVenda.
                            if (bsPdv.VendaPdv.CodComanda.Any() && Status.EmProcessoVenda)
                            {
                                if (ExcluiCupomBanco(id_pdv_venda))
                                {
                                    bsPdv.VendaPdv.cancelado = 1;
                                    bsPdv.VendaPdv.listaProd = new List<Produto>();

                                    ok = true;
                                    seClear = false;
                                }

                            }
                            else
                            {
                                if (CancelaCupomBanco(id_pdv_venda))
                                {
                                    bsPdv.VendaPdv.cancelado = 1;
                                    bsPdv.VendaPdv.GravaArquivoVenda();
                                    bsPdv.VendaPdv.listaProd = new List<Produto>();

                                    ok = true;
                                    seClear = false;
                                }
                            }
                        }
                    } while (seClear);
                }
                else
                    ok = FA;

                // Once confirmed, tabs are released whether or not the cancellation above succeeded. Tabs with
                // STATUS 3 are left untouched. Single quotes are doubled so a code containing one
                // stays a single SQL literal. A failure here is only logged and does not change
                // ok.
                if (FA && bsPdv.VendaPdv.CupomFAberto && bsPdv.VendaPdv.CodComanda.Count > 0)
                {
                    try
                    {
                        for (var i = 0; i < bsPdv.VendaPdv.CodComanda.Count; i++)
                        {
                            var codComanda = Convert.ToString(bsPdv.VendaPdv.CodComanda[i]) ?? string.Empty;
                            var xsql = string.Format("update CMTCOMANDAS set STATUS = 1, HABILITADO = 'S' where STATUS <> 3 and CODCOMANDA = '{0}'", codComanda.Replace("'", "''"));
                            bsPdv.dbLegacy.ExecuteNonQuery(xsql);
                        }
                    }
                    catch (Exception e)
                    {
                        FNC.GravaLogInfo("ERRO ao tentar alterar status da comanda devido exceção :" + e.Message);
                    }
                }

                // Screen clean-up runs only on success. A refused or failed cancellation leaves
                // the sale displayed.
                if (ok)
                    bsPdv.LimpaGridHoraOperVenda();
            }
            catch
            {
                // The method then returns the ok reached so far. An exception after a successful
                // cancellation therefore still returns true.
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao salvar cancelamento de cupom no sistema." });
            }

            return ok;
        }

        /// <summary>
        /// executa  operção de desconto do item
        /// </summary>
        public bool DescontoItem(int IdxItem, string mensagem)
        {
            // ok starts true, so the three refusals below show a message but still return true.
            // These are a cancelled item, an item already discounted and a service-fee item. Only
            // a refused permission returns false.
            var ok = true;

            try
            {
                if (bsPdv.VendaPdv.listaProd[IdxItem].Inativo)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("ESTE ITEM ESTA CANCELADO", "PRESSIONE <ESC> PARA CONTINUAR");
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { "Este item está cancelado" });
                }
                else if (bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto > 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("ESTE ITEM JA POSSUI DESCONTO", "PRESSIONE <ESC> PARA CONTINUAR");
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { "Este item já possui desconto." });
                }
                else if (bsPdv.VendaPdv.listaProd[IdxItem].prodTaxa)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                    }
                    bsPdv.ExibirTelaMsg(new List<string> { "Item taxa de serviço não permite desconto." });
                }
                else
                {
                    // The permission screen is skipped only when DescontoSenha is 0 and the
                    // operator's PermiteDescontoItem is 1. In every other case
                    // ExibirTelaPermissaoOperador3 decides ok.
                    if (bsPdv.Parametros.DescontoSenha == 0)
                    {
                        if (bsPdv.OperadorCaixa.PermiteDescontoItem == 1)
                        {

                        }
                        else
                        {
                            ok = bsPdv.ExibirTelaPermissaoOperador3(IdxItem, "Desconto no item.", TipoAcessoOperador.permite_desconto_item, true, mensagem, true);
                        }
                    }
                    else
                    {
                        ok = bsPdv.ExibirTelaPermissaoOperador3(IdxItem, "Desconto no item.", TipoAcessoOperador.permite_desconto_item, true, mensagem, true);
                    }

                    if (ok)
                    {
                        // DescontoItemSistema returns nothing. A true result therefore means
                        // permission was granted, not that a discount was applied.
                        DescontoItemSistema(IdxItem, mensagem, false);

                    }
                    else
                    {
                        // A refused permission clears both discount fields of the item.
                        bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = 0;
                        bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception clears the item's discount and goes to TratarErro before the
                // message is shown.
                bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = 0;
                bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = 0;
                FNC.TratarErro(ex);
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao salvar desconto do item no sistema." });
            }

            return ok;
        }
        /// <summary>
        /// Asks for the item discount and sends it to the printer when one is used. On the printer
        /// path, the item is stored only when the printer returns 1 and AtualizaItemVenda accepts a
        /// copy carrying the new values. Exceptions are only logged, so the caller cannot tell
        /// whether a discount was applied.
        /// </summary>
        public void DescontoItemSistema(int IdxItem, string mensagem, bool cartaoPromocao)
        {
            var ret = new RetornoIF();
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.DescontoTipoPerc);
                }
                // A promotion card skips the type question and always uses a percentage, which
                // ValidarDescontoCartaoPromo checks against the product's PercDescontoPromocao.
                var tipoDesconto = cartaoPromocao ? TipoAplicacao.Percentual : FNC.ExibeTelaPerguntaDesconto();
                if (tipoDesconto != TipoAplicacao.Cancelado)
                {
                    // Percent discounts are asked with 2 decimals and value discounts with 4. The
                    // base is the product's VlrBruto and the ceiling is DescontoMaximoPermitido.
                    var parameters = new ParamPedeDesconto
                    {
                        localAplicacao = LocalAplicacao.Item,
                        mensagem = mensagem,
                        PercDescMaxPermitido = bsPdv.Parametros.DescontoMaximoPermitido,
                        qtdeCasasDecimais = tipoDesconto == TipoAplicacao.Percentual ? 2 : 4,
                        tipoAplicacao = tipoDesconto,
                        vlrTotal = bsPdv.VendaPdv.listaProd[IdxItem].produto.VlrBruto
                    };

                    if (cartaoPromocao)
                    {
                        // valorDesc is the same field DescontoCupom tests for zero. A positive
                        // value left here makes a later DescontoCupom report that the coupon
                        // already has a discount until the field is set back to 0.
                        valorDesc = FNC.ValidarDescontoCartaoPromo(parameters, bsPdv.VendaPdv.listaProd[IdxItem].produto.PercDescontoPromocao);
                        bsPdv.VendaPdv.listaProd[IdxItem].cartao_Promocao = true;
                    }
                    else
                    {
                        valorDesc = FNC.VlrDesconto(parameters);
                        bsPdv.VendaPdv.listaProd[IdxItem].cartao_Promocao = false;
                    }

                    // The amount and percent kept are read back from parameters after the call,
                    // not taken from the returned value.
                    if (valorDesc > 0)
                    {
                        valorDesc = parameters.vlrDescontoAplicado;
                        valorDescPer = parameters.percDescontoAplicado;

                        if (bsPdv.Pdv.UsaEcf)
                        {
                            // The printer numbers items from 1, so list index IdxItem is sent as
                            // IdxItem + 1; for example index 0 is printer item 1.
                            if (tipoDesconto == TipoAplicacao.Percentual)
                                ret = bsPdv.ECFBLO.It_ecf.LancaDescAcresItemCupomFiscal(IdxItem + 1, IAD_IF.DESCONTO_PERC, parameters.percDescontoAplicado);
                            else if (tipoDesconto == TipoAplicacao.Valor)
                                ret = bsPdv.ECFBLO.It_ecf.LancaDescAcresItemCupomFiscal(IdxItem + 1, IAD_IF.DESCONTO_VLR, parameters.vlrDescontoAplicado);

                            // Code 0 clears the item's discount and shows the printer errors. A
                            // code other than 0 or 1 leaves the item untouched.
                            if (ret.Retorno.Codigo == 0)
                            {
                                bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = 0;
                                bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = 0;
                                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LancaDescAcresItemCupomFiscal", ret.Erros);
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.MsgECF();
                                }
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);
                            }
                            else if (ret.Retorno.Codigo == 1)
                            {
                                // The discount is applied to a copy first. The list item receives
                                // it only when AtualizaItemVenda returns true; on false both
                                // fields are set to 0.
                                var itemOrig = new Produto();
                                bsPdv.VendaPdv.listaProd[IdxItem].CopyInstance(itemOrig);
                                itemOrig.VlrDesconto = parameters.vlrDescontoAplicado;
                                itemOrig.PercDesconto = parameters.percDescontoAplicado;
                                if (AtualizaItemVenda(itemOrig))
                                {
                                    bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = parameters.vlrDescontoAplicado;
                                    bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = parameters.percDescontoAplicado;
                                    bsPdv.AtualizaGridVolumeSubtotal(IdxItem, false, true, false);
                                }
                                else
                                {
                                    bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = 0;
                                    bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = 0;
                                }
                            }
                        }
                        else
                        {
                            // Without a printer the same copy-first step is used. A false from
                            // AtualizaItemVenda leaves the item's previous values, and the grid is
                            // refreshed in either case.
                            var itemOrig = new Produto();
                            bsPdv.VendaPdv.listaProd[IdxItem].CopyInstance(itemOrig);
                            itemOrig.VlrDesconto = parameters.vlrDescontoAplicado;
                            itemOrig.PercDesconto = parameters.percDescontoAplicado;
                            if (AtualizaItemVenda(itemOrig))
                            {
                                bsPdv.VendaPdv.listaProd[IdxItem].VlrDesconto = parameters.vlrDescontoAplicado;
                                bsPdv.VendaPdv.listaProd[IdxItem].PercDesconto = parameters.percDescontoAplicado;
                            }
                            bsPdv.AtualizaGridVolumeSubtotal(IdxItem, false, true, false);
                        }
                    }
                }
                else
                {
                    // Cancelling the type question resets the shared valorDesc and valorDescPer.
                    valorDesc = 0;
                    valorDescPer = 0;
                }
            }
            catch (Exception ex)
            {
                // The item keeps whatever values were set before the exception.
                FNC.GravaLogInfo(ex.ToString());
            }
        }
        /// <summary>
        /// Writes valorDesc as VLR_DESCONTO of the row whose NUMERO_ITEM is IdxItem + 1, within the
        /// highest coupon id found in PDV_VENDA_CF_ITEM. Returns true when at least one row
        /// changed, false when none matched or the command threw.
        /// </summary>
        private bool DescontoItemBanco(int IdxItem)
        {
            try
            {
                // decimal.ToString follows the current culture, so a decimal-comma culture would
                // print 12,50 and split the SQL value. The replace turns it into 12.50.
                string strSQL = "UPDATE PDV_VENDA_CF_ITEM SET VLR_DESCONTO = " + valorDesc.ToString().Replace(",", ".") + " WHERE NUMERO_ITEM = " + (IdxItem + 1) + " and id_pdv_venda_cf = (select first 1 id_pdv_venda_cf from pdv_venda_cf_item order by id_pdv_venda_cf DESC)";

                return bsPdv.dbLocal.ExecuteNonQuery(strSQL) > 0;
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao efetuar desconto do item no banco." });
            }
            return false;
        }
        /// <summary>
        /// Applies a value discount to printer item idItem, numbered from 1, at list index idItem -
        /// 1; for example idItem 3 is listaProd[2]. percDesc is only stored on the item, never sent
        /// to the printer. Returns false on code 0 or when AtualizaItemVenda refuses; any other
        /// code returns true with the item unchanged.
        /// </summary>
        public bool DescontoPedidoItemECF(int idItem, decimal vlrDesc, decimal percDesc)
        {

            var ret = new RetornoIF();
            var ok = true;

            ret = bsPdv.ECFBLO.It_ecf.LancaDescAcresItemCupomFiscal(idItem, IAD_IF.DESCONTO_VLR, vlrDesc);
            if (ret.Retorno.Codigo == 0)
            {
                bsPdv.VendaPdv.listaProd[idItem - 1].VlrDesconto = 0;
                bsPdv.VendaPdv.listaProd[idItem - 1].PercDesconto = 0;
                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.LancaDescAcresItemCupomFiscal", ret.Erros);
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgECF();
                }
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);
                ok = false;
            }
            else if (ret.Retorno.Codigo == 1)
            {
                var itemOrig = new Produto();
                bsPdv.VendaPdv.listaProd[idItem - 1].CopyInstance(itemOrig);
                itemOrig.VlrDesconto = vlrDesc;
                itemOrig.PercDesconto = percDesc;
                if (AtualizaItemVenda(itemOrig))
                {
                    bsPdv.VendaPdv.listaProd[idItem - 1].VlrDesconto = vlrDesc;
                    bsPdv.VendaPdv.listaProd[idItem - 1].PercDesconto = percDesc;
                    bsPdv.AtualizaGridVolumeSubtotal(idItem - 1, false, true, false);
                }
                else
                {
                    bsPdv.VendaPdv.listaProd[idItem - 1].VlrDesconto = 0;
                    bsPdv.VendaPdv.listaProd[idItem - 1].PercDesconto = 0;
                    ok = false;
                }
            }
            return ok;
        }

        #region Desconto no subtotal
        /// <summary>
        /// Builds the coupon-level discount request. The base is the amount still due,
        /// Valores.Restante, and decimals follow the same rule as items: 2 for percent, 4 for
        /// value.
        /// </summary>
        public static ParamPedeDesconto CriaParamPedeDesconto(TipoAplicacao tipoAplicacao)
        {
            return new ParamPedeDesconto
            {
                localAplicacao = LocalAplicacao.Cupom,
                mensagem = null,
                PercDescMaxPermitido = bsPdv.Parametros.DescontoMaximoPermitido,
                qtdeCasasDecimais = tipoAplicacao == TipoAplicacao.Percentual ? 2 : 4,
                tipoAplicacao = tipoAplicacao,
                vlrTotal = bsPdv.VendaPdv.Valores.Restante,
            };
        }
        /// <summary>
        /// Manual coupon discount. The Cancelado type and zero value passed on are ignored because
        /// descontoAutomatico is false, so the operator is asked for the type.
        /// </summary>
        public static bool DescontoCupom()
        {
            return DescontoCupom(false, TipoAplicacao.Cancelado, 0);
        }
        /// <summary>
        /// Adds a discount to the whole coupon and returns whether the coupon display should be
        /// updated. With descontoAutomatico, the given type and value go through ValidarDesconto
        /// instead of a prompt. No new discount is accepted while valorDesc is nonzero.
        /// </summary>
        public static bool DescontoCupom(bool descontoAutomatico, TipoAplicacao tipoDescontoAutomatico, decimal valorDescontoAutomatico)
        {
            var AtualizaCupom = true;

            try
            {   
                if (valorDesc == 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.DescontoTipoPerc);
                    }
                    var tipoDesconto = TipoAplicacao.Cancelado;
                    if (descontoAutomatico)
                    {
                        tipoDesconto = tipoDescontoAutomatico;
                    }
                    else
                    {
                        tipoDesconto = FNC.ExibeTelaPerguntaDesconto();
                    }
                    if (tipoDesconto != TipoAplicacao.Cancelado)
                    {

                        var parameters = CriaParamPedeDesconto(tipoDesconto);
                        parameters.mensagem = "";

                        // A value refused by ValidarDesconto zeroes valorDesc and returns false
                        // without any message from this method.
                        if (descontoAutomatico)
                        {
                            if (FNC.ValidarDesconto(parameters, valorDescontoAutomatico))
                            {
                                valorDesc = valorDescontoAutomatico;
                            }
                            else
                            {
                                valorDesc = 0;
                                AtualizaCupom = false;
                            }
                        }
                        else
                        {
                            // A manual amount of 0 skips the block below and still returns true.
                            valorDesc = FNC.VlrDesconto(parameters);
                        }

                        if (valorDesc > 0)
                        {
                            valorDescPer = parameters.percDescontoAplicado;
                            valorDesc = parameters.vlrDescontoAplicado;

                            // The remaining subtotal must leave at least 0.01 per line, and
                            // cancelled lines count too since listaProd.Count is used. Example:
                            // subtotal 10.00 over 4 lines allows 9.96, since (10.00 - 9.96) / 4 =
                            // 0.01, but refuses 9.97, which gives 0.0075. An empty list divides by
                            // zero, which the catch turns into false.
                            if (((bsPdv.VendaPdv.vlr_subtotal - valorDesc) / bsPdv.VendaPdv.listaProd.Count) >= 0.01.ToDecimal())
                            {
                                // Both totals are increased rather than replaced, so any amount
                                // they already held is kept.
                                bsPdv.VendaPdv.Valores.Desconto2 += valorDesc;
                                bsPdv.VendaPdv.Valores.Desconto += valorDesc;
                            }
                            else
                            {
                                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Desconto não permitido. Valor rateado do item não pode ser inferior a R$0,01" });
                                valorDesc = 0;
                                valorDescPer = 0;
                                AtualizaCupom = false;
                            }
                        }
                    }
                    else
                    {
                        valorDesc = 0;
                        valorDescPer = 0;
                        AtualizaCupom = false;
                        // When the type is cancelled, keypads other than PCAT show the next amount
                        // due.
                        if (bsPdv.Pdv.UsaTecladoReduzido && bsPdv.Pdv.ItTeclado != "PCAT")
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgPagamentoProximo(bsPdv.VendaPdv.Valores.Restante);
                        }
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Cupom já possui desconto." });
                    AtualizaCupom = false;
                }

                return AtualizaCupom;
            }
            catch (Exception ex)
            {
                // When this runs, valorDesc may already hold the new discount, because the
                // per-line check at 547 comes after it is set.
                FNC.TratarErro(ex);
                FNC.GravaLogInfo("Erro ao aplicar desconto no sub total.");
                return false;
            }
        }
        /// <summary>
        /// Writes valorDesc as VLR_DESCONTO of the PDV_VENDA_CF row with the highest id, using the
        /// same comma-to-dot formatting. Returns true when a row changed.
        /// </summary>
        private static bool DescontoCupomBanco()
        {
            try
            {
                string strSQL = "UPDATE PDV_VENDA_CF SET VLR_DESCONTO = " + valorDesc.ToString().Replace(",", ".") + " WHERE id_pdv_venda_cf = (select first 1 id_pdv_venda_cf from pdv_venda_cf order by id_pdv_venda_cf DESC)";

                return bsPdv.dbLocal.ExecuteNonQuery(strSQL) > 0;
            }
            catch
            {
                bsPdv.ExibirTelaMsg(new List<string> { "Erro ao efetuar desconto do item no banco." });
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Builds a fresh pdv_venda_cf from this sale's fields. With abertura it inserts the record
        /// and keeps the new id in IdPdvVendaCf and IdDbPdv; otherwise it updates the row with
        /// those stored ids. An update therefore needs an earlier insert in the same sale. On
        /// failure the record is serialized to an XML file and message 87 is shown.
        /// </summary>
        public bool GravaVendaCf(bool abertura = false)
        {
            int insertedIdVendaCf = 0;
            bool ok = false;
            // One database timestamp serves as both insertion and alteration time and also names
            // the error file.
            var now = bsPdv.PDVDAO.RetornaDataHoraBd();

            vendaCf = new pdv_venda_cf();
            vendaCf.cancelado = cancelado;
            vendaCf.importoupedido = importouPedido.ToInt16();
            vendaCf.ccf = ccf;
            vendaCf.cod_pdv = bsPdv.Pdv.CodPdv;
            vendaCf.coo = coo;
            vendaCf.data_movto = bsPdv.AberturaCx.DataMovto;
            vendaCf.datahora_alteracao = now;
            vendaCf.datahora_insercao = now;
            vendaCf.datahora_emissao = datahora_emissao_cupom;
            // Customer data is filled only when cadClienteVenda is set. Outside a sale the CpfCnpj
            // value is copied as is; during a sale an empty one becomes null. The name is set only
            // when a document is present, falling back to CONSUMIDOR when RazaoSocial is empty.
            if (cadClienteVenda != null)
            {
                if (!Status.EmProcessoVenda && vendaCf.doc_cliente.IsNullOrEmpty())
                {
                    vendaCf.doc_cliente = bsPdv.VendaPdv.Consumidor.CpfCnpj;
                }
                else if (vendaCf.doc_cliente.IsNullOrEmpty())
                {
                    vendaCf.doc_cliente = bsPdv.VendaPdv.Consumidor.CpfCnpj == "" ? null : bsPdv.VendaPdv.Consumidor.CpfCnpj;
                }
                vendaCf.id_cliente = cadClienteVenda.IdCliente;
                vendaCf.nome_cliente = vendaCf.doc_cliente.IsNotNullOrEmpty() ? (bsPdv.VendaPdv.Consumidor.RazaoSocial == "" ? "CONSUMIDOR" : bsPdv.VendaPdv.Consumidor.RazaoSocial) : null;
            }

            // Cancelled lines are left out of the item-level surcharge and discount sums.
            var listaProd = bsPdv.VendaPdv.listaProd.FindAll(p => !p.Inativo);

            vendaCf.id_empresa = bsPdv.Empresa.IdEmpresa;
            vendaCf.id_operador_caixa = bsPdv.OperadorCaixa.IdOperador;
            // The serial number comes from the ECF, else from the SAT, else it is empty.
            vendaCf.num_serie_ecf = (bsPdv.Pdv.UsaEcf ? bsPdv.Pdv.NumSerieEcf : (bsPdv.Pdv.UsaSat ? bsPdv.Pdv.NumSerieSat : ""));
            vendaCf.vlr_icms = vlr_icms;
            vendaCf.vlr_ipi = vlr_ipi;
            vendaCf.vlr_pis = vlr_pis;
            vendaCf.vlr_cofins = vlr_cofins;
            vendaCf.vlr_subtotal = vlr_subtotal;
            vendaCf.vlr_acrescimo = bsPdv.VendaPdv.Valores.Acrescimo;
            // The *_total fields add the coupon-level value to the sum over active items, while
            // vlr_total uses only coupon-level values. Example: subtotal 100.00, surcharge 5.00
            // and discount 10.00 give 95.00.
            vendaCf.vlr_acrescimo_total = bsPdv.VendaPdv.Valores.Acrescimo + listaProd.Sum(p => p.VlrAcrescimo);
            vendaCf.vlr_desconto = bsPdv.VendaPdv.Valores.Desconto;
            vendaCf.vlr_desconto_total = bsPdv.VendaPdv.Valores.Desconto + listaProd.Sum(p => p.VlrDesconto);
            vendaCf.vlr_total = vlr_subtotal + vendaCf.vlr_acrescimo - vendaCf.vlr_desconto;
            vendaCf.vlr_total_tributos = vlr_total_tributos;
            vendaCf.vlr_total_tributos_fed = vlr_total_tributos_fed;
            vendaCf.vlr_total_tributos_est = vlr_total_tributos_est;
            vendaCf.vlr_total_tributos_mun = vlr_total_tributos_mun;
            // encerrado is written as 0 on both insert and update.
            vendaCf.encerrado = 0;
            vendaCf.cod_comanda = bsPdv.VendaPdv.CodcomandaAtual;
            vendaCf.codigos_pedidos = new List<int>();
            if (bsPdv.VendaPdv.Pedidos != null)
            {
                foreach (var pedido in bsPdv.VendaPdv.Pedidos)
                {
                    vendaCf.codigos_pedidos.Add(pedido.CodPedido);
                }

            }

            if (vendaCf.modelo_doc.IsNullOrEmpty())
            {
                // The model is set only when still empty, chosen by device in the order ECF, SAT,
                // UsaNFCE, else an empty string.
                vendaCf.modelo_doc = bsPdv.Pdv.UsaEcf ? "2D" : bsPdv.Pdv.UsaSat ? "59" : bsPdv.Pdv.UsaNFCE ? "65" : "";
            }





            vendaCf.treinamento = Status.ModoTreinamentoAtivo.ToInt16();

            if (abertura)
            {
                ok = bsPdv.PDVDAO.InsereVendaCf(vendaCf, out insertedIdVendaCf);
                IdPdvVendaCf = insertedIdVendaCf;
                IdDbPdv = insertedIdVendaCf;
            }
            else
            {
                vendaCf.id_pdv_venda_cf = IdPdvVendaCf;
                vendaCf.id_dbpdv = IdDbPdv;
                ok = bsPdv.PDVDAO.AtualizaVendaCf(vendaCf);
            }

            if (!ok)
            {
                // The failed record is written under LOG_EVENT_FILE_DIRECTORY as
                // pdv_venda_cf-erro-<digits of the timestamp>.vendaCf. The directory setting is
                // concatenated directly, so it must end with a path separator.
                var fileName = Draberix.Framework.Log.Globals.Settings.LOG_EVENT_FILE_DIRECTORY;
                fileName += "pdv_venda_cf-erro-" + now.ToShortDateTimeString().ToNumericString() + ".vendaCf";

                XmlFileHelper.TrySerialize(fileName, vendaCf);
                bsPdv.ExibirTelaMsg(87, -1);
            }

            return ok;
        }
    }
}
