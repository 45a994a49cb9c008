/*
 * Builds SQL for the PDV's local Firebird data and loads master-data tables from a SQL Server
 * source into DataTables. The Select* methods each query one source table, fetching either rows
 * changed since a date string or just the key columns. Each result is loaded through Fill and then
 * given a primary key. SqlUpdateCarga and SqlSelect walk such a table row by row and produce
 * UPDATE or SELECT text, with RetornaCondicao building the WHERE clause from the table's primary
 * key. RemoverColuna, MontaParamUpdate and RetornaFbDbType shape the columns and parameters first,
 * and SqlSelect also refills the shared idproduto list for promotion items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;

using FirebirdSql.Data.FirebirdClient;

using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;

using PDV.BL;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region Métodos

        #region Métodos Sql

        /// <summary>
        /// Returns one compiled UPDATE statement per row of tabela and, through listaSelect, a
        /// matching key SELECT for each row in the same order. Columns named in remover are dropped
        /// first, so only the rest appear in the SET list. If any step throws, TrataExcecao handles
        /// it and the statements built so far are still returned.
        /// </summary>
        private List<string> SqlUpdateCarga(DataTable tabela, List<string> remover, DatabaseCommand dbCommand, out List<string> listaSelect)
        {
            List<string> list = new List<string>();
            listaSelect = new List<string>();
            try
            {
                // The copy has its PrimaryKey cleared by the default removerKey, so the key lookup
                // below must use the original tabela, not newTabela.
                DataTable newTabela = RemoverColuna(tabela, remover);
                // Gives "col1 = @col1, col2 = @col2" over the remaining columns, with lower-case
                // names matching the parameter names added next.
                string param = MontaParamUpdate(newTabela);
                string sqlSelect = string.Empty;
                // The command is reused, so it is cleared first. Parameters are then declared once
                // per column and only their values change per row.
                dbCommand.Clear();
                for (int i = 0; i < newTabela.Columns.Count; i++)
                {
                    FbDbType fbDbType = RetornaFbDbType(newTabela.Columns[i].DataType.FullName);
                    dbCommand.Parameters.Add("@" + newTabela.Columns[i].ColumnName.ToLower(), fbDbType);
                    DbParameter parametroBd = dbCommand.Parameters["@" + newTabela.Columns[i].ColumnName.ToLower()] as DbParameter;
                    // Lets a column that accepts DBNull pass nulls through its parameter.
                    parametroBd.IsNullable = newTabela.Columns[i].AllowDBNull;
                }
                for (int i = 0; i < newTabela.Rows.Count; i++)
                {
                    sqlSelect = string.Empty;
                    // The WHERE part comes from RetornaCondicao on the original table. The key
                    // SELECT it also returns is kept in listaSelect at the same index as the
                    // UPDATE.
                    dbCommand.CommandText = "update {0} set {1}".FormatString(tabela.TableName, param) + RetornaCondicao(tabela, out sqlSelect, i, dbCommand);
                    listaSelect.Add(sqlSelect);
                    for (int j = 0; j < newTabela.Columns.Count; j++)
                    {
                        // Assigns by name, so the j-th column value of row i goes to the parameter
                        // of the same column.
                        dbCommand.Parameters["@" + newTabela.Columns[j].ColumnName.ToLower()] = newTabela.Rows[i][j];
                    }
                    // Stores the command text with the current parameter values compiled in, so
                    // each list entry stands alone after the next row overwrites the values.
                    list.Add(dbCommand.CompileCommandText());
                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }

            return list;
        }

        /// <summary>
        /// Only fills listaSelect with one key SELECT per row; no UPDATE text is built. It also
        /// refills the shared idproduto list, so callers reading idproduto see only the last table
        /// passed here.
        /// </summary>
        private void SqlSelect(DataTable tabela, List<string> remover, DatabaseCommand dbCommand, out List<string> listaSelect)
        {
            listaSelect = new List<string>();
            try
            {
                DataTable newTabela = RemoverColuna(tabela, remover);
                string sqlSelect = string.Empty;
                dbCommand.Clear();
                // idproduto is emptied on every call, whatever the table, before any promotion
                // items are added back.
                idproduto.Clear();
                for (int i = 0; i < newTabela.Rows.Count; i++)
                {
                    sqlSelect = string.Empty;
                    RetornaCondicao(tabela, out sqlSelect, i, dbCommand);
                    listaSelect.Add(sqlSelect);
                }
                // The comparison is case-sensitive, so only a table named exactly "promocao_item"
                // fills idproduto, with each row's id_produto as a string.
                if (tabela.TableName.Equals("promocao_item"))
                {
                    foreach (DataRow dr in tabela.Rows)
                        idproduto.Add(dr["id_produto"].ToString());
                }

            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }
        }

        /// <summary>
        /// Returns " where k1 = v1 and k2 = v2" for row indice, built from tabela.PrimaryKey, and
        /// sets cmdSelect to a SELECT of the last key column with that same condition. For example,
        /// a cad_grupo row keyed by id_grupo 5 and id_genero 2 gives "select id_genero from
        /// cad_grupo where id_grupo = 5 and id_genero = 2", with the literals rendered by
        /// DBValue.StrFbValue.
        /// </summary>
        private string RetornaCondicao(DataTable tabela, out string cmdSelect, int indice, DatabaseCommand dbcom)
        {
            string condicional = " where ";
            List<string> condicao = new List<string>();
            string colunaParam = String.Empty;
            string param = "";
            for (int i = 0; i < tabela.PrimaryKey.Count(); i++)
            {
                colunaParam = tabela.PrimaryKey[i].ColumnName.ToLower();
                // The key value is read by its lower-cased name from the original row.
                object valor = tabela.Rows[indice][colunaParam];

                // A throwaway command on the same provider and connection lets the assigned value
                // pick a DbType, which StrFbValue then uses to render the value as a SQL literal.
                DatabaseConnection bdConnect = new DatabaseConnection(dbcom.DatabaseConnection.Provider.AsString(), dbcom.DatabaseConnection.DbConnection);
                DatabaseCommand cmd = new DatabaseCommand(bdConnect);
                cmd.Parameters["@" + colunaParam] = valor;
                param = DBValue.StrFbValue(cmd.Parameters[0].DbType, valor, false);
                condicao.Add(colunaParam + " = " + param);
            }
            // Only key counts of one, two or three add conditions to the clause. With no primary
            // key, cmdSelect has an empty column name and the clause is just " where ".
            if (condicao.Count > 0)
            {
                if (tabela.PrimaryKey.Count() == 1)
                {
                    condicional += condicao[0];
                }
                else if (tabela.PrimaryKey.Count() == 2)
                {
                    condicional += condicao[0] + " and " + condicao[1];
                }
                else if (tabela.PrimaryKey.Count() == 3)
                {
                    condicional += condicao[0] + " and " + condicao[1] + " and " + condicao[2];
                }
            }
            // colunaParam holds the last key column seen in the loop, so that is the column the
            // SELECT returns.
            cmdSelect = "select " + colunaParam + " from " + tabela.TableName + condicional;
            return condicional;
        }

        #endregion

        #region Comum
        /// <summary>
        /// Wraps a single column name in a list and passes removerKey false, so the copy keeps its
        /// primary key.
        /// </summary>
        private static DataTable RemoverColuna(DataTable tabela, string remover)
        {
            List<string> lstRemoverColunas = new List<string>() { remover };
            return RemoverColuna(tabela, lstRemoverColunas, false);
        }

        /// <summary>
        /// Returns a copy of tabela without the named columns, and by default without a primary
        /// key. The original table is never changed.
        /// </summary>
        private static DataTable RemoverColuna(DataTable tabela, List<string> remover, bool removerKey = true)
        {
            List<DataColumn> dtc = new List<DataColumn>();
            DataTable newTabela = tabela.Copy();
            // A table named cad_produto_codbarra, in any case, comes back as a full copy: no
            // columns are removed and its key is kept.
            if (!tabela.TableName.ToLower().Equals("cad_produto_codbarra"))
            {
                if (removerKey)
                    newTabela.PrimaryKey = null;

                // For param_local, "num_vrs_db" is added to the caller's own list, so that list
                // grows on every call with this table.
                if (tabela.TableName.Equals("param_local"))
                    remover.Add("num_vrs_db");

                foreach (DataColumn dc in newTabela.Columns)
                {
                    foreach (string rem in remover)
                    {
                        // Only the column name is lower-cased, so entries in remover must already
                        // be lower case to match.
                        if (dc.ColumnName.ToLower().Equals(rem))
                        {
                            dtc.Add(dc);
                        }
                    }
                }

                // Columns are collected first and removed afterwards, because removing from
                // Columns inside the foreach would break the enumeration.
                foreach (DataColumn dc in dtc)
                    newTabela.Columns.Remove(dc);
            }
            return newTabela;
        }

        private static string FormataParam(IList<string> colunas)
        {
            string param = "";
            string limitador = ", ";
            for (int i = 0; i < colunas.Count; i++)
            {
                if (colunas.Count - 1 == i)
                    limitador = "";
                param += "@" + colunas[i] + limitador;
            }

            return param;
        }

        /// <summary>
        /// Returns the column names lower-cased and in column order, matching the parameter names
        /// used elsewhere in this class.
        /// </summary>
        private static List<string> RetornaNomeColuna(DataTable tabela)
        {
            List<string> lstStrRetorno = new List<string>();

            foreach (DataColumn dc in tabela.Columns)
            {
                lstStrRetorno.Add(dc.ColumnName.ToLower());
            }

            return lstStrRetorno;
        }

        private static string MontaParamUpdate(DataTable colunas)
        {
            string param = string.Empty;

            string limitador = ", ";
            for (int i = 0; i < colunas.Columns.Count; i++)
            {
                if (colunas.Columns.Count - 1 == i)
                    limitador = "";
                param += colunas.Columns[i].ColumnName.ToLower() + " = @" + colunas.Columns[i].ColumnName.ToLower() + limitador;
            }

            return param;
        }

        /// <summary>
        /// Maps a .NET type full name, compared case-insensitively, to a Firebird parameter type.
        /// Booleans map to SmallInt and DBNull to VarChar. Any other name returns the enum's
        /// default value.
        /// </summary>
        private static FbDbType RetornaFbDbType(string item)
        {
            FbDbType fbdb = new FbDbType();
            switch (item.ToLower())
            {
                case "system.int32":
                    fbdb = FbDbType.Integer;
                    break;
                case "system.dbnull":
                case "system.string":
                    fbdb = FbDbType.VarChar;
                    break;
                case "system.boolean":
                    fbdb = FbDbType.SmallInt;
                    break;
                case "system.datetime":
                    fbdb = FbDbType.TimeStamp;
                    break;
                case "system.decimal":
                    fbdb = FbDbType.Numeric;
                    break;
            }
            return fbdb;
        }

        /// <summary>
        /// Runs sql on SQL Server and returns a table named nomeTabela. FillSchema runs before Fill
        /// so that column types, nullability and any key come from the source schema. On error the
        /// SQL text and table name are passed to TrataExcecao, and the possibly empty table is
        /// still returned.
        /// </summary>
        private DataTable Fill(string sql, string nomeTabela)
        {
            DataTable tabela = new DataTable(nomeTabela);
            try
            {
                // A new connection is stored in the connection field on each call. The adapter
                // opens and closes it around the fill.
                this.connection = new SqlConnection(_strConnexao);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(sql, this.connection);

                dataAdapter.FillSchema(tabela, SchemaType.Mapped);
                dataAdapter.Fill(tabela);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex, "SQL = " + sql + " NomeTabela = " + nomeTabela, true);
            }
            return tabela;
        }

        private DataTable Fill(string sql, string nomeTabela, string dt)
        {
            DataTable tabela = new DataTable(nomeTabela);
            try
            {
                this.connection = new SqlConnection(_strConnexao);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(sql, this.connection);
                dataAdapter.SelectCommand.Parameters.AddWithValue("@dt", dt ?? string.Empty);

                dataAdapter.FillSchema(tabela, SchemaType.Mapped);
                dataAdapter.Fill(tabela);
            }
            catch (Exception ex)
            {
                TrataExcecao(ex, "SQL = " + sql + " NomeTabela = " + nomeTabela, true);
            }
            return tabela;
        }

        /// <summary>
        /// Lists the key values of a local table in key order, as "select k from t order by k",
        /// through bsPdv.dbLocal.
        /// </summary>
        private DataTable SelectFB(string nomeTabela, string primaryKey)
        {
            string cmdSql = "select " + primaryKey + " from " + nomeTabela;
            cmdSql += " order by " + primaryKey;
            return bsPdv.dbLocal.GetDataTable(cmdSql);
        }

        /// <summary>
        /// Returns administrators whose own row or payment form changed at or after dt. When dt
        /// equals the minimum date's ToString, there is no filter and all rows are returned.
        /// </summary>
        private DataTable SelectCadAdministradora(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_administradora c inner join imp_cad_forma_pgto f on f.id_forma_pgto = c.id_forma_pgto ";
            DateTime data = RetornaDataMinima();
            // The check is a plain string comparison, so dt must use the same format as
            // DateTime.ToString for the minimum date to trigger a full load.
            if (dt != data.ToString())
            {
                cmdSelect += " where ((cast(f.datahora_alteracao as datetime)) >= @dt or  (cast(c.datahora_alteracao as datetime)) >= @dt) ";
            }

            // The column list replaces {0}. The aliases to the c table keep the joined payment
            // form's columns out of the result.
            DataTable tabela = Fill(cmdSelect.FormatString("c.id_empresa, c.id_administradora, c.descricao, c.id_fornecedor, c.id_forma_pgto, c.id_tef, c.perc_taxa_adm,c.cnpj_fornecedor,c.imprime_contra_vale, c.usa_tef, c.pega_venc_cli, c.verifica_dados_cliente, c.datahora_alteracao, c.datahora_insercao, c.codigo_bandeira, c.tipo_cartao, c.lanca_titulo_receber_baixado, c.lanca_titulo_pagar_baixado "), "cad_administradora", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_administradora"] };
            return tabela;
        }

        /// <summary>
        /// Fetches only id_administradora over the same join, giving the full set of current keys.
        /// </summary>
        private DataTable SelectCadAdministradoraCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_administradora c inner join imp_cad_forma_pgto f on f.id_forma_pgto = c.id_forma_pgto ";
            DataTable tabela = Fill(cmdSelect.FormatString(" c.id_administradora "), "cad_administradora");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_administradora"] };
            return tabela;
        }

        /// <summary>
        /// Returns clients altered at or after dt, or every client when dt is the minimum date. The
        /// key is id_cliente.
        /// </summary>
        private DataTable SelectCadCliente(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_cliente c ";

            DateTime data = RetornaDataMinima();
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(c.datahora_alteracao as datetime)) >= @dt";
            }
            DataTable tabela = Fill(cmdSelect.FormatString("c.id_empresa, c.id_cliente, c.sexo, c.nome, c.cnpj, c.ie, c.cpf, c.rg, c.fantasia, c.numero_contato, c.email, c.cod_bacen, c.uf, c.dia_vcto_fat_card, c.cod_ibge, c.municipio, c.cep, c.bairro, c.logradouro, c.numero_endereco, cartao_bloqueado, complemento, cliente_bloqueado, num_cartao, vlr_saldo, vlr_credito_limite, data_val_cartao, senha_cartao, c.datahora_insercao, c.datahora_alteracao, c.perc_desc "), "cad_cliente", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cliente"] };
            return tabela;
        }

        /// <summary>
        /// Only the id_cliente column of every client is fetched.
        /// </summary>
        private DataTable SelectCadClienteCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_cliente c ";

            DataTable tabela = Fill(cmdSelect.FormatString(" c.id_cliente "), "cad_cliente");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cliente"] };
            return tabela;
        }

        private DataTable SelectCadCondPgto(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_cond_pgto ";



            DateTime data = RetornaDataMinima();

            cmdSelect = cmdSelect.FormatString("id_empresa, id_cond_pgto, descricao, datahora_insercao, datahora_alteracao ");
            // Here dt is parsed and compared by short date, so any time of day on the minimum date
            // still counts as a full load.
            if (dt.ToDateTime().ToShortDateString() != data.ToShortDateString())
            {
                string inicio = "if(" +
                    "(select count(*) from imp_cad_cond_pgto where (cast(datahora_alteracao as datetime)) >= @dt) > 0 )" +
                    " \n begin \n ";
                cmdSelect = inicio + cmdSelect + "\n end ";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("id_empresa, id_cond_pgto, descricao, datahora_insercao, datahora_alteracao "), "cad_cond_pgto", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cond_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Fetches only id_cond_pgto for every condition.
        /// </summary>
        private DataTable SelectCadCondPgtoCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_cond_pgto ";


            DateTime data = RetornaDataMinima();
            DataTable tabela = Fill(cmdSelect.FormatString("id_cond_pgto "), "cad_cond_pgto");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cond_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Uses the same all-or-nothing IF wrapper as SelectCadCondPgto, triggered by changes in
        /// the installment table. The key is the pair id_cond_pgto and num_parcela.
        /// </summary>
        private DataTable SelectCadCondPgtoParcela(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_cond_pgto_parcela p inner join imp_cad_cond_pgto c on c.id_cond_pgto = p.id_cond_pgto";



            DateTime data = RetornaDataMinima();
            cmdSelect = cmdSelect.FormatString("p.id_empresa, p.id_cond_pgto, p.num_parcela, p.dia_vcto, p.datahora_insercao, p.datahora_alteracao ");
            if (dt.ToDateTime().ToShortDateString() != data.ToShortDateString())
            {
                string inicio = "if(" +
                    "(select count(*) from imp_cad_cond_pgto_parcela where (cast(datahora_alteracao as datetime)) >= @dt) > 0 )" +
                    " \n begin \n ";
                cmdSelect = inicio + cmdSelect + "\n end ";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("p.id_empresa, p.id_cond_pgto, p.num_parcela, p.dia_vcto, p.datahora_insercao, p.datahora_alteracao "), "cad_cond_pgto_parcela", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cond_pgto"], tabela.Columns["num_parcela"] };
            return tabela;
        }

        /// <summary>
        /// Fetches the key pair plus dia_vcto for every installment that has a matching condition.
        /// </summary>
        private DataTable SelectCadCondPgtoParcelaCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_cond_pgto_parcela p inner join imp_cad_cond_pgto c on c.id_cond_pgto = p.id_cond_pgto ";

            DateTime data = RetornaDataMinima();
            DataTable tabela = Fill(cmdSelect.FormatString("p.id_cond_pgto, p.num_parcela, p.dia_vcto "), "cad_cond_pgto_parcela");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_cond_pgto"], tabela.Columns["num_parcela"] };
            return tabela;
        }

        private DataTable SelectCadEmpresa(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_empresa e ";

            DateTime data = RetornaDataMinima();
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(e.datahora_alteracao as datetime)) > @dt";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("e.id_empresa, e.razao_social, e.fantasia, e.cnpj, e.ie, e.im, e.numero_contato as numero_contato, e.email, e.cod_bacen, e.uf, e.municipio, e.cep, e.bairro, e.logradouro, e.numero_endereco as numero_endereco, e.datahora_insercao, e.datahora_alteracao, e.complemento, e.regime_tributacao as regime_tributacao, e.cod_ibge, e.ibpt_chave, e.ibpt_opcao_layout "), "cad_empresa", dt);
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_empresa"] };
            return tabela;
        }

        private DataTable SelectCadFormaCondPgto(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_forma_cond_pgto c inner join imp_cad_forma_pgto forma on forma.id_forma_pgto = c.id_forma_pgto ";

            DateTime data = RetornaDataMinima();

            cmdSelect = cmdSelect.FormatString("c.id_empresa, c.id_forma_pgto, c.id_cond_pgto,  c.perc_acrescimo, c.perc_desconto, c.datahora_insercao, c.datahora_alteracao ");
            if (dt.ToDateTime().ToShortDateString() != data.ToShortDateString())
            {
                string inicio = "if((" +
                    "(select count(*) from imp_cad_forma_cond_pgto where (cast(datahora_alteracao as datetime)) >= @dt) > 0) or " +
                    "(select count(*) from imp_cad_cond_pgto where (cast(datahora_alteracao as datetime)) >= @dt) > 0)" +
                    " \n begin \n ";
                cmdSelect = inicio + cmdSelect + "\n end ";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("c.id_empresa, c.id_forma_pgto, c.id_cond_pgto,  c.perc_acrescimo, c.perc_desconto, c.datahora_insercao, c.datahora_alteracao "), "cad_forma_cond_pgto", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_forma_pgto"], tabela.Columns["id_cond_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Fetches only the key pair of every link whose payment form exists.
        /// </summary>
        private DataTable SelectCadFormaCondPgtoCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_forma_cond_pgto c inner join imp_cad_forma_pgto forma on forma.id_forma_pgto = c.id_forma_pgto ";

            DateTime data = RetornaDataMinima();

            DataTable tabela = Fill(cmdSelect.FormatString("c.id_forma_pgto, c.id_cond_pgto "), "cad_forma_cond_pgto");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_forma_pgto"], tabela.Columns["id_cond_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Uses the IF wrapper over the payment form table. The column list is filled in before
        /// wrapping, and the result is passed to Fill as it stands.
        /// </summary>
        private DataTable SelectCadFormaPgto(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_forma_pgto ";


            DateTime data = RetornaDataMinima();
            cmdSelect = cmdSelect.FormatString("id_empresa, id_forma_pgto, descricao, vlr_taxa_pgto, imprime_comprovante, imprime_itens_comprovante, solicita_cliente, verifica_saldo_cliente, permite_troco, solicita_senha_cliente, visivel_sangria_pdv, visivel_suprimento_pdv, permite_abertura_gaveta_pdv, pede_dados_cheque, indice_pgto_ecf, datahora_insercao, datahora_alteracao, permite_no_pdv, cartao_promocao ");
            if (dt.ToDateTime().ToShortDateString() != data.ToShortDateString())
            {
                string inicio = "if(" +
                    "(select count(*) from imp_cad_forma_pgto where (cast(datahora_alteracao as datetime)) >= @dt) > 0 )" +
                    " \n begin \n ";
                cmdSelect = inicio + cmdSelect + "\n end ";
            }

            DataTable tabela = Fill(cmdSelect, "cad_forma_pgto", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_forma_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Fetches only id_forma_pgto for every payment form.
        /// </summary>
        private DataTable SelectCadFormaPgtoCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_forma_pgto ";


            DateTime data = RetornaDataMinima();
            DataTable tabela = Fill(cmdSelect.FormatString("id_forma_pgto "), "cad_forma_pgto");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_forma_pgto"] };
            return tabela;
        }

        /// <summary>
        /// Builds one row per supplier from person data plus at most one principal contact and one
        /// principal address. Each sub-select picks a single contact and address id per person with
        /// top (1).
        /// </summary>
        private DataTable SelectCadFornecedor(string dt)
        {

            string cmdSelect = "select {0} " +
            " from cad_fornecedor f " +
            " inner join cad_pessoa pes on pes.id_pessoa = f.id_pessoa " +

            " left outer join cad_tipo_contato tip_con on tip_con.nome like 'principal' " +

            " left outer join cad_pessoa_contato pes_con on pes_con.id_pessoa = pes.id_pessoa " +
            "   and pes_con.id_tipo_contato = tip_con.id_tipo_contato " +
            "   and pes_con.id_pessoa_contato = " +
            "       (select top (1) c.id_pessoa_contato " +
            "       from cad_tipo_contato t, cad_pessoa_contato c " +
            "       where c.id_tipo_contato = t.id_tipo_contato and t.nome = 'principal' and c.id_pessoa = pes.id_pessoa) " +

            " left outer join cad_tipo_endereco tip_end on  tip_end.nome like 'principal' " +

            " left outer join cad_pessoa_endereco pes_end on pes_end.id_pessoa = pes.id_pessoa " +
            "   and pes_end.id_tipo_endereco = " +
            "       tip_end.id_tipo_endereco " +
            "   and pes_end.id_pessoa_endereco = " +
            "       (select top (1) e.id_pessoa_endereco " +
            "       from cad_tipo_endereco t, cad_pessoa_endereco e " +
            "       where e.id_tipo_endereco = t.id_tipo_endereco and t.nome = 'principal' and e.id_pessoa = pes.id_pessoa) " +

            " left outer join cad_estado est on est.cod_bacen = pes_end.cod_bacen " +
            "   and est.uf = pes_end.uf ";
            DateTime data = RetornaDataMinima();
            // In incremental mode, a change to either the supplier row or its person row brings
            // the supplier in.
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(f.datahora_alteracao as datetime)) >= @dt or " +
                    " (cast(pes.datahora_alteracao as datetime)) >= @dt";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("  f.id_empresa, f.id_fornecedor, pes.sexo, pes.nome, pes.cnpj, pes.ie, pes.im, pes.cpf, pes.rg, f.tipo_pessoa, f.fantasia, pes.cod_suframa, pes_con.nome as nome_tipo_contato, pes_con.numero as numero_contato, pes_con.email as email_contato, tip_con.nome as nome_tipo_endereco, pes_end.cod_bacen, pes_end.uf, est.cod_ibge, pes_end.cidade, pes_end.cep, pes_end.bairro, pes_end.rua, pes_end.numero as numero_endereco, f.datahora_insercao , f.datahora_alteracao , f.inativo "), "cad_fornecedor", dt);
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_fornecedor"] };
            return tabela;
        }

        /// <summary>
        /// Fetches the supplier key with its inativo flag, which is enough to tell active suppliers
        /// from inactive ones.
        /// </summary>
        private DataTable SelectCadFornecedorCompleto()
        {

            string cmdSelect = "select {0} " +
            " from cad_fornecedor f " +
            " inner join cad_pessoa pes on pes.id_pessoa = f.id_pessoa " +

            " left outer join cad_tipo_contato tip_con on tip_con.nome like 'principal' " +

            " left outer join cad_pessoa_contato pes_con on pes_con.id_pessoa = pes.id_pessoa " +
            "   and pes_con.id_tipo_contato = tip_con.id_tipo_contato " +
            "   and pes_con.id_pessoa_contato = " +
            "       (select top (1) c.id_pessoa_contato " +
            "       from cad_tipo_contato t, cad_pessoa_contato c " +
            "       where c.id_tipo_contato = t.id_tipo_contato and t.nome = 'principal') " +

            " left outer join cad_tipo_endereco tip_end on  tip_end.nome like 'principal' " +

            " left outer join cad_pessoa_endereco pes_end on pes_end.id_pessoa = pes.id_pessoa " +
            "   and pes_end.id_tipo_endereco = " +
            "       tip_end.id_tipo_endereco " +
            "   and pes_end.id_pessoa_endereco = " +
            "       (select top (1) e.id_pessoa_endereco " +
            "       from cad_tipo_endereco t, cad_pessoa_endereco e " +
            "       where e.id_tipo_endereco = t.id_tipo_endereco and t.nome = 'principal') " +

            " left outer join cad_estado est on est.cod_bacen = pes_end.cod_bacen " +
            "   and est.uf = pes_end.uf ";
            DateTime data = RetornaDataMinima();
            DataTable tabela = Fill(cmdSelect.FormatString("f.id_fornecedor, f.inativo "), "cad_fornecedor");
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_fornecedor"] };
            return tabela;
        }

        private DataTable SelectCadGenero(string dt)
        {
            string cmdSelect = " select {0} from cad_genero g " + " left outer join cad_produto p " + " on g.id_genero = p.id_genero ";
            DateTime data = RetornaDataMinima();
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(g.datahora_alteracao as datetime)) >= @dt or (cast(p.datahora_alteracao as datetime)) >= @dt";
            }
            // FormatString fills both {0} placeholders with the same list, so GROUP BY matches the
            // SELECT. This collapses one joined row per product back to one row per genre; a genre
            // with three products yields three joined rows and one result row.
            cmdSelect += " group by {0} ";
            cmdSelect += " order by inativo";
            DataTable tabela = Fill(cmdSelect.FormatString("g.id_empresa, g.id_genero, g.descricao, g.dir_arq_img, g.perc_desconto_max, g.datahora_insercao,  g.datahora_alteracao, g.inativo"), "cad_genero", dt);

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_genero"] };
            return tabela;
        }

        /// <summary>
        /// Fetches every genre's id and inativo flag, grouped the same way so the product join does
        /// not repeat genres.
        /// </summary>
        private DataTable SelectCadGeneroCompleto()
        {
            string cmdSelect = " select {0} from cad_genero g " + " left outer join cad_produto p " + " on g.id_genero = p.id_genero ";
            DateTime data = RetornaDataMinima();

            cmdSelect += " group by {0} ";
            cmdSelect += " order by inativo";
            DataTable tabela = Fill(cmdSelect.FormatString("g.id_genero, g.inativo"), "cad_genero");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_genero"] };
            return tabela;
        }

        /// <summary>
        /// The product join is on id_genero, so a group is returned when any product of its genre
        /// changed. GROUP BY removes the duplicates this creates.
        /// </summary>
        private DataTable SelectCadGrupo(string dt)
        {

            string cmdSelect = "select {0} from cad_grupo g" +
                " left outer join cad_produto p " +
                " on g.id_genero = p.id_genero ";
            DateTime data = RetornaDataMinima();
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(g.datahora_alteracao as datetime)) >= @dt or (cast(p.datahora_alteracao as datetime)) >= @dt";
            }
            cmdSelect += " group by {0} ";
            cmdSelect += " order by inativo ";
            DataTable tabela = Fill(cmdSelect.FormatString("g.id_empresa, g.id_grupo, g.id_genero, g.cod_grupo, g.descricao, g.perc_desconto_max, g.datahora_insercao,  g.datahora_alteracao, g.inativo "), "cad_grupo", dt);

            // Groups are keyed by the pair id_grupo and id_genero.
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_grupo"], tabela.Columns["id_genero"] };
            return tabela;
        }

        /// <summary>
        /// Fetches the key pair and inativo flag of every group, deduplicated by GROUP BY.
        /// </summary>
        private DataTable SelectCadGrupoCompleto()
        {

            string cmdSelect = "select {0} from cad_grupo g" +
                " left outer join cad_produto p " +
                " on g.id_genero = p.id_genero ";
            DateTime data = RetornaDataMinima();

            cmdSelect += " group by {0} ";
            cmdSelect += " order by inativo ";
            DataTable tabela = Fill(cmdSelect.FormatString("g.id_grupo, g.id_genero, g.inativo "), "cad_grupo");

            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_grupo"], tabela.Columns["id_genero"] };
            return tabela;
        }

        /// <summary>
        /// Returns cashier operators altered at or after dt with all permission flags, or every
        /// operator when dt is the minimum date.
        /// </summary>
        private DataTable SelectCadOperadorCaixa(string dt)
        {
            string cmdSelect = "select {0} from imp_cad_operador_caixa o ";

            DateTime data = RetornaDataMinima();
            if (dt != data.ToString())
            {
                cmdSelect += " where (cast(o.datahora_alteracao as datetime)) >= @dt";
            }

            DataTable tabela = Fill(cmdSelect.FormatString("o.id_empresa, o.id_operador, o.nome, o.senha, o.permite_fech_pdv, o.permite_fech_dia, o.permite_canc_item, o.permite_canc_cupom_fiscal, o.permite_canc_especial, o.permite_abertura_gaveta, o.permite_aplica_desconto, o.permite_libera_desconto, o.permite_libera_cliente, o.permite_acesso_gerencia, o.permite_outros_servicos, o.permite_desconto_item, o.permite_renegociar_pedido, o.permite_acesso_menu_operacao,o.permite_cancelar_mesa, o.permite_transferir_mesa, o.permite_cancelar_item_mesa, o.permite_bloquear_mesa, o.permite_sair_mesa, o.permite_abrir_mapa_mesa, o.datahora_insercao, o.datahora_alteracao, o.permite_alter_pdv "), "cad_operador_caixa", dt);
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_operador"] };
            return tabela;
        }

        /// <summary>
        /// Fetches only id_operador for every operator.
        /// </summary>
        private DataTable SelectCadOperadorCaixaCompleto()
        {
            string cmdSelect = "select {0} from imp_cad_operador_caixa o ";


            DateTime data = RetornaDataMinima();
            DataTable tabela = Fill(cmdSelect.FormatString("o.id_operador "), "cad_operador_caixa");
            tabela.PrimaryKey = new DataColumn[] { tabela.Columns["id_operador"] };
            return tabela;
        }

        #endregion
        #endregion
    }
}
