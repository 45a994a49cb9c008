/*
 * Copies data from the legacy database behind _dbConnExterno into the database behind
 * _dbConnSolus: product compositions, promotions with their items, remote-print settings per
 * product, and COFINS rates and CST codes. Most areas follow one pattern. A public Importar method
 * resets _errorCount, a PreencheDataTable method runs a query on the legacy connection and stores
 * the rows in the shared _dtExterno field, and a Valida method walks those rows, updating progress
 * through EditarMsgEtapa and writing each row. Because _dtExterno is shared, each fill must run
 * just before its Valida step. Failed queries are wrapped and rethrown, while failed row writes
 * are reported and the loop continues.
 */
namespace Integrador.TiposServico.DBSolusAntigo
{
    using ClsSerializar;
    using Draberix.Framework.Core;
    using Draberix.Framework.Data;
    using Draberix.Framework.IO;
    using Draberix.Framework.Log;
    using Draberix.Framework.Windows.Management;
    using Draberix.Framework.Handling;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Text;


    public partial class ImportacaoSolusAntigo
    {
        #region Produto Composição
        /// <summary>
        /// Walks the composition rows already loaded in _dtExterno and picks one action per row. If
        /// either composition id is -1 the row is removed. Otherwise rows rejected by
        /// validarErroProduto are skipped, rows with id_prod -1 are inserted, and the remaining
        /// rows are updated only under the condition below. A null _dtExterno only writes a log
        /// message.
        /// </summary>
        private void ValidaProdutoComposicao(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    int id_produto = drExt["id_prod"].ToInt32();
                    int id_produto_item = drExt["id_item"].ToInt32();
                    int id_composicao = drExt["id_comp"].ToInt32();
                    int id_composicao_item = drExt["id_comp_item"].ToInt32();
                    DateTime dtalter_externo = drExt["dtalter"].ToDateTime();
                    DateTime dtAlter_Cloud = drExt["datahora_alteracao"].ToDateTime();

                    // Both composition ids must be present for the insert and update paths; a -1
                    // in either one sends the row to RemoverProdutoComposicao.
                    if (id_composicao != -1 && id_composicao_item != -1)
                    {
                        // The product-level check gates both insert and update; a rejected row is
                        // left untouched, not removed.
                        if (validarErroProduto(id_produto))
                        {
                            if (id_produto != -1)
                            {
                                // Updates only when the item ids agree and the legacy timestamp is
                                // not older than the stored one. Equal timestamps still update
                                // because the test is >=. A legacy row older than the stored one
                                // is skipped without any report.
                                if (id_produto_item == id_composicao_item && dtalter_externo >= dtAlter_Cloud)
                                {
                                    InserirAtualizarProdutoComposicao(drExt, false);
                                }
                            }
                            else
                            {
                                // id_prod of -1 marks a composition with no existing row, so it is
                                // inserted instead.
                                InserirAtualizarProdutoComposicao(drExt, true);
                            }
                        }
                    }
                    else
                    {
                        RemoverProdutoComposicao(drExt);
                    }
                }
            }
            else
            {
                GravaLog("Não foi possível importar o cadastro de produtos embalagem.");
            }
        }

        /// <summary>
        /// Deletes the company's composition rows that match the row's id_prod and id_item. Both
        /// values pass through ToInt32 before they are put into the SQL text, so only numbers reach
        /// the statement. Exceptions are reported per row and not rethrown.
        /// </summary>
        private void RemoverProdutoComposicao(DataRow drExt)
        {
            try
            {
                string SQL =
                    "delete from cad_produto_composicao " +
                    "where id_empresa = " + ID_Empresa.ToString() + " " +
                    "and id_produto = " + drExt["id_prod"].ToInt32().ToString() + " " +
                    "and id_produto_item = " + drExt["id_item"].ToInt32().ToString(); ;

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;
                bool ok = command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // The error report is keyed by the parent product id, with the composite barcode
                // passed as extra detail.
                TratarRelatorioErros(strErroProdutos, drExt["id_prod"].AsString(), "Produto Composição", ex, drExt["CODBARRA_COMP"].AsString());
            }
        }

        /// <summary>
        /// The insert flag chooses between a full insert and an update of the price, quantity,
        /// discount and alteration time. Both statements take their values from named parameters
        /// filled from the same row.
        /// </summary>
        private void InserirAtualizarProdutoComposicao(DataRow drExt, bool insert)
        {
            try
            {
                string SQL;

                if (insert)
                {
                    SQL = "insert into cad_produto_composicao " +
                           "(id_empresa, id_produto, id_produto_item, vlr_preco_custo, qtde, vlr_bruto, perc_desconto, datahora_alteracao, datahora_insercao)" +
                           "values (@id_empresa, @id_produto, @id_produto_item, @vlr_preco_custo, @qtde, " +
                               "@vlr_bruto, @perc_desconto, @datahora_alteracao, @datahora_insercao)";
                }
                else
                {
                    SQL = "update cad_produto_composicao set " +
                          "vlr_preco_custo = @vlr_preco_custo, qtde = @qtde, vlr_bruto = @vlr_bruto, " +
                          "perc_desconto = @perc_desconto, datahora_alteracao = @datahora_alteracao " +
                          "where id_produto= @id_produto " +
                          "and id_produto_item = @id_produto_item ";
                }

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;
                if (insert)
                {

                    // The update text does not reference @id_empresa or @datahora_insercao, so
                    // these two are bound only for the insert.
                    command.Parameters["@id_empresa"] = ID_Empresa;
                    // The insertion time is the legacy alteration time dtalter, not the moment of
                    // import.
                    command.Parameters["@datahora_insercao"] = drExt["dtalter"];
                }
                // The composition columns id_comp and id_comp_item supply the product and item
                // keys for both statements, not id_prod and id_item.
                command.Parameters["@id_produto"] = drExt["id_comp"];
                command.Parameters["@id_produto_item"] = drExt["id_comp_item"];
                command.Parameters["@vlr_preco_custo"] = drExt["PRECOCUSTO"];
                command.Parameters["@qtde"] = drExt["QTDE"];
                command.Parameters["@vlr_bruto"] = drExt["SUBTOTAL"];
                command.Parameters["@perc_desconto"] = drExt["PERC_DESC"];
                command.Parameters["@datahora_alteracao"] = drExt["dtalter"];
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_comp"].AsString(), "Produtos Composição", ex, drExt["CODBARRA_COMP"].AsString());
            }
        }
        #endregion

        #region Promoções
        /// <summary>
        /// Runs two passes over promotions. The first refills _dtExterno with promotions already
        /// present and open in the target and updates them. The second refills it with new open
        /// promotions from the legacy side and inserts them. Each pass also syncs the items of each
        /// promotion. Returns false when any item sync raised _errorCount.
        /// </summary>
        public bool ImportarPromocao(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTablePromocao(true)) // realiza a atualização dos registros que já existem na tabela promoção
            {
                ValidaPromocao(etapa);
            }
            if (PreencheDataTablePromocao(false)) // realiza a importação de novos registros na tabela promoção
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
        /// Builds the promotion query against the legacy CDPROMOCAO table and left-joins the target
        /// promocao table through the BdSolusComplemento prefix. That prefix is concatenated
        /// directly before the table name, so it must carry its own separator. Returns true or
        /// throws, so the caller's if never blocks the Valida step.
        /// </summary>
        private bool PreencheDataTablePromocao(bool update)
        {
            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select isnull(promo.id_promocao, -1) as id_promocao, p.CODPROMO as id_externo, ");
                SQL.Append("p.STATUS as cod_status, p.DATADE as data_inicio, p.DATAATE as data_final, p.obs, ");
                // The no-expiry flag 'S' becomes the text 'True', and anything else becomes
                // 'False'. The text is later written into sem_data_final.
                SQL.Append("case p.PROMO_SEM_VENC when 'S' then 'True' else 'False' end as sem_data_final ");
                SQL.Append("from CDPROMOCAO p ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                // The join matches the target id_promocao to the legacy CODPROMO, so a promotion
                // keeps the legacy code as its id; -1 means there is no target row yet.
                SQL.Append("promocao promo on promo.id_promocao = p.CODPROMO ");
                if (update)
                {
                    // Update mode: only promotions that already exist in the target and still have
                    // status 'AB' there.
                    SQL.Append("where isnull(promo.id_promocao, -1) != -1 ");
                    SQL.Append("and promo.cod_status = 'AB'; ");
                }
                else
                {
                    // New mode: the promotion is absent from the target, has legacy status 'AB',
                    // and either never expires or has DATAATE on or after today.
                    SQL.Append("where isnull(promo.id_promocao, -1) = -1 ");
                    SQL.Append("and p.STATUS = 'AB' and (");
                    // Today is sent as day-first text in the form dd/MM/yyyy, so the comparison
                    // depends on the server reading that text as a day-first date.
                    SQL.Append("p.PROMO_SEM_VENC = 'S' or p.DATAATE >= '").Append(System.DateTime.Now.ToString("dd/MM/yyyy")).Append("')");
                }

                // Cleared before the query, so if the fetch throws, the table from the previous
                // step is no longer held.
                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());
                return true;
            }
            catch (Exception ex)
            {
                // Wraps and rethrows; ImportarPromocao does not catch it, so a failed query ends
                // the whole promotion import.
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// For each promotion row accepted by validarErroPromocao, an existing promotion is updated
        /// and its items are resynced, and a new promotion is inserted and its items are imported.
        /// A null _dtExterno only logs a message.
        /// </summary>
        private void ValidaPromocao(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    int id_promocao = drExt["id_promocao"].ToInt32();
                    int idAntigo_promocao = drExt["id_externo"].ToInt32();
                    if (validarErroPromocao(idAntigo_promocao))
                    {
                        if (id_promocao != -1)
                        {
                            AtualizarPromocao(drExt);
                            // This call reassigns _dtExterno to the item rows. The foreach above
                            // keeps enumerating the Rows of the promotion table it started with,
                            // so the outer loop is not affected.
                            ImportarPromocaoItem(id_promocao, true);
                        }
                        else
                        {
                            InserirPromocao(drExt);
                            // Uses the legacy code because InserirPromocao has just stored that
                            // code as id_promocao, so the inner join in the item query finds the
                            // new promotion.
                            ImportarPromocaoItem(idAntigo_promocao, false);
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
        /// Syncs the items of one promotion. Legacy items are inner-joined to the target promotion
        /// and left-joined to the target product, so an item whose product is missing in the target
        /// comes back with an empty id_produto. In update mode each product is looked up in the
        /// target and then updated or inserted, and target items whose product is no longer listed
        /// in the legacy data are deleted. Any exception raises _errorCount and is reported through
        /// TratarErro.
        /// </summary>
        private void ImportarPromocaoItem(int id_promocao, bool atualizacao)
        {
            try
            {
                long QtdItensPromoCloud = 0;
                DataTable dtItensDaPromocaoCloudCompleto = new DataTable();
                List<string> ListaIdsPromoExterno = new List<string>();
                List<string> listaIdsPromoCloud = new List<string>();
                string SQLPromocaoItem = "select promo.id_promocao, p.id_produto, pri.PRECOVEND, pri.PERCENTUAL, " +
                    "pri.PRECOPROMO, pri.STATUS, pri.DESCRICAO, pri.CODPROMO " +
                    "from CDPROMOCAOITEM pri " +
                    "left join CDPRODUTOS pro on pro.CODBARRA = pri.CODBARRA " +
                    "join " + BdSolusComplemento + "promocao promo on promo.id_promocao = pri.CODPROMO " +
                    "left join " + BdSolusComplemento + "cad_produto p on p.id_produto = pro.CODPROD " +
                    "where promo.id_promocao = " + id_promocao;

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQLPromocaoItem);
                // One id is generated before the loop and advanced locally after each insert. For
                // example, if GenerateID returns 40, three inserts use ids 40, 41 and 42.
                long id = _dbConnSolus.GenerateID("promocao_item", "id_promocao_item"); // gerando a próxima id para inserir o item da promoção

                if (atualizacao)
                {
                    dtItensDaPromocaoCloudCompleto = PreencheDataTablePromocaoCloudCompleto(id_promocao);
                    if (!dtItensDaPromocaoCloudCompleto.IsNull())
                        if (dtItensDaPromocaoCloudCompleto.Rows.Count > 0)
                            QtdItensPromoCloud = dtItensDaPromocaoCloudCompleto.Rows.Count;
                }

                foreach (DataRow drExt in this._dtExterno.Rows)
                {
                    // A null id_produto converts to an empty string through DBNull.ToString, so
                    // items whose product is unknown in the target are skipped.
                    if (!string.IsNullOrEmpty(drExt["id_produto"].ToString()))
                    {
                        if (atualizacao)
                        {
                            // Records every legacy product so the delete step below keeps its
                            // target item.
                            ListaIdsPromoExterno.Add(drExt["id_produto"].ToString());
                            DataTable dtProdutoPromocaoCloud = PreencheDataTablePromocaoItemCloud(id_promocao, drExt["id_produto"].ToString());
                            if (!dtProdutoPromocaoCloud.IsNull())
                            {
                                if (dtProdutoPromocaoCloud.Rows.Count > 0)
                                {
                                    // Takes the id_promocao_item of the first matching target row
                                    // and updates that row in place.
                                    Int64 id_plano_rec = dtProdutoPromocaoCloud.Rows[0]["id_promocao_item"].ToString().ToInt64();
                                    AtualizarPromocaoItem(drExt, id_plano_rec);
                                }
                                else
                                {
                                    // Not in the target yet: insert with the next id and advance
                                    // the counter.
                                    InserirPromocaoItem(drExt, id);
                                    id++;
                                }
                            }
                            else
                            {
                                InserirPromocaoItem(drExt, id);
                                id++;
                            }
                        }
                        else
                        {
                            // Insert mode: every item with a known product is inserted without any
                            // lookup.
                            InserirPromocaoItem(drExt, id);
                            id++;
                        }
                    }
                }

                if (atualizacao)
                {
                    // Cloud items whose product is missing from the legacy list are removed.
                    // Example: the cloud has products 10, 11 and 12 and legacy returns 10, 11 and
                    // 13, so 12 is deleted.
                    if (!dtItensDaPromocaoCloudCompleto.IsNull())
                    {
                        // Collects the product ids of all target items that were read before any
                        // of this call's inserts.
                        foreach (DataRow drCloud in dtItensDaPromocaoCloudCompleto.Rows)
                        {
                            listaIdsPromoCloud.Add(drCloud["id_produto"].ToString());
                        }

                        // Except compares the ids as strings and returns each target product that
                        // is absent from the legacy list once.
                        var output = listaIdsPromoCloud.Except<string>(ListaIdsPromoExterno).ToList();
                        string ids = "";
                        // Joins the ids with commas; for example, ["12", "15"] becomes "12,15" for
                        // the IN list.
                        for (int i = 0; i < output.Count(); i++)
                        {
                            ids += (ids == "" ? output[i] : "," + output[i]);
                        }

                        string sqlExclusao = "Delete promocao_item where id_promocao = " + id_promocao.ToString() + " and id_produto in (" + ids + ");";

                        // The delete runs only when something was found, since an empty list would
                        // produce an empty "in ()" clause.
                        if (output.Count > 0)
                            _dbConnSolus.ExecuteNonQuery(sqlExclusao);
                    }

                }
            }
            catch (Exception ex)
            {
                // Raising _errorCount here is what makes ImportarPromocao return false.
                _errorCount++;
                TratarErro("Promoções", "", "Itens Promoção", "Erro na consulta no banco de dados. " + ex.Message, "");
            }
        }

        /// <summary>
        /// Inserts a target promotion whose id_promocao is the legacy code id_externo. The
        /// insertion and alteration times are both _dtUltimoEnvioProdCfg, converted with its
        /// default ToString, quoted, and written straight into the SQL text. The other columns come
        /// from parameters.
        /// </summary>
        private void InserirPromocao(DataRow drExt)
        {
            try
            {
                string SQL = "insert into promocao" +
                    "(id_empresa,id_promocao,cod_status,data_inicio,data_final,obs,datahora_insercao,datahora_alteracao,sem_data_final) values" +
                    "(@id_empresa,@id_promocao,@cod_status,@data_inicio,@data_final,@obs," + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + "," + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + ",@sem_data_final);";

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;

                command.Parameters["@id_empresa"] = ID_Empresa;
                command.Parameters["@id_promocao"] = drExt["id_externo"];
                command.Parameters["@cod_status"] = drExt["cod_status"];
                command.Parameters["@data_inicio"] = drExt["data_inicio"];
                command.Parameters["@data_final"] = drExt["data_final"];
                command.Parameters["@obs"] = drExt["obs"];
                command.Parameters["@sem_data_final"] = drExt["sem_data_final"];

                bool ok = command.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                // Reports the failure under the promotion errors, keyed by the legacy code.
                TratarRelatorioErros(strErroPromocoes, drExt["id_externo"].AsString(), "Promoção", ex, drExt["id_externo"].AsString());
            }
        }

        /// <summary>
        /// Updates a target promotion by id_promocao with the row's status, dates, notes and
        /// no-expiry flag. The alteration time here is the current local time as text, not
        /// _dtUltimoEnvioProdCfg as in the insert.
        /// </summary>
        private void AtualizarPromocao(DataRow drExt)
        {
            try
            {
                string SQL = "update promocao set cod_status = @cod_status, " +
                        "data_inicio = @data_inicio, data_final = @data_final, obs = @obs, sem_data_final = @sem_data_final, datahora_alteracao = " + DateTime.Now.ToString().ToQuoted() + "where id_promocao = @id_promocao;";

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;

                command.Parameters["@id_promocao"] = drExt["id_promocao"];
                command.Parameters["@cod_status"] = drExt["cod_status"];
                command.Parameters["@data_inicio"] = drExt["data_inicio"];
                command.Parameters["@data_final"] = drExt["data_final"];
                command.Parameters["@obs"] = drExt["obs"];
                command.Parameters["@sem_data_final"] = drExt["sem_data_final"];

                bool ok = command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroPromocoes, drExt["id_externo"].AsString(), "Promoção", ex, drExt["id_externo"].AsString());
            }
        }

        /// <summary>
        /// Reads the target items of one promotion for one product. id_produto is appended as raw
        /// text, so it must be numeric; the caller passes the value read from a data row. An empty
        /// result means the product is not yet in the promotion.
        /// </summary>
        private DataTable PreencheDataTablePromocaoItemCloud(int id_promocao, string id_produto)
        {
            try
            {
                DataTable dtProdutoPromocaoCloud = new DataTable();
                string SQLProdutoPromocao = "select promo.id_promocao, pri.id_produto , pri.descricao_produto, pri.id_promocao_item from promocao_item pri " +
                     "join promocao promo on promo.id_promocao = pri.id_promocao " +
                     "where promo.id_promocao = " + id_promocao.ToString() + " and pri.id_produto = " + id_produto;

                dtProdutoPromocaoCloud = _dbConnSolus.GetDataTable(SQLProdutoPromocao.AsString());

                return dtProdutoPromocaoCloud;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta da tabela promocao_item no banco de dados cloud.", ex);
            }
        }

        /// <summary>
        /// Reads every target item of one promotion. The item sync uses this list to find the items
        /// it must delete.
        /// </summary>
        private DataTable PreencheDataTablePromocaoCloudCompleto(int id_promocao)
        {
            try
            {
                DataTable dtProdutoPromocaoCloud = new DataTable();
                string SQLProdutoPromocao = "select promo.id_promocao, pri.id_produto , pri.descricao_produto, pri.id_promocao_item from promocao_item pri " +
                     "join promocao promo on promo.id_promocao = pri.id_promocao " +
                     "where promo.id_promocao = " + id_promocao.ToString();

                dtProdutoPromocaoCloud = _dbConnSolus.GetDataTable(SQLProdutoPromocao.AsString());

                return dtProdutoPromocaoCloud;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta da tabela promocao_item no banco de dados cloud.", ex);
            }
        }

        /// <summary>
        /// Overload that loads the items of all promotions at once and runs them through
        /// ValidaPromocaoItem. Returns false only if _errorCount was raised during the run.
        /// </summary>
        public bool ImportarPromocaoItem(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTablePromocaoItem()) // REALIZA A IMPORTAÇÃO DOS ITENS DA PROMOÇÃO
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

        /// <summary>
        /// Unlike the per-promotion query, this one joins promotions and products on the target
        /// id_externo columns instead of on their ids.
        /// </summary>
        private bool PreencheDataTablePromocaoItem()
        {
            try
            {
                string SQLPromocaoItem = "select promo.id_promocao, p.id_produto, pri.PRECOVEND, pri.PERCENTUAL, " +
                    "pri.PRECOPROMO, pri.STATUS, pri.DESCRICAO, pri.CODPROMO " +
                    "from CDPROMOCAOITEM pri " +
                    "left join CDPRODUTOS pro on pro.CODBARRA = pri.CODBARRA " +
                    "join " + BdSolusComplemento + "promocao promo on promo.id_externo = pri.CODPROMO " +
                    "left join " + BdSolusComplemento + "cad_produto p on p.id_externo = pro.CODPROD";

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQLPromocaoItem.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Walks the loaded item rows, updating progress and calling validarErroPromocao with each
        /// row's CODPROMO. A null table only logs a message.
        /// </summary>
        private void ValidaPromocaoItem(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    int codigo = drExt["CODPROMO"].ToInt32();
                    if (validarErroPromocao(codigo))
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
        /// Inserts one promotion item under the given id, with both timestamps set to
        /// _dtUltimoEnvioProdCfg. A product id of 0 returns without inserting, yet the caller still
        /// advances its counter, which leaves a gap in the ids.
        /// </summary>
        private void InserirPromocaoItem(DataRow drExt, long ID)
        {
            try
            {
                int id_produto = drExt["id_produto"].ToInt32();
                if (id_produto == 0)
                    return;

                string SQL = "insert into promocao_item" +
                    "(id_empresa,id_promocao_item,id_promocao,id_produto,vlr_preco_venda,perc_desconto,vlr_preco_promo,cod_status,descricao_produto" +
                    ",datahora_insercao,datahora_alteracao) values" +
                    "(@id_empresa,@id_promocao_item,@id_promocao,@id_produto,@vlr_preco_venda,@perc_desconto,@vlr_preco_promo,@cod_status,@descricao_produto," +
                    _dtUltimoEnvioProdCfg.ToString().ToQuoted() + "," + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + ")";

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;

                command.Parameters["@id_empresa"] = ID_Empresa;
                command.Parameters["@id_promocao_item"] = ID;
                command.Parameters["@id_promocao"] = drExt["id_promocao"];
                command.Parameters["@id_produto"] = id_produto;
                command.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                command.Parameters["@perc_desconto"] = drExt["PERCENTUAL"];
                command.Parameters["@vlr_preco_promo"] = drExt["PRECOPROMO"];
                command.Parameters["@cod_status"] = drExt["STATUS"];
                command.Parameters["@descricao_produto"] = drExt["DESCRICAO"];

                bool ok = command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                // Failures are reported per item under the promotion errors, keyed by CODPROMO.
                TratarRelatorioErros(strErroPromocoes, drExt["CODPROMO"].AsString(), "Itens Promoção", ex, drExt["CODPROMO"].AsString());
            }
        }

        private void AtualizarPromocaoItem(DataRow drExt, long idPromocaoItemCloud)
        {
            try
            {
                string SQL = "update promocao_item set  id_empresa = @id_empresa,id_promocao_item = @id_promocao_item,id_promocao = @id_promocao,  " +
                    "id_produto = @id_produto,vlr_preco_venda = @vlr_preco_venda, perc_desconto = @perc_desconto,vlr_preco_promo = @vlr_preco_promo,cod_status = @cod_status,  " +
                    "descricao_produto = @descricao_produto, datahora_insercao = " + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + " , datahora_alteracao = " + _dtUltimoEnvioProdCfg.ToString().ToQuoted() + 
                    " where id_promocao_item = " + idPromocaoItemCloud.ToString();

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;

                command.Parameters["@id_empresa"] = ID_Empresa;
                command.Parameters["@id_promocao_item"] = idPromocaoItemCloud;
                command.Parameters["@id_promocao"] = drExt["id_promocao"];
                command.Parameters["@id_produto"] = drExt["id_produto"];
                command.Parameters["@vlr_preco_venda"] = drExt["PRECOVEND"];
                command.Parameters["@perc_desconto"] = drExt["PERCENTUAL"];
                command.Parameters["@vlr_preco_promo"] = drExt["PRECOPROMO"];
                command.Parameters["@cod_status"] = drExt["STATUS"];
                command.Parameters["@descricao_produto"] = drExt["DESCRICAO"];

                bool ok = command.ExecuteNonQuery() > 0;
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroPromocoes, drExt["CODPROMO"].AsString(), "Itens Promoção", ex, drExt["CODPROMO"].AsString());
            }
        }
        #endregion

        #region Impressão Remota

        /// <summary>
        /// Imports remote-print settings for products changed between the last import time and the
        /// last send time, then inserts each row. Returns false only if _errorCount was raised.
        /// </summary>
        public bool ImportarProdutoImpressao(string etapa, DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            _errorCount = 0;
            if (PreencheDataTableProdutoImpressao(dtUltimoImportacaoProduto, dtUltimoEnvioProduto))
            {
                ValidaProdutoImpressao(etapa);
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

        private bool PreencheDataTableProdutoImpressao(DateTime dtUltimoImportacaoProduto, DateTime dtUltimoEnvioProduto)
        {
            // When _integra is set, the filter that drops products with INATIVO 's' is stored in
            // the shared inativo field. When it is not set, the query uses whatever inativo
            // already holds.
            if (_integra)
            {
                inativo = " isnull(p.INATIVO, '') != 's' and ";
            }

            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select pr.id_produto, og.id_origem_impressao, dr.id_dual_remota, ");
                // Combines DTALTER and HRALTER into one datetime. A missing value becomes
                // 1900-01-01, so such products fall below any later lower bound and are never
                // selected.
                SQL.Append("isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) as dtalter, ");
                SQL.Append("isnull(poi.datahora_alteracao, '1900-01-01') as datahora_alteracao ");
                SQL.Append("from CDPRODUTOORIGEM po ");
                SQL.Append("join CDPRODUTOS p on po.CODPROD = p.CODPROD ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                SQL.Append("cad_produto pr on pr.id_produto = po.CODPROD ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                SQL.Append("cad_origem_impressao og on og.id_origem_impressao = po.IDCDORIGEM ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                SQL.Append("cad_dual_remota dr on dr.id_dual_remota = po.CODIMP_REMOTA ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                // Left-joins the existing target print row for the same product, print origin and
                // remote printer.
                SQL.Append("cad_produto_impressao poi on poi.id_produto = pr.id_produto and poi.id_dual_remota = dr.id_dual_remota and poi.id_origem_impressao = og.id_origem_impressao where ");
                SQL.Append(inativo);
                // The window is strictly after the last import and up to and including the last
                // send. A product changed exactly at dtUltimoEnvioProduto is included now, and the
                // next run skips it when that time becomes its lower bound.
                SQL.Append("isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) > ");
                // Both bounds are sent as day-first text in the form dd/MM/yyyy HH:mm:ss.
                SQL.Append("'").Append(dtUltimoImportacaoProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");
                SQL.Append(" and isnull((cast(p.DTALTER as datetime) + CAST(p.HRALTER AS DATETIME)), cast('01-01-1900' as datetime)) <= ");
                SQL.Append("'").Append(dtUltimoEnvioProduto.ToString("dd/MM/yyyy HH:mm:ss")).Append("'");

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
        /// Every fetched row is handed to InserirProdutoImpressao; no row is checked for an
        /// existing entry first. A null table only logs a message.
        /// </summary>
        private void ValidaProdutoImpressao(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    InserirProdutoImpressao(drExt);
                }
            }
            else
            {
                GravaLog("Não foi possível importar a configuração de impressão remota de produtos.");
            }
        }

        /// <summary>
        /// Inserts one product, origin and remote printer link for the company. All values are
        /// bound as strings taken from the row.
        /// </summary>
        private void InserirProdutoImpressao(DataRow drExt)
        {
            try
            {
                string SQL = "insert into cad_produto_impressao (id_empresa, id_produto, " +
                    "id_origem_impressao, id_dual_remota, datahora_insercao, datahora_alteracao) values " +
                    "(@id_empresa, @id_produto, @id_origem_impressao, @id_dual_remota, @datahora_insercao, @datahora_alteracao)";

                DatabaseCommand command = new DatabaseCommand(_dbConnSolus);
                command.CommandText = SQL;

                command.Parameters["@id_empresa"] = ID_Empresa;
                command.Parameters["@id_produto"] = drExt["id_produto"].AsString();
                command.Parameters["@id_origem_impressao"] = drExt["id_origem_impressao"].AsString();
                command.Parameters["@id_dual_remota"] = drExt["id_dual_remota"].AsString();
                // Both the insertion and the alteration time are the legacy alteration time
                // computed in the query.
                command.Parameters["@datahora_insercao"] = drExt["dtalter"].AsString();
                command.Parameters["@datahora_alteracao"] = drExt["dtalter"].AsString();

                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                TratarRelatorioErros(strErroProdutos, drExt["id_produto"].AsString(), "Impressão Remota", ex, drExt["id_produto"].AsString());
            }
        }

        #endregion

        #region Impostos

        /// <summary>
        /// Fills in missing tax codes directly in the legacy CDPRODUTOS table. Null or zero PIS and
        /// COFINS CST ids are set to the id of CST '99'. A missing CFOP is set to '5405' when the
        /// product's ECF rate code equals the rate whose DESCRECF is 'F', and to '5102' otherwise.
        /// Rows that already have values are not touched.
        /// </summary>
        private bool PrepararDadosFiscais()
        {
            _errorCount = 0;
            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("DECLARE @IDCSTPIS INT, @IDCSTCOFINS INT; ");
                SQL.Append("SELECT @IDCSTPIS  = id_fis_cst_pis FROM fis_cst_pis WHERE cod_cst_pis = '99'; ");
                SQL.Append("UPDATE CDPRODUTOS SET CODCSTPIS = @IDCSTPIS WHERE CODCSTPIS IS NULL OR CODCSTPIS = 0; ");
                SQL.Append("SELECT @IDCSTCOFINS  = id_fis_cst_cofins FROM fis_cst_cofins WHERE cod_cst_cofins = '99'; ");
                SQL.Append("UPDATE CDPRODUTOS SET CODCSTCOFINS = @IDCSTCOFINS WHERE CODCSTCOFINS IS NULL OR CODCSTCOFINS = 0; ");
                SQL.Append("DECLARE @CODALIQF INT; ");
                SQL.Append("SELECT @CODALIQF = CODALIQ FROM CDALIQUOTA WHERE DESCRECF = 'F'; ");
                // Under SQL null rules, a product with a null CODALIQECF, or a lookup that finds
                // no 'F' rate, matches neither CFOP update and keeps its empty CFOP.
                SQL.Append("UPDATE CDPRODUTOS SET CODCFOP = '5102' WHERE CODALIQECF <> @CODALIQF AND (CODCFOP IS NULL OR CODCFOP = 0); ");
                SQL.Append("UPDATE CDPRODUTOS SET CODCFOP = '5405' WHERE CODALIQECF = @CODALIQF AND (CODCFOP IS NULL OR CODCFOP = 0); ");

                _dbConnExterno.ExecuteNonQuery(SQL.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        #region Alíquota COFINS

        /// <summary>
        /// Creates the target COFINS rate rows that the legacy products use but the target lacks.
        /// Returns false only if _errorCount was raised.
        /// </summary>
        public bool ImportarAliquotasCofins(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTableAliquotasCofins())
            {
                ValidaAliquotasCofins(etapa);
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
        /// Lists each distinct legacy COFINS percentage, with null read as 0, that has no matching
        /// target rate. For example, if products carry 7.6, 7.6 and 3 and the target already has 3,
        /// one row for 7.6 is returned.
        /// </summary>
        private bool PreencheDataTableAliquotasCofins()
        {
            if (_integra)
            {
                inativo = " isnull(p.INATIVO, '') != 's' and ";
            }

            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select distinct isnull(P.PERCCOFINS, 0) as perc_cofins from CDPRODUTOS P ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                SQL.Append("fis_aliquota_cofins AC ON isnull(P.PERCCOFINS, 0) = AC.perc_aliquota_cofins ");
                // inativo ends with "and", so it must come before the final condition; when it is
                // empty, the where clause keeps only the missing-rate check.
                SQL.Append("where " + inativo + " isnull(AC.id_aliquota_cofins, -1) = -1");

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(SQL.AsString());
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        private void ValidaAliquotasCofins(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                // One generated id is advanced after each row, so the new rates get consecutive
                // ids.
                long ID = _dbConnSolus.GenerateID("fis_aliquota_cofins", "id_aliquota_cofins");
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    InserirAliquotasCofins(drExt, ID);
                    ID++;
                }
            }
            else
            {
                GravaLog("Não foi possível importar as alíquotas de COFINS.");
            }
        }

        private void InserirAliquotasCofins(DataRow drExt, long ID)
        {
            try
            {
                // Builds the whole insert as text. The company id, new id and percentage are
                // inlined, the description is fixed, and both timestamps come from the server's
                // sysdatetime().
                string SQL = "insert into fis_aliquota_cofins(id_empresa,id_aliquota_cofins, descricao,perc_aliquota_cofins,inativo,datahora_alteracao,datahora_insercao)" +
                    " values (" + ID_Empresa.ToString() + ", " + ID.ToString() + ", 'Alíquota importada do cadastro atual', " +
                    drExt["perc_cofins"].ToDecimal().ToDecimalCultureFormat(CultureInfo.GetCultureInfo("en-US").NumberFormat) + ", 'False', sysdatetime(), sysdatetime())";

                _dbConnSolus.ExecuteNonQuery(SQL);
                return;
            }
            catch (Exception ex)
            {
                // Failures are reported under "Tributos" without the percentage that failed.
                TratarRelatorioErros("Tributos", "", "Alíquotas COFINS", ex, "");
            }
        }
        #endregion

        #region Códigos CST COFINS

        /// <summary>
        /// Creates the target COFINS CST codes that the legacy products use but the target lacks.
        /// Returns false only if _errorCount was raised.
        /// </summary>
        public bool ImportarCstCofins(string etapa)
        {
            _errorCount = 0;
            if (PreencheDataTableCstCofins())
            {
                ValidaCstCofins(etapa);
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
        /// Lists each distinct CST record referenced by a legacy product whose code has no target
        /// row. It takes the code, entry/exit type, description and operation type, and sets
        /// destaca_cofins to 1 and substituicao_tributaria to 0 as constants.
        /// </summary>
        private bool PreencheDataTableCstCofins()
        {
            if (_integra)
            {
                inativo = " isnull(p.INATIVO, '') != 's' and ";
            }

            try
            {
                StringBuilder SQL = new StringBuilder();
                SQL.Append("select distinct CC.COD_CST_COFINS AS cod_cst_cofins_saida, ");
                SQL.Append("CC.TIPOES AS tipo_entrada_saida, CC.descricao, ");
                SQL.Append("1 AS destaca_cofins, CC.tipooperacao AS tipo_operacao, 0 AS substituicao_tributaria ");
                SQL.Append("from CDPRODUTOS P ");
                SQL.Append("INNER JOIN FIS_CST_COFINS CC ON P.CODCSTCOFINS = CC.ID_FIS_CST_COFINS ");
                SQL.Append("left join ").Append(BdSolusComplemento);
                SQL.Append("fis_cst_cofins c on cc.cod_cst_cofins = c.cod_cst_cofins ");
                // inativo starts with a space, so "where" and the filter stay separated; when it
                // is empty, the literal that follows supplies the space.
                SQL.Append("where" + inativo + " isnull(c.cod_cst_cofins, -1)=-1");

                string sQuery = SQL.ToString();

                _dtExterno = null;
                _dtExterno = _dbConnExterno.GetDataTable(sQuery);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na consulta no banco de dados.", ex);
            }
        }

        /// <summary>
        /// Hands each fetched CST row to InserirCstCofins while updating progress. A null table
        /// only logs a message.
        /// </summary>
        private void ValidaCstCofins(string etapa)
        {
            if (!_dtExterno.IsNull())
            {
                int count = 0;
                int total = _dtExterno.Rows.Count;
                foreach (DataRow drExt in _dtExterno.Rows)
                {
                    count++;
                    EditarMsgEtapa(etapa, count, total);
                    InserirCstCofins(drExt);
                }
            }
            else
            {
                GravaLog("Não foi possível importar os CSTs de COFINS.");
            }
        }

        #endregion

        #endregion
    }
}
