/*
 * Turns DataTable rows into Firebird SQL script text and groups it into batches. SqlCadGenerico
 * uses SqlInsert and the select and update builders to get one statement per row. The Formata*
 * methods cut these lists into chunks of TipoComando, each holding either "if not exists then
 * insert else update" blocks or plain statements ended by "; ". Results are returned or stored in
 * _listaTemp under "_insert_" plus the lowercase table name. MontaComandoSQL, MontaComandoSQLDel
 * and ComadoSQL then wrap command groups in "set term ^; execute block as begin … end^" scripts.
 * The chunking methods empty the lists they are given, so callers copy any list they still need.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using PDV.BL;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        /// <summary>
        /// Flattens the pairs into one list per TipoComando and wraps each list in its own execute
        /// block, giving one script string per TipoComando in input order. On an exception it
        /// reports through TrataExcecao and returns the scripts built so far.
        /// </summary>
        private IEnumerable<string> ComadoSQL(List<KeyValuePair<string, List<TipoComando>>> lista)
        {
            List<string> cmd = new List<string>();

            try
            {
                List<List<string>> listas = RetornaListas(lista);

                foreach(List<string> comandos in listas)
                {
                    // For commands ["A","B"] the block starts as "set term ^;\nexecute block as
                    // begin\nA\nB", and the closing "end^" plus the restoring "set term ;^" are
                    // added after it.
                    string comando = comandos.Aggregate("set term ^;\nexecute block as begin", (current, linha) => current + "\n" + linha);
                    comando += "\nend^\nset term ;^ ";
                    cmd.AddRange(new List<string> { comando });
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e, "Erro no método: ComadoSQL", true);
            }

            return cmd;
        }

        /// <summary>
        /// Builds execute-block scripts for one table name by pairing its delete command groups
        /// with its insert command groups. It works only on entries whose key is exactly "_delete_"
        /// + nome or "_insert_" + nome, and returns an empty list if neither exists.
        /// </summary>
        private List<string> MontaComandoSQL(Dictionary<string, List<TipoComando>> temp, string nome)
        { 
            bool concatena = false;
            List<string> listamontada = new List<string>();

            try
            {
                var listaDel = temp.FindAll(i => i.Key.Equals("_delete_" + nome)).ToList();
                var listaInsert = temp.FindAll(i => i.Key.Equals("_insert_" + nome)).ToList();

                // SeparaListaComandos puts the deletes at index 0 and the inserts at index 1, so
                // below listas[0] means deletes and listas[1] means inserts.
                List<List<List<string>>> listas = SeparaListaComandos(listaInsert, listaDel);

                // listas always has two entries here, so this checks only that at least one of the
                // two groups is non-empty.
                if (listas.Count > 0 && (listas[0].Count > 0 || listas[1].Count > 0))
                {
                    // Uses the larger of the two counts, e.g. 3 delete groups and 1 insert group
                    // give 3.
                    int qtdRegistros = listas[0].Count > listas[1].Count ? listas[0].Count : listas[1].Count;

                    // Taken when deletes outnumber inserts. Otherwise the else branch pairs each
                    // group by index.
                    if (listas[1].Count < qtdRegistros)
                    {
                        for (int r = 0; r < qtdRegistros; r++)
                        {
                            string comando = "";
                            // Emits the surplus delete groups as standalone scripts, removing one
                            // from the front each pass until both counts match. Each removal also
                            // lowers qtdRegistros, which shortens the outer loop.
                            while (listas[0].Count > listas[1].Count)
                            {
                                // A group whose first line already contains "set term" already
                                // carries its own wrapper, so no header is written and concatena
                                // stops the closing footer from being added.
                                if (listas[0].Count > 0 && listas[0][0].Count > 0 && listas[0][0][0].Contains("set term"))
                                {
                                    comando = "";
                                    concatena = true;
                                }
                                else
                                    comando = "set term ^;\nexecute block as begin\n";

                                if (listas[0].Count > 0 && listas[0][0].Count > 0 && listas[0][0][0].Contains("set term"))
                                {
                                    comando = "";
                                    concatena = true;
                                }
                                else
                                    comando = "set term ^;\nexecute block as begin\n";

                                // Reads the group at position r while the removal below takes the
                                // front group. The guard skips the text when fewer than r + 1
                                // delete groups remain.
                                if (listas[0].Count > r)
                                {
                                    comando += listas[0][r].FindAll(x => !x.Equals("")).Join("\n");
                                    comando += "\n";
                                }

                                if (listas[0].Count > listas[1].Count)
                                {
                                    listas[0].RemoveAt(0);
                                    qtdRegistros--;
                                    comando += concatena ? "" : "\nend^\nset term ;^ ";
                                    concatena = false;
                                    listamontada.Add(comando);
                                }
                            }

                            // Once the counts match, builds the script for position r from the
                            // delete group and, when present, the insert group at the same
                            // position.
                            if (listas[0].Count > 0 && listas[0][0].Count > 0 && listas[0][0][0].Contains("set term"))
                            {
                                comando = "";
                                concatena = true;
                            }
                            else
                                comando = "set term ^;\nexecute block as begin\n";

                            if (listas[0].Count > r)
                            {
                                comando += listas[0][r].FindAll(x => !x.Equals("")).Join("\n");
                                comando += "\n";
                            }
                            // The insert group is appended only while the two counts are equal,
                            // placing it after its delete group inside the same block.
                            if (listas[1].Count > r && (listas[0].Count == listas[1].Count))
                                comando += "\n" + listas[1][r].FindAll(x => !x.Equals("")).Join("\n");

                            comando += concatena ? "" : "\nend^\nset term ;^ ";
                            concatena = false;
                            listamontada.Add(comando);
                        }                        
                    }
                    else
                    {
                        // Example: 1 delete group and 2 insert groups give two scripts. The first
                        // holds delete 0 then insert 0; the second has no delete text and holds
                        // only insert 1.
                        for (int i = 0; i < qtdRegistros; i++)
                        {
                            string cm = "";
                            if (listas[0].Count > i && listas[0][i].Count > 0 && listas[0][i][0].Contains("set term"))
                            {
                                cm = "";
                                concatena = true;
                            }
                            else
                                cm = "set term ^;\nexecute block as begin\n";

                            if (listas[0].Count > i)
                            {
                                cm += listas[0][i].FindAll(x => !x.Equals("")).Join("\n");
                                cm += "\n";
                            }
                            if (listas[1].Count > i)
                                cm += "\n" + listas[1][i].FindAll(x => !x.Equals("")).Join("\n");

                            cm += concatena ? "" : "\nend^\nset term ;^ ";
                            concatena = false;
                            listamontada.Add(cm);
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                TrataExcecao(e, "Erro no método: MontaComandoSQL", true);
            }

            return listamontada;
        }

        /// <summary>
        /// Builds one script for each of up to ten sources, using from each only the first delete
        /// command group (index [0][0]). The first three arguments are dereferenced without a null
        /// check; the other seven may be null and are then skipped. Scripts are added in argument
        /// order.
        /// </summary>
        private List<string> MontaComandoSQLDel(
            List<List<List<string>>> cmd1,
            List<List<List<string>>> cmd2,
            List<List<List<string>>> cmd3,
            List<List<List<string>>> cmd4,
            List<List<List<string>>> cmd5,
            List<List<List<string>>> cmd6,
            List<List<List<string>>> cmd7,
            List<List<List<string>>> cmd8,
            List<List<List<string>>> cmd9,
            List<List<List<string>>> cmd10)
        {
            List<string> cmd = new List<string>();

            try
            {
                string sqlCmd = "";
                string sqlDelet = "";
                string sqlDelet2 = "";
                string sqlDelet3 = "";
                string sqlDelet4 = "";
                string sqlDelet5 = "";
                string sqlDelet6 = "";
                string sqlDelet7 = "";
                string sqlDelet8 = "";
                string sqlDelet9 = "";
                string sqlDelet10 = "";

                // Empty strings are dropped before joining, so a group made only of empty lines
                // yields "" and produces no script below.
                sqlDelet = cmd1[0].Count > 0 ? cmd1[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet2 = cmd2[0].Count > 0 ? cmd2[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet3 = cmd3[0].Count > 0 ? cmd3[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet4 = cmd4.IsNull() ? "" : cmd4[0].Count > 0 ? cmd4[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet5 = cmd5.IsNull() ? "" : cmd5[0].Count > 0 ? cmd5[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet6 = cmd6.IsNull() ? "" : cmd6[0].Count > 0 ? cmd6[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet7 = cmd7.IsNull() ? "" : cmd7[0].Count > 0 ? cmd7[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet8 = cmd8.IsNull() ? "" : cmd8[0].Count > 0 ? cmd8[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet9 = cmd9.IsNull() ? "" : cmd9[0].Count > 0 ? cmd9[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                sqlDelet10 = cmd10.IsNull() ? "" : cmd10[0].Count > 0 ? cmd10[0][0].FindAll(x => !x.Equals("")).Join("\n") : "";
                
                // Text that already holds "set term" is appended to whatever sqlCmd holds from
                // earlier sources and added as-is. Other text replaces sqlCmd with a freshly
                // wrapped block.
                if (sqlDelet.IsNotNullOrEmpty())
                {
                    if (sqlDelet.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet;
                    else
                    {
                        // Reassigning sqlCmd here discards any text carried from earlier sources,
                        // so each wrapped block is added on its own.
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet2.IsNotNullOrEmpty())
                {
                    if (sqlDelet2.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet2;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet2;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet3.IsNotNullOrEmpty())
                {
                    if (sqlDelet3.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet3;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet3;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet4.IsNotNullOrEmpty())
                {
                    if (sqlDelet4.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet4;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet4;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet5.IsNotNullOrEmpty())
                {
                    if (sqlDelet5.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet5;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet5;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet6.IsNotNullOrEmpty())
                {
                    if (sqlDelet6.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet6;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet6;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet7.IsNotNullOrEmpty())
                {
                    if (sqlDelet7.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet7;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet7;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet8.IsNotNullOrEmpty())
                {
                    if (sqlDelet8.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet8;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet8;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet9.IsNotNullOrEmpty())
                {
                    if (sqlDelet9.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet9;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet9;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }

                if (sqlDelet10.IsNotNullOrEmpty())
                {
                    if (sqlDelet10.Contains("set term"))
                        sqlCmd += "\n" + sqlDelet10;
                    else
                    {
                        sqlCmd = "set term ^;\nexecute block as begin\n";
                        sqlCmd += sqlDelet10;
                        sqlCmd += "\n end^\nset term;^ ";
                    }
                    cmd.Add(sqlCmd);
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e, "Erro no método: MontaComandoSqlProduto", true);
            }

            return cmd;
        }

        /// <summary>
        /// Puts the delete groups first and the insert groups second. MontaComandoSQL depends on
        /// this order when it reads listas[0] and listas[1].
        /// </summary>
        private List<List<List<string>>> SeparaListaComandos(List<KeyValuePair<string, List<TipoComando>>> listaInsert, List<KeyValuePair<string, List<TipoComando>>> listaDel)
        {
            return new List<List<List<string>>>
            {
                RetornaListas(listaDel),
                RetornaListas(listaInsert)
            };
        }

        /// <summary>
        /// Gives one inner list per TipoComando, taken from its Comandos and kept in pair order
        /// then item order. It returns an empty list for empty input and a partial list if an
        /// exception is handled.
        /// </summary>
        private List<List<string>> RetornaListas(List<KeyValuePair<string, List<TipoComando>>> listaInsert)
        {
            List<List<string>> comandos = new List<List<string>>();

            try
            {
                if (listaInsert.Count > 0)
                {
                    foreach (KeyValuePair<string, List<TipoComando>> key in listaInsert)
                    {
                        comandos.AddRange(key.Value.Select(t => t.Comandos));
                    }
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e, "Erro no método: RetornaListas", true);
            }

            return comandos;
        }
        /// <summary>
        /// Produces the upsert command batches for one table. When the table has more than 1000
        /// rows, or the key is composite, it splits rows into insert-only and update-only
        /// statements; otherwise it builds combined "if not exists" blocks. Some results go
        /// straight into _listaTemp rather than into the returned list. Any exception returns null
        /// without being reported.
        /// </summary>
        private List<TipoComando> SqlCadGenerico(DataTable tabela, List<string> remover)
        {
            DatabaseConnection dbConnection;
            DatabaseCommand dbCommand;
            List<string> sqlUpd;
            DataTable tabelainsert;
            DataTable tabelaupdate;
            List<List<string>> resultSelu;
            List<List<string>> resultIns;
            List<TipoComando> comando;
            List<string> sqlinsert;
            List<string> result;
            List<string> sqlSelect;

            try
            {
                // The connection and command are only used to render parameterized statements into
                // plain SQL text through the helper builders.
                dbConnection = new DatabaseConnection("firebird", "C:\\", "localhost");
                dbCommand = new DatabaseCommand(dbConnection);
                tabelainsert = new DataTable();
                tabelaupdate = new DataTable();
                resultSelu = new List<List<string>>();
                resultIns = new List<List<string>>();
                comando = new List<TipoComando>();
                result = new List<string>();
                // The table "cad_forma_cond_pgto" always takes the combined path, whatever its
                // size or key.
                if ((tabela.Rows.Count > 1000 || PrimaryKeyComposto) && tabela.TableName.ToLower() != "cad_forma_cond_pgto")
                {
                    // Copy followed by Clear leaves two empty tables with the same schema, which
                    // ImportRow then fills.
                    tabelainsert = tabela.Copy();
                    tabelaupdate = tabela.Copy();
                    tabelaupdate.Clear();
                    tabelainsert.Clear();
                    for (int i = 0; i < tabela.Rows.Count; i++)
                    {
                        // Row i is matched to listIdsCarga[i] by position, so that list must hold
                        // at least as many entries as the table has rows. A row goes to the insert
                        // table only if its id is in listidsInsert.
                        string id = listidsInsert.Contains(listIdsCarga[i].ToString()) ? listIdsCarga[i] : "";

                        if (id != "")
                            tabelainsert.ImportRow(tabela.Rows[i]);
                        else
                            tabelaupdate.ImportRow(tabela.Rows[i]);
                    }

                    // The select text built here is replaced through the out parameter of
                    // SqlUpdateCarga below.
                    SqlSelect(tabela, remover, dbCommand, out sqlSelect);
                    sqlinsert = SqlInsert(tabelainsert, dbCommand);
                    result = new List<string>();
                    result = SqlUpdateCarga(tabelaupdate, remover, dbCommand, out sqlSelect);

                    // The copies are needed because FormatalistaSeparado empties result and
                    // sqlinsert in place, while FormataComandoSeparado still needs the same
                    // statements.
                    List<string> tempSqlUpd = new List<string>();
                    result.ForEach(x => tempSqlUpd.Add(x));
                    List<string> tempSqlInsert = new List<string>();
                    sqlinsert.ForEach(x => tempSqlInsert.Add(x));

                    resultSelu = new List<List<string>> { tempSqlUpd, tempSqlInsert };
                    resultIns = new List<List<string>> { result, sqlinsert };
                    // The chunked updates and inserts are stored under "_insert_" plus the
                    // lowercase table name, and the returned batches come from the copies.
                    _listaTemp.Add("_insert_" + tabela.TableName.ToLower(), FormatalistaSeparado(ref resultIns));
                    comando = FormataComandoSeparado(resultSelu);
                }
                else
                {
                    SqlSelect(tabela, remover, dbCommand, out sqlSelect);
                    sqlinsert = SqlInsert(tabela, dbCommand);
                    sqlUpd = new List<string>();
                    // May replace sqlSelect and store batches in _listaTemp. sqlUpd is filled only
                    // when the table has fewer than two rows.
                    ComandoSQLUpdate(tabela, remover, dbCommand, ref sqlSelect, sqlinsert, out sqlUpd);

                    resultSelu = new List<List<string>> { sqlSelect, sqlinsert, sqlUpd };
                    // FormataComando reads select, insert and update by the same index, so all
                    // three lists must be at least as long as the select list. Otherwise GetRange
                    // throws and the catch above returns null.
                    comando = FormataComando(ref resultSelu);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return comando;
        }

        /// <summary>
        /// Builds update statements and combines them with the given inserts into "if not exists"
        /// blocks stored in _listaTemp. sqlSelect is replaced with the select text produced by
        /// SqlUpdateCarga.
        /// </summary>
        private void ComandoSQLUpdate(DataTable tabela, List<string> remover, DatabaseCommand dbCommand, ref List<string> sqlSelect, List<string> sqlinsert, out List<string> sqlUpd)
        {
            sqlUpd = new List<string>();
            List<string> tabelaupdate = new List<string>();

            // With zero or one row only the first select, insert and update are combined. The
            // updates are also handed back through sqlUpd so the caller can build its own batches.
            if (tabela.Rows.Count < 2)
            {
                tabelaupdate = SqlUpdateCarga(tabela, remover, dbCommand, out sqlSelect);

                if (!sqlinsert.IsNullOrEmpty() && !tabelaupdate.IsNullOrEmpty())
                {
                    string cmd = "";
                    cmd += "if(not exists({0})) then \n\t {1};\n else \n\t {2}; ".FormatString(sqlSelect[0], sqlinsert[0], tabelaupdate[0]);
                    TipoComando tp = new TipoComando { Tipo = tabela.TableName.ToLower(), Comandos = new List<string> { cmd } };

                    _listaTemp.Add("_insert_" + tabela.TableName.ToLower(), new List<TipoComando> { tp });
                }

                sqlUpd = tabelaupdate.ToList();
            }
            else
            {
                // Formatalista removes items from the very lists in resultado, so after this call
                // the caller's sqlSelect and sqlinsert are emptied and sqlUpd stays empty.
                List<string> strUpdate = SqlUpdateCarga(tabela, remover, dbCommand, out sqlSelect);
                List<List<string>> resultado = new List<List<string>> { sqlSelect, strUpdate, sqlinsert };
                _listaTemp.Add("_insert_" + tabela.TableName.ToLower(), Formatalista(ref resultado));
            }
        }

        /// <summary>
        /// Cuts the select, insert and update lists into chunks of linhasComando items and turns
        /// each chunk into one TipoComando of upsert blocks. All three lists are emptied in place
        /// through the shared references.
        /// </summary>
        private List<TipoComando> FormataComando(ref List<List<string>> listas)
        {
            List<TipoComando> comandos = new List<TipoComando>();
            // Must be positive: a chunk size of zero removes nothing, and the loop would never
            // end.
            int qtdeLinhasPasso = linhasComando;

            while (listas[0].Count > 0)
            {
                int qtdListaTemp = listas[0].Count;

                List<string> t1;
                List<string> t2;
                List<string> tempSqlIns;

                // Example: 25 selects with a step of 10 give chunks of 10, 10 and 5, so three
                // TipoComando entries.
                if (qtdListaTemp > qtdeLinhasPasso)
                {
                    t1 = listas[0].GetRange(0, qtdeLinhasPasso);
                    listas[0].RemoveRange(0, qtdeLinhasPasso);
                    t2 = listas[1].GetRange(0, qtdeLinhasPasso);
                    listas[1].RemoveRange(0, qtdeLinhasPasso);
                    tempSqlIns = listas[2].GetRange(0, qtdeLinhasPasso);
                    listas[2].RemoveRange(0, qtdeLinhasPasso);
                }
                else
                {
                    t1 = listas[0].GetRange(0, qtdListaTemp);
                    listas[0].RemoveRange(0, qtdListaTemp);
                    t2 = listas[1].GetRange(0, qtdListaTemp);
                    listas[1].RemoveRange(0, qtdListaTemp);
                    tempSqlIns = listas[2].GetRange(0, qtdListaTemp);
                    listas[2].RemoveRange(0, qtdListaTemp);
                }

                // t2 is the insert chunk, tempSqlIns the update chunk and t1 the select chunk,
                // matching GeraSqlUpdate's (insert, update, select) parameters.
                comandos.Add(new TipoComando { Tipo = "insert", Comandos = { GeraSqlUpdate(t2, tempSqlIns, t1) } });
            }

            return comandos;
        }

        /// <summary>
        /// Turns the update list (index 0) and then the insert list (index 1) into chunks of
        /// linhasComando plain statements. All update batches come before any insert batch. Both
        /// lists are emptied in place even though they are not passed by ref.
        /// </summary>
        private List<TipoComando> FormataComandoSeparado(List<List<string>> listas)
        {
            List<TipoComando> comandos = new List<TipoComando>();
            int qtdeLinhasPasso = linhasComando;

            while (listas[0].Count > 0)
            {
                int qtdListaTemp = listas[0].Count;

                List<string> t1;

                if (qtdListaTemp > qtdeLinhasPasso)
                {
                    t1 = listas[0].GetRange(0, qtdeLinhasPasso);
                    listas[0].RemoveRange(0, qtdeLinhasPasso);
                }
                else
                {
                    t1 = listas[0].GetRange(0, qtdListaTemp);
                    listas[0].RemoveRange(0, qtdListaTemp);
                }

                comandos.Add(new TipoComando { Tipo = "insert", Comandos = { GeraSqlUpIn(t1) } });
            }

            // Same chunking for the insert list. Each batch holds only one kind of statement.
            while (listas[1].Count > 0)
            {
                int qtdListaTemp = listas[1].Count;

                List<string> t1;

                if (qtdListaTemp > qtdeLinhasPasso)
                {
                    t1 = listas[1].GetRange(0, qtdeLinhasPasso);
                    listas[1].RemoveRange(0, qtdeLinhasPasso);
                }
                else
                {
                    t1 = listas[1].GetRange(0, qtdListaTemp);
                    listas[1].RemoveRange(0, qtdListaTemp);
                }

                comandos.Add(new TipoComando { Tipo = "insert", Comandos = { GeraSqlUpIn(t1) } });
            }

            return comandos;
        }

        /// <summary>
        /// Same upsert chunking as FormataComando but with a fixed size of 20. Here index 0 is
        /// select, 1 is update and 2 is insert, and lists 1 and 2 must be at least as long as list
        /// 0.
        /// </summary>
        private List<TipoComando> Formatalista(ref List<List<string>> listas)
        {
            List<TipoComando> comandos = new List<TipoComando>();

            while (listas[0].Count > 0)
            {
                int qtdListaTemp = listas[0].Count;

                List<string> t1;
                List<string> t2;
                List<string> tempSqlIns;

                if (qtdListaTemp > 20)
                {
                    t1 = listas[0].GetRange(0, 20);
                    listas[0].RemoveRange(0, 20);
                    t2 = listas[1].GetRange(0, 20);
                    listas[1].RemoveRange(0, 20);
                    tempSqlIns = listas[2].GetRange(0, 20);
                    listas[2].RemoveRange(0, 20);
                }
                else
                {
                    t1 = listas[0].GetRange(0, qtdListaTemp);
                    listas[0].RemoveRange(0, qtdListaTemp);
                    t2 = listas[1].GetRange(0, qtdListaTemp);
                    listas[1].RemoveRange(0, qtdListaTemp);
                    tempSqlIns = listas[2].GetRange(0, qtdListaTemp);
                    listas[2].RemoveRange(0, qtdListaTemp);
                }

                // tempSqlIns (insert), t2 (update) and t1 (select) line up with GeraSqlUpdate's
                // parameter order for this list layout.
                comandos.Add(new TipoComando { Tipo = "insert", Comandos = new List<string> { GeraSqlUpdate(tempSqlIns, t2, t1) } });
            }

            return comandos;
        }

        /// <summary>
        /// Like FormataComandoSeparado but with a fixed chunk size of 20. E.g. 45 updates give
        /// batches of 20, 20 and 5 before any insert batch.
        /// </summary>
        private List<TipoComando> FormatalistaSeparado(ref List<List<string>> listas)
        {
            List<TipoComando> comandos = new List<TipoComando>();

            while (listas[0].Count > 0)
            {
                int qtdListaTemp = listas[0].Count;

                List<string> t1;

                if (qtdListaTemp > 20)
                {
                    t1 = listas[0].GetRange(0, 20);
                    listas[0].RemoveRange(0, 20);
                }
                else
                {
                    t1 = listas[0].GetRange(0, qtdListaTemp);
                    listas[0].RemoveRange(0, qtdListaTemp);
                }

                comandos.Add(new TipoComando { Tipo = "insert", Comandos = new List<string> { GeraSqlUpIn(t1) } });
            }

            while (listas[1].Count > 0)
            {
                int qtdListaTemp = listas[1].Count;

                List<string> t1;

                if (qtdListaTemp > 20)
                {
                    t1 = listas[1].GetRange(0, 20);
                    listas[1].RemoveRange(0, 20);
                }
                else
                {
                    t1 = listas[1].GetRange(0, qtdListaTemp);
                    listas[1].RemoveRange(0, qtdListaTemp);
                }

                comandos.Add(new TipoComando { Tipo = "insert", Comandos = new List<string> { GeraSqlUpIn(t1) } });
            }

            return comandos;
        }

        /// <summary>
        /// Joins every row's upsert block into one string and returns it as a one-item list, or an
        /// empty list when there are no inserts. strSelect and sqlUpdate, and the conditions when
        /// present, must have at least as many items as sqlinsert.
        /// </summary>
        private List<string> GeraSqlFirebird(List<string> sqlinsert, List<string> strSelect, List<string> sqlUpdate)
        {
            List<string> condicao = AdicionaCondicaoPromocaoItem();
            List<string> retuSql = new List<string>();

            if (sqlinsert != null && sqlinsert.Count > 0)
            {
                string ift = "if(not exists({0})) then \n \t {1};\n else \n\t {2};";
                string cmd = "";

                // With conditions, the product-existence check is placed right after the
                // not-exists test, e.g. "if(not exists(S)and exists (…)) then …".
                if (condicao.Count > 0)
                    ift = "if(not exists({0}){2}) then \n \t {1};\n else \n\t {3};";

                for (int i = 0; i < sqlinsert.Count; i++)
                {
                    if (condicao.Count > 0)
                        cmd += ift.FormatString(strSelect[i], sqlinsert[i], condicao[i], sqlUpdate[i]);
                    else
                        cmd += ift.FormatString(strSelect[i], sqlinsert[i], sqlUpdate[i]);
                }
                
                retuSql.Add(cmd);
            }

            return retuSql;
        }

        /// <summary>
        /// Returns one product-existence condition per id in idproduto, but only when _tabelas
        /// contains "promocao_item". Otherwise, or after a handled exception, it returns an empty
        /// list.
        /// </summary>
        private List<string> AdicionaCondicaoPromocaoItem()
        {
            List<string> condicao = new List<string>();

            try
            {
                // FindLast returns null when no element matches, so this is a membership test.
                if (_tabelas.FindLast(x => x.Equals("promocao_item")) != null)
                {
                    if (idproduto.Count > 0)
                        condicao.AddRange(idproduto.Select(id => "and exists (select id_produto from cad_produto where id_produto = {0})".FormatString(id)));
                }
            }
            catch (Exception e)
            {
                TrataExcecao(e, "Erro no método: AdicionaCondicaoPromocaoItem", true);
            }

            return condicao;
        }

        /// <summary>
        /// Concatenates one upsert block per update statement, reading the select and insert at the
        /// same index. Null or empty updates yield "".
        /// </summary>
        private string GeraSqlUpdate(IList<string> sqlinsert, IList<string> sqlUpdate, IList<string> strSelect)
        {
            string sqlInUp = "";

            if (sqlUpdate != null && sqlUpdate.Count > 0)
            {
                for (int i = 0; i < sqlUpdate.Count; i++)
                {
                    sqlInUp += " if(not exists({0})) then \n \t {1}; \n else \n \t {2}; ".FormatString(strSelect[i], sqlinsert[i], sqlUpdate[i]);
                }
            }

            return sqlInUp;
        }

        /// <summary>
        /// Ends each statement with "; " and concatenates them, e.g. ["A","B"] gives "A; B; ". Null
        /// or empty input gives "".
        /// </summary>
        private string GeraSqlUpIn(IList<string> sqlinsertUpdate)
        {
            string sqlInUp = "";

            if (sqlinsertUpdate != null && sqlinsertUpdate.Count > 0)
            {
                for (int i = 0; i < sqlinsertUpdate.Count; i++)
                {
                    sqlInUp += "{0}; ".FormatString(sqlinsertUpdate[i]);
                }
            }

            return sqlInUp;
        }
        /// <summary>
        /// Renders one insert statement per row, in row order, by filling the parameters of a
        /// single command and compiling its text. If an exception occurs it is reported and the
        /// statements built so far are returned.
        /// </summary>
        private List<string> SqlInsert(DataTable tabela, DatabaseCommand dbCommand)
        {
            List<string> ret = new List<string>();

            try
            {
                List<string> colunas = RetornaNomeColuna(tabela);
                string param = FormataParam(colunas);


                // The same command object is shared with the other statement builders called from
                // SqlCadGenerico, so it is cleared before its text and parameters are set.
                dbCommand.Clear();

                // param holds the "@" placeholders. Stripping the "@" gives the column list for
                // the same statement.
                dbCommand.CommandText = "insert into {0} ({1}) values({2})".FormatString(tabela.TableName, param.Replace("@", ""), param);

                for (int i = 0; i < tabela.Columns.Count; i++)
                {
                    var column = tabela.Columns[i];
                    // The Firebird parameter type is chosen from the column's .NET type name, and
                    // nullability follows the column's AllowDBNull.
                    var type = RetornaFbDbType(column.DataType.FullName);

                    dbCommand.Parameters.Add("@" + tabela.Columns[i].ColumnName.ToLower(), type);
                    var parameter = dbCommand.Parameters["@" + tabela.Columns[i].ColumnName.ToLower()] as System.Data.Common.DbParameter;
                    parameter.IsNullable = tabela.Columns[i].AllowDBNull;
                }

                foreach (DataRow row in tabela.Rows)
                {
                    for (int i = 0; i < tabela.Columns.Count; i++)
                    {
                        // Overwrites every parameter with this row's values before compiling, so
                        // no value from an earlier row is carried over.
                        dbCommand.Parameters["@" + tabela.Columns[i].ColumnName.ToLower()] = row[tabela.Columns[i]];
                    }

                    string comando = dbCommand.CompileCommandText();
                    ret.Add(comando);
                }
            }
            catch (Exception ex)
            {
                // Only the exception is passed on, with no method name, unlike the other handlers
                // in this class.
                TrataExcecao(ex);
            }
            return ret;
        }
    }
}
