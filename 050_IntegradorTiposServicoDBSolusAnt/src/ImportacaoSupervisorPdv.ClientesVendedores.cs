/*
 * Copies payment methods, payment-method/condition links, customers and salespeople from an
 * external database into local imp_cad_* tables over _dbConnSolus. Each public Importar* method
 * follows the same path: it resets _errorCount, optionally prunes local rows whose source is no
 * longer active, reads the changed source rows into the shared _dtExterno field, and walks them to
 * insert or update rows one at a time. Every step overwrites _dtExterno, so a fill must run
 * directly before the loop that reads it. Per-row failures are reported and the loop goes on;
 * query failures are rethrown to the caller.
 */
using System;
using System.Linq;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.Data;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        #region Formas de Pagamento

        /// <summary>
        /// Inserts one payment method using the columns of drExt (CODFORMA, DESCRICAO, VLRTAXA and
        /// the flag columns); the caller has to supply a row that carries all of them, since a
        /// missing column throws and the error is reported.
        /// </summary>
        private void InserirFormaPgto(DataRow drExt)
        {
            try
            {
                StringBuilder sbInsertFrmPg = new StringBuilder();
                // The column list and the values list must stay in the same order; the last two
                // columns, imprime_contra_vale and verifica_dados_cliente, take the literal 0 and
                // have no parameter.
                sbInsertFrmPg.Append("insert into imp_cad_forma_pgto (id_empresa, id_forma_pgto, descricao, vlr_taxa_pgto, indice_pgto_ecf, imprime_comprovante,");
                sbInsertFrmPg.Append("imprime_itens_comprovante, solicita_cliente, verifica_saldo_cliente, permite_troco, solicita_senha_cliente,");
                sbInsertFrmPg.Append("visivel_sangria_pdv, visivel_suprimento_pdv, permite_abertura_gaveta_pdv, pede_dados_cheque, datahora_insercao, datahora_alteracao ,imprime_contra_vale, verifica_dados_cliente) ");
                sbInsertFrmPg.Append("values (@id_empresa,@id_forma_pgto,@descricao,@vlr_taxa_pgto,@indice_pgto_ecf,@imprime_comprovante,");
                sbInsertFrmPg.Append("@imprime_itens_comprovante,@solicita_cliente,@verifica_saldo_cliente,@permite_troco,@solicita_senha_cliente,");
                sbInsertFrmPg.Append("@visivel_sangria_pdv,@visivel_suprimento_pdv,@permite_abertura_gaveta_pdv, @pede_dados_cheque, @datahora_insercao, @datahora_alteracao, 0, 0)");

                var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbInsertFrmPg.ToString() };

                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_forma_pgto"] = drExt["CODFORMA"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                cmd.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"];
                cmd.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"];
                cmd.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"];
                cmd.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"];
                cmd.Parameters["@solicita_cliente"] = drExt["cli"];
                cmd.Parameters["@verifica_saldo_cliente"] = drExt["saldo"];
                cmd.Parameters["@permite_troco"] = drExt["troco"];
                cmd.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"];
                cmd.Parameters["@visivel_sangria_pdv"] = drExt["sangria"];
                cmd.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"];
                cmd.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"];
                cmd.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"];
                // The source change time dtalter fills both the insertion and the alteration
                // stamp, so a new row starts with the two equal.
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                // The affected-row count is turned into a bool that nothing reads; success is
                // judged only by the absence of an exception.
                var resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Any failure in building or running the insert is reported under "Forma de
                // Pagamento" with CODFORMA as the key and DESCRICAO as the description, so one bad
                // row does not stop the caller's loop.
                TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFORMA"].AsString());
            }
        }

        /// <summary>
        /// Updates one payment method, first removing its payment-condition links in the same batch
        /// so they can be written again by the condition import.
        /// </summary>
        private void AtualizarFormaPgto(DataRow drExt)
        {
            try
            {
                StringBuilder sbUpdateFrmPg = new StringBuilder();
                // The delete key comes from drExt["id_forma"] and is concatenated as an integer,
                // while the update below matches on the CODFORMA parameter, so the row has to
                // carry both columns.
                sbUpdateFrmPg.Append("delete from imp_cad_forma_cond_pgto where id_forma_pgto = ");
                // ConvertType.ToInt32 forces the value to a number before it is placed in the SQL
                // text.
                sbUpdateFrmPg.Append(ConvertType.ToInt32(drExt["id_forma"]));
                sbUpdateFrmPg.Append("; update imp_cad_forma_pgto set descricao = @descricao, vlr_taxa_pgto = @vlr_taxa_pgto,");
                sbUpdateFrmPg.Append("indice_pgto_ecf = @indice_pgto_ecf, imprime_comprovante = @imprime_comprovante,");
                sbUpdateFrmPg.Append("imprime_itens_comprovante = @imprime_itens_comprovante, solicita_cliente = @solicita_cliente,");
                sbUpdateFrmPg.Append("verifica_saldo_cliente = @verifica_saldo_cliente, permite_troco=@permite_troco, solicita_senha_cliente = @solicita_senha_cliente,");
                sbUpdateFrmPg.Append("visivel_sangria_pdv = @visivel_sangria_pdv, visivel_suprimento_pdv = @visivel_suprimento_pdv, permite_abertura_gaveta_pdv = @permite_abertura_gaveta_pdv, pede_dados_cheque = @pede_dados_cheque,");
                // As in the insert, the two flags at the end are set to 0 on every update,
                // overwriting whatever they held before.
                sbUpdateFrmPg.Append("datahora_alteracao = @datahora_alteracao,imprime_contra_vale = 0, verifica_dados_cliente = 0 where id_forma_pgto = @id_forma_pgto; ");
                

                var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbUpdateFrmPg.ToString() };

                // @id_empresa has no placeholder in this SQL; only the parameters named in the
                // text take effect.
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                cmd.Parameters["@id_forma_pgto"] = drExt["CODFORMA"];
                cmd.Parameters["@descricao"] = drExt["DESCRICAO"];
                cmd.Parameters["@vlr_taxa_pgto"] = drExt["VLRTAXA"];
                cmd.Parameters["@indice_pgto_ecf"] = drExt["index_ecf"];
                cmd.Parameters["@imprime_comprovante"] = drExt["imprime_cupom"];
                cmd.Parameters["@imprime_itens_comprovante"] = drExt["imprime_itens"];
                cmd.Parameters["@solicita_cliente"] = drExt["cli"];
                cmd.Parameters["@verifica_saldo_cliente"] = drExt["saldo"];
                cmd.Parameters["@permite_troco"] = drExt["troco"];
                cmd.Parameters["@solicita_senha_cliente"] = drExt["senha_cli"];
                cmd.Parameters["@visivel_sangria_pdv"] = drExt["sangria"];
                cmd.Parameters["@visivel_suprimento_pdv"] = drExt["suprimento"];
                cmd.Parameters["@pede_dados_cheque"] = drExt["pede_dados_cheque"];
                cmd.Parameters["@permite_abertura_gaveta_pdv"] = drExt["abre_gaveta"];
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                // Both statements travel in one command, so the link delete and the update run in
                // one call.
                var resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Errors from either statement are reported under the same category and key as in
                // the insert.
                TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), drExt["DESCRICAO"].AsString(), ex, drExt["CODFORMA"].AsString());
            }
        }

        #endregion

        #region ImportarFormaCondicaoPgto

        /// <summary>
        /// Imports payment-method/condition links: fills _dtExterno with the changed pairs and, if
        /// that succeeds, inserts or updates each one; returns false when anything raised
        /// _errorCount during this run.
        /// </summary>
        public bool ImportarFormaCondicaoPgto(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            // The counter is reset first so the result reflects only this import.
            _errorCount = 0;

            // The fill either returns true or throws, so the loop runs whenever no exception
            // escapes.
            if(PreencheDataTableFormaCondicaoPgto(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaFormaCondicaoPgto(etapa);
            }

            if (_errorCount > 0) return false;
            return true;
        }

        /// <summary>
        /// Builds and runs the query for changed payment-condition pairs; it never returns false
        /// and wraps any failure in a new exception with the original as inner.
        /// </summary>
        private bool PreencheDataTableFormaCondicaoPgto(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sbSqlForCon = new StringBuilder();

                // The inner joins against imp_cad_cond_pgto and imp_cad_forma_pgto keep only pairs
                // whose method and condition already exist locally, so those two tables must be
                // filled before this import.
                sbSqlForCon.Append("select cfs.id_forma_pgto, cps.id_cond_pgto, c.PERACRESC, c.PERDESC, ");
                // The left join to imp_cad_forma_cond_pgto yields -1 for id_cond and id_forma when
                // no local link exists; the loop uses that to choose insert over update.
                sbSqlForCon.Append("isnull(fcp.id_cond_pgto, -1) as id_cond, isnull(fcp.id_forma_pgto, -1) as id_forma, ");
                // A missing local change time becomes a fallback timestamp far in the past, so any
                // source change compares as newer.
                sbSqlForCon.Append("isnull(fcp.datahora_alteracao, '1900-01-01') as datahora_alteracao, c.CODFORMA, ");
                // DTALTER and HRALTER are cast to datetime and added to form one timestamp; if
                // either is null the sum is null and the fallback timestamp takes its place.
                sbSqlForCon.Append("isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sbSqlForCon.Append("from CDCONDFORMA c ");
                // BdSolusComplemento prefixes the local table names so this query, run on the
                // external connection, can join them.
                sbSqlForCon.Append("join " + BdSolusComplemento + "imp_cad_cond_pgto cps on cps.id_cond_pgto = c.CODCOND ");
                sbSqlForCon.Append("join " + BdSolusComplemento + "imp_cad_forma_pgto cfs on cfs.id_forma_pgto = c.CODFORMA ");
                // The WHERE opens a parenthesis after "and" that encloses the window test together
                // with the alternative added below.
                sbSqlForCon.Append("left join " + BdSolusComplemento + "imp_cad_forma_cond_pgto fcp on fcp.id_cond_pgto = cps.id_cond_pgto and fcp.id_forma_pgto = cfs.id_forma_pgto WHERE inativo = 'n' and (");
                // Both window bounds are written as text with format dd/MM/yyyy HH:mm:ss and the
                // test is inclusive at each end, so the server must read the text day-first for
                // the window to be right.
                sbSqlForCon.Append("isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbSqlForCon.Append(" and isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted() + " or (");

                // ValidaParamGeral receives the builder by ref and appends the alternative
                // condition inside the "or (" just opened.
                this.ValidaParamGeral(dtUltimoEnvioDado, ref sbSqlForCon);

                // At this point two parentheses are open, "and (" and "or ("; this appends one
                // ")".
                sbSqlForCon.Append(")");

                // The shared field is cleared before the read.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSqlForCon.AsString());
                
                return true;
            }
            catch(Exception ex)
            {
                // The original exception is kept as the inner exception, so the caller sees both
                // the generic message and the cause.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks _dtExterno and decides per row whether to link a method to a condition or to
        /// refresh an existing link; a null table is only logged.
        /// </summary>
        private void ValidaFormaCondicaoPgto(string etapa)
        {
            // IsNull guards against a table that was never filled; an empty table just skips the
            // loop.
            if(!_dtExterno.IsNull())
            {  
                int contador = 0;
                int num_registros = _dtExterno.Rows.Count; 

                foreach(DataRow row in _dtExterno.Rows)
                {
                    // contador counts from 1, so the progress message shows e.g. 3 of 10 for the
                    // third of ten rows.
                    contador++;
                    EditarMsgEtapa(etapa, contador, num_registros);
                    // id_cond and id_forma are -1 when the left join found no local link.
                    int id_cond = ConvertType.ToInt32(row["id_cond"]);
                    int id_forma = ConvertType.ToInt32(row["id_forma"]);
                    var dtalter = ConvertType.ToDateTime(row["dtalter"]); 
                    var datahora_alteracao = ConvertType.ToDateTime(row["datahora_alteracao"]);

                    // A row whose id_cond is not -1 already has a local link and goes to the
                    // update path; otherwise it is inserted.
                    if(id_cond != -1 || id_cond != -1)
                    {
                        //atualizar condicao entre forma e condicao
                        if(dtalter >= datahora_alteracao)
                        {
                            // The test is >=, so equal timestamps still update: with both at 10:00
                            // the link is rewritten, unlike customers and salespeople, which need
                            // a strictly newer source.
                            InserirAtualizarFormaCondicaoPgto(row, false);
                        }
                    }
                    else
                    {
                        //Inserir condicao entre forma e condicao
                        InserirAtualizarFormaCondicaoPgto(row, true);
                    }
                }
                
            }
            else
            {
                // Reached only when _dtExterno is null; nothing is written and _errorCount is not
                // touched here.
                GravaLog("Não foi possível importar o cadastro de condições das formas de pagamento.");
            }
        }

       /// <summary>
       /// Inserts or updates one payment-method/condition link chosen by insert; percentages and
       /// change time come from the row either way.
       /// </summary>
       private void InserirAtualizarFormaCondicaoPgto(DataRow drExt, bool insert)
       {
           try
           {
               string commandText;
               // The insert carries id_empresa and an insertion stamp; the update changes only the
               // two percentages and the alteration stamp, keyed by the method and condition pair.
               if(insert)
               {
                   commandText = "insert into imp_cad_forma_cond_pgto (id_empresa, id_forma_pgto, id_cond_pgto, perc_acrescimo, perc_desconto, datahora_insercao, datahora_alteracao) " +
                    "values (@id_empresa, @id_forma_pgto, @id_cond_pgto, @perc_acrescimo, @perc_desconto, @datahora_insercao, @datahora_alteracao)";
               }
               else
               {
                   commandText = "update imp_cad_forma_cond_pgto set perc_acrescimo =@perc_acrescimo, perc_desconto = @perc_desconto, datahora_alteracao = @datahora_alteracao  where id_forma_pgto= @id_forma_pgto and id_cond_pgto =@id_cond_pgto ";
               }

               var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = commandText };

               // These two parameters are set only on insert because the update text has no
               // placeholder for them.
               if(insert)
               {
                   cmd.Parameters["@id_empresa"] = ID_Empresa;
                   cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];
               }
               // The keys are read from id_forma_pgto and id_cond_pgto, the local ids returned by
               // the inner joins, not from the -1 sentinel columns.
               cmd.Parameters["@id_forma_pgto"] = drExt["id_forma_pgto"];
               cmd.Parameters["@id_cond_pgto"] = drExt["id_cond_pgto"];
               cmd.Parameters["@perc_acrescimo"] = drExt["PERACRESC"];
               cmd.Parameters["@perc_desconto"] = drExt["PERDESC"];
               cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];

               // The affected-row count is ignored; an update that matches no row passes without
               // error.
               cmd.ExecuteNonQuery();
           }
           catch(Exception ex)
           {
               // Reported under "Forma de Pagamento" with CODFORMA as key and a fixed description,
               // so the report does not name the condition.
               TratarRelatorioErros("Forma de Pagamento", drExt["CODFORMA"].AsString(), "Condição de pagamento", ex, drExt["CODFORMA"].AsString());
           }
       }

        #endregion

        #region Importar Cliente

        /// <summary>
        /// Removes local customers whose code is absent from the active external customers before
        /// the changed customers are imported.
        /// </summary>
        private void TratamentoImportarCliente()
        {
            try
            {
                var sbSqlPdv = new StringBuilder();
                // Only customers with inativo = 'n' count as present; a customer made inactive at
                // the source is removed locally.
                sbSqlPdv.Append("select CODCLI from CDCLIENTES where inativo = 'n'");
                
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSqlPdv.AsString());

                // All local customer ids are read in one query.
                var dtSolus = _dbConnSolus.GetDataTable("select id_cliente from imp_cad_cliente");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSqlPdv.AsString());

                // Field<int> throws on a DBNull or non-int id; that lands in the catch below and
                // no delete is made.
                var listCodCliSolus = dtSolus.AsEnumerable().Select(c => c.Field<int>("id_cliente")).ToList();
                var listCodCliSync = _dtExterno.AsEnumerable().Select(c => c.Field<int>("CODCLI")).ToList();
                // Except keeps the local ids that have no active source match: local {1, 2, 3}
                // against source {2, 3} leaves {1}. An empty source list leaves every local id, so
                // all local customers are deleted.
                var resultList = listCodCliSolus.Except(listCodCliSync).ToList();

                if(resultList.Count() > 0)
                {
                    sbSqlPdv = new StringBuilder();
                    // The prefix ends with an open "in(" and is passed with the id list to
                    // ExecutaComandoSqlGrande.
                    sbSqlPdv.Append("delete from imp_cad_cliente where id_cliente in(");
                    ExecutaComandoSqlGrande(resultList, sbSqlPdv.ToString());
                }
            }
            catch(Exception ex)
            {
                // Failures here are only logged with the exception text; the import goes on and
                // _errorCount is not raised by this method.
                GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }

        /// <summary>
        /// Imports customers: prunes inactive ones, fills _dtExterno with the changed rows and
        /// inserts or updates each; returns false when anything raised _errorCount during this run.
        /// </summary>
        public bool ImportarCliente(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            // Pruning runs before the fill because both write _dtExterno; reversing them would
            // leave the loop reading only the CODCLI list.
            TratamentoImportarCliente();

            if(PreencheDataTableCliente(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaCliente(etapa);
            }

            if (_errorCount > 0) return false;
            return true;
        }

        /// <summary>
        /// Builds and runs the query for active customers changed inside the window; returns true
        /// or throws a wrapped exception.
        /// </summary>
        private bool PreencheDataTableCliente(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sbSql = new StringBuilder();

                // Null names and fantasy names become empty strings so later reads do not get
                // DBNull.
                sbSql.Append("select cli.CODCLI, ISNULL(cli.RAZAOSOCIAL, '') as razao_social, ");
                sbSql.Append("cli.sexo as sexo, cli.CNPJ, cli.IE, cli.CPF, cli.RG, ");
                sbSql.Append("isnull(cli.FANTASIA, '') as FANTASIA, ");
                // The blocking flags arrive as the strings 'True' or 'False': 'S' maps to 'True'
                // and every other value, null included, to 'False'.
                sbSql.Append("case cli.BLOQCARTAO when 'S' then 'True' else 'False' end as bloq_cartao, ");
                sbSql.Append("case cli.BLOQCLI when 'S' then 'True' else 'False' end as bloq_cli, ");
                sbSql.Append("cli.NRCARTAO, cli.SALDO, cli.DATAVALCARD, cli.SENHA, ");
                sbSql.Append("cli.codbacen as bacen, ");
                // A null or blank state, after trimming, becomes 'SP'; otherwise the trimmed value
                // is kept.
                sbSql.Append("case isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') when '' then 'SP' ");
                sbSql.Append("else isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') end as uf, ");
                sbSql.Append("isnull(cli.CIDADE, '') as cidade, cli.CEP as cep, cli.BAIRRO as bairro, ");
                sbSql.Append("cli.ENDERECO as rua, cli.CODIBGE_MUNICIPIO as codibge, ");
                sbSql.Append("cli.NRCASA as numero, cli.COMPLEMENTO as comp,  ");
                sbSql.Append("cli.FONE as numero_contato, cli.email,");
                // id_cliente is -1 when no local customer matches CODCLI, which selects the insert
                // path.
                sbSql.Append("isnull(c.id_cliente, -1) as id_cliente, ");
                sbSql.Append("isnull(c.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                // Null DTALTER or HRALTER gives the fallback timestamp, which the window below
                // usually excludes.
                sbSql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sbSql.Append("from CDCLIENTES cli ");
                sbSql.Append("left join " + BdSolusComplemento + "imp_cad_cliente c on c.id_cliente = cli.codcli WHERE inativo = 'n' and ");
                // The window is inclusive at both ends and the bounds are written day-first, as in
                // the payment-condition query.
                sbSql.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbSql.Append(" and isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSql.AsString());
                
                return true;
            }
            catch(Exception ex)
            {
                // Query errors are rethrown wrapped, so ImportarCliente ends with this exception
                // instead of returning false.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the changed customers and inserts new ones or updates ones whose source change is
        /// newer than the local stamp.
        /// </summary>
        private void ValidaCliente(string etapa)
        {
           if(!_dtExterno.IsNull())
           {  
                int contador = 0;
                int num_registros = _dtExterno.Rows.Count; 

                foreach(DataRow row in _dtExterno.Rows)
                {
                    contador++;
                    this.EditarMsgEtapa(etapa, contador, num_registros);
                    
                    // ConvertType turns the sentinel and both timestamps into typed values for the
                    // comparisons below.
                    int id_cliente = ConvertType.ToInt32(row["id_cliente"]); 
                    DateTime dtalter = ConvertType.ToDateTime(row["dtalter"]); 
                    DateTime datahora_alteracao = ConvertType.ToDateTime(row["datahora_alteracao"]);

                    if(id_cliente != -1 )
                    {
                        // The test is strict: with source and local both at 10:00 nothing is
                        // written, while 10:01 against 10:00 triggers an update.
                        if(dtalter > datahora_alteracao)
                        {
                            //Atualizar
                           AtualizarCliente(row);
                        }
                    }
                    else
                    {
                        //Inserir
                        InserirCliente(row);
                    }
            }
           }
           else
            {
                // Only a null table reaches here; nothing is written.
                GravaLog("Não foi possível importar o cadastro de clientes.");
            }
        }

        /// <summary>
        /// Inserts one customer from a row of the customer query; 27 columns are matched to 27
        /// parameters by name.
        /// </summary>
        private void InserirCliente(DataRow drExt)
        {
            try
            {
                var commandText = @"insert into imp_cad_cliente (id_empresa, id_cliente, fantasia, cartao_bloqueado, cliente_bloqueado, num_cartao, vlr_saldo, data_val_cartao, senha_cartao, datahora_alteracao, nome, sexo, cnpj, ie, cpf, rg, cod_bacen, uf, municipio, cep, bairro, logradouro, numero_contato, complemento, datahora_insercao, numero_endereco, cod_ibge) " +
			                "values(@id_empresa, @id_cliente, @fantasia, @cartao_bloqueado, @cliente_bloqueado, @num_cartao, @vlr_saldo, @data_val_cartao, @senha_cartao, @datahora_alteracao, @nome, @sexo, @cnpj, @ie, @cpf, @rg, @cod_bacen, @uf, @municipio, @cep, @bairro, @logradouro, @numero_contato, @complemento, @datahora_insercao, @numero_endereco, @cod_ibge)";					

                var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = commandText };



                cmd.Parameters["@id_empresa"] = this.ID_Empresa;
                cmd.Parameters["@id_cliente"] = drExt["CODCLI"];
                // sexo is always the char 'F'; the sexo column read by the query is not used.
                cmd.Parameters["@sexo"] = 'F';
                cmd.Parameters["@nome"] = drExt["razao_social"];
                cmd.Parameters["@cnpj"] = drExt["CNPJ"];
                cmd.Parameters["@ie"] = drExt["IE"];
                cmd.Parameters["@cpf"] = drExt["CPF"];
                cmd.Parameters["@rg"] = drExt["RG"];
                
                cmd.Parameters["@fantasia"] = drExt["FANTASIA"];
                cmd.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                cmd.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                cmd.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                cmd.Parameters["@vlr_saldo"] = drExt["SALDO"];
                // Convert.ToDateTime throws on a DBNull DATAVALCARD, so such a customer is not
                // inserted and the error is reported instead.
                cmd.Parameters["@data_val_cartao"] = Convert.ToDateTime(drExt["DATAVALCARD"]);
                cmd.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                // Both stamps take the source change time, as in the payment-method insert.
                cmd.Parameters["@datahora_insercao"] = drExt["dtalter"];

                cmd.Parameters["@cod_bacen"] = drExt["bacen"];
                cmd.Parameters["@uf"] = drExt["uf"];
                cmd.Parameters["@municipio"] = drExt["cidade"];
                cmd.Parameters["@cep"] = drExt["cep"];
                cmd.Parameters["@bairro"] = drExt["bairro"];
                cmd.Parameters["@logradouro"] = drExt["rua"];
                cmd.Parameters["@numero_endereco"] = drExt["numero"];
                cmd.Parameters["@numero_contato"] = drExt["numero_contato"];
                cmd.Parameters["@complemento"] = drExt["comp"];
                cmd.Parameters["@cod_ibge"] = drExt["codibge"];


                var resultado = cmd.ExecuteNonQuery() > 0;
            }
            catch(Exception ex)
            {
                // Reported under "Cliente" with CODCLI as key and the company name as description.
                TratarRelatorioErros("Cliente", drExt["CODCLI"].AsString(), drExt["razao_social"].AsString(), ex, drExt["CODCLI"].AsString());
            }
        }

        /// <summary>
        /// Rewrites every imported field of an existing customer, keyed by CODCLI; id_empresa and
        /// the insertion stamp keep their values.
        /// </summary>
        private void AtualizarCliente(DataRow drExt)
        {
            try
            {
                StringBuilder sbSqlInsLoja = new StringBuilder();

                sbSqlInsLoja.Append("update imp_cad_cliente set fantasia = @fantasia, cartao_bloqueado = @cartao_bloqueado, cliente_bloqueado = @cliente_bloqueado, ");
                sbSqlInsLoja.Append("num_cartao = @num_cartao, vlr_saldo = @vlr_saldo, data_val_cartao = @data_val_cartao, ");
                sbSqlInsLoja.Append("senha_cartao = @senha_cartao, nome = @nome, sexo = @sexo, cnpj = @cnpj, ie = @ie, cpf = @cpf, ");
                sbSqlInsLoja.Append("rg = @rg, cod_bacen = @cod_bacen, uf = @uf, municipio = @municipio, cep = @cep, bairro = @bairro, ");
                sbSqlInsLoja.Append("logradouro = @logradouro, numero_contato = @numero_contato, complemento = @complemento, ");
                sbSqlInsLoja.Append("numero_endereco = @numero_endereco, cod_ibge = @cod_ibge, datahora_alteracao = @datahora_alteracao ");
                // The only key is id_cliente, so every local row with that id is changed.
                sbSqlInsLoja.Append("where id_cliente = @id_cliente; ");

                var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbSqlInsLoja.ToString() };

                // The @id_empresa value has no placeholder in the update text.
                cmd.Parameters["@id_empresa"] = ID_Empresa;
                // As in the insert, sexo is always set to 'F', so an update overwrites any other
                // stored value.
                cmd.Parameters["@sexo"] = 'F';
                cmd.Parameters["@nome"] = drExt["razao_social"];
                cmd.Parameters["@cnpj"] = drExt["CNPJ"];
                cmd.Parameters["@ie"] = drExt["IE"];
                cmd.Parameters["@cpf"] = drExt["CPF"];
                cmd.Parameters["@rg"] = drExt["RG"];
                cmd.Parameters["@id_cliente"] = drExt["CODCLI"];
                cmd.Parameters["@fantasia"] = drExt["FANTASIA"];
                cmd.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                cmd.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                cmd.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                cmd.Parameters["@vlr_saldo"] = drExt["SALDO"];
                // A DBNull card expiry throws here as well and stops the update for this customer.
                cmd.Parameters["@data_val_cartao"] = Convert.ToDateTime(drExt["DATAVALCARD"]);
                cmd.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                cmd.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                
                cmd.Parameters["@cod_bacen"] = drExt["bacen"];
                cmd.Parameters["@uf"] = drExt["uf"];
                cmd.Parameters["@municipio"] = drExt["cidade"];
                cmd.Parameters["@cep"] = drExt["cep"];
                cmd.Parameters["@bairro"] = drExt["bairro"];
                cmd.Parameters["@logradouro"] = drExt["rua"];
                cmd.Parameters["@numero_endereco"] = drExt["numero"];
                cmd.Parameters["@numero_contato"] = drExt["numero_contato"];
                cmd.Parameters["@complemento"] = drExt["comp"];
                cmd.Parameters["@cod_ibge"] = drExt["codibge"];

                var resultado = cmd.ExecuteNonQuery() > 0;
            }
             catch(Exception ex)
            {
                 // The category here is "Clientes", plural, while the insert reports "Cliente", so
                 // the two paths show under different labels.
                 TratarRelatorioErros("Clientes", drExt["CODCLI"].AsString(), drExt["razao_social"].AsString(), ex, drExt["CODCLI"].AsString());
            }
        }
        #endregion

        #region Importar Vendedor
    /// <summary>
    /// Deletes local salespeople whose code is absent from the active external list, using one NOT
    /// IN statement built from every code.
    /// </summary>
    private void TratamentoImportarVendedor()
        {
            try
            {
                var sbSqlPdv = new StringBuilder();
                // Only salespeople with inativo = 'n' are kept.
                sbSqlPdv.Append("select CODVENDEDOR from CDVENDEDORES where inativo = 'n'");
 
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSqlPdv.AsString());

                // With no active salespeople nothing is deleted, so an empty source leaves the
                // local table as it is.
                if(_dtExterno.Rows.Count > 0)
                {
                    sbSqlPdv = new StringBuilder();
                    sbSqlPdv.Append("delete from imp_cad_vendedor where id_vendedor not in(");
                    // Each code is appended followed by ", " except the last: codes 5, 7 and 9
                    // give "not in(5, 7, 9)".
                    for(int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        // i + 1 equal to the row count marks the last code, which gets no trailing
                        // separator.
                        if(i + 1 == _dtExterno.Rows.Count)
                        {
                            sbSqlPdv.Append(ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODVENDEDOR")));
                        }
                        else
                        {
                            sbSqlPdv.Append(ConvertType.ToInt32(_dtExterno.GetRowCell(i, "CODVENDEDOR")) + ", ");
                        }
                    }
                    // The parenthesis opened with "not in(" is closed here, after the last code.
                    sbSqlPdv.Append(")");
                    var cmd = new DatabaseCommand(_dbConnSolus) { CommandText = sbSqlPdv.ToString() };
                    // The delete runs on the local connection even though the codes came from the
                    // external one.
                    cmd.ExecuteNonQuery();
                }
            }
            catch(Exception ex)
            {
                // Only logged; a failure here does not raise _errorCount and the import continues.
                GravaLog("Erro na consulta no banco de dados." + ex);
            }
        }

        /// <summary>
        /// Imports salespeople: prunes inactive ones, fills _dtExterno with changed rows and
        /// inserts or updates each; returns false when anything raised _errorCount during this run.
        /// </summary>
        public bool ImportarVendedores(string etapa, DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            _errorCount = 0;
            // Must run before the fill, since it also overwrites _dtExterno.
            TratamentoImportarVendedor();
            if( PreencheDataTableVendedores(dtUltimoImportacaoDado, dtUltimoEnvioDado))
            {
                ValidaVendedores(etapa);
            }

            if (_errorCount > 0) return false;
            return true;
        }

        /// <summary>
        /// Builds and runs the query for active salespeople changed inside the window, with names
        /// taken from the collaborator table.
        /// </summary>
        private bool PreencheDataTableVendedores(DateTime dtUltimoImportacaoDado, DateTime dtUltimoEnvioDado)
        {
            try
            {
                var sbSqlVend = new StringBuilder();

                // sexo is returned as a single blank for every row.
                sbSqlVend.Append("select v.CODVENDEDOR, v.COMISSAO, ' ' as sexo, ");
                sbSqlVend.Append("v.SENHA, isnull(vend.id_vendedor, -1) as id_vend, ");
                sbSqlVend.Append("isnull(vend.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // DATEDIFF counts the days since the base date and DATEADD adds them to HRALTER
                // cast to DATETIME2, putting the day of DTALTER on the time of HRALTER.
                sbSqlVend.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
                sbSqlVend.Append(",col.NOME from CDVENDEDORES v ");
                // The inner join drops any salesperson without a matching collaborator, so it is
                // neither inserted nor updated.
                sbSqlVend.Append("join CDCOLABORADORES col on v.IDCDCOLABORADORES = col.IDCDCOLABORADORES ");
                // vend.id_vendedor null, shown as -1 in id_vend, means the salesperson is not yet
                // stored locally.
                sbSqlVend.Append("left join " + BdSolusComplemento + "imp_cad_vendedor vend on vend.id_vendedor = v.CODVENDEDOR where v.inativo = 'n' and ");
                // Same inclusive, day-first window as the other queries, applied to the combined
                // timestamp.
                sbSqlVend.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= " + dtUltimoImportacaoDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());
                sbSqlVend.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= " + dtUltimoEnvioDado.ToString("dd/MM/yyyy HH:mm:ss").ToQuoted());

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sbSqlVend.AsString());

                return true;
            }
            catch(Exception ex)
            {
                // Rethrown wrapped, so ImportarVendedores ends with this exception.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the changed salespeople and passes each to InserirAtualizarVendedor with insert
        /// true for new ones and false for ones with a newer source change.
        /// </summary>
        private void ValidaVendedores(string etapa)
        {
            if(!_dtExterno.IsNull())
            {  
                int contador = 0;
                int num_registros = _dtExterno.Rows.Count; 

                foreach(DataRow row in _dtExterno.Rows)
                {
                    contador++;
                    EditarMsgEtapa(etapa, contador, num_registros);
                    // id_vend is -1 when no local salesperson matched CODVENDEDOR.
                    int id_vend = ConvertType.ToInt32(row["id_vend"]);
                    var dtalter = ConvertType.ToDateTime(row["dtalter"]); 
                    var datahora_alteracao = ConvertType.ToDateTime(row["datahora_alteracao"]);

                    if(id_vend != -1 )
                    {
                        // Strict test: an unchanged timestamp leaves the stored salesperson as it
                        // is.
                        if(dtalter > datahora_alteracao)
                        {
                            InserirAtualizarVendedor(row, false);
                        }
                    }
                    else
                    {
                        InserirAtualizarVendedor(row, true);
                    }
                }
            }
            else
            {
                // Only a null table reaches here; nothing is written.
                GravaLog("Não foi possível importar o cadastro de vendedores.");
            }                        
        }

        #endregion
    }
}
