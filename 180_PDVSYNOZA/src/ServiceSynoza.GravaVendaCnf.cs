/*
 * Imports sales-coupon files into the export tables, writing a coupon header, its item, its
 * payments, their instalment conditions and the linked financial entries. Grava_Pdv_Venda_Cnf is
 * the entry point and calls CnfProcessado first, so a coupon already fully stored is not written
 * twice and a partly stored one is removed first. After that it inserts the header, the item and
 * each payment, and each payment inserts its conditions. Every writer replaces the shared dbcmd
 * field with a new command and reads the shared dbcon connection, so one method must finish with
 * dbcmd before the next one runs. Failures are logged and reported as false, and the caller then
 * calls DesfazerProcessamentoCnf to delete what was already written.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Classes;
using System;
using System.Collections.Generic;
using System.Data;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {

        #region funcoes utilizadas

        /// <summary>
        /// Inserts one renegotiated-payment row linked to the coupon id idCf, with its key taken
        /// from GenerateID. It returns false without touching the database when dbcon is null, and
        /// also when an exception is caught and passed to TrataExcecao.
        /// </summary>
        private bool GravaPdvFormasPedidoRenegociadas(long idCf, ArqPdvCfPgtoPedidoRenegociado formaPedido)
        {

            bool retorno = false;

            try
            {
                if (dbcon != null)
                {
                    long idPedido = dbcon.GenerateID("exp_pdv_venda_cf_pedido_pgto_renegociado", "id_pedido_venda_pgto_renegociado");

                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_cf_pedido_pgto_renegociado " +
                        "( id_pdv_venda_cf, " +
                        "id_pedido_venda_pgto_renegociado, " +
                        "cod_pedido, " +
                        "id_forma_pgto," +
                        "id_forma_cond_pgto," +
                        "id_administradora," +
                        "vlr_forma_pgto)" +
                        "values(" +
                        "@id_pdv_venda_cf," +
                        "@id_pedido_venda_pgto_renegociado, " +
                        "@cod_pedido, " +
                        "@id_forma_pgto, " +
                        "@id_forma_cond_pgto," +
                        "@id_administradora, " +
                        "@vlr_forma_pgto)"
                    };


                    dbcmd.Parameters["id_pedido_venda_pgto_renegociado"] = idPedido;
                    dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                    dbcmd.Parameters["cod_pedido"] = formaPedido.CodPedido;
                    dbcmd.Parameters["id_forma_pgto"] = formaPedido.IdFormaPgto;
                    dbcmd.Parameters["id_forma_cond_pgto"] = formaPedido.IdCondPgto;
                    dbcmd.Parameters["id_administradora"] = formaPedido.IdAdministradora;
                    dbcmd.Parameters["vlr_forma_pgto"] = formaPedido.VlrForma_pgto;

                    // Any count from ExecuteNonQuery other than -1 counts as success, so a
                    // statement that affects zero rows still returns true.
                    retorno = dbcmd.ExecuteNonQuery() > -1;
                    if (!retorno)
                    {
                        GravaLogAviso("Erro ao gravar o pagamentos renegociados do arquivo de venda de cupom fiscal ");
                    }
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar o pagamentos renegociados do arquivo de venda de cupom fiscal.";
                TrataExcecao(ex, msgErro, true);
            }

            return retorno;
        }

        /// <summary>
        /// Inserts one tip-share row per seller for the coupon idCf, reusing a single command and
        /// changing only its parameter values on each pass. The result is set inside the loop, so
        /// it reflects the last insert only. An empty list, or a null dbcon, leaves it false.
        /// </summary>
        private bool GravaPdvVendaVendedoresGorjeta(long idCf, List<_VendedorGorjeta> VendedoresGorjeta)
        {

            bool retorno = false;

            try
            {
                if (dbcon != null)
                {

                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_vendedores_gorjeta " +
                        "( id_pdv_venda_vendedores_gorjeta," +
                            "id_pdv_venda_cf, " +
                            "cod_vendedor, " +
                            "vlr_gorjeta_rateado)" +
                        "values(" +
                            " @id_pdv_venda_vendedores_gorjeta," +
                            "@id_pdv_venda_cf, " +
                            "@cod_vendedor, " +
                            "@vlr_gorjeta_rateado)"
                    };


                    foreach (var vendedor in VendedoresGorjeta)
                    {
                        // Each seller row asks the connection for its own next key before its
                        // insert, so two sellers in one list never get the same id.
                        long idVendedorVendedores = dbcon.GetNextID("exp_pdv_venda_vendedores_gorjeta", "id_pdv_venda_vendedores_gorjeta");

                        dbcmd.Parameters["id_pdv_venda_vendedores_gorjeta"] = idVendedorVendedores;
                        dbcmd.Parameters["id_pdv_venda_cf"] = idCf;
                        dbcmd.Parameters["cod_vendedor"] = vendedor.CodVendedor;
                        dbcmd.Parameters["vlr_gorjeta_rateado"] = vendedor.vlrGorjeta;

                        retorno = dbcmd.ExecuteNonQuery() > -1;
                        if (!retorno)
                        {
                            GravaLogAviso("Erro ao gravar vendedor gorjeta ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar vendedor gorjeta.";
                TrataExcecao(ex, msgErro, true);
            }

            return retorno;
        }

        #endregion

        /// <summary>
        /// Reports whether the coupon in the file is already fully stored. It opens the connection,
        /// finds the header by PDV code, company, cashier, emission date, emission time and
        /// movement date, and counts the item, payment and condition rows under it. It returns true
        /// only when a header exists, the payment count matches the file, the condition count
        /// matches the file, and at least one item exists. A header that exists but fails that
        /// check is deleted through DesfazerProcessamentoCnf, and the method then returns false so
        /// the coupon is written again.
        /// </summary>
        private bool CnfProcessado(Arquivo106 arquivo)
        {
            bool processado = false;
            try
            {
                Conexao();

                // Style 103 turns the stored emission value into dd/mm/yyyy and style 8 into
                // hh:mi:ss, so the match is to the second and both halves are compared with the
                // file's value formatted the same way.
                string sql = "declare @id as int; " +
                                     "set @id = (" +
                                                 "select id_pdv_venda_cnf " +
                                                 "from exp_pdv_venda_cnf  " +
                                                 "where cod_pdv = '" + arquivo.Cnf.CodPDV.ToInt32().ToString() + "' " +
                                                 "and id_empresa = " + _idEmpresa.ToString() + " " +
                                                 "and id_operador_caixa = " + arquivo.Cnf.IdOperadorCaixa.ToString() + " " +
                                                 "and convert(nvarchar(max), datahora_emissao, 103) = " + arquivo.Cnf.DatahoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted() + " " +
                                                 "and convert(nvarchar(max), datahora_emissao, 8) = " + arquivo.Cnf.DatahoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted() + " " +
                                                 "and data_movto = " + arquivo.Cnf.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted() +
                                     "); " +
                                      "select " +
                                     "@id as processado, " +
                                     "(select count(id_pdv_venda_cnf) from exp_pdv_venda_cnf_item where id_pdv_venda_cnf = @id) as qtde_item, " +
                                     "(select count(id_pdv_venda_cnf) from exp_pdv_venda_cnf_pgto where id_pdv_venda_cnf = @id) as qtde_pgto, " +
                                     "(select count(id_pdv_venda_cnf) from exp_pdv_venda_cnf_pgto_cond where id_pdv_venda_cnf = @id) as qtde_pgto_cond;";

                int processa = 0;
                int qtde_item = 0;
                int qtde_pgto = 0;
                int qtde_pgto_cond = 0;
                // The batch ends with a single select, so the loop below normally reads one row;
                // if more rows come back, the last one wins.
                DataTable dtbl = dbcon.GetDataTable(sql);
                if (dtbl.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtbl.Rows)
                    {
                        processa = ConvertType.ToInt32(dr["processado"]);
                        qtde_item = ConvertType.ToInt32(dr["qtde_item"]);
                        qtde_pgto = ConvertType.ToInt32(dr["qtde_pgto"]);
                        qtde_pgto_cond = ConvertType.ToInt32(dr["qtde_pgto_cond"]);
                    }
                }

                // Counts only the CnfPgtoCond lists of the file's payments. For example, two
                // payments with 3 and 1 conditions give 4, which must equal the stored condition
                // rows.
                int qtde_pgto_cond_arq = 0;
                foreach (var pgtoCond in arquivo.CnfPgto)
                {
                    qtde_pgto_cond_arq += pgtoCond.CnfPgtoCond.Count;
                }

                // A header id of 0 means no matching header was found, and processado stays false
                // without any deletion.
                if (processa > 0)
                {
                    // For example, with 2 payments and 4 conditions in the file, stored counts of
                    // 2, 4 and at least 1 item mean done; 2, 3 and 5 mean a partial write, which
                    // is then deleted.
                    if (qtde_pgto == arquivo.CnfPgto.Count && qtde_pgto_cond == qtde_pgto_cond_arq && qtde_item > 0)
                        processado = true;
                    else
                    {
                        DesfazerProcessamentoCnf(processa);
                        processado = false;
                    }

                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao verificar o arquivo da venda.";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }
            finally
            {
                // Runs on success and on failure, so the connection opened by Conexao above is
                // always closed before Grava_Pdv_Venda_Cnf goes on.
                dbcon.Close();
            }

            return processado;
        }

        /// <summary>
        /// Deletes one coupon's rows by header id, as a single batch. Errors are logged and passed
        /// to TrataExcecao, not rethrown, so callers go on as if the delete had run.
        /// </summary>
        private void DesfazerProcessamentoCnf(long id)
        {
            try
            {
                // Conditions go first, then payments, then items, then the header, so the child
                // rows that point at the header id are removed before the header itself.
                string sql = "delete from exp_pdv_venda_cnf_pgto_cond where id_pdv_venda_cnf = " + id.ToString() + "; \n" +
                                "delete from exp_pdv_venda_cnf_pgto where id_pdv_venda_cnf = " + id.ToString() + "; \n" +
                                "delete from exp_pdv_venda_cnf_item where id_pdv_venda_cnf = " + id.ToString() + "; \n" +
                                "delete from exp_pdv_venda_cnf where id_pdv_venda_cnf = " + id.ToString() + "; \n";
                dbcon.ExecuteNonQuery(sql);

            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao desfazer processamento do cupom não fiscal " + id.ToString() + ".";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }
        }

        /// <summary>
        /// Stores one coupon file and returns true when it is stored or was already stored. In the
        /// second case processadoAnteriormente is set, ExibeExcecao gets the file name, and nothing
        /// is written. Otherwise it inserts the header, then the item, then each payment in file
        /// order. On the first false from the item or a payment it deletes the whole coupon and
        /// returns false at once.
        /// </summary>
        private bool Grava_Pdv_Venda_Cnf(Arquivo106 arquivo, out bool processadoAnteriormente)
        {
            processadoAnteriormente = false;

            bool ret = false;

            var Cnf = arquivo.Cnf;

            if (CnfProcessado(arquivo))
            {
                // An already stored coupon is still reported as a success, so the caller uses the
                // out flag to tell a new write from a skip.
                ExibeExcecao(arquivo.nomeArquivo);
                processadoAnteriormente = true;
                return true;
            }

            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon)
                    {
                        CommandText = "insert into exp_pdv_venda_cnf " +
                        "(id_empresa, id_pdv_venda_cnf,id_cliente, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, coo, num_serie_ecf, gnf, con, cancelado, vlr_subtotal, vlr_desconto, vlr_acrescimo, vlr_desconto_total, vlr_acrescimo_total, vlr_total, doc_cliente, nome_cliente, datahora_insercao, datahora_alteracao)" +
                        "values(@id_empresa, @id_pdv_venda_cnf,@id_cliente, @cod_pdv, @id_operador_caixa, @datahora_emissao, @data_movto, @coo, @num_serie_ecf, @gnf, @con, @cancelado, @vlr_subtotal, @vlr_desconto, @vlr_acrescimo, @vlr_desconto_total, @vlr_acrescimo_total, @vlr_total, @doc_cliente, @nome_cliente, @datahora_insercao, @datahora_alteracao)"
                    };

                    // The server clock is read once here and used for both insertion and change
                    // timestamps, so the two are equal on a new header.
                    DateTime dateTimeServer = dbcon.GetDateTimeServer();
                    long idPdvVendaCnf = dbcon.GenerateID("exp_pdv_venda_cnf", "id_pdv_venda_cnf");

                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_venda_cnf"] = idPdvVendaCnf;
                    // A client id of 0 or below is stored as null rather than as a number.
                    dbcmd.Parameters["id_cliente"] = Cnf.IdCliente > 0 ? (int?)Cnf.IdCliente : null;
                    dbcmd.Parameters["cod_pdv"] = Cnf.CodPDV;
                    dbcmd.Parameters["id_operador_caixa"] = Cnf.IdOperadorCaixa;
                    dbcmd.Parameters["datahora_emissao"] = TrataData(Cnf.DatahoraEmissao.ToDateTime(), Cnf.DataMovto.ToDateTime());
                    // Converting to a short date string and parsing it back drops the time part,
                    // so only the calendar day of the movement is stored.
                    dbcmd.Parameters["data_movto"] = Cnf.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                    dbcmd.Parameters["num_serie_ecf"] = Cnf.NumSerieECF;
                    dbcmd.Parameters["gnf"] = Cnf.Gnf;
                    dbcmd.Parameters["con"] = Cnf.Con;
                    dbcmd.Parameters["cancelado"] = Cnf.Cancelado;
                    dbcmd.Parameters["vlr_subtotal"] = Cnf.VlrSubtotal;
                    dbcmd.Parameters["vlr_desconto"] = Cnf.VlrDesconto;
                    dbcmd.Parameters["vlr_acrescimo"] = Cnf.VlrAcrescimo;
                    dbcmd.Parameters["vlr_desconto_total"] = Cnf.VlrDescontoTotal;
                    dbcmd.Parameters["vlr_acrescimo_total"] = Cnf.VlrAcrescimoTotal;
                    dbcmd.Parameters["vlr_total"] = Cnf.VlrTotal;
                    dbcmd.Parameters["doc_cliente"] = Cnf.DocCliente;
                    dbcmd.Parameters["nome_cliente"] = Cnf.NomeCliente;
                    dbcmd.Parameters["datahora_insercao"] = dateTimeServer;
                    dbcmd.Parameters["datahora_alteracao"] = dateTimeServer;

                    // Sempre irá ter o COO mesmo se for um cupom gerado em um PDV de Balcão
                    long coo = idPdvVendaCnf;
                    if (
                        String.IsNullOrEmpty(Cnf.NumSerieECF) &&
                        Cnf.Coo == 0
                    )
                    {
                        Cnf.Coo = coo;
                    }

                    dbcmd.Parameters["coo"] = Cnf.Coo;

                    ret = dbcmd.ExecuteNonQuery() > -1;
                    if (ret)
                    {
                        // Children are written only when the generated id is not -1. In that case
                        // ret stays true without writing any item or payment.
                        if (idPdvVendaCnf != -1)
                        {
                            // arquivo.CnfItem is passed as a single object, so one item row is
                            // written per coupon. When the coupon is cancelled, that row is marked
                            // cancelled too.
                            ret &= GravaPdvVendaCnfItem(idPdvVendaCnf, arquivo.Cnf.Cancelado.ToBool(), arquivo.CnfItem, arquivo.nomeArquivo);
                            if (!ret)
                            {
                                DesfazerProcessamentoCnf(idPdvVendaCnf);
                                return ret;
                            }

                            // The two counters are passed by ref into every GravarCnfPgto call, so
                            // any change made while writing one payment carries into the next.
                            // Regular conditions use nrParcela and administrator conditions use
                            // nrParcelaAdm.
                            int nrParcela = 1;
                            int nrParcelaAdm = 1;
                            foreach (var item in arquivo.CnfPgto)
                            {
                                ret &= GravarCnfPgto(idPdvVendaCnf, item, arquivo.nomeArquivo, Cnf.Coo, ref nrParcela, ref nrParcelaAdm);
                                if (!ret)
                                {
                                    DesfazerProcessamentoCnf(idPdvVendaCnf);
                                    return ret;
                                }
                            }
                            // Keeps the highest coupon id written so far in the shared
                            // idsArquivosProcessados, so storing a lower id later leaves it
                            // unchanged.
                            idsArquivosProcessados.IdPdvVendaCnf = idPdvVendaCnf > idsArquivosProcessados.IdPdvVendaCnf ? idPdvVendaCnf : idsArquivosProcessados.IdPdvVendaCnf ;
                        }
                    }
                    else
                    {
                        GravaLogAviso("Erro ao gravar o arquivo de venda de cupom não fiscal " + arquivo.nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar o arquivo de venda de cupom não fiscal " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }

            return ret;
        }

        /// <summary>
        /// Inserts one payment row for coupon idCnf, then writes its regular conditions and its
        /// administrator conditions under the new payment id. The result is combined with &amp;=
        /// across all conditions, so one failed condition makes it false while the rest are still
        /// written. The caller's instalment counters are passed through by ref.
        /// </summary>
        private bool GravarCnfPgto(long idCnf, ArqPdvCnfPgto item, string nomeArquivo, long Coo, ref int nrParcela, ref int nrParcelaAdm)
        {

            bool ret = false;

            try
            {
                dbcmd = new DatabaseCommand(dbcon)
                {
                    CommandText = "insert into exp_pdv_venda_cnf_pgto " +
                    "(id_empresa, id_pdv_venda_cnf_pgto,id_pdv_venda_cnf, id_forma_pgto, id_administradora, id_fornecedor, vlr_recebido, vlr_pago, vlr_troco, datahora_emissao, tef_nsu_host, tef_nsu_sitef, tef_datahora_transacao, tef_vlr_taxa_embarque, tef_vlr_taxa_servico, tef_vlr_saque, cnpj, perc_taxa_adm, tef_bandeira, tef_tipo_pgto, tef_desconto_rede_cielo, datahora_insercao, datahora_alteracao, tef,vlr_acrescimo) " +
                    "values(@id_empresa, @id_pdv_venda_cnf_pgto,@id_pdv_venda_cnf, @id_forma_pgto, @id_administradora, @id_fornecedor, @vlr_recebido, @vlr_pago, @vlr_troco, @datahora_emissao, @tef_nsu_host, @tef_nsu_sitef, @tef_datahora_transacao, @tef_vlr_taxa_embarque, @tef_vlr_taxa_servico, @tef_vlr_saque, @cnpj, @perc_taxa_adm, @tef_bandeira, @tef_tipo_pgto, @tef_desconto_rede_cielo, @datahora_insercao, @datahora_alteracao, @tef,@vlr_acrescimo)"
                };

                DateTime dateTimeServer = dbcon.GetDateTimeServer();
                long idPdvVendaCnfPgto = dbcon.GenerateID("exp_pdv_venda_cnf_pgto", "id_pdv_venda_cnf_pgto");

                dbcmd.Parameters["id_empresa"] = _idEmpresa;
                dbcmd.Parameters["id_pdv_venda_cnf_pgto"] = idPdvVendaCnfPgto;
                dbcmd.Parameters["id_pdv_venda_cnf"] = idCnf;
                dbcmd.Parameters["id_forma_pgto"] = item.IdFormaPgto;
                dbcmd.Parameters["vlr_recebido"] = item.VlrRecebido;
                dbcmd.Parameters["vlr_pago"] = item.VlrPago;
                dbcmd.Parameters["vlr_troco"] = item.VlrTroco;
                dbcmd.Parameters["vlr_acrescimo"] = item.VlrAcrescimo;
                // The payment's emission time goes through TrataData with the server time as the
                // second value, while the header and item use the movement date there.
                dbcmd.Parameters["datahora_emissao"] = TrataData(item.DatahoraEmissao.ToDateTime(), dateTimeServer);
                dbcmd.Parameters["datahora_insercao"] = dateTimeServer;
                dbcmd.Parameters["datahora_alteracao"] = dateTimeServer;

                // Administrator details are stored only when an administrator id above 0 is given.
                // Otherwise supplier, administrator and CNPJ are null and the fee rate is 0.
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

                // A non-empty host NSU marks a card-terminal payment, and only then are the TEF
                // fields stored. Without one, every TEF field is null and the tef flag is 0.
                if(!string.IsNullOrEmpty(item.TefNsuHost))
                {
                    dbcmd.Parameters["tef_nsu_host"] = item.TefNsuHost;
                    dbcmd.Parameters["tef_nsu_sitef"] = item.TEFNsuSitef;
                    dbcmd.Parameters["tef_datahora_transacao"] = TrataData(item.TEFDatahoraTransacao.ToDateTime(), dateTimeServer);
                    dbcmd.Parameters["tef_vlr_taxa_embarque"] = item.TEFVlrAcrescimoTaxa;
                    dbcmd.Parameters["tef_vlr_taxa_servico"] = item.TEFVlrAcrescimoServico;
                    dbcmd.Parameters["tef_vlr_saque"] = item.TEFVlrAcrescimoSaque;
                    dbcmd.Parameters["tef_bandeira"] = item.TEFBandeira;
                    dbcmd.Parameters["tef_tipo_pgto"] = item.TEFTipoPgto;
                    dbcmd.Parameters["tef_desconto_rede_cielo"] = item.TEFDescontoRedeCielo;
                    dbcmd.Parameters["tef"] = item.tef;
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
                    dbcmd.Parameters["@tef"] = 0;
                }

                // The payment id is copied before the condition writers run, because each of them
                // replaces dbcmd and all conditions must point at this payment.
                long idPdvVendaCnfPgto_aux = idPdvVendaCnfPgto;

                ret = dbcmd.ExecuteNonQuery() > -1;
                if (ret)
                {
                    // Conditions are written only for a positive coupon id, so a payment under an
                    // id of 0 or below gets no condition rows.
                    if (idCnf > 0)
                    {
                        foreach (var itemPgtoCond in item.CnfPgtoCond)
                        {
                            ret &= GravaCnfPgtoCond(idCnf, idPdvVendaCnfPgto_aux, itemPgtoCond, nomeArquivo, Coo, ref nrParcela);
                        }

                        foreach (var itemPgtoCondAdm in item.CnfPgtoCondAdm)
                        {
                            ret &= GravaCnfPgtoCond(idCnf, idPdvVendaCnfPgto_aux, itemPgtoCondAdm, nomeArquivo, Coo, ref nrParcelaAdm);
                        }
                    }
                }
                else
                {
                    GravaLogAviso("Erro ao gravar as formas de pagamento do arquivo de venda de cupom não fiscal " + nomeArquivo);
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar as formas de pagamento do arquivo de venda de cupom não fiscal " + nomeArquivo + ".";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }

            return ret;
        }

        /// <summary>
        /// Handles one payment condition. For a credit entry it inserts a condition row, creates
        /// the financial entry, and then stores that entry's title id on the condition row. Any
        /// other type gets only the financial entry and no condition row. The shared counter
        /// nrParcela is passed to GravaPdvVendaCfFinanceiro along with the COO.
        /// </summary>
        private bool GravaCnfPgtoCond(long idCnf, long idCnfPgto, ArqPdvCnfPgtoCond item, string nomeArquivo, long Coo, ref int nrParcela)
        {

            bool ret = false;

            try
            {

                if (dbcon != null)
                {
                    // Only credit conditions become rows in exp_pdv_venda_cnf_pgto_cond, so the
                    // condition count checked by CnfProcessado grows only for them.
                    if (item.LancFin.TipoTrans == EnmTipoLancamento.Credito)
                    {
                        dbcmd = new DatabaseCommand(dbcon)
                        {
                            CommandText = "insert into exp_pdv_venda_cnf_pgto_cond " +
                            "(id_empresa, id_pdv_venda_cnf_pgto_cond, id_pdv_venda_cnf, id_pdv_venda_cnf_pgto, num_parcela, vlr_parcela, data_vcto, datahora_insercao, datahora_alteracao) " +
                            "values(@id_empresa, @id_pdv_venda_cnf_pgto_cond,@id_pdv_venda_cnf, @id_pdv_venda_cnf_pgto, @num_parcela, @vlr_parcela, @data_vcto, @datahora_insercao,@datahora_alteracao )"
                        };

                        DateTime dateTimeServer = dbcon.GetDateTimeServer();
                        long idPdvVendaCnfPgtoCond = dbcon.GenerateID("exp_pdv_venda_cnf_pgto_cond", "id_pdv_venda_cnf_pgto_cond");

                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["id_pdv_venda_cnf_pgto_cond"] = idPdvVendaCnfPgtoCond;
                        dbcmd.Parameters["id_pdv_venda_cnf"] = idCnf;
                        dbcmd.Parameters["id_pdv_venda_cnf_pgto"] = idCnfPgto;
                        dbcmd.Parameters["num_parcela"] = item.NumParcela;
                        dbcmd.Parameters["vlr_parcela"] = item.VlrParcela;
                        // The due date is cut to its calendar day the same way as the header's
                        // movement date.
                        dbcmd.Parameters["data_vcto"] = item.DataVcto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["datahora_insercao"] = dateTimeServer;
                        dbcmd.Parameters["datahora_alteracao"] = dateTimeServer;

                        ret = dbcmd.ExecuteNonQuery() > -1;
                        if (ret)
                        {
                            long idCnfPgtoCond = idPdvVendaCnfPgtoCond;
                            if (idCnfPgtoCond != -1)
                            {
                                long IdLancFinTitulo;
                                // ret is replaced here by the financial result rather than
                                // combined with it, so a stored condition row with a failed
                                // financial entry still returns false.
                                ret = GravaPdvVendaCfFinanceiro(item.LancFin, Coo, out IdLancFinTitulo, ref nrParcela, nomeArquivo);
                                if (ret)
                                {
                                    // A title id of -1 means no title to link, so the condition
                                    // row keeps no id_lanc_fin_titulo and ret keeps the financial
                                    // result.
                                    if (IdLancFinTitulo != -1)
                                    {
                                        // A new command replaces the insert command in dbcmd; the
                                        // insert has already run, so only this update uses it from
                                        // here on.
                                        dbcmd = new DatabaseCommand(dbcon)
                                        {
                                            CommandText = "update exp_pdv_venda_cnf_pgto_cond set id_lanc_fin_titulo = " + IdLancFinTitulo.ToString() + " where id_pdv_venda_cnf_pgto_cond = " + idCnfPgtoCond.ToString()
                                        };

                                        ret = dbcmd.ExecuteNonQuery() > -1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            GravaLogAviso("Erro ao gravar as condições de pagamento do arquivo de venda de cupom não fiscal " + nomeArquivo);
                        }
                    }
                    else
                    {
                        // The title id from non-credit entries is not stored anywhere; only the
                        // success flag is returned.
                        long IdLancFinTitulo;
                        ret = GravaPdvVendaCfFinanceiro(item.LancFin, Coo, out IdLancFinTitulo, ref nrParcela, nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar as condições de pagamento do arquivo de venda de cupom não fiscal " + nomeArquivo + ".";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }

            return ret;
        }

        /// <summary>
        /// Inserts the coupon's single item row linked to idCnf, with its own key and server
        /// timestamps. It returns false on a failed insert or on an exception, and
        /// Grava_Pdv_Venda_Cnf then deletes the whole coupon.
        /// </summary>
        private bool GravaPdvVendaCnfItem(long idCnf, bool cupomCancelado, ArqPdvCnfItem obj, string nomeArquivo)
        {
            bool ret = false;

            try
            {
                dbcmd = new DatabaseCommand(dbcon)
                {
                    CommandText = "insert into exp_pdv_venda_cnf_item " +
                    "(id_empresa, id_pdv_venda_cnf_item,id_pdv_venda_cnf, numero_item, totalizador, vlr_bruto, vlr_desconto, vlr_acrescimo, vlr_desconto_total, vlr_acrescimo_total, vlr_liquido, vlr_liquido_total, cancelado, datahora_emissao, data_movto, datahora_insercao, datahora_alteracao) " +
                    "values(@id_empresa, @id_pdv_venda_cnf_item, @id_pdv_venda_cnf, @numero_item, @totalizador, @vlr_bruto, @vlr_desconto, @vlr_acrescimo, @vlr_desconto_total, @vlr_acrescimo_total, @vlr_liquido, @vlr_liquido_total, @cancelado, @datahora_emissao, @data_movto, @datahora_insercao, @datahora_alteracao)"
                };

                DateTime dateTimeServer = dbcon.GetDateTimeServer();
                long idPdvVendaCnfItem = dbcon.GenerateID("exp_pdv_venda_cnf_item", "id_pdv_venda_cnf_item");

                dbcmd.Parameters["id_empresa"] = _idEmpresa;
                dbcmd.Parameters["id_pdv_venda_cnf_item"] = idPdvVendaCnfItem;
                dbcmd.Parameters["id_pdv_venda_cnf"] = idCnf;
                dbcmd.Parameters["numero_item"] = obj.NumeroItem;
                dbcmd.Parameters["totalizador"] = obj.Totalizador;
                dbcmd.Parameters["vlr_bruto"] = obj.VlrBruto;
                dbcmd.Parameters["vlr_desconto"] = obj.VlrDesconto;
                dbcmd.Parameters["vlr_acrescimo"] = obj.VlrAcrescimo;
                dbcmd.Parameters["vlr_desconto_total"] = obj.VlrDescontoTotal;
                dbcmd.Parameters["vlr_acrescimo_total"] = obj.VlrAcrescimoTotal;
                dbcmd.Parameters["vlr_liquido"] = obj.VlrLiquido;
                dbcmd.Parameters["vlr_liquido_total"] = obj.VlrLiquidoTotal;
                // A cancelled coupon forces the item's cancelled flag to 1 whatever the item says.
                // For a coupon that is not cancelled, the item's own value is kept.
                dbcmd.Parameters["cancelado"] = cupomCancelado ? 1 : obj.Cancelado;
                // Emission time and movement date are handled like the header's: TrataData gets
                // the item's movement date, and data_movto keeps only the day.
                dbcmd.Parameters["datahora_emissao"] = TrataData(obj.DatahoraEmissao.ToDateTime(), obj.DataMovto.ToDateTime());
                dbcmd.Parameters["data_movto"] = obj.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                dbcmd.Parameters["datahora_insercao"] = dateTimeServer;
                dbcmd.Parameters["datahora_alteracao"] = dateTimeServer;

                ret = dbcmd.ExecuteNonQuery() > -1;

                if (!ret)
                {
                    GravaLogAviso("Erro ao gravar os itens do arquivo de venda de cupom não fiscal " + nomeArquivo);
                }
            }
            catch (Exception ex)
            {
                string msgErro = "Exceção ao gravar os itens do arquivo de venda de cupom não fiscal " + nomeArquivo + ".";
                TrataExcecao(ex, msgErro, true);
                GravaLogAviso(msgErro);
            }

            return ret;
        }
    }
}
