/*
 * Writes a sale's items and payments to the database through bsPdv.PDVDAO, keyed by IdPdvVendaCf.
 * GravaItemVenda inserts an item row and then its tax row, which is tied to the new item id and
 * starts with zeroed amounts. AtualizaItemVenda and AtualizaItemTributacaoVenda later rewrite
 * values on that item through the idPdvVendaCfItem stored on Produto, so they depend on the insert
 * having run first. GravaPgtoVenda inserts one payment row per payment form and one row per
 * installment. For renegotiated orders it also splits the payment amounts across the sale's orders
 * into bsPdv.listaDadosFormaImpRenegociadas. Each database failure shows message 87 instead of
 * throwing.
 */
using Akavache;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Database;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Windows;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using Draberix.Solus.GT.SatCFe;
using LayoutImpressao;
using PDV.DL;
using PDV.DL.Tabelas;
using Prilalin.IntegracaoXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PDV.BL
{
    public partial class BsVenda
    {
        #region Métodos

        /// <summary>
        /// Takes the product by ref because it writes back idCfItem and idPdvVendaCfItem, and later
        /// updates find the stored rows through those values.
        /// </summary>
        private void GravaItemVenda(ref Produto prod)
        {
            bool e = false;
            int id = 0;


            // Two clocks are read: dhSimp from the database stamps insertion and alteration, and
            // dh from the system is used only as the emission time when the product has none.
            DateTime dhSimp = bsPdv.PDVDAO.RetornaDataHoraBd();
            DateTime dh = FNC.RetornaDataHoraSistema();

            pdv_venda_cf_item item = new pdv_venda_cf_item();

            item.cancelado = cancelado;
            item.cod_barra = prod.produto.CodBarra;
            item.cod_barra_embalagem = prod.produto.CodBarraEmbal;
            item.cod_montagem = prod.produto.CodMontagem;
            item.data_movto = bsPdv.AberturaCx.DataMovto;
            item.datahora_alteracao = dhSimp;
            // A null DtHrEmissao falls back to the local system time read above, not the database
            // time.
            item.datahora_emissao = prod.DtHrEmissao != null ? (DateTime)prod.DtHrEmissao : dh;
            item.datahora_insercao = dhSimp;
            item.descr_num_serie = prod.NrSerie;
            item.descr_receita = prod.NrReceita;
            item.descricao = prod.produto.Descricao;
            item.iat = bsPdv.Parametros.Regraiat;
            item.id_embalagem = prod.IdEmbalagem;
            item.id_embalagem_pai = prod.IdEmbalagemPai;
            item.id_empresa = bsPdv.Empresa.IdEmpresa;
            item.id_genero = prod.produto.IdGenero;
            item.id_grupo = prod.produto.IdGrupo;
            item.id_pdv_venda_cf = IdPdvVendaCf;
            item.id_produto = prod.produto.IdProduto;
            item.id_subgrupo = prod.produto.IdSubGrupo;
            item.id_vendedor = codVendedorItem;
            // The item number comes from NumeroItemBanco for this sale, and the same value is
            // copied onto the product so the caller can refer to the item by its number.
            item.numero_item = NumeroItemBanco(IdPdvVendaCf);
            prod.idCfItem = item.numero_item;
            item.perc_comissao = prod.produto.PercComissao;
            item.qtde = prod.produto.QtdeVenda;                                                                                      
            item.und = prod.produto.UndVenda;
            item.vlr_custo = prod.produto.VlrPrecoCusto;
            item.vlr_unit = prod.produto.VlrPrecoVenda;
            item.vlr_bruto = prod.produto.VlrBruto;
            item.vlr_acrescimo = prod.VlrAcrescimo;
            item.vlr_acrescimo_total = prod.VlrAcrescimoTotal;
            item.vlr_desconto = prod.VlrDesconto;
            item.vlr_desconto_total = prod.VlrDescontoTotal;
            item.vlr_liquido = prod.VlrLiquido;
            item.vlr_liquido_total = prod.VlrLiquidoTotal;
            // The boolean is stored as a short: 1 for true, 0 for false, the same convention used
            // for cartaoPromocao below.
            item.importado = prod.Importado ? Convert.ToInt16(1) : Convert.ToInt16(0);
            item.codComanda = prod.codComanda.ToInt32();
            item.codPedido = prod.codPedido;
            item.cartaoPromocao = (short) (prod.cartao_Promocao ? 1 : 0);


            // Returns success and hands back the generated key of the new item row through id.
            e = bsPdv.PDVDAO.InsereVendaCfItem(item, out id);

            // Returning here skips the tax row, and prod.idPdvVendaCfItem keeps whatever value it
            // had before.
            if (!e)
            {
                bsPdv.ExibirTelaMsg(87, -1);
                return;
            }

            // This key is what AtualizaItemVenda and AtualizaItemTributacaoVenda use to find the
            // item later.
            prod.idPdvVendaCfItem = id;

            // The tax codes, profiles and rates are copied from the product's Tributacao as they
            // are at the moment of sale.
            pdv_venda_cf_item_tributacao tirbu = new pdv_venda_cf_item_tributacao();

            tirbu.cod_cfop = prod.produto.Tributacao.CodCfop;
            tirbu.cod_classe_enquadramento_ipi = prod.produto.Tributacao.CodClasseEnquadramentoIpi;
            tirbu.cod_cst_cofins = prod.produto.Tributacao.CodCstCofins;
            tirbu.cod_cst_ipi = prod.produto.Tributacao.CodCstIpi;
            tirbu.cod_cst_pis = prod.produto.Tributacao.CodCstPis;
            tirbu.cod_enquadramento_ipi = prod.produto.Tributacao.CodEnquadramentoIpi;
            tirbu.cod_natureza_receita_cofins = prod.produto.Tributacao.CodNaturezaReceitaCofins;
            tirbu.cod_natureza_receita_pis = prod.produto.Tributacao.CodNaturezaReceitaPis;
            tirbu.cod_ncm = prod.produto.Tributacao.CodNcm;
            tirbu.codcest = prod.produto.Tributacao.CodCest;
            tirbu.cod_origem_icms = prod.produto.Tributacao.CodOrigemIcms;
            tirbu.cod_selo_controle_ipi = prod.produto.Tributacao.CodSeloControleIpi;
            tirbu.cod_tipo_produto_sped = prod.produto.Tributacao.CodTipoProdutoSped;
            tirbu.cod_tot_parcial = prod.produto.Tributacao.CodTotParcial;
            tirbu.cod_tributacao = prod.produto.Tributacao.CodTributacao;
            tirbu.datahora_alteracao = dhSimp;
            tirbu.datahora_insercao = dhSimp;
            tirbu.excecao_tipi = prod.produto.Tributacao.ExcecaoTipi;
            tirbu.id_aliquota_cofins = prod.produto.Tributacao.IdAliquotaCofins;
            tirbu.id_aliquota_icms = prod.produto.Tributacao.IdAliquotaIcms;
            tirbu.id_aliquota_ipi = prod.produto.Tributacao.IdAliquotaIpi;
            tirbu.id_aliquota_iss = prod.produto.Tributacao.IdAliquotaIss;
            tirbu.id_aliquota_pis = prod.produto.Tributacao.IdAliquotaPis;
            tirbu.id_empresa = bsPdv.Empresa.IdEmpresa;
            tirbu.id_perfil_cofins = prod.produto.Tributacao.IdPerfilCofins;
            tirbu.id_perfil_fiscal = prod.produto.Tributacao.IdPerfilFiscal;
            tirbu.id_perfil_icms = prod.produto.Tributacao.IdPerfilIcms;
            tirbu.id_perfil_ipi = prod.produto.Tributacao.IdPerfilIpi;
            tirbu.id_perfil_iss = prod.produto.Tributacao.IdPerfilIss;
            tirbu.id_perfil_pis = prod.produto.Tributacao.IdPerfilPis;
            tirbu.id_pdv_venda_cf = IdPdvVendaCf;
            // Links the tax row to the item row just inserted, so this insert only makes sense
            // after the item insert has succeeded.
            tirbu.id_pdv_venda_cf_item = id;
            tirbu.perc_aliquota_cofins = prod.produto.Tributacao.PercAliquotaCofins;
            tirbu.perc_aliquota_icms = prod.produto.Tributacao.PercAliquotaIcms;
            tirbu.perc_aliquota_ipi = prod.produto.Tributacao.PercAliquotaIpi;
            tirbu.perc_aliquota_iss = prod.produto.Tributacao.PercAliquotaIss;
            tirbu.perc_aliquota_pis = prod.produto.Tributacao.PercAliquotaPis;
            tirbu.qtde_selo_controle_ipi = prod.produto.Tributacao.QtdeSeloControleIpi;

            // All computed bases and tax amounts start at zero; of these,
            // AtualizaItemTributacaoVenda in this class fills only the total-tax fields and the
            // percentage.
            tirbu.perc_total_tributos = 0;
            tirbu.vlr_base_cofins = 0;
            tirbu.vlr_base_icms = 0;
            tirbu.vlr_base_iss = 0;
            tirbu.vlr_base_pis = 0;
            tirbu.vlr_base_ipi = 0;
            tirbu.vlr_cofins = 0;
            tirbu.vlr_icms = 0;
            tirbu.vlr_iss = 0;
            tirbu.vlr_pis = 0;
            tirbu.vlr_ipi = 0;
            tirbu.vlr_total_tributos = 0;
            tirbu.vlr_total_tributos_fed = 0;
            tirbu.vlr_total_tributos_est = 0;
            tirbu.vlr_total_tributos_mun = 0;

            e = bsPdv.PDVDAO.InsereVendaCfItemTributacao(tirbu);

            // The method returns nothing, so the caller cannot tell from the result whether either
            // insert failed; only the message reports it.
            if (!e)
            {
                bsPdv.ExibirTelaMsg(87, -1);
                return;
            }

        }
        /// <summary>
        /// Sends only the key, the value fields and a database-time alteration stamp. The item must
        /// already have been written by GravaItemVenda so idPdvVendaCfItem is set. Returns true on
        /// success and false after showing the message.
        /// </summary>
        public bool AtualizaItemVenda(Produto prod)
        {
            bool e = false;
            pdv_venda_cf_item tirbu = new pdv_venda_cf_item();

            DateTime dhSimp = bsPdv.PDVDAO.RetornaDataHoraBd();

            tirbu.vlr_bruto = prod.produto.VlrBruto;
            tirbu.id_pdv_venda_cf_item = prod.idPdvVendaCfItem;
            tirbu.vlr_acrescimo = prod.VlrAcrescimo;
            tirbu.vlr_acrescimo_total = prod.VlrAcrescimoTotal;
            tirbu.vlr_desconto = prod.VlrDesconto;
            tirbu.vlr_desconto_total = prod.VlrDescontoTotal;
            tirbu.vlr_liquido = prod.VlrLiquido;
            tirbu.vlr_liquido_total = prod.VlrLiquidoTotal;
            tirbu.datahora_alteracao = dhSimp;

            e = bsPdv.PDVDAO.AtualizaVendaCfItem(tirbu);

            // Both paths return e; the branch exists only to show the message on failure.
            if (!e)
            {
                bsPdv.ExibirTelaMsg(87, -1);
                return e;
            }

            return e;

        }

        /// <summary>
        /// Copies the federal, state, municipal and overall tax totals and the total percentage
        /// from the product onto the item's tax row, found by idPdvVendaCfItem; failure shows the
        /// message and is not reported to the caller.
        /// </summary>
        public void AtualizaItemTributacaoVenda(Produto prod)
        {

            bool e = false;
            pdv_venda_cf_item_tributacao tirbu = new pdv_venda_cf_item_tributacao();
            tirbu.id_pdv_venda_cf_item = prod.idPdvVendaCfItem;
            tirbu.vlr_total_tributos = prod.VlrTotalTributos;
            tirbu.vlr_total_tributos_fed = prod.VlrTotalTributosFed;
            tirbu.vlr_total_tributos_est = prod.VlrTotalTributosEst;
            tirbu.vlr_total_tributos_mun = prod.VlrTotalTributosMun;
            tirbu.perc_total_tributos = prod.PercTotalTributos;

            e = bsPdv.PDVDAO.AtualizaVendaCfItemTributacao(tirbu);

            if (!e)
            {
                bsPdv.ExibirTelaMsg(87, -1);
                return;
            }
        }

        /// <summary>
        /// Writes every payment form of the sale. When formasPedidoRenegociadas is true it also
        /// records how each form's amount is shared among the sale's orders.
        /// </summary>
        public void GravaPgtoVenda(List<_FormaPGTO> formasPgto, bool formasPedidoRenegociadas)
        {
            bool e = false;
            int id = 0;
            // j indexes bsPdv.VendaPdv.Pedidos and is not reset between payment forms, so each
            // form continues with the order where the previous one stopped.
            int j = 0;
            decimal vlrForma = 0;
            // vlrRestPed carries the still-unpaid part of order j from one payment form to the
            // next; zero means order j has not been touched yet.
            decimal vlrRestPed = 0;
            bool podefechar = false;

            // The allocation list is recreated on every call, so only this call's allocations
            // remain in it.
            bsPdv.listaDadosFormaImpRenegociadas = new List<_ralmefenDadosFormaImportacao>();
            for (int i = 0; i < formasPgto.Count; i++)
            {
                pdv_venda_cf_pgto pgto = new pdv_venda_cf_pgto();

                // Payment rows are stamped with the local clock, unlike item rows, which use the
                // database time.
                pgto.datahora_alteracao = DateTime.Now;
                pgto.datahora_emissao = formasPgto[i].DataHoraEmissao;
                pgto.datahora_insercao = DateTime.Now;
                pgto.id_administradora = formasPgto[i].IDAdministradora;
                pgto.id_empresa = bsPdv.Empresa.IdEmpresa;
                pgto.id_forma_pgto = formasPgto[i].CodForma;
                pgto.id_fornecedor = formasPgto[i].CodForn;
                pgto.id_pdv_venda_cf = IdPdvVendaCf;
                pgto.contra_vale = formasPgto[i].ImprimirContraVale.ToInt16();
                pgto.cnpj_fornecedor = formasPgto[i].cnpj;
                pgto.perc_taxa_adm = formasPgto[i].PercTaxaADM;
                pgto.id_cond_pgto = formasPgto[i].CondPagto.CodCondPagto;
                pgto.vlr_acrescimo = formasPgto[i].VlrAcrescimo;

                // Allocation happens only for renegotiated orders and only while orders remain;
                // once j reaches the order count, later forms are saved without allocation.
                if (formasPedidoRenegociadas && j < bsPdv.VendaPdv.Pedidos.Count)
                {
                    vlrForma = formasPgto[i].ValorForma;

                    do
                    {
                        // An order's share is its gross value minus an equal part of the sale
                        // discount; with 2 orders, a discount of 10 and VlrBruto 100,
                        // restanteGravar is 95.
                        var restanteGravar = bsPdv.VendaPdv.Pedidos[j].VlrBruto - (bsPdv.VendaPdv.Valores.Desconto / bsPdv.VendaPdv.Pedidos.Count);

                        var dadosFormaImportacao = new _ralmefenDadosFormaImportacao
                        {
                            CodPedido = 0,
                            CodForma = 0,
                            CodCond = 0,
                            CodAdm = 0,
                            VlrForma = 0
                        };

                        // A positive remainder means an earlier form already paid part of order j,
                        // so this form first settles that remainder rather than the full share.
                        if (vlrRestPed > 0)
                        {
                            // The form covers the remainder: the remainder is recorded, the order
                            // is closed and j moves to the next order.
                            if (vlrForma >= vlrRestPed)
                            {
                                dadosFormaImportacao.CodPedido = bsPdv.VendaPdv.Pedidos[j].CodPedido;
                                dadosFormaImportacao.CodForma = formasPgto[i].CodForma;
                                dadosFormaImportacao.CodCond = formasPgto[i].IDCondicao;
                                dadosFormaImportacao.CodAdm = formasPgto[i].IDAdministradora;
                                dadosFormaImportacao.VlrForma = vlrRestPed;
                                podefechar = true;
                                bsPdv.listaDadosFormaImpRenegociadas.Add(dadosFormaImportacao);

                                // The form's value is reduced by the remainder so any leftover can
                                // continue to the next order in the loop.
                                if (vlrRestPed <= formasPgto[i].ValorForma)
                                    vlrForma -= vlrRestPed;
                                vlrRestPed = 0;
                                j++;
                            }
                            else
                            {
                                // The form does not cover the remainder: the whole form value is
                                // recorded, the remainder shrinks by it and vlrForma becomes 0,
                                // which ends the loop with j unchanged.
                                dadosFormaImportacao.CodPedido = bsPdv.VendaPdv.Pedidos[j].CodPedido;
                                dadosFormaImportacao.CodForma = formasPgto[i].CodForma;
                                dadosFormaImportacao.CodCond = formasPgto[i].IDCondicao;
                                dadosFormaImportacao.CodAdm = formasPgto[i].IDAdministradora;
                                dadosFormaImportacao.VlrForma = formasPgto[i].ValorForma;
                                vlrForma = 0;
                                podefechar = false;
                                vlrRestPed -= formasPgto[i].ValorForma;
                                bsPdv.listaDadosFormaImpRenegociadas.Add(dadosFormaImportacao);
                            }
                        }
                        else
                        {
                            // For an untouched order, a form at least as large as the share pays
                            // it in full and the leftover goes on to the next order. Example with
                            // shares of 95 and 95 and forms of 120 and 70: the first form records
                            // 95 for order 0 and 25 for order 1, leaving 70. The second form then
                            // records that 70 and advances j to 2.
                            if (vlrForma >= restanteGravar)
                            {
                                dadosFormaImportacao.CodPedido = bsPdv.VendaPdv.Pedidos[j].CodPedido;
                                dadosFormaImportacao.CodForma = formasPgto[i].CodForma;
                                dadosFormaImportacao.CodCond = formasPgto[i].CondPagto.CodCondPagto;
                                dadosFormaImportacao.CodAdm = formasPgto[i].IDAdministradora;
                                dadosFormaImportacao.VlrForma = restanteGravar;
                                vlrRestPed = 0;
                                podefechar = true;
                                bsPdv.listaDadosFormaImpRenegociadas.Add(dadosFormaImportacao);
                                vlrForma -= restanteGravar;
                                j++;
                            }
                            else
                            {
                                // The form is smaller than the share: everything left in it is
                                // recorded and the unpaid difference is kept in vlrRestPed for the
                                // next form.
                                dadosFormaImportacao.CodPedido = bsPdv.VendaPdv.Pedidos[j].CodPedido;
                                dadosFormaImportacao.CodForma = formasPgto[i].CodForma;
                                dadosFormaImportacao.CodCond = formasPgto[i].IDCondicao;
                                dadosFormaImportacao.CodAdm = formasPgto[i].IDAdministradora;
                                dadosFormaImportacao.VlrForma = vlrForma;
                                vlrForma = 0;
                                podefechar = false;
                                vlrRestPed = restanteGravar - dadosFormaImportacao.VlrForma;
                                bsPdv.listaDadosFormaImpRenegociadas.Add(dadosFormaImportacao);
                            }
                        }

                    } while (vlrForma > 0 && j < bsPdv.VendaPdv.Pedidos.Count);
                }

                // TEF fields are filled only when this PDV uses TEF and the form carries a
                // transaction; tef is then set to 1, otherwise the TEF fields keep their defaults.
                if (bsPdv.Pdv.UsaTef)
                {
                    if (formasPgto[i].TransacaoTef != null)
                    {
                        pgto.tef_bandeira = formasPgto[i].TransacaoTef.Administradora;
                        pgto.tef_rede = formasPgto[i].TransacaoTef.Rede;
                        pgto.tef_datahora_transacao = formasPgto[i].TransacaoTef.Data;
                        pgto.tef_desconto_rede_cielo = formasPgto[i].TransacaoTef.DescontoPremia;
                        pgto.tef_nsu_host = formasPgto[i].TransacaoTef.NsuHost;
                        pgto.tef_nsu_sitef = formasPgto[i].TransacaoTef.NsuSitef;
                        pgto.tef_tipo_pgto = formasPgto[i].TransacaoTef.TipoPagamento;
                        pgto.tef_vlr_acrescimo_saque = formasPgto[i].TransacaoTef.ValorSaque;
                        pgto.tef_vlr_acrescimo_servico = formasPgto[i].TransacaoTef.TaxaServico;
                        pgto.tef_vlr_acrescimo_taxa = formasPgto[i].TransacaoTef.TaxaEmbarque;
                        pgto.tef = 1;
                    }
                }

                // The amount handed over (ValorPago) and the form's value (ValorForma) are stored
                // separately.
                pgto.vlr_recebido = formasPgto[i].ValorPago;
                pgto.vlr_pago = formasPgto[i].ValorForma;
                //Se possui troco, informa o troco somente na ultima forma de pagamento
                pgto.vlr_troco = (i == formasPgto.Count - 1) ? Valores.Troco : 0;

                // The generated payment key comes back through id and becomes the parent key of
                // the installment rows below.
                e = bsPdv.PDVDAO.InsereVendaCfPgto(pgto, out id);

                // A failed payment insert skips its installments, since there is no parent key,
                // but the loop goes on and saves the remaining forms.
                if (!e)
                {
                    bsPdv.ExibirTelaMsg(87, -1);
                    continue;
                }

                // Writes one row per installment of the form's payment condition; an empty
                // installment list writes none.
                for (int y = 0; y < formasPgto[i].CondPagto.ObjParcelas.Count; y++)
                {
                    pdv_venda_cf_pgto_cond cp = new pdv_venda_cf_pgto_cond();

                    cp.data_vcto = formasPgto[i].CondPagto.ObjParcelas[y].DtVencimento;
                    cp.datahora_alteracao = DateTime.Now;
                    cp.datahora_insercao = DateTime.Now;
                    cp.id_pdv_venda_cf = IdPdvVendaCf;
                    cp.id_pdv_venda_cf_pgto = id;
                    cp.id_empresa = bsPdv.Empresa.IdEmpresa;
                    cp.num_parcela = formasPgto[i].CondPagto.ObjParcelas[y].NrSequenciaParcela;
                    // A cheque with a positive value sets the installment amount; otherwise the
                    // financed installment value VlrParcelaFin is used, for example when the
                    // cheque is null or its value is 0.
                    cp.vlr_parcela = (formasPgto[i].CondPagto.ObjParcelas[y].ObjCheque != null && formasPgto[i].CondPagto.ObjParcelas[y].ObjCheque.Valor > 0) ? formasPgto[i].CondPagto.ObjParcelas[y].ObjCheque.Valor : formasPgto[i].CondPagto.ObjParcelas[y].VlrParcelaFin;

                    e = bsPdv.PDVDAO.InsereVendaCfPgtoCond(cp);

                    // A failed installment only shows the message; the following installments are
                    // still attempted.
                    if (!e)
                    {
                        bsPdv.ExibirTelaMsg(87, -1);
                    }
                }
            }
        }

        #endregion
    }
}
