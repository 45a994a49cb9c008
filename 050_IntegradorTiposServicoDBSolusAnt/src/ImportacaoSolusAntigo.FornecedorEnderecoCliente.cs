/*
 * Imports suppliers and client addresses from the Solus tables into the integrator's complement
 * tables, and also drives client contacts. Each import runs in two steps. A query method loads the
 * rows whose change time falls in the given window into the shared _dtExterno table. A validation
 * method then walks those rows and calls an insert or an update method for each one. Rows are
 * matched to existing records through left-joined ids that the query turns into -1 when no match
 * exists. Timestamps decide whether an existing record is refreshed. Address write failures raise
 * _errorCount, which the public Importar methods reset first and turn into their boolean result.
 */
using ClsSerializar;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        /// <summary>
        /// Obtem os dados do banco Solus e insere os dados no banco de dados do integrador.
        /// </summary>
        private bool PreencheDataTableFornecedor(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // Builds one SELECT over CDFORNECEDOR that also carries everything the insert and
                // update methods later read by column name, such as razao_social, CODFORN,
                // TIPOJURFIS and id_cond_pgto. Renaming an alias here breaks those readers.
                StringBuilder sql = new StringBuilder();
                sql.Append("select CODFORN, ISNULL(frn.RAZAOSOCIAL, '') as razao_social, frn.CNPJ, frn.IE, ");
                sql.Append("'' as IM, frn.CPF, frn.RG, isnull(f.id_fornecedor, -1) as id_forn, ");
                sql.Append("isnull(f.id_pessoa, -1) as id_pessoa, ");
                sql.Append("isnull(f.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                sql.Append("isnull(frn.FANTASIA, '') as FANTASIA, ");
                // Type is reduced to exactly 'F' or 'J': NULL and any value other than 'F' become
                // 'J'.
                sql.Append("case isnull(frn.TIPOJURFIS, 'J') when 'F' then 'F' else 'J' end as TIPOJURFIS, ");
                sql.Append("frn.OBS, frn.LIMITECMP, frn.SENHA, frn.INSCRICAO_SUFRAMA, NULL as DTNASC, c.id_cond_pgto, ");
                sql.Append("case when frn.INATIVO='S' then 'True' else 'False' end as inativo, ");

                // The same SQL expression is used both as the selected dtalter column and in the
                // WHERE window, so the filter and the value later compared in ValidaFornecedor
                // always agree.
                string strCampoTableAlter = GetStrSqlTableUpdateDateTime("CDFORNECEDOR", true);
                sql.Append(strCampoTableAlter);
                sql.Append(" as dtalter ");

                sql.Append("from CDFORNECEDOR frn ");
                // BdSolusComplemento is prepended directly to the table name, so it must end with
                // whatever separator the qualified name needs.
                sql.Append("left join " + BdSolusComplemento);
                sql.Append("cad_cond_pgto c on c.id_cond_pgto = frn.CODCOND ");
                sql.Append("left join " + BdSolusComplemento);
                // Without a matching cad_fornecedor row, id_forn and id_pessoa come back as -1 and
                // datahora_alteracao as 1900-01-01. ValidaFornecedor relies on these markers to
                // choose insert or update.
                sql.Append("cad_fornecedor f on f.id_fornecedor = frn.CODFORN ");

                sql.Append(" where ");
                sql.Append(strCampoTableAlter).Append(" >= ");
                // The window is inclusive at both ends: rows changed exactly at
                // dtUltimoImportacaoDado or at dtUltimoEnvioDado are both included. Dates are sent
                // as dd/MM/yyyy text, so the server must read that format.
                sql.Append(dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted()).Append(" and ");
                sql.Append(strCampoTableAlter).Append(" <= ");
                sql.Append(dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                // The result replaces the shared _dtExterno that ValidaFornecedor reads next, so
                // this method must run before it.
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                return true;
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is rethrown wrapped, so as shown
                // this method returns true or throws and never returns false.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaFornecedor(string etapa)
        {
            // When the query produced a table, each supplier row is dispatched by its -1 markers
            // and timestamps. If there is no table, only a log line is written.
            if (!_dtExterno.IsNull())
            {
                int progresso = 0;
                int progressoTotal = _dtExterno.Rows.Count;
                foreach (DataRow linha in _dtExterno.Rows)
                {
                    progresso++;
                    // Progress is reported before the row is processed, as a 1-based count out of
                    // the total rows.
                    EditarMsgEtapa(etapa, progresso, progressoTotal);

                    int id_forn = linha["id_forn"].ToInt32();
                    int id_pessoa = linha["id_pessoa"].ToInt32();
                    DateTime dtalter = linha["dtalter"].ToDateTime();
                    DateTime datahora_alteracao = linha["datahora_alteracao"].ToDateTime();

                    // Verifica se a pessoa já existe na base de dados para atualizar  ou inserir
                    if (id_pessoa != -1) // Atualiza a tabela fornecedor (evitando dado duplicado)
                    {
                        // A supplier already linked to a person is refreshed when the Solus change
                        // time is at least the stored one, so equal timestamps still cause an
                        // update. The branch below requires a strictly newer time.
                        if (id_forn != -1)
                        {
                            // Verifica se é mais antigo que a base ERP
                            if (dtalter >= datahora_alteracao)
                            {
                                AtualizarFornecedor(linha);
                            }
                        }
                        else
                        {
                            InserirFornecedor(linha);
                        }
                    }
                    else // Verifica se o fornecedor existe na tabela base (pessoa)
                    {
                        if (id_forn != -1)
                        {
                            // Strictly newer only. For example, a stored row with the 1900-01-01
                            // default is refreshed by any later dtalter, but a row with an
                            // identical timestamp is left untouched.
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarFornecedor(linha);
                            }
                        }
                        else // Inserir um novo fornecedor
                        {
                            // Neither marker matched, so both the person and the supplier record
                            // are created in a single command.
                            InserirFornecedorCompleto(linha);
                        }
                    }
                }
            }
            else
            {
                // A null table is logged and nothing is inserted. The method does not throw here.
                GravaLog("Não foi possível importar o cadastro de fornecedores.");
            }
        }

        // Insere fornecedor
        private void InserirFornecedor(DataRow drExt)
        {
            try
            {
                // Adds only the cad_fornecedor row and reuses the id_pessoa read from the query,
                // so the person must already exist.
                string strSql = "insert into cad_fornecedor " +
                "(id_empresa, id_fornecedor, id_pessoa, tipo_pessoa, fantasia, obs, inativo," +
                "vlr_limite_compra, senha, id_cond_pgto, datahora_insercao, datahora_alteracao) values " +
                "(@id_empresa,@id_fornecedor,@id_pessoa,@tipo_pessoa,@fantasia,@obs,@inativo," +
                "@vlr_limite_compra,@senha,@id_cond_pgto,@datahora_insercao,@datahora_alteracao);";

                var cmdFornecedor = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                cmdFornecedor.Parameters["@id_empresa"] = ID_Empresa;
                cmdFornecedor.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                // Insertion and alteration times both take the Solus change time, which keeps
                // later comparisons in ValidaFornecedor consistent with this row.
                cmdFornecedor.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmdFornecedor.Parameters["@datahora_alteracao"] = drExt["dtalter"];


                cmdFornecedor.Parameters["@id_fornecedor"] = drExt["CODFORN"];
                // Falls back to 'F' for a null or empty type. Because the query already maps types
                // to 'F' or 'J', this fallback only matters for other callers.
                cmdFornecedor.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                cmdFornecedor.Parameters["@fantasia"] = drExt["FANTASIA"];
                cmdFornecedor.Parameters["@obs"] = drExt["OBS"];
                cmdFornecedor.Parameters["@inativo"] = drExt["inativo"];
                cmdFornecedor.Parameters["@vlr_limite_compra"] = drExt["LIMITECMP"];
                cmdFornecedor.Parameters["@senha"] = drExt["SENHA"].AsString();
                cmdFornecedor.Parameters["@id_cond_pgto"] = drExt["id_cond_pgto"];

                var retFornecedor = cmdFornecedor.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                // Failures are handed to TratarRelatorioErros with the supplier code and name, and
                // nothing is rethrown, so the loop in ValidaFornecedor continues with the next
                // row.
                TratarRelatorioErros("Fornecedor", drExt["CODFORN"].AsString(),
                    drExt["razao_social"].AsString(), ex, drExt["CODFORN"].AsString());
            }
        }

        // Insere fornecedor, cadastrando dados de pessoa - completo.
        private void InserirFornecedorCompleto(DataRow drExt)
        {
            try
            {
                // Two INSERTs run in one command and share the same parameter set. The cad_pessoa
                // row is written first, and the cad_fornecedor row points to it through the shared
                // @id_pessoa value.
                string strSql = "insert into cad_pessoa" +
                "(id_empresa,id_pessoa,sexo,nome,cnpj,ie,im,cpf,rg,data_nasc, cod_suframa, datahora_insercao,datahora_alteracao)values" +
                "(@id_empresa,@id_pessoa,@sexo,@nome,@cnpj,@ie,@im,@cpf,@rg,@data_nasc,@cod_suframa,@datahora_insercao,@datahora_alteracao);" +
                " insert into cad_fornecedor " +
                "(id_empresa, id_fornecedor, id_pessoa, tipo_pessoa, fantasia, obs, inativo," +
                "vlr_limite_compra, senha, id_cond_pgto, datahora_insercao, datahora_alteracao) values " +
                "(@id_empresa,@id_fornecedor,@id_pessoa,@tipo_pessoa,@fantasia,@obs,@inativo," +
                "@vlr_limite_compra,@senha,@id_cond_pgto,@datahora_insercao,@datahora_alteracao);";

                var cmdFornecedor = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                cmdFornecedor.Parameters["@id_empresa"] = ID_Empresa;
                // The new person id is generated once and bound to one parameter, so both
                // statements receive the same value.
                cmdFornecedor.Parameters["@id_pessoa"] = _dbConnSolus.GenerateID("cad_pessoa", "id_pessoa");
                cmdFornecedor.Parameters["@sexo"] = 'F';
                cmdFornecedor.Parameters["@nome"] = drExt["razao_social"];
                cmdFornecedor.Parameters["@cnpj"] = drExt["CNPJ"];
                cmdFornecedor.Parameters["@ie"] = drExt["IE"];
                cmdFornecedor.Parameters["@im"] = drExt["IM"];
                cmdFornecedor.Parameters["@cpf"] = drExt["CPF"];
                cmdFornecedor.Parameters["@rg"] = drExt["RG"];
                cmdFornecedor.Parameters["@data_nasc"] = drExt["DTNASC"];
                // Unlike InserirFornecedor and AtualizarFornecedor, these timestamps come from
                // _dtUltimoEnvioDadosCfg rather than the row's dtalter.
                cmdFornecedor.Parameters["@datahora_insercao"] = _dtUltimoEnvioDadosCfg;
                cmdFornecedor.Parameters["@datahora_alteracao"] = _dtUltimoEnvioDadosCfg;
                // Informa o id da pessoa para o fornecedor

                cmdFornecedor.Parameters["@id_fornecedor"] = drExt["CODFORN"];
                cmdFornecedor.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                cmdFornecedor.Parameters["@fantasia"] = drExt["FANTASIA"];
                cmdFornecedor.Parameters["@obs"] = drExt["OBS"];
                cmdFornecedor.Parameters["@inativo"] = drExt["inativo"];
                cmdFornecedor.Parameters["@vlr_limite_compra"] = drExt["LIMITECMP"];
                cmdFornecedor.Parameters["@senha"] = drExt["SENHA"].AsString();
                cmdFornecedor.Parameters["@cod_suframa"] = drExt["INSCRICAO_SUFRAMA"];
                cmdFornecedor.Parameters["@id_cond_pgto"] = drExt["id_cond_pgto"];

                var retFornecedor = cmdFornecedor.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                TratarRelatorioErros("Fornecedor", drExt["CODFORN"].AsString(),
                    drExt["razao_social"].AsString(), ex, drExt["CODFORN"].AsString());
            }
        }

        // Atualiza fornecedor
        private void AtualizarFornecedor(DataRow drExt)
        {
            try
            {
                // Two UPDATEs run in one command. The supplier is matched by CODFORN and the
                // person by the id_pessoa read from the query, and both receive the row's dtalter
                // as their alteration time.
                string strSql = "update cad_fornecedor set " +
                "tipo_pessoa = @tipo_pessoa, fantasia = @fantasia, obs = @obs, vlr_limite_compra = @vlr_limite_compra, " +
                "inativo = @inativo, senha = @senha, id_cond_pgto = @id_cond_pgto, datahora_alteracao = @datahora_alteracao where id_fornecedor = @id_fornecedor;" +
                " update cad_pessoa set nome = @nome, cnpj = @cnpj, ie = @ie, cod_suframa = @cod_suframa, im = @im, cpf = @cpf, rg = @rg, data_nasc = @data_nasc, datahora_alteracao = @datahora_alteracao where id_pessoa = @id_pessoa ";

                var cmdFornecedor = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                // Informa o id da pessoa para o fornecedor
                cmdFornecedor.Parameters["@id_empresa"] = ID_Empresa;
                // This value comes from the query's isnull(f.id_pessoa, -1), so it is -1 when the
                // supplier has no linked person.
                cmdFornecedor.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                cmdFornecedor.Parameters["@sexo"] = 'M';
                cmdFornecedor.Parameters["@nome"] = drExt["razao_social"];
                cmdFornecedor.Parameters["@cnpj"] = drExt["CNPJ"];
                cmdFornecedor.Parameters["@ie"] = drExt["IE"];
                cmdFornecedor.Parameters["@cod_suframa"] = drExt["INSCRICAO_SUFRAMA"];
                cmdFornecedor.Parameters["@im"] = drExt["IM"];
                cmdFornecedor.Parameters["@cpf"] = drExt["CPF"];
                cmdFornecedor.Parameters["@rg"] = drExt["RG"];
                cmdFornecedor.Parameters["@data_nasc"] = drExt["DTNASC"];
                cmdFornecedor.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmdFornecedor.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                cmdFornecedor.Parameters["@id_fornecedor"] = drExt["CODFORN"];
                cmdFornecedor.Parameters["@tipo_pessoa"] = (drExt["TIPOJURFIS"].AsString().IsNullOrEmpty()) ? 'F' : drExt["TIPOJURFIS"];
                cmdFornecedor.Parameters["@fantasia"] = drExt["FANTASIA"];
                cmdFornecedor.Parameters["@obs"] = drExt["OBS"];
                cmdFornecedor.Parameters["@inativo"] = drExt["inativo"];
                cmdFornecedor.Parameters["@vlr_limite_compra"] = drExt["LIMITECMP"];
                cmdFornecedor.Parameters["@senha"] = drExt["SENHA"].AsString();
                cmdFornecedor.Parameters["@id_cond_pgto"] = drExt["id_cond_pgto"];

                var retFornecedor = cmdFornecedor.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                // Errors are reported the same way as in the insert methods and are swallowed, so
                // one bad row does not stop the import.
                TratarRelatorioErros("Fornecedor", drExt["CODFORN"].AsString(),
                    drExt["razao_social"].AsString(), ex, drExt["CODFORN"].AsString());
            }
        }

        /// <summary>
        /// Obtem os dados e insere no banco de dados do integrador
        /// </summary>
        public bool ImportarEnderecoCliente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // The counter is reset first because AtualizarEndereco and InserirEndereco increment
            // it for each failed row. Any failure in this run therefore makes the method return
            // false.
            _errorCount = 0;
            if (PreencheDataTableEnderecoCliente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaEndereco("Cliente", etapa);
            }
            // A query failure does not reach this check: PreencheDataTableEnderecoCliente throws
            // instead of returning false.
            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pega os dados no banco Solus e insere os dados no banco de dados do integrador
        /// </summary>
        private bool PreencheDataTableEnderecoCliente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                // A UNION ALL of three SELECTs returns up to three rows per client: type 1 for the
                // main address, type 2 for billing and type 3 for delivery. All three branches
                // must keep the same column list and order.
                StringBuilder sql = new StringBuilder();

                //*****BUSCA ENDEREÇO PRINCIPAL CADASTRADO NA TABELA CDCLIENTES******/

                sql.Append("select c.id_pessoa, 1 as tipo_ender, cli.codbacen as bacen,  ");
                // uf defaults to 'SP' when the state is NULL or blank after trimming. For example,
                // '  ' becomes '' and then 'SP', NULL becomes 'SP', and ' MG ' becomes 'MG'.
                sql.Append("case isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') when '' then 'SP' ");
                sql.Append("else isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') end as uf, ");
                sql.Append("isnull(cli.CIDADE, '') as cidade, cli.CEP as cep, cli.BAIRRO as bairro, ");
                sql.Append("cli.ENDERECO as rua, null as zona, ");
                sql.Append("cli.NRCASA as numero, cli.COMPLEMENTO as comp,  ");
                sql.Append("cli.REFERENCIAENDERECO as ref, cli.CODCLI as COD, ");
                sql.Append("isnull(pe.id_pessoa_endereco, -1) as id_ender, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                // dtalter is built by adding the DTALTER date and the HRALTER time as datetimes.
                // When either is NULL, the sum is NULL and falls back to 1900-01-01.
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento);
                // This is an inner join, so clients without a cad_cliente row in the complement
                // database produce no address rows at all.
                sql.Append("cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento);
                // The join is restricted to address type 1, so id_ender is -1 exactly when this
                // client's person has no main address stored yet.
                sql.Append("cad_pessoa_endereco pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_endereco = 1 WHERE ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // Unlike the supplier query, the dates are wrapped in quotes inline, again in
                // dd/MM/yyyy HH:mm:ss text.
                sql.Append("'" + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'" + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");

                //*****BUSCA ENDEREÇO COBRANÇA CADASTRADO NA TABELA CDCLIENTES******/

                sql.Append("union all ");
                // Billing branch: it uses the *COBR columns, has no zone, and returns an empty
                // reference.
                sql.Append("select c.id_pessoa, 2 as tipo_ender, cli.codbacen as bacen,  ");
                sql.Append("case isnull(LTRIM(RTRIM(cli.ESTADOCOBR)), 'SP') when '' then 'SP' ");
                sql.Append("else isnull(LTRIM(RTRIM(cli.ESTADOCOBR)), 'SP') end as uf, ");
                sql.Append("isnull(cli.CIDADECOBR, '') as cidade, cli.CEPCOBR as cep, cli.BAIRROCOBR as bairro, ");
                sql.Append("cli.ENDCOBR as rua, null as zona, ");
                sql.Append("cli.NRCASACOBR as numero, cli.COMPLCOBR as comp, '' as ref, cli.CODCLI as COD, ");
                sql.Append("isnull(pe.id_pessoa_endereco, -1) as id_ender, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento);
                sql.Append("cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento);
                sql.Append("cad_pessoa_endereco pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_endereco = 2 WHERE ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'" + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'" + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");

                //*****BUSCA ENDEREÇO DE ENTREGA CADASTRADO NA TABELA CDCLIENTES******/

                sql.Append("union all ");
                // Delivery branch: it is the only one that resolves a delivery zone, and its left
                // join to the zone table leaves zona NULL when CODZONA matches nothing.
                sql.Append("select c.id_pessoa, 3 as tipo_ender, cli.codbacen as bacen, ");
                sql.Append("case isnull(LTRIM(RTRIM(cli.ESTADOENTRG)), 'SP') when '' then 'SP' ");
                sql.Append("else isnull(LTRIM(RTRIM(cli.ESTADOENTRG)), 'SP') end as uf, ");
                sql.Append("isnull(cli.CIDADEENTRG, '') as cidade, ");
                sql.Append("cli.CEPENTRG as cep, cli.BAIRROENTRG as bairro, ");
                // zona ends up in id_zona_entrega and is NULL for the other two address types.
                sql.Append("cli.ENDENTRG as rua, z.id_zona_entrega as zona, ");
                sql.Append("cli.NRCASAENTR as numero, cli.COMPLENTRG as comp, '' as ref, cli.CODCLI as COD, ");
                sql.Append("isnull(pe.id_pessoa_endereco, -1) as id_ender, ");
                sql.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sql.Append("from CDCLIENTES cli ");
                sql.Append("join " + BdSolusComplemento);
                sql.Append("cad_cliente c on c.id_cliente = cli.CODCLI ");
                sql.Append("left join " + BdSolusComplemento);
                sql.Append("cad_zona_entrega z on z.id_zona_entrega = cli.CODZONA ");
                sql.Append("left join " + BdSolusComplemento);
                sql.Append("cad_pessoa_endereco pe on pe.id_pessoa = c.id_pessoa and c.id_cliente = cli.CODCLI and pe.id_tipo_endereco = 3 WHERE ");
                sql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                sql.Append("'" + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");
                sql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                sql.Append("'" + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss") + "' ");
                _dtExterno = null;
                // The result overwrites the shared _dtExterno that ValidaEndereco iterates next.
                _dtExterno = _dbConnExterno.GetDataTable(sql.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Compara os enderecoss
        /// </summary>
        /// <param name="descTipoEndereco">Endereços de quem se está tratando?</param>
        /// <param name="etapa"></param>
        private void ValidaEndereco(string descTipoEndereco, string etapa)
        {
            try
            {
                // Each address row is inserted when it has no stored counterpart (id_ender -1) and
                // updated when its Solus time is strictly newer. Write failures are counted inside
                // the called methods.
                if (!_dtExterno.IsNull())
                {
                    int progresso = 0;
                    int progressoTotal = _dtExterno.Rows.Count;
                    foreach (DataRow linha in _dtExterno.Rows)
                    {
                        progresso++;
                        EditarMsgEtapa(etapa, progresso, progressoTotal);

                        var id_ender = linha["id_ender"].ToInt32();
                        var dtalter = linha["dtalter"].ToDateTime();
                        var datahora_alteracao = linha["datahora_alteracao"].ToDateTime();

                        // A stored address with an equal or newer datahora_alteracao is skipped,
                        // so re-running the same window does not rewrite unchanged rows.
                        if (id_ender != -1)
                        {
                            if (dtalter > datahora_alteracao)
                            {
                                AtualizarEndereco(linha, descTipoEndereco);
                            }
                        }
                        else // Inclui endereco no banco do Solus
                        {
                            InserirEndereco(linha, descTipoEndereco);
                        }
                    }
                }
                else
                {
                    GravaLog("Não foi possível importar o cadastro de endereços de " + descTipoEndereco + ".");
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that escape the row methods reach this handler, such as failures
                // while reading columns. They are rethrown with the same generic message as the
                // query methods.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Atualiza endereco
        /// </summary>
        private void AtualizarEndereco(DataRow drExt, string descTipoEndereco)
        {
            try
            {
                // The address row is matched only by its own key. The address type is also
                // rewritten, with the same type the query joined on.
                string strSql = "update cad_pessoa_endereco set " +
                "id_tipo_endereco = @id_tipo_endereco, cod_bacen = @cod_bacen, uf = @uf, cidade = @cidade, cep = @cep, " +
                "bairro = @bairro, rua = @rua, id_zona_entrega = @id_zona_entrega, numero = @numero, complemento = @complemento, referencia=@referencia,datahora_alteracao=@datahora_alteracao " +
                "where id_pessoa_endereco = @id_pessoa_endereco;";

                var cmdEnder = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                cmdEnder.Parameters["@id_pessoa_endereco"] = drExt["id_ender"];
                // tipo_ender is 1, 2 or 3, as set by the branch of the UNION that produced the
                // row.
                cmdEnder.Parameters["@id_tipo_endereco"] = drExt["tipo_ender"];
                cmdEnder.Parameters["@cod_bacen"] = drExt["bacen"];
                cmdEnder.Parameters["@uf"] = drExt["uf"];
                cmdEnder.Parameters["@cidade"] = drExt["cidade"];
                cmdEnder.Parameters["@cep"] = drExt["cep"];
                cmdEnder.Parameters["@bairro"] = drExt["bairro"];
                cmdEnder.Parameters["@rua"] = drExt["rua"];
                cmdEnder.Parameters["@id_zona_entrega"] = drExt["zona"];
                cmdEnder.Parameters["@numero"] = drExt["numero"];
                cmdEnder.Parameters["@complemento"] = drExt["comp"];
                cmdEnder.Parameters["@referencia"] = drExt["ref"];
                cmdEnder.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                cmdEnder.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Incrementing _errorCount is what makes ImportarEnderecoCliente return false. The
                // error is reported with the client code, and the loop continues.
                _errorCount++;
                TratarRelatorioErros("Endereços de " + descTipoEndereco, drExt["COD"].AsString(),
                    "COD" + drExt["COD"].AsString(), ex, drExt["COD"].AsString());
            }
        }

        /// <summary>
        /// Insere o endereco
        /// </summary>
        private void InserirEndereco(DataRow drExt, string descTipoEndereco)
        {
            try
            {
                // Creates a new address row for the client's person, using the type, fields and
                // change time taken from the query row.
                string strSql = "insert into cad_pessoa_endereco" +
                "(id_empresa, id_pessoa_endereco, id_pessoa, id_tipo_endereco, cod_bacen, uf, cidade," +
                "cep, bairro, rua, id_zona_entrega, numero, complemento, referencia,datahora_insercao,datahora_alteracao) values " +
                "(@id_empresa, @id_pessoa_endereco, @id_pessoa, @id_tipo_endereco, @cod_bacen, @uf, @cidade," +
                "@cep, @bairro, @rua, @id_zona_entrega, @numero, @complemento, @referencia,@datahora_insercao,@datahora_alteracao);";

                var cmdEnder = new DatabaseCommand(_dbConnSolus) { CommandText = strSql };

                cmdEnder.Parameters["@id_empresa"] = ID_Empresa;
                // The new key comes from GetNextID on cad_pessoa_endereco, while the supplier
                // insert uses GenerateID for cad_pessoa.
                cmdEnder.Parameters["@id_pessoa_endereco"] = _dbConnSolus.GetNextID("cad_pessoa_endereco", "id_pessoa_endereco");
                cmdEnder.Parameters["@id_pessoa"] = drExt["id_pessoa"];
                cmdEnder.Parameters["@id_tipo_endereco"] = drExt["tipo_ender"];
                cmdEnder.Parameters["@cod_bacen"] = drExt["bacen"];
                cmdEnder.Parameters["@uf"] = drExt["uf"];
                cmdEnder.Parameters["@cidade"] = drExt["cidade"];
                cmdEnder.Parameters["@cep"] = drExt["cep"];
                cmdEnder.Parameters["@bairro"] = drExt["bairro"];
                cmdEnder.Parameters["@rua"] = drExt["rua"];
                cmdEnder.Parameters["@id_zona_entrega"] = drExt["zona"];
                cmdEnder.Parameters["@numero"] = drExt["numero"];
                cmdEnder.Parameters["@complemento"] = drExt["comp"];
                cmdEnder.Parameters["@referencia"] = drExt["ref"];
                // Both timestamps take the Solus change time, so a later run skips this address
                // until dtalter grows past it.
                cmdEnder.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                cmdEnder.Parameters["@datahora_insercao"] = drExt["dtalter"];

                cmdEnder.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                _errorCount++;
                TratarRelatorioErros("Endereços de " + descTipoEndereco, drExt["COD"].AsString(),
                    "COD" + drExt["COD"].AsString(), ex, drExt["COD"].AsString());
            }
        }

        /// <summary>
        /// Obtem os dados e insere no banco de dados do integrador
        /// </summary>
        public bool ImportarContatoCliente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // Follows the same reset, load, validate and check pattern as ImportarEnderecoCliente,
            // with contact rows labelled "clientes".
            _errorCount = 0;
            if (PreencheDataTableContatoCliente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaContato("clientes", etapa);
            }
            // The result is false when any contact row incremented _errorCount during this run.
            if (_errorCount > 0)
            {
                return false;
            }

            return true;
        }
    }
}
