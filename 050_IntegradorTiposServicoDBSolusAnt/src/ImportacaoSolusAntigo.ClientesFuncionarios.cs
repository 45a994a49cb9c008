/*
 * Imports client and employee records from the legacy tables CDCLIENTES and CDCOLABORADORES into
 * cad_cliente, cad_funcionario and cad_pessoa. It copies only rows whose combined DTALTER and
 * HRALTER stamp falls inside the given window. Each PreencheDataTable method runs its query on
 * _dbConnExterno and stores the result in the shared field _dtExterno. The matching Valida method
 * then walks that table and sends each row to an insert, a two-table insert or an update on
 * _dbConnSolus, so the fill must always run first. Errors on a single row go to
 * TratarRelatorioErros and the loop moves on to the next row.
 */
using System;
using System.Data;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Builds and runs the client query, storing the rows in _dtExterno for ValidaCliente. The
        /// query left-joins the complement tables so each legacy client also carries its current
        /// id_pessoa, id_cliente and datahora_alteracao from cad_cliente. It returns true on every
        /// path that completes; any failure is thrown instead.
        /// </summary>
        private bool PreencheDataTableCliente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sb = new StringBuilder();
                // Missing names come back as '' rather than null. The constant 'F' for sexo is
                // selected, but the insert and update methods below set sexo themselves.
                sb.Append("select cli.CODCLI, ISNULL(cli.RAZAOSOCIAL, '') as razao_social, ");
                sb.Append("'F' as sexo, cli.CNPJ, cli.IE, '' as IM, cli.CPF, cli.RG, ");
                // Pins birth dates before 1900-01-01 to that bound and dates past 9999-12-31 to
                // that bound. A null DTNASC fails both comparisons, so the else branch passes it
                // through as null.
                sb.Append("case when (CONVERT(DATE, cli.DTNASC) < CONVERT(DATE, '19000101')) then CONVERT(DATE, '19000101') ");
                sb.Append("when (CONVERT(DATE, cli.DTNASC) > CONVERT(DATE, '99991231')) then CONVERT(DATE, '99991231') ");
                sb.Append("else cli.dtnasc end as DTNASC, ");
                sb.Append("isnull(cli.FANTASIA, '') as FANTASIA, tc.id_tipo_cliente, cli.OBS, cli.RENDA, cli.CARGO, cli.EMPRESA, ");
                // Each legacy 'S'/other flag becomes the text 'True' or 'False'. Null also falls
                // to 'False'. These texts are bound unchanged as parameters by the insert and
                // update methods.
                sb.Append("case cli.PERMITEBARRAR when 'S' then 'True' else 'False' end as barrar, ");
                sb.Append("case cli.BLOQCARTAO when 'S' then 'True' else 'False' end as bloq_cartao, ");
                sb.Append("case cli.BLOQCLI when 'S' then 'True' else 'False' end as bloq_cli, ");
                sb.Append("case cli.INATIVO when 'S' then 'True' else 'False' end as inativo, ");
                sb.Append("case cli.USAPDA when 'S' then 'True' else 'False' end as usa_pda, ");
                sb.Append("cli.NRCARTAO, cli.LIMITECRED, cli.SALDO, cli.DATAVALCARD, cli.SENHA, cli.INSCRICAO_SUFRAMA, cli.PRODUTOR_RURAL as PROD_RURAL, ");
                // Normalises the person type: 'F' stays 'F', while null and every other value
                // becomes 'J'.
                sb.Append("case isnull(cli.TIPOJURFIS, 'J') when 'F' then 'F' else 'J' end as TIPOJURFIS, ");
                // -1 marks "no cad_cliente row or no person linked". ValidaCliente branches on
                // these two sentinels.
                sb.Append("cli.DIAVCTOFATCARD, isnull(c.id_pessoa, -1) as id_pessoa,");
                sb.Append("isnull(c.id_cliente, -1) as id_cliente, cli.FONEEMPR, ");
                // With no cad_cliente row, the stored stamp defaults to 1900-01-01, which is older
                // than any real change stamp.
                sb.Append("isnull(c.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                // Adds the time-of-day value HRALTER, cast to datetime, to the date DTALTER to
                // form one change stamp. For example, day D plus 14:30 gives day D at 14:30. If
                // either part is null, the sum is null and the stamp falls back to 1900-01-01.
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sb.Append("from CDCLIENTES cli ");
                // BdSolusComplemento is pasted directly in front of the table name with no
                // separator. It must therefore already end with whatever qualifier the name needs.
                sb.Append("left join " + BdSolusComplemento);
                sb.Append("cad_tipo_cliente tc on tc.id_tipo_cliente = cli.TIPOCLI ");
                sb.Append("left join " + BdSolusComplemento);
                sb.Append("cad_cliente c on c.id_cliente = cli.codcli WHERE ");
                // The window is inclusive at both ends. A change stamped exactly at
                // dtUltimoEnvioDado is selected in this run, and it is selected again if the next
                // run starts from that same instant.
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The bounds are written as day-first text in dd/MM/yyyy HH:mm:ss format. The
                // server session must therefore read date literals day first, or the window is
                // misread.
                sb.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sb.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sb.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                // Clearing the field first means a failed query leaves no table from an earlier
                // import behind.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sb.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // Wraps any query failure, keeping the cause as the inner exception. Callers see
                // an exception rather than a false return.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the client rows in _dtExterno, reporting progress per row and choosing insert or
        /// update from the sentinels and stamps read by the query. If the table is null, it only
        /// logs a message and writes nothing.
        /// </summary>
        private void ValidaCliente(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int cont = 0;
                // Counts the rows once so EditarMsgEtapa can report positions 1..count as the loop
                // advances.
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    cont++;
                    EditarMsgEtapa(etapa, cont, count);

                    var id_cliente = ConvertType.ToInt32(dr["id_cliente"]);
                    var id_pessoa = ConvertType.ToInt32(dr["id_pessoa"]);
                    var dtalter = ConvertType.ToDateTime(dr["dtalter"]);
                    var datahora_alteracao = ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    // Decision table: an existing client is updated only when the legacy stamp is
                    // newer. A missing client with a known person gets only a cad_cliente row. A
                    // missing client with no person gets both rows.
                    if (id_pessoa != -1)
                    {
                        if (id_cliente != -1)
                        {
                            // Uses a strict comparison, so equal stamps skip the row. The inserts
                            // and updates store dtalter as datahora_alteracao, which means an
                            // unchanged row is not rewritten on the next run.
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarCliente(dr);
                            }
                        }
                        else
                        {
                            // Reuses the id_pessoa read from the row instead of creating a new
                            // person.
                            InserirCliente(dr);
                        }
                    }
                    else
                    {
                        // An existing client is handled the same way whether or not a person id
                        // was found.
                        if (id_cliente != -1)
                        {
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarCliente(dr);
                            }
                        }
                        else
                        {
                            // Creates the person and the client together, with a freshly generated
                            // person id.
                            InserirClienteCompleto(dr);
                        }
                    }
                }
            }
            else
            {
                // The client import writes a log line here instead of throwing when no table is
                // available.
                GravaLog("Não foi possível importar o cadastro de clientes.");
            }
        }

        /// <summary>
        /// Inserts only the cad_cliente row for a legacy client. It uses CODCLI as id_cliente and
        /// links the person id already carried by the row.
        /// </summary>
        private void InserirCliente(DataRow drExt)
        {
            try
            {
                var sbComandoSql = @"insert into cad_cliente (id_empresa, id_cliente, id_pessoa, id_tipo_cliente, fantasia, obs, vlr_renda, nome_cargo, nome_empresa, num_telefone_empresa, permite_barrar_credito, dia_vcto_fatura_cartao, cartao_bloqueado, cliente_bloqueado, num_cartao, vlr_limite_credito, vlr_saldo, data_val_cartao, senha_cartao, inativo, visivel_pda, tipo_pessoa, datahora_insercao, datahora_alteracao) values (@id_empresa,@id_cliente,@id_pessoa,@id_tipo_cliente,@fantasia,@obs,@vlr_renda,@nome_cargo,@nome_empresa,@num_telefone_empresa,@permite_barrar_credito,@dia_vcto_fatura_cartao,@cartao_bloqueado,@cliente_bloqueado,@num_cartao,@vlr_limite_credito,@vlr_saldo,@data_val_cartao,@senha_cartao,@inativo,@visivel_pda,@tipo_pessoa,@datahora_insercao,@datahora_alteracao)";
                var dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbComandoSql };
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                // The legacy code is kept as the target key, which is what the join on
                // c.id_cliente = cli.codcli matches on later runs.
                dbCmd.Parameters["@id_cliente"] = drExt["CODCLI"];
                dbCmd.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                dbCmd.Parameters["@id_tipo_cliente"] = drExt["id_tipo_cliente"];
                dbCmd.Parameters["@fantasia"] = drExt["FANTASIA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@vlr_renda"] = drExt["RENDA"];
                dbCmd.Parameters["@nome_cargo"] = drExt["CARGO"];
                dbCmd.Parameters["@nome_empresa"] = drExt["EMPRESA"];
                dbCmd.Parameters["@num_telefone_empresa"] = drExt["FONEEMPR"];
                dbCmd.Parameters["@permite_barrar_credito"] = drExt["barrar"];
                dbCmd.Parameters["@dia_vcto_fatura_cartao"] = drExt["DIAVCTOFATCARD"];
                dbCmd.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                dbCmd.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                dbCmd.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                dbCmd.Parameters["@vlr_limite_credito"] = drExt["LIMITECRED"];
                dbCmd.Parameters["@vlr_saldo"] = drExt["SALDO"];
                dbCmd.Parameters["@data_val_cartao"] = drExt["DATAVALCARD"];
                // The card password is bound as text, so a non-text legacy value is converted
                // before it is stored.
                dbCmd.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@visivel_pda"] = drExt["usa_pda"];
                // A blank or whitespace-only person type falls back to 'F'. Any other value is
                // copied as-is.
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().Trim().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                // Both insertion and alteration stamps take the legacy change stamp. A later run
                // then compares against this value to decide whether an update is needed.
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Records the failure against the client code and name. The exception is not
                // rethrown, so ValidaCliente continues with the next row.
                TratarRelatorioErros("Cliente", drExt["CODCLI"].AsString(), drExt["razao_social"].AsString(), ex, drExt["CODCLI"].AsString());
            }
        }

        private void InserirClienteCompleto(DataRow drExt)
        {
            try
            {
                // The shared parameters @id_empresa, @datahora_insercao and @datahora_alteracao
                // feed both statements.
                var sbComandoSql = @"insert into cad_pessoa (id_empresa,id_pessoa,sexo,nome,cnpj,ie,im,cpf,rg,data_nasc"
                                + ", cod_suframa, produtor_rural, datahora_insercao,datahora_alteracao) values (@id_empresa,@id_pessoa"
                                + ",@sexo,@nome,@cnpj,@ie,@im,@cpf,@rg,@data_nasc, @cod_suframa, @produtor_rural, @datahora_insercao,@datahora_alteracao);"
                                + "insert into cad_cliente (id_empresa, id_cliente, id_pessoa, id_tipo_cliente,"
                                + " fantasia, obs, vlr_renda, nome_cargo, nome_empresa, num_telefone_empresa, permite_barrar_credito,"
                                + " dia_vcto_fatura_cartao, cartao_bloqueado, cliente_bloqueado, num_cartao, vlr_limite_credito, vlr_saldo,"
                                + " data_val_cartao, senha_cartao, inativo, visivel_pda, tipo_pessoa, datahora_insercao, datahora_alteracao)"
                                + " values (@id_empresa,@id_cliente,@id_pessoa,@id_tipo_cliente,@fantasia,@obs,@vlr_renda,@nome_cargo,"
                                + "@nome_empresa,@num_telefone_empresa,@permite_barrar_credito,@dia_vcto_fatura_cartao,@cartao_bloqueado,"
                                + "@cliente_bloqueado,@num_cartao,@vlr_limite_credito,@vlr_saldo,@data_val_cartao,@senha_cartao,@inativo,"
                                + "@visivel_pda,@tipo_pessoa,@datahora_insercao,@datahora_alteracao)";
                var dbCmd = new DatabaseCommand(_dbConnSolus){CommandText = sbComandoSql};
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                // Asks the Solus connection for the next id in cad_pessoa.id_pessoa. The value is
                // taken before the insert runs and serves as both the person key and the client's
                // foreign key.
                dbCmd.Parameters["@id_pessoa"] = _dbConnSolus.GenerateID("cad_pessoa", "id_pessoa");
                // Every person created through this path is stored with sexo 'M', whatever the row
                // holds.
                dbCmd.Parameters["@sexo"] = 'M';
                dbCmd.Parameters["@nome"] = drExt["razao_social"];
                dbCmd.Parameters["@cnpj"] = drExt["CNPJ"];
                dbCmd.Parameters["@ie"] = drExt["IE"];
                dbCmd.Parameters["@im"] = drExt["IM"];
                dbCmd.Parameters["@cpf"] = drExt["CPF"];
                dbCmd.Parameters["@rg"] = drExt["RG"];
                dbCmd.Parameters["@data_nasc"] = drExt["DTNASC"];
                dbCmd.Parameters["@cod_suframa"] = drExt["INSCRICAO_SUFRAMA"];
                // PROD_RURAL is converted to a boolean before binding. Every other column is bound
                // as read.
                dbCmd.Parameters["@produtor_rural"] = ConvertType.ToBool(drExt["PROD_RURAL"]);
                dbCmd.Parameters["@id_cliente"] = drExt["CODCLI"];
                dbCmd.Parameters["@id_tipo_cliente"] = drExt["id_tipo_cliente"];
                dbCmd.Parameters["@fantasia"] = drExt["FANTASIA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@vlr_renda"] = drExt["RENDA"];
                dbCmd.Parameters["@nome_cargo"] = drExt["CARGO"];
                dbCmd.Parameters["@nome_empresa"] = drExt["EMPRESA"];
                dbCmd.Parameters["@num_telefone_empresa"] = drExt["FONEEMPR"];
                dbCmd.Parameters["@permite_barrar_credito"] = drExt["barrar"];
                dbCmd.Parameters["@dia_vcto_fatura_cartao"] = drExt["DIAVCTOFATCARD"];
                dbCmd.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                dbCmd.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                dbCmd.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                dbCmd.Parameters["@vlr_limite_credito"] = drExt["LIMITECRED"];
                dbCmd.Parameters["@vlr_saldo"] = drExt["SALDO"];
                dbCmd.Parameters["@data_val_cartao"] = drExt["DATAVALCARD"];
                dbCmd.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@visivel_pda"] = drExt["usa_pda"];
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().Trim().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Failures in either statement are reported once, under the client code, and the
                // loop then moves on.
                TratarRelatorioErros("Cliente", drExt["CODCLI"].AsString(), drExt["razao_social"].AsString(), ex, drExt["CODCLI"].AsString());
            }
        }

        /// <summary>
        /// Rewrites an existing client and its linked person in one command of two updates. It sets
        /// the same parameter set as the full insert, but only the names used in the SQL take
        /// effect.
        /// </summary>
        private void AtualizarCliente(DataRow drExt)
        {
            try
            {
                // The client update is keyed by id_cliente. The person update is keyed by the
                // id_pessoa that the query read through cad_cliente. The person's sexo is not
                // touched.
                var sbComandoSql = @"update cad_cliente set id_tipo_cliente = @id_tipo_cliente, fantasia = @fantasia, obs = @obs, vlr_renda = @vlr_renda, nome_cargo = @nome_cargo, nome_empresa = @nome_empresa, num_telefone_empresa = @num_telefone_empresa, permite_barrar_credito = @permite_barrar_credito, dia_vcto_fatura_cartao = @dia_vcto_fatura_cartao, cartao_bloqueado = @cartao_bloqueado, cliente_bloqueado = @cliente_bloqueado, num_cartao = @num_cartao, vlr_limite_credito = @vlr_limite_credito, vlr_saldo = @vlr_saldo, data_val_cartao = @data_val_cartao, senha_cartao = @senha_cartao, inativo = @inativo, visivel_pda = @visivel_pda, tipo_pessoa = @tipo_pessoa, datahora_alteracao = @datahora_alteracao where id_cliente = @id_cliente; update cad_pessoa set nome = @nome, cod_suframa = @cod_suframa, produtor_rural = @produtor_rural, cnpj = @cnpj, ie = @ie, im = @im, cpf = @cpf, rg = @rg, data_nasc = @data_nasc, datahora_alteracao = @datahora_alteracao where id_pessoa = @id_pessoa; ";
                var dbCmd = new DatabaseCommand(_dbConnSolus);
                dbCmd.CommandText = sbComandoSql;
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                dbCmd.Parameters["@sexo"] = 'F';
                dbCmd.Parameters["@nome"] = drExt["razao_social"];
                dbCmd.Parameters["@cod_suframa"] = drExt["INSCRICAO_SUFRAMA"];
                // The boolean conversion for the rural producer flag matches the one used by the
                // full insert.
                dbCmd.Parameters["@produtor_rural"] = ConvertType.ToBool(drExt["PROD_RURAL"]);
                dbCmd.Parameters["@cnpj"] = drExt["CNPJ"];
                dbCmd.Parameters["@ie"] = drExt["IE"];
                dbCmd.Parameters["@im"] = drExt["IM"];
                dbCmd.Parameters["@cpf"] = drExt["CPF"];
                dbCmd.Parameters["@rg"] = drExt["RG"];
                dbCmd.Parameters["@data_nasc"] = drExt["DTNASC"];
                dbCmd.Parameters["@id_cliente"] = drExt["CODCLI"];
                // This id comes from the join, so it points to the person already linked to the
                // client.
                dbCmd.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                dbCmd.Parameters["@id_tipo_cliente"] = drExt["id_tipo_cliente"];
                dbCmd.Parameters["@fantasia"] = drExt["FANTASIA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@vlr_renda"] = drExt["RENDA"];
                dbCmd.Parameters["@nome_cargo"] = drExt["CARGO"];
                dbCmd.Parameters["@nome_empresa"] = drExt["EMPRESA"];
                dbCmd.Parameters["@num_telefone_empresa"] = drExt["FONEEMPR"];
                dbCmd.Parameters["@permite_barrar_credito"] = drExt["barrar"];
                dbCmd.Parameters["@dia_vcto_fatura_cartao"] = drExt["DIAVCTOFATCARD"];
                dbCmd.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                dbCmd.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                dbCmd.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                dbCmd.Parameters["@vlr_limite_credito"] = drExt["LIMITECRED"];
                dbCmd.Parameters["@vlr_saldo"] = drExt["SALDO"];
                dbCmd.Parameters["@data_val_cartao"] = drExt["DATAVALCARD"];
                dbCmd.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@visivel_pda"] = drExt["usa_pda"];
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().Trim().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                // Storing the legacy stamp makes the next run skip this row unless the source
                // changes again.
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The entity label here is "Clientes", while the two insert paths use "Cliente".
                TratarRelatorioErros("Clientes", drExt["CODCLI"].AsString(), drExt["razao_social"].AsString(), ex, drExt["CODCLI"].AsString());
            }
        }

        /// <summary>
        /// Runs the employee import for one window: resets the error count, fills _dtExterno, then
        /// validates. Returns false when any error was counted during the run. Query failures
        /// propagate as exceptions.
        /// </summary>
        public bool ImportarFuncionarios(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // Resets the count so errors from an earlier import do not turn this run into a
            // failure.
            _errorCount = 0;
            // The fill either returns true or throws, so validation runs whenever no exception
            // escapes.
            if (PreencheDataTableFuncionarios(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                ValidaFuncionarios(etapa);
            if (_errorCount > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Builds and runs the employee query on _dbConnExterno, joining cad_funcionario to get
        /// each employee's current ids and stamp. It stores the rows in _dtExterno for
        /// ValidaFuncionarios.
        /// </summary>
        private bool PreencheDataTableFuncionarios(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sb = new StringBuilder();
                // IDCDCOLABORADORES is the legacy key. It doubles as id_funcionario in the target
                // and in the join.
                sb.Append("select IDCDCOLABORADORES, isnull(col.NOME, '') as nome, col.CNPJ, col.IE, '' as IM, col.CPF, col.RG, ");
                sb.Append("col.NR_MATRICULA, col.TIPO_PESSOA, col.OBS, col.DIA_PGTO, ");
                sb.Append("case when (CONVERT(DATE, col.DTNASC) < CONVERT(DATE, '19000101')) then CONVERT(DATE, '19000101') ");
                sb.Append("when (CONVERT(DATE, col.DTNASC) > CONVERT(DATE, '99991231')) then CONVERT(DATE, '99991231') ");
                sb.Append("else col.dtnasc end as DTNASC, ");
                // Missing admission or dismissal dates are replaced with '' before they reach the
                // insert and update parameters.
                sb.Append("isnull(col.DTADMISSAO, '') as dt_admissao, isnull(col.DTDEMISSAO, '') as dt_demissao, ");
                // The flag logic is the reverse of the client query: only 'N' means active. Null
                // and every other value give 'True'.
                sb.Append("case col.inativo when 'N' then 'False' else 'True' end as inativo, ");
                sb.Append("isnull(f.id_pessoa, -1) as id_pessoa, ");
                sb.Append("isnull(f.id_funcionario, -1) as id_func, ");
                // When no cad_funcionario row exists, the stamp defaults to -1 rather than a date,
                // unlike the client query's 1900-01-01.
                sb.Append("isnull(f.datahora_alteracao, -1) as datahora_alteracao, ");
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sb.Append("from CDCOLABORADORES col ");
                sb.Append("left join " + BdSolusComplemento);
                sb.Append("cad_funcionario f on f.id_funcionario = col.IDCDCOLABORADORES ");
                // Only cad_funcionario is joined, so id_pessoa is the person linked to an existing
                // employee row, or -1.
                sb.Append(" WHERE ");
                // Quotes are added by hand around the day-first bounds. The window is inclusive at
                // both ends, as in the client query.
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= '");
                sb.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                sb.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= '");
                sb.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                // Replaces any table left by an earlier fill, which could belong to another
                // entity, before querying.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sb.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the employee rows in _dtExterno with the same decision table as the client import.
        /// It updates only when the legacy stamp is strictly newer and inserts otherwise. A null
        /// table is only logged.
        /// </summary>
        private void ValidaFuncionarios(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int cont = 0;
                int count = _dtExterno.Rows.Count;
                foreach (DataRow dr in _dtExterno.Rows)
                {
                    cont++;
                    EditarMsgEtapa(etapa, cont, count);

                    // -1 in id_func or id_pessoa means the join found no value.
                    var id_func = ConvertType.ToInt32(dr["id_func"]);
                    var id_pessoa = ConvertType.ToInt32(dr["id_pessoa"]);
                    var dtalter = ConvertType.ToDateTime(dr["dtalter"]);
                    var datahora_alteracao = ConvertType.ToDateTime(dr["datahora_alteracao"]);

                    // With a linked person and an existing employee, the row is updated if it is
                    // newer. Without an employee row, only cad_funcionario is inserted.
                    if (id_pessoa != -1)
                    {
                        if (id_func != -1)
                        {
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarFuncionario(dr);
                            }
                        }
                        else
                        {
                            InserirFuncionario(dr);
                        }
                    }
                    else
                    {
                        // An existing employee is updated whether or not a person id was found.
                        if (id_func != -1)
                        {
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarFuncionario(dr);
                            }
                        }
                        else
                        {
                            // Neither row exists, so a person and an employee are created
                            // together.
                            InserirFuncionarioCompleto(dr);
                        }
                    }

                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de funcionários.");
            }
        }

        /// <summary>
        /// Inserts only the cad_funcionario row, reusing the person id carried by the row and using
        /// the legacy key as id_funcionario.
        /// </summary>
        private void InserirFuncionario(DataRow drExt)
        {
            try
            {
                var sbComandoSql = @"insert into cad_funcionario (id_empresa, id_funcionario, id_pessoa, cod_matricula, tipo_pessoa, obs, dia_pgto, inativo, data_admissao, data_demissao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_funcionario, @id_pessoa, @cod_matricula, @tipo_pessoa, @obs, @dia_pgto, @inativo, @data_admissao, @data_demissao, @datahora_insercao, @datahora_alteracao) ";
                var dbCmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbComandoSql };
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                dbCmd.Parameters["@id_funcionario"] = drExt["IDCDCOLABORADORES"];
                dbCmd.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                dbCmd.Parameters["@cod_matricula"] = drExt["NR_MATRICULA"];
                // A null or empty person type becomes 'F'. There is no Trim here, so a
                // whitespace-only value is copied as-is, unlike in the client methods.
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPO_PESSOA"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPO_PESSOA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@dia_pgto"] = drExt["DIA_PGTO"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@data_admissao"] = drExt["dt_admissao"];
                dbCmd.Parameters["@data_demissao"] = drExt["dt_demissao"];
                // Both stamps take the legacy change stamp, which the next run compares against.
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Reports the failure under the employee key and name, and the loop continues.
                TratarRelatorioErros("Funcionário", drExt["IDCDCOLABORADORES"].AsString(), drExt["nome"].AsString(), ex, drExt["IDCDCOLABORADORES"].AsString());
            }
        }

        private void InserirFuncionarioCompleto(DataRow drExt)
        {
            try
            {
                // The person insert here has no cod_suframa or produtor_rural columns, unlike the
                // client version.
                var sbComandoSql = @"insert into cad_pessoa (id_empresa,id_pessoa,sexo,nome,cnpj,ie,im,cpf,rg,data_nasc,datahora_insercao,datahora_alteracao) values (@id_empresa,@id_pessoa, @sexo,@nome,@cnpj,@ie,@im,@cpf,@rg,@data_nasc,@datahora_insercao,@datahora_alteracao); insert into cad_funcionario (id_empresa, id_funcionario, id_pessoa, cod_matricula, tipo_pessoa, obs, dia_pgto, inativo, data_admissao, data_demissao, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_funcionario, @id_pessoa, @cod_matricula, @tipo_pessoa, @obs, @dia_pgto, @inativo, @data_admissao, @data_demissao, @datahora_insercao, @datahora_alteracao); ";
                var dbCmd = new DatabaseCommand(_dbConnSolus);
                dbCmd.CommandText = sbComandoSql;
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                // The new person id is generated before the command runs and is shared by both
                // inserts.
                dbCmd.Parameters["@id_pessoa"] = _dbConnSolus.GenerateID("cad_pessoa", "id_pessoa");
                // Every person created through this path is stored with sexo 'F'.
                dbCmd.Parameters["@sexo"] = 'F';
                dbCmd.Parameters["@nome"] = drExt["nome"];
                dbCmd.Parameters["@cnpj"] = drExt["CNPJ"];
                dbCmd.Parameters["@ie"] = drExt["IE"];
                dbCmd.Parameters["@im"] = drExt["IM"];
                dbCmd.Parameters["@cpf"] = drExt["CPF"];
                dbCmd.Parameters["@rg"] = drExt["RG"];
                dbCmd.Parameters["@data_nasc"] = drExt["DTNASC"];
                dbCmd.Parameters["@id_funcionario"] = drExt["IDCDCOLABORADORES"];
                dbCmd.Parameters["@cod_matricula"] = drExt["NR_MATRICULA"];
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPO_PESSOA"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPO_PESSOA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@dia_pgto"] = drExt["DIA_PGTO"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@data_admissao"] = drExt["dt_admissao"];
                dbCmd.Parameters["@data_demissao"] = drExt["dt_demissao"];
                dbCmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Funcionário", drExt["IDCDCOLABORADORES"].AsString(), drExt["nome"].AsString(), ex, drExt["IDCDCOLABORADORES"].AsString());
            }
        }

        /// <summary>
        /// Rewrites an existing employee and its linked person in one two-update command. It binds
        /// more names than the SQL uses; only those in the statements take effect.
        /// </summary>
        private void AtualizarFuncionario(DataRow drExt)
        {
            try
            {
                // The employee update is keyed by the legacy key. The person update is keyed by
                // the id_pessoa read through cad_funcionario. The registration number and sexo are
                // not changed here.
                var sbComandoSql = @"update cad_funcionario set tipo_pessoa = @tipo_pessoa, data_admissao = @data_admissao, data_demissao = @data_demissao, inativo = @inativo, obs = @obs, dia_pgto = @dia_pgto, datahora_alteracao = @datahora_alteracao where id_funcionario = @id_funcionario; update cad_pessoa set nome = @nome, cnpj = @cnpj, ie = @ie, im = @im, cpf = @cpf, rg = @rg, data_nasc = @data_nasc, datahora_alteracao = @datahora_alteracao where id_pessoa = @id_pessoa;";
                var dbCmd = new DatabaseCommand(_dbConnSolus);
                dbCmd.CommandText = sbComandoSql;
                dbCmd.Parameters["@id_empresa"] = ID_Empresa;
                dbCmd.Parameters["@sexo"] = 'F';
                dbCmd.Parameters["@nome"] = drExt["nome"];
                dbCmd.Parameters["@cnpj"] = drExt["CNPJ"];
                dbCmd.Parameters["@ie"] = drExt["IE"];
                dbCmd.Parameters["@im"] = drExt["IM"];
                dbCmd.Parameters["@cpf"] = drExt["CPF"];
                dbCmd.Parameters["@rg"] = drExt["RG"];
                dbCmd.Parameters["@data_nasc"] = drExt["DTNASC"];
                dbCmd.Parameters["@id_funcionario"] = drExt["IDCDCOLABORADORES"];
                // This id is the person already linked to the employee row.
                dbCmd.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                dbCmd.Parameters["@cod_matricula"] = drExt["NR_MATRICULA"];
                dbCmd.Parameters["@tipo_pessoa"] = (drExt["TIPO_PESSOA"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPO_PESSOA"];
                dbCmd.Parameters["@obs"] = drExt["OBS"];
                dbCmd.Parameters["@dia_pgto"] = drExt["DIA_PGTO"];
                dbCmd.Parameters["@inativo"] = drExt["inativo"];
                dbCmd.Parameters["@data_admissao"] = drExt["dt_admissao"];
                dbCmd.Parameters["@data_demissao"] = drExt["dt_demissao"];
                // Only the alteration stamp is bound, since the update never touches the insertion
                // stamp.
                dbCmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                bool ret = dbCmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Funcionário", drExt["IDCDCOLABORADORES"].AsString(), drExt["nome"].AsString(), ex, drExt["IDCDCOLABORADORES"].AsString());
            }
        }

        /// <summary>
        /// Runs the supplier import in the same order as the employee import: reset, fill,
        /// validate. It returns true only when no error was counted.
        /// </summary>
        public bool ImportarFornecedor(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // Starting from zero keeps errors from an earlier step out of this result.
            _errorCount = 0;
            // Validation depends on the fill having just replaced _dtExterno with supplier rows.
            if (PreencheDataTableFornecedor(dtUltimoImportacaoDado, dtUltimoEnvioDado))
                ValidaFornecedor(etapa);
            if (_errorCount > 0)
                return false;
            return true;
        }
    }
}
