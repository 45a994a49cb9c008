/*
 * Copies reference records for client types, TEF entries, keyboard layouts and units from the
 * external database behind _dbConnExterno into the tables reached through _dbConnSolus, one row at
 * a time. Each of these entities follows the same path. A Preenche method runs a query and leaves
 * the rows in the shared _dtExterno field. A Valida method walks those rows, reports progress
 * through EditarMsgEtapa and chooses insert or update. An InserirAtualizar method binds parameters
 * and runs one command per row. A Preenche step must run right before its Valida step because
 * every query overwrites _dtExterno; row failures go to TratarRelatorioErros and the loop
 * continues, while query failures are wrapped and rethrown.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Draberix.Framework.Log;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using ClsSerializar;
using Draberix.Framework.Windows.Management;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Tipo Cliente

        /// <summary>
        /// Loads the client types whose source change stamp falls inside the inclusive window from
        /// dtUltimoImportacaoDado to dtUltimoEnvioDado. The left join to the destination table
        /// gives id_tipo -1 to any row with no destination match. It returns true or throws. There
        /// is no false path, so callers see either success or a wrapped exception.
        /// </summary>
        bool PreencheDataTableTipoCliente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // DTALTER + HRALTER adds two datetimes, which puts the time onto the date: a
                // midnight date plus a clock time cast to datetime gives that date at that clock
                // time. A null stamp falls back to the 1900 floor, so such rows pass only when the
                // window starts at or before that floor. nome keeps only the first 20 characters
                // of DESCRICAO, while DESCRICAO itself is carried in full. INATIVO 'S' and 'N'
                // become the texts 'True' and 'False'; any other value gives NULL because the CASE
                // has no ELSE.
                string sql = @"select 
	                            isnull(tc.id_tipo_cliente, -1) as id_tipo, TIPOCLI,
	                            cast(c.DESCRICAO as varchar(20))  as nome,
	                            c.DESCRICAO,
	                            case when c.INATIVO='S' then 'True'
		                             when c.INATIVO='N' then 'False' end as inativo,
	                            isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)),cast('1900-01-01' as datetime)) as dtalter,
	                            tc.datahora_alteracao
                            from TIPOCLIENTE c 
	                            left join " + BdSolusComplemento + @"cad_tipo_cliente tc
		                            on tc.id_tipo_cliente = c.TIPOCLI 
                            where isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)),cast('1900-01-01' as datetime)) >= " +
                            dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() +
		                            " and isnull((cast(DTALTER as datetime) + cast(HRALTER as datetime)),cast('1900-01-01' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted();

                // Clearing the field first means that if GetDataTable throws, _dtExterno is left
                // null instead of still holding the previous entity's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                // A failure in the query is wrapped and rethrown, so it leaves the import call
                // instead of being counted as a row error.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the rows that PreencheDataTableTipoCliente left in _dtExterno, so that method must
        /// run first. A row with id_tipo -1 has no destination match and is inserted. A matched row
        /// is updated only when the source stamp is strictly newer than the destination
        /// datahora_alteracao, so equal stamps are skipped.
        /// </summary>
        void ValidaTipoCliente(string etapa)
        {
            // A null table is only logged and nothing is imported; an empty table just skips the
            // loop.
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    // contador goes up before the progress call, so EditarMsgEtapa receives 1
                    // through total, e.g. 1 of 3, 2 of 3, 3 of 3.
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);
                    int id_tipo_cliente = dr["id_tipo"].ToInt32();
                    DateTime dtalterrsolus = dr["dtalter"].ToDateTime();
                    // In this query datahora_alteracao is not wrapped in isnull, unlike the TEF
                    // and keyboard queries.
                    DateTime ultimoenvio = dr["datahora_alteracao"].ToDateTime();

                    if (id_tipo_cliente != -1) //Se exixtir localmente
                    {
                        // The insert and the update both store dtalter as datahora_alteracao, so a
                        // row written once has equal stamps on the next run and is left alone
                        // until the source changes again.
                        if (dtalterrsolus > ultimoenvio)
                        {
                            InserirAtualizarTipoCliente(dr, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarTipoCliente(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar tipos de clientes.");
            }
        }

        /// <summary>
        /// Writes one source row into cad_tipo_cliente. An insert adds a row with ID_Empresa and
        /// uses the source stamp as both insertion and change time. An update rewrites the fields
        /// of the row keyed by id_tipo_cliente and leaves id_empresa and datahora_insercao as they
        /// are.
        /// </summary>
        void InserirAtualizarTipoCliente(DataRow drExt, bool insert)
        {
            try
            {
                //Linha sem formatação para poder usar linha de comando sobre o texto
                string strSqlInsert = "insert into cad_tipo_cliente (id_empresa, id_tipo_cliente, nome, descricao, inativo, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_tipo_cliente, @nome, @descricao, @inativo, @datahora_insercao, @datahora_alteracao)";
                string strSqlUpdate = "update cad_tipo_cliente set nome = @nome, descricao = @descricao, inativo = @inativo, datahora_alteracao = @datahora_alteracao where id_tipo_cliente = @id_tipo_cliente";
                string sql;
                if (insert)
                {
                    sql = strSqlInsert;
                }
                else
                {
                    sql = strSqlUpdate;
                }
                // A new command on the shared _dbConnSolus connection is created for every row.
                Draberix.Framework.Data.DatabaseCommand _dcSolus = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                _dcSolus.CommandText = sql;

                // @id_empresa and @datahora_insercao appear only in the insert text, so they are
                // bound only on that path.
                if (insert)
                {
                    _dcSolus.Parameters["@id_empresa"] = ID_Empresa;
                    _dcSolus.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The key comes from the source TIPOCLI, not from id_tipo, which is -1 for new
                // rows.
                _dcSolus.Parameters["@id_tipo_cliente"] = drExt["TIPOCLI"];
                _dcSolus.Parameters["@nome"] = drExt["nome"].AsString();
                _dcSolus.Parameters["@descricao"] = drExt["DESCRICAO"];
                // The 'True'/'False' text produced by the query is turned into a boolean here.
                _dcSolus.Parameters["@inativo"] = drExt["inativo"].ToBool();
                _dcSolus.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                _dcSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are reported per row with the entity label, key and description, and are
                // not rethrown, so the caller's loop moves on to the next row. The lowercase
                // "tipocli" still finds TIPOCLI because DataRow column lookup falls back to a
                // case-insensitive match.
                TratarRelatorioErros("Tipo Cliente", drExt["tipocli"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["tipocli"].AsString());
            }
        }

        #endregion

        #region TEF

        /// <summary>
        /// Resets _errorCount, loads the TEF rows for the window and processes them, then returns
        /// false if _errorCount ended above zero. Query errors are not caught here and reach the
        /// caller as exceptions.
        /// </summary>
        public bool ImportarTef(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableTef(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaTef(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the TEF query piece by piece: source CDTEF left-joined to cad_tef, with id_tef -1
        /// marking rows missing from the destination. Unlike the client-type query, a missing
        /// destination datahora_alteracao is replaced by the 1900 floor, so the later comparison
        /// has a date on both sides.
        /// </summary>
        bool PreencheDataTableTef(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(@"select t.IDTEF, t.DESCRICAO, ");
                sql.Append(@"t.servidor_ip, t.cod_loja, t.msg_pinpad,");
                //Eles preferiram deixar com a lógica invertida
                sql.Append(@"cast(case t.INSTALADO when 'S' then 0 else 1 end as bit) as inativo,");
                // The inativo column above is 0 only when INSTALADO is 'S'. 'N', any other code
                // and NULL all give 1, so a TEF that is not installed, or has no flag, arrives
                // inactive.
                sql.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                sql.Append(@"isnull(tf.datahora_alteracao, '01-01-1900') as datahora_alteracao, ");
                sql.Append(@"isnull(tf.id_tef, -1) as id_tef from CDTEF t ");
                // BdSolusComplemento is joined directly onto the table name, so it must carry its
                // own trailing separator, or be empty when both tables share a database.
                sql.Append(@"left join ").Append(BdSolusComplemento);
                sql.Append(@"cad_tef tf on tf.id_tef = t.IDTEF where ");
                sql.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The window bounds go in as quoted dd/MM/yyyy HH:mm:ss text, and both ends are
                // inclusive.
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(@" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Same decision as for client types, keyed on id_tef: -1 inserts; otherwise the row is
        /// updated only when the source dtalter is later than the stored datahora_alteracao.
        /// </summary>
        void ValidaTef(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);
                    int id_tef = dr["id_tef"].ToInt32();
                    DateTime dtalterrsolus = dr["dtalter"].ToDateTime();
                    DateTime ultimoenvio = dr["datahora_alteracao"].ToDateTime();

                    if (id_tef != -1) //Se exixtir localmente
                    {
                        if (dtalterrsolus > ultimoenvio)
                        {
                            InserirAtualizarTef(dr, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarTef(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de TEF.");
            }
        }

        /// <summary>
        /// Inserts or updates one cad_tef row. nome is filled from DESCRICAO. cod_loja and
        /// msg_pinpad are passed as raw column values, while servidor_ip is turned into text first.
        /// As with client types, dtalter becomes datahora_alteracao on both paths, which keeps an
        /// unchanged row from being rewritten on the next run.
        /// </summary>
        void InserirAtualizarTef(DataRow drExt, bool insert)
        {
            try
            {
                //Linha sem formatação para poder usar linha de comando sobre o texto
                string strSqlInsert = "insert into cad_tef (id_empresa, id_tef, nome, servidor_ip, cod_loja, msg_pinpad, inativo, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_tef, @nome, @servidor_ip, @cod_loja, @msg_pinpad, @inativo, @datahora_insercao, @datahora_alteracao)";
                string strSqlUpdate = "update cad_tef set nome = @nome, servidor_ip = @servidor_ip, cod_loja = @cod_loja, msg_pinpad = @msg_pinpad, inativo = @inativo, datahora_alteracao = @datahora_alteracao where  id_tef= @id_tef ";
                string sql;
                if (insert)
                {
                    sql = strSqlInsert;
                }
                else
                {
                    sql = strSqlUpdate;
                }
                Draberix.Framework.Data.DatabaseCommand _dcSolus = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                _dcSolus.CommandText = sql;

                if (insert)
                {
                    _dcSolus.Parameters["@id_empresa"] = ID_Empresa;
                    _dcSolus.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                _dcSolus.Parameters["@id_tef"] = drExt["IDTEF"];
                _dcSolus.Parameters["@nome"] = drExt["DESCRICAO"].AsString();
                _dcSolus.Parameters["@servidor_ip"] = drExt["servidor_ip"].AsString();
                _dcSolus.Parameters["@cod_loja"] = drExt["cod_loja"];
                _dcSolus.Parameters["@msg_pinpad"] = drExt["msg_pinpad"];
                _dcSolus.Parameters["@inativo"] = drExt["inativo"].ToBool();
                _dcSolus.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                _dcSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Reports the failure under "TEF" with IDTEF as the key and lets the loop go on.
                TratarRelatorioErros("TEF", drExt["IDTEF"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["IDTEF"].AsString());
            }
        }


        #endregion

        #region Teclado

        /// <summary>
        /// Same flow as ImportarTef for keyboard layouts: reset _errorCount, load, process, and
        /// return false if _errorCount ended above zero.
        /// </summary>
        public bool ImportarTeclado(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            if (PreencheDataTableTeclado(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaTeclado(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the keyboard rows from CDTECLADO that changed inside the window, joined to
        /// cad_teclado by CODTECLADO; id_teclado -1 marks layouts not yet in the destination.
        /// </summary>
        bool PreencheDataTableTeclado(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // Every key column goes through this template, so a NULL becomes 0 under the same
                // column name; for example, "ESC" expands to "isnull(ESC, 0) AS ESC, ". Each
                // expansion ends with a comma, which is why the dtalter column must follow the
                // last one. NOMETECLADO passes through the same template, so a missing name
                // arrives as 0.
                var x = "isnull({0}, 0) AS {0}, ";
                sql.Append(@"select ");
                sql.Append(string.Format(x, "CODTECLADO"));
                sql.Append(string.Format(x, "NOMETECLADO"));
                sql.Append(string.Format(x, "CANCELACUPOM"));
                sql.Append(string.Format(x, "CANCELAESPECIAL"));
                sql.Append(string.Format(x, "EXCLUIITEM"));
                sql.Append(string.Format(x, "ADPROD"));
                sql.Append(string.Format(x, "ADCLI"));
                sql.Append(string.Format(x, "BACKSPACE"));
                sql.Append(string.Format(x, "ESC"));
                sql.Append(string.Format(x, "ENTER"));
                sql.Append(string.Format(x, "VEZES"));
                sql.Append(string.Format(x, "ALT"));
                sql.Append(string.Format(x, "CTRL"));
                sql.Append(string.Format(x, "VIRGULA"));
                sql.Append(string.Format(x, "SETABAIXO"));
                sql.Append(string.Format(x, "SETACIMA"));
                sql.Append(string.Format(x, "GERENCIA"));
                sql.Append(string.Format(x, "CONSPRECO"));
                sql.Append(string.Format(x, "GAVETA"));
                sql.Append(string.Format(x, "FECHAPDV"));
                sql.Append(string.Format(x, "DESCONTO"));
                sql.Append(string.Format(x, "zero"));
                sql.Append(string.Format(x, "um"));
                sql.Append(string.Format(x, "dois"));
                sql.Append(string.Format(x, "tres"));
                sql.Append(string.Format(x, "quatro"));
                sql.Append(string.Format(x, "cinco"));
                sql.Append(string.Format(x, "seis"));
                sql.Append(string.Format(x, "sete"));
                sql.Append(string.Format(x, "oito"));
                sql.Append(string.Format(x, "nove"));
                sql.Append(string.Format(x, "DINHEIRO"));
                sql.Append(string.Format(x, "CHEQUE"));
                sql.Append(string.Format(x, "CARTAO"));
                sql.Append(string.Format(x, "TICKET"));
                sql.Append(string.Format(x, "OUTROS"));
                sql.Append(string.Format(x, "VENDEDOR"));
                sql.Append(string.Format(x, "CARNEFACIL"));
                sql.Append(string.Format(x, "IMPORTARPEDIDO"));
                sql.Append(string.Format(x, "COMANDA"));
                sql.Append(string.Format(x, "ADOBS"));
                sql.Append(string.Format(x, "MONTAITEM"));
                sql.Append(string.Format(x, "ADDOBSPROD"));
                sql.Append(string.Format(x, "INFO_CONSUMIDOR"));
                sql.Append(string.Format(x, "OUTROS_SERVICOS"));
                sql.Append(string.Format(x, "DOISPONTOS"));
                sql.Append(string.Format(x, "RECONECTABANCO"));
                sql.Append(string.Format(x, "CODDESCONTOITEM"));
                sql.Append(string.Format(x, "ALTERPDV"));
                sql.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                // The destination stamp falls back to '1900-01-01', written year first, while the
                // source fallbacks use '01-01-1900'; both give the first day of that year.
                sql.Append(@"isnull(tec.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append(@"isnull(tec.id_teclado,-1) as id_teclado from CDTECLADO t ");
                sql.Append(@"left join ").Append(BdSolusComplemento);
                sql.Append(@"cad_teclado tec on tec.id_teclado = t.CODTECLADO where ");
                sql.Append(@"isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sql.Append(@" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Same insert/update choice as ValidaTef. The local id_tef here holds the id_teclado
        /// column.
        /// </summary>
        void ValidaTeclado(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);
                    int id_tef = dr["id_teclado"].ToInt32();
                    DateTime dtalterrsolus = dr["dtalter"].ToDateTime();
                    DateTime ultimoenvio = dr["datahora_alteracao"].ToDateTime();

                    if (id_tef != -1) //Se exixtir localmente
                    {
                        if (dtalterrsolus > ultimoenvio)
                        {
                            InserirAtualizarTeclado(dr, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarTeclado(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar teclados.");
            }
        }

        /// <summary>
        /// Writes one keyboard layout into cad_teclado, binding each source key column by name to
        /// its cod_ parameter. A new row gets the literal 'False' for inativo, and the update never
        /// sets inativo, so a layout keeps whatever inactive flag it already has in the
        /// destination.
        /// </summary>
        void InserirAtualizarTeclado(DataRow drExt, bool insert)
        {
            try
            {
                //Linha sem formatação para poder usar linha de comando sobre o texto
                string strSqlInsert = "insert into cad_teclado (id_empresa, id_teclado, descricao, cod_canc_cupom_fiscal, cod_canc_especial, cod_canc_produto, cod_adiciona_produto, cod_adiciona_cliente, cod_backspace, cod_esc, cod_enter, cod_vezes, cod_alt, cod_ctrl, cod_virgula, cod_seta_baixo, cod_seta_cima, cod_gerencia, cod_consulta_preco, cod_gaveta, cod_fech_pdv, cod_desconto, cod_zero, cod_um, cod_dois, cod_tres, cod_quatro, cod_cinco, cod_seis, cod_sete, cod_oito, cod_nove, cod_dinheiro, cod_cheque, cod_cartao, cod_ticket, cod_outros, cod_solicita_vendedor, cod_carne_facil, cod_importa_pedido, cod_comanda, cod_adiciona_obs, cod_montagem, cod_adiciona_obs_produto, cod_identifica_consumidor, cod_outros_servicos, cod_dois_pontos, cod_reconecta_banco_servidor, cod_desconto_item, inativo, datahora_insercao, datahora_alteracao, cod_alter_pdv) values (@id_empresa, @id_teclado, @descricao, @cod_canc_cupom_fiscal, @cod_canc_especial, @cod_canc_produto, @cod_adiciona_produto, @cod_adiciona_cliente, @cod_backspace, @cod_esc, @cod_enter, @cod_vezes, @cod_alt, @cod_ctrl, @cod_virgula, @cod_seta_baixo, @cod_seta_cima, @cod_gerencia, @cod_consulta_preco, @cod_gaveta, @cod_fech_pdv, @cod_desconto, @cod_zero, @cod_um, @cod_dois, @cod_tres, @cod_quatro, @cod_cinco, @cod_seis, @cod_sete, @cod_oito, @cod_nove, @cod_dinheiro, @cod_cheque, @cod_cartao, @cod_ticket, @cod_outros, @cod_solicita_vendedor, @cod_carne_facil, @cod_importa_pedido, @cod_comanda, @cod_adiciona_obs, @cod_montagem, @cod_adiciona_obs_produto, @cod_identifica_consumidor, @cod_outros_servicos, @cod_dois_pontos, @cod_reconecta_banco_servidor, @cod_desconto_item, 'False', @datahora_insercao, @datahora_alteracao, @cod_alter_pdv) ";
                string strSqlUpdate = "update cad_teclado set descricao = @descricao, cod_canc_cupom_fiscal = @cod_canc_cupom_fiscal, cod_canc_especial = @cod_canc_especial, cod_canc_produto = @cod_canc_produto, cod_adiciona_produto = @cod_adiciona_produto, cod_adiciona_cliente = @cod_adiciona_cliente, cod_backspace = @cod_backspace, cod_esc = @cod_esc, cod_enter = @cod_enter, cod_vezes = @cod_vezes, cod_alt = @cod_alt, cod_ctrl = @cod_ctrl, cod_virgula = @cod_virgula, cod_seta_baixo = @cod_seta_baixo, cod_seta_cima = @cod_seta_cima, cod_gerencia = @cod_gerencia, cod_consulta_preco = @cod_consulta_preco, cod_gaveta = @cod_gaveta, cod_fech_pdv = @cod_fech_pdv, cod_desconto = @cod_desconto, cod_zero = @cod_zero, cod_um = @cod_um, cod_dois = @cod_dois, cod_tres = @cod_tres, cod_quatro = @cod_quatro, cod_cinco = @cod_cinco, cod_seis = @cod_seis, cod_sete = @cod_sete, cod_oito = @cod_oito, cod_nove = @cod_nove, cod_dinheiro = @cod_dinheiro, cod_cheque = @cod_cheque, cod_cartao = @cod_cartao, cod_ticket = @cod_ticket, cod_outros = @cod_outros, cod_solicita_vendedor = @cod_solicita_vendedor, cod_carne_facil = @cod_carne_facil, cod_importa_pedido = @cod_importa_pedido, cod_comanda = @cod_comanda, cod_adiciona_obs = @cod_adiciona_obs, cod_montagem = @cod_montagem, cod_adiciona_obs_produto = @cod_adiciona_obs_produto, cod_identifica_consumidor = @cod_identifica_consumidor, cod_outros_servicos = @cod_outros_servicos, cod_dois_pontos = @cod_dois_pontos, cod_reconecta_banco_servidor = @cod_reconecta_banco_servidor, cod_desconto_item = @cod_desconto_item, datahora_alteracao = @datahora_alteracao, cod_alter_pdv = @cod_alter_pdv where id_teclado = @id_teclado ";
                string sql;
                if (insert)
                {
                    sql = strSqlInsert;
                }
                else
                {
                    sql = strSqlUpdate;
                }
                Draberix.Framework.Data.DatabaseCommand _dcSolus = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                _dcSolus.CommandText = sql;

                if (insert)
                {
                    _dcSolus.Parameters["@id_empresa"] = ID_Empresa;
                    _dcSolus.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The key is the source CODTECLADO as text. The query's id_teclado column serves
                // only as the sentinel.
                _dcSolus.Parameters["@id_teclado"] = drExt["CODTECLADO"].AsString();
                _dcSolus.Parameters["@descricao"] = drExt["NOMETECLADO"].AsString();
                _dcSolus.Parameters["@cod_canc_cupom_fiscal"] = drExt["CANCELACUPOM"].AsString();
                _dcSolus.Parameters["@cod_canc_especial"] = drExt["CANCELAESPECIAL"].AsString();
                _dcSolus.Parameters["@cod_canc_produto"] = drExt["EXCLUIITEM"].AsString();
                _dcSolus.Parameters["@cod_adiciona_produto"] = drExt["ADPROD"].AsString();
                _dcSolus.Parameters["@cod_adiciona_cliente"] = drExt["ADCLI"].AsString();
                _dcSolus.Parameters["@cod_backspace"] = drExt["BACKSPACE"].AsString();
                _dcSolus.Parameters["@cod_esc"] = drExt["ESC"].AsString();
                _dcSolus.Parameters["@cod_enter"] = drExt["ENTER"].AsString();
                _dcSolus.Parameters["@cod_vezes"] = drExt["VEZES"].AsString();
                _dcSolus.Parameters["@cod_alt"] = drExt["ALT"].AsString();
                _dcSolus.Parameters["@cod_ctrl"] = drExt["CTRL"].AsString();
                _dcSolus.Parameters["@cod_virgula"] = drExt["VIRGULA"].AsString();
                _dcSolus.Parameters["@cod_seta_baixo"] = drExt["SETABAIXO"].AsString();
                _dcSolus.Parameters["@cod_seta_cima"] = drExt["SETACIMA"].AsString();
                _dcSolus.Parameters["@cod_gerencia"] = drExt["GERENCIA"].AsString();
                _dcSolus.Parameters["@cod_consulta_preco"] = drExt["CONSPRECO"].AsString();
                _dcSolus.Parameters["@cod_gaveta"] = drExt["GAVETA"].AsString();
                _dcSolus.Parameters["@cod_fech_pdv"] = drExt["FECHAPDV"].AsString();
                _dcSolus.Parameters["@cod_desconto"] = drExt["DESCONTO"].AsString();
                _dcSolus.Parameters["@cod_zero"] = drExt["zero"].AsString();
                _dcSolus.Parameters["@cod_um"] = drExt["um"].AsString();
                _dcSolus.Parameters["@cod_dois"] = drExt["dois"].AsString();
                _dcSolus.Parameters["@cod_tres"] = drExt["tres"].AsString();
                _dcSolus.Parameters["@cod_quatro"] = drExt["quatro"].AsString();
                _dcSolus.Parameters["@cod_cinco"] = drExt["cinco"].AsString();
                _dcSolus.Parameters["@cod_seis"] = drExt["seis"].AsString();
                _dcSolus.Parameters["@cod_sete"] = drExt["sete"].AsString();
                _dcSolus.Parameters["@cod_oito"] = drExt["oito"].AsString();
                _dcSolus.Parameters["@cod_nove"] = drExt["nove"].AsString();
                _dcSolus.Parameters["@cod_dinheiro"] = drExt["DINHEIRO"].AsString();
                _dcSolus.Parameters["@cod_cheque"] = drExt["CHEQUE"].AsString();
                _dcSolus.Parameters["@cod_cartao"] = drExt["CARTAO"].AsString();
                _dcSolus.Parameters["@cod_ticket"] = drExt["TICKET"].AsString();
                _dcSolus.Parameters["@cod_outros"] = drExt["OUTROS"].AsString();
                _dcSolus.Parameters["@cod_solicita_vendedor"] = drExt["VENDEDOR"].AsString();
                _dcSolus.Parameters["@cod_carne_facil"] = drExt["CARNEFACIL"].AsString();
                _dcSolus.Parameters["@cod_importa_pedido"] = drExt["IMPORTARPEDIDO"].AsString();
                _dcSolus.Parameters["@cod_comanda"] = drExt["COMANDA"].AsString();
                _dcSolus.Parameters["@cod_adiciona_obs"] = drExt["ADOBS"].AsString();
                _dcSolus.Parameters["@cod_montagem"] = drExt["MONTAITEM"].AsString();
                _dcSolus.Parameters["@cod_adiciona_obs_produto"] = drExt["ADDOBSPROD"].AsString();
                _dcSolus.Parameters["@cod_identifica_consumidor"] = drExt["INFO_CONSUMIDOR"].AsString();
                _dcSolus.Parameters["@cod_outros_servicos"] = drExt["OUTROS_SERVICOS"].AsString();
                _dcSolus.Parameters["@cod_dois_pontos"] = drExt["DOISPONTOS"].AsString();
                _dcSolus.Parameters["@cod_reconecta_banco_servidor"] = drExt["RECONECTABANCO"].AsString();
                _dcSolus.Parameters["@cod_desconto_item"] = drExt["CODDESCONTOITEM"].AsString();
                // The change stamp is bound as text here, while the insert binds datahora_insercao
                // as the raw column value.
                _dcSolus.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();
                // "alterpdv" finds the ALTERPDV column through the case-insensitive DataRow
                // lookup.
                _dcSolus.Parameters["@cod_alter_pdv"] = drExt["alterpdv"].AsString();

                _dcSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Reports the failure under "Teclado", keyed by CODTECLADO, and continues with the
                // next row.
                TratarRelatorioErros("Teclado", drExt["CODTECLADO"].AsString(), drExt["NOMETECLADO"].AsString(), ex, drExt["CODTECLADO"].AsString());
            }
        }


        #endregion

        #region Unidade

        /// <summary>
        /// Units are not filtered by a time window. The whole source table is read into _dtExterno
        /// and the whole cad_unidade table into _dtSolus before ValidaUnidade runs. If either query
        /// fails, the exception leaves this method; otherwise it returns false if _errorCount ended
        /// above zero.
        /// </summary>
        public bool ImportarUnidade(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTableUnidade())
            {
                if (PreencheDataTableUnidadeSolus())
                {
                    ValidaUnidade(etapa);
                }
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads every source unit with its code and description trimmed, joined to cad_unidade on
        /// the trimmed code. PERMFRACIONAR 'N' gives fraciona 0 and INATIVO 'N' gives inativo 0.
        /// Any other value, NULL included, gives 1, so a unit with no INATIVO flag arrives as
        /// inactive. The order by puts codes that trim to the same value next to each other.
        /// </summary>
        bool PreencheDataTableUnidade() 
        {
            try
            {
                //Colocado RTRIM e LTRIM pois há registro em Solus Antigo com espaço no final (ex.: "UN" e "UN ", até "TST" e "TST ")
                //Como no destino os campos são somente char não foi possível usar "nvarchar"
                string sql = @"select 
	                            LTRIM(RTRIM(u.UNIDADE)) as unidade,
	                            cast(case u.PERMFRACIONAR when 'N' then 0 else 1 end as bit) as fraciona,
	                            cast(case u.INATIVO when 'N' then 0 else 1 end as bit) as inativo,
	                            isnull(ud.und,'-1') as unid,
	                            LTRIM(RTRIM(u.DESCRICAO)) as descricao
                            from CDUNIDADES u
	                            left join "+BdSolusComplemento + @"cad_unidade ud
		                            on ud.und = LTRIM(RTRIM(u.UNIDADE))
                            order by unidade";
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads the destination cad_unidade rows through _dbConnSolus into _dtSolus, with the same
        /// aliases as the source query: unidade, fraciona, inativo, unid, descricao. No table
        /// prefix is used because this query runs on the destination connection itself.
        /// </summary>
        bool PreencheDataTableUnidadeSolus()
        {
            try
            {
                //Colocado RTRIM e LTRIM pois há registro em Solus Antigo com espaço no final (ex.: "UN" e "UN ", até "TST" e "TST ")
                //Como no destino os campos são somente char não foi possível usar "nvarchar"
                string sql = @"select 
LTRIM(RTRIM(und)) as unidade, permite_fraciona as fraciona, inativo, isnull(und, '-1') as unid, descricao
from cad_unidade
order by und ";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Unlike the other entities, the update decision is handed to ProcurarAtualizacao with the
        /// quoted unit code and the "unid" column name; only a true result leads to an update. Rows
        /// carrying the sentinel are inserted.
        /// </summary>
        void ValidaUnidade(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int contador = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, total);
                    string unidade = dr["unid"].AsString();
                    // ISNULL takes the type of und, so for a char column the '-1' fallback comes
                    // back padded with spaces. Trimming before the comparison is what lets the
                    // sentinel match.
                    if (unidade.Trim() != "-1") //Se existir localmente
                    {
                        //Verificar datas de modificação

                        if (ProcurarAtualizacao(dr, unidade.ToQuoted(), "unid"))
                        {
                            InserirAtualizarUnidade(dr, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarUnidade(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de unidades.");
            }
        }

        /// <summary>
        /// Inserts or updates one cad_unidade row keyed by the trimmed unit code. On insert both
        /// stamps come from the _dtUltimoEnvioProdCfg field, not from the source row. On update the
        /// server sets the change stamp with sysdatetime(), so those two date parameters are bound
        /// only for the insert. The update also assigns und the value it filters by, so the key
        /// stays the same.
        /// </summary>
        void InserirAtualizarUnidade(DataRow drExt, bool insert)
        {
            try
            {
                //Linha sem formatação para poder usar linha de comando sobre o texto
                string strSqlInsert = "insert into cad_unidade (id_empresa, und, descricao, inativo, permite_fraciona, datahora_insercao, datahora_alteracao) values (@id_empresa, @und, @descricao, @inativo, @permite_fraciona, @datahora_insercao, @datahora_alteracao)";
                string strSqlUpdate = "update cad_unidade set und = @und, descricao = @descricao, inativo = @inativo, permite_fraciona = @permite_fraciona, datahora_alteracao = sysdatetime() where und = @und ";
                string sql;
                if (insert)
                {
                    sql = strSqlInsert;
                }
                else
                {
                    sql = strSqlUpdate;
                }
                Draberix.Framework.Data.DatabaseCommand _dcSolus = new Draberix.Framework.Data.DatabaseCommand(_dbConnSolus);
                _dcSolus.CommandText = sql;

                if (insert)
                {
                    _dcSolus.Parameters["@id_empresa"] = ID_Empresa;
                    _dcSolus.Parameters["@datahora_insercao"] = _dtUltimoEnvioProdCfg;
                    _dcSolus.Parameters["@datahora_alteracao"] = _dtUltimoEnvioProdCfg;
                }

                _dcSolus.Parameters["@und"] = drExt["unidade"];
                _dcSolus.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                // The 0/1 bit columns from the query are turned into booleans for the two flag
                // columns.
                _dcSolus.Parameters["@inativo"] = drExt["inativo"].ToBool();
                _dcSolus.Parameters["@permite_fraciona"] = drExt["fraciona"].ToBool();

                _dcSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Reports the failure under "Unidades" with the trimmed code as the key and
                // continues with the next row.
                TratarRelatorioErros("Unidades", drExt["unidade"].AsString(), drExt["descricao"].AsString(), ex, drExt["unidade"].AsString());
            }
        }


        #endregion

        #region Zona Entrega

        /// <summary>
        /// Delivery zones follow the unit flow. The source table loads first, then the destination
        /// table, and validation runs only if both loads return true. The result is false when
        /// _errorCount ended above zero.
        /// </summary>
        public bool ImportarZonaEntrega(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTableZonaEntrega())
            {
                if (PreencheDataTableZonaEntregaSolus())
                {
                    ValidaZonaEntrega(etapa);
                }
            }
            if (_errorCount > 0)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
