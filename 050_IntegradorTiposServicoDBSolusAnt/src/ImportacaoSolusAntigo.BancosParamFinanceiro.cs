/*
 * Copies bank, current-account and financial-parameter settings from the external source database
 * into the Solus database, and keeps the synoza server path in step. Each public Importar method
 * resets _errorCount, runs a Preenche method that loads source rows into the shared _dtExterno
 * field, then a Valida method that walks those rows and picks an insert or an update for each. It
 * returns true when no error was counted. The Preenche methods return true or throw, so a query
 * failure escapes to the caller instead of becoming false. _dtExterno and _dtSolus are replaced on
 * every load, so each Valida method has to run right after its own Preenche method.
 */
using System;
using System.Data;
using System.Text;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using System.Data.SqlClient;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Reads at most one param_synoza row into _dtSolus. It returns true or throws; it never
        /// returns false. The inner exception keeps the database error.
        /// </summary>
        private bool PreencheDataTableParamSynozaSolus()
        {
            try
            {
                string sSql = "select top 1 * from param_synoza";
                // The field is cleared first so that a failed query leaves null rather than the
                // previous step's table. ValidaParamSynoza treats null as "cannot import".
                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sSql);
                

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Syncs the single synoza settings row. It needs _dtExterno loaded with a dir_arq_servidor
        /// column and _dtSolus loaded by PreencheDataTableParamSynozaSolus; if either is null, it
        /// only logs. Only row 0 of each table is read. If Solus has a row with a different path,
        /// the path is updated. If Solus has no row, one is inserted with fixed defaults and the
        /// source path. If the paths match, nothing is written. An empty _dtExterno writes nothing
        /// and reports no progress.
        /// </summary>
        private void ValidaParamSynoza(string etapa)
        {
            if (_dtExterno != null && _dtSolus != null)
            {
                int _index = 0;

                int _count = _dtExterno.Rows.Count;

                if (_count > 0)
                {
                    // Progress is reported once, as step 1 of the full source row count, because
                    // only the first row is used; three source rows show 1 of 3 and the step ends
                    // there.
                    _index++;

                    //Edita o msg da etapa atual em execução.
                    EditarMsgEtapa(etapa, _index, _count);

                    string _str_dir_ext = _dtExterno.Rows[0]["dir_arq_servidor"].AsString();

                    if (_dtSolus.Rows.Count > 0)
                    {
                        string _str_dir_sol = _dtSolus.Rows[0]["dir_arq_servidor"].AsString();
                        // String.Equals is ordinal and case-sensitive, so paths that differ only
                        // in letter case or in a trailing separator count as different and trigger
                        // the update.
                        if (!_str_dir_ext.Equals(_str_dir_sol))
                        {
                            //Atualizar path no Solus
                            AtualizarParamSynoza(_dtExterno.Rows[0]);
                        }
                    }
                    else
                    {
                        //Inserir parâmetro no Solus
                        string sql = "insert into param_synoza (id_empresa, tempo_espera_processo, tempo_maximo_processo, refazer_carga_dados, "+
                        "envia_carga_parametro, envia_carga_produto, envia_carga_dado, ativo, url_srv_synoza, "+
                        "datahora_insercao, datahora_alteracao, processo_automatico, dir_arq_servidor) values "+
                        "(@id_empresa, @tempo_espera_processo, @tempo_maximo_processo, @refazer_carga_dados, "+
                        "@envia_carga_parametro, @envia_carga_produto, @envia_carga_dado, @ativo, @url_srv_synoza, "+
                        "@datahora_insercao, @datahora_alteracao, @processo_automatico, @dir_arq_servidor) ";

                        // The insert has no try/catch in this method, so a database error here
                        // propagates out of ValidaParamSynoza rather than going to
                        // TratarRelatorioErros as the update path's errors do.
                        DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);
                        dbCmdSolus.CommandText = sql;

                        // One reading of the server clock feeds both the insertion and the change
                        // stamps, so the new row starts with the two equal.
                        DateTime _data = _dbConnSolus.GetDateTimeServer();
                        // Apart from id_empresa, the server time and dir_arq_servidor, every value
                        // in this insert is a fixed default and is not taken from the source row.
                        dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;
                        dbCmdSolus.Parameters["@tempo_espera_processo"] = "30"; 
                        dbCmdSolus.Parameters["@tempo_maximo_processo"] = "3600"; 
                        
                        dbCmdSolus.Parameters["@ativo"] = 1;
                        dbCmdSolus.Parameters["@datahora_alteracao"] = _data;
                        dbCmdSolus.Parameters["@datahora_insercao"] = _data;
                        dbCmdSolus.Parameters["@url_srv_synoza"] = "net.tcp://localhost:8986";
                        dbCmdSolus.Parameters["@processo_automatico"] = 0; 
                        dbCmdSolus.Parameters["@refazer_carga_dados"] = 0; 
                        dbCmdSolus.Parameters["@envia_carga_parametro"] = 1; 
                        dbCmdSolus.Parameters["@envia_carga_produto"] = 1; 
                        dbCmdSolus.Parameters["@envia_carga_dado"] = 1; 
                        dbCmdSolus.Parameters["@dir_arq_servidor"] = _str_dir_ext;

                        dbCmdSolus.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar os parâmetros do SYNOZA.");
            }            
        }

        /// <summary>
        /// Writes the source row's dir_arq_servidor into Solus. Errors are passed to
        /// TratarRelatorioErros under the Parâmetros group and are not rethrown, so
        /// ValidaParamSynoza returns normally either way.
        /// </summary>
        private void AtualizarParamSynoza(DataRow drExt)
        {
            try
            {
                // The update is keyed by id_empresa alone, so every param_synoza row of this company
                // gets the new path. The timestamp comes from the database clock, not from the
                // source.
                string sql = "update param_synoza set dir_arq_servidor = @dir_arq_servidor" +
                    " , datahora_alteracao = sysdatetime() where id_empresa = @id_empresa ";

                DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);

                dbCmdSolus.CommandText = sql;
                dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;
                dbCmdSolus.Parameters["@dir_arq_servidor"] = drExt["dir_arq_servidor"].AsString();
                dbCmdSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Parâmetros", "", "Parâmetros SYNOZA", ex, "");

            }
        }
        #region Bancos
        /// <summary>
        /// Imports the banks changed inside the window from dtUltimoImportacaoDado to
        /// dtUltimoEnvioDado. The counter is reset here, so errors from earlier imports in the same
        /// run do not count against this one. PreencheDataTableBancos returns true or throws, so
        /// without an exception control always reaches ValidaBancos, and a query error propagates
        /// to the caller.
        /// </summary>
        public bool ImportarBancos(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;

            if (PreencheDataTableBancos(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaBancos(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;

        }
        private bool PreencheDataTableBancos(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder _sbSql = new StringBuilder();

                // Source INATIVO 'S' becomes the text 'True'; every other value, null included,
                // becomes 'False'. InserirAtualizarBanco turns that text back into a bool.
                _sbSql.Append(" select b.CODBANCO, b.DESCRICAO, case b.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                // The left join to Solus cad_banco separates new banks from existing ones. A bank
                // with no Solus row gets cod_banco -1 and the fallback change stamp, and
                // ValidaBancos reads -1 as "insert". BdSolusComplemento is prepended with no
                // separator added, so it must carry its own trailing separator.
                _sbSql.Append(" isnull(bb.cod_banco, '-1') as cod_banco, isnull(bb.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The source change time is DTALTER plus HRALTER, each cast to datetime and then
                // added. A date at midnight plus an HRALTER of 14:30 gives that date at 14:30. If
                // either part is null, the sum is null and falls back to the fixed early date, so
                // such a row passes the filter only when the window starts at or before that date.
                _sbSql.Append(" isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                _sbSql.Append(" from CDBANCOS b ");
                _sbSql.Append(" left join ").Append(BdSolusComplemento).Append("cad_banco bb on bb.cod_banco = b.CODBANCO where ");
                // The window is inclusive at both ends, so a row stamped exactly at
                // dtUltimoImportacaoDado or exactly at dtUltimoEnvioDado matches.
                _sbSql.Append(" isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The bounds are written into the SQL as text, not as parameters, so the server's
                // date format setting decides how dd/MM/yyyy is read. In a .NET custom format, '/'
                // and ':' are replaced by the current culture's date and time separators.
                _sbSql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                _sbSql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                _sbSql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                // Clearing the field first means a failed query leaves _dtExterno null instead of
                // holding the previous import's rows.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(_sbSql.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks every loaded bank. A row with cod_banco -1 has no Solus counterpart and is
        /// inserted. Any other row is updated only when its source change time is strictly later
        /// than the Solus datahora_alteracao. A bank inserted earlier carries its source dtalter as
        /// the Solus stamp, so while dtalter stays the same the two are equal and no update is
        /// sent; an edit that moves dtalter later triggers the update. A null table only logs.
        /// </summary>
        private void ValidaBancos(string etapa)
        {
            if (_dtExterno != null)
            {
                int _index = 0;

                int _count = _dtExterno.Rows.Count;

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    _index++;

                    //Edita o msg da etapa atual em execução.
                    EditarMsgEtapa(etapa, _index, _count);

                    //Pegar as datas de alteração
                    int _id_conta = Draberix.Framework.Core.ConvertType.ToInt32(dr["cod_banco"]);
                    // Both dates come from the same joined row, so no extra Solus query is needed
                    // per bank.
                    DateTime _dateExt = Draberix.Framework.Core.ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime _dateSol = Draberix.Framework.Core.ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    if (_id_conta != -1)
                    {
                        if (_dateExt > _dateSol)
                        {
                            //Update no Solus
                            InserirAtualizarBanco(dr, false);
                        }
                    }
                    else
                    {
                        //Insert no Solus
                        InserirAtualizarBanco(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de bancos.");
            }
        }

        /// <summary>
        /// Builds either an insert or an update for one bank row of the joined query. id_empresa
        /// and datahora_insercao are set only on insert. The update matches on cod_banco alone, so
        /// every cad_banco row with that code changes, whatever its company. Both stamps take the
        /// source dtalter rather than the current time, and that is what ValidaBancos compares on
        /// the next run.
        /// </summary>
        private void InserirAtualizarBanco(DataRow drExt, bool insert)
        {
            try
            {
                string sql;

                if (insert)
                {
                    sql = "insert into cad_banco (id_empresa, cod_banco, nome, " +
                        "inativo, datahora_insercao, " +
                        "datahora_alteracao)" +
                        "values (@id_empresa, @cod_banco, @nome, @inativo, " +
                        "@datahora_insercao, " +
                        "@datahora_alteracao)";
                }
                else
                {
                    sql = "update cad_banco set nome = @nome, " +
                        "inativo = @inativo, " +
                        "datahora_alteracao = @datahora_alteracao" +
                        " where cod_banco = @cod_banco ";
                }

                DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);

                dbCmdSolus.CommandText = sql;

                if (insert)
                {
                    dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;
                    dbCmdSolus.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                // The key comes from the source CODBANCO column, not from the joined cod_banco,
                // which is -1 for new banks.
                dbCmdSolus.Parameters["@cod_banco"] = drExt["CODBANCO"];
                dbCmdSolus.Parameters["@nome"] = drExt["DESCRICAO"].AsString();
                // ConvertType.ToBool receives the 'True' or 'False' text built by the query.
                dbCmdSolus.Parameters["@inativo"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["inativo"]);
                dbCmdSolus.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                
                dbCmdSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A failure is reported with the bank code as the identifier and again as the last
                // argument. The exception is not rethrown, so ValidaBancos moves on to the next
                // row.
                TratarRelatorioErros("Bancos", drExt["CODBANCO"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODBANCO"].AsString());
            }
        }
        #endregion

        #region Conta Corrente
        /// <summary>
        /// Same flow as ImportarBancos, for current accounts: reset _errorCount, load the changed
        /// source rows into _dtExterno, validate them, and return false only if errors were
        /// counted.
        /// </summary>
        public bool ImportarContaCorrente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;

            if (PreencheDataTableContaCorrente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaContaCorrente(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;

        }
        private bool PreencheDataTableContaCorrente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                StringBuilder _sbSql = new StringBuilder();

                _sbSql.Append(" select CODCONTA, CODBANCO, AGENCIA, CONTABANCARIA, c.DESCRICAO, SALDO, ");
                _sbSql.Append(" case c.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                // indica_cc is 'True' only when CONTABANCARIA is 'S'; any other value, null
                // included, gives 'False'.
                _sbSql.Append(" case c.CONTABANCARIA when 'S' then 'True' else 'False' end as indica_cc, ");
                _sbSql.Append(" CODCEDENTE, MODALIDADE, CONVENIO, CARTEIRA, ESPECIEDOC, SALDOABERTURA, ");
                // The left join matches Solus cad_conta_corrente on id_conta_corrente = CODCONTA.
                // An account with no Solus row gets id_cont -1 and the fallback change stamp,
                // which ValidaContaCorrente reads as "insert".
                _sbSql.Append(" isnull(cc.id_conta_corrente, -1) as id_cont, isnull(cc.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                _sbSql.Append(" isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                _sbSql.Append(" from CDCONTACORR c ");
                _sbSql.Append(" left join ").Append(BdSolusComplemento).Append("cad_conta_corrente cc on cc.id_conta_corrente = c.CODCONTA where ");
                // Uses the same inclusive window over DTALTER plus HRALTER as the bank query; null
                // parts fall back to the fixed early date.
                _sbSql.Append(" isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                _sbSql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                _sbSql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                _sbSql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(_sbSql.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Decides each account row the same way as ValidaBancos. An id_cont of -1 means insert.
        /// Otherwise the row is updated only when its source change time is strictly later than the
        /// Solus stamp. Failures inside the writes are caught per row, so the loop always reaches
        /// the end of the table.
        /// </summary>
        private void ValidaContaCorrente(string etapa)
        {
            if (_dtExterno != null)
            {
                int _index = 0;

                int _count = _dtExterno.Rows.Count;

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    _index++;

                    //Edita o msg da etapa atual em execução.
                    EditarMsgEtapa(etapa, _index, _count);

                    //Pegar as datas de alteração
                    int _id_conta = Draberix.Framework.Core.ConvertType.ToInt32(dr["id_cont"]);
                    DateTime _dateExt = Draberix.Framework.Core.ConvertType.ToDateTime(dr["dtalter"]);
                    DateTime _dateSol = Draberix.Framework.Core.ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    if (_id_conta != -1)
                    {
                        if (_dateExt > _dateSol)
                        {
                            //Update no Solus
                            InserirAtualizarContaCorrente(dr, false);
                        }
                    }
                    else
                    {
                        //Insert no Solus
                        InserirAtualizarContaCorrente(dr, true);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de contas correntes.");
            }
        }

        /// <summary>
        /// Works like InserirAtualizarBanco but for cad_conta_corrente. The update matches on
        /// id_conta_corrente alone and rewrites every column except the company and the insertion
        /// stamp, which only the insert sets.
        /// </summary>
        private void InserirAtualizarContaCorrente(DataRow drExt, bool insert)
        {
            try
            {
                string sql;

                if (insert)
                {
                    sql = "insert into cad_conta_corrente (id_empresa, id_conta_corrente, cod_banco, " +
                        "cod_agencia, cod_conta, descricao, vlr_saldo_abertura, vlr_saldo_atual, inativo, " +
                        "indica_conta_bancaria, num_cedente, num_modalidade, num_convenio, cod_carteira, " +
                        "especie_doc, datahora_insercao, datahora_alteracao)" +
                        "values (@id_empresa, @id_conta_corrente, @cod_banco, @cod_agencia, @cod_conta, @descricao, " +
                        "@vlr_saldo_abertura, @vlr_saldo_atual, @inativo, @indica_conta_bancaria, @num_cedente, @num_modalidade, @num_convenio, @cod_carteira, " +
                        "@especie_doc, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    sql = "update cad_conta_corrente set cod_banco = @cod_banco, " +
                        "cod_agencia =@cod_agencia, cod_conta = @cod_conta, descricao = @descricao, vlr_saldo_abertura = @vlr_saldo_abertura, vlr_saldo_atual = @vlr_saldo_atual, " +
                        "inativo = @inativo, indica_conta_bancaria = @indica_conta_bancaria, num_cedente = @num_cedente, num_modalidade = @num_modalidade, num_convenio = @num_convenio, cod_carteira = @cod_carteira, " +
                        "especie_doc = @especie_doc, datahora_alteracao = @datahora_alteracao" +
                        " where id_conta_corrente = @id_conta_corrente ";
                }

                DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);

                dbCmdSolus.CommandText = sql;

                if (insert)
                {
                    dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;
                    dbCmdSolus.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                dbCmdSolus.Parameters["@id_conta_corrente"] = drExt["CODCONTA"];
                dbCmdSolus.Parameters["@cod_banco"] = drExt["CODBANCO"].AsString();
                dbCmdSolus.Parameters["@cod_agencia"] = drExt["AGENCIA"].AsString();
                dbCmdSolus.Parameters["@cod_conta"] = drExt["CONTABANCARIA"].AsString();
                dbCmdSolus.Parameters["@descricao"] = drExt["DESCRICAO"].AsString();
                dbCmdSolus.Parameters["@vlr_saldo_abertura"] = drExt["SALDOABERTURA"];
                dbCmdSolus.Parameters["@vlr_saldo_atual"] = drExt["SALDO"];
                // The flags go through ToBool and then AsString, so these parameters receive the
                // text form of a bool rather than the bool itself.
                dbCmdSolus.Parameters["@inativo"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["inativo"]).AsString();
                dbCmdSolus.Parameters["@indica_conta_bancaria"] = Draberix.Framework.Core.ConvertType.ToBool(drExt["indica_cc"]).AsString();
                // A null CODCEDENTE, MODALIDADE or CONVENIO becomes the text "-1". CARTEIRA and
                // ESPECIEDOC have no such fallback and pass through AsString as they are.
                dbCmdSolus.Parameters["@num_cedente"] = drExt["CODCEDENTE"] == DBNull.Value ? "-1" : drExt["CODCEDENTE"].AsString();
                dbCmdSolus.Parameters["@num_modalidade"] = drExt["MODALIDADE"] == DBNull.Value ? "-1" : drExt["MODALIDADE"].AsString();
                dbCmdSolus.Parameters["@num_convenio"] = drExt["CONVENIO"] == DBNull.Value ? "-1" : drExt["CONVENIO"].AsString();
                dbCmdSolus.Parameters["@cod_carteira"] = drExt["CARTEIRA"].AsString();
                dbCmdSolus.Parameters["@especie_doc"] = drExt["ESPECIEDOC"].AsString();
                dbCmdSolus.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();

                dbCmdSolus.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The failure is reported with CODCONTA and the description, and
                // ValidaContaCorrente continues with the next account.
                TratarRelatorioErros("Conta Corrente", drExt["CODCONTA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODCONTA"].AsString());
            }
        }
        #endregion

        #region Param Financeiro
        /// <summary>
        /// Imports the single financial-parameter record. It resets _errorCount, loads at most one
        /// joined source row, then updates or inserts that row in Solus. It returns false only when
        /// errors were counted.
        /// </summary>
        public bool ImportarParamFinanceiro(string etapa, DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            _errorCount = 0;

            if (PreencheDataTableParamFinanceiro(dtUltimoImportacao, dtUltimoEnvio))
            {
                ValidaParamFinanceiro(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;

        }

        private bool PreencheDataTableParamFinanceiro(DateTime dtUltimoImportacao, DateTime dtUltimoEnvio)
        {
            try
            {
                StringBuilder _sbSql = new StringBuilder();

                // DEF_DATA_NAOUTIL maps to id_tipo_dia_pgto: 'A' gives 1, 'M' gives 2, 'P' gives
                // 3, and any other value, null included, gives 1.
                _sbSql.Append("select top 1 cc.id_conta_corrente, case fin.DEF_DATA_NAOUTIL when 'A' then 1 when 'M' then 2 ");
                _sbSql.Append("when 'P' then 3 else 1 end as id_tipo_dia_pgto, ");
                // id_param_financeiro shows whether Solus already has a record: -1 means the left
                // join found no param_financeiro row for ID_Empresa.
                _sbSql.Append("isnull(pfin.id_param_financeiro, -1) as id_param_financeiro, ");
                // Each 'S' flag becomes bit 1 and any other value, null included, becomes bit 0.
                _sbSql.Append("cast(case vda.PED_LANC_FIN when 'S' then 1 else 0 end as bit) as lanc_titulo_ped_corp,");
                _sbSql.Append("cast(case vda.NFFAT_LANC_FIN when 'S' then 1 else 0 end as bit) as lanc_titulo_emissao_nf,");
                _sbSql.Append("cast(case vda.EXIBIR_RATEIOS when 'S' then 1 else 0 end as bit) as exibe_rateio_emissao_nf,");
                _sbSql.Append("cast(case pdv.ALTER_LANC_FIN_PEDIDO when 'S' then 1 else 0 end as bit) as pdv_altera_lanc_titulo_ped_corp,");
                _sbSql.Append("cast(case fin.IMP_COMPROVANTE_PGTO when 'S' then 1 else 0 end as bit) as comp_pgto, ");
                _sbSql.Append("cast(fin.PERC_DESC as decimal(15,4)) as PERC_DESC, cast(fin.PERC_JUROS as decimal(15,4)) as PERC_JUROS, fin.VAR_DIAS_DTVENC, ");
                _sbSql.Append("fin.DIAS_COBRARJUROS_RECEBER, fin.DIAS_COBRARJUROS_PAGAR, fin.NRDIAS_BLOQCLI_ATRAZO, ");
                _sbSql.Append("fin.PARAM_REPORT_AWR, fin.PATH_REMESSA_CNAB, cast(fin.SALDO_PADRAO_CLIENTE as numeric(15,4)) as SALDO_PADRAO_CLIENTE, ");
                // GetStrSqlTableUpdateDateTime supplies a SQL expression for a table's change
                // time. The PARAM_FINANCEIRO one is selected as DHALTER, which the update path
                // writes as the Solus change stamp.
                string _strAux = GetStrSqlTableUpdateDateTime("PARAM_FINANCEIRO", true);
                _sbSql.Append(_strAux);
                _sbSql.Append(" as DHALTER, pfin.datahora_alteracao as dhalteracao, ");
                _sbSql.Append("cast(case pdv.CHECA_LIMITE_CLI when 'S' then 1 else 0 end as bit) as CHECA_LIMITE_CLI from PARAM_FINANCEIRO fin ");
                // The join condition compares pfin.id_empresa with ID_Empresa appended as a
                // literal, not with any source column, so every source row pairs with the same
                // Solus record or with none.
                _sbSql.Append("left join ").Append(BdSolusComplemento).Append("param_financeiro pfin on pfin.id_empresa = ").Append(ID_Empresa);
                // id_conta_corrente comes from the Solus account matching COD_CTA_TITBAIXADO. It
                // is null when that account is not in Solus yet, so the link resolves only after
                // ImportarContaCorrente has brought the account in.
                _sbSql.Append(" left join ").Append(BdSolusComplemento).Append("cad_conta_corrente cc on cc.id_conta_corrente = fin.COD_CTA_TITBAIXADO, ");
                // PARAM_PDV_GERAL and PARAM_VENDAS are joined with commas and no condition, so the
                // result is the cross product of the three parameter tables. top 1 keeps one row
                // of it, with no order by to choose which.
                _sbSql.Append("PARAM_PDV_GERAL pdv, PARAM_VENDAS vda ");
                // The row qualifies when any one of the three tables changed inside the inclusive
                // window, so an edit to PARAM_VENDAS alone is enough to re-import the whole
                // record.
                _sbSql.Append(" where (");
                string _str = GetStrSqlTableUpdateDateTime("PARAM_FINANCEIRO", true);
                _sbSql.Append(_str);
                _sbSql.Append(" >= ");
                // Here the bounds are wrapped in quotes by hand instead of through ToQuoted, with
                // the same dd/MM/yyyy HH:mm:ss text.
                _sbSql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                _sbSql.Append(_str);
                _sbSql.Append(" <= ");
                _sbSql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("') OR (");
                string _str2 = GetStrSqlTableUpdateDateTime("PARAM_VENDAS", true);
                _sbSql.Append(_str2);
                _sbSql.Append(" >= ");
                _sbSql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                _sbSql.Append(_str2);
                _sbSql.Append(" <= ");
                _sbSql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("') or (");
                string _str3 = GetStrSqlTableUpdateDateTime("PARAM_PDV_GERAL", true);
                _sbSql.Append(_str3);
                _sbSql.Append(" >= ");
                _sbSql.Append("'").Append(dtUltimoImportacao.ToString("dd/MM/yyyy HH:mm:ss")).Append("' and ");
                _sbSql.Append(_str3);
                _sbSql.Append(" <= ");
                _sbSql.Append("'").Append(dtUltimoEnvio.ToString("dd/MM/yyyy HH:mm:ss")).Append("')");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(_sbSql.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Loads every Solus param_financeiro row into _dtSolus. On failure it counts an error,
        /// logs it through TratarErro with a fixed message, and rethrows the exception it caught.
        /// </summary>
        private bool PreencheDataTableParamFinanceiroSolus()
        {
            try
            {
                string sql = "select id_conta_lanc_baixado, id_tipo_dia_pgto, id_param_financeiro " +
                    ",lanc_titulo_ped_corp,lanc_titulo_emissao_nf " +
                    ",exibe_rateio_emissao_nf,pdv_altera_lanc_titulo_ped_corp " +
                    ",imprime_comprovante_pgto,perc_desconto_geral " +
                    ",perc_juros_geral,num_dias_variacao_data_vcto " +
                    ",num_dias_carencia_recebimento,num_dias_carencia_pgto " +
                    ",num_dias_atraso_bloqueia_titulo,dir_rel_pgto " +
                    ",dir_arq_remessa_cnab,vlr_padrao_saldo_cliente " +
                    ",verifica_limite_saldo_cliente from param_financeiro";

                _dtSolus = null;
                _dtSolus = _dbConnSolus.GetDataTable(sql);
                return true;
            }
            catch (Exception ex)
            {
                _errorCount++;
                TratarErro("Parâmetros", "", "Financeiros", "Erro na consulta no banco de dados.", "");

                throw ex;
            }
        }

        /// <summary>
        /// Uses only row 0 of _dtExterno. An existing Solus record, meaning id_param_financeiro is
        /// not -1, is updated whenever the window query returned a row; otherwise a new record is
        /// inserted. An empty result writes nothing, and a null table only logs.
        /// </summary>
        private void ValidaParamFinanceiro(string etapa)
        {
            if (_dtExterno != null)
            {
                int _index = 0;

                int _count = _dtExterno.Rows.Count;

                if (_count > 0)
                {
                    _index++;

                    //Edita o msg da etapa atual em execução.
                    EditarMsgEtapa(etapa, _index, _count);

                    int _id_conta = Draberix.Framework.Core.ConvertType.ToInt32(_dtExterno.Rows[0]["id_param_financeiro"]);
                    DateTime _dateExt = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["DHALTER"]);
                    DateTime _dateSol = Draberix.Framework.Core.ConvertType.ToDateTime(_dtExterno.Rows[0]["dhalteracao"]);

                    if (_id_conta != -1)
                    {
                        //Update no Solus
                        AtualizarParamFinanceiro(_dtExterno.Rows[0]);
                    }
                    else
                    {
                        //Insert no Solus
                        InserirParamFinanceiro(_dtExterno.Rows[0]);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar os parâmetros financeiros.");
            }
        }

        /// <summary>
        /// Overwrites the company's param_financeiro row, matched by id_empresa alone, with the
        /// source values, using the source DHALTER as the change stamp. Errors go to
        /// TratarRelatorioErros under Parâmetros and are not rethrown.
        /// </summary>
        private void AtualizarParamFinanceiro(DataRow drExt)
        {
            bool _ok = false;
            try
            {
                string sql = "update param_financeiro set id_tipo_dia_pgto = @id_tipo_dia_pgto," +
                    "id_conta_lanc_baixado = @id_conta_lanc_baixado," +
                    "lanc_titulo_ped_corp = @lanc_titulo_ped_corp," +
                    "lanc_titulo_emissao_nf = @lanc_titulo_emissao_nf," +
                    "exibe_rateio_emissao_nf = @exibe_rateio_emissao_nf," +
                    "pdv_altera_lanc_titulo_ped_corp = @pdv_altera_lanc_titulo_ped_corp," +
                    "imprime_comprovante_pgto = @imprime_comprovante_pgto," +
                    "perc_desconto_geral = @perc_desconto_geral," + 
                    "perc_juros_geral = @perc_juros_geral," + 
                    "num_dias_variacao_data_vcto = @num_dias_variacao_data_vcto," + 
                    "num_dias_carencia_recebimento = @num_dias_carencia_recebimento," +
                    "num_dias_carencia_pgto = @num_dias_carencia_pgto," +
                    "num_dias_atraso_bloqueia_titulo = @num_dias_atraso_bloqueia_titulo," +
                    "dir_rel_pgto = @dir_rel_pgto," +
                    "dir_arq_remessa_cnab = @dir_arq_remessa_cnab," +
                    "vlr_padrao_saldo_cliente = @vlr_padrao_saldo_cliente," +
                    "verifica_limite_saldo_cliente = @verifica_limite_saldo_cliente," +
                    "datahora_alteracao = @datahora_alteracao where id_empresa = @id_empresa;";
                DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);

                dbCmdSolus.CommandText = sql;
                dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;

                dbCmdSolus.Parameters["@id_param_financeiro"] = drExt["id_param_financeiro"];
                
                dbCmdSolus.Parameters["@id_tipo_dia_pgto"] = drExt["id_tipo_dia_pgto"];
                dbCmdSolus.Parameters["@id_conta_lanc_baixado"] = drExt["id_conta_corrente"];
                dbCmdSolus.Parameters["@lanc_titulo_ped_corp"] = drExt["lanc_titulo_ped_corp"];
                dbCmdSolus.Parameters["@lanc_titulo_emissao_nf"] = drExt["lanc_titulo_emissao_nf"];
                dbCmdSolus.Parameters["@exibe_rateio_emissao_nf"] = drExt["exibe_rateio_emissao_nf"];
                dbCmdSolus.Parameters["@pdv_altera_lanc_titulo_ped_corp"] = drExt["pdv_altera_lanc_titulo_ped_corp"];
                dbCmdSolus.Parameters["@imprime_comprovante_pgto"] = drExt["comp_pgto"];
                dbCmdSolus.Parameters["@perc_desconto_geral"] = drExt["PERC_DESC"];
                dbCmdSolus.Parameters["@perc_juros_geral"] = drExt["PERC_JUROS"];
                dbCmdSolus.Parameters["@num_dias_variacao_data_vcto"] = drExt["VAR_DIAS_DTVENC"];
                dbCmdSolus.Parameters["@num_dias_carencia_recebimento"] = drExt["DIAS_COBRARJUROS_RECEBER"];
                dbCmdSolus.Parameters["@num_dias_carencia_pgto"] = drExt["DIAS_COBRARJUROS_PAGAR"];
                dbCmdSolus.Parameters["@num_dias_atraso_bloqueia_titulo"] = drExt["NRDIAS_BLOQCLI_ATRAZO"];
                dbCmdSolus.Parameters["@dir_rel_pgto"] = drExt["PARAM_REPORT_AWR"];
                dbCmdSolus.Parameters["@dir_arq_remessa_cnab"] = drExt["PATH_REMESSA_CNAB"];
                dbCmdSolus.Parameters["@vlr_padrao_saldo_cliente"] = drExt["SALDO_PADRAO_CLIENTE"];
                dbCmdSolus.Parameters["@verifica_limite_saldo_cliente"] = drExt["CHECA_LIMITE_CLI"];
                dbCmdSolus.Parameters["@datahora_alteracao"] = drExt["DHALTER"];

                _ok = (dbCmdSolus.ExecuteNonQuery() > 0);

                
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Financeiros", ex, "");
            }
        }

        private void InserirParamFinanceiro(DataRow drExt)
        {
            bool _ok = false;
            try
            {
                string sql = "insert into param_financeiro (id_empresa,id_param_financeiro, id_tipo_dia_pgto,id_conta_lanc_baixado,lanc_titulo_ped_corp,lanc_titulo_pdv,lanc_titulo_emissao_nf,exibe_rateio_emissao_nf,pdv_altera_lanc_titulo_ped_corp,imprime_comprovante_pgto,perc_desconto_geral,perc_juros_geral,num_dias_variacao_data_vcto,num_dias_carencia_recebimento,num_dias_carencia_pgto,num_dias_atraso_bloqueia_titulo,dir_rel_pgto,dir_arq_remessa_cnab,vlr_padrao_saldo_cliente,verifica_limite_saldo_cliente,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_empresa, @id_tipo_dia_pgto,@id_conta_lanc_baixado,@lanc_titulo_ped_corp,1,@lanc_titulo_emissao_nf,@exibe_rateio_emissao_nf,@pdv_altera_lanc_titulo_ped_corp,@imprime_comprovante_pgto,@perc_desconto_geral,@perc_juros_geral,@num_dias_variacao_data_vcto,@num_dias_carencia_recebimento,@num_dias_carencia_pgto,@num_dias_atraso_bloqueia_titulo,@dir_rel_pgto,@dir_arq_remessa_cnab,@vlr_padrao_saldo_cliente,@verifica_limite_saldo_cliente,sysdatetime(), sysdatetime()); ";

                DatabaseCommand dbCmdSolus = new DatabaseCommand(_dbConnSolus);

                dbCmdSolus.CommandText = sql;

                dbCmdSolus.Parameters["@id_empresa"] = ID_Empresa;

                dbCmdSolus.Parameters["@id_tipo_dia_pgto"] = drExt["id_tipo_dia_pgto"];
                dbCmdSolus.Parameters["@id_conta_lanc_baixado"] = drExt["id_conta_corrente"];
                dbCmdSolus.Parameters["@lanc_titulo_ped_corp"] = drExt["lanc_titulo_ped_corp"];
                dbCmdSolus.Parameters["@lanc_titulo_emissao_nf"] = drExt["lanc_titulo_emissao_nf"];
                dbCmdSolus.Parameters["@exibe_rateio_emissao_nf"] = drExt["exibe_rateio_emissao_nf"];
                dbCmdSolus.Parameters["@pdv_altera_lanc_titulo_ped_corp"] = drExt["pdv_altera_lanc_titulo_ped_corp"];
                dbCmdSolus.Parameters["@imprime_comprovante_pgto"] = drExt["comp_pgto"];
                dbCmdSolus.Parameters["@perc_desconto_geral"] = drExt["PERC_DESC"];
                dbCmdSolus.Parameters["@perc_juros_geral"] = drExt["PERC_JUROS"];
                dbCmdSolus.Parameters["@num_dias_variacao_data_vcto"] = drExt["VAR_DIAS_DTVENC"];
                dbCmdSolus.Parameters["@num_dias_carencia_recebimento"] = drExt["DIAS_COBRARJUROS_RECEBER"];
                dbCmdSolus.Parameters["@num_dias_carencia_pgto"] = drExt["DIAS_COBRARJUROS_PAGAR"];
                dbCmdSolus.Parameters["@num_dias_atraso_bloqueia_titulo"] = drExt["NRDIAS_BLOQCLI_ATRAZO"];
                dbCmdSolus.Parameters["@dir_rel_pgto"] = drExt["PARAM_REPORT_AWR"];
                dbCmdSolus.Parameters["@dir_arq_remessa_cnab"] = drExt["PATH_REMESSA_CNAB"];
                dbCmdSolus.Parameters["@vlr_padrao_saldo_cliente"] = drExt["SALDO_PADRAO_CLIENTE"];
                dbCmdSolus.Parameters["@verifica_limite_saldo_cliente"] = drExt["CHECA_LIMITE_CLI"];
            
                _ok = (dbCmdSolus.ExecuteNonQuery() > 0);

            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Parâmetros", "", "Parâmetros Financeiros", ex, "");
            }
        }
        #endregion

        /// <summary>
        /// Runs the remote-printer import. Both the source load and the Solus load must return true
        /// before ValidaImpressoraRemota runs. As in the other imports, the result depends only on
        /// _errorCount, which is reset at the start.
        /// </summary>
        public bool ImportarImpressoraRemota(string etapa)
        {
            _errorCount = 0;

            if (PreencheDataTableImpressoraRemota())
            {
                if (PreencheDataTableImpressoraRemotaSolus())
                {
                    ValidaImpressoraRemota(etapa);
                }
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
                return true;
        }
    }
}
