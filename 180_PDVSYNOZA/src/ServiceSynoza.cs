/*
 * Turns load data tracked in the carga_pdv control table into SQL scripts that a PDV applies to
 * its local database, and records on the server when a load was received or consumed. ObtemCarga
 * drives the flow. CarregarCarga uses the carga_pdv timestamps and flags to decide whether a
 * product, data or parameter load is due, and fetches it through CargaProduto, CargaDados or
 * CargaParametro. VerificaDados then walks the loaded tables and queues delete and insert commands
 * in the shared _listaTemp dictionary, keyed "_delete_" or "_insert_" plus the table name, and
 * MontaSQL turns them into the returned list. The delete helpers pass key values as strings in the
 * listaIds field: comma-separated for single keys and dash-separated tuples for composite keys,
 * with the PrimaryKeyComposto and DeleteCompleto flags steering MontaSqlCarga.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Windows.Handling;
using PDV.BL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        // Método que retorna a lista de sql delete feito em banco de dados .
        private List<string> MontaSqlCarga(string nomeTabela, string primarKey)
        {
            List<string> listaSql = new List<string>();
            List<string> ListaIds = new List<string>();
            // Builds the delete statements for one table from the ids held in the listaIds field.
            // For single keys, primarKey carries the column text plus its operator, which the
            // Replace calls show may be "not in"; for composite keys it is a comma-separated
            // column list. The field is split on '-' for composite keys, because
            // RetornaCondicaoMultDelete joins one "('a','b')" tuple per row with dashes, and on
            // ',' otherwise. An empty field leaves ListaIds null, which the later IsNullOrEmpty
            // checks treat as no ids.
            if (PrimaryKeyComposto)
                ListaIds = listaIds.IsNullOrEmpty() ? null : listaIds.Split('-').ToList();
            else
                ListaIds = listaIds.IsNullOrEmpty() ? null : listaIds.Split(',').ToList();

            // cad_empresa is handled first and always yields one string that deletes the matching
            // param_pdv rows before the cad_empresa rows, using the raw field text as the value
            // list.
            if (nomeTabela == "cad_empresa")
            {
                listaSql.Add(" delete from param_pdv where " + primarKey + " (" + listaIds + ") ;" +
                            "delete from cad_empresa where " + primarKey + " (" + listaIds + ") ;");
            }
            else if (ListaIds.IsNullOrEmpty() && DeleteCompleto)
            {
                // With no ids and DeleteCompleto set, every row of the table is removed; without
                // DeleteCompleto, no ids means there is nothing to delete, so an empty list is
                // returned.
                listaSql.Add(" delete from " + nomeTabela + ";");
            }
            else if (ListaIds.IsNullOrEmpty())
            {
                return listaSql;
            }
            else if (ListaIds.Count > 1000 || PrimaryKeyComposto)
            {
                if (ListaIds.Count > 1000 || PrimaryKeyComposto)
                {
                    // Large simple-key lists and all composite-key lists are split into script
                    // blocks. Without DeleteCompleto, MontaSqlDelFbCompare rewrites the listaIds
                    // field and supplies the per-item list; with it, the split ids are used as
                    // they are. Both the field and the item list must be non-empty for anything to
                    // be emitted.
                    List<string> listIds = new List<string>();
                    if (!DeleteCompleto)
                    {
                        listaIds = MontaSqlDelFbCompare(nomeTabela, primarKey, out listIds);
                    }
                    else
                        listIds = ListaIds;

                    if (listaIds.IsNotNullOrEmpty())
                    {
                        if (!listIds.IsNullOrEmpty())
                        {

                            if (listIds.Count > 1000 || PrimaryKeyComposto)
                            {
                                string query = "";
                                List<string> keys = new List<string>();

                                // Composite mode expects primarKey to hold the bare key column
                                // names separated by commas, in the same order as the values
                                // inside each tuple.
                                if (PrimaryKeyComposto)
                                    keys = primarKey.Split(',').ToList();

                                for (int i = 0; i < listIds.Count; i++)
                                {
                                    if (PrimaryKeyComposto)
                                    {
                                        // Each tuple such as "('1','55')" loses its parentheses
                                        // and is split on commas, keeping the quotes. With keys
                                        // "id_empresa,cod_produto" this produces one block
                                        // deleting where (id_empresa = '1' and cod_produto =
                                        // '55'). Any key count other than two is treated as three
                                        // columns, and one block is emitted per row.
                                        string valor = listIds[i].ToString().Replace("(", "").Replace(")", "");
                                        var campos = valor.Split(',').ToList();

                                        if (keys.Count() == 2)
                                        {
                                            query = " set term ^;\nexecute block as begin \n delete from " + nomeTabela + " where (" + keys[0] + " = " + campos[0].ToString() + " and " + keys[1] + " = " + campos[1].ToString() + "); ";
                                        }
                                        else
                                        {
                                            query = " set term ^;\nexecute block as begin \n delete from " + nomeTabela + " where (" + keys[0] + " = " + campos[0].ToString() + " and " + keys[1] + " = " + campos[1].ToString() + " and " + keys[2] + " = " + campos[2].ToString() + "); ";
                                        }
                                        query += "\nend^\nset term ;^ ";

                                        listaSql.Add(query);
                                        query = "";


                                    }
                                    else if (i % 1000 == 0 && i != 0 || i == listIds.Count() + 1)
                                    {
                                        query += query == "" ? " delete from " + nomeTabela + " where (" + primarKey.Replace("not in", "in") + "('" + listIds[i].ToString() + "'" :
                                                               ",'" + listIds[i].ToString() + "'";
                                        query += ")); \nend^\nset term ;^ ";

                                        listaSql.Add(query);
                                        query = "";
                                    }
                                    else
                                    {
                                        // A new block opens with the SET TERM and EXECUTE BLOCK
                                        // header; later ids in the same chunk are appended as
                                        // quoted values.
                                        query += query == "" ? " set term ^;\nexecute block as begin \n delete from " + nomeTabela + " where (" + primarKey.Replace("not in", "in") + "('" + listIds[i].ToString() + "'" :
                                                               ",'" + listIds[i].ToString() + "'";
                                    }
                                }

                                // The last chunk is still open after the loop, so for simple keys
                                // it is closed and added here; composite tuples were already
                                // closed one by one.
                                if (!PrimaryKeyComposto)
                                {
                                    query += ")); \nend^\nset term ;^ ";

                                    listaSql.Add(query);
                                }

                            }
                            else
                            {
                                // When the compared item list holds 1000 or fewer simple-key
                                // items, the field text goes into one statement as it stands, with
                                // the operator switched to "in".
                                listaSql.Add(" delete from " + nomeTabela + " where " + primarKey.Replace("not in", "in") + " (" + listaIds + ") ;");
                            }
                        }

                    }
                }
                else
                {
                    string query = "";
                    for (int i = 0; i < ListaIds.Count; i++)
                    {
                        if (i % 1000 == 0 && i != 0)
                        {
                            query = query + ") and " + primarKey + "('" + ListaIds[i].ToString() + "'";
                        }
                        else
                        {
                            query += query == "" ? " delete from " + nomeTabela + " where (" + primarKey + "('" + ListaIds[i].ToString() + "'" :
                                                   ",'" + ListaIds[i].ToString() + "'";
                        }
                    }
                    query += ")); ";
                    listaSql.Add(query);
                }
            }
            else
            {
                // Up to 1000 simple-key ids go into one statement with each id quoted: a field of
                // "1,2,3" becomes "delete from T where <primarKey> ('1','2','3') ;".
                var Ids = listaIds.Split(',').ToList();
                string ids = "";
                for (int ii = 0; ii < Ids.Count; ii++)
                {
                    ids += ids == "" ? "'" + Ids[ii] + "'" : ",'" + Ids[ii] + "'";
                }
                listaSql.Add(" delete from " + nomeTabela + " where " + primarKey + " (" + ids + ") ;");
            }
            return listaSql;
        }

        //Formatação da lista de delete dependendo da quantidade de comandos na transação
        private static List<List<string>> FormataQtdComando(List<string> condicoes)
        {
            // Cuts the list into consecutive batches of at most linhasComando commands, emptying
            // the argument as it goes. With linhasComando at 500, 1200 commands give batches of
            // 500, 500 and 200, and order is kept within and across batches.
            List<List<string>> sqls = new List<List<string>>();
            while (condicoes.Count > 0)
            {
                int qtd = condicoes.Count;

                if (qtd > linhasComando)
                {
                    sqls.Add(condicoes.GetRange(0, linhasComando));
                    condicoes.RemoveRange(0, linhasComando);
                }
                else
                {
                    sqls.Add(condicoes.GetRange(0, qtd));
                    condicoes.RemoveRange(0, qtd);
                }

            }

            return sqls;
        }

        //Geração das condições do comando delete
        private static List<string> RetornaCondicaoDelete(DataTable tabela, out string listIds)
        {
           
            // Builds one WHERE condition per row of tabela from its primary key and returns the
            // key values in listIds, in the form MontaSqlCarga splits. primaryComposto is reset
            // here and set only for two- or three-column keys, so it describes the last table
            // processed. A table with no key or more than three key columns yields an empty list
            // and an empty listIds.
            List<string> listaSql = new List<string>();
            listIds = "";
            primaryComposto = false;
            // Monta a lista de comando sql de delete.
            if (tabela.PrimaryKey.Any())
            {
                if (tabela?.PrimaryKey?.Count() == 1)
                {
                    // The single-key path can remove rows from tabela, so the caller's table
                    // shrinks to the rows that produced a condition.
                    listaSql = RetornaCondicao(tabela, 0, out listIds);
                }
                else if (tabela?.PrimaryKey?.Count() == 2)
                {
                    primaryComposto = true;
                    List<string> temp1 = new List<string>();
                    List<string> temp2 = new List<string>();
                    List<string> temp3 = new List<string>();
                    // The three lists line up by row index, so joining element i of each gives
                    // that row's full condition, for example "id_empresa = 1 and cod_pdv = 7".
                    RetornaCondicaoMultDelete(tabela, 2, out listIds, out temp1, out temp2, out temp3); 
                    for (int i=0; i<temp2.Count;i++)
                    {
                           listaSql.Add(temp1[i] + " and " + temp2[i]);
                    }
                }
                else if (tabela?.PrimaryKey?.Count() == 3)
                {
                    primaryComposto = true;
                    List<string> temp1 = new List<string>();
                    List<string> temp2 = new List<string>();
                    List<string> temp3 = new List<string>();
                    RetornaCondicaoMultDelete(tabela, 3, out listIds, out temp1, out temp2, out temp3);

                    for (int i = 0; i < temp2.Count; i++)
                    {
                        listaSql.Add(temp1[i] + " and " + temp2[i] + " and " + temp3[i]);
                    }
                }
            }
            return listaSql;
        }

        //Geração das condições para chaves primarias simples
        private static List<string> RetornaCondicao(DataTable tabela, int key, out string listIds)
        {
            List<string> listaSql = new List<string>();
            // Collects the key column's value for each row as a "column = value" condition and
            // appends it to listIds. Rows whose value is empty or contains a comma are skipped and
            // removed from tabela, because listIds is comma-joined and such a value would split
            // into wrong ids later. Values 10, empty and 12 give listIds "10,12" and two
            // conditions, and the table loses the middle row.
            listIds = "";

            // Pega os valores das chaves primárias.
            for (int i = 0; i < tabela.Rows.Count; i++)
            {
                string primarKey = tabela.PrimaryKey[key].ColumnName.ToLower();
                object value = tabela.Rows[i][primarKey];
                DataRow dataKey = tabela.Rows[i];

                if (value.ToString().IsNotNullOrEmpty() && !value.ToString().Contains(','))
                {                    
                    listIds = listIds + (listIds == "" ? value.ToString() : "," + value.ToString());

                    listaSql.Add(primarKey + " = " + (value != null ? value.ToString() : null));
                }
                else
                {
                    tabela.Rows.Remove(dataKey);
                    // Stepping i back after the removal makes the loop read the row that moved
                    // into this index, so no row is skipped.
                    i--;
                }
            }
            return listaSql;
        }

        //Criação de delete com multiplas condições
        private static void RetornaCondicaoMultDelete(DataTable tabela, int qtd, out string listIds, out List<string> temp1, out List<string> temp2, out List<string> temp3)
        {
            temp1 = new List<string>();
            temp2 = new List<string>();
            temp3 = new List<string>();
            // For each row this builds one condition per key column in temp1, temp2 and temp3,
            // with temp3 left empty for two keys. It also builds a listIds string of quoted,
            // trimmed tuples joined by '-'. Rows (1,7) and (1,8) give "('1','7')-('1','8')", the
            // shape MontaSqlCarga splits on '-' and strips of parentheses. Conditions use the
            // untrimmed, unquoted values, and any qtd other than 3 takes the two-key path.
            listIds = "";

            // Pega os valores das chaves primárias.
            for (int i = 0; i < tabela.Rows.Count; i++)
            {
                string primarKey1 = tabela.PrimaryKey[0].ColumnName.ToLower();
                string primarKey2 = tabela.PrimaryKey[1].ColumnName.ToLower();
               
                string value1 = tabela.Rows[i][primarKey1].ToString();
                string value2 = tabela.Rows[i][primarKey2].ToString();
                string primarKey3 = "";
                string value3 = "";

                if (qtd == 3)
                {
                    primarKey3 = tabela.PrimaryKey[2].ColumnName.ToLower();
                    value3 = tabela.Rows[i][primarKey3].ToString();                
                    listIds = listIds + (listIds == "" ? "" : "-") ;
                    listIds = listIds + "('" + value1.Trim() + "','" + value2.Trim() + "','" + value3.Trim() + "') " ;

                    temp1.Add(primarKey1 + " = " + value1);
                    temp2.Add(primarKey2 + " = " + value2);
                    temp3.Add(primarKey3 + " = " + value3);
                }
                else
                {
                    listIds = listIds + (listIds == "" ? "" : "-");
                    listIds = listIds + "('" + value1.Trim() + "','" + value2.Trim() + "')";

                    temp1.Add(primarKey1 + " = " + value1);
                    temp2.Add(primarKey2 + " = " + value2);
                }
            }
        }

        //Remove registros da lista que já estão inativos
        private static void RemoverItemInativo(ref DataTable tabela, string remover, ref DataTable inativos)
        {
            // Splits rows by the text of the remover column. tabela keeps rows not marked "True",
            // while inativos is filled with a copy of tabela when tabela has rows and then keeps
            // only rows marked "True". "False" or blank (DBNull converts to an empty string)
            // counts as active, and any other text stays in both tables. When tabela is empty, the
            // inativos passed in is filtered as given.
            if (tabela.Rows.Count > 0)
                inativos = tabela.Copy();
            else
                inativos = inativos;

            // Rows to drop are collected into lists first, because a DataRowCollection cannot be
            // changed while it is being enumerated.
            List<DataRow> dataInativos = tabela.Rows
                .Cast<DataRow>()
                .Where(linha => linha[remover]
                                .ToString()
                                .Equals("True"))
                .ToList();

            List<DataRow> dataAtivos = inativos.Rows
                .Cast<DataRow>()
                .Where(linha => linha[remover]
                                .ToString()
                                .Equals("False") || linha[remover].ToString().Trim()=="")
                .ToList();

            foreach (var linha in dataInativos)
                tabela.Rows.Remove(linha);

            foreach (var linha in dataAtivos)
                inativos.Rows.Remove(linha);
        }

        /// <summary>
        /// Reads the carga_pdv row for the company, PDV and load type and, if a load is due,
        /// fetches it; otherwise, or on any exception passed to TrataExcecao, the returned DataSet
        /// is empty. dhConsumo returns the row's send time whenever the row exists, even when
        /// nothing was loaded, and ObtemCarga relies on it to decide whether to go on.
        /// </summary>
        private DataSet CarregarCarga(int idEmpresa, string codPDV, string tipoCarga, bool dbLocalVazio,
            out DateTime? dhConsumo)
        {
            DataSet dsCarga = new DataSet();

            const string queryCargaource = "select datahora_envio_carga, datahora_carga_consumida, carga_em_consumo, carga_autorizada from carga_pdv where id_empresa = @id_empresa and cod_pdv = @cod_pdv and tipo = @tipo ";

            const string queryCargaSynoza = "select carga_autorizada from carga_pdv where carga_autorizada = 0";

            dhConsumo = null;
            DateTime dhUltimaCargaConsumida = new DateTime();
            DataTable control = new DataTable();
            bool cargaAutorizada = false;
            try
            {
                DatabaseConnection connection = Conexao();
                DatabaseCommand command = new DatabaseCommand(connection)
                {
                    CommandText = queryCargaource
                };

                command.Parameters.Add("@id_empresa", SqlDbType.Int);
                command.Parameters.Add("@cod_pdv", SqlDbType.VarChar);
                command.Parameters.Add("@tipo", SqlDbType.VarChar);

                command.Parameters["@id_empresa"] = idEmpresa;
                command.Parameters["@cod_pdv"] = codPDV;
                command.Parameters["@tipo"] = tipoCarga;
                if (tipoCarga == NOME_TIPO_CARGA_PRODUTO)
                {
                    // Only product loads raise the connection's command timeout, to 180.
                    connection.CommandTimeout = 180;
                }
                string cmdCarga = command.CompileCommandText();
                DataSet consultarCarga = connection.GetDataSet(cmdCarga);
                if (consultarCarga != null && consultarCarga.Tables.Count > 0 && consultarCarga.Tables[0].Rows.Count > 0)
                {
                    bool cargaConsumindo = false;
                    // A load counts as in consumption only when the local database already has
                    // data; an empty local database ignores the flag.
                    cargaConsumindo = (!dbLocalVazio) && consultarCarga.GetCell<bool>("carga_em_consumo");
                    dhConsumo = consultarCarga.GetCell<DateTime>("datahora_envio_carga");
                    dhUltimaCargaConsumida = consultarCarga.GetCell<DateTime>("datahora_carga_consumida");
                    // An empty local database replaces the send time with a fixed early date, so
                    // the load covers everything changed since then; dhConsumo still holds the
                    // real send time.
                    DateTime datahoraEnvioCarga = dbLocalVazio ? "01/01/1900 00:00:00".ToDateTime() : dhConsumo.ConvertTo<DateTime>();

                    string dtNow = datahoraEnvioCarga.ToShortDateString();
                    // TrazerCarga is true when the send date is not today and its short time text
                    // is not "00:00", and it is passed only to CargaDados. enviarNovamente is true
                    // whenever the send time differs from the last consumed time.
                    bool TrazerCarga = dtNow != DateTime.Now.ToShortDateString() && datahoraEnvioCarga.ToShortTimeString() != "00:00";
                    bool enviarNovamente = dhConsumo != dhUltimaCargaConsumida;

                    control = connection.GetDataTable(queryCargaSynoza);
                    // cargaAutorizada is true when the lookup returns null or no rows. It is false
                    // when any carga_pdv row, for any company or PDV, has carga_autorizada = 0.
                    cargaAutorizada = control.IsNull() ? true : control.Rows.Count > 0 ? false : true;

                    if (!cargaConsumindo)
                    {
                        DateTime datahoraUltimaCarga;
                        switch (tipoCarga)
                        {
                            case NOME_TIPO_CARGA_PRODUTO:
                                if (enviarNovamente)
                                {
                                    // Product and data loads start from the earlier of the send
                                    // time and the last consumed time, or from the early date when
                                    // the local database is empty. A send time later than the last
                                    // consumption therefore loads everything since that
                                    // consumption.
                                    datahoraUltimaCarga = dbLocalVazio ? datahoraEnvioCarga : datahoraEnvioCarga < dhUltimaCargaConsumida ? datahoraEnvioCarga : dhUltimaCargaConsumida;
                                    dsCarga =
                                        CargaProduto(datahoraUltimaCarga);
                                }
                                break;

                            case NOME_TIPO_CARGA_DADOS:
                                if (cargaAutorizada)
                                {
                                    if (enviarNovamente)
                                    {
                                        datahoraUltimaCarga = dbLocalVazio ? datahoraEnvioCarga : datahoraEnvioCarga < dhUltimaCargaConsumida ? datahoraEnvioCarga : dhUltimaCargaConsumida;
                                        dsCarga = CargaDados(datahoraUltimaCarga, TrazerCarga);
                                    }
                                }
                                else
                                {
                                    GravaLogAviso("A carga não foi consumida devido outro Módulo estar gerando nova carga ");
                                }
                                break;

                            case NOME_TIPO_CARGA_PARAMETRO:
                                if (cargaAutorizada)
                                {
                                    // Parameter loads apply the same time comparison directly and
                                    // also run whenever the local database is empty, always
                                    // starting from datahoraEnvioCarga.
                                    if (dhUltimaCargaConsumida != dhConsumo || dbLocalVazio)
                                        dsCarga = CargaParametro(datahoraEnvioCarga);
                                }
                                else
                                {
                                    GravaLogAviso("A carga não foi consumida devido outro Módulo estar gerando nova carga ");
                                }
                                break;
                        }
                    }
                    else
                    {
                        // While a load is being consumed nothing is fetched; the warning is logged
                        // only if authorization is also missing.
                        if (!cargaAutorizada)
                        {
                            GravaLogAviso("A carga não foi consumida devido outro Módulo estar gerando nova carga ");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }

            return dsCarga;
        }

        /// <summary>
        /// Reports whether imp_cad_pdv has a row for codPDV. A null result is treated as installed,
        /// while an empty result or an exception passed to TrataExcecao gives false.
        /// </summary>
        public bool PDVInstalado(string codPDV)
        {
            try
            {
                DatabaseConnection connection = Conexao();

                DatabaseCommand command = new DatabaseCommand(connection)
                {
                    CommandText = "select * from imp_cad_pdv where cod_pdv = @cod_pdv"
                };

                command.Parameters.Add("@cod_pdv", SqlDbType.VarChar);
                command.Parameters["@cod_pdv"] = codPDV;

                DataTable dsPDV = connection.GetDataTable(command.CompileCommandText());

                if (!dsPDV.IsNull())
                {
                    if (!(dsPDV.Rows.Count > 0))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
                return false;
            }
        }

        /// <summary>
        /// Marks a load as being consumed or finished on the oldest carga_pdv row (smallest
        /// datahora_insercao) for the company, PDV and type. The current row is read by PDV and
        /// type only. With consumindo true, the stored send and consumed times are written back
        /// unchanged and carga_em_consumo becomes "True"; with it false, both times become
        /// dhConsumo and the flag becomes "False".
        /// </summary>
        private void ConsumidoCarga(int idEmpresa, string codPdv, string tipoCarga,
            DateTime dhUltimaCargaConsumida, bool consumindo, DateTime dhConsumo)
        {
            try
            {
                DatabaseConnection connection = Conexao();

                DatabaseCommand consulta = new DatabaseCommand(connection)
                {
                    CommandText = " select datahora_envio_carga,"
                                  + "datahora_carga_consumida, "
                                  + "carga_em_consumo "
                                  + "from carga_pdv where cod_pdv = @cod_pdv and tipo = @tipo"
                };

                consulta.Parameters.Add("@cod_pdv", SqlDbType.VarChar);
                consulta.Parameters["@cod_pdv"] = codPdv;
                consulta.Parameters.Add("@tipo", SqlDbType.VarChar);
                consulta.Parameters["@tipo"] = tipoCarga;

                DataSet consultaDhCarga = connection.GetDataSet(consulta.CompileCommandText());
                if (consultaDhCarga != null && consultaDhCarga.Tables.Count > 0 && consultaDhCarga.Tables[0].Rows.Count > 0)
                {
                    DateTime datahoraEnvioCarga = consultaDhCarga.Tables[0].Rows[0]["datahora_envio_carga"].ConvertTo<DateTime>();
                    // Dates go into the statement as text: DateTime.ToString with '/' replaced by
                    // '.' and wrapped by ToQuoted, so the text follows the current culture's date
                    // format.
                    string datahoraEnvioCargaConsumida = consumindo ?
                        consultaDhCarga.Tables[0].Rows[0]["datahora_envio_carga"].ConvertTo<DateTime>().ToString().Replace("/", ".").ToQuoted()
                        : dhConsumo.ToString().Replace("/", ".").ToQuoted();

                    string datahoraCargaConsumida = consumindo ?
                        consultaDhCarga.Tables[0].Rows[0]["datahora_carga_consumida"].ConvertTo<DateTime>().ToString().Replace("/", ".").ToQuoted()
                       : datahoraEnvioCargaConsumida;

                    // The update runs when consumindo is set, or when finishing a load that is
                    // marked in consumption and whose stored send time equals
                    // dhUltimaCargaConsumida; otherwise the row is left as it is.
                    if ((consultaDhCarga.Tables[0].Rows[0]["carga_em_consumo"].ConvertTo<bool>() &&
                        dhUltimaCargaConsumida == datahoraEnvioCarga) || consumindo)
                    {
                        // The subquery inlines company, PDV and type, doubling single quotes in
                        // the text values, while the outer filter uses the bound parameters.
                        string queryEnvio = "update carga_pdv set carga_em_consumo = '" +
                                            consumindo.ToString() + "',datahora_envio_carga = " + datahoraEnvioCargaConsumida
                                            + ", datahora_carga_consumida = " +
                                            datahoraCargaConsumida +
                                            " where id_empresa = @id_empresa and cod_pdv = @cod_pdv and tipo = @tipo "+ 
                                            " and datahora_insercao = (select min(datahora_insercao) from carga_pdv where id_empresa = " + idEmpresa.ToString() + " and cod_pdv = '" + codPdv?.Replace("'", "''") + "' and tipo = '" + tipoCarga?.Replace("'", "''") + "' " + 
                                            " ) " ;
                        DatabaseCommand command = new DatabaseCommand(connection)
                        {
                            CommandText = queryEnvio
                        };

                        command.Parameters.Add("@id_empresa", SqlDbType.Int);
                        command.Parameters["@id_empresa"] = idEmpresa;
                        command.Parameters.Add("@cod_pdv", SqlDbType.VarChar);
                        command.Parameters["@cod_pdv"] = codPdv;
                        command.Parameters.Add("@tipo", SqlDbType.VarChar);
                        command.Parameters["@tipo"] = tipoCarga;
                        command.ExecuteNonQuery(command.CompileCommandText());
                    }
                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }
        }
        /// <summary>
        /// Returns the SQL commands for the load due for this PDV and type. dhUltimaCarga is set to
        /// the load's send time as short date-time text and stays null when carga_pdv has no row.
        /// Exceptions go to TrataExcecao and leave the list built so far, which is empty if
        /// VerificaDados was not reached.
        /// </summary>
        public List<string> ObtemCarga(int idEmpresa, string codPDV, string tipoCarga, bool dbLocalVazio, out string dhUltimaCarga)
        {
            List<string> sqls = new List<string>();
            dhUltimaCarga = null;
            try
            {
                DateTime? dh;
                dh = null;
                DataSet dsCarga = CarregarCarga(idEmpresa, codPDV, tipoCarga, dbLocalVazio, out dh);
                if (dh.HasValue)
                {
                    dhUltimaCarga = dh.ConvertTo<DateTime>().ToShortDateTimeString();
                }
                if (tipoCarga == NOME_TIPO_CARGA_PRODUTO)
                {
                    if (dh.HasValue)
                    {
                        try
                        {
                            // Each product table counts as zero when the DataSet lacks it, so a
                            // load containing only some of these tables still reports its counts.
                            var cadgenero = dsCarga.Tables.Contains("cad_genero") ? dsCarga.Tables["cad_genero"].Rows.Count : 0;
                            var cadgrupo = dsCarga.Tables.Contains("cad_grupo") ? dsCarga.Tables["cad_grupo"].Rows.Count : 0;
                            var cadsubgrupo = dsCarga.Tables.Contains("cad_subgrupo") ? dsCarga.Tables["cad_subgrupo"].Rows.Count : 0;
                            var cadproduto = dsCarga.Tables.Contains("cad_produto") ? dsCarga.Tables["cad_produto"].Rows.Count : 0;
                            var cadprodutotrib = dsCarga.Tables.Contains("cad_produto_tributacao") ? dsCarga.Tables["cad_produto_tributacao"].Rows.Count : 0;
                            var cadprodutocodbarra = dsCarga.Tables.Contains("cad_produto_codbarra") ? dsCarga.Tables["cad_produto_codbarra"].Rows.Count : 0;
                            var cadprodutoembalagem = dsCarga.Tables.Contains("cad_produto_embalagem") ? dsCarga.Tables["cad_produto_embalagem"].Rows.Count : 0;
                            var cadprodutoaux = dsCarga.Tables.Contains("cad_produto_auxiliar") ? dsCarga.Tables["cad_produto_auxiliar"].Rows.Count : 0;
                            // When all eight counts are zero, nothing is written or confirmed.
                            // Otherwise a summary goes to carga_<tipo>.txt and receipt is
                            // confirmed using the _idEmpresa and _codPdv fields rather than the
                            // arguments.
                            if (cadgenero == 0 && cadgrupo == 0 && cadsubgrupo == 0 && cadproduto == 0 && cadprodutotrib == 0 && cadprodutocodbarra == 0 && cadprodutoembalagem == 0 && cadprodutoaux == 0)

                            {

                            }
                            else
                            {

                                string resCarga = "Tipo Carga = " + tipoCarga + Environment.NewLine +
                                @"Data-Hora Carga Desde = " + dh.ConvertTo<DateTime>().ToShortDateTimeString() + Environment.NewLine +
                                @"Data Hora Carga Recebida (NP) = " + DateTime.Now.ToShortDateTimeString() + Environment.NewLine +
                                @"cad_genero = " + cadgenero + Environment.NewLine +
                                @"cad_grupo = " + cadgrupo + Environment.NewLine +
                                @"cad_produto = " + cadproduto + Environment.NewLine +
                                @"cad_produto_tributacao = " + cadprodutotrib + Environment.NewLine +
                                @"cad_produto_codbarra = " + cadprodutocodbarra + Environment.NewLine +
                                @"cad_produto_embalagem = " + cadprodutoembalagem + Environment.NewLine +
                                @"cad_produto_auxiliar = " + cadprodutoaux;

                                FileHelper.Write(@"carga_" + tipoCarga.ToLower() + ".txt", resCarga, false, true, true);

                                DateTime dataRegistro = dhUltimaCarga.ConvertTo<DateTime>();

                                //Atualiza a tabela do frontwin carga_pdv com o registro da carga recebida pelo pdv
                                ConfirmarRecebimentoCarga(_idEmpresa, _codPdv, tipoCarga, dataRegistro, true, DateTime.Now);
                            }
                        }
                        catch (Exception) { }
                    }
                }
                else
                {
                    // For data and parameter loads, receipt is confirmed when any table in the
                    // load has at least one row.
                    if (dh.HasValue && dsCarga.Tables.Count > 0)
                    {
                        if (!dsCarga.Tables[0].IsNull())
                        {
                            bool isValid = false;
                            for (int i = 0; i < dsCarga.Tables.Count; i++)
                            {
                                if (dsCarga.Tables[i].Rows.Count > 0)
                                    isValid = true;
                            }

                            if (isValid)
                            {
                                DateTime dataRegistro = dhUltimaCarga.ConvertTo<DateTime>();
                                //Atualiza a tabela do frontwin carga_pdv com o registro da carga recebida pelo pdv
                                ConfirmarRecebimentoCarga(_idEmpresa, _codPdv, tipoCarga, dataRegistro, true, DateTime.Now);
                            }
                        }
                    }
                }
                if (dh.HasValue)
                {
                    // VerificaDados receives the product flag to decide whether empty tables still
                    // produce deletes, and it also confirms receipt itself when it returns
                    // commands.
                    sqls = VerificaDados(dsCarga, tipoCarga == NOME_TIPO_CARGA_PRODUTO, dhUltimaCarga, tipoCarga);

                    try
                    {
                        if (sqls != null && sqls.Count > 0)
                        {
                            StringBuilder builder = new StringBuilder();

                            for (int i = 0; i < sqls.Count; i++)
                            {
                                builder.Append(sqls[i]);
                                builder.Append(Environment.NewLine);
                            }

                            string logList = builder.ToString();
                            // The commands are logged one per line to lista_<tipo>.txt; a failure
                            // while logging is ignored and does not affect the returned list.
                            FileHelper.Write(@"lista_" + tipoCarga + ".txt", logList, false, true, true);
                        }
                    }
                    catch (Exception) { }

                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }

            return sqls;
        }

        /// <summary>
        /// Builds the delete and insert commands for a load. It walks dsCargaCompleto by index and
        /// reads the table at the same index in ds, so ds must hold at least as many tables, in the
        /// same order. _listaTemp and _tabelas are replaced on each call, and _listaTemp is cleared
        /// once MontaSQL has turned it into the returned list.
        /// </summary>
        private List<string> VerificaDados(DataSet ds, bool tipoProduto, string dtCarga, string tipoCarga)
        {
            List<string> queryRetornada = new List<string>();
            _listaTemp = new Dictionary<string, List<TipoComando>>();
            _tabelas = new List<string>();
            try
            {
                if (!ds.IsNull() && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < dsCargaCompleto.Tables.Count; i++)
                    {
                        //verifica se a tabela tem algum registro para ser inserido
                        if (ds.Tables[i] != null && dsCargaCompleto.Tables[i].Rows.Count > 0)
                        {
                            // Gera sql com os dados para serem inseridos na base de dados
                            string tableName = ds.Tables[i].TableName.ToLower();
                            _tabelas.Add(tableName);
                            // The key list always starts with id_empresa and then adds the table's
                            // own key columns not already present. A key of (id_empresa,
                            // cod_produto) gives [id_empresa, cod_produto]; a key of cod_pdv gives
                            // [id_empresa, cod_pdv].
                            List<string> primaryKey = new List<string>() { "id_empresa" };
                            
                            //salva nome das chaves que serão usadas na criação dos comandos
                            for (int j = 0; j < ds.Tables[i].PrimaryKey.Count(); j++)
                            {
                                if (!primaryKey.Exists(f => f.Equals(ds.Tables[i].PrimaryKey[j].ColumnName.ToString().Trim())))
                                    primaryKey.Add(ds.Tables[i].PrimaryKey[j].ColumnName);
                            }
                                                        
                            //carrega Comandos de deleção
                            List<TipoComando> sqlDelete = new List<TipoComando>();
                            // ComandoDelete fills sqlDelete and returns the table whose rows are
                            // later passed to SqlCadGenerico for inserts; the delete list is
                            // queued before the insert check.
                            DataTable tabela = ComandoDelete(dsCargaCompleto.Tables[i], ds.Tables[i], ref sqlDelete);
                            //verifica se a tabela está como registro deletado
                            VericarTipoTabela(dsCargaCompleto, sqlDelete, i, tableName);
                            // Inserts are generated only once per table name, tracked by the
                            // "_insert_" plus lower-case name key in _listaTemp.
                            if (!_listaTemp.ContainsKey("_insert_" + ds.Tables[i].TableName.ToLower()))
                            {
                                //Carregar Comandos de inserção
                                SqlCadGenerico(tabela, primaryKey);
                            }
                        }
                        else
                        {
                            // When the full load has no rows for a table, product loads still
                            // generate its deletes, while other loads do so only for
                            // cad_administradora.
                            if (tipoProduto)
                            {
                                // Gera Sql da lista de deleção dos dados
                                string tableName = ds.Tables[i].TableName.ToLower();
                                List<TipoComando> sqlDelete = new List<TipoComando>();
                                
                                //gera codigo em sql para deletar registro
                                ComandoDelete(dsCargaCompleto.Tables[i], ds.Tables[i], ref sqlDelete);
                                //verifica se a tabela está como registro deletado
                                VericarTipoTabela(dsCargaCompleto, sqlDelete, i, tableName);
                            }
                            else
                            {
                                if (ds.Tables[i].TableName.ToLower() == "cad_administradora")
                                {
                                    string tableName = "cad_administradora";
                                    List<TipoComando> sqlDelete = new List<TipoComando>();
                                    //gera codigo em sql para deletar registro
                                    ComandoDelete(dsCargaCompleto.Tables[i], ds.Tables[i], ref sqlDelete);
                                    //verifica se a tabela está como registro deletado
                                    VericarTipoTabela(dsCargaCompleto, sqlDelete, i, tableName);
                                }
                            }
                        }
                    }

                    //se ouver dados na lista temp carrega o comando em delete e insert para as tabelas que foram selecionadas
                    if (_listaTemp.Count > 0)
                    {
                        // MontaSQL turns the queued delete and insert lists into the final command
                        // strings.
                        queryRetornada = MontaSQL(_listaTemp);
                        _listaTemp.Clear();
                    }

                    // Atualiza a tabela do frontwin carga_pdv com o registro da  carga recebida pelo pdv
                    if (queryRetornada.Count > 0)
                    {
                        // Receipt is confirmed only when at least one command was produced, using
                        // the load time passed in as text.
                        DateTime dataRegistro = dtCarga.ConvertTo<DateTime>();
                        ConfirmarRecebimentoCarga(_idEmpresa, _codPdv, tipoCarga, dataRegistro, true, DateTime.Now);
                    }
                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex);
            }
            return queryRetornada;
        }

        /// <summary>
        /// Queues a table's delete commands under "_delete_" plus its lower-case name, taking the
        /// name from ds at index i. Empty lists are not queued, and if the key already exists the
        /// new list is dropped, so the first list registered for a table wins. Errors are logged
        /// with the method name through TrataExcecao.
        /// </summary>
        private void VericarTipoTabela(DataSet ds, List<TipoComando> sqlDelete, int i, string tableName)
        {
            try
            {
                if (sqlDelete.Count > 0)
                {
                    if (!_listaTemp.ContainsKey("_delete_" + ds.Tables[i].TableName.ToLower()))
                    {
                        _listaTemp.Add("_delete_" + ds.Tables[i].TableName.ToLower(), sqlDelete);
                    }
                }
            }
            catch (Exception ex)
            {
                TrataExcecao(ex, "Erro no método: VericarTipoTabela", true);
            }
        }
    }
}
