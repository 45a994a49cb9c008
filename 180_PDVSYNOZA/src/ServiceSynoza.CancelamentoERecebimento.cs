/*
 * Writes cancellation and operator-action files into the database through the shared dbcon
 * connection and dbcmd command fields, and drives the receive, retry and replay flow for every
 * file type. Each Recebe* entry point passes its file straight to a Processa* method with
 * reprocessamento false. The Processa* methods open a connection, try the save up to three times
 * and then hand the file to MoverArquivo. Files can also be parked in an Akavache IBlobCache
 * through the GravaArquivo*SqlLite methods. The Processa*SqlLite methods later replay them with
 * reprocessamento true and remove each entry; _lock keeps these stores and replays from
 * overlapping. All error reporting goes through the TrataExcecao overloads, which store the
 * message in _msgExcecao or send it to the UI, then pass it to _handler.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using System.Runtime.Serialization.Json;
using Akavache;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using Microsoft.VisualBasic;
using PDV.BL;
using PDV.BL.Classes;
using Prilalin.IntegracaoXml;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;

namespace PDV.SYNOZA
{
    /// <summary>
    /// Implements IService, so a client can invoke its methods
    /// </summary>
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region "Pdv cancelamento"

        /// <summary>
        /// Marks a cancelled sale, then cancels its items, and for ModeloDoc "59" or "65" also
        /// updates a side table. The sale header is matched on company, PDV, emission time to the
        /// second and operator, plus COO when it is not zero. Returns true when the header update
        /// hit a row and the item step succeeded. When a side-table update runs and finds the sale,
        /// its own row count replaces that result.
        /// </summary>
        private bool Grava_Pdv_Cancelamento(Arquivo107 arquivo)
        {
            bool result = false;

            // This conversion sits before the try, so a PDV value that is not numeric throws to
            // the caller instead of being logged. codpdv is only read by the side-table lookups
            // further down.
            long codpdv = Convert.ToInt64(arquivo.Cancelamento.PDV);
            try
            {
                // Without a connection nothing runs, and the method returns false with no log
                // entry.
                if (dbcon != null)
                {
                    var strCOO = "";
                    var sqlPdvCnf = "";
                    // One timestamp from the connection fills datahora_alteracao in whichever
                    // branch runs.
                    DateTime dtAlt = dbcon.GetDateTimeServer();
                    // TipoDoc "106" sends the update to the exp_pdv_venda_cnf table. Any other
                    // value, including null, sends it to exp_pdv_venda_cf.
                    if (arquivo.Cancelamento.TipoDoc == "106")
                    {
                        // SQL Server styles 103 (dd/mm/yyyy) and 8 (hh:mi:ss) turn both times into
                        // text before comparing, so fractional seconds are ignored. For example, a
                        // stored 10:15:30.250 matches a file time of 10:15:30.000. The statement
                        // also resets processado to 0 along with the cancel flag.
                        sqlPdvCnf = @"update exp_pdv_venda_cnf set cancelado = @cancelado , datahora_alteracao = @datahora_alteracao, processado = 0
                        where id_empresa = @id_empresa and cod_pdv = @cod_pdv and  CONVERT(VARCHAR(10), datahora_emissao, 103) + ' '
                            + CONVERT(VARCHAR(8), datahora_emissao, 8) = CONVERT(VARCHAR(10), @datahora_emissao, 103) + ' ' +
                            CONVERT(VARCHAR(8), @datahora_emissao, 8) and id_operador_caixa = @id_operador_caixa {0} ";
                        // A COO of zero leaves strCOO empty. The {0} slot then adds nothing, and
                        // the match rests on company, PDV, time and operator alone.
                        if (arquivo.Cancelamento.COO != 0)
                        {
                            strCOO = "and coo = @coo and num_serie_ecf = @num_serie_ecf";
                        }
                        // dbcmd is an instance field, so this replaces whatever command an earlier
                        // call left in it.
                        dbcmd = new DatabaseCommand(dbcon)
                        {
                            CommandText = sqlPdvCnf.FormatString(strCOO)
                        };
                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["cod_pdv"] = arquivo.Cancelamento.PDV;
                        dbcmd.Parameters["coo"] = arquivo.Cancelamento.COO;
                        dbcmd.Parameters["id_operador_caixa"] = arquivo.Cancelamento.CodOperador;
                        dbcmd.Parameters["num_serie_ecf"] = arquivo.Cancelamento.NumSerieECF;
                        dbcmd.Parameters["datahora_emissao"] = arquivo.Cancelamento.DatahoraEmissaoCupom.ToDateTime();
                        dbcmd.Parameters["cancelado"] = 1;
                        dbcmd.Parameters["datahora_alteracao"] = dtAlt;

                        // Items are only touched when at least one header row changed; otherwise
                        // result stays false.
                        if (dbcmd.ExecuteNonQuery() > 0)
                        {
                            result = Grava_Pdv_Cancelamento_Itens(arquivo);
                        }
                    }
                    else
                    {
                        // This is the same second-precision text match as the non-fiscal branch,
                        // run against exp_pdv_venda_cf.
                        sqlPdvCnf = @" update exp_pdv_venda_cf set cancelado = @cancelado, processado = 0,  datahora_alteracao = @datahora_alteracao  where id_empresa = @id_empresa and
                        cod_pdv = @cod_pdv and  CONVERT(VARCHAR(10), datahora_emissao, 103) + ' ' + CONVERT(VARCHAR(8), datahora_emissao, 8) =
                        CONVERT(VARCHAR(10), @datahora_emissao, 103) + ' ' + CONVERT(VARCHAR(8), @datahora_emissao, 8) and
                        id_operador_caixa = @id_operador_caixa {0} ";

                        // The command is created before the COO filter is chosen, so the branch
                        // below can add only the parameters its filter uses.
                        dbcmd = new DatabaseCommand(dbcon);
                        if (arquivo.Cancelamento.COO != 0)
                        {
                            //SEM SAT
                            if (arquivo.Cancelamento.ModeloDoc.IsNullOrEmpty() || arquivo.Cancelamento.ModeloDoc == "2D")
                            {
                                // When ModeloDoc is empty or "2D", the serial number is matched
                                // through num_serie_eqpto instead of num_serie_ecf.
                                strCOO = "and coo = @coo and num_serie_eqpto = @num_serie_eqpto";
                                dbcmd.Parameters["coo"] = arquivo.Cancelamento.COO;
                                dbcmd.Parameters["num_serie_eqpto"] = arquivo.Cancelamento.NumSerieECF;
                            }
                            else
                            {
                                // Other document models match on COO alone.
                                strCOO = "and coo = @coo ";
                                dbcmd.Parameters["coo"] = arquivo.Cancelamento.COO;
                            }

                        }

                        dbcmd.CommandText = sqlPdvCnf.FormatString(strCOO);
                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["cod_pdv"] = arquivo.Cancelamento.PDV;
                        dbcmd.Parameters["id_operador_caixa"] = arquivo.Cancelamento.CodOperador;

                        // dt is kept because the side-table lookups below must find the same sale
                        // by the same emission time.
                        DateTime dt = arquivo.Cancelamento.DatahoraEmissaoCupom.ToDateTime();
                        dbcmd.Parameters["datahora_emissao"] = dt;
                        dbcmd.Parameters["cancelado"] = 1;
                        dbcmd.Parameters["datahora_alteracao"] = dtAlt;
                        var command = dbcmd.CompileCommandText();

                        if (dbcmd.ExecuteNonQuery() > 0)
                        {
                            result = Grava_Pdv_Cancelamento_Itens(arquivo);
                        }

                        // Side-table updates run only after both the header and the items
                        // succeeded. ModeloDoc "59" also needs a non-empty ChaveAcesso.
                        if (arquivo.Cancelamento.ModeloDoc.IsNotNullOrEmpty())
                        {
                            if (result && arquivo.Cancelamento.ModeloDoc == "59" && !arquivo.Cancelamento.ChaveAcesso.IsNullOrEmpty())
                            {
                                // This finds the sale id by company, PDV, operator and emission
                                // time. Style 120 renders the stored time as yyyy-mm-dd hh:mi:ss,
                                // which is the same shape as dt formatted with the invariant
                                // culture. The first cell of the first row is taken as the id.
                                sqlPdvCnf = " select id_pdv_venda_cf from exp_pdv_venda_cf " +
                                    " where id_empresa = " + _idEmpresa.ToString() + " and " +
                                    " cod_pdv = " + codpdv.ToString() + " " +
                                    " and CONVERT(VARCHAR(19), datahora_emissao, 120) = '" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' " +
                                    " and id_operador_caixa = " + arquivo.Cancelamento.CodOperador.ToString();

                                var dsVendaCf_sat = dbcon.GetDataSet(sqlPdvCnf);
                                // If no sale row is found, the side table is left alone, and
                                // result keeps the true from the item step.
                                if (dsVendaCf_sat.Tables[0].Rows.Count > 0)
                                {
                                    // Records the cancellation's QR signature, access key and time
                                    // on the row for this sale. The time comes from
                                    // DatahoraEmissao, not from the coupon's DatahoraEmissaoCupom.
                                    sqlPdvCnf = @" update exp_pdv_venda_cf_sat set assinatura_qrcode_canc = @assinatura_qrcode_canc, " +
                                       " chave_acesso_canc = @chave_acesso_canc, " +
                                       " datahora_canc = @datahora_canc " +
                                       " where id_pdv_venda_cf = " + dsVendaCf_sat.GetCell(0)?.ToString();
                                    dbcmd.Parameters["assinatura_qrcode_canc"] = arquivo.Cancelamento.AssinaturaQrCode;
                                    dbcmd.Parameters["chave_acesso_canc"] = arquivo.Cancelamento.ChaveAcesso;
                                    dbcmd.Parameters["datahora_canc"] = arquivo.Cancelamento.DatahoraEmissao.ToDateTime();
                                    dbcmd.CommandText = sqlPdvCnf.FormatString("");
                                    // From here, result reports only whether this update hit a
                                    // row.
                                    result = dbcmd.ExecuteNonQuery() > 0;
                                }
                            }
                            else if (result && arquivo.Cancelamento.ModeloDoc == "65")
                            {
                                sqlPdvCnf = " select id_pdv_venda_cf from exp_pdv_venda_cf " +
                                    " where id_empresa = " + _idEmpresa.ToString() + " and " +
                                    " cod_pdv = " + codpdv.ToString() + " " +
                                    " and CONVERT(VARCHAR(19), datahora_emissao, 120) = '" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' " +
                                    " and id_operador_caixa = " + arquivo.Cancelamento.CodOperador.ToString();

                                var dsVendaCf_nfce = dbcon.GetDataSet(sqlPdvCnf);
                                if (dsVendaCf_nfce.Tables[0].Rows.Count > 0)
                                {
                                    // For model "65", the matching row in exp_pdv_venda_cf_nfce
                                    // gets status "C".
                                    sqlPdvCnf = @" update exp_pdv_venda_cf_nfce set status = @status " +
                                       " where id_pdv_venda_cf = " + dsVendaCf_nfce.GetCell(0)?.ToString();
                                    dbcmd.Parameters["status"] = "C";

                                    dbcmd.CommandText = sqlPdvCnf.FormatString("");
                                    result = dbcmd.ExecuteNonQuery() > 0;
                                }
                            }
                        }
                    }
                    // A failure without an exception logs a warning with the file name. When
                    // _mostraErroTela is set, the message is also kept in _msgExcecao for display.
                    if (!result)
                    {
                        string msgGerenciador = "Não foi possível realizar o processamento do arquivo de cancelamento. ";
                        if (_mostraErroTela)
                            _msgExcecao = msgGerenciador;
                        GravaLogAviso(msgGerenciador + arquivo.nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is reported and logged here. result keeps whatever it held before
                // the throw, so a failure in a side-table lookup after the items succeeded still
                // returns true.
                var msg = "Exceção ao gravar cancelamento do arquivo de venda de cupom fiscal " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, msg);
                GravaLogAviso(msg);
            }
            return result;
        }

        /// <summary>
        /// Finds the sale again by company, PDV, emission second and operator, and flags all of its
        /// item rows as cancelled. Returns true as soon as the sale row exists, whatever the item
        /// count. Any exception is reported and logged, and the result is false.
        /// </summary>
        private bool Grava_Pdv_Cancelamento_Itens(Arquivo107 arquivo)
        {
            bool result = false;
            try
            {
                // These conversions run inside the try, so a bad time or PDV value is reported
                // instead of thrown.
                DateTime dtCupom = arquivo.Cancelamento.DatahoraEmissaoCupom.ToDateTime();
                long codpdv = Convert.ToInt64(arquivo.Cancelamento.PDV);
                if (dbcon != null)
                {
                    var sql = "";
                    if (arquivo.Cancelamento.TipoDoc == "106")
                    {
                        // The first cell of the first row returned here becomes the id in the item
                        // update below.
                        sql = " select id_pdv_venda_cf from exp_pdv_venda_cnf " +
                        " where id_empresa = " + _idEmpresa.ToString() + " and " +
                        " cod_pdv = " + codpdv.ToString() + " " +
                        " and CONVERT(VARCHAR(19), datahora_emissao, 120) = '" + dtCupom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' " +
                        " and id_operador_caixa = " + arquivo.Cancelamento.CodOperador.ToString();

                        var dsVendaCnf = dbcon.GetDataSet(sql);

                        if (dsVendaCnf.Tables[0].Rows.Count > 0)
                        {
                            sql = " update exp_pdv_venda_cnf_item set cancelado = 1 " +
                                " where id_pdv_venda_cnf = " + dsVendaCnf.GetCell(0)?.ToString();

                            // The affected-row count is not checked, so a sale with no item rows
                            // still yields true.
                            dbcon.ExecuteNonQuery(sql);
                            result = true;
                        }
                    }
                    else
                    {

                        sql = " select id_pdv_venda_cf from exp_pdv_venda_cf " +
                        " where id_empresa = " + _idEmpresa.ToString() + " and " +
                        " cod_pdv = " + codpdv.ToString() + " " +
                        " and CONVERT(VARCHAR(19), datahora_emissao, 120) = '" + dtCupom.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' " +
                        " and id_operador_caixa = " + arquivo.Cancelamento.CodOperador.ToString();

                        var dsVendaCf = dbcon.GetDataSet(sql);

                        if (dsVendaCf.Tables[0].Rows.Count > 0)
                        {
                            // Fiscal item rows also store the cancellation reason, quoted by
                            // ToQuoted. Non-fiscal items only get the flag.
                            sql = " update exp_pdv_venda_cf_item set cancelado = 1 , justificativa_cancelamento =  " + arquivo.Cancelamento.JustificativaCancelamentoVenda.ToQuoted() +
                                " where id_pdv_venda_cf = " + dsVendaCf.GetCell(0)?.ToString();

                            dbcon.ExecuteNonQuery(sql);
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Exceção ao gravar cancelamento de item do arquivo de venda cupom : " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, msg);
                GravaLogAviso(msg);
            }

            return result;
        }


        #endregion

        #region "Pdv Acao Operador (Autorizacao Supervisor)"

        /// <summary>
        /// Inserts one row into exp_pdv_acoes from an Arquivo108, using a new id from GenerateID.
        /// Returns true when the insert affects a row. Failures are logged, and _msgExcecao is
        /// filled when _mostraErroTela is set.
        /// </summary>
        private bool Grava_Acao_Operador(Arquivo108 arquivo)
        {
            bool result = false;
            try
            {
                if (dbcon != null)
                {
                    var strSql = "";
                    long newid = dbcon.GenerateID("exp_pdv_acoes", "id_acao");
                    strSql = " insert into exp_pdv_acoes(id_acao,cod_pdv, id_operador, descricao_acao, datahora_autorizacao,info_adicional)  " +
                    " values(@id_acao,@cod_pdv, @id_operador, @descricao_acao, @datahora_autorizacao,@info_adicional);";

                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = strSql;
                    dbcmd.Parameters["id_acao"] = newid;
                    dbcmd.Parameters["cod_pdv"] = arquivo.AcoesOperador.CodPdv;
                    dbcmd.Parameters["id_operador"] = arquivo.AcoesOperador.IdOperadorCaixa;
                    dbcmd.Parameters["descricao_acao"] = arquivo.AcoesOperador.DescricaoAcao;

                    DateTime dt = arquivo.AcoesOperador.DatahoraAutorizacao.ToDateTime();
                    dbcmd.Parameters["datahora_autorizacao"] = dt;
                    dbcmd.Parameters["info_adicional"] = arquivo.AcoesOperador.InfoAdicional;

                    result = dbcmd.ExecuteNonQuery() > 0;

                    // idsArquivosProcessados.IdAcao keeps the largest id generated across calls.
                    // For example, it holds 40; a new id 41 replaces it, while 39 would not. This
                    // line runs even when the insert affected no rows, but not when the insert
                    // threw.
                    idsArquivosProcessados.IdAcao = newid > idsArquivosProcessados.IdAcao ? newid : idsArquivosProcessados.IdAcao;

                    if (!result)
                    {
                        string msgGerenciador = "Não foi possível realizar o processamento do arquivo de acoes do operador. ";
                        if (_mostraErroTela)
                            _msgExcecao = msgGerenciador;
                        GravaLogAviso(msgGerenciador + arquivo.nomeArquivo);
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Exceção ao gravar Acao do operador arquivo: " + arquivo.nomeArquivo + ".";
                TrataExcecao(ex, msg);
                GravaLogAviso(msg);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Reports a fixed message through the public TrataExcecao with a null custom text. The
        /// handler then receives only the exception text, because null concatenated with a string
        /// gives that string.
        /// </summary>
        private void ExibeExcecao(string nomeArquivo)
        {
            string msgGerenciador = "Arquivo já processado anteriormente.";
            TrataExcecao(new ArgumentException(msgGerenciador), null);
        }

        #region "Tratar Excecao"

        /// <summary>
        /// Trata a exceção gerada pelo método iniciado por Thread ou pinga pong
        /// </summary>
        /// <param name="exception">Exceção gerada</param>
        /// <param name="msg">Mensagem Personalizada</param>
        public void TrataExcecao(Exception exception, string msg, bool gravaMsg = true)
        {
            // With _mostraErroTela set, the text goes to _msgExcecao and the UI send below is
            // switched off. With it clear, EnviarMsgUI receives the text instead.
            if (_mostraErroTela) _msgExcecao = exception.Message;
            TrataExcecao(exception, "base", msg, !_mostraErroTela, gravaMsg);
        }

        /// <summary>
        /// The form the tax calculation calls: with apenasGravarLog the error is only logged, never shown.
        /// There is no alert level in the service, so ignorarNivelAlerta changes nothing.
        /// </summary>
        private void TrataExcecao(Exception exception, string msg, bool apenasGravarLog, bool ignorarNivelAlerta)
        {
            // apenasGravarLog true turns off the UI send. gravaMsg keeps its default of true, so
            // the exception text is still appended for the handler.
            TrataExcecao(exception, "base", msg, !apenasGravarLog);
        }

        /// <summary>
        /// This is the overload all reporting ends in. It optionally sends the exception text to
        /// the UI, then passes the exception, the security value and the combined message to
        /// _handler.
        /// </summary>
        private void TrataExcecao(Exception exception, string security, string msg, bool exibeException = true, bool gravaMsg = true)
        {
            // Thread aborts are dropped entirely: nothing is sent to the UI or to the handler.
            if (!(exception is System.Threading.ThreadAbortException))
            {
                // When the message is empty, exceptionMsg is null, and msg + exceptionMsg then
                // leaves msg unchanged.
                string exceptionMsg = !string.IsNullOrEmpty(exception.Message) ? exception.Message : null;
                // Both operands are bool, so the non-short-circuit & gives the same result as &&.
                if (!string.IsNullOrEmpty(exception.Message) & exibeException)
                    EnviarMsgUI(exceptionMsg);
                // With gravaMsg false, the handler gets only msg. Otherwise the exception text is
                // appended with no separator, so "Exceção ao gravar..." plus "Timeout" reaches the
                // handler as "Exceção ao gravar....Timeout".
                if (!gravaMsg) exceptionMsg = "";
                _handler.Handle(exception, security, msg + exceptionMsg);
            }
        }

        #endregion "Tratar Excecao"

        /// <summary>
        /// Receber arquivo de venda cupom fiscal 
        /// </summary>
        public void RecebeVendaCf(Arquivo100 arquivo, string nomeArq)
        {
            // The Recebe* methods all pass reprocessamento false, which marks a file received
            // directly. Replays from the local cache pass true instead. The Processa* result is
            // discarded.
            this.ProcessaVendaCf(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de movimentação abertura de caixa 
        /// </summary>
        public void RecebeAbertura(Arquivo101 arquivo, string nomeArq)
        {
            this.ProcessaAbertura(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de movimentação sangria de caixa 
        /// </summary>
        public void RecebeSangria(Arquivo102 arquivo, string nomeArq)
        {
            this.ProcessaSangria(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de movimentação suprimento de caixa  
        /// </summary>
        public void RecebeSuprimento(Arquivo103 arquivo, string nomeArq)
        {
            this.ProcessaSuprimento(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de movimentação fechamento 
        /// </summary>
        public void RecebeFechamento(Arquivo104 arquivo, string nomeArq)
        {
            this.ProcessaFechamento(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de movimentação relatório de fechamento diário
        /// </summary>
        public void RecebeRz(Arquivo105 arquivo, string nomeArq)
        {
            this.ProcessaRz(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de comprovante não fiscal
        /// </summary>
        public void RecebeVendaCnf(Arquivo106 arquivo, string nomeArq)
        {
            this.ProcessaVendaCnf(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de cancelamento de cupom fiscal
        /// </summary>
        public void RecebeCancelamento(Arquivo107 arquivo, string nomeArq)
        {
            this.ProcessaCancelamento(arquivo, nomeArq, false);
        }

        /// <summary>
        /// Receber arquivo de ação de operador
        /// </summary>
        public void RecebeAcaoOperador(Arquivo108 arquivo, string nomeArq)
        {
            this.ProcessaAcaoOperador(arquivo, nomeArq, false);
        }

        /// <summary>
        /// When StaticVariables.IsProcessingFiles is set, returns false without storing anything.
        /// Otherwise the async store runs on the thread pool while the caller holds _lock and
        /// blocks, so the store cannot overlap a cache replay. The awaited work also does not need
        /// the caller's synchronization context.
        /// </summary>
        public bool GravaArquivoSqlLite<T>(string nomeRegistro, T arquivo) where T : ArquivoPdv, new()
        {
            var result = false;

            if (!StaticVariables.IsProcessingFiles)
                lock (_lock)
                    Task.Run(() =>
                    {
                        // Reading .Result inside the task means a failed store surfaces from Wait
                        // as an AggregateException on the calling thread.
                        result = GravarArquivoSqlLite(nomeRegistro, arquivo).Result;
                    }).Wait();

            return result;
        }

        /// <summary>
        /// Grava registro de cupom fiscal no banco de dados local
        /// </summary>
        public bool GravaArquivo100SqlLite(string keyName, Arquivo100 arquivo)
        {
            // The typed wrappers all store through the same generic method. The key must contain
            // the tag that the matching replay filters on, such as "arquivo100" for Arquivo100, or
            // the record is never replayed.
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de abertura de caixa no banco de dados local
        /// </summary>
        public bool GravaArquivo101SqlLite(string keyName, Arquivo101 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de sangria de caixa no banco de dados local
        /// </summary>
        public bool GravaArquivo102SqlLite(string keyName, Arquivo102 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de suprimento de caixa no banco de dados local
        /// </summary>
        public bool GravaArquivo103SqlLite(string keyName, Arquivo103 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de fechamento de caixa no banco de dados local
        /// </summary>
        public bool GravaArquivo104SqlLite(string keyName, Arquivo104 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de fechamento da rz no banco de dados local
        /// </summary>
        public bool GravaArquivo105SqlLite(string keyName, Arquivo105 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de comprovante não fiscal no banco de dados local
        /// </summary>
        public bool GravaArquivo106SqlLite(string keyName, Arquivo106 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de cancelamento de cupom fiscal no banco de dados local
        /// </summary>
        public bool GravaArquivo107SqlLite(string keyName, Arquivo107 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Grava registro de ação do operador no banco de dados local
        /// </summary>
        public bool GravaArquivo108SqlLite(string keyName, Arquivo108 arquivo)
        {
            return GravaArquivoSqlLite(keyName, arquivo);
        }

        /// <summary>
        /// Processa registros de cupom fiscal do banco de dados local
        /// </summary>
        private void ProcessaVendaSqlLite(IBlobCache userBlobCache)
        {
            // Takes the same _lock as the store, so a caller trying to store waits until this
            // replay has finished.
            lock (_lock)
                Task.Run(async () => { await ProcessaVendaSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de abertura de caixa do banco de dados local
        /// </summary>
        private void ProcessaAberturaSqlLite(IBlobCache userBlobCache)
        {
            // Same locking and blocking as ProcessaVendaSqlLite, for the cash-opening records.
            lock (_lock)
                Task.Run(async () => { await ProcessaAberturaSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de sangria de caixa do banco de dados local
        /// </summary>
        private void ProcessaSangriaSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the sangria records.
            lock (_lock)
                Task.Run(async () => { await ProcessaSangriaSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de suprimento de caixa do banco de dados local
        /// </summary>
        private void ProcessaSuprimentoSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the suprimento records.
            lock (_lock)
                Task.Run(async () => { await ProcessaSuprimentoSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de fechamento de caixa do banco de dados local
        /// </summary>
        private void ProcessaFechamentoSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the closing records.
            lock (_lock)
                Task.Run(async () => { await ProcessaFechamentoSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de fechamento da rz do banco de dados local
        /// </summary>
        private void ProcessaMapaResumoSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the RZ records.
            lock (_lock)
                Task.Run(async () => { await ProcessaMapaResumoSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de comprovante não fiscal do banco de dados local
        /// </summary>
        private void ProcessaComprovanteNaoFiscalSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the non-fiscal receipt records.
            lock (_lock)
                Task.Run(async () => { await ProcessaComprovanteNaoFiscalSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de cancelamento de cupom fiscal do banco de dados local
        /// </summary>
        private void ProcessaCancelamentoSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the cancellation records.
            lock (_lock)
                Task.Run(async () => { await ProcessaCancelamentoSqlLiteAsync(userBlobCache); }).Wait();
        }

        /// <summary>
        /// Processa registros de ação do operador do banco de dados local
        /// </summary>
        private void ProcessaAcaoOperadorSqlLite(IBlobCache userBlobCache)
        {
            // Same pattern, for the operator-action records.
            lock (_lock)
                Task.Run(async () => { await ProcessaAcaoOperadorSqlLiteAsync(userBlobCache); }).Wait();
        }



        /// <summary>
        /// Processa registros de cupom fiscal do banco de dados local
        /// </summary>
        async Task ProcessaVendaSqlLiteAsync(IBlobCache userBlobCache)
        {
            // Lists every key in the cache once. Entries are then chosen by substring, so any key
            // containing "arquivo100" is read as an Arquivo100.
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo100")))
            {
                Arquivo100 result = await userBlobCache.GetObject<Arquivo100>(itemRegistroLocalSql).ToTask();
                // The true flag marks the call as a replay, which is passed on to MoverArquivo.
                ProcessaVendaCf(result, itemRegistroLocalSql, true);
                // The entry is removed after processing, whatever ProcessaVendaCf returned. If a
                // step throws, the loop stops, and this key and all later ones stay in the cache.
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de abertura de caixa do banco de dados local
        /// </summary>
        async Task ProcessaAberturaSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo101")))
            {
                Arquivo101 result = await userBlobCache.GetObject<Arquivo101>(itemRegistroLocalSql).ToTask();
                // Same read, replay and remove sequence as the sale records, using the
                // "arquivo101" keys.
                ProcessaAbertura(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de sangria de caixa do banco de dados local
        /// </summary>
        async Task ProcessaSangriaSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo102")))
            {
                Arquivo102 result = await userBlobCache.GetObject<Arquivo102>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo102" keys, replayed through ProcessaSangria.
                ProcessaSangria(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de suprimento de caixa do banco de dados local
        /// </summary>
        async Task ProcessaSuprimentoSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo103")))
            {
                Arquivo103 result = await userBlobCache.GetObject<Arquivo103>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo103" keys.
                ProcessaSuprimento(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de fechamento de caixa do banco de dados local
        /// </summary>
        async Task ProcessaFechamentoSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo104")))
            {
                Arquivo104 result = await userBlobCache.GetObject<Arquivo104>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo104" keys.
                ProcessaFechamento(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de fechamento da rz do banco de dados local
        /// </summary>
        async Task ProcessaMapaResumoSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo105")))
            {
                Arquivo105 result = await userBlobCache.GetObject<Arquivo105>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo105" keys, replayed through ProcessaRz.
                ProcessaRz(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de comprovante não fiscal do banco de dados local
        /// </summary>
        async Task ProcessaComprovanteNaoFiscalSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo106")))
            {
                Arquivo106 result = await userBlobCache.GetObject<Arquivo106>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo106" keys, replayed through ProcessaVendaCnf.
                ProcessaVendaCnf(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de cancelamento de cupom fiscal do banco de dados local
        /// </summary>
        async Task ProcessaCancelamentoSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo107")))
            {
                Arquivo107 result = await userBlobCache.GetObject<Arquivo107>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo107" keys, replayed through ProcessaCancelamento.
                ProcessaCancelamento(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        /// <summary>
        /// Processa registros de ação do operador do banco de dados local
        /// </summary>
        async Task ProcessaAcaoOperadorSqlLiteAsync(IBlobCache userBlobCache)
        {
            var keyNameResult = await userBlobCache.GetAllKeys().ToTask();
            foreach (var itemRegistroLocalSql in keyNameResult.Where(k => k.Contains("arquivo108")))
            {
                Arquivo108 result = await userBlobCache.GetObject<Arquivo108>(itemRegistroLocalSql).ToTask();
                // Same sequence for "arquivo108" keys.
                ProcessaAcaoOperador(result, itemRegistroLocalSql, true);
                await userBlobCache.Invalidate(itemRegistroLocalSql).ToTask();
            }
        }

        #region "Pdv venda cupom fiscal - Nf"

        /// <summary>
        /// Saves a sale file with up to three attempts, then always hands the file to MoverArquivo,
        /// on success or failure. The result is true only when an attempt succeeded.
        /// </summary>
        public bool ProcessaVendaCf(Arquivo100 arquivo, string nomeArq, bool reprocessamento)
        {
            bool result = false;
            bool jatemPreVenda = false;
            long idPreVenda = 0;
            // dbcon is replaced on every call. The tax helpers are rebuilt right after, so they
            // hold this same new connection.
            dbcon = Conexao();
            bsPisCofins = new BsPisCofins(_handler, dbcon);
            bsIpi = new BsIpi(_handler, dbcon);
            bsIss = new BsIss(_handler, dbcon);
            bsCfop = new BsCfop(_handler, dbcon);
            bsIcms = new BsIcms(_handler, dbcon);

            int cont = 0;

            // Each failure sleeps 400 ms and counts. For example, fail, fail, fail gives cont 1,
            // 2, 3, which means three attempts and about 1.2 s of waiting before giving up.
            while (cont < 3)
            {
                if (GravaPdvVendaCf(arquivo, out jatemPreVenda, out idPreVenda))
                {
                    result = true;
                    // On success the file moves with result true. processado carries the
                    // jatemPreVenda value from the attempt that succeeded.
                    MoverArquivo(
                        arquivo.Cf.CodPDV,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                        result, nomeArq,
                        arquivo,
                        reprocessamento: reprocessamento,
                        processado: jatemPreVenda,
                        excecao: false);
                    break;
                }
                else
                {
                    Thread.Sleep(400);
                    cont++;
                    // After the third failure, a warning is logged and the file is still moved,
                    // with result false and excecao false.
                    if (cont == 3)
                    {
                        GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                        MoverArquivo(
                            arquivo.Cf.CodPDV,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                            result, nomeArq,
                            arquivo,
                            reprocessamento: reprocessamento,
                            processado: jatemPreVenda,
                            excecao: false);
                        break;
                    }
                }

            }

            // False here means all three attempts failed; the file has already been passed to
            // MoverArquivo either way.
            return result;
        }

        #endregion "Pdv venda cupom fiscal - Nf"

        #region "Pdv Abertura"

        /// <summary>
        /// Same three-attempt save and move as ProcessaVendaCf, for the cash-opening file. It does
        /// not build the tax helpers.
        /// </summary>
        public bool ProcessaAbertura(Arquivo101 arquivo, string nomeArq, bool reprocessamento)
        {
            bool result = false;
            bool jatemPreVenda = false;
            dbcon = Conexao();

            int cont = 0;
            while (cont < 3)
            {
                // jatemPreVenda comes from the most recent attempt and becomes the processado flag
                // passed to MoverArquivo.
                if (Grava_Pdv_Abertura_Caixa(arquivo, out jatemPreVenda))
                {
                    result = true;
                    MoverArquivo(
                        arquivo.AberturaCaixa.CodPdv,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                        result, nomeArq,
                        arquivo,
                        reprocessamento: reprocessamento,
                        processado: jatemPreVenda,
                        excecao: false);
                    break;
                }
                else
                {
                    Thread.Sleep(400);
                    cont++;
                    // The third failure logs a warning and moves the file with result false.
                    if (cont == 3)
                    {
                        GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                        MoverArquivo(
                            arquivo.AberturaCaixa.CodPdv,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                            result, nomeArq,
                            arquivo,
                            reprocessamento: reprocessamento,
                            processado: jatemPreVenda,
                            excecao: false);
                        break;
                    }
                }

            }
            return result;
        }

        #endregion "Pdv Abertura"

        #region "Pdv Sangria"

        /// <summary>
        /// Same three-attempt save and move, for the sangria file. The connection in dbcon is
        /// replaced first.
        /// </summary>
        public bool ProcessaSangria(Arquivo102 arquivo, string nomeArq, bool reprocessamento)
        {
            bool jatemPreVenda = false;
            dbcon = Conexao();
            bool result = false;
            int cont = 0;
            while (cont < 3)
            {
                if (Grava_Pdv_Sangria(arquivo, out jatemPreVenda))
                {
                    result = true;
                    MoverArquivo(
                        arquivo.Sangria.CodPdv,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                        result, nomeArq,
                        arquivo,
                        reprocessamento: reprocessamento,
                        processado: jatemPreVenda,
                        excecao: false);
                    break;
                }
                else
                {
                    // Each failed attempt waits 400 ms, so the three failures before giving up add
                    // about 1.2 s in total.
                    Thread.Sleep(400);
                    cont++;
                    if (cont == 3)
                    {
                        // Logged once, only after the final failed attempt; the earlier failures
                        // leave no log entry here.
                        GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                        MoverArquivo(
                            arquivo.Sangria.CodPdv,//so usado para mandar mensagem para localizador apenas - agrupador de processos 
                            result, nomeArq,
                            arquivo,
                            reprocessamento: reprocessamento,
                            processado: jatemPreVenda,
                            excecao: false);
                        break;
                    }
                }

            }
            return result;
        }

        #endregion "Pdv Sangria"
    }
}
