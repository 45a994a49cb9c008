/*
 * Writes kitchen display orders into the kds_capa, kds_item, kds_item_monitor and kds_observacao
 * tables and marks items as cancelled. InserePedido drives the write path. It inserts a capa, then
 * each item through InsereItem, which looks up the product's sector with getSetorKDS and then
 * writes the item's observation and monitor link. The order observation comes last. Ids returned
 * by the connection's GetNextIdentID are written back into the model objects so later rows can
 * point at earlier ones. The insert and cancel methods report failure as false, with a message in
 * msgErro where one is set, pass exceptions to the shared ExceptionHandler, and replace the shared
 * dbcmd field with a new command.
 */
using System;
using System.Linq;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;

/// <summary>
/// Namespace das classes de acesso à Dados.
/// </summary>
namespace Draberix.KDS
{
    /// <summary>
    /// Classe que acessa o banco de dados do KDS
    /// </summary>
    public class KdsDAO
    {
        #region Variáveis Globais
        /// <summary>
        /// Shared by every call. A null connection makes the insert and cancel methods return false
        /// instead of touching the database.
        /// </summary>
        private DatabaseConnection _dbcon = null;                   // Instância da conexão com o banco de dados
        /// <summary>
        /// Reassigned with a new DatabaseCommand at the start of each insert and cancel method, so
        /// it only holds the most recent statement.
        /// </summary>
        private DatabaseCommand dbcmd = null;                       // Comando SQL para ser executado no banco
        /// <summary>
        /// Receives every exception caught by the insert and cancel methods before its message is
        /// copied into msgErro.
        /// </summary>
        private ExceptionHandler _trataErro;

        #endregion

        /// <summary>
        /// Construtor da camada que acessa o Banco de dados do KDS
        /// </summary>
        public KdsDAO(DatabaseConnection dbcon, ExceptionHandler trataErro)
        {
            // Neither argument is checked here; a null connection is reported later by each
            // method's own check.
            this._dbcon = dbcon;
            this._trataErro = trataErro;
        }

        /// <summary>
        /// Marks items as cancelled ('CA') and stamps the change time. Returns true whenever the
        /// update runs, even if no row matched, because zero affected rows still passes the &gt; -1
        /// test.
        /// </summary>
        public bool CancelaItemKDS(int id_referencia, string codigoBarra, out string msgErro)
        {
            bool retorno = false;
            msgErro = null;

            DateTime dt = DateTime.Now;

            string msgErroPadrao = "Erro ao cancelar o item do pedido para o KDS: ";

            try
            {

                if (_dbcon == null)
                {
                    msgErro = msgErroPadrao + "Banco de dados está nulo";
                    return false;
                }

                dbcmd = new DatabaseCommand(_dbcon);
                // Both conditions require the same id_referencia. A row matches on barcode, or
                // every item of that reference whose capa has origem 'touch' is cancelled
                // regardless of barcode; the origem check is done in lower case, so 'Touch' and
                // 'TOUCH' match too.
                dbcmd.CommandText = " update	i set status = 'CA', datahora_alterado = @datahora_alterado" +
                                    "					 " +
                                    "		from	kds_item as i join" +
                                    "		kds_capa as c on c.id_kds_capa = i.id_kds_capa	 " +
                                    "	where	(i.id_referencia = @id_referencia and i.codigo = @codigoBarra) " +
                                    "	or		(i.id_referencia = @id_referencia and lower(c.origem) = 'touch')	 ";

                dbcmd.Parameters["datahora_alterado"] = dt;
                // The reference is sent as text, e.g. 42 becomes "42".
                dbcmd.Parameters["id_referencia"] = id_referencia.ToString();
                // A null barcode becomes an empty string, so unless an item has an empty code only
                // the touch branch of the filter can match.
                dbcmd.Parameters["codigoBarra"] = codigoBarra ?? string.Empty;

                retorno = dbcmd.ExecuteNonQuery() > -1;
            }
            catch (Exception ex)
            {
                // The handler is called first; the caller still gets false and the default prefix
                // followed by the exception message.
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            return retorno;
        }

        #region Métodos Privados

        /// <summary>
        /// Insere um objeto no banco de dados
        /// </summary>
        private bool InsereCapa(mdCapa obj, out string msgErro)
        {
            bool retorno = false;
            msgErro = null;

            string msgErroPadrao = "Erro ao gravar a capa do pedido para o KDS: ";

            try
            {
                // When the connection is null nothing is written and the method falls through with
                // false and msgErro still null, unlike the other methods, which set a message.
                if(_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon);
                    dbcmd.CommandText = "INSERT INTO kds_capa " +
                                                 " (id_referencia, codigo, tipo, origem, vendedor, " +
                                                 " datahora_inserido, data_movimento,senha) " +
                                                 " VALUES (@id_referencia, @codigo, @tipo, @origem, @vendedor, " +
                                                 " @datahora_inserido, @data_movimento,@senha)";

                    dbcmd.Parameters["id_referencia"] = obj.id_referencia;
                    dbcmd.Parameters["codigo"] = obj.codigo;
                    dbcmd.Parameters["tipo"] = obj.tipo;
                    dbcmd.Parameters["origem"] = obj.origem;
                    dbcmd.Parameters["vendedor"] = obj.vendedor;
                    dbcmd.Parameters["datahora_inserido"] = obj.datahora_inserido;
                    dbcmd.Parameters["data_movimento"] = obj.data_movimento;
                    dbcmd.Parameters["senha"] = obj.senha;

                    // The value for kds_capa is fetched before the insert runs but copied into
                    // obj.id_kds_capa only after the insert succeeds; InserePedido then passes
                    // that id to each item and observation.
                    int identId = _dbcon.GetNextIdentID("kds_capa");

                    retorno = dbcmd.ExecuteNonQuery() > -1;
                    if (!retorno)
                    {
                        msgErro = msgErroPadrao + "Banco de dados está nulo";
                        return false;
                    }
                    obj.id_kds_capa = identId;
                }

            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            return retorno;
        }

        /// <summary>
        /// Insere um item no banco de dados
        /// </summary>
        private bool InsereItem(mdItem obj, int id_kds_capa, out string msgErro)
        {
            bool retorno = false;
            msgErro = null;

            string msgErroPadrao = "Erro ao gravar o item do pedido para o KDS: ";

            try
            {

                if (_dbcon == null)
                {
                    msgErro = msgErroPadrao + "Banco de dados está nulo";
                    return false;
                }

                // The capa id is written onto the item so the kds_item row and its observation
                // share the same parent.
                obj.id_kds_capa = id_kds_capa;

                dbcmd = new DatabaseCommand(_dbcon);
                dbcmd.CommandText = "INSERT INTO kds_item " +
                                             " (id_kds_capa, id_referencia, codigo, descricao, quantidade, unidade, " +
                                             " datahora_inserido, status,codsetorkds) " +
                                             " VALUES (@id_kds_capa, @id_referencia, @codigo, @descricao, @quantidade, @unidade, " +
                                             " @datahora_inserido, @status,@codsetorkds)";

                dbcmd.Parameters["id_kds_capa"] = obj.id_kds_capa;
                dbcmd.Parameters["id_referencia"] = obj.id_referencia;
                dbcmd.Parameters["codigo"] = obj.codigo;
                dbcmd.Parameters["descricao"] = obj.descricao;
                dbcmd.Parameters["quantidade"] = obj.quantidade;
                dbcmd.Parameters["unidade"] = obj.unidade;
                dbcmd.Parameters["datahora_inserido"] = obj.datahora_inserido;
                dbcmd.Parameters["status"] = obj.status;
                // The sector code is looked up per item from the product table by barcode; if
                // getSetorKDS throws, the catch below turns it into false.
                dbcmd.Parameters["codsetorkds"] = getSetorKDS(obj.codigo);

                int identId = _dbcon.GetNextIdentID("kds_item");

                retorno = dbcmd.ExecuteNonQuery() > -1;

                if (retorno)
                {
                    // The new item id is pushed into the monitor link and, when an observation
                    // text exists, into the observation's id_referencia, which stops
                    // InsereObservacao from falling back to the capa id.
                    obj.id_kds_item = identId;

                    // Preenche o id_kds_item e insere os Monitores
                    obj.itemMonitor.id_kds_item = obj.id_kds_item;
                    if (!string.IsNullOrEmpty(obj.itemObservacao.obs))
                    {
                        obj.itemObservacao.id_referencia = obj.id_kds_item;
                        retorno = InsereObservacao(obj.itemObservacao, obj.id_kds_capa, out msgErro);
                    }

                    // The value returned is whatever the monitor insert reports, since it is
                    // assigned after the observation step.
                    retorno = InsereItemMonitor(obj.itemMonitor, out msgErro);
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            return retorno;
        }

        /// <summary>
        /// Insere o monitor referente a um item
        /// </summary>
        private bool InsereItemMonitor(mdItemMonitor obj, out string msgErro)
        {
            bool retorno = false;
            msgErro = null;

            string msgErroPadrao = "Erro ao gravar o vínculo do item ao monitor do pedido para o KDS: ";

            try
            {

                if (_dbcon == null)
                {
                    msgErro = msgErroPadrao + "Banco de dados está nulo";
                    return false;
                }

                dbcmd = new DatabaseCommand(_dbcon);
                dbcmd.CommandText = "INSERT INTO kds_item_monitor " +
                                             " (id_kds_item, cod_monitor) " +
                                             " VALUES (@id_kds_item, @cod_monitor)";

                dbcmd.Parameters["id_kds_item"] = obj.id_kds_item;
                dbcmd.Parameters["cod_monitor"] = obj.cod_monitor;

                retorno = dbcmd.ExecuteNonQuery() > -1;
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            return retorno;
        }

        /// <summary>
        /// Insere a observação que pode serl da capa ou do Item
        /// </summary>
        private bool InsereObservacao(mdObservacao obj, int IdCapa, out string msgErro)
        {
            bool retorno = false;
            msgErro = null;

            string msgErroPadrao = "Erro ao gravar a observação do pedido para o KDS: ";

            try
            {

                if (_dbcon == null)
                {
                    msgErro = msgErroPadrao + "Banco de dados está nulo";
                    return false;
                }

                dbcmd = new DatabaseCommand(_dbcon);
                dbcmd.CommandText = "INSERT INTO kds_observacao " +
                                             " (id_referencia, tipo_referencia, obs) " +
                                             " VALUES (@id_referencia, @tipo_referencia, @obs)";

                // -1 is the mdObservacao default, meaning no id was set, so the observation is
                // tied to the capa instead. Example: an order observation with id_referencia -1
                // and IdCapa 15 is stored with 15, while an item observation already set to item
                // id 40 keeps 40.
                if (obj.id_referencia != -1)
                {
                    dbcmd.Parameters["id_referencia"] = obj.id_referencia;
                }
                else
                {
                    dbcmd.Parameters["id_referencia"] = IdCapa;
                }
                
                dbcmd.Parameters["tipo_referencia"] = obj.tipo_referencia;
                dbcmd.Parameters["obs"] = obj.obs;

                retorno = dbcmd.ExecuteNonQuery() > -1;
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            return retorno;
        }

        /// <summary>
        /// Grava o pedido por completo ( capa + itens + monitores + obsservação)
        /// </summary>
        public bool InserePedido(mdPedido obj, out string msgErro, bool impIndividual)
        {
            bool retorno = false;
            msgErro = null;

            string msgErroPadrao = "Erro ao gravar o pedido para o KDS: ";

            try
            {
                // With impIndividual, each item gets its own capa row. For 3 items the same capa
                // object is inserted 3 times, its id_kds_capa is overwritten each time, and each
                // item and a fresh copy of the order observation point at the capa inserted just
                // before them.
                if(impIndividual)
                {
                    for (int i = 0; i < obj.itens.Count; i++)
			        {
                        retorno = InsereCapa(obj.capa, out msgErro);

                        if (retorno)
                        {
                            retorno = InsereItem(obj.itens[i], obj.capa.id_kds_capa, out msgErro);
                            if (!retorno)
                            {
                                // A failed item stops the whole order at once. Rows already
                                // inserted for earlier capas and items stay in the database, as no
                                // transaction is opened here.
                                return false;
                            }
                        }

                        // This runs even when the capa insert in this pass failed, and the loop
                        // then moves on to the next item.
                        if (!string.IsNullOrEmpty(obj.observacao.obs))
                        {
                            retorno = InsereObservacao(obj.observacao, obj.capa.id_kds_capa, out msgErro);
                        }
                    }
                }
                else
                    { 

                    // Otherwise one capa carries all the items; if it fails, nothing else is
                    // written.
                    retorno = InsereCapa(obj.capa, out msgErro);

                    if (retorno)
                    {
                        foreach (mdItem item in obj.itens)
                        {
                            retorno = InsereItem(item, obj.capa.id_kds_capa, out msgErro);
                            if (!retorno)
                            {
                                return false;
                            }
                        }

                        if (!string.IsNullOrEmpty(obj.observacao.obs))
                        {
                            // The order observation is written once, after all items, and its
                            // result becomes the method's result.
                            retorno = InsereObservacao(obj.observacao, obj.capa.id_kds_capa, out msgErro);
                        }

                        
                    }
                }
              
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
                msgErro = msgErroPadrao + ex.Message;
                return false;
            }

            // With no items and impIndividual set, the loop never runs and false is returned with
            // msgErro null.
            return retorno;
        }

        /// <summary>
        /// Returns the product's kitchen sector for a barcode, reading a null database value as 0.
        /// Quotes in the barcode are doubled, e.g. AB'1 becomes AB''1, so the value stays inside
        /// the SQL literal. When no product matches, Rows[0] throws and the calling InsereItem
        /// reports the failure.
        /// </summary>
        private int getSetorKDS(string codbar)
        {
            string sql = string.Format("SELECT isnull(CODSETORKDS,0) as 'CODSETORKDS' FROM CDPRODUTOS WHERE CODBARRA = '{0}'", (codbar ?? string.Empty).Replace("'", "''"));

            System.Data.DataTable dt = _dbcon.GetDataTable(sql);

            return Convert.ToInt32(dt.Rows[0]["CODSETORKDS"]);
        }

        #endregion
    }
}
