/*
 * Saves kitchen display orders, their items, observations and monitor links, and marks cancelled
 * items, through the data repository. Each save first inserts a header row, whose identity becomes
 * saleOrder.Id. Each item row then takes that Id, and the item's own identity becomes item.Id,
 * which the observation and monitor rows use. Writes run inside one repository transaction that is
 * rolled back and rethrown on any exception, and the write connection is closed in every case.
 * Product sector lookups and the monitor load queries go through the read path, outside that
 * transaction.
 */
namespace Draberix.Kds.Infrastructure.Services
{
    using Dapper;
    using Draberix.Kds.Application.Model;
    using Draberix.Kds.Application.Services;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class DbSolusSaleOrderService: IDbSolusSaleOrderService
    {
        private IDataRepositoryService _repository;

        public DbSolusSaleOrderService(IDataRepositoryService repository)
        {
            _repository = repository;
        }

        public DateTime GetServerDateTime()
        {
            return _repository.QueryFirst<DateTime>("SELECT GETDATE() AS DATA");
        }

        public int GetClosingMovementHour()
        {
            // A missing row and a NULL value both give null here.
            TimeSpan? closingMovementTimeSpan = _repository.QueryFirstOrDefault<TimeSpan?>("select HRMOVTO from PARAM_VENDAS");

            if (closingMovementTimeSpan == null)
                return 0;
            else
                return closingMovementTimeSpan.Value.Hours;
        }
        public void SaveSaleOrder(SaleOrder saleOrder)
        {
            // Open must come before BeginTransaction, because the transaction is started on the
            // write connection.
            _repository.Open();
            _repository.BeginTransaction();

            try
            {
                // Must run first, because it sets saleOrder.Id, which every item row references.
                InsertIntoSaleOrderTable(saleOrder);

                foreach (SaleOrderItem item in saleOrder.Items)
                {
                    // Sets item.Id, which the item observation and the monitor link that follow
                    // depend on.
                    InsertIntoSaleOrderItemTable(item, saleOrder);
                    
                    if(!string.IsNullOrEmpty(item.Observation)) 
                        InsertIntoSaleOrderItemObservationTable(item);

                    InsertIntoMonitorItemTable(item);  
                }

                if (!string.IsNullOrEmpty(saleOrder.Observation))
                    InsertIntoSaleOrderObservationTable(saleOrder);

                _repository.Commit();
            }
            catch (Exception ex)
            {
                _repository.Rollback();
                throw ex;
            }
            finally
            {
                _repository.Close();
            }
        }

        /// <summary>
        /// Inserts a separate header row for each item, so every item ends up under its own header.
        /// saleOrder.Id is overwritten on each pass, and the order-level observation is not saved
        /// here. With no items, nothing is inserted, but the empty transaction is still committed.
        /// </summary>
        public void SaveSaleOrderByItem(SaleOrder saleOrder)
        {
            _repository.Open();
            _repository.BeginTransaction();

            try
            {
                foreach (SaleOrderItem item in saleOrder.Items)
                {
                    // The item is written only when the header insert reports an affected row.
                    if (InsertIntoSaleOrderTable(saleOrder))
                    {
                        InsertIntoSaleOrderItemTable(item, saleOrder);

                        if (!string.IsNullOrEmpty(item.Observation))
                            InsertIntoSaleOrderItemObservationTable(item);

                        InsertIntoMonitorItemTable(item);
                    }
                }

                _repository.Commit();
            }
            catch (Exception ex)
            {
                _repository.Rollback();
                throw ex;
            }
            finally
            {
                _repository.Close();
            }
        }

        public void CancelSaleOrder(CanceledSaleOrder canceledSaleOrder)
        {
            _repository.Open();
            _repository.BeginTransaction();

            try
            {
                // Each item is matched by its reference guid on kds_item. Items with no matching
                // row update nothing, and the result is ignored.
                foreach (CanceledSaleOrderItem item in canceledSaleOrder.Items)
                {
                    UpdateCanceledItem(item.OrderCheckItemId, item.LastModifiedOn);
                }

                _repository.Commit();
            }
            catch (Exception ex)
            {
                _repository.Rollback();
                throw ex;
            }
            finally
            {
                _repository.Close();
            }
        }


        #region "SQL INSERTS"

        /// <summary>
        /// Inserts the header and returns its new identity through an output parameter. The method
        /// returns true when the statement reports an affected row.
        /// </summary>
        private bool InsertIntoSaleOrderTable(SaleOrder saleOrder)
        {
            string saleOrderInsertSql = @" INSERT INTO kds_capa 
                (codigo, tipo, origem, vendedor, 
                datahora_inserido, data_movimento, senha) 
                VALUES 
                (@codigo, @tipo, @origem, @vendedor, 
                @datahora_inserido, @data_movimento, @senha); 
                SET @id = CAST(SCOPE_IDENTITY() AS int) ";

            // The id is read back from SCOPE_IDENTITY in the same batch as the insert.
            DynamicParameters parameters = new DynamicParameters(new
            {
                codigo = saleOrder.ChairCode
                , tipo = saleOrder.Title
                , origem = saleOrder.OriginDescription
                , vendedor = saleOrder.SalesmanDescription
                , datahora_inserido = saleOrder.InsertDateTime
                , data_movimento = saleOrder.MovementDate
                , senha = saleOrder.Password
            });
            parameters.Add("id", dbType: DbType.Int32, direction: ParameterDirection.Output);
            bool inserted = _repository.Execute(saleOrderInsertSql, parameters) > 0;
            // Writes the generated identity back onto the order, so the callers' following inserts
            // can use it.
            saleOrder.Id = parameters.Get<int>("id");
            return inserted;
        }

        private bool InsertIntoSaleOrderItemTable(SaleOrderItem item, SaleOrder saleOrder)
        {
            string saleOrderItemInsertSql = @" INSERT INTO kds_item 
                (id_kds_capa, codigo, descricao, quantidade, unidade, 
                datahora_inserido, status, codsetorkds,id_referencia) 
                VALUES 
                (@id_kds_capa, @codigo, @descricao, @quantidade, @unidade, 
                @datahora_inserido, @status, @codsetorkds,@id_referencia); 
                SET @id = CAST(SCOPE_IDENTITY() AS int) ";

            // Looks up the product's sector by bar code, doubling any single quotes inside it. A
            // null bar code produces an empty literal.
            string sql = $"SELECT isnull(CODSETORKDS,0) as 'CODSETORKDS' FROM CDPRODUTOS WHERE CODBARRA = '{item.BarCode?.Replace("'", "''")}'";
            // Gives 0 when no product matches or when the sector is NULL.
            int productMontitoCode = _repository.QueryFirstOrDefault<int?>(sql).GetValueOrDefault();

            DynamicParameters parameters = new DynamicParameters(new
            {
                id_kds_capa = saleOrder.Id
                , codigo = item.BarCode
                , descricao = item.Description
                , quantidade = item.Quantity
                , unidade = item.UnityAcronym
                , datahora_inserido = saleOrder.InsertDateTime
                , status = item.Status == Draberix.Kds.Application.SaleOrderItemStatus.Open ? "AB" : "BT"
                , codsetorkds = productMontitoCode
                , id_referencia = item.OrderCheckItemId.ToString()
            });
            parameters.Add("id", dbType: DbType.Int32, direction: ParameterDirection.Output);
            bool inserted = _repository.Execute(saleOrderItemInsertSql, parameters) > 0;
            item.Id = parameters.Get<int>("id");
            return inserted;
        }

        private bool InsertIntoSaleOrderItemObservationTable(SaleOrderItem item)
        {
            string saleOrderItemObservationInsertSql = @" INSERT INTO kds_observacao 
                (id_referencia, tipo_referencia, obs) 
                VALUES 
                (@id_referencia, @tipo_referencia, @obs) ";

            // Item observations share kds_observacao with order observations. They are told apart
            // by tipo_referencia P and refer to the kds_item identity.
            return _repository.Execute(saleOrderItemObservationInsertSql, new
            {
                id_referencia = item.Id
                , tipo_referencia = "P"
                , obs = item.Observation
            }) > 0;
        }

        private bool InsertIntoSaleOrderObservationTable(SaleOrder saleOrder)
        {
            string saleOrderObservationInsertSql = @" INSERT INTO kds_observacao 
                (id_referencia, tipo_referencia, obs) 
                VALUES 
                (@id_referencia, @tipo_referencia, @obs) ";

            // Order-level observations are marked with tipo_referencia C and refer to the kds_capa
            // identity.
            return _repository.Execute(saleOrderObservationInsertSql, new
            {
                id_referencia = saleOrder.Id,
                tipo_referencia = "C",
                obs = saleOrder.Observation
            }) > 0;
        }

        private bool InsertIntoMonitorItemTable(SaleOrderItem item)
        {
            string monitorItemInsertSql = @" INSERT INTO kds_item_monitor 
                (id_kds_item, cod_monitor) 
                VALUES 
                (@id_kds_item, @cod_monitor) ";

            // Links the item to the monitor that shows it, using the identity set by
            // InsertIntoSaleOrderItemTable.
            return _repository.Execute(monitorItemInsertSql, new
            {
                id_kds_item = item.Id,
                cod_monitor = item.MonitorCode
            }) > 0;
        }

        #endregion

        #region "SQL UPDATES"
        private bool UpdateCanceledItem(Guid orderCheckItemId, DateTime lastModifiedOn)
        {
            // Marks matching items with status CA and stores the cancellation time. Several rows
            // sharing the same reference are all updated.
            string updateItemsSql = $@" update kds_item set status = 'CA', datahora_alterado = @datahora_alterado 
                where id_referencia = @id_referencia";

            return _repository.Execute(updateItemsSql, new
            {
                datahora_alterado = lastModifiedOn,
                id_referencia = orderCheckItemId.ToString()
            }) > 0;
        }
        #endregion

        /// <summary>
        /// Builds one entry per monitor that shares a group with monitorCode, where the group row
        /// is not inactive. Each entry carries the load of unfinished items shown on that monitor.
        /// </summary>
        public List<RunningMonitor> GetRunningMonitors(int monitorCode)
        {
            List<RunningMonitor> result = new List<RunningMonitor>();

            string selectMonitorsSql = $@"
                SELECT DISTINCT R.CODKDS FROM CDGRUPOKDS G 
	                INNER JOIN CDGRUPOKDSRATEIO R ON G.CODGRUPOKDS = R.CODGRUPOKDS 
	                WHERE G.CODGRUPOKDS IN 
                    /*Select para pegar os grupos que os kds estão contidos */    
	                (SELECT G.CODGRUPOKDS FROM CDGRUPOKDS G 
                        INNER JOIN CDGRUPOKDSRATEIO R ON G.CODGRUPOKDS = R.CODGRUPOKDS
	                    WHERE R.CODKDS = {monitorCode} AND INATIVO <> 'S'
	                ) ";

            // For each monitor, the load adds two things. One is the summed quantity of items
            // whose unit has PERMFRACIONAR other than S. The other is the count of items whose
            // unit has PERMFRACIONAR equal to S. For example, two items of quantity 3 in the first
            // kind plus one item of 0.5 in the second kind give 3 + 3 + 1 = 7.
            foreach (int montorCode in _repository.Query<int>(selectMonitorsSql))
            {
                // Retorna a soma da quntidade de itens por monitor para produtos que possuem o parametro PERMFRACIONAR <> 'S'
                string queryMonitorItemsQttyPartition = $@"select sum(i.quantidade) as qtd from kds_item i "
            + $@" inner join kds_item_monitor m on i.id_kds_item = m.id_kds_item "
            + $@" where cod_monitor = {montorCode} and i.datahora_finalizado is null and "
            + $@" i.unidade in (select UNIDADE from CDUNIDADES where PERMFRACIONAR <> 'S') "
            + $@" group by m.cod_monitor";

                // The query is grouped by monitor, so a monitor with no matching items returns no
                // row. That becomes 0 here.
                decimal monitorItemsQttyPartition = _repository.QueryFirstOrDefault<decimal?>(queryMonitorItemsQttyPartition).GetValueOrDefault();


                // Retorna a contagem de itens por montitor para produtos que possuem o parametro PERMFRACIONAR = 'S'
                string queryMonitorItemsQttyWhole = $@"select count(i.id_kds_item) as qtd from kds_item i "
                            + $@" inner join kds_item_monitor m on i.id_kds_item = m.id_kds_item "
                            + $@" where cod_monitor = {montorCode} and i.datahora_finalizado is null and "
                            + $@" i.unidade in (select UNIDADE from CDUNIDADES where PERMFRACIONAR = 'S') "
                            + $@" group by m.cod_monitor";

                decimal monitorItemsQttyWhole = _repository.QueryFirstOrDefault<decimal?>(queryMonitorItemsQttyWhole).GetValueOrDefault();

                RunningMonitor runningMonitor = new RunningMonitor
                {
                    MonitorCode = montorCode,
                    ItensQuantity = monitorItemsQttyPartition + monitorItemsQttyWhole
                };

                result.Add(runningMonitor);
            }

            return result;
        }

        /// <summary>
        /// Predicts the next identity of a table as the current identity plus its increment. For
        /// example, a current identity of 41 with an increment of 1 gives 42.
        /// </summary>
        private int GetNextIdentID(string tableName)
        {
            // For an empty table whose current identity is 1 or less, the current value is taken
            // as 0, so the result is 0 + 1 = 1.
            string queryCurrentId = $" if (select count(*) from {tableName} with (nolock) ) <=0 "
                         + $" if(select ident_current('{tableName}')) <= 1 select 0; "
                         + $"  else select ident_current('{tableName}') "
                         + $" else select ident_current('{tableName}') ";

            string queryIncrementId = $" select ident_incr('{tableName}') ";

            int currentID = 0;
            int incrementID = 0;

            currentID = _repository.QueryFirstOrDefault<int?>(queryCurrentId).GetValueOrDefault();
            incrementID = _repository.QueryFirstOrDefault<int?>(queryIncrementId).GetValueOrDefault();

            // A negative current identity is clamped to 0, and an increment of 0 or less becomes
            // 1.
            currentID = currentID < 0 ? 0 : currentID;
            incrementID = incrementID <= 0 ? 1 : incrementID;

            return currentID + incrementID;
        }
    }
}
