/*
 * Writes one fiscal coupon's data from a sale file into the exp_ export tables: item taxes,
 * payments with their installments, financial titles with cheques, and order links. All statements
 * run on the shared dbcon connection, and each one replaces the dbcmd field. Payments chain
 * downward: GravaPdvVendaCfPgto inserts the payment row, GravaPdvVendaCfPgtoCond inserts each
 * installment, and GravaPdvVendaCfFinanceiro creates the financial title that is linked back to
 * it. Installment counters and tax totals arrive by ref, so they build up across the caller's
 * calls for one coupon. Success is a bool built from ExecuteNonQuery results, and exceptions go to
 * TrataExcecao and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using PDV.BL;
using PDV.BL.Classes;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        /// <summary>
        /// Inserts one coupon item's tax row and, for non-cancelled items, adds its ICMS, IPI, ISS,
        /// PIS and COFINS values and bases into the caller's totaisTributos. When modeloDoc is "59"
        /// and TribSat is present, it also writes the extra per-item PIS/COFINS row. It returns
        /// false when dbcon is null or an insert reports a negative result. It returns true without
        /// writing anything when the item carries no tax data.
        /// </summary>
        private bool GravaPdvVendaCfItemTributo(Int64 idCf, Int64 idCfItem, ArqPdvCfItem item, decimal VlrLiquidoTotal, ref MdTotaisTributos totaisTributos, string nomeArquivo, string modeloDoc)
        {
            // Starts as failure, so a null dbcon or an exception before the first insert makes the
            // method return false.
            bool ret = false;
            try
            {
                // An item with no Tributo, or with CFOP, tax code and NCM all null or empty,
                // counts as success. No row is written and the totals stay as they are, so the
                // caller's loop over items carries on.
                if (item.Tributo.IsNull() || (item.Tributo.CodCfop.IsNullOrEmpty() && item.Tributo.CodTributacao.IsNullOrEmpty() && item.Tributo.CodNcm.IsNullOrEmpty()))
                    return true;

                // With no connection nothing is written and ret stays false, and no warning is
                // logged on this path.
                if (dbcon != null)
                {
                    // dbcmd is a field shared by every method in this class, so each statement
                    // builds a fresh command. The previous command is no longer reachable through
                    // the field once this line runs.
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_cf_item_tributacao " +
                                                                "(id_empresa, " +
                                                                "id_pdv_venda_cf, " +
                                                                "id_pdv_venda_cf_item, " +
                                                                "cod_cfop, " +
                                                                "vlr_total_tributos, " +
                                                                "perc_total_tributos, " +
                                                                "vlr_total_tributos_fed, " +
                                                                "vlr_total_tributos_est, " +
                                                                "vlr_total_tributos_mun, " +
                                                                "cod_ncm, " +
                                                                "excecao_tipi, " +
                                                                "cod_origem_icms, " +
                                                                "cod_tributacao, " +
                                                                "vlr_base_icms, " +
                                                                "perc_aliquota_icms, " +
                                                                "vlr_icms, " +
                                                                "cod_tot_parcial, " +
                                                                "cod_cst_pis, " +
                                                                "vlr_base_pis, " +
                                                                "perc_aliquota_pis, " +
                                                                "vlr_pis, " +
                                                                "cod_natureza_receita_pis, " +
                                                                "cod_cst_cofins, " +
                                                                "vlr_base_cofins, " +
                                                                "perc_aliquota_cofins, " +
                                                                "vlr_cofins, " +
                                                                "cod_natureza_receita_cofins, " +
                                                                "vlr_base_iss, " +
                                                                "perc_aliquota_iss, " +
                                                                "vlr_iss, " +
                                                                "cod_cst_ipi, " +
                                                                "vlr_base_ipi, " +
                                                                "vlr_ipi, " +
                                                                "perc_aliquota_ipi, " +
                                                                "cod_classe_enquadramento_ipi, " +
                                                                "cod_enquadramento_ipi, " +
                                                                "cod_selo_controle_ipi, " +
                                                                "qtde_selo_controle_ipi, " +
                                                                "cod_tipo_produto_sped, " +
                                                                "datahora_insercao, " +
                                                                "datahora_alteracao,"+
                                                                "cod_cest)" +

                                                        "values(@id_empresa, " +
                                                                "@id_pdv_venda_cf, " +
                                                                "@id_pdv_venda_cf_item, " +
                                                                "@cod_cfop, " +
                                                                "@vlr_total_tributos, " +
                                                                "@perc_total_tributos, " +
                                                                "@vlr_total_tributos_fed, " +
                                                                "@vlr_total_tributos_est, " +
                                                                "@vlr_total_tributos_mun, " +
                                                                "@cod_ncm, " +
                                                                "@excecao_tipi, " +
                                                                "@cod_origem_icms, " +
                                                                "@cod_tributacao, " +
                                                                "@vlr_base_icms, " +
                                                                "@perc_aliquota_icms, " +
                                                                "@vlr_icms, " +
                                                                "@cod_tot_parcial, " +
                                                                "@cod_cst_pis, " +
                                                                "@vlr_base_pis, " +
                                                                "@perc_aliquota_pis, " +
                                                                "@vlr_pis, " +
                                                                "@cod_natureza_receita_pis, " +
                                                                "@cod_cst_cofins, " +
                                                                "@vlr_base_cofins, " +
                                                                "@perc_aliquota_cofins, " +
                                                                "@vlr_cofins, " +
                                                                "@cod_natureza_receita_cofins, " +
                                                                "@vlr_base_iss, " +
                                                                "@perc_aliquota_iss, " +
                                                                "@vlr_iss, " +
                                                                "@cod_cst_ipi, " +
                                                                "@vlr_base_ipi, " +
                                                                "@vlr_ipi, " +
                                                                "@perc_aliquota_ipi, " +
                                                                "@cod_classe_enquadramento_ipi, " +
                                                                "@cod_enquadramento_ipi, " +
                                                                "@cod_selo_controle_ipi, " +
                                                                "@qtde_selo_controle_ipi, " +
                                                                "@cod_tipo_produto_sped, " +
                                                                "@datahora_insercao, " +
                                                                "@datahora_alteracao," +
                                                                "@cod_cest) "
                    };

                    // The server clock is read once, so datahora_insercao and datahora_alteracao
                    // get the same value and are equal on a newly inserted row.
                    var dt = dbcon.GetDateTimeServer();
                    // The company id comes from the service's _idEmpresa field, not from the item.
                    // Every row written in this file is stamped with it.
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                    dbcmd.Parameters["id_pdv_venda_cf_item"] = idCfItem;
                    dbcmd.Parameters["cod_cfop"] = item.Tributo.CodCfop;
                    dbcmd.Parameters["vlr_total_tributos"] = item.Tributo.VlrTotalTributos;
                    dbcmd.Parameters["vlr_total_tributos_fed"] = item.Tributo.VlrTotalTributosFed;
                    dbcmd.Parameters["vlr_total_tributos_est"] = item.Tributo.VlrTotalTributosEst;
                    dbcmd.Parameters["vlr_total_tributos_mun"] = item.Tributo.VlrTotalTributosMun;
                    dbcmd.Parameters["perc_total_tributos"] = item.Tributo.PercTotalTributos;
                    dbcmd.Parameters["cod_ncm"] = item.Tributo.CodNcm;
                    dbcmd.Parameters["excecao_tipi"] = item.Tributo.ExcecaoTipi;
                    dbcmd.Parameters["cod_origem_icms"] = item.Tributo.CodOrigemICMS;
                    dbcmd.Parameters["cod_tributacao"] = item.Tributo.CodTributacao;
                    dbcmd.Parameters["vlr_base_icms"] = item.Tributo.VlrBaseICMS;
                    dbcmd.Parameters["perc_aliquota_icms"] = item.Tributo.PercAliquotaICMS;
                    dbcmd.Parameters["vlr_icms"] = item.Tributo.VlrICMS;
                    dbcmd.Parameters["cod_tot_parcial"] = item.Tributo.CodTotParcial;
                    dbcmd.Parameters["cod_cst_pis"] = item.Tributo.CodCstPis;
                    dbcmd.Parameters["vlr_base_pis"] = item.Tributo.VlrBasePis;
                    dbcmd.Parameters["perc_aliquota_pis"] = item.Tributo.PercAliquotaPis;
                    dbcmd.Parameters["vlr_pis"] = item.Tributo.VlrPis;
                    dbcmd.Parameters["cod_natureza_receita_pis"] = item.Tributo.CodNaturezaReceitaPis;
                    dbcmd.Parameters["cod_cst_cofins"] = item.Tributo.CodCstCofins;
                    dbcmd.Parameters["vlr_base_cofins"] = item.Tributo.VlrBaseCofins;
                    dbcmd.Parameters["perc_aliquota_cofins"] = item.Tributo.PercAliquotaCofins;
                    dbcmd.Parameters["vlr_cofins"] = item.Tributo.VlrCofins;
                    dbcmd.Parameters["cod_natureza_receita_cofins"] = item.Tributo.CodNaturezaReceitaCofins;
                    dbcmd.Parameters["vlr_base_iss"] = item.Tributo.VlrBaseISS;
                    dbcmd.Parameters["perc_aliquota_iss"] = item.Tributo.PercAliquotaISS;
                    dbcmd.Parameters["vlr_iss"] = item.Tributo.VlrISS;
                    dbcmd.Parameters["cod_cst_ipi"] = item.Tributo.CodCstIpi;
                    dbcmd.Parameters["vlr_base_ipi"] = item.Tributo.VlrBaseIpi;
                    dbcmd.Parameters["vlr_ipi"] = item.Tributo.VlrIpi;
                    dbcmd.Parameters["perc_aliquota_ipi"] = item.Tributo.PercAliquotaIpi;
                    dbcmd.Parameters["cod_classe_enquadramento_ipi"] = item.Tributo.CodClasseEnquadramentoIpi;
                    dbcmd.Parameters["cod_enquadramento_ipi"] = item.Tributo.CodEnquadramentoIpi;
                    dbcmd.Parameters["cod_selo_controle_ipi"] = item.Tributo.CodSeloControleIpi;
                    dbcmd.Parameters["qtde_selo_controle_ipi"] = item.Tributo.QtdeSeloControleIpi;
                    dbcmd.Parameters["cod_tipo_produto_sped"] = item.Tributo.CodTipoProdutoSped;
                    dbcmd.Parameters["datahora_insercao"] = dt;
                    dbcmd.Parameters["datahora_alteracao"] = dt;
                    dbcmd.Parameters["cod_cest"] = item.Tributo.Cest;

                    // Success means ExecuteNonQuery returned zero or more. Only a negative return
                    // counts as failure here.
                    ret = dbcmd.ExecuteNonQuery() > -1;

                    if (ret)
                    {
                        // Cancelled items (Cancelado == 1) still get their tax row above, but they
                        // are left out of the coupon totals. For example, a cancelled item with
                        // VlrICMS 5 adds nothing to totaisTributos.Icms.VlrTributo.
                        if (item.Cancelado != 1)
                        {
                            totaisTributos.Icms.VlrTributo += item.Tributo.VlrICMS;
                            totaisTributos.Icms.VlrBase += item.Tributo.VlrBaseICMS;

                            totaisTributos.Ipi.VlrTributo += item.Tributo.VlrIpi;
                            totaisTributos.Ipi.VlrBase += item.Tributo.VlrBaseIpi;

                            // VlrISS is nullable and counts as 0 when it has no value, while its
                            // base VlrBaseISS is added directly.
                            totaisTributos.Iss.VlrTributo += item.Tributo.VlrISS.HasValue ? item.Tributo.VlrISS.Value : 0;
                            totaisTributos.Iss.VlrBase += item.Tributo.VlrBaseISS;

                            totaisTributos.Pis.VlrTributo += item.Tributo.VlrPis;
                            totaisTributos.Pis.VlrBase += item.Tributo.VlrBasePis;

                            totaisTributos.Cofins.VlrTributo += item.Tributo.VlrCofins;
                            totaisTributos.Cofins.VlrBase += item.Tributo.VlrBaseCofins;

                            // The extra per-item table is written only for model code "59". Other
                            // models skip it even when TribSat is set.
                            if (modeloDoc == "59")
                            {
                                if (item.Tributo.TribSat.IsNotNull())
                                {
                                    // This second command replaces dbcmd. It needs no company or
                                    // timestamp columns, only the coupon and item ids plus the two
                                    // rates.
                                    dbcmd = new DatabaseCommand(dbcon)
                                    {
                                        CommandText = "insert into exp_pdv_venda_cf_item_tributacao_sat " +
                                                                                "(id_pdv_venda_cf, " +
                                                                                "id_pdv_venda_cf_item, " +
                                                                                "valiq_prod_pis, " +
                                                                                "valiq_prod_cofins)" +
                                                                        "values(@id_pdv_venda_cf, " +
                                                                                "@id_pdv_venda_cf_item," +
                                                                                "@valiq_prod_pis, " +
                                                                                "@valiq_prod_cofins) "
                                    };

                                    dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                                    dbcmd.Parameters["id_pdv_venda_cf_item"] = idCfItem;
                                    dbcmd.Parameters["valiq_prod_pis"] = item.Tributo.TribSat.VlrAliqPis;
                                    dbcmd.Parameters["valiq_prod_cofins"] = item.Tributo.TribSat.VlrAliqCofins;

                                    // ret now reflects this second insert, so a failure here makes
                                    // the method return false even though the main tax row was
                                    // already written.
                                    ret = dbcmd.ExecuteNonQuery() > -1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is reached only when the main tax insert reports a negative result.
                        // The totals and the "59" row are skipped, and the method returns false.
                        GravaLogAviso("Erro ao gravar os tributos dos itens do arquivo de venda de cupom fiscal " + nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the file name and then returned as ret in its current
                // state, not rethrown. The caller has to act on the bool.
                string Erro = "Exceção ao gravar os tributos dos itens do arquivo de venda de cupom fiscal " + nomeArquivo + ".";
                this.TrataExcecao(ex, Erro, true);
                GravaLogAviso(Erro);
            }
            return ret;
        }

        /// <summary>
        /// Inserts one payment row for coupon idCf with a newly generated id. It then writes every
        /// normal and administrator installment condition under that id. nrParcela and nrParcelaAdm
        /// are owned by the caller and advance once per financial title created below. Separate
        /// counters keep the two kinds of installments numbered independently across all payments
        /// of the coupon.
        /// </summary>
        private bool GravaPdvVendaCfPgto(Int64 idCf, Int64 Coo, ArqPdvCfPgto item, ref Int32 nrParcela, ref Int32 nrParcelaAdm, string nomeArquivo)
        {
            // Starts as failure, so a null dbcon or an early exception returns false.
            bool ret = false;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_cf_pgto (id_empresa," +
                                                                       "id_pdv_venda_cf_pgto, " +
                                                                       "id_pdv_venda_cf, " +
                                                                       "id_forma_pgto, " +
                                                                       "id_cond_pgto, " +
                                                                       "id_administradora, " +
                                                                       "id_fornecedor, " +
                                                                       "cnpj , " +
                                                                       "vlr_recebido, " +
                                                                       "vlr_pago, " +
                                                                       "vlr_troco, " +
                                                                       "tef_nsu_host, " +
                                                                       "tef_nsu_sitef, " +
                                                                       "tef_datahora_transacao, " +
                                                                       "tef_vlr_taxa_embarque, " +
                                                                       "tef_vlr_taxa_servico, " +
                                                                       "tef_vlr_saque, " +
                                                                       "tef_bandeira, " +
                                                                       "tef_tipo_pgto, " +
                                                                       "tef_desconto_rede_cielo, " +
                                                                       "datahora_emissao, " +
                                                                       "datahora_insercao, " +
                                                                       "datahora_alteracao, " +
                                                                       "tef," +
                                                                       "tef_rede," +
                                                                       "perc_taxa_adm,"+
                                                                       "vlr_acrescimo) " +
                                                "values(@id_empresa," +
                                                                       "@id_pdv_venda_cf_pgto, " +
                                                                       "@id_pdv_venda_cf, " +
                                                                       "@id_forma_pgto, " +
                                                                       "@id_cond_pgto, " +
                                                                       "@id_administradora, " +
                                                                       "@id_fornecedor, " +
                                                                       "@cnpj, " +
                                                                       "@vlr_recebido, " +
                                                                       "@vlr_pago, " +
                                                                       "@vlr_troco, " +
                                                                       "@tef_nsu_host, " +
                                                                       "@tef_nsu_sitef, " +
                                                                       "@tef_datahora_transacao, " +
                                                                       "@tef_vlr_taxa_embarque, " +
                                                                       "@tef_vlr_taxa_servico, " +
                                                                       "@tef_vlr_saque, " +
                                                                       "@tef_bandeira, " +
                                                                       "@tef_tipo_pgto, " +
                                                                       "@tef_desconto_rede_cielo, " +
                                                                       "@datahora_emissao, " +
                                                                       "@datahora_insercao, " +
                                                                       "@datahora_alteracao," +
                                                                       "@tef," +
                                                                       "@tef_rede,"+
                                                                       "@perc_taxa_adm,"+
                                                                       "@vlr_acrescimo)"
                    };
                    // A single server timestamp serves as the insertion and alteration time, and
                    // it is also the value passed to TrataData for the emission date below.
                    var dt = dbcon.GetDateTimeServer();
                    // The payment id is generated before the insert because the installment rows
                    // written afterwards need it as their parent key.
                    var idPdvVendaCfPgto = dbcon.GenerateID("exp_pdv_venda_cf_pgto", "id_pdv_venda_cf_pgto");

                    dbcmd.Parameters["@id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["@id_pdv_venda_cf_pgto"] = idPdvVendaCfPgto;
                    dbcmd.Parameters["@id_pdv_venda_cf"] = idCf;
                    dbcmd.Parameters["@id_forma_pgto"] = item.IdFormaPgto;

                    // A zero or negative condition id is stored as 0. The same IdCondPgto > 0 test
                    // later decides whether installments are written at all.
                    dbcmd.Parameters["@id_cond_pgto"] = item.IdCondPgto > 0 ? item.IdCondPgto : 0;

                    dbcmd.Parameters["@vlr_acrescimo"] = item.VlrAcrescimo;

                    // Administrator data is stored only for a positive IdAdministradora. Otherwise
                    // supplier, administrator and CNPJ go out as null and the administration fee
                    // rate goes out as 0.
                    if (item.IdAdministradora > 0)
                    {
                        dbcmd.Parameters["@id_fornecedor"] = item.IdFornecedor;
                        dbcmd.Parameters["@id_administradora"] = item.IdAdministradora;
                        dbcmd.Parameters["@cnpj"] = item.Cnpj;
                        dbcmd.Parameters["@perc_taxa_adm"] = item.PercTaxaAdm;
                    }
                    else
                    {
                        dbcmd.Parameters["@id_administradora"] = null;
                        dbcmd.Parameters["@id_fornecedor"] = null;
                        dbcmd.Parameters["@cnpj"] = null;
                        dbcmd.Parameters["@perc_taxa_adm"] = 0;
                    }
                    dbcmd.Parameters["@vlr_recebido"] = item.VlrRecebido;
                    dbcmd.Parameters["@vlr_pago"] = item.VlrPago;
                    dbcmd.Parameters["@vlr_troco"] = item.VlrTroco;

                    // A non-empty host NSU is what marks a payment as TEF. Only then are the card
                    // fields copied. Otherwise all TEF columns are null, except the tef flag,
                    // which is written as 0.
                    if (!string.IsNullOrEmpty(item.TefNsuHost))
                    {
                        dbcmd.Parameters["@tef_nsu_host"] = item.TefNsuHost;
                        dbcmd.Parameters["@tef_nsu_sitef"] = item.TEFNsuSitef;
                        dbcmd.Parameters["@tef_datahora_transacao"] = TrataData(item.TEFDatahoraTransacao.ToDateTime(), item.DatahoraEmissao.ToDateTime());
                        dbcmd.Parameters["@tef_vlr_taxa_embarque"] = item.TEFVlrAcrescimoTaxa;
                        dbcmd.Parameters["@tef_vlr_taxa_servico"] = item.TEFVlrAcrescimoServico;
                        dbcmd.Parameters["@tef_vlr_saque"] = item.TEFVlrAcrescimoSaque;
                        dbcmd.Parameters["@tef_bandeira"] = item.TEFBandeira;
                        dbcmd.Parameters["@tef_tipo_pgto"] = item.TEFTipoPgto;
                        dbcmd.Parameters["@tef_desconto_rede_cielo"] = item.TEFDescontoRedeCielo;
                        dbcmd.Parameters["@tef"] = item.Tef;
                        dbcmd.Parameters["@tef_rede"] = item.TEFRede;
                    }
                    else
                    {
                        dbcmd.Parameters["@tef_nsu_host"] = null;
                        dbcmd.Parameters["@tef_nsu_sitef"] = null;
                        dbcmd.Parameters["@tef_datahora_transacao"] = null;
                        dbcmd.Parameters["@tef_vlr_taxa_embarque"] = null;
                        dbcmd.Parameters["@tef_vlr_taxa_servico"] = null;
                        dbcmd.Parameters["@tef_vlr_saque"] = null;
                        dbcmd.Parameters["@tef_bandeira"] = null;
                        dbcmd.Parameters["@tef_tipo_pgto"] = null;
                        dbcmd.Parameters["@tef_desconto_rede_cielo"] = null;
                        // The tef flag is set to 0 explicitly, not null, for non-TEF payments,
                        // unlike the other TEF columns.
                        dbcmd.Parameters["@tef"] = 0;
                        dbcmd.Parameters["@tef_rede"] = null;
                    }

                    dbcmd.Parameters["@datahora_emissao"] = TrataData(item.DatahoraEmissao.ToDateTime(), dt);
                    dbcmd.Parameters["@datahora_insercao"] = dt;
                    dbcmd.Parameters["@datahora_alteracao"] = dt;

                    // The generated id is kept for the installment loops that follow.
                    Int64 idPgto = idPdvVendaCfPgto;

                    // Success means ExecuteNonQuery returned zero or more. On failure no
                    // installments are written and a warning is logged.
                    ret = dbcmd.ExecuteNonQuery() > -1;

                    if (ret)
                    {
                        // Installments are written only when the payment has a positive condition
                        // id, even if the file lists conditions for it.
                        if (idPgto != -1 && (item.IdCondPgto > 0))
                        {
                            // ret &= keeps the loop going after a failed condition but makes the
                            // method return false if any condition fails. Each call advances
                            // nrParcela by one for each title it creates.
                            foreach (ArqPdvCfPgtoCond cond in item.CfPgtoCond)
                            {
                                cond.LancFin.Aberto = cond.LancFin.Aberto;
                                ret &= GravaPdvVendaCfPgtoCond(idCf, idPgto, Coo, cond, ref nrParcela, nomeArquivo);
                            }
                            // Administrator conditions use nrParcelaAdm, so their titles are
                            // numbered separately from the normal installments above.
                            foreach (ArqPdvCfPgtoCond cond in item.CfPgtoCondAdm)
                            {
                                cond.LancFin.Aberto = cond.LancFin.Aberto;
                                ret &= GravaPdvVendaCfPgtoCond(idCf, idPgto, Coo, cond, ref nrParcelaAdm, nomeArquivo);
                            }
                        }
                    }
                    else
                    {
                        // Only the payment insert's own failure is logged here. Failures inside
                        // the condition calls are logged by those methods.
                        GravaLogAviso("Erro ao gravar as formas de pagamento do arquivo de venda de cupom fiscal " + nomeArquivo);
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is recorded with the file name and ret is returned without
                // rethrowing.
                string Erro = "Exceção ao gravar as formas de pagamento do arquivo de venda de cupom fiscal " + nomeArquivo + ".";
                this.TrataExcecao(ex, Erro, true);
                GravaLogAviso(Erro);
            }

            return ret;
        }

        /// <summary>
        /// Writes one payment condition. Credit entries get an installment row, then a financial
        /// title through GravaPdvVendaCfFinanceiro, and finally the title id is stored on the
        /// installment row. Any other entry type only creates the financial title. nrParc is passed
        /// through by ref so the title numbering continues from the caller's counter.
        /// </summary>
        private bool GravaPdvVendaCfPgtoCond(Int64 idCf, Int64 idCfVenPgto, Int64 Coo, ArqPdvCfPgtoCond item, ref Int32 nrParc, string nomeArquivo)
        {
            // Starts as failure, so a null dbcon leaves nothing written and returns false.
            bool ret = false;
            try
            {
                if (dbcon != null)
                {
                    // Only Credito (revenue) entries get an installment row in exp_pdv_venda_cf_pgto_cond.
                    // Any other type writes just the financial title and has no row to link it to.
                    if (item.LancFin.TipoTrans == EnmTipoLancamento.Credito)
                    {
                        // dbcmd is replaced here, and again for the update below, so the
                        // statements run one after another on the shared field.
                        dbcmd = new DatabaseCommand(dbcon)
                        {
                            CommandText = "insert into exp_pdv_venda_cf_pgto_cond " +
                                                                        "(id_empresa, " +
                                                                        "id_pdv_venda_cf_pgto_cond," +
                                                                        "id_pdv_venda_cf, " +
                                                                        "id_pdv_venda_cf_pgto, " +
                                                                        "num_parcela, " +
                                                                        "data_vcto, " +
                                                                        "datahora_insercao, " +
                                                                        "datahora_alteracao, " +
                                                                        "vlr_parcela)" +
                                                 "values(@id_empresa, " +
                                                                        "@id_pdv_venda_cf_pgto_cond," +
                                                                        "@id_pdv_venda_cf, " +
                                                                        "@id_pdv_venda_cf_pgto, " +
                                                                        "@num_parcela, " +
                                                                        "@data_vcto, " +
                                                                        "@datahora_insercao, " +
                                                                        "@datahora_alteracao," +
                                                                        "@vlr_parcela)"
                        };

                        var dt = dbcon.GetDateTimeServer();
                        // The installment id is generated before the insert because the later
                        // update locates the row by this id.
                        var id = dbcon.GenerateID("exp_pdv_venda_cf_pgto_cond", "id_pdv_venda_cf_pgto_cond");

                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["id_pdv_venda_cf_pgto_cond"] = id;
                        dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                        dbcmd.Parameters["id_pdv_venda_cf_pgto"] = idCfVenPgto;
                        dbcmd.Parameters["num_parcela"] = item.NumParcela;
                        // Converting to a short date string and back drops the time of day, so a
                        // due date that carries a time is stored as midnight of that day. The
                        // result depends on the current culture's short date format parsing back.
                        dbcmd.Parameters["data_vcto"] = item.DataVcto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["vlr_parcela"] = item.VlrParcela;
                        dbcmd.Parameters["datahora_insercao"] = dt;
                        dbcmd.Parameters["datahora_alteracao"] = dt;

                        Int64 idCfVenPgtoCond = id;

                        // Success means ExecuteNonQuery returned zero or more. On failure no title
                        // is created and a warning is logged.
                        ret = dbcmd.ExecuteNonQuery() > -1;

                        if (ret)
                        {
                            if (idCfVenPgtoCond != -1)
                            {
                                Int64 idLancFintitulo;
                                // The title is created only after its installment row exists, so
                                // the row is already there to be linked. This call also advances
                                // nrParc when it sets the title's installment number.
                                ret = GravaPdvVendaCfFinanceiro(item.LancFin, Coo, out idLancFintitulo, ref nrParc, nomeArquivo);
                                if (ret)
                                {
                                    // The financial method leaves the id at -1 when its insert
                                    // fails, so in that case the installment row is left without a
                                    // title id.
                                    if (idLancFintitulo != -1)
                                    {
                                        // The two numeric ids are written straight into the SQL
                                        // text, and the row is matched by the id generated above.
                                        dbcmd = new DatabaseCommand(dbcon)
                                        {
                                            CommandText = "update exp_pdv_venda_cf_pgto_cond set " +
                                            "id_lanc_fin_titulo = " + idLancFintitulo + " " +
                                            "where id_pdv_venda_cf_pgto_cond = " + idCfVenPgtoCond
                                        };

                                        ret = dbcmd.ExecuteNonQuery() > -1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when the installment insert reports a negative result, and
                            // the method returns false.
                            GravaLogAviso("Erro ao gravar as condições das formas de pagamento do arquivo de venda de cupom fiscal " + nomeArquivo);
                        }
                    }
                    else
                    {
                        // Non-credit entries get only a financial title. The returned id is
                        // discarded because there is no installment row to link it to.
                        Int64 idLancFintitulo;
                        ret = GravaPdvVendaCfFinanceiro(item.LancFin, Coo, out idLancFintitulo, ref nrParc, nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only TrataExcecao is called here, and ret is returned in whatever state it had
                // reached.
                string Erro = "Exceção ao gravar as condições das formas de pagamento do arquivo de venda de cupom fiscal " + nomeArquivo + ".";
                this.TrataExcecao(ex, Erro, true);
            }

            return ret;
        }

        /// <summary>
        /// Creates one financial title for a payment condition and, when a cheque with a positive
        /// value is attached, a cheque record linked to it. The title id comes back through
        /// idLancFintitulo. It stays -1 if the connection is missing or the insert fails, and
        /// callers check ret before using it. nrParcela supplies the installment number and is
        /// incremented for the next title.
        /// </summary>
        private bool GravaPdvVendaCfFinanceiro(ArqPdvCfFinanceiro financeiro, Int64 Coo, out Int64 idLancFintitulo, ref Int32 nrParcela, string nomeArquivo)
        {
             bool ret = false;

             // The out parameter is assigned before anything else so that every path, including
             // the null-connection and exception paths, leaves it set.
             idLancFintitulo = -1;
             try
             {
                 if (dbcon != null)
                 {
                     // Stays 0, so the history text always ends in "/ OPER 0".
                     Int32 nrOperCaixa = 0;

                     // The digit inside the title code: 1 for credit entries, 2 for any other
                     // type.
                     var tipo = (financeiro.TipoTrans == EnmTipoLancamento.Credito) ? 1 : 2;

                     // Spaces are removed from the PDV code before it goes into the title code.
                     // The history line below uses the original code with spaces.
                     var pdv = financeiro.codPDV.Replace(" ", "");

                     // Coo is formatted with at least seven digits, so 345 becomes "0000345", and
                     // a larger number keeps all its digits. For a credit entry with Coo 345 and
                     // nrParcela 3, the code is "C", the padded PDV code, "1", "0000345" and "/3".
                     // nrParcela here is the value before the increment at num_parcela, so the
                     // suffix matches the stored installment number.
                     var codtitulo = "C" + pdv.FillToLeft('0', 5) + tipo + Coo.ToString("0000000") + "/" + nrParcela;

                     var historico = "VDA PDV " + financeiro.codPDV + " / OPER " + nrOperCaixa;

                     dbcmd = new DatabaseCommand(dbcon)
                     {
                         CommandText = "insert into exp_lanc_fin_titulo " +
                                                                 "(id_empresa, " +
                                                                 "id_lanc_fin_titulo," +
                                                                 "cod_evento, " +
                                                                 "id_cliente, " +
                                                                 "num_parcela, " +
                                                                 "cod_titulo, " +
                                                                 "id_forma_pgto, " +
                                                                 "id_administradora, " +
                                                                 "historico, " +
                                                                 "tipo_pgto, " +
                                                                 "cod_status, " +
                                                                 "datahora_insercao, " +
                                                                 "datahora_alteracao, " +
                                                                 "data_entrada, " +
                                                                 "data_emissao, " +
                                                                 "data_vcto_inicial, " +
                                                                 "data_vcto, " +
                                                                 "data_pgto, " +
                                                                 "vlr_titulo, " +
                                                                 "vlr_inicial, " +
                                                                 "vlr_pago, " +
                                                                 "vlr_sem_tx_adm, " +
                                                                 "perc_juros)" +
                                      "values(@id_empresa," +
                                                                 "@id_lanc_fin_titulo," +
                                                                 "@cod_evento, " +
                                                                 "@id_cliente, " +
                                                                 "@num_parcela, " +
                                                                 "@cod_titulo, " +
                                                                 "@id_forma_pgto, " +
                                                                 "@id_administradora, " +
                                                                 "@historico, " +
                                                                 "@tipo_pgto, " +
                                                                 "@cod_status, " +
                                                                 "@datahora_insercao, " +
                                                                 "@datahora_alteracao, " +
                                                                 "@data_entrada, " +
                                                                 "@data_emissao, " +
                                                                 "@data_vcto_inicial, " +
                                                                 "@data_vcto, " +
                                                                 "@data_pgto, " +
                                                                 "@vlr_titulo, " +
                                                                 "@vlr_inicial, " +
                                                                 "@vlr_pago, " +
                                                                 "@vlr_sem_tx_adm, " +
                                                                 "@perc_juros)"
                     };

                     var dt = dbcon.GetDateTimeServer();
                     // The title id is generated up front because it is returned to the caller and
                     // used for the cheque record.
                     var id = dbcon.GenerateID("exp_lanc_fin_titulo", "id_lanc_fin_titulo");

                     dbcmd.Parameters["id_empresa"] = _idEmpresa;
                     dbcmd.Parameters["id_lanc_fin_titulo"] = id;
                     // The event code is the same fixed value for every title written by this
                     // method.
                     dbcmd.Parameters["cod_evento"] = "100";
                     // A zero or negative client id is stored as null.
                     if (financeiro.IdCliente > 0)
                     {
                         dbcmd.Parameters["id_cliente"] = financeiro.IdCliente;
                     }
                     else
                     {
                         dbcmd.Parameters["id_cliente"] = null;
                     }
                     // The post-increment stores the current number and advances the caller's
                     // counter. The counter therefore moves once this parameter is set, whether or
                     // not the insert succeeds. For example, a counter at 3 stores 3 and leaves 4
                     // for the next title.
                     dbcmd.Parameters["num_parcela"] = nrParcela++;
                     dbcmd.Parameters["cod_titulo"] = codtitulo;
                     dbcmd.Parameters["id_forma_pgto"] = financeiro.CodFormaPgto;
                     // Any nonzero administrator id is stored, and zero becomes null.
                     if (financeiro.IDAdministradora != 0)
                     {
                         dbcmd.Parameters["id_administradora"] = financeiro.IDAdministradora;
                     }
                     else
                     {
                         dbcmd.Parameters["id_administradora"] = null;
                     }
                     dbcmd.Parameters["historico"] = historico;
                     // Credit entries get payment type "C", and every other type gets "D",
                     // matching the digit chosen for the title code.
                     dbcmd.Parameters["tipo_pgto"] = (financeiro.TipoTrans == EnmTipoLancamento.Credito) ? "C" : "D";
                     // An open title is stored with status "AB", no payment date and amount paid
                     // 0. A closed title is stored with status "BT", the server time as payment
                     // date, and the full title value as amount paid.
                     dbcmd.Parameters["cod_status"] = financeiro.Aberto ? "AB" : "BT";
                     dbcmd.Parameters["datahora_insercao"] = dt;
                     dbcmd.Parameters["datahora_alteracao"] = dt;
                     dbcmd.Parameters["data_entrada"] = dt;
                     dbcmd.Parameters["data_emissao"] = dt;
                     // The initial and current due dates are both the file's due date with its
                     // time of day removed, so they are equal on a new title.
                     dbcmd.Parameters["data_vcto_inicial"] = financeiro.DtVenc.ToDateTime().ToShortDateString().ToDateTime();
                     dbcmd.Parameters["data_vcto"] = financeiro.DtVenc.ToDateTime().ToShortDateString().ToDateTime();
                     if (financeiro.Aberto)
                     {
                         dbcmd.Parameters["data_pgto"] = null;
                     }
                     else
                     {
                         dbcmd.Parameters["data_pgto"] = dt;
                     }
                     dbcmd.Parameters["vlr_titulo"] = financeiro.VlrTit;
                     dbcmd.Parameters["vlr_sem_tx_adm"] = financeiro.VlrSemTxAdm;
                     dbcmd.Parameters["vlr_inicial"] = financeiro.VlrTit;
                     // For example, a closed title of 150 is written with vlr_titulo, vlr_inicial
                     // and vlr_pago all 150, while an open one has vlr_pago 0.
                     dbcmd.Parameters["vlr_pago"] = financeiro.Aberto ? 0 : financeiro.VlrTit;
                     // The general interest rate is taken from the parameters when both Parametros
                     // and ParamFinanceiro are present, and otherwise 0.
                     dbcmd.Parameters["perc_juros"] = Parametros != null && Parametros.ParamFinanceiro != null ? Parametros.ParamFinanceiro.perc_juros_geral : 0;

                     Int64 idLancFinTitulo = id;

                     // The id is handed out before the insert runs and is reset below if the
                     // insert reports failure.
                     idLancFintitulo = idLancFinTitulo;

                     ret = dbcmd.ExecuteNonQuery() > -1;

                     if (!ret)
                     {
                         // Resetting to -1 makes the caller skip linking this title to its
                         // installment row.
                         idLancFintitulo = -1;
                         GravaLogAviso("Erro ao gravar os financeiros do arquivo de venda de cupom fiscal " + nomeArquivo);
                     }

                     if (ret)
                     {
                         if (idLancFintitulo != -1)
                         {
                             // A cheque record is written only when the title was saved, a cheque
                             // object exists and its value is above 0.
                             if (financeiro.Cheque != null && financeiro.Cheque.Valor > 0)
                             {
                                 var chequeIde = new MdLancFinCheque();
                                 // CopyInstance is called on the file's cheque with the new
                                 // record's Cheque as target. The company and title ids are then
                                 // set on the wrapper record so the cheque points at the title
                                 // just created.
                                 financeiro.Cheque.CopyInstance(chequeIde.Cheque);
                                 chequeIde.IdEmpresa = _idEmpresa;
                                 chequeIde.IdLancFinTitulo = idLancFintitulo;
                                 Int32? key = null;
                                 // ret &= makes the method return false when the cheque insert
                                 // fails, even though the title row already exists.
                                 ret &= bsFinanCheque.Insert(chequeIde, out key);

                                 if (!ret)
                                 {
                                     GravaLogAviso("Erro ao gravar os cheques dos financeiros do arquivo de venda de cupom fiscal " + nomeArquivo);
                                 }
                             }
                         }
                     }
                 }
             }
             catch (Exception ex)
             {
                 // The exception is logged and ret is returned. If the id was already assigned
                 // before the failure, the out parameter still holds it, so callers rely on ret.
                 string erro = "Exceção ao gravar os financeiros do arquivo de venda de cupom fiscal " + nomeArquivo + ".";
                 this.TrataExcecao(ex, erro, true);
             }

             return ret;
        }

        /// <summary>
        /// Links coupon idCf to order codPedido with one row. Then, for each renegotiated payment
        /// entry of that same order, it calls GravaPdvFormasPedidoRenegociadas. Entries for other
        /// orders in formasPedido are ignored.
        /// </summary>
        private bool GravaPdvVendaCfPedido(Int64 idCf, int codPedido, List<ArqPdvCfPgtoPedidoRenegociado> formasPedido)
        {
            // Starts as failure, so a null dbcon returns false without writing.
            bool ret = false;

            try
            {
                if (dbcon != null)
                {
                    // Like the other inserts here, this one replaces the shared dbcmd field.
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_cf_pedido " +
                                                                 "(id_empresa, " +
                                                                 "id_pdv_venda_cf, " +
                                                                 "id_pedido_venda, " +
                                                                 "datahora_insercao, " +
                                                                 "datahora_alteracao)" +
                                                          "values(@id_empresa, " +
                                                                 "@id_pdv_venda_cf, " +
                                                                 "@id_pedido_venda, " +
                                                                 "@datahora_insercao, " +
                                                                 "@datahora_alteracao)"
                    };

                    // One server timestamp fills both the insertion and alteration columns.
                    var dt = dbcon.GetDateTimeServer();
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                    dbcmd.Parameters["id_pedido_venda"] = codPedido;
                    dbcmd.Parameters["datahora_insercao"] = dt;
                    dbcmd.Parameters["datahora_alteracao"] = dt;

                    // Success means ExecuteNonQuery returned zero or more. The renegotiated
                    // entries are written only after the link row succeeds.
                    ret = dbcmd.ExecuteNonQuery() > -1;

                    if (!ret)
                    {
                        GravaLogAviso("Erro ao gravar o código do Pedido do arquivo de venda de cupom fiscal ");
                    }
                    else
                    {
                        // Only entries whose CodPedido equals codPedido are passed on. With no
                        // matching entry, ret stays true from the link insert.
                        foreach (ArqPdvCfPgtoPedidoRenegociado pga in formasPedido)
                        {
                            if (codPedido == pga.CodPedido)
                            {
                                // ret is assigned, not combined, so after the loop it holds the
                                // result of the last matching entry.
                                ret = GravaPdvFormasPedidoRenegociadas(idCf, pga);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded through TrataExcecao and ret is returned as it stood.
                string erro = "Exceção ao gravar o código do Pedido do arquivo de venda de cupom fiscal.";
                this.TrataExcecao(ex, erro, true);
            }

            return ret;
        }
    }
}
