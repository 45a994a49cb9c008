/*
 * Brings packaging links, promotions and product fiscal profiles from the external retail database
 * into the Solus import tables. Each import first runs a PreencheDataTable* query that loads rows
 * into the shared _dtExterno field through _dbConnExterno. A Valida* method then walks those rows,
 * reports progress through EditarMsgEtapa and, per row, calls insert, update or delete methods
 * that write through _dbConnSolus. Query failures are wrapped and rethrown, while failures in most
 * per-row writes are caught and sent to TratarRelatorioErros so the loop continues. The public
 * Importar* methods reset _errorCount first and return false when it ends above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using System.Data;
using System.Data.SqlClient;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSupervisorPdv
    {
        /// <summary>
        /// Loads packaging rows from CDEMBALAGEM that changed inside the import window and resolves
        /// both barcodes to Solus product ids. The result goes into _dtExterno for
        /// ValidaProdutoEmbalagem. The method returns true after a successful load; any failure is
        /// rethrown, so a caller never sees false.
        /// </summary>
        private bool PreencheDataTableProdutoEmbalagem(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            try
            {
                StringBuilder SQL = new StringBuilder();

                // The value -1 marks a missing match. id_embal and id_embal_item are the Solus
                // products found by the package barcode and by the item barcode. id_prod and
                // id_item come from an existing Solus packaging record and are -1 when no such
                // record exists.
                SQL.Append("select isnull(pb.id_produto, -1) as id_embal, isnull(pb2.id_produto, -1) as id_embal_item, ");
                SQL.Append("isnull(pe.id_produto, -1) as id_prod, isnull(pe.id_produto_item, -1) as id_item, ");
                SQL.Append("isnull(pe.datahora_alteracao, '1900-01-01') as datahora_alteracao, ");
                SQL.Append("isnull(DATEADD(day, DATEDIFF(day,'19000101', p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast(isnull(pe.datahora_alteracao, '1900-01-01') as datetime)) as dtalter, ");
                SQL.Append("c.QTDE, c.CODBARRA_EMBAL, c.CODBARRA_PROD from CDEMBALAGEM c ");
                SQL.Append("left join CDPRODUTOS p on p.CODBARRA = c.CODBARRA_EMBAL ");
                SQL.Append("left join ").Append(BdSolusComplemento).Append("imp_cad_produto_codbarra pb on pb.cod_barra = c.CODBARRA_EMBAL ");
                SQL.Append("left join ").Append(BdSolusComplemento).Append("imp_cad_produto_codbarra pb2 on pb2.cod_barra = c.CODBARRA_PROD ");
                // An existing packaging record joins on the package product. When the item barcode
                // also resolved, it must point to that same item, so a record for a different item
                // leaves id_prod at -1.
                SQL.Append("left join ").Append(BdSolusComplemento).Append("imp_cad_produto_embalagem pe on pe.id_produto = pb.id_produto ");
                SQL.Append("and (pb2.id_produto is null or pe.id_produto_item = pb2.id_produto) ");
                SQL.Append("left join ").Append(BdSolusComplemento).Append("imp_cad_produto ca on ca.id_produto = pe.id_produto ");
                SQL.Append("where ");
                // A row is kept when the packaging change timestamp, or the package product's
                // change timestamp, lies inclusively between the last import and the last send. A
                // missing timestamp becomes the 1900 base value and only matches a window that
                // starts there.
                SQL.Append("((isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) >= ");
                // Both window bounds are written into the SQL as day-first text literals, so the
                // server has to read dates in day/month/year order.
                SQL.Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                SQL.Append(" and isnull(DATEADD(day, DATEDIFF(day,'19000101',c.DTALTER), CAST(c.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) <= ");
                SQL.Append("'").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("')");
                SQL.Append("or ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime))");
                SQL.Append("between ").Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                SQL.Append("and '").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("' )))");

                // If GetDataTable throws, _dtExterno stays null and the exception leaves through
                // the catch below.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Decides one action per packaging row, and only for rows that pass validarErroProduto.
        /// When both barcodes resolved and a matching record already exists, it updates that
        /// record, but only if the external timestamp is not older. When both barcodes resolved and
        /// no record exists yet, it inserts one. When either barcode failed to resolve, it deletes
        /// the packaging record. A null table is only logged.
        /// </summary>
        private void ValidaProdutoEmbalagem(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int rowCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    i++;
                    // Reports progress as position i out of rowCount, for example 3 of 40.
                    EditarMsgEtapa(etapa, i, rowCount);

                    int id_produto = drExt["id_prod"].ToInt32();
                    int id_produto_item = drExt["id_item"].ToInt32();
                    int id_produto_embal = drExt["id_embal"].ToInt32();
                    int id_item_embal = drExt["id_embal_item"].ToInt32();
                    DateTime dtAlter = drExt["dtalter"].ToDateTime();
                    DateTime dtAlterSolus = drExt["datahora_alteracao"].ToDateTime();

                    // New packaging rows reach this check with id_produto equal to -1.
                    if (validarErroProduto(id_produto))
                    {
                        if ((id_produto_embal != -1) && (id_item_embal != -1))
                        {
                            if (id_produto != -1)
                            {
                                // With the item barcode resolved, the join attaches only a record
                                // whose item equals that product, so a matched row carries the
                                // same item id here.
                                if ((id_produto_item == id_item_embal))
                                {
                                    // Equal timestamps also lead to an update. For example, when
                                    // the product date is missing, dtalter copies
                                    // datahora_alteracao, and the record is still rewritten.
                                    if (dtAlter >= dtAlterSolus)
                                    {
                                        InserirAtualizarProdutoEmbalagem(drExt, false);
                                    }
                                }
                            }
                            else
                            {
                                InserirAtualizarProdutoEmbalagem(drExt, true);
                            }
                        }
                        else
                        {
                            // Reached when the package barcode or the item barcode has no Solus
                            // product. The delete uses the id_prod and id_item values from the
                            // row.
                            RemoverProdutoEmbalagem(drExt);
                        }
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de produtos embalagem.");
            }
        }
        
        /// <summary>
        /// Deletes the packaging record for this company, product and item. A failure is reported
        /// under the product id and package barcode, and the caller's loop keeps going.
        /// </summary>
        private void RemoverProdutoEmbalagem(DataRow drExt)
        {
            try
            {
                // Both ids go through ToInt32 before they are joined into the statement text.
                string sql = "delete from imp_cad_produto_embalagem "
                            + "where id_empresa = " + ID_Empresa + " and id_produto = " + drExt["id_prod"].ToInt32() + " and id_produto_item = " + drExt["id_item"].ToInt32();

                DatabaseCommand c = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                bool executouDelete = c.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_prod"].AsString(), "Produtos Embalagem", ex, drExt["CODBARRA_EMBAL"].AsString());
            }
        }

        /// <summary>
        /// Writes one packaging record through a single command whose text depends on insert. An
        /// insert also sets the company and uses dtalter as the insertion time. An update finds the
        /// record by the resolved package and item ids. That is the record the row matched, because
        /// the join made id_prod equal id_embal and id_item equal id_embal_item.
        /// </summary>
        private void InserirAtualizarProdutoEmbalagem(DataRow drExt, bool insert)
        {
            try
            {
                string sql;
                if (insert)
                {
                    sql = "insert into imp_cad_produto_embalagem (id_empresa,"
                                                + "id_produto, "
                                                + "id_produto_item, "
                                                + "cod_barra_item, "
                                                + "qtde,"
                                                + "datahora_alteracao, "
                                                + "datahora_insercao) values "
                                                + "(@id_empresa, "
                                                + "@id_produto, "
                                                + "@id_produto_item, "
                                                + "@cod_barra_item, "
                                                + "@qtde, "
                                                + "@datahora_alteracao, "
                                                + "@datahora_insercao)";
                }
                else
                {
                    sql = "update imp_cad_produto_embalagem set id_produto_item  = @id_produto_item, cod_barra_item = @cod_barra_item, qtde = @qtde, "
                        + "datahora_alteracao = @datahora_alteracao "
                        + "where id_produto = @id_produto and id_produto_item = @id_produto_item ";
                }

                // The shared parameters are bound below for both statements, and the insert-only
                // ones are added first.
                DatabaseCommand c = new DatabaseCommand(_dbConnSolus) { CommandText = sql };

                if (insert)
                {
                    c.Parameters["@id_empresa"] = ID_Empresa;
                    c.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }

                c.Parameters["@id_produto"] = drExt["id_embal"];
                // The item id is bound as text, while the package id is bound as the raw column
                // value.
                c.Parameters["@id_produto_item"] = drExt["id_embal_item"].AsString();
                c.Parameters["@cod_barra_item"] = drExt["CODBARRA_PROD"].AsString();
                c.Parameters["@qtde"] = drExt["QTDE"];
                c.Parameters["@datahora_alteracao"] = drExt["dtalter"];

                c.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are keyed by id_embal, the resolved package product, and not by id_prod,
                // which is -1 for new rows.
                TratarRelatorioErros(strErroProdutos, drExt["id_embal"].AsString(), "Produtos Embalagem", ex, drExt["CODBARRA_EMBAL"].AsString());
            }
        }
        /// <summary>
        /// Removes Solus promotions that are no longer open or current in the external database.
        /// The external side keeps only status AB promotions that either never expire or end today
        /// or later. A Solus id missing from that set is deleted. For example, Solus ids {1,2,3}
        /// against external {2,3,5} delete only promotion 1. Any failure is logged and swallowed,
        /// so ImportarPromocao goes on with its passes.
        /// </summary>
        private void TratamentoPromocao()
        {
            //Automação no promoção
            #region
            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select CODPROMO from CDPROMOCAO where STATUS = 'AB' and (");
                // Today's date is formatted day-first, without a time, when the query is built.
                SQL.Append("PROMO_SEM_VENC = 'S' or DATAATE >= '").Append(DateTime.Now.ToString("dd/MM/yyyy")).Append("')");
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());

                var sql = "select id_promocao from imp_promocao";

                DataTable dtSolusPromo = _dbConnSolus.GetDataTable(sql);

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());

                // Field<int> throws when a value is DBNull or not an int, and the catch below then
                // logs it.
                var idSolus = dtSolusPromo.AsEnumerable().Select(c => c.Field<int>("id_promocao")).ToList();
                var idRetaquilo = _dtExterno.AsEnumerable().Select(c => c.Field<int>("CODPROMO")).ToList();
                // Except returns the distinct Solus ids that have no open external counterpart.
                var idDeletar = idSolus.Except(idRetaquilo).ToList();

                if (idDeletar.Count() > 0)
                {
                    SQL = new StringBuilder();
                    SQL.Append("delete from imp_promocao_item where id_promocao in(");
                    // ExecutaComandoSqlGrande receives the statement prefix ending in "in("
                    // together with the id list. Item rows are removed before their promotion
                    // headers.
                    ExecutaComandoSqlGrande(idDeletar, SQL.AsString());

                    SQL = new StringBuilder();
                    SQL.Append("delete from imp_promocao where id_promocao in(");

                    ExecutaComandoSqlGrande(idDeletar, SQL.AsString());
                }

            }
            catch (Exception ex)
            {
                GravaLog("Erro na consulta no banco de dados." + ex);
            }
            #endregion

        }
        /// <summary>
        /// Runs the promotion import. It prunes closed promotions first, then updates promotions
        /// already in Solus, then inserts new ones. The update pass has to come first: if it came
        /// after the inserts, its query would also return the promotions just inserted and process
        /// them again. A query failure throws out of this method. Otherwise it returns false when
        /// any item import raised _errorCount.
        /// </summary>
        public bool ImportarPromocao(String etapa)
        {
            _errorCount = 0;
            TratamentoPromocao();

            if (PreencheDataTablePromocao(true))
            {
                ValidaPromocao(etapa);
            }
            if (PreencheDataTablePromocao(false))
            {
                ValidaPromocao(etapa);
            }
            if (_errorCount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Selects external promotions joined to Solus by equal ids, where the Solus id is the
        /// external CODPROMO. When update is true it keeps those already in Solus, whatever their
        /// status. When it is false it keeps only open, current promotions not yet in Solus.
        /// sem_data_final arrives as the text 'True' or 'False'.
        /// </summary>
        private bool PreencheDataTablePromocao(bool update)
        {
            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select isnull(promo.id_promocao, -1) as id_promocao, p.CODPROMO as id_externo, ");
                SQL.Append("p.DATADE as data_inicio, p.DATAATE as data_final, p.obs, ");
                SQL.Append("case p.PROMO_SEM_VENC when 'S' then 'True' else 'False' end as sem_data_final ");
                SQL.Append("from CDPROMOCAO p ");
                SQL.Append("left join ").Append(BdSolusComplemento).Append("imp_promocao promo on promo.id_promocao = p.CODPROMO ");
                if (update)
                {
                    SQL.Append("where isnull(promo.id_promocao, -1) != -1 ");
                }
                else
                {
                    SQL.Append("where isnull(promo.id_promocao, -1) = -1 ");
                    SQL.Append("and p.STATUS = 'AB' and (");
                    SQL.Append("p.PROMO_SEM_VENC = 'S' or p.DATAATE >= '").Append(DateTime.Now.ToString("dd/MM/yyyy")).Append("')");
                }
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// For each promotion that passes validarErroPromocao, an existing one has its header
        /// rewritten and its items deleted, and the items are then imported again. A new one gets
        /// its header inserted with the external code as its id, and then its items. The header has
        /// to exist first, because the item query inner-joins imp_promocao.
        /// </summary>
        private void ValidaPromocao(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int rowCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, rowCount);
                    // For rows that already exist, id_promocao equals id_externo through the join.
                    // New rows carry -1.
                    int id_promocao = drExt["id_promocao"].ToInt32();
                    int id_externo = drExt["id_externo"].ToInt32();

                    if (validarErroPromocao(id_externo))
                    {
                        if (id_promocao != -1)
                        {
                            AtualizarPromocao(drExt);
                            // ImportarPromocaoItem replaces _dtExterno, but this foreach keeps
                            // walking the Rows collection it captured when the loop started.
                            ImportarPromocaoItem(id_promocao, true);
                        }
                        else
                        {
                            InserirPromocao(drExt);
                            ImportarPromocaoItem(id_externo, false);
                        }
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de promoções.");
            }
        }

        /// <summary>
        /// Copies the items of one promotion into imp_promocao_item. Each item's barcode is mapped
        /// to CDPRODUTOS and then, through its product code, to the Solus product. Items without a
        /// Solus product come back with a null id_produto. A query failure counts as an error and
        /// is reported without stopping the caller.
        /// </summary>
        private void ImportarPromocaoItem(int id_promocao, bool atualizacao)
        {
            
            try
            {
                String strSelect = "select promo.id_promocao, p.id_produto, pri.PRECOVEND, pri.PERCENTUAL, pri.PRECOPROMO, "
                + "pri.STATUS, pri.DESCRICAO, pri.CODPROMO "
                + "from CDPROMOCAOITEM pri "
                + "left join CDPRODUTOS pro on pro.CODBARRA = pri.CODBARRA "
                + "join " + BdSolusComplemento + "imp_promocao promo on promo.id_promocao = pri.CODPROMO "
                + "left join " + BdSolusComplemento + "imp_cad_produto p on p.id_produto = pro.CODPROD "
                + "where promo.id_promocao = " + id_promocao;

                _dtExterno = null;
                // From here on _dtExterno holds this promotion's items, not the promotion rows the
                // caller is iterating.
                _dtExterno = _dbConnExterno.GetDataTable(strSelect);
                // One starting id is generated and then raised locally for each row, including
                // rows that InserirPromocaoItem skips. For example, a start of 10 with three rows,
                // the second of them skipped, stores ids 10 and 12.
                long id_promocao_item = _dbConnSolus.GenerateID("imp_promocao_item", "id_promocao_item");

                foreach (DataRow dr in _dtExterno.Rows)
                {
                    InserirPromocaoItem(dr, id_promocao_item);
                    id_promocao_item++;
                }
            }
            catch (Exception ex)
            {
                // Raising _errorCount makes ImportarPromocao return false.
                _errorCount++;
                TratarErro("Promoções", "", "Itens Promoção", "Erro na consulta no banco de dados. " + ex.Message, "");
            }

        }

        /// <summary>
        /// Inserts the promotion header with the external code as id_promocao. Both insertion and
        /// alteration times take the text of _dtUltimoEnvioProdCfg, quoted into the SQL in the
        /// current culture's default DateTime format, while the other values go in as parameters. A
        /// failure is reported under the external code.
        /// </summary>
        private void InserirPromocao(DataRow drExt)
        {
            try
            {
                string sql = "insert into imp_promocao(id_empresa,"
                    + "id_promocao, "
                    + "data_inicio, "
                    + "data_final, "
                    + "obs, "
                    + "datahora_insercao, "
                    + "datahora_alteracao, "
                    + "sem_data_final) values "
                    + "(@id_empresa, @id_promocao, @data_inicio, @data_final, @obs, "
                    + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + "," + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + ",@sem_data_final);";

                DatabaseCommand c = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                c.Parameters["@id_empresa"] = ID_Empresa;
                c.Parameters["@id_promocao"] = drExt["id_externo"];
                c.Parameters["@data_inicio"] = drExt["data_inicio"];
                c.Parameters["@data_final"] = drExt["data_final"];
                c.Parameters["@obs"] = drExt["obs"];
                c.Parameters["@sem_data_final"] = drExt["sem_data_final"];
                bool insert = c.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroPromocoes, drExt["id_externo"].AsString(), "Promoção", ex, drExt["id_externo"].AsString());
            }
        }

        private void AtualizarPromocao(DataRow drExt)
        {
            try
            {
                // One batch first deletes every item of the promotion and then rewrites the
                // header. ValidaPromocao then inserts the items again. The alteration time is the
                // local current time, quoted as text.
                string sql = "delete from imp_promocao_item where id_promocao = @id_promocao; "
                + "update imp_promocao set data_inicio = @data_inicio, data_final = @data_final, "
                + "obs = @obs, sem_data_final = @sem_data_final, datahora_alteracao = " + DateTime.Now.ToString().ToQuoted()
                + "where id_promocao = @id_promocao;";

                DatabaseCommand c = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                c.Parameters["@id_promocao"] = drExt["id_promocao"];
                c.Parameters["@data_inicio"] = drExt["data_inicio"];
                c.Parameters["@data_final"] = drExt["data_final"];
                c.Parameters["@obs"] = drExt["obs"];
                c.Parameters["@sem_data_final"] = drExt["sem_data_final"];
                bool update = c.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroPromocoes, drExt["id_externo"].AsString(), "Promoção", ex, drExt["id_externo"].AsString());
            }
        }

        /// <summary>
        /// Loads the items of every promotion already in Solus and walks them. Each row reports
        /// progress and is passed through validarErroPromocao keyed by CODPROMO. Returns false when
        /// _errorCount ends above zero.
        /// </summary>
        public bool ImportarPromocaoItem(String etapa)
        {
            _errorCount = 0;

            if (PreencheDataTablePromocaoItem())
            {
                ValidaPromocaoItem(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool PreencheDataTablePromocaoItem()
        {
            try
            {
                // Unlike the per-promotion item query, this one matches both imp_promocao and
                // imp_cad_produto on their id_externo columns and has no filter by promotion.
                String strSelect = "select promo.id_promocao, p.id_produto, pri.PRECOVEND, pri.PERCENTUAL, pri.PRECOPROMO, "
                + "pri.DESCRICAO, pri.CODPROMO "
                + "from CDPROMOCAOITEM pri "
                + "left join CDPRODUTOS pro on pro.CODBARRA = pri.CODBARRA "
                + "join " + BdSolusComplemento + "imp_promocao promo on promo.id_externo = pri.CODPROMO "
                + "left join " + BdSolusComplemento + "imp_cad_produto p on p.id_externo = pro.CODPROD";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSelect.AsString());

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaPromocaoItem(String etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int i = 0;
                int rowCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, rowCount);
                    // The check is keyed by the item's external promotion code.
                    int id_promocao = drExt["CODPROMO"].ToInt32();

                    if (validarErroPromocao(id_promocao))
                    {
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o itens em promoção.");
            }
        }

        /// <summary>
        /// Inserts one promotion item under the id ID that the caller supplies. Prices, discount
        /// percentage and description are copied from the external item. Both timestamps are the
        /// quoted text of _dtUltimoEnvioProdCfg. A failure is reported under the external promotion
        /// code.
        /// </summary>
        private void InserirPromocaoItem(DataRow drExt, long ID)
        {
            try
            {
                int id_produto = drExt["id_produto"].ToInt32();
                // A product id that converts to 0 makes the row be skipped without writing
                // anything. This covers items whose barcode found no Solus product.
                if (id_produto == 0)
                    return;

                string sql = "insert into imp_promocao_item (id_empresa,"
                                        + "id_promocao_item, "
                                        + "id_promocao, "
                                        + "id_produto, "
                                        + "vlr_preco_venda, "
                                        + "perc_desconto, "
                                        + "vlr_preco_promo, "
                                        + "descricao_produto, "
                                        + "datahora_insercao, "
                                        + "datahora_alteracao) values "
                                        + "(@id_empresa, "
                                        + "@id_promocao_item, "
                                        + "@id_promocao, "
                                        + "@id_produto, "
                                        + "@vlr_preco_venda, "
                                        + "@perc_desconto, "
                                        + "@vlr_preco_promo, "
                                        + "@descricao_produto,"
                                        + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + ","
                                        + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + ")";

                DatabaseCommand c = new DatabaseCommand(_dbConnSolus) { CommandText = sql };
                c.Parameters["@id_empresa"] = ID_Empresa;
                c.Parameters["@id_promocao_item"] = ID;
                c.Parameters["@id_promocao"] = drExt["id_promocao"];
                c.Parameters["@id_produto"] = id_produto;
                c.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                c.Parameters["@perc_desconto"] = drExt["PERCENTUAL"];
                c.Parameters["@vlr_preco_promo"] = drExt["PRECOPROMO"];
                c.Parameters["@descricao_produto"] = drExt["DESCRICAO"];
                bool insert = c.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroPromocoes, drExt["CODPROMO"].AsString(), "Itens Promoção", ex, drExt["CODPROMO"].AsString());
            }
        }
        /// <summary>
        /// Imports the fiscal profiles of products changed in the window. Query failures throw, and
        /// the method returns false when any row had missing fiscal data.
        /// </summary>
        public bool ImportarPerfisFiscais(String etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;

            //DATASET PRODUTOS
            if (PreencheDataTablePerfisProdutos(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaPerfisFiscais(etapa);
            }

            if (_errorCount > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Loads one row per product with its fiscal data, using -1 or 0 as defaults when data is
        /// missing. The row is kept when the product, any linked rate, the taxation rule, the NCM
        /// or the CFOP changed inside the inclusive window. The CDALIQUOTA join matches any of
        /// three rate codes, which can produce several rows per product, hence the distinct.
        /// cod_tot_parcial maps TA through TP to TI01 through TI16, and I, N and F to II01, NI01
        /// and FI01. Any other code gives null.
        /// </summary>
        private bool PreencheDataTablePerfisProdutos(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            try
            {
                // @id_simples_nacional is 1 when the Simples Nacional regime exists in
                // imp_cad_empresa, and 0 otherwise. @id_tributacao_empresa maps EMPRESA's regime:
                // 1 gives @id_simples_nacional; 2 gives 2 if the sublimit regime exists; 3 gives 3
                // for incidence LP with Lucro Presumido, and otherwise 4 with Lucro Real; anything
                // else gives NULL. When the two match, CDTRIBUTACAO joins on CODTRIBSN and
                // otherwise on CODTRIB. With no Simples row, both a null regime and
                // @id_simples_nacional come to 0, so CODTRIBSN is used. For a Simples rule a
                // four-character SITTRIB loses its first character ('0102' becomes '102').
                // Otherwise the first character is always dropped ('000' becomes '00').
                String strSelect = "declare @id_simples_nacional integer, @id_tributacao_empresa integer;\n"
                                    + "set @id_simples_nacional = isnull((select top 1 1 from " + BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Simples Nacional'), 0);\n"
                                    + "set @id_tributacao_empresa = (select top 1 case isnull(REGIME_TRIBUTACAO, 0)"
                                    + "when 1 then @id_simples_nacional \n"
                                    + "when 2 then (select 2 from " + BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Simples Nacional - excesso sublimite de receita bruta')\n"
                                    + "when 3 then (case REGIME_INCIDENCIA\n"
                                    + "when 'LP' then (select 3 from " + BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Lucro Presumido')\n"
                                    + "else (select 4 from " + BdSolusComplemento + "imp_cad_empresa where regime_tributacao='Lucro Real')\n"
                                    + "end)\n"
                                    + "else NULL end as reg_trib FROM EMPRESA);\n"
                                    + "select distinct \n" +
                                    "@id_simples_nacional as id_simples_nacional, @id_tributacao_empresa as id_regime, \n" +
                                    "isnull(p1.id_produto, -1) as id_produto, p.CODBARRA, p.DESCRICAO, \n" +
                                    "isnull(p.codcfop, -1) as cfop, \n" +
                                    "isnull(p.codncm, -1) as ncm, \n" +
                                    "isnull(p.EX_IPI, -1) as ex_tipi, \n" +
                                    "isnull(ncm.PERCIMPOSTONACIONAL_IBPT, 0) as perc_aliquota_nacional, \n" +
                                    "isnull(ncm.PERCIMPOSTOIMPORTADO_IBPT, 0) as perc_aliquota_importado,  \n" +
                                    "isnull(ncm.PERCIMPOSTOESTADUAL_IBPT, 0) as perc_aliquota_estadual, \n" +
                                    "isnull(ncm.PERCIMPOSTOMUNICIPAL_IBPT, 0) as perc_aliquota_municipal,  \n" +
                                    "isnull(T.ORIGEM, -1) as cod_origem_icms, \n" +
                                    "isnull(case T.SIMPLESNACIONAL when 'S' then \n(case when len(t.SITTRIB) = 4 then substring(t.SITTRIB, 2, len(t.SITTRIB)-1) \nelse t.SITTRIB end) \nelse substring(t.SITTRIB, 2, len(t.SITTRIB)-1) end, -1) as cod_tributacao_icms, \n" +
                                    "isnull(a.percentual, 0) as perc_aliquota_icms, \n" +
                                    "case a.descrecf when 'TA' then 'TI01' when 'TB' then 'TI02' when 'TC' then 'TI03' when 'TD' then 'TI04' \n" +
                                    "when 'TE' then 'TI05' when 'TF' then 'TI06' when 'TG' then 'TI07' when 'TH' then 'TI08' \n" +
                                    "when 'TI' then 'TI09' when 'TJ' then 'TI10' when 'TK' then 'TI11' when 'TL' then 'TI12' \n" +
                                    "when 'TM' then 'TI13' when 'TN' then 'TI14' when 'TO' then 'TI15' when 'TP' then 'TI16' \n" +
                                    "when 'I' then 'II01' when 'N' then 'NI01' when 'F' then 'FI01' else null end as cod_tot_parcial, \n" +
                                    "isnull(cp.cod_cst_pis, -1) as cst_pis, \n" +
                                    "isnull(p.percpis, 0) as perc_aliquota_pis, \n" +
                                    "case  when cp.cod_cst_pis between 4 and 9 then np.cod_fis_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_pis, \n" +
                                    "isnull(cc.cod_cst_cofins, -1) as cst_cofins, \n" + "isnull(p.perccofins, 0) as perc_aliquota_cofins,  \n" +
                                    "case  when cc.cod_cst_cofins between 4 and 9 then nc.cod_fis_natureza_receita_pis_cofins else -1 end as cod_natureza_receita_cofins, \n" +
                                    "isnull(DATEADD(day, DATEDIFF(day,'19000101',p.DTALTER), CAST(p.HRALTER AS DATETIME2(7))),cast('01-01-1900' as datetime)) as dtalter, \n" +
                                    "isnull (p.modbcicms, 0) as mod_bc_icms, ISNULL (p.modbcicmsst, 0) as mod_bc_icms_st, isnull (p.motivodesonicms, 0) as motivo_deson_icms, \n" +
                                    "p.percaliqsubtribnf as perc_aliquota_icms_st, p.percaliqsubtrib as perc_aliquota_mva, p.percreduc as perc_aliquota_reducao_bc_icms, p.percicmsdeson as perc_aliquota_icms_deson \n" +
                                    "from CDPRODUTOS p \n" +
                                    "left join " + BdSolusComplemento + "imp_cad_produto p1 on p1.id_produto = p.CODPROD \n" +
                                    "left join CDNCM ncm on p.IDNCM = ncm.IDNCM \n" +
                                    "left join CDALIQUOTA a ON P.CODALIQ = a.CODALIQ or P.CODALIQNF = a.CODALIQ or P.CODALIQECF = a.CODALIQ \n" +
                                    "left join CDTRIBUTACAO T ON (case isnull(@id_tributacao_empresa, 0) \n" +
                                    "when @id_simples_nacional then p.CODTRIBSN else p.CODTRIB end) = T.CODTRIB \n" +
                                    "left join CDCFOP c on isnull(P.CODCFOP, -1) = isnull(c.CODCFOP, -1) \n" +
                                    "left join FIS_CST_PIS cp ON p.CODCSTPIS = cp.id_fis_cst_pis \n" +
                                    "left join fis_natureza_receita_pis_cofins np ON p.NAT_RECEITA_PIS = np.id_fis_natureza_receita_pis_cofins \n" +
                                    "left join FIS_CST_COFINS cc ON p.CODCSTCOFINS = cc.id_fis_cst_cofins \n" +
                                    "left join fis_natureza_receita_pis_cofins nc ON p.NAT_RECEITA_COFINS = nc.id_fis_natureza_receita_pis_cofins \n" +
                                    "left join CDALIQUOTA a_ecf on p.CODALIQECF = a_ecf.CODALIQ \n" +
                                    "where ((isnull(dateadd(day, datediff(day,'19000101',p.DTALTER), cast(p.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                                    "'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') \n" +
                                    "or (isnull(dateadd(day, datediff(day,'19000101',a.DTALTER), cast(a.hralter as datetime2(7))), cast('01-01-1900' as datetime))  between \n" +
                                    "'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') \n" +
                                    "or (isnull(dateadd(day, datediff(day,'19000101',t.DTALTER), cast(t.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                                    "'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') \n" +
                                    "or (isnull(dateadd(day, datediff(day,'19000101',ncm.DTALTER), cast(ncm.HALTER as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                                    "'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "') \n" +
                                    "or (isnull(dateadd(day, datediff(day,'19000101',c.DTALTER), cast(c.hralter as datetime2(7))), cast('01-01-1900' as datetime)) between \n" +
                                    "'" + dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss") + "' and '" + dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss") + "')) \n";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(strSelect);

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Checks each fiscal row for required data that is missing. It skips products not in
        /// Solus. A row with gaps counts as an error and is reported with the labels joined
        /// together, for example "CFOP; PIS; ". A complete row that passes validarErroProduto goes
        /// to InserirProdutoTributacao.
        /// </summary>
        private void ValidaPerfisFiscais(String etapa)
        {
            if (_dtExterno != null)
            {
                int i = 0;
                int rowCount = _dtExterno.Rows.Count;

                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    i++;
                    EditarMsgEtapa(etapa, i, rowCount);

                    List<string> lstNull = new List<string>();

                    int id_simples_nacional = Convert.ToInt32(drExt["id_simples_nacional"]);
                    // A null regime becomes 0, so with no Simples Nacional row it equals
                    // id_simples_nacional and the CSOSN label is used.
                    int id_regime = drExt["id_regime"] == DBNull.Value ? 0 : Convert.ToInt32(drExt["id_regime"]);
                    int id_produto = Convert.ToInt32(drExt["id_produto"]);
                    string codbarra = Convert.ToString(drExt["CODBARRA"]);
                    string descricao = Convert.ToString(drExt["DESCRICAO"]);

                    // The taxation label follows the regime the query chose: CSOSN under Simples
                    // Nacional and CST de ICMS otherwise.
                    string strTributacao = (id_simples_nacional == id_regime ? "CSOSN; " : "CST de ICMS; ");
                    string strCfop = "CFOP; ";
                    string strNcm = "NCM; ";
                    string strAliquota = "Alíquotas de ICMS; ";
                    string strPIS = "PIS; ";
                    string strCofins = "COFINS; ";

                    // The query turns missing CFOP, origin, taxation and CST values into -1, and
                    // the checks below look for that value.
                    string cfop = drExt["cfop"].AsString().Trim();
                    string ncm = drExt["ncm"].AsString().Trim();
                    int cod_origem_icms = Convert.ToInt32(drExt["cod_origem_icms"]);
                    string cod_tributacao_icms = Convert.ToString(drExt["cod_tributacao_icms"]);
                    string cod_tot_parcial = drExt["cod_tot_parcial"].AsString();
                    string cst_pis = Convert.ToString(drExt["cst_pis"]).Trim();
                    string cst_cofins = Convert.ToString(drExt["cst_cofins"]).Trim();

                    // findihs holds the same product id, which is -1 when the product is not in
                    // imp_cad_produto.
                    int findihs = Convert.ToInt32(drExt["id_produto"]);

                    if (cfop.Equals("-1"))
                    {
                        lstNull.Add(strCfop);
                    }
                    if ((cod_origem_icms == -1) || (cod_tributacao_icms == "-1"))
                    {
                        lstNull.Add(strTributacao);
                    }
                    // The query gives null, not -1, for a rate code outside its mapping, so both
                    // cases count as missing.
                    if ((drExt["cod_tot_parcial"] == DBNull.Value || cod_tot_parcial.Equals("-1")))
                    {
                        lstNull.Add(strAliquota);
                    }
                    if ((cst_pis.Equals("-1")))
                    {
                        lstNull.Add(strPIS);
                    }
                    if ((cst_cofins.Equals("-1")))
                    {
                        lstNull.Add(strCofins);
                    }

                    // Gaps are reported and counted only for products that already exist in Solus.
                    if (!(findihs.Equals(-1)))
                    {
                        if (lstNull.Count > 0)
                        {
                            // Each row with gaps raises _errorCount by one, which makes
                            // ImportarPerfisFiscais return false.
                            _errorCount++;
                            string strNull = "";
                            foreach (string x in lstNull)
                            {
                                strNull += x;
                            }
                            TratarErro(strErroProdutos, id_produto.ToString(), descricao, strNull, codbarra);
                        }
                        else
                        {
                            if (validarErroProduto(id_produto))
                            {
                                InserirProdutoTributacao(drExt);
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached only when _dtExterno is null. The problem is recorded as a product error
                // with no id.
                TratarErro(strErroProdutos, "", "Produto Fiscal", "Não foi possível importar os perfis fiscais de produtos.", "");
            }
        }
    }
}
