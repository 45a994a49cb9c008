/*
 * Writes one parsed sale file from a PDV into the exp_pdv_venda_cf tables. It either inserts a new
 * sale header with its SAT or NFC-e details, orders, items, tributes, payments and tip sellers, or
 * rewrites an existing header marked as training. GravaPdvVendaCf drives the flow: it fills a
 * missing DataMovto with TratarDataMovto, skips files that CfProcessado reports as done, then
 * branches on UpdateFiscal to UpdatePdvVendaCf or to the insert, and writes the child rows against
 * the header id. Every step shares the dbcon connection and reassigns the dbcmd field with a fresh
 * DatabaseCommand for each statement, so parameters never carry over between statements. Any
 * failed write after the header exists calls DesfazerProcessamentoCf with the header id and
 * returns false. Item writes share an MdTotaisTributos passed by ref so the header's tax columns
 * can be rewritten afterwards.
 */
using Akavache;
using FirebirdSql.Data.FirebirdClient;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using PDV.BL;
using PDV.BL.Classes;
using Prilalin.IntegracaoXml;
using System;
using System.Data;
using System.Linq;
using System.Reactive.Linq;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        /// <summary>
        /// Rewrites a header that matches the shifted PDV code with treinamento = 1, giving it the
        /// real PDV code and the fiscal values from the file, then looks its id up again. Any
        /// ExecuteNonQuery return above -1 counts as success, including zero affected rows.
        /// idCfVenda is filled only when the follow-up select succeeds.
        /// </summary>
        private bool UpdatePdvVendaCf(Arquivo100 arquivo, out long idCfVenda)
        {
            bool result = false;

            ArqPdvCf cf = arquivo.Cf;
            idCfVenda = 0;

            int CodPDV = cf.CodPDV.ToInt32();

            // The WHERE clause matches rows under this shifted code while the SET clause writes
            // the plain CodPDV. For example, CodPDV 5 matches cod_pdv 105 and rewrites it to 5,
            // while CodPDV 150 matches 150 and writes 150 back unchanged.
            int NewCodPDV = CodPDV > 100 ? CodPDV : CodPDV + 100;

            try
            {
                // With no connection nothing is written and the method returns false with
                // idCfVenda still 0.
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = "update exp_pdv_venda_cf set cod_pdv =  " + CodPDV.ToString() +
                        ",coo = @coo, ccf = @ccf," +
                        " datahora_emissao = @datahora_emissao, update_venda_fiscal = @update_venda_fiscal," +
                        " datahora_alteracao = @datahora_alteracao, treinamento = @treinamento, modelo_doc = @modelo_doc, num_serie_eqpto = @num_serie_eqpto" +
                        " where id_dbpdv = @id_dbpdv and treinamento = 1 and cod_pdv = @cod_pdv and data_movto = @data_movto" ;
                    // The change time comes from the database server clock rather than the PDV's
                    // local clock. The insert path and the item writer do the same.
                    DateTime datahoraserv = dbcon.GetDateTimeServer();

                    dbcmd.Parameters["ccf"] = cf.Ccf;
                    // Emission time goes through TrataData together with the movement date, the
                    // same way as in the insert path and for each item.
                    dbcmd.Parameters["datahora_emissao"] = TrataData(cf.DatahoraEmissao.ToDateTime(), cf.DataMovto.ToDateTime());
                    dbcmd.Parameters["datahora_alteracao"] = datahoraserv;
                    // Writes 1 to flag the header as rewritten by a fiscal file; the insert path
                    // writes 0 to this column.
                    dbcmd.Parameters["update_venda_fiscal"] = 1;
                    dbcmd.Parameters["coo"] = cf.Coo;
                    dbcmd.Parameters["treinamento"] = cf.treinamento;
                    dbcmd.Parameters["id_dbpdv"] = cf.IdDbpdv;
                    dbcmd.Parameters["num_serie_eqpto"] = cf.NumSerieECF;
                    dbcmd.Parameters["modelo_doc"] = cf.ModeloDoc;
                    dbcmd.Parameters["data_movto"] = cf.DataMovto;
                    dbcmd.Parameters["cod_pdv"] = NewCodPDV;
                    result = dbcmd.ExecuteNonQuery() > -1;

                    if (result)
                    {
                        // Finds the header again by the now-rewritten plain PDV code, COO and
                        // movement date to get its id. These values are concatenated into the SQL
                        // text rather than bound as parameters.
                        var sqlCfVenda = "select id_pdv_venda_cf from exp_pdv_venda_cf where id_dbpdv = " + cf.IdDbpdv.ToString() + " and cod_pdv = " + CodPDV.ToString()
                            + " and coo = " + cf.Coo.ToString() + " and data_movto = " + cf.DataMovto.ToQuoted();
                        var dtCfVenda = dbcon.GetDataTable(sqlCfVenda);
                        // Only the first row is read. If the select returns no rows, Rows[0]
                        // throws, the catch block handles it, and idCfVenda stays 0.
                        idCfVenda = Convert.ToInt64(dtCfVenda.Rows[0]["id_pdv_venda_cf"]);
                    }
                    }
                }
            catch (Exception ex)
            {
                // The failure is reported twice: through TrataExcecao and as a warning log entry
                // that names the file.
                string errorMessange = "Exceção ao atualizar o arquivo de venda de cupom fiscal " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, errorMessange, true);
                GravaLogAviso(errorMessange);
            }

            return result;
        }

        /// <summary>
        /// Fills in a missing DataMovto on the cupom before any later step reads it. A value counts
        /// as missing when it converts to DateTime.MinValue; a DataMovto that converts is left
        /// untouched.
        /// </summary>
        private void TratarDataMovto(ArqPdvCf obj)
        {
            // This is the cutoff for plausible dates. Below it, an opening's data_movto is
            // replaced by its emission time, and DataMovto is filled only when the resolved date
            // lies after it.
            var dataBase = new DateTime(2000, 1, 1);
            var dataMovto = obj.DataMovto.ToDateTimeOrDefault(DateTime.MinValue);
            if (dataMovto == DateTime.MinValue)
            {
                // Takes the most recent cash-register opening for this PDV, ordered by emission
                // time descending, as the source for the movement date.
                var existeCaixaAberto = dbcon.GetDataTable("select top 1 datahora_emissao, data_movto from exp_pdv_abertura_caixa where cod_pdv = " + obj.CodPDV.ToInt32() + " order by datahora_emissao desc");
                if (existeCaixaAberto.Rows.Count > 0)
                {
                    // The query asks for one row, so the loop body runs once. An opening whose
                    // data_movto converts to a date before 2000-01-01, or fails to convert, falls
                    // back to its datahora_emissao.
                    foreach (DataRow row in existeCaixaAberto.Rows)
                    {
                        dataMovto = row["data_movto"].ToDateTimeOrDefault(DateTime.MinValue);
                        if (dataMovto < dataBase)
                        {
                            dataMovto = row["datahora_emissao"].ToDateTimeOrDefault(DateTime.MinValue);
                        }
                    }
                }
                else
                {
                    // With no opening on record, the cupom's own emission time is the only
                    // candidate.
                    dataMovto = obj.DatahoraEmissao.ToDateTimeOrDefault(DateTime.MinValue);
                }

                // The resolved date only decides whether DataMovto is filled; the value written is
                // taken from the cupom's DatahoraEmissao. If no candidate is after 2000-01-01,
                // DataMovto stays as it was.
                if (dataMovto > dataBase)
                {
                    // ToShortDateString drops the time part, and its text format follows the
                    // current culture.
                    obj.DataMovto = obj.DatahoraEmissao.ToDateTime().ToShortDateString();
                }
            }
        }

        /// <summary>
        /// Returns true when the file was written, or had already been processed, and false on any
        /// failed write or exception. processado tells the caller that the file was skipped as
        /// already done. idCfVenda carries the generated header id on the insert path.
        /// </summary>
        private bool GravaPdvVendaCf(Arquivo100 arquivo, out bool processado, out long idCfVenda)
        {
            bool result = false;

            processado = false;
            ArqPdvCf cf = arquivo.Cf;
            // The header id used for every child row and for undoing work. It stays 0 until the
            // insert id is generated or UpdatePdvVendaCf returns one, and the catch block undoes
            // work only when it is above 0.
            long CfVenda = 0;
            idCfVenda = 0;

            try
            {
                // Runs first so that every later step, CfProcessado included, receives the cupom
                // with DataMovto already filled.
                TratarDataMovto(cf);

                // An already processed file counts as success: the caller gets true with
                // processado set, and nothing is written.
                if (CfProcessado(arquivo))
                {
                    ExibeExcecao(arquivo.nomeArquivo);
                    processado = true;
                    return true;
                }

                if (dbcon != null)
                {
                    // UpdateFiscal chooses between rewriting an existing header and inserting a
                    // new one. The order, item, tax and payment block further down runs only when
                    // UpdateFiscal is 0.
                    if (arquivo.Cf.UpdateFiscal.ToBool())
                    {
                        result = UpdatePdvVendaCf(arquivo, out CfVenda);
                    }
                    else
                    {
                        dbcmd = new DatabaseCommand(dbcon);
                        dbcmd.CommandText = "insert into exp_pdv_venda_cf (id_empresa, id_pdv_venda_cf, cod_pdv," +
                            " id_operador_caixa, datahora_emissao, data_movto, id_cliente, coo, num_serie_eqpto, ccf, cancelado," +
                            " vlr_subtotal, vlr_desconto, vlr_acrescimo, vlr_desconto_total, vlr_acrescimo_total, vlr_total," +
                            " vlr_base_icms, vlr_icms, vlr_ipi, vlr_pis, vlr_cofins, vlr_total_tributos, vlr_total_tributos_fed, vlr_total_tributos_est, vlr_total_tributos_mun," +
                            " doc_cliente, nome_cliente, datahora_insercao, datahora_alteracao, modelo_doc, treinamento," +
                            " update_venda_fiscal, id_dbpdv, processado, cod_comanda, cod_devolucao) values " +
                            " (@id_empresa, @id_pdv_venda_cf, @cod_pdv, @id_operador_caixa, @datahora_emissao, @data_movto," +
                            " @id_cliente, @coo, @num_serie_eqpto, @ccf, @cancelado, @vlr_subtotal, @vlr_desconto," +
                            " @vlr_acrescimo, @vlr_desconto_total, @vlr_acrescimo_total, @vlr_total, @vlr_base_icms, @vlr_icms, @vlr_ipi,@vlr_pis,@vlr_cofins, @vlr_total_tributos, @vlr_total_tributos_fed, @vlr_total_tributos_est, @vlr_total_tributos_mun, @doc_cliente," +
                            " @nome_cliente, @datahora_insercao, @datahora_alteracao, @modelo_doc," +
                            " @treinamento, @update_venda_fiscal, @id_dbpdv, null, @cod_comanda, @cod_devolucao) ";
                        DateTime datahoraserv = dbcon.GetDateTimeServer();
                        // The new primary key is generated before the insert, so the id is already
                        // known for the COO fallback and the child rows without reading it back.
                        long idvenda = dbcon.GenerateID("exp_pdv_venda_cf", "id_pdv_venda_cf");

                        dbcmd.Parameters["id_empresa"] = cf.IdEmpresa;
                        dbcmd.Parameters["id_pdv_venda_cf"] = idvenda;
                        dbcmd.Parameters["id_operador_caixa"] = cf.IdOperadorCaixa;
                        dbcmd.Parameters["datahora_emissao"] = TrataData(cf.DatahoraEmissao.ToDateTime(), cf.DataMovto.ToDateTime());
                        // The round trip through ToShortDateString strips the time, so data_movto
                        // stores midnight of the movement day.
                        var dataMovto = cf.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["data_movto"] = dataMovto;
                        // Client ids of 0 or below are stored as NULL instead of as a client
                        // reference.
                        if (cf.IdCliente > 0)
                        {
                            dbcmd.Parameters["id_cliente"] = cf.IdCliente;
                        }
                        else
                        {
                            dbcmd.Parameters["id_cliente"] = null;
                        }
                        dbcmd.Parameters["cod_pdv"] = cf.CodPDV;
                        dbcmd.Parameters["num_serie_eqpto"] = cf.NumSerieECF;
                        dbcmd.Parameters["ccf"] = cf.Ccf;
                        dbcmd.Parameters["cancelado"] = cf.Cancelado;
                        dbcmd.Parameters["vlr_subtotal"] = cf.VlrSubtotal;
                        dbcmd.Parameters["vlr_desconto"] = cf.VlrDesconto;
                        dbcmd.Parameters["vlr_acrescimo"] = cf.VlrAcrescimo;
                        dbcmd.Parameters["vlr_desconto_total"] = cf.VlrDescontoTotal;
                        dbcmd.Parameters["vlr_acrescimo_total"] = cf.VlrAcrescimoTotal;
                        dbcmd.Parameters["vlr_total"] = cf.VlrTotal;
                        dbcmd.Parameters["vlr_base_icms"] = cf.VlrTotal;
                        dbcmd.Parameters["vlr_icms"] = cf.VlrICMS;
                        dbcmd.Parameters["vlr_ipi"] = cf.VlrIpi;
                        dbcmd.Parameters["vlr_pis"] = cf.VlrPis;
                        dbcmd.Parameters["vlr_cofins"] = cf.VlrCofins;
                        dbcmd.Parameters["vlr_total_tributos"] = cf.VlrTotalTributos;
                        dbcmd.Parameters["vlr_total_tributos_fed"] = cf.VlrTotalTributosFed;
                        dbcmd.Parameters["vlr_total_tributos_est"] = cf.VlrTotalTributosEst;
                        dbcmd.Parameters["vlr_total_tributos_mun"] = cf.VlrTotalTributosMun;
                        dbcmd.Parameters["doc_cliente"] = cf.DocCliente;
                        dbcmd.Parameters["nome_cliente"] = cf.NomeCliente;
                        dbcmd.Parameters["datahora_insercao"] = datahoraserv;
                        dbcmd.Parameters["datahora_alteracao"] = datahoraserv;
                        dbcmd.Parameters["cod_mesa"] = cf.CodComanda;
                        dbcmd.Parameters["id_dbpdv"] = cf.IdDbpdv;
                        // A missing model defaults to "2D" and a missing training flag to 0.
                        // GravaPdvVendaCfItem applies the same "2D" default.
                        dbcmd.Parameters["modelo_doc"] = cf.ModeloDoc.IsNullOrEmpty() ? "2D" : cf.ModeloDoc;
                        dbcmd.Parameters["treinamento"] = cf.treinamento.IsNull() ? 0 : cf.treinamento;
                        // Writes 0 for a header created by a plain insert; UpdatePdvVendaCf writes
                        // 1.
                        dbcmd.Parameters["update_venda_fiscal"] = 0;
                        dbcmd.Parameters["cod_comanda"] = cf.CodComanda;
                        dbcmd.Parameters["cod_devolucao"] = cf.CodDevolucao;

                        // The id is assigned before the insert runs, so an exception inside
                        // ExecuteNonQuery still reaches the undo in the catch block with this id.
                        CfVenda = idvenda;
                        idCfVenda = CfVenda;
                        // The COO is decided only once the id exists. With no ECF serial and no
                        // COO, the header id becomes the COO, so id 4321 gives coo 4321.
                        // Otherwise, a model 65 sale outside training gets COO 0. The changed
                        // cf.Coo is also what GravaPdvVendaCfPgto receives later.
                        if (String.IsNullOrEmpty(cf.NumSerieECF) && cf.Coo == 0)
                        {
                            cf.Coo = CfVenda;
                        }
                        else if (cf.ModeloDoc == "65" && cf.treinamento == 0)
                        {
                            cf.Coo = 0;
                        }

                        dbcmd.Parameters["coo"] = cf.Coo;

                        result = dbcmd.ExecuteNonQuery() > -1;
                    }

                    // Child rows are written only when the header write succeeded and a header id
                    // is known. A failed header write is only logged and returns false.
                    if (result)
                    {
                        if (CfVenda > 0)
                        {
                            // Model 59 gets a SAT detail row, and model 65 gets an NFC-e row plus
                            // an emitter row, each only for sales that are neither cancelled nor
                            // in training. Other models, or an empty model, skip both.
                            var hasModelo = arquivo.Cf.ModeloDoc;

                            if (hasModelo.IsNotNullOrEmpty())
                            {
                                if (arquivo.Cf.ModeloDoc == "59" && cf.Cancelado == 0 && cf.treinamento == 0)
                                {
                                    dbcmd = new DatabaseCommand(dbcon);
                                    dbcmd.CommandText = "insert into exp_pdv_venda_cf_sat (id_pdv_venda_cf, nserie_sat, ncfe, assinatura_qrcode," +
                                        " chave_acesso, vpis_st, vcofins_st, vbc_iss, viss, vpis_iss, vcofins_iss, vpisst_iss, vcofinsst_iss) values (@id_pdv_venda_cf," +
                                        " @nserie_sat, @ncfe, @assinatura_qrcode, @chave_acesso, @vpis_st, @vcofins_st, @vbc_iss, @viss, @vpis_iss," +
                                        " @vcofins_iss, @vpisst_iss, @vcofinsst_iss) ";

                                    dbcmd.Parameters["id_pdv_venda_cf"] = CfVenda;
                                    dbcmd.Parameters["nserie_sat"] = cf.Sat.NSerieSat;
                                    dbcmd.Parameters["ncfe"] = cf.Sat.NumCFe;
                                    dbcmd.Parameters["assinatura_qrcode"] = cf.Sat.AssinaturaQrCode;
                                    dbcmd.Parameters["chave_acesso"] = cf.Sat.ChaveAcesso;
                                    dbcmd.Parameters["vpis_st"] = cf.Sat.VlrPisSt;
                                    dbcmd.Parameters["vcofins_st"] = cf.Sat.VlrCofinsSt;
                                    dbcmd.Parameters["vbc_iss"] = cf.Sat.VlrBcIss;
                                    dbcmd.Parameters["viss"] = cf.Sat.VlrIss;
                                    dbcmd.Parameters["vpis_iss"] = cf.Sat.VlrPisIss;
                                    dbcmd.Parameters["vcofins_iss"] = cf.Sat.VlrCofinsIss;
                                    dbcmd.Parameters["vpisst_iss"] = cf.Sat.VlrPisStIss;
                                    dbcmd.Parameters["vcofinsst_iss"] = cf.Sat.VlrCofinsStIss;

                                    result = dbcmd.ExecuteNonQuery() > -1;
                                    if (!result)
                                    {
                                        // Each failure after the header exists calls
                                        // DesfazerProcessamentoCf with the header id and returns
                                        // false at once, so no later step runs.
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }

                                }
                            }

                            if (hasModelo.IsNotNullOrEmpty())
                            {
                                if (arquivo.Cf.ModeloDoc == "65" && cf.Cancelado == 0 && cf.treinamento == 0)
                                {
                                    dbcmd = new DatabaseCommand(dbcon);
                                    dbcmd.CommandText = "insert into exp_pdv_venda_cf_nfce (id_pdv_venda_cf, numero, serie, chave_acesso, " +
                                        "protocolo_autorizacao, datahora_autorizacao, ambiente, versao_aplic_sefaz, vlr_base_icms, vlr_icms_deson, " +
                                        "vlr_base_icms_st, vlr_icms_st, endereco_destinatario, qtde_itens, status, datahora_insercao," +
                                        "datahora_alteracao) " +
                                        "values (@id_pdv_venda_cf, @numero, @serie, @chave_acesso, @protocolo_autorizacao, @datahora_autorizacao, @ambiente, @versao_aplic_sefaz," +
                                        "@vlr_base_icms, @vlr_icms_deson, @vlr_base_icms_st, @vlr_icms_st, @endereco_destinatario, @qtde_itens, @status, @datahora_insercao, @datahora_alteracao)";

                                    dbcmd.Parameters["id_pdv_venda_cf"] = CfVenda;
                                    dbcmd.Parameters["numero"] = cf.NFCe.Numero;
                                    dbcmd.Parameters["serie"] = cf.NFCe.Serie;
                                    dbcmd.Parameters["chave_acesso"] = cf.NFCe.ChaveAcesso;
                                    dbcmd.Parameters["protocolo_autorizacao"] = cf.NFCe.ProtocoloAutorizacao;
                                    dbcmd.Parameters["datahora_autorizacao"] = cf.NFCe.DataHoraAutorizacao;
                                    dbcmd.Parameters["ambiente"] = cf.NFCe.Ambiente;
                                    dbcmd.Parameters["versao_aplic_sefaz"] = cf.NFCe.VersaoAplicSefaz;
                                    dbcmd.Parameters["vlr_base_icms"] = cf.NFCe.VlrBaseIcms;
                                    dbcmd.Parameters["vlr_icms_deson"] = cf.NFCe.VlrIcmsDeson;
                                    dbcmd.Parameters["vlr_base_icms_st"] = cf.NFCe.VlrBaseIcmsSt;
                                    dbcmd.Parameters["vlr_icms_st"] = cf.NFCe.VlrIcmsSt;
                                    dbcmd.Parameters["endereco_destinatario"] = cf.NFCe.EnderecoDestinatario;
                                    dbcmd.Parameters["qtde_itens"] = cf.NFCe.QtdeItens;
                                    dbcmd.Parameters["status"] = cf.NFCe.Status;
                                    // NFC-e rows are stamped with the local clock, unlike the
                                    // header and item rows, which use the database server time.
                                    dbcmd.Parameters["datahora_insercao"] = DateTime.Now;
                                    dbcmd.Parameters["datahora_alteracao"] = DateTime.Now;

                                    result = dbcmd.ExecuteNonQuery() > -1;
                                    if (!result)
                                    {
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }

                                    // The emitter row is written only after the NFC-e row
                                    // succeeded, and it carries the same id_pdv_venda_cf.
                                    dbcmd = new DatabaseCommand(dbcon);
                                    dbcmd.CommandText = "insert into exp_pdv_venda_cf_nfce_emitente" +
                                        "(id_pdv_venda_cf, razao_social, cnpj, ie, endereco_completo, datahora_insercao, datahora_alteracao)" +
                                        "values" +
                                        "(@id_pdv_venda_cf, @razao_social, @cnpj, @ie, @endereco_completo, @datahora_insercao, @datahora_alteracao)";
                                    dbcmd.Parameters["id_pdv_venda_cf"] = CfVenda;
                                    dbcmd.Parameters["razao_social"] = cf.NFCe.Emitente.RazaoSocial;
                                    dbcmd.Parameters["cnpj"] = cf.NFCe.Emitente.Cnpj;
                                    dbcmd.Parameters["ie"] = cf.NFCe.Emitente.Ie;
                                    dbcmd.Parameters["endereco_completo"] = cf.NFCe.Emitente.EnderecoCompleto;
                                    dbcmd.Parameters["datahora_insercao"] = DateTime.Now;
                                    dbcmd.Parameters["datahora_alteracao"] = DateTime.Now;
                                    result = dbcmd.ExecuteNonQuery() > -1;
                                    if (!result)
                                    {
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }
                                }
                            }

                            // Orders, items, tax totals, payments and tip sellers are written only
                            // for a newly inserted header; after UpdatePdvVendaCf this whole block
                            // is skipped.
                            if (cf.UpdateFiscal == 0)
                            {
                                if (arquivo.Cf.CodigosPedidos != null && arquivo.Cf.CodigosPedidos.Count > 0)
                                {
                                    // Every order code is attempted even after one fails, because
                                    // result is combined with &= and checked only after the loop.
                                    // A single failure still fails the whole file.
                                    foreach (var codigoPedido in arquivo.Cf.CodigosPedidos)
                                    {
                                        result &= GravaPdvVendaCfPedido(CfVenda, codigoPedido, arquivo.CfPgtoPedidoRenegociado);
                                    }
                                }

                                if (!result)
                                {
                                    DesfazerProcessamentoCf(CfVenda);
                                    return result;
                                }

                                // The same accumulator is passed by ref into each item write and
                                // on into GravaPdvVendaCfItemTributo. Its totals are written over
                                // the header's tax columns once all items are stored.
                                MdTotaisTributos totaisTributos = new MdTotaisTributos();
                                // Unlike the order loop, items stop at the first failure, and the
                                // header is undone.
                                foreach (ArqPdvCfItem item in arquivo.CfItem)
                                {
                                    result &= GravaPdvVendaCfItem(arquivo.nomeArquivo, CfVenda, arquivo.Cf, item, ref totaisTributos);
                                    if (!result)
                                    {
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }
                                }

                                if (result)
                                {
                                    dbcmd = new DatabaseCommand(dbcon);
                                    // Overwrites the vlr_icms, vlr_ipi, vlr_pis and vlr_cofins
                                    // values that were inserted from the file with the totals
                                    // gathered from the items.
                                    dbcmd.CommandText = "update exp_pdv_venda_cf set " +
                                        "vlr_icms = @vlr_icms, vlr_ipi = @vlr_ipi, vlr_pis = @vlr_pis, vlr_cofins = @vlr_cofins " +
                                        " where id_pdv_venda_cf = " + CfVenda.ToString();

                                    dbcmd.Parameters["vlr_icms"] = totaisTributos.Icms.VlrTributo;
                                    dbcmd.Parameters["vlr_ipi"] = totaisTributos.Ipi.VlrTributo;
                                    dbcmd.Parameters["vlr_pis"] = totaisTributos.Pis.VlrTributo;
                                    dbcmd.Parameters["vlr_cofins"] = totaisTributos.Cofins.VlrTributo;
                                    result = dbcmd.ExecuteNonQuery() > -1;
                                    if (!result)
                                    {
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }

                                    // Both counters start at 1 and are passed by ref through every
                                    // GravaPdvVendaCfPgto call. Numbering therefore continues from
                                    // one payment to the next instead of restarting for each
                                    // payment.
                                    int NumeroPagamento = 1;
                                    int NumeroAcrescimo = 1;

                                    foreach (ArqPdvCfPgto pgto in arquivo.CfPgto)
                                    {
                                        result &= GravaPdvVendaCfPgto(CfVenda, cf.Coo, pgto, ref NumeroPagamento, ref NumeroAcrescimo, arquivo.nomeArquivo);
                                        if (!result)
                                        {
                                            DesfazerProcessamentoCf(CfVenda);
                                            return result;
                                        }
                                    }

                                    // Tip sellers are written only when the list has entries; an
                                    // empty list leaves result unchanged.
                                    if (arquivo.VendedoresGorjeta.Count > 0)
                                        result &= GravaPdvVendaVendedoresGorjeta(CfVenda, arquivo.VendedoresGorjeta);

                                    if (!result)
                                    {
                                        DesfazerProcessamentoCf(CfVenda);
                                        return result;
                                    }
                                }
                            }
                            // Keeps the highest header id seen so far. For example, with 500
                            // stored and a CfVenda of 480 from a later file, 500 remains. This
                            // step is also reached after an update that found an id.
                            idsArquivosProcessados.IdPdvVendaCf = CfVenda > idsArquivosProcessados.IdPdvVendaCf ? CfVenda : idsArquivosProcessados.IdPdvVendaCf;
                        }
                    }
                    else
                    {
                        GravaLogAviso("Erro ao gravar o arquivo de venda de cupom fiscal " + arquivo.nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception fails the file. The partly written sale is undone only when a
                // header id had already been assigned.
                result = false;
                string errorMessange = "Exceção ao gravar o arquivo de venda de cupom fiscal " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, errorMessange, true);
                if (CfVenda > 0)
                    DesfazerProcessamentoCf(CfVenda);
            }

            return result;
        }

        /// <summary>
        /// Inserts one item row under header idCf, then writes its tributes through
        /// GravaPdvVendaCfItemTributo with the shared tax accumulator. Returns false on a failed
        /// insert or when an exception occurs before a result is set; otherwise it returns the
        /// tribute writer's result.
        /// </summary>
        private bool GravaPdvVendaCfItem(string nomeArquivo, long idCf, ArqPdvCf cupom, ArqPdvCfItem item, ref MdTotaisTributos totaisTributos)
        {
            bool result = false;
            // Uses the same "2D" default for a missing model as the header insert, and passes it
            // on to the tribute writer.
            string modeloDoc = cupom.ModeloDoc.IsNullOrEmpty() ? "2D" : cupom.ModeloDoc;
            // A cancelled cupom forces every one of its items to be stored as cancelled, whatever
            // the item's own flag says.
            bool cancelado = cupom.Cancelado.ToBool();

            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = "insert into exp_pdv_venda_cf_item (id_empresa,id_pdv_venda_cf_item, id_pdv_venda_cf, id_produto, descricao," +
                        " id_embalagem, id_vendedor, und, numero_item, cod_barra, cod_barra_embalagem, vlr_custo, vlr_unit, qtde, iat, vlr_bruto, vlr_desconto," +
                        " vlr_acrescimo, vlr_desconto_total, vlr_acrescimo_total, vlr_liquido, vlr_liquido_total, id_genero, id_grupo, id_subgrupo," +
                        " cod_montagem,cod_comanda, qtde_devolvida, vlr_comissao, cancelado, importado, descr_receita, descr_num_serie, datahora_emissao," +
                        "  data_movto, datahora_insercao, datahora_alteracao, cod_pedido, justificativa_cancelamento, cartao_promocao) values (@id_empresa, @id_pdv_venda_cf_item,@id_pdv_venda_cf, @id_produto,"+
                        " @descricao, @id_embalagem, @id_vendedor, @und, @numero_item, @cod_barra, @cod_barra_embalagem, @vlr_custo, @vlr_unit, @qtde, @iat, @vlr_bruto," +
                        " @vlr_desconto, @vlr_acrescimo, @vlr_desconto_total, @vlr_acrescimo_total, @vlr_liquido, @vlr_liquido_total, @id_genero, @id_grupo," +
                        " @id_subgrupo, @cod_montagem, @cod_comanda, @qtde_devolvida, @vlr_comissao, @cancelado, @importado, @descr_receita," +
                        " @descr_num_serie, @datahora_emissao,  @data_movto, @datahora_insercao, @datahora_alteracao," +
                        " @cod_pedido,@justificativa_cancelamento,@cartao_promocao)";
                    DateTime datahoraserv = dbcon.GetDateTimeServer();
                    // The item id is generated before the insert so it can be passed straight to
                    // the tribute writer.
                    long idItem = dbcon.GenerateID("exp_pdv_venda_cf_item", "id_pdv_venda_cf_item");

                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_venda_cf_item"] = idItem;
                    dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                    dbcmd.Parameters["id_produto"] = item.IdProduto;

                    dbcmd.Parameters["descricao"] = item.Descricao;
                    dbcmd.Parameters["id_embalagem"] = item.IdEmbalagem;
                    // Seller ids of 0 or below are stored as NULL; an empty package barcode is
                    // handled the same way just below.
                    if (item.IdVendedor > 0)
                    {
                        dbcmd.Parameters["id_vendedor"] = item.IdVendedor;
                    }
                    else
                    {
                        dbcmd.Parameters["id_vendedor"] = null;
                    }
                    dbcmd.Parameters["und"] = item.Und;
                    dbcmd.Parameters["numero_item"] = item.NumeroItem;
                    dbcmd.Parameters["cod_barra"] = item.CodBarra;
                    if (!String.IsNullOrEmpty(item.CodBarraEmbalagem))
                    {
                        dbcmd.Parameters["cod_barra_embalagem"] = item.CodBarraEmbalagem;
                    }
                    else
                    {
                        dbcmd.Parameters["cod_barra_embalagem"] = null;
                    }
                    dbcmd.Parameters["vlr_custo"] = item.VlrCusto;
                    dbcmd.Parameters["vlr_unit"] = item.VlrUnit;
                    dbcmd.Parameters["qtde"] = item.Qtde;
                    dbcmd.Parameters["iat"] = item.Iat;
                    dbcmd.Parameters["vlr_bruto"] = item.VlrBruto;
                    dbcmd.Parameters["vlr_desconto"] = item.VlrDesconto;
                    dbcmd.Parameters["vlr_acrescimo"] = item.VlrAcrescimo;
                    dbcmd.Parameters["vlr_desconto_total"] = item.VlrDescontoTotal;
                    dbcmd.Parameters["vlr_acrescimo_total"] = item.VlrAcrescimoTotal;
                    dbcmd.Parameters["vlr_liquido"] = item.VlrLiquido;
                    dbcmd.Parameters["vlr_liquido_total"] = item.VlrLiquidoTotal;

                    int idGenero = 0, idGrupo = 0, idSubgrupo = 0;
                    // Product classification is taken from imp_cad_produto when the product exists
                    // there. Each of genero, grupo and subgrupo uses the catalog value if it is
                    // above 0, else the item's own value; for example, catalog grupo 0 and item
                    // grupo 7 stores 7.
                    var dataSet = dbcon.GetDataSet("select id_genero, id_grupo, id_subgrupo from imp_cad_produto where id_produto = " + item.IdProduto.ToString());
                    if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                    {
                        idGenero = dataSet.GetCell<int>("id_genero");
                        idGrupo = dataSet.GetCell<int>("id_grupo");
                        idSubgrupo = dataSet.GetCell<int>("id_subgrupo");
                    }

                    dbcmd.Parameters["id_genero"] = idGenero > 0 ? idGenero : item.IdGenero;
                    dbcmd.Parameters["id_grupo"] = idGrupo > 0 ? idGrupo : item.IdGrupo;
                    dbcmd.Parameters["id_subgrupo"] = idSubgrupo > 0 ? idSubgrupo : item.IdSubgrupo;

                    dbcmd.Parameters["cod_comanda"] = item.CodComanda;
                    dbcmd.Parameters["cod_montagem"] = item.CodMontagem;
                    dbcmd.Parameters["qtde_devolvida"] = item.QtdeDevolvida;
                    dbcmd.Parameters["vlr_comissao"] = item.VlrComissao;
                    dbcmd.Parameters["cancelado"] = cancelado ? 1 : item.Cancelado;
                    dbcmd.Parameters["importado"] = item.Importado;
                    dbcmd.Parameters["descr_receita"] = item.DescrReceita;
                    dbcmd.Parameters["descr_num_serie"] = item.DescrNumSerie;
                    // Emission time comes from the item, but data_movto always comes from the
                    // cupom. Every item therefore shares the header's movement date as filled by
                    // TratarDataMovto.
                    dbcmd.Parameters["datahora_emissao"] = TrataData(item.DatahoraEmissao.ToDateTime(), item.DataMovto.ToDateTime());
                    dbcmd.Parameters["data_movto"] = cupom.DataMovto.ToDateTime();
                    dbcmd.Parameters["datahora_insercao"] = datahoraserv;
                    dbcmd.Parameters["datahora_alteracao"] = datahoraserv;
                    dbcmd.Parameters["cod_pedido"] = item.CodPedido;
                    dbcmd.Parameters["justificativa_cancelamento"] = item.JustificativaCancelamento;
                    dbcmd.Parameters["cartao_promocao"] = item.cartaoPromocao;

                    long idItemCoo = idItem;

                    result = dbcmd.ExecuteNonQuery() > -1;
                    if (!result)
                    {
                        GravaLogAviso("Erro ao gravar os itens do arquivo de venda de cupom fiscal " + nomeArquivo);
                    }

                    // Tributes are written only after the item insert succeeded, and their result
                    // becomes this method's result.
                    if (result && idItemCoo != -1)
                    {
                        result = GravaPdvVendaCfItemTributo(idCf, idItemCoo, item, item.VlrLiquidoTotal, ref totaisTributos, nomeArquivo, modeloDoc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through TrataExcecao and as a warning naming the file; the
                // caller then undoes the whole sale when this method returns false.
                string errorMessange = "Exceção ao gravar os itens do arquivo de venda de cupom fiscal " + nomeArquivo + ".";
                TrataExcecao(ex, errorMessange, true);
                GravaLogAviso(errorMessange);
            }

            return result;
        }
    }
}
