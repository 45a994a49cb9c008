/*
 * Turns a dictionary of pending commands into a list of SQL command strings, walking the table
 * names in _tabelas one at a time. The dictionary is keyed by operation and table, such as
 * "_insert_cad_produto" or "_delete_cad_produto". For "cad_produto", "cad_forma_pgto" and
 * "cad_cliente", each delete/insert pair first goes through SeparaListaComandos and the delete
 * keys are removed from the dictionary. MontaComandoSQLDel then builds the deletes from those
 * results in a fixed argument order, and an insert key is dropped when the output already holds
 * its delete key's name; what remains goes to MontaComandoSQL. The dictionary is changed in place,
 * so removals carry over to later tables in the loop and back to the caller.
 */
#region DIRETIVAS

using PDV.BL;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion DIRETIVAS

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        /// <summary>
        /// Commands accumulate across every table, so the order of names in _tabelas sets the order
        /// in which each table's commands are appended.
        /// </summary>
        private List<string> MontaSQL(Dictionary<string, List<TipoComando>> temp)
        {
            List<string> listCommands = new List<string>();

            // An exception for any table ends the loop; it goes to TrataExcecao and the commands
            // collected before it are still returned.
            try
            {
                for (int j = 0; j < _tabelas.Count; j++)
                {
                    string tabela = string.Empty;
                    // A null or empty entry leaves tabela as string.Empty, which matches none of
                    // the named branches and so reaches the final else with an empty table name.
                    if (!String.IsNullOrEmpty(_tabelas[j].ToString()))
                        tabela = _tabelas[j].ToString();

                    if (tabela.Equals("cad_empresa"))
                    {
                        // A Dictionary has unique keys, so each Where(...).ToList() lookup in this
                        // method yields a list of zero or one key/value pair.
                        var Ins = temp.Where(i => i.Key.Equals("_insert_cad_empresa")).ToList();
                        // Without an "_insert_cad_empresa" entry nothing is built for this table,
                        // even if other keys for it are present.
                        if (!Ins.IsNullOrEmpty())
                            listCommands.AddRange(MontaComandoSQL(temp, tabela));
                        continue;
                    }
                    else if (tabela.Equals("cad_produto"))
                    {
                        #region ETAPA 1

                        // Every pair is captured as a list before the removals below, so the
                        // delete entries still reach SeparaListaComandos after their keys leave
                        // temp.
                        var DelProd = temp.Where(i => i.Key.Equals("_delete_cad_produto")).ToList();
                        var InsProd = temp.Where(i => i.Key.Equals("_insert_cad_produto")).ToList();

                        var DelTributagem = temp.Where(i => i.Key.Equals("_delete_cad_produto_tributacao")).ToList();
                        var InsTributagem = temp.Where(i => i.Key.Equals("_insert_cad_produto_tributacao")).ToList();

                        var DelCB = temp.Where(i => i.Key.Equals("_delete_cad_produto_codbarra")).ToList();
                        var InsCB = temp.Where(i => i.Key.Equals("_insert_cad_produto_codbarra")).ToList();

                        var DelEmb = temp.Where(i => i.Key.Equals("_delete_cad_produto_embalagem")).ToList();
                        var InsEmb = temp.Where(i => i.Key.Equals("_insert_cad_produto_embalagem")).ToList();

                        var DelAux = temp.Where(i => i.Key.Equals("_delete_cad_produto_auxiliar")).ToList();
                        var InsAux = temp.Where(i => i.Key.Equals("_insert_cad_produto_auxiliar")).ToList();

                        var DelPromocaoItem = temp.Where(i => i.Key.Equals("_delete_promocao_item")).ToList();
                        var InsPromocaoItem = temp.Where(i => i.Key.Equals("_insert_promocao_item")).ToList();

                        var DelPromocao = temp.Where(i => i.Key.Equals("_delete_promocao")).ToList();
                        var InsPromocao = temp.Where(i => i.Key.Equals("_insert_promocao")).ToList();

                        var DelObsRec = temp.Where(i => i.Key.Equals("_delete_cad_observacao_prod")).ToList();
                        var InsObsRec = temp.Where(i => i.Key.Equals("_insert_cad_observacao_prod")).ToList();

                        var DelObsRecGrupo = temp.Where(i => i.Key.Equals("_delete_cad_observacao_prod_grupo")).ToList();
                        var InsObsRecGrupo = temp.Where(i => i.Key.Equals("_insert_cad_observacao_prod_grupo")).ToList();

                        // Each call takes the insert list first and the delete list second; the
                        // nine results feed MontaComandoSQLDel below.
                        var listInsert = SeparaListaComandos(InsProd, DelProd);
                        var listInsert1 = SeparaListaComandos(InsCB, DelCB);
                        var listInsert2 = SeparaListaComandos(InsTributagem, DelTributagem);
                        var listInsert3 = SeparaListaComandos(InsEmb, DelEmb);
                        var listInsert4 = SeparaListaComandos(InsAux, DelAux);
                        var listInsert5 = SeparaListaComandos(InsPromocaoItem, DelPromocaoItem);
                        var listInsert6 = SeparaListaComandos(InsPromocao, DelPromocao);
                        var listInsert7 = SeparaListaComandos(InsObsRec, DelObsRec);
                        var listInsert8 = SeparaListaComandos(InsObsRecGrupo, DelObsRecGrupo);

                        //Monta SQL dos Deletes
                        temp.Remove("_delete_cad_produto"); temp.Remove("_delete_cad_produto_tributacao"); temp.Remove("_delete_cad_produto_codbarra");
                        // Removing the delete keys here means MontaComandoSQL, which receives the
                        // whole temp dictionary, no longer gets them; Remove on an absent key just
                        // returns false, so missing keys need no check.
                        temp.Remove("_delete_cad_produto_embalagem"); temp.Remove("_delete_cad_produto_auxiliar"); temp.Remove("_delete_promocao_item");
                        temp.Remove("_delete_promocao"); temp.Remove("_delete_cad_observacao_prod"); temp.Remove("_delete_cad_observacao_prod_grupo");

                        // The lists are passed positionally as promocao_item, promocao, embalagem,
                        // tributacao, codbarra, produto, observacao_prod, observacao_prod_grupo
                        // and auxiliar; only nine pairs exist here, so the tenth slot is null.
                        listCommands.AddRange(MontaComandoSQLDel(listInsert5, listInsert6, listInsert3, listInsert2, listInsert1,
                                                                 listInsert, listInsert7, listInsert8, listInsert4, null));

                        //Remove Cadastros já deletados na etapa anterior
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_produto")).Count > 0) temp.Remove("_insert_cad_produto");
                        // As in the check above, an insert key is removed only when listCommands
                        // holds an entry exactly equal to the matching delete key's name;
                        // otherwise the inserts stay in temp and MontaComandoSQL builds them. Each
                        // check scans the whole accumulated list, including commands from earlier
                        // tables.
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_produto_tributacao")).Count > 0) temp.Remove("_insert_cad_produto_tributacao");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_produto_codbarra")).Count > 0) temp.Remove("_insert_cad_produto_codbarra");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_produto_embalagem")).Count > 0) temp.Remove("_insert_cad_produto_embalagem");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_produto_auxiliar")).Count > 0) temp.Remove("_insert_cad_produto_auxiliar");
                        if (listCommands.FindAll(y => y.Equals("_delete_promocao_item")).Count > 0) temp.Remove("_insert_promocao_item");
                        if (listCommands.FindAll(y => y.Equals("_delete_promocao")).Count > 0) temp.Remove("_insert_promocao");

                        // The two observation pairs follow the same rule as the product pairs
                        // above.
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_observacao_prod")).Count > 0) temp.Remove("_insert_cad_observacao_prod");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_observacao_prod_grupo")).Count > 0) temp.Remove("_insert_cad_observacao_prod_grupo");
                        #endregion

                        // Monta o SQL
                        listCommands.AddRange(MontaComandoSQL(temp, tabela));
                    }
                    else if (tabela.Equals("cad_forma_pgto"))
                    {
                        #region ETAPA 1
                        // Besides the payment, TEF and operador_caixa pairs, this branch also
                        // gathers the cad_cliente, cad_fornecedor, cad_administradora and
                        // cad_vendedor pairs and handles their deletes.
                        var delFormPgto = temp.Where(i => i.Key.Equals("_delete_cad_forma_pgto")).ToList();
                        var insFormPgto = temp.Where(i => i.Key.Equals("_insert_cad_forma_pgto")).ToList();

                        var delCondPgto = temp.Where(i => i.Key.Equals("_delete_cad_cond_pgto")).ToList();
                        var insCondPgto = temp.Where(i => i.Key.Equals("_insert_cad_cond_pgto")).ToList();

                        var delFormCondPgto = temp.Where(i => i.Key.Equals("_delete_cad_forma_cond_pgto")).ToList();
                        var insFormCondPgto = temp.Where(i => i.Key.Equals("_insert_cad_forma_cond_pgto")).ToList();

                        var delCondPgtoParcela = temp.Where(i => i.Key.Equals("_delete_cad_cond_pgto_parcela")).ToList();
                        var insCondPgtoParcela = temp.Where(i => i.Key.Equals("_insert_cad_cond_pgto_parcela")).ToList();

                        var delCadTef = temp.Where(i => i.Key.Equals("_delete_cad_tef")).ToList();
                        var insCadTef = temp.Where(i => i.Key.Equals("_insert_cad_tef")).ToList();

                        var delCadOrcaCaixa = temp.Where(i => i.Key.Equals("_delete_cad_operador_caixa")).ToList();
                        var insCadOrcaCaixa = temp.Where(i => i.Key.Equals("_insert_cad_operador_caixa")).ToList();

                        #region Cadastrros e Vendedor

                        var DelCliente = temp.Where(i => i.Key.Equals("_delete_cad_cliente")).ToList();
                        var InsCliente = temp.Where(i => i.Key.Equals("_insert_cad_cliente")).ToList();

                        var DelFornecedor = temp.Where(i => i.Key.Equals("_delete_cad_fornecedor")).ToList();
                        var InsFornecedor = temp.Where(i => i.Key.Equals("_insert_cad_fornecedor")).ToList();

                        var delCadAdm = temp.Where(i => i.Key.Equals("_delete_cad_administradora")).ToList();
                        var insCadAdm = temp.Where(i => i.Key.Equals("_insert_cad_administradora")).ToList();

                        var delVendedor = temp.Where(i => i.Key.Equals("_delete_cad_vendedor")).ToList();
                        var insVendedor = temp.Where(i => i.Key.Equals("_insert_cad_vendedor")).ToList();

                        #endregion


                        // Ten pairs here fill every slot of MontaComandoSQLDel.
                        var listInsert = SeparaListaComandos(insFormPgto, delFormPgto);
                        var listInsert1 = SeparaListaComandos(insCondPgto, delCondPgto);
                        var listInsert2 = SeparaListaComandos(insFormCondPgto, delFormCondPgto);
                        var listInsert3 = SeparaListaComandos(insCondPgtoParcela, delCondPgtoParcela);
                        var listInsert4 = SeparaListaComandos(insCadTef, delCadTef);
                        var listInsert5 = SeparaListaComandos(insCadOrcaCaixa, delCadOrcaCaixa);
                        var listInsert6 = SeparaListaComandos(InsCliente, DelCliente);
                        var listInsert7 = SeparaListaComandos(InsFornecedor, DelFornecedor);
                        var listInsert8 = SeparaListaComandos(insCadAdm, delCadAdm);
                        var listInsert9 = SeparaListaComandos(insVendedor, delVendedor);



                        //Monta SQL dos Deletes
                        temp.Remove("_delete_cad_forma_pgto"); temp.Remove("_delete_cad_cond_pgto"); temp.Remove("_delete_cad_forma_cond_pgto");
                        // All ten delete keys leave temp here, so if a "cad_cliente" entry comes
                        // later in _tabelas, its lookups for "_delete_cad_cliente",
                        // "_delete_cad_vendedor" and "_delete_cad_operador_caixa" find nothing and
                        // yield empty lists.
                        temp.Remove("_delete_cad_cond_pgto_parcela"); temp.Remove("_delete_cad_tef"); temp.Remove("_delete_cad_operador_caixa");
                        temp.Remove("_delete_cad_cliente"); temp.Remove("_delete_cad_fornecedor"); temp.Remove("_delete_cad_administradora");
                        temp.Remove("_delete_cad_vendedor");

                        // Passed positionally as cad_cond_pgto_parcela, cad_forma_cond_pgto,
                        // cad_cond_pgto, cad_administradora, cad_forma_pgto, cad_tef,
                        // cad_operador_caixa, cad_cliente, cad_fornecedor and cad_vendedor, which
                        // is not the order they were gathered in.
                        listCommands.AddRange(MontaComandoSQLDel(listInsert3, listInsert2, listInsert1, listInsert8, listInsert, listInsert4, listInsert5, listInsert6, listInsert7, listInsert9));
                        //Remove Cadastros já deletados na etapa anterior

                        if (listCommands.FindAll(y => y.Equals("_delete_cad_forma_pgto")).Count > 0) temp.Remove("_insert_cad_forma_pgto");
                        // The same exact-match rule as in the product branch decides, key by key,
                        // whether each insert set is dropped before MontaComandoSQL runs.
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_cond_pgto")).Count > 0) temp.Remove("_insert_cad_cond_pgto");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_forma_cond_pgto")).Count > 0) temp.Remove("_insert_cad_forma_cond_pgto");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_cond_pgto_parcela")).Count > 0) temp.Remove("_insert_cad_cond_pgto_parcela");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_tef")).Count > 0) temp.Remove("_insert_cad_tef");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_operador_caixa")).Count > 0) temp.Remove("_insert_cad_operador_caixa");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_cliente")).Count > 0) temp.Remove("_insert_cad_cliente");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_fornecedor")).Count > 0) temp.Remove("_insert_cad_fornecedor");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_administradora")).Count > 0) temp.Remove("_insert_cad_administradora");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_vendedor")).Count > 0) temp.Remove("_insert_cad_vendedor");




                        #endregion

                        // Monta o SQL
                        listCommands.AddRange(MontaComandoSQL(temp, tabela));
                    }
                    else if (tabela.Equals("cad_cliente"))
                    {

                        #region Cadastrros e Vendedor

                        // These three pairs also appear in the cad_forma_pgto branch; when that
                        // branch ran earlier in this loop, the delete keys are already gone and
                        // only the insert lists can be non-empty.
                        var DelCliente = temp.Where(i => i.Key.Equals("_delete_cad_cliente")).ToList();
                        var InsCliente = temp.Where(i => i.Key.Equals("_insert_cad_cliente")).ToList();

                        var delVendedor = temp.Where(i => i.Key.Equals("_delete_cad_vendedor")).ToList();
                        var insVendedor = temp.Where(i => i.Key.Equals("_insert_cad_vendedor")).ToList();

                        var delCadOrcaCaixa = temp.Where(i => i.Key.Equals("_delete_cad_operador_caixa")).ToList();
                        var insCadOrcaCaixa = temp.Where(i => i.Key.Equals("_insert_cad_operador_caixa")).ToList();

                        #endregion

                        // The numbered names are local to this block and carry no link to the
                        // lists of the same name in the other branches.
                        var listInsert6 = SeparaListaComandos(InsCliente, DelCliente);
                        var listInsert5 = SeparaListaComandos(insVendedor, delVendedor);
                        var listInsert4 = SeparaListaComandos(insCadOrcaCaixa, delCadOrcaCaixa);

                        // Removing these deletes before MontaComandoSQL runs keeps them out of
                        // that call, as in the other branches.
                        temp.Remove("_delete_cad_cliente"); temp.Remove("_delete_cad_vendedor"); temp.Remove("_delete_cad_operador_caixa");

                        // Only the first three slots are filled, in the order cliente, vendedor,
                        // operador_caixa; the remaining seven are null.
                        listCommands.AddRange(MontaComandoSQLDel(listInsert6, listInsert5, listInsert4, null, null, null, null, null, null, null));

                        //Remove Cadastros já deletados na etapa anterior

                        if (listCommands.FindAll(y => y.Equals("_delete_cad_cliente")).Count > 0) temp.Remove("_insert_cad_cliente");
                        // The same exact-match check over the whole list decides whether the
                        // vendedor and operador_caixa inserts stay in temp.
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_vendedor")).Count > 0) temp.Remove("_insert_cad_vendedor");
                        if (listCommands.FindAll(y => y.Equals("_delete_cad_operador_caixa")).Count > 0) temp.Remove("_insert_cad_operador_caixa");

                        // Monta o SQL
                        listCommands.AddRange(MontaComandoSQL(temp, tabela));
                    }
                    else
                    {
                        // Any other table, including an empty name, passes the dictionary
                        // unchanged to MontaComandoSQL.
                        listCommands.AddRange(MontaComandoSQL(temp, tabela));
                    }
                }
            }
            catch (Exception ex)
            {
                // After this call the loop does not resume, so tables after the failing one add no
                // commands.
                TrataExcecao(ex, "Erro no método: MontaComandoSQL", true);
            }

            // The list is empty when _tabelas has no entries or when the first table fails before
            // adding anything.
            return listCommands;
        }
    }
}
