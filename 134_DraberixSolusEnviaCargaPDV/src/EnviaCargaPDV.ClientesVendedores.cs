/*
 * Copies payment form/condition pairs, customers, salespeople and operators from the back-office
 * database read through dbConn into imp_cad_* tables written through conSupervisor. Each Importar*
 * entry point resets _errorCount, runs a Tratamento* step that removes import rows whose ids are
 * no longer active, loads changed back-office rows into the shared _dtExterno table, then runs a
 * Valida* step that chooses insert or update per row. Every step overwrites _dtExterno, so the
 * steps must run in that order. Failures are not thrown: they raise a warning, store the exception
 * text in MsgErro and increment _errorCount. Payment pairs are not executed here; they come back
 * to the caller as compiled SQL text.
 */
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Framework.Data;
using Draberix.Log_Events;
using Draberix.Models.Administration;
using Draberix.Models.Administration.Models;
using Draberix.Sql_Assistant.Core;
using Draberix.Sql_Assistant.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Draberix.Solus.EnviaCargaPDV
{
    public partial class EnviaCargaPDV
    {
        /// <summary>
        /// Loads every active form/condition pair into _dtExterno on each run and returns false if
        /// the query throws.
        /// </summary>
        private bool PreencheDataTableFormaCondicaoPgto(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                //Preenche data table para salvar dados
                var sb = new StringBuilder();
                // Null surcharge and discount percentages become 0, and CODCOND is selected a
                // second time so the row also carries it as id_cond, the name the later steps
                // read.
                sb.Append("select c.CODCOND, isnull(c.PERACRESC, 0) as PERACRESC, isnull(c.PERDESC, 0) as PERDESC, ");
                sb.Append("c.CODCOND as id_cond , c.CODFORMA as id_forma, ");
                sb.Append("isnull(fcp.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // The date column plus the time column cast to datetime gives one change
                // timestamp; when either part is null the sum is null and the 1900 sentinel is
                // used instead.
                sb.Append("isnull((cast(c.DTALTER as datetime) + CAST(c.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter ");
                sb.Append("from CDCONDFORMA c ");
                sb.Append("inner join CDFORMAPGTO fp on  fp.codforma = c.codforma ");
                sb.Append("inner join CDCONDPGTO cp on  cp.codcond = c.codcond ");
                // BdSolusComplemento is glued directly onto the table name, so it must carry its
                // own trailing separator for the join to reach the import table.
                sb.Append("left join " + BdSolusComplemento);
                // A pair is kept only when both its form and its condition are active; a null
                // inativo counts as 'n', i.e. active.
                sb.Append("imp_cad_forma_cond_pgto fcp on fcp.id_cond_pgto = C.CODCOND and fcp.id_forma_pgto = C.CODFORMA WHERE ISNULL(fp.inativo, 'n') = 'n' and ISNULL(cp.inativo, 'n') = 'n' ");

                // Cleared first so that, if the query throws, ValidaFormaCondicaoPgto sees null
                // and reports the failure instead of working on a table left by an earlier step.
                _dtExterno = null;
                var ds = dbConn.AsDataset(sb.AsString());
                // With no result table an empty one is used, so the row loop simply runs zero
                // times.
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                //////////////////////////////////////////////////////

                return true;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Condição de Pagamento. " + e.Message);
                // Concatenating the exception itself stores its full ToString text, stack trace
                // included; MsgErro is overwritten each time, so only the latest error survives.
                MsgErro = "Não foi possível importar os dados de Condição de Pagamento." + e;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Turns each row of _dtExterno into one SQL string and collects the non-empty ones;
        /// nothing is executed here, and the caller receives the list.
        /// </summary>
        private List<string> ValidaFormaCondicaoPgto()
        {
            // Lista para armazenar os select para comparara dados  e criar arquivos
            List<string> listaCondPgto = new List<string>();

            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    //pega os dados do externo 
                    var codCondExt = Convert.ToInt32(drExt["id_cond"]);
                    var codFormaExt = Convert.ToInt32(drExt["id_forma"]);
                    var dtAlterExt = Convert.ToDateTime(drExt["dtalter"]);
                    var dtAlterInt = Convert.ToDateTime(drExt["datahora_alteracao"]);

                    // insert is always true here, so every pair yields a delete followed by an
                    // insert, which replaces the pair's row instead of adding a second copy.
                    var returnSql = InserirAtualizarFormaCondicaoPgto(drExt, true);

                    // An empty string means the row failed before any command was compiled, so it
                    // is left out of the list.
                    if (returnSql.IsNotNullOrEmpty())
                    {
                        listaCondPgto.Add(returnSql);
                    }
                }
            }
            else
            {
                // Reached when the load step threw, since that step clears _dtExterno before
                // querying.
                Msg.Warning("Não foi possível importar os dados de Condição de Pagamento. ");
                MsgErro = "Não foi possível importar os dados de Condição de Pagamento.";
                _errorCount++;
            }

            return listaCondPgto;
        }

        /// <summary>
        /// Compiles, without executing, a delete for the form/condition pair followed by an insert
        /// or an update, and returns both as one string. On an exception it returns whatever was
        /// compiled so far: empty if the delete failed, only the delete if the second command
        /// failed.
        /// </summary>
        private string InserirAtualizarFormaCondicaoPgto(DataRow drExt, bool insert)
        {
            var DbCommandInt = "";
            try
            {
                var commandText = "";
                if (insert)
                {
                    commandText = "insert into imp_cad_forma_cond_pgto (id_empresa, id_forma_pgto, id_cond_pgto, perc_acrescimo, perc_desconto, datahora_insercao, datahora_alteracao) values (@id_empresa, @id_forma_pgto, @id_cond_pgto, @perc_acrescimo, @perc_desconto, @datahora_insercao, @datahora_alteracao)";
                }
                else
                {
                    commandText = "update imp_cad_forma_cond_pgto set perc_acrescimo =@perc_acrescimo, perc_desconto = @perc_desconto, datahora_alteracao = @datahora_alteracao where id_forma_pgto= @id_forma_pgto and id_cond_pgto =@id_cond_pgto ";
                }

                // The delete is keyed by the pair alone, so it clears any earlier copy of the pair
                // whatever its company.
                var sqlDelete = "delete from imp_cad_forma_cond_pgto where id_forma_pgto = @id_forma_pgto and id_cond_pgto = @id_cond_pgto";

                var db = new DatabaseCommand(conSupervisor)
                {
                    CommandText = sqlDelete
                };
                db.Parameters["@id_forma_pgto"] = drExt["id_forma"];
                db.Parameters["@id_cond_pgto"] = drExt["id_cond"];
                // Compiled to text here because the result is returned to the caller rather than
                // run against conSupervisor.
                DbCommandInt = db.CompileCommandText();

                var DbCommand = new DatabaseCommand(conSupervisor)
                {
                    CommandText = commandText
                };

                if (insert)
                {
                    DbCommand.Parameters["@id_empresa"] = ID_Empresa;
                    // The insertion stamp is the back-office change time, not the current time.
                    DbCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                DbCommand.Parameters["@id_forma_pgto"] = drExt["id_forma"];
                DbCommand.Parameters["@id_cond_pgto"] = drExt["id_cond"];
                DbCommand.Parameters["@perc_acrescimo"] = drExt["PERACRESC"];
                DbCommand.Parameters["@perc_desconto"] = drExt["PERDESC"];
                DbCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                // The two statements are joined by a single space, delete first, so they run in
                // that order when the string is executed as one batch.
                DbCommandInt = DbCommandInt + " " + DbCommand.CompileCommandText();
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Condição de Pagamento. " + drExt["id_cond"] + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Condição de Pagamento. " + drExt["id_cond"] + ". " + e;
                _errorCount++;
            }

            return DbCommandInt;
        }

        #region Tratamento de dados

        /// <summary>
        /// Removes from imp_cad_cliente every customer id that is not an active back-office
        /// customer. Ids are compared in memory as int, so a null or non-int id makes
        /// Field&lt;int&gt; throw, which lands in the catch.
        /// </summary>
        private void TratamentoImportarCliente()
        {
            try
            {
                //Consulta para pegar os ids da Retaguarda
                var sb = new StringBuilder();
                sb.Append("select CODCLI from CDCLIENTES where inativo = 'n'");
                _dtExterno = null;
                var ds = dbConn.AsDataset(sb.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                //Consulta para pegar código do PDV
                var dadosImportar = conSupervisor.GetDataTable("select id_cliente from imp_cad_cliente");
                _dtExterno = null;
                // The back-office query runs again and replaces _dtExterno, so the list built
                // below comes from active CDCLIENTES ids.
                var dsRetaguarda = dbConn.AsDataset(sb.AsString());
                _dtExterno = dsRetaguarda.Tables.Count > 0 ? dsRetaguarda.Tables[0] : new DataTable();

                //lista com os códigos de clientes
                List<int> lListIdPDV = dadosImportar.
                    AsEnumerable().Select(c => c.Field<int>("id_cliente")).ToList();

                List<int> lListIdRetaguarda = _dtExterno.
                    AsEnumerable().Select(c => c.Field<int>("CODCLI")).ToList();

                //pesquisa os códigos incorretos
                List<int> lCodErrado = lListIdPDV.Except(lListIdRetaguarda).ToList();

                //se existir deleta registro incorreto
                if (lCodErrado.Count() > 0)
                {
                    sb = new StringBuilder();
                    // The "in(" is left open; ExecutaComandoSqlGrande receives it together with
                    // the id list.
                    sb.Append("delete from imp_cad_cliente where id_cliente in(");

                    ExecutaComandoSqlGrande(lCodErrado, sb.ToString());
                }
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Cliente. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Cliente." + e;
                _errorCount++;
            }
        }

        #endregion Tratamento de dados

        /// <summary>
        /// Runs the customer import: cleanup, load, then insert or update per row. _errorCount is
        /// reset first so it counts only this run; a failed load adds one in its catch and one more
        /// here.
        /// </summary>
        public void ImportarCliente(DateTime dtUltimoImportacaoDado)
        {
            _errorCount = 0;
            TratamentoImportarCliente();

            // Preenche Datatable com dados a serem Importados
            if (PreencheDataTableCliente(dtUltimoImportacaoDado))
            {
                //Faz as condições para decidir CREATE ou UPDATE

                ValidaCliente();
            }

            else
            {
                _errorCount++;

            }
        }

        /// <summary>
        /// Loads active customers changed on or after the given moment, joined with their import
        /// row when one exists, into _dtExterno; returns false if the query throws.
        /// </summary>
        private bool PreencheDataTableCliente(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                //Preenche data table para salvar dados
                var sb = new StringBuilder();

                sb.Append("select cli.CODCLI, ISNULL(cli.RAZAOSOCIAL, '') as razao_social, ");
                sb.Append("cli.sexo as sexo, cli.CNPJ, cli.IE, cli.CPF, cli.RG, cli.DIAVCTOFATCARD, ");
                sb.Append("isnull(cli.FANTASIA, '') as FANTASIA, ");
                // Block flags become the text 'True' or 'False', with any value other than 'S',
                // null included, giving 'False'.
                sb.Append("case cli.BLOQCARTAO when 'S' then 'True' else 'False' end as bloq_cartao, ");
                sb.Append("case cli.BLOQCLI when 'S' then 'True' else 'False' end as bloq_cli, ");
                sb.Append("cli.NRCARTAO, cli.SALDO, cli.LIMITECRED as vlr_credito_limite, cli.DATAVALCARD, cli.SENHA, ");
                sb.Append("cli.codbacen as bacen, ");
                // The state is trimmed and defaults to 'SP' when null or blank, e.g. '  ' trims to
                // '' and so becomes 'SP'.
                sb.Append("case isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') when '' then 'SP' ");
                sb.Append("else isnull(LTRIM(RTRIM(cli.ESTADO)), 'SP') end as uf, ");
                sb.Append("isnull(cli.CIDADE, '') as cidade, cli.CEP as cep, cli.BAIRRO as bairro, ");
                sb.Append("cli.ENDERECO as rua, cli.CODIBGE_MUNICIPIO as codibge, ");
                // The address complement is cut to its first 60 characters.
                sb.Append("cli.NRCASA as numero, SUBSTRING(cli.COMPLEMENTO, 1, 60) as comp,  ");
                sb.Append("cli.FONE as numero_contato, cli.email,");
                // -1 marks a customer with no import row yet; ValidaCliente inserts those.
                sb.Append("isnull(c.id_cliente, -1) as id_cliente, ");
                sb.Append("isnull(c.datahora_alteracao, '1900-01-01') as datahora_alteracao,");
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)),");
                sb.Append(" cast('01-01-1900' as datetime)) as dtalter, cli.percdesc ");
                sb.Append("from CDCLIENTES cli ");
                sb.Append("left join ");
                sb.Append(BdSolusComplemento);
                sb.Append("imp_cad_cliente c on c.id_cliente = cli.codcli ");
                sb.Append(" WHERE inativo = 'n' and ");
                // The comparison is inclusive, so a customer changed exactly at the last import
                // moment is loaded again.
                sb.Append("isnull((cast(DTALTER as datetime) + CAST(HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) >= ");
                // The literal is yyyyMMdd, which the server reads whatever its date format.
                sb.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());

                var ds = dbConn.AsDataset(sb.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
                //////////////////////////////////////////////////////

                return true;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Cliente. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Cliente." + e;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Inserts customers marked -1 and updates the rest whose back-office change time is not
        /// earlier than the stored import stamp; the others are skipped. A failing row is counted
        /// and the loop goes on.
        /// </summary>
        private void ValidaCliente()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    //pega os dados do externo 
                    var codCliExt = Convert.ToInt32(drExt["id_cliente"]);
                    var dtAlterExt = Convert.ToDateTime(drExt["dtalter"]);
                    var dtAlterInt = Convert.ToDateTime(drExt["datahora_alteracao"]);

                    if (codCliExt == -1)
                    {
                        // Insert 
                        InserirCliente(drExt);
                    }
                    else
                    {
                        // se em algum momento tiver os dois registros verificar data de alteração e realizar comando
                        if (dtAlterExt >= dtAlterInt)
                        {
                            AtualizarCliente(drExt);
                        }
                    }
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de Cliente. ");
                MsgErro = "Não foi possível importar os dados de Cliente.";
                _errorCount++;
            }
        }

        /// <summary>
        /// Executes one insert built from a loaded customer row; the insertion and change stamps
        /// both take the back-office change time.
        /// </summary>
        private void InserirCliente(DataRow drExt)
        {
            try
            {
                var commandText = "insert into imp_cad_cliente (id_empresa, id_cliente, fantasia, cartao_bloqueado, cliente_bloqueado, num_cartao, vlr_saldo, vlr_credito_limite, data_val_cartao, senha_cartao, datahora_alteracao, nome, sexo, cnpj, ie, cpf, rg, email, cod_bacen, uf, municipio, cep, bairro, logradouro, numero_contato, complemento, datahora_insercao, numero_endereco, cod_ibge,dia_vcto_fat_card, perc_desc) values(@id_empresa, @id_cliente, @fantasia, @cartao_bloqueado, @cliente_bloqueado, @num_cartao, @vlr_saldo, @vlr_credito_limite, @data_val_cartao, @senha_cartao, @datahora_alteracao, @nome, @sexo, @cnpj, @ie, @cpf, @rg, @email, @cod_bacen, @uf, @municipio, @cep, @bairro, @logradouro, @numero_contato, @complemento, @datahora_insercao, @numero_endereco, @cod_ibge, @dia_vcto_fat_card, @perc_desc)";

                var DbCommand = new DatabaseCommand(conSupervisor)
                {
                    CommandText = commandText
                };

                DbCommand.Parameters["@id_empresa"] = ID_Empresa;
                DbCommand.Parameters["@id_cliente"] = drExt["CODCLI"];
                DbCommand.Parameters["@sexo"] = drExt["sexo"];
                DbCommand.Parameters["@nome"] = drExt["razao_social"];
                DbCommand.Parameters["@cnpj"] = drExt["CNPJ"];
                DbCommand.Parameters["@ie"] = drExt["IE"];
                DbCommand.Parameters["@cpf"] = drExt["CPF"];
                DbCommand.Parameters["@rg"] = drExt["RG"];
                DbCommand.Parameters["@email"] = drExt["email"];
                DbCommand.Parameters["@fantasia"] = drExt["FANTASIA"];
                DbCommand.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                DbCommand.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                DbCommand.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                DbCommand.Parameters["@vlr_saldo"] = drExt["SALDO"];
                DbCommand.Parameters["@vlr_credito_limite"] = drExt["vlr_credito_limite"];
                // A null or blank card validity gives an empty string; otherwise the date is
                // written as month and four-digit year, e.g. month 3 gives "03/" followed by the
                // year. The "/" in the format is the current culture's date separator.
                var dataValidadeCard = ConvertValue.ToString(drExt["DATAVALCARD"]).Trim();
                DbCommand.Parameters["@data_val_cartao"] = dataValidadeCard.IsNotNullOrEmpty() ? Convert.ToDateTime(drExt["DATAVALCARD"]).ToString("MM/yyyy") : "";
                DbCommand.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                DbCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                DbCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                DbCommand.Parameters["@cod_bacen"] = drExt["bacen"];
                DbCommand.Parameters["@uf"] = drExt["uf"];
                DbCommand.Parameters["@municipio"] = drExt["cidade"];
                DbCommand.Parameters["@cep"] = drExt["cep"];
                DbCommand.Parameters["@bairro"] = drExt["bairro"];
                DbCommand.Parameters["@logradouro"] = drExt["rua"];
                DbCommand.Parameters["@numero_endereco"] = drExt["numero"];
                DbCommand.Parameters["@numero_contato"] = drExt["numero_contato"];
                DbCommand.Parameters["@complemento"] = drExt["comp"];
                DbCommand.Parameters["@cod_ibge"] = drExt["codibge"];
                DbCommand.Parameters["@dia_vcto_fat_card"] = drExt["DIAVCTOFATCARD"];
                DbCommand.Parameters["@perc_desc"] = drExt["percdesc"];

                var result = DbCommand.ExecuteNonQuery() > 0;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Cliente." + drExt["CODCLI"] + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Cliente." + drExt["CODCLI"] + ". " + e;
                _errorCount++;
            }
        }

        /// <summary>
        /// Executes one update of the customer's import row, keyed by id_cliente, with the same
        /// field mapping as InserirCliente; datahora_insercao is not in the update, so the first
        /// insertion stamp stays.
        /// </summary>
        private void AtualizarCliente(DataRow drExt)
        {
            try
            {
                var commandText = "update imp_cad_cliente set fantasia = @fantasia, cartao_bloqueado = @cartao_bloqueado, cliente_bloqueado = @cliente_bloqueado, num_cartao = @num_cartao, vlr_saldo = @vlr_saldo, vlr_credito_limite = @vlr_credito_limite, data_val_cartao = @data_val_cartao, senha_cartao = @senha_cartao, nome = @nome, sexo = @sexo, cnpj = @cnpj, ie = @ie, cpf = @cpf, rg = @rg, email = @email, cod_bacen = @cod_bacen, uf = @uf, municipio = @municipio, cep = @cep, bairro = @bairro, logradouro = @logradouro, numero_contato = @numero_contato, complemento = @complemento, numero_endereco = @numero_endereco, cod_ibge = @cod_ibge, dia_vcto_fat_card = @dia_vcto_fat_card, datahora_alteracao = @datahora_alteracao, perc_desc = @perc_desc where id_cliente = @id_cliente; ";

                var DbCommand = new DatabaseCommand(conSupervisor)
                {
                    CommandText = commandText
                };

                DbCommand.Parameters["@id_empresa"] = ID_Empresa;
                DbCommand.Parameters["@sexo"] = drExt["sexo"];
                DbCommand.Parameters["@nome"] = drExt["razao_social"];
                DbCommand.Parameters["@cnpj"] = drExt["CNPJ"];
                DbCommand.Parameters["@ie"] = drExt["IE"];
                DbCommand.Parameters["@cpf"] = drExt["CPF"];
                DbCommand.Parameters["@rg"] = drExt["RG"];
                DbCommand.Parameters["@email"] = drExt["email"];
                DbCommand.Parameters["@id_cliente"] = drExt["CODCLI"];
                DbCommand.Parameters["@fantasia"] = drExt["FANTASIA"];
                DbCommand.Parameters["@cartao_bloqueado"] = drExt["bloq_cartao"];
                DbCommand.Parameters["@cliente_bloqueado"] = drExt["bloq_cli"];
                DbCommand.Parameters["@num_cartao"] = drExt["NRCARTAO"];
                DbCommand.Parameters["@vlr_saldo"] = drExt["SALDO"];
                DbCommand.Parameters["@vlr_credito_limite"] = drExt["vlr_credito_limite"];
                var dataValidadeCard = ConvertValue.ToString(drExt["DATAVALCARD"]).Trim();
                DbCommand.Parameters["@data_val_cartao"] = dataValidadeCard.IsNotNullOrEmpty() ? Convert.ToDateTime(drExt["DATAVALCARD"]).ToString("MM/yyyy") : "";
                DbCommand.Parameters["@senha_cartao"] = drExt["SENHA"].AsString();
                DbCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                DbCommand.Parameters["@cod_bacen"] = drExt["bacen"];
                DbCommand.Parameters["@uf"] = drExt["uf"];
                DbCommand.Parameters["@municipio"] = drExt["cidade"];
                DbCommand.Parameters["@cep"] = drExt["cep"];
                DbCommand.Parameters["@bairro"] = drExt["bairro"];
                DbCommand.Parameters["@logradouro"] = drExt["rua"];
                DbCommand.Parameters["@numero_endereco"] = drExt["numero"];
                DbCommand.Parameters["@numero_contato"] = drExt["numero_contato"];
                DbCommand.Parameters["@complemento"] = drExt["comp"];
                DbCommand.Parameters["@cod_ibge"] = drExt["codibge"];
                DbCommand.Parameters["@dia_vcto_fat_card"] = drExt["DIAVCTOFATCARD"];
                // DataRow column lookup falls back to a case-insensitive match, so PERCDESC
                // resolves to the percdesc column of the query.
                DbCommand.Parameters["@perc_desc"] = drExt["PERCDESC"];


                var result = DbCommand.ExecuteNonQuery() > 0;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Cliente." + drExt["CODCLI"] + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Cliente." + drExt["CODCLI"] + ". " + e;
                _errorCount++;
            }
        }


        #region Vendedores
        /// <summary>
        /// Deletes imp_cad_vendedor rows whose id is not among the active back-office salespeople,
        /// building the id list straight into the SQL text and executing it on conSupervisor.
        /// </summary>
        private void TratamentoImportarVendedor()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select CODVENDEDOR from CDVENDEDORES where inativo = 'n'");

                _dtExterno = null;
                var ds = dbConn.AsDataset(sb.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                // With no active salespeople nothing is deleted, which also avoids building an
                // empty "not in()" that would not parse.
                if (_dtExterno.Rows.Count > 0)
                {
                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_vendedor where id_vendedor not in(");

                    // Ids are joined with ", " and the last one gets none, e.g. ids 3, 8, 12 give
                    // "not in(3, 8, 12)".
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        //se for o ultimo registro do fim da virgula
                        if ((i + 1) == _dtExterno.Rows.Count)
                        {
                            sb.Append(_dtExterno.GetRowCell(i, "CODVENDEDOR"));
                        }

                        else
                        {
                            sb.Append(_dtExterno.GetRowCell(i, "CODVENDEDOR") + ", ");
                        }
                    }
                    sb.Append(")");
                    var command = new DatabaseCommand(conSupervisor)
                    {
                        CommandText = sb.ToString()
                    };

                    command.ExecuteNonQuery();
                }
            }

            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Vendedor. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Vendedor." + e;
                _errorCount++;
            }
        }
        /// <summary>
        /// Runs the salesperson import: cleanup, load, then insert or update per row, with
        /// _errorCount reset so it counts only this run.
        /// </summary>
        public void ImportarVendedores(DateTime dtUltimoImportacaoDado)
        {
            _errorCount = 0;
            TratamentoImportarVendedor();

            // Preenche Datatable com dados a serem Importados
            if (PreencheDataTableVendedores(dtUltimoImportacaoDado))
            {
                //Faz as condições para decidir CREATE ou UPDATE
                ValidaVendedores();
            }

            else
            {
                _errorCount++;
            }
        }

        /// <summary>
        /// Loads active salespeople changed on or after the given moment, with their collaborator
        /// name and any import row, into _dtExterno; returns false if the query throws.
        /// </summary>
        private bool PreencheDataTableVendedores(DateTime dtUltimoImportacaoDado)
        {
            try
            {
                //Preenche data table para salvar dados
                var sb = new StringBuilder();

                sb.Append("select v.CODVENDEDOR, isnull(v.COMISSAO, 0) as COMISSAO, ");
                sb.Append("v.SENHA, isnull(vend.id_vendedor, -1) as id_vend, ");
                sb.Append("isnull(vend.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                // DATEDIFF counts whole days from the 1900 base to DTALTER, and DATEADD adds them
                // to HRALTER cast to datetime2, whose own date is that base, giving the change
                // date with its time of day; a null falls back to the 1900 sentinel.
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter ");
				sb.Append(",col.NOME from CDVENDEDORES v ");
				// An inner join, so a salesperson without a matching collaborator row is not
				// loaded at all.
				sb.Append("join CDCOLABORADORES col on v.IDCDCOLABORADORES = col.IDCDCOLABORADORES ");
                sb.Append("left join ");
                sb.Append(BdSolusComplemento);
                sb.Append("imp_cad_vendedor vend on vend.id_vendedor = v.CODVENDEDOR where v.inativo = 'n' and ");
                sb.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101',v.DTALTER), CAST(v.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                // The comparison is inclusive and the literal is yyyyMMdd, as in the customer
                // filter.
                sb.Append(dtUltimoImportacaoDado.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture).ToQuoted());

                _dtExterno = null;
                var ds = dbConn.AsDataset(sb.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                return true;
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Vendedor. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Vendedor." + e;
                _errorCount++;
                return false;
            }
        }

        /// <summary>
        /// Same decision as ValidaCliente: id -1 inserts; otherwise an update runs when the
        /// back-office change time is not earlier than the stored stamp.
        /// </summary>
        private void ValidaVendedores()
        {
            if (!_dtExterno.IsNull())
            {
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    //pega os dados do externo 
                    var codVendExt = Convert.ToInt32(drExt["id_vend"]);
                    var dtAlterExt = Convert.ToDateTime(drExt["dtalter"]);
                    var dtAlterInt = Convert.ToDateTime(drExt["datahora_alteracao"]);

                    if (codVendExt == -1)
                    {
                        // Insert 
                        InserirAtualizarVendedor(drExt, true);
                    }
                    else
                    {
                        // se em algum momento tiver os dois registros verificar data de alteração e realizar comando
                        if (dtAlterExt >= dtAlterInt)
                        {
                            InserirAtualizarVendedor(drExt, false);
                        }
                    }
                }
            }
            else
            {
                Msg.Warning("Não foi possível importar os dados de Vendedor. ");
                MsgErro = "Não foi possível importar os dados de Vendedor.";
                _errorCount++;
            }
        }

        /// <summary>
        /// Executes an insert or an update of one salesperson row; company and insertion stamp are
        /// bound only for the insert, the only text that uses them.
        /// </summary>
        private void InserirAtualizarVendedor(DataRow drExt, bool insert)
        {
            try
            {
                var commandText = "";
                if (insert)
                {
                    commandText = "insert into imp_cad_vendedor (id_empresa, id_vendedor, senha, perc_comissao, datahora_insercao, datahora_alteracao, nome) values (@id_empresa, @id_vendedor, @senha, @perc_comissao, @datahora_insercao, @datahora_alteracao, @nome)";
                }
                else
                {
                    // The update is keyed by id_vendedor, so only the matching salesperson's row
                    // changes.
                    commandText = "update imp_cad_vendedor set id_vendedor = @id_vendedor, senha = @senha, perc_comissao = @perc_comissao, datahora_alteracao = @datahora_alteracao, nome = @nome where id_vendedor = @id_vendedor ";
                }

                var DbCommand = new DatabaseCommand(conSupervisor)
                {
                    CommandText = commandText
                };

                if (insert)
                {
                    DbCommand.Parameters["@id_empresa"] = ID_Empresa;
                    DbCommand.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }


                DbCommand.Parameters["@id_vendedor"] = drExt["CODVENDEDOR"];
                DbCommand.Parameters["@perc_comissao"] = drExt["COMISSAO"];
                // Resolves to the NOME column of the collaborator join through DataRow's
                // case-insensitive column lookup.
                DbCommand.Parameters["@nome"] = drExt["nome"];
                DbCommand.Parameters["@senha"] = drExt["SENHA"];
                DbCommand.Parameters["@datahora_alteracao"] = drExt["dtalter"];


                DbCommand.ExecuteNonQuery();
            }
            #endregion VENDEDOR


            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Vendedor." + drExt["CODVENDEDOR"] + ". " + e.Message);
                MsgErro = "Não foi possível importar os dados de Vendedor." + drExt["CODVENDEDOR"] + ". " + e;
                _errorCount++;
            }
        }

        #region Importar Operadores
        /// <summary>
        /// Same cleanup as for salespeople, applied to imp_cad_operador_caixa against active
        /// CDOPERADORES ids; nothing is deleted when no operator is active.
        /// </summary>
        private void TratamentoImportarOperador()
        {
            try
            {
                var sb = new StringBuilder();
                sb.Append("select CODOPER from CDOPERADORES where inativo = 'n'");

                _dtExterno = null;
                var ds = dbConn.AsDataset(sb.AsString());
                _dtExterno = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();

                if (_dtExterno.Rows.Count > 0)
                {
                    sb = new StringBuilder();
                    sb.Append("delete from imp_cad_operador_caixa where id_operador not in(");

                    // Builds the list the same way, e.g. operators 1 and 4 give "not in(1, 4)".
                    for (int i = 0; i < _dtExterno.Rows.Count; i++)
                    {
                        //se for o ultimo registro do fim da virgula
                        if ((i + 1) == _dtExterno.Rows.Count)
                        {
                            sb.Append(_dtExterno.GetRowCell(i, "CODOPER"));
                        }
                        else
                        {
                            sb.Append(_dtExterno.GetRowCell(i, "CODOPER") + ", ");
                        }
                    }
                    sb.Append(")");
                    var command = new DatabaseCommand(conSupervisor)
                    {
                        CommandText = sb.ToString()
                    };
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Msg.Warning("Não foi possível importar os dados de Operador. " + e.Message);
                MsgErro = "Não foi possível importar os dados de Operador." + e;
                _errorCount++;
            }
        }

        /// <summary>
        /// Runs the operator import in the same order as the others: reset _errorCount, clean up,
        /// load, then validate only when loading succeeded.
        /// </summary>
        public void ImportarOperadores(DateTime dtUltimoImportacaoDado)
        {
            _errorCount = 0;
            TratamentoImportarOperador();

            // Preenche Datatable com dados a serem Importados
            if (PreencheDataTableOperadores(dtUltimoImportacaoDado))
            {
                //Faz as condições para decidir CREATE ou UPDATE
                ValidaOperadores();
            }

            else
            {
                _errorCount++;
            }
        }
        #endregion

    }
}
