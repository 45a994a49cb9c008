/*
 * Data-access layer for a point-of-sale terminal. It reads catalog and configuration tables and
 * writes cash-session, fiscal-reduction and sale records through one shared DatabaseConnection.
 * Reads build a SELECT string and map the rows with GetListData; they return an empty list or null
 * when no connection was supplied and have no catch. Writes draw a new key from the static GeraID
 * delegate, fill the named parameters of a DatabaseCommand from an entity, and treat any
 * ExecuteNonQuery result above -1 as success; exceptions go to the injected ExceptionHandler and
 * the caller gets false. Child rows such as payments, items, taxes and counters take their parent
 * key from the entity, so the parent must be inserted first and its returned key copied onto each
 * child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PDV.DL.Tabelas;
using Draberix.Framework.Data;
using Draberix.Database;
using Draberix.Framework.Handling;
using DatabaseConnection = Draberix.Framework.Data.DatabaseConnection;

namespace PDV.DL
{
    /// <summary>
    /// Wraps one connection and one error handler. Every method checks _dbcon before doing
    /// anything, so an instance built with the parameterless constructor never touches a database;
    /// reads come back empty and writes come back false.
    /// </summary>
    public class PDV_DAO
    {
        /// <summary>
        /// Connection used by every query and command in the class. When it is null, reads return
        /// an empty list or null and writes return false without building a command.
        /// </summary>
        private DatabaseConnection _dbcon;
        /// <summary>
        /// Holds the most recent command built by any method of this instance. Each write replaces
        /// it. InsereVendaCf also runs its cleanup DELETE through it, so after a failure the field
        /// may still refer to a command from an earlier call.
        /// </summary>
        DatabaseCommand dbcmd;
        /// <summary>
        /// Receives every exception caught by the write methods. Read methods have no catch, so
        /// their exceptions propagate straight to the caller instead of reaching this handler.
        /// </summary>
        ExceptionHandler _trataErro;

        /// <summary>
        /// Leaves _dbcon and _trataErro null. No handler call can happen, because with no
        /// connection nothing inside any try block runs.
        /// </summary>
        public PDV_DAO() { }

        /// <summary>
        /// Only stores the two collaborators; nothing is opened, validated or queried here, so a
        /// bad connection shows up on the first read or write.
        /// </summary>
        public PDV_DAO(DatabaseConnection dbcon, Draberix.Framework.Handling.ExceptionHandler trataErro)
        {
            _dbcon = dbcon;
            _trataErro = trataErro;
        }

        /// <summary>
        /// Despite reading no table, this returns the terminal's own clock through DateTime.Now; no
        /// SQL is sent, so the value reflects the local machine and time zone, not the database
        /// server.
        /// </summary>
        public DateTime RetornaDataHoraBd()
        {
            // DateTime.Now carries DateTimeKind.Local, so a caller comparing it with UTC values
            // must convert first.
            DateTime dt = DateTime.Now;

            return dt;
        }

        /// <summary>
        /// Static delegate shared by every instance; it turns a table name, a key-column name and a
        /// generator kind into a new integer key. It must be assigned before any Insere method that
        /// calls GenerateID. If it is still null, invoking it throws NullReferenceException, which
        /// those methods catch, pass to _trataErro and turn into a false return.
        /// </summary>
        public static Func<string, string, enmTypeGenerator, int> GeraID;
        /// <summary>
        /// Instance wrapper over GeraID that passes its three arguments unchanged. Every keyed
        /// insert in this class goes through here with the enmTypeGenerator.Default kind.
        /// </summary>
        public int GenerateID(string p1, string p2, enmTypeGenerator enmTypeGenerator)
        {
            return GeraID(p1, p2, enmTypeGenerator);
        }

        #region Carrega Tabelas sistema
        /// <summary>
        /// Loads the parameter row of one company. The integer id is appended directly to the SQL
        /// text. FirstOrDefault yields the first mapped row, or null when no row matches or there
        /// is no connection.
        /// </summary>
        public param_pdv CarregaParamPdv(int idEmpresa)
        {
            // Starting from an empty list rather than null lets FirstOrDefault return null instead
            // of throwing when _dbcon is null.
            List<param_pdv> objs = new List<param_pdv>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<param_pdv>("select * from param_pdv where id_empresa = " + idEmpresa.ToString());

            // The query has no ORDER BY. If a company had two parameter rows, which one is
            // returned depends on the database's row order.
            return objs.FirstOrDefault();
        }

        /// <summary>
        /// Returns every seller row. An empty list covers both an empty table and a missing
        /// connection, and a caller cannot tell the two apart from the result.
        /// </summary>
        public List<cad_vendedor> CarregaCadVendedor()
        {
            List<cad_vendedor> objs = new List<cad_vendedor>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_vendedor>("select * from cad_vendedor");

            return objs;
        }
        /// <summary>
        /// Fetches one seller by key and returns the first match, or null. Query errors are not
        /// caught here and reach the caller.
        /// </summary>
        public cad_vendedor CarregaCadVendedor(int id_Vendedor)
        {
            cad_vendedor obj = null;

            if (_dbcon != null)
                obj = (from x in _dbcon.GetListData<cad_vendedor>("select * from cad_vendedor where id_vendedor = " + id_Vendedor.ToString()) select x).FirstOrDefault();

            return obj;
        }

        /// <summary>
        /// Loads all card-administrator rows with no filter.
        /// </summary>
        public List<cad_administradora> CarregaCadAdministradora()
        {
            List<cad_administradora> objs = new List<cad_administradora>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_administradora>("select * from cad_administradora");

            return objs;
        }

        /// <summary>
        /// Loads all keyboard rows. The overloads that follow narrow the result by key or by
        /// description.
        /// </summary>
        public List<cad_teclado> CarregaCadTeclado()
        {
            List<cad_teclado> objs = new List<cad_teclado>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_teclado>("select * from cad_teclado");

            return objs;
        }
        /// <summary>
        /// Fetches one keyboard by numeric key, returning the first match or null.
        /// </summary>
        public cad_teclado CarregaCadTeclado(int id_Teclado)
        {
            cad_teclado obj = null;

            if (_dbcon != null)
                obj = (from x in _dbcon.GetListData<cad_teclado>("select * from cad_teclado where id_teclado = " + id_Teclado.ToString()) select x).FirstOrDefault();

            return obj;
        }
        /// <summary>
        /// Looks up a keyboard by description. The argument passes through ToQuoted and is then
        /// uppercased by the database before the LIKE comparison, while the descricao column is
        /// compared as stored, with no UPPER applied to it. Only the first match is returned.
        /// </summary>
        public cad_teclado CarregaCadTeclado(string descricao)
        {
            cad_teclado obj = null;

            if (_dbcon != null)
                obj = (from x in _dbcon.GetListData<cad_teclado>("select * from cad_teclado where descricao LIKE  UPPER(" + descricao.ToQuoted() + ")") select x).FirstOrDefault();

            return obj;
        }

        /// <summary>
        /// Loads one company by id and returns null when absent or when there is no connection.
        /// </summary>
        public cad_empresa CarregaCadEmpresa(int idEmpresa)
        {
            List<cad_empresa> objs = new List<cad_empresa>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_empresa>("select * from cad_empresa where id_empresa = " + idEmpresa.ToString());

            return objs.FirstOrDefault();
        }

        /// <summary>
        /// Loads every cash-register operator row.
        /// </summary>
        public List<cad_operador_caixa> CarregaCadOperadorCaixa()
        {
            List<cad_operador_caixa> objs = new List<cad_operador_caixa>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_operador_caixa>("select * from cad_operador_caixa");

            return objs;
        }
        /// <summary>
        /// Fetches a single operator by the id_operador column and returns null when nothing
        /// matches.
        /// </summary>
        public cad_operador_caixa CarregaOperadorCaixa(int idOperador)
        {
            List<cad_operador_caixa> objs = new List<cad_operador_caixa>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_operador_caixa>("select * from cad_operador_caixa where id_operador = " + idOperador.ToString());

            return objs.FirstOrDefault();
        }

        /// <summary>
        /// Loads every terminal row.
        /// </summary>
        public List<cad_pdv> CarregaCadPdvs()
        {
            List<cad_pdv> objs = new List<cad_pdv>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_pdv>("select * from cad_pdv");

            return objs;
        }

        /// <summary>
        /// Fetches a terminal by its text code. The code passes through ToQuoted before being
        /// appended to the SQL. Returns the first match or null.
        /// </summary>
        public cad_pdv CarregaCadPdv(string codPdv)
        {
            List<cad_pdv> objs = new List<cad_pdv>();

            if (_dbcon != null)
            {
                objs = _dbcon.GetListData<cad_pdv>("select * from cad_pdv where cod_pdv = " + codPdv.ToQuoted());
            }

            return objs.FirstOrDefault();
        }

        /// <summary>
        /// Loads the whole customer table into one list in a single query.
        /// </summary>
        public List<cad_cliente> CarregaCadCliente()
        {
            List<cad_cliente> objs = new List<cad_cliente>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_cliente>("select * from cad_cliente");

            return objs;
        }

        /// <summary>
        /// Returns only payment methods whose permite_no_pdv equals 1. Rows holding any other
        /// value, including NULL, never reach the terminal, because NULL = 1 is not true in SQL.
        /// </summary>
        public List<cad_forma_pgto> CarregaCadFormaPgto()
        {
            List<cad_forma_pgto> objs = new List<cad_forma_pgto>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_forma_pgto>("select * from cad_forma_pgto where permite_no_pdv = 1");

            return objs;
        }

        /// <summary>
        /// Loads every supplier row.
        /// </summary>
        public List<cad_fornecedor> CarregaCadFornecedor()
        {
            List<cad_fornecedor> objs = new List<cad_fornecedor>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_fornecedor>("select * from cad_fornecedor");

            return objs;
        }

        /// <summary>
        /// Loads the full product table in one query. There is no paging, so memory use grows with
        /// the table.
        /// </summary>
        public List<cad_produto> CarregaCadProduto()
        {
            List<cad_produto> objs = new List<cad_produto>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_produto>("select * from cad_produto");

            return objs;
        }

        /// <summary>
        /// Loads every product tax row without filtering by product.
        /// </summary>
        public List<cad_produto_tributacao> CarregaCadProdutoTributacao()
        {
            List<cad_produto_tributacao> objs = new List<cad_produto_tributacao>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_produto_tributacao>("select * from cad_produto_tributacao");

            return objs;
        }

        /// <summary>
        /// Loads all payment conditions. Their installments come separately from
        /// CarregaCadCondPgtoParcela.
        /// </summary>
        public List<cad_cond_pgto> CarregaCadCondPgto()
        {
            List<cad_cond_pgto> objs = new List<cad_cond_pgto>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_cond_pgto>("select * from cad_cond_pgto");

            return objs;
        }

        /// <summary>
        /// Loads the installment rows of every payment condition at once; grouping them by
        /// condition is left to the caller.
        /// </summary>
        public List<cad_cond_pgto_parcela> CarregaCadCondPgtoParcela()
        {
            List<cad_cond_pgto_parcela> objs = new List<cad_cond_pgto_parcela>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_cond_pgto_parcela>("select * from cad_cond_pgto_parcela ");

            return objs;
        }

        /// <summary>
        /// Loads the rows that link payment methods with payment conditions.
        /// </summary>
        public List<cad_forma_cond_pgto> CarregaCadFormaCondPgto()
        {
            List<cad_forma_cond_pgto> objs = new List<cad_forma_cond_pgto>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_forma_cond_pgto>("select * from cad_forma_cond_pgto ");

            return objs;
        }

        /// <summary>
        /// Loads every product barcode row.
        /// </summary>
        public List<cad_produto_codbarra> CarregaCadProdutoCodbarra()
        {
            List<cad_produto_codbarra> objs = new List<cad_produto_codbarra>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_produto_codbarra>("select * from cad_produto_codbarra ");

            return objs;
        }

        /// <summary>
        /// Loads every product packaging row.
        /// </summary>
        public List<cad_produto_embalagem> CarregaCadProdutoEmbalagem()
        {
            List<cad_produto_embalagem> objs = new List<cad_produto_embalagem>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_produto_embalagem>("select * from cad_produto_embalagem ");

            return objs;
        }

        /// <summary>
        /// Loads every cad_tef row.
        /// </summary>
        public List<cad_tef> CarregaCadTef()
        {
            List<cad_tef> objs = new List<cad_tef>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<cad_tef>("select * from cad_tef ");

            return objs;
        }

        /// <summary>
        /// Loads all promotions. Their items come from CarregaPromocaoItem.
        /// </summary>
        public List<promocao> CarregaPromocao()
        {
            List<promocao> objs = new List<promocao>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<promocao>("select * from promocao ");

            return objs;
        }

        /// <summary>
        /// Loads every promotion item row.
        /// </summary>
        public List<promocao_item> CarregaPromocaoItem()
        {
            List<promocao_item> objs = new List<promocao_item>();

            if (_dbcon != null)
                objs = _dbcon.GetListData<promocao_item>("select * from promocao_item ");

            return objs;
        }

        /// <summary>
        /// Returns the most recent cash opening of one terminal. codPdv is trimmed before ToQuoted,
        /// so " 001 " and "001" select the same rows. A null codPdv throws NullReferenceException
        /// at Trim, and nothing here catches it.
        /// </summary>
        public pdv_abertura_caixa CarregaUltimaAberturaCaixa(string codPdv)
        {
            pdv_abertura_caixa obj = null;

            if (_dbcon != null)
            {
                // FIRST 1 directly after SELECT keeps a single row, and ORDER BY datahora_insercao
                // DESC makes that row the latest one inserted.
                string sql = " select first 1 * from pdv_abertura_caixa "
                             + " where cod_pdv = " + codPdv.Trim().ToQuoted()
                             + " order by datahora_insercao desc";

                obj = (from x in _dbcon.GetListData<pdv_abertura_caixa>(sql) select x).FirstOrDefault();
            }

            // A null result covers both a missing connection and a terminal with no opening row.
            return obj;
        }

        /// <summary>
        /// Same pattern as the opening lookup, applied to closings: the latest pdv_fech_caixa row
        /// by insertion time for the trimmed terminal code, or null.
        /// </summary>
        public pdv_fech_caixa CarregaUltimoFechamentoCaixa(string codPdv)
        {
            pdv_fech_caixa obj = null;

            if (_dbcon != null)
            {
                string sql = "select first 1 * from pdv_fech_caixa"
                             + " where cod_pdv = " + codPdv.Trim().ToQuoted()
                             + " order by datahora_insercao desc";

                obj = (from x in _dbcon.GetListData<pdv_fech_caixa>(sql) select x).FirstOrDefault();
            }

            return obj;
        }
        
        /// <summary>
        /// Loads every row of cad_justificativas_cancelamento and maps it into the
        /// cad_justiicativas_cancelamento entity type.
        /// </summary>
        public List<cad_justiicativas_cancelamento> CarregaJustificativaCancelamento()
        {
            List<cad_justiicativas_cancelamento> objs = new List<cad_justiicativas_cancelamento>();

            if (_dbcon != null)
            {
                string sql = "select * from cad_justificativas_cancelamento ";

                objs = _dbcon.GetListData<cad_justiicativas_cancelamento>(sql);
            }

            return objs;
        }
        #endregion

        #region Abertura e Fechamento
        /// <summary>
        /// Inserts a cash-opening row and hands back its new key through idPdvAberturaCaixa. The
        /// key is written to the out parameter before the INSERT runs, so after a failed insert the
        /// caller still receives the generated key rather than 0. Only the bool return tells
        /// whether the row exists.
        /// </summary>
        public bool InsereAberturaCaixa(pdv_abertura_caixa obj, out int idPdvAberturaCaixa)
        {
            bool executou = false;
            // The out value stays 0 only when there is no connection or GenerateID itself throws.
            idPdvAberturaCaixa = 0;
            try
            {
                if (_dbcon != null)
                {
                    // The key is drawn before the command is built, so it is consumed even when
                    // the INSERT later fails.
                    int id_pdv_abertura_caixa = GenerateID("PDV_ABERTURA_CAIXA", "ID_PDV_ABERTURA_CAIXA", Draberix.Database.enmTypeGenerator.Default);
                    idPdvAberturaCaixa = id_pdv_abertura_caixa;

                    // Each call builds a fresh command bound to _dbcon and stores it in the shared
                    // dbcmd field.
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_ABERTURA_CAIXA " +
                                      " (ID_EMPRESA, ID_PDV_ABERTURA_CAIXA, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, DATA_MOVTO, DATAHORA_INSERCAO, DATAHORA_ALTERACAO, ID_PDV_SUPRIMENTO) " +
                                      " VALUES (@ID_EMPRESA, @ID_PDV_ABERTURA_CAIXA, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @DATA_MOVTO, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO, @ID_PDV_SUPRIMENTO)"
                    };

                    // Parameter keys are given without the @ prefix and correspond to the
                    // @-placeholders in CommandText.
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_ABERTURA_CAIXA"] = idPdvAberturaCaixa;
                    dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    // Supply ids of zero or below are written as NULL: 0 or -1 gives NULL, while
                    // 15 gives 15. The int? cast gives both branches of the conditional the same
                    // type, so the null branch compiles.
                    dbcmd.Parameters["ID_PDV_SUPRIMENTO"] = obj.id_pdv_suprimento <= 0 ? null : ((int?)obj.id_pdv_suprimento);

                    // Any result above -1 counts as success, including 0 affected rows.
                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from GenerateID, parameter filling or execution all end here, and the
                // method then returns false.
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts a cash-closing summary with the session totals and returns its key through
        /// idPdvFecCaixa, set before execution. InsereFechCaixaPgto, InsereFechCaixaProduto and
        /// InsereFechCaixaTipo read that key from their entity's id_pdv_fech_caixa.
        /// </summary>
        public bool InsereFechCaixa(pdv_fech_caixa obj, out int idPdvFecCaixa)
        {
            bool executou = false;
            idPdvFecCaixa = 0;
            try
            {
                if (_dbcon != null)
                {
                    // Drawn before the INSERT, so a failed call still returns this key through the
                    // out parameter.
                    int id_pdv_fech_caixa = GenerateID("PDV_FECH_CAIXA", "ID_PDV_FECH_CAIXA", Draberix.Database.enmTypeGenerator.Default);
                    idPdvFecCaixa = id_pdv_fech_caixa;

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_FECH_CAIXA " +
                                      " (ID_EMPRESA, ID_PDV_FECH_CAIXA, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, DATA_MOVTO, VLR_ABERTURA, VLR_TOTAL_VENDA" +
                                      ", VLR_TOTAL_SUPRIMENTO, VLR_TOTAL_SANGRIA, VLR_TOTAL_CONTRA_VALE, VLR_TOTAL_DESCONTO_VENDA, VLR_TOTAL_ACRESCIMO_VENDA" +
                                      ", VLR_TOTAL_CANC_VENDA, VLR_TOTAL_RECARGA_CELULAR, VLR_TOTAL_BAIXA_TITULO, NUM_TOTAL_CANC_VENDA, VLR_INFORMADO_CAIXA" +
                                       ", VLR_TOTAL_CANC_ITEM, " +
                                       "DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_FECH_CAIXA, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @DATA_MOVTO, @VLR_ABERTURA, @VLR_TOTAL_VENDA" +
                                      ", @VLR_TOTAL_SUPRIMENTO, @VLR_TOTAL_SANGRIA, @VLR_TOTAL_CONTRA_VALE, @VLR_TOTAL_DESCONTO_VENDA, @VLR_TOTAL_ACRESCIMO_VENDA" +
                                      ", @VLR_TOTAL_CANC_VENDA, @VLR_TOTAL_RECARGA_CELULAR, @VLR_TOTAL_BAIXA_TITULO, @NUM_TOTAL_CANC_VENDA, @VLR_INFORMADO_CAIXA" +
                                      ", @VLR_TOTAL_CANC_ITEM, " +
                                      " @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA"] = idPdvFecCaixa;
                    dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    // DATA_MOVTO is sent as the string from ToShortDateString, formatted by the
                    // current culture, not as a DateTime as in InsereAberturaCaixa.
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto.ToShortDateString();
                    dbcmd.Parameters["VLR_ABERTURA"] = obj.vlr_abertura;
                    dbcmd.Parameters["VLR_TOTAL_VENDA"] = obj.vlr_total_venda;
                    dbcmd.Parameters["VLR_TOTAL_SUPRIMENTO"] = obj.vlr_total_suprimento;
                    dbcmd.Parameters["VLR_TOTAL_SANGRIA"] = obj.vlr_total_sangria;
                    dbcmd.Parameters["VLR_TOTAL_CONTRA_VALE"] = obj.vlr_total_contra_vale;
                    dbcmd.Parameters["VLR_TOTAL_DESCONTO_VENDA"] = obj.vlr_total_desconto_venda;
                    dbcmd.Parameters["VLR_TOTAL_ACRESCIMO_VENDA"] = obj.vlr_total_acrescimo_venda;
                    dbcmd.Parameters["VLR_TOTAL_CANC_VENDA"] = obj.vlr_total_canc_venda;
                    dbcmd.Parameters["VLR_TOTAL_CANC_ITEM"] = obj.vlr_total_canc_item;
                    dbcmd.Parameters["VLR_TOTAL_RECARGA_CELULAR"] = obj.vlr_total_recarga_celular;
                    dbcmd.Parameters["VLR_TOTAL_BAIXA_TITULO"] = obj.vlr_total_baixa_titulo;
                    // NUM_TOTAL_CANC_VENDA is a count, while the VLR_ columns around it carry
                    // monetary totals.
                    dbcmd.Parameters["NUM_TOTAL_CANC_VENDA"] = obj.num_total_canc_venda;
                    dbcmd.Parameters["VLR_INFORMADO_CAIXA"] = obj.vlr_informado_caixa;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    // After this insert DATAHORA_ALTERACAO equals DATAHORA_INSERCAO, because both
                    // are taken from obj.datahora_insercao.
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["VLR_TROCO"] = obj.vlr_troco;
                    dbcmd.Parameters["VLR_TROCO_RECARGA"] = obj.vlr_troco_recarga;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one per-payment-method line of a closing. ID_PDV_FECH_CAIXA is copied from obj,
        /// not generated, so the parent closing key must be placed on obj before the call. The
        /// line's own key is generated here and returned through idPdvFecCaixaPagto before
        /// execution.
        /// </summary>
        public bool InsereFechCaixaPgto(pdv_fech_caixa_pgto obj, out int idPdvFecCaixaPagto)
        {
            bool executou = false;
            idPdvFecCaixaPagto = 0;
            try
            {
                if (_dbcon != null)
                {
                    // The line key comes from its own generator on PDV_FECH_CAIXA_PGTO,
                    // independent of the parent closing key.
                    int id_pdv_fech_caixa_pgto = GenerateID("PDV_FECH_CAIXA_PGTO", "ID_PDV_FECH_CAIXA_PGTO", Draberix.Database.enmTypeGenerator.Default);
                    idPdvFecCaixaPagto = id_pdv_fech_caixa_pgto;

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_FECH_CAIXA_PGTO " +
                                      " (ID_EMPRESA, ID_PDV_FECH_CAIXA, ID_PDV_FECH_CAIXA_PGTO, ID_FORMA_PGTO, VLR_CALCULADO, VLR_INFORMADO, VLR_TOTAL_VENDA_FORMA, " +
                                      " VLR_SANGRIA, VLR_SUPRIMENTO, DATAHORA_EMISSAO, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_FECH_CAIXA, @ID_PDV_FECH_CAIXA_PGTO, @ID_FORMA_PGTO, @VLR_CALCULADO, @VLR_INFORMADO, @VLR_TOTAL_VENDA_FORMA, " +
                                      " @VLR_SANGRIA, @VLR_SUPRIMENTO, @DATAHORA_EMISSAO, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA"] = obj.id_pdv_fech_caixa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA_PGTO"] = idPdvFecCaixaPagto;
                    dbcmd.Parameters["ID_FORMA_PGTO"] = obj.id_forma_pgto;
                    // VLR_CALCULADO and VLR_INFORMADO come from obj as given; no difference
                    // between them is computed here.
                    dbcmd.Parameters["VLR_CALCULADO"] = obj.vlr_calculado;
                    dbcmd.Parameters["VLR_TOTAL_VENDA_FORMA"] = obj.vlr_total_venda_forma;
                    dbcmd.Parameters["VLR_INFORMADO"] = obj.vlr_informado;
                    dbcmd.Parameters["VLR_SANGRIA"] = obj.vlr_sangria;
                    dbcmd.Parameters["VLR_SUPRIMENTO"] = obj.vlr_suprimento;
                    // All three timestamps come from the local clock at this moment instead of
                    // from obj. Three separate DateTime.Now reads can differ by a few ticks.
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = DateTime.Now;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = DateTime.Now;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = DateTime.Now;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one product line of a closing, pairing the calculated quantity with the informed
        /// one. The parent key is taken from obj.id_pdv_fech_caixa, and the line key is returned
        /// through idPdvFecCaixaProd before execution.
        /// </summary>
        public bool InsereFechCaixaProduto(pdv_fech_caixa_produto obj, out int idPdvFecCaixaProd)
        {
            bool executou = false;
            idPdvFecCaixaProd = 0;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_fech_caixa_produto = GenerateID("PDV_FECH_CAIXA_PRODUTO", "ID_PDV_FECH_CAIXA_PRODUTO", Draberix.Database.enmTypeGenerator.Default);
                    idPdvFecCaixaProd = id_pdv_fech_caixa_produto;

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_FECH_CAIXA_PRODUTO " +
                                      " (ID_EMPRESA, ID_PDV_FECH_CAIXA, ID_PDV_FECH_CAIXA_PRODUTO, ID_PRODUTO, QTDE_CALCULADO, QTDE_INFORMADO" +
                                      ", DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_FECH_CAIXA, @ID_PDV_FECH_CAIXA_PRODUTO, @ID_PRODUTO, @QTDE_CALCULADO, @QTDE_INFORMADO" +
                                      ", @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA"] = obj.id_pdv_fech_caixa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA_PRODUTO"] = idPdvFecCaixaProd;
                    dbcmd.Parameters["ID_PRODUTO"] = obj.id_produto;
                    dbcmd.Parameters["QTDE_CALCULADO"] = obj.qtde_calculado;
                    dbcmd.Parameters["QTDE_INFORMADO"] = obj.qtde_informado;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    // As in the closing header, the modification time is copied from
                    // obj.datahora_insercao.
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_insercao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts a closing line per product-closing type with calculated and informed quantities.
        /// The generated key goes straight into the out parameter, so it is nonzero even if the
        /// INSERT fails afterwards.
        /// </summary>
        public bool InsereFechCaixaTipo(pdv_fech_caixa_tipo obj, out int idPdvFecCaixaTipo)
        {
            bool executou = false;
            idPdvFecCaixaTipo = 0;
            try
            {
                if (_dbcon != null)
                {
                    // The key is assigned to the out parameter directly rather than through a
                    // local, which has the same effect as the other closing inserts.
                    idPdvFecCaixaTipo = GenerateID("PDV_FECH_CAIXA_TIPO", "ID_PDV_FECH_CAIXA_TIPO", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_FECH_CAIXA_TIPO " +
                                      " (ID_EMPRESA, ID_PDV_FECH_CAIXA, " +
                                      " ID_PDV_FECH_CAIXA_TIPO, " +
                                      " ID_TIPO_FECH_PRODUTO, QTDE_CALCULADO, QTDE_INFORMADO, " +
                                      " DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_FECH_CAIXA, " +
                                      " @ID_PDV_FECH_CAIXA_TIPO, " +
                                      " @ID_TIPO_FECH_PRODUTO, @QTDE_CALCULADO, @QTDE_INFORMADO, " +
                                      " @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };
                    // The parent key and the type id both come from obj; only
                    // ID_PDV_FECH_CAIXA_TIPO is generated.
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA"] = obj.id_pdv_fech_caixa;
                    dbcmd.Parameters["ID_TIPO_FECH_PRODUTO"] = obj.id_tipo_fech_produto;
                    dbcmd.Parameters["ID_PDV_FECH_CAIXA_TIPO"] = idPdvFecCaixaTipo;
                    dbcmd.Parameters["QTDE_CALCULADO"] = obj.qtde_calculado;
                    dbcmd.Parameters["QTDE_INFORMADO"] = obj.qtde_informado;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_insercao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }
        #endregion

        #region ReducaoZ e Leitura X
        /// <summary>
        /// Convenience overload that runs the keyed insert and discards the generated key.
        /// </summary>
        public bool InsereRz(pdv_rz obj)
        {
            // Local receiver for the out key of the two-argument overload; its value is never
            // read.
            int idPdvRz = 0;
            return InsereRz(obj, out idPdvRz);
        }
        /// <summary>
        /// Inserts a fiscal reduction header into PDV_RZ with tax and grand-total values. Unlike
        /// the cash-session inserts, id is written only after a successful execute, so any failure
        /// leaves it at 0. That key is the id_pdv_rz carried by the rows of InsereRzCon,
        /// InsereRzContador, InsereRzCrg and InsereRzTotalizador.
        /// </summary>
        public bool InsereRz(pdv_rz obj, out int id)
        {
            bool executou = false;
            id = 0;
            try
            {
                if (_dbcon != null)
                {
                    // The key is kept in a local and published only once the INSERT succeeds.
                    int id_pdv_rz = GenerateID("PDV_RZ", "ID_PDV_RZ", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_RZ " +
                                      " (ID_EMPRESA, ID_PDV_RZ, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, VLR_ICMS_TOTAL_TRIBUTADO, VLR_ISSQN_TOTAL_TRIBUTADO, " +
                                      " DATA_MOVTO, VLR_GT_INICIO, VLR_GT_FINAL, VLR_VENDA_BRUTO, VLR_VENDA_LIQUIDO, VLR_ICMS_CANC, VLR_ICMS_DESCONTO, VLR_ICMS_ACRESCIMO, VLR_ICMS_TOTAL" +
                                      ", VLR_ISSQN_CANC, VLR_ISSQN_DESCONTO, VLR_ISSQN_ACRESCIMO, " +
                                      " VLR_ISSQN_TOTAL, VLR_OPNF_TOTAL, VLR_OPNF_DESCONTO, VLR_OPNF_ACRESCIMO, VLR_OPNF_CANC, VLR_IOF_TOTAL, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_RZ, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @VLR_ICMS_TOTAL_TRIBUTADO, @VLR_ISSQN_TOTAL_TRIBUTADO, " +
                                      " @DATA_MOVTO, @VLR_GT_INICIO, @VLR_GT_FINAL, @VLR_VENDA_BRUTO, @VLR_VENDA_LIQUIDO, @VLR_ICMS_CANC, @VLR_ICMS_DESCONTO, @VLR_ICMS_ACRESCIMO, @VLR_ICMS_TOTAL" +
                                      ", @VLR_ISSQN_CANC, @VLR_ISSQN_DESCONTO, @VLR_ISSQN_ACRESCIMO, @VLR_ISSQN_TOTAL, @VLR_OPNF_TOTAL, @VLR_OPNF_DESCONTO, @VLR_OPNF_ACRESCIMO, @VLR_OPNF_CANC, @VLR_IOF_TOTAL, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    // Parameter keys here include the @ prefix, unlike the cash-session methods;
                    // both forms appear across this class.
                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_RZ"] = id_pdv_rz;
                    dbcmd.Parameters["@COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["@ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["@DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["@DATA_MOVTO"] = obj.data_movto;
                    dbcmd.Parameters["@VLR_GT_INICIO"] = obj.vlr_gt_inicio;
                    dbcmd.Parameters["@VLR_GT_FINAL"] = obj.vlr_gt_final;
                    dbcmd.Parameters["@VLR_VENDA_BRUTO"] = obj.vlr_venda_bruto;
                    dbcmd.Parameters["@VLR_VENDA_LIQUIDO"] = obj.vlr_venda_liquido;
                    dbcmd.Parameters["@VLR_ICMS_CANC"] = obj.vlr_icms_canc;
                    dbcmd.Parameters["@VLR_ICMS_DESCONTO"] = obj.vlr_icms_desconto;
                    dbcmd.Parameters["@VLR_ICMS_ACRESCIMO"] = obj.vlr_icms_acrescimo;
                    dbcmd.Parameters["@VLR_ICMS_TOTAL_TRIBUTADO"] = obj.vlr_icms_total_tributado;
                    dbcmd.Parameters["@VLR_ISSQN_TOTAL_TRIBUTADO"] = obj.vlr_issqn_total_tributado;
                    dbcmd.Parameters["@VLR_ICMS_TOTAL"] = obj.vlr_icms_total;
                    dbcmd.Parameters["@VLR_ISSQN_CANC"] = obj.vlr_issqn_canc;
                    dbcmd.Parameters["@VLR_ISSQN_DESCONTO"] = obj.vlr_issqn_desconto;
                    dbcmd.Parameters["@VLR_ISSQN_ACRESCIMO"] = obj.vlr_issqn_acrescimo;
                    dbcmd.Parameters["@VLR_ISSQN_TOTAL"] = obj.vlr_issqn_total;
                    dbcmd.Parameters["@VLR_OPNF_TOTAL"] = obj.vlr_opnf_total;
                    dbcmd.Parameters["@VLR_OPNF_DESCONTO"] = obj.vlr_opnf_desconto;
                    dbcmd.Parameters["@VLR_OPNF_ACRESCIMO"] = obj.vlr_opnf_acrescimo;
                    dbcmd.Parameters["@VLR_OPNF_CANC"] = obj.vlr_opnf_canc;
                    dbcmd.Parameters["@VLR_IOF_TOTAL"] = obj.vlr_iof_total;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    // The success test here is != -1, whereas the other writes use > -1. The two
                    // differ only for results below -1.
                    executou = (dbcmd.ExecuteNonQuery() != -1);

                    if (executou)
                    {
                        // This is the only point where the caller's id changes from 0.
                        id = id_pdv_rz;
                    }

                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }


        /// <summary>
        /// Inserts each counter row in list order. The &amp;= operator, unlike &amp;&amp;, keeps
        /// calling InsereRzCon after a failure, so every item is attempted. For results ok, fail,
        /// ok the value goes true, then false, then stays false. An empty list returns true. A null
        /// list throws NullReferenceException from foreach, which nothing here catches.
        /// </summary>
        public bool InsereRzCon(List<pdv_rz_con> objs)
        {
            // Starting at true makes true the identity of the AND accumulation.
            bool executou = true;

            foreach (var obj in objs)
            {
                executou &= InsereRzCon(obj);
            }

            return executou;
        }

        /// <summary>
        /// Runs the keyed overload and discards the generated key.
        /// </summary>
        public bool InsereRzCon(pdv_rz_con obj)
        {
            int idPdvRzCon = 0;
            return InsereRzCon(obj, out idPdvRzCon);
        }
        /// <summary>
        /// Inserts one named counter row under a reduction, keyed by obj.id_pdv_rz. id is set only
        /// after a successful execute.
        /// </summary>
        public bool InsereRzCon(pdv_rz_con obj, out int id)
        {
            bool executou = false;
            id = 0;
            try
            {
                if (_dbcon != null)
                {
                    // Drawn before execution; a failed insert does not publish this value.
                    int id_pdv_rz_con = GenerateID("PDV_RZ_CON", "ID_PDV_RZ_CON", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_RZ_CON " +
                                      " (ID_EMPRESA, ID_PDV_RZ, ID_PDV_RZ_CON, NOME, CONTADOR, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_RZ, @ID_PDV_RZ_CON, @NOME, @CONTADOR, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_RZ"] = obj.id_pdv_rz;
                    dbcmd.Parameters["@ID_PDV_RZ_CON"] = id_pdv_rz_con;
                    dbcmd.Parameters["@NOME"] = obj.nome;
                    dbcmd.Parameters["@CONTADOR"] = obj.contador;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;

                    if (executou)
                    {
                        id = id_pdv_rz_con;
                    }
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }


        /// <summary>
        /// Runs the keyed overload and discards the generated key.
        /// </summary>
        public bool InsereRzContador(pdv_rz_contador obj)
        {
            int idPdvRzCont = 0;
            return InsereRzContador(obj, out idPdvRzCont);
        }
        /// <summary>
        /// Inserts the reduction's block of counters, among them CRZ, CRZ_RESTANTE, CRO and the COO
        /// start and end, as a single row linked by obj.id_pdv_rz. id is set only on success.
        /// </summary>
        public bool InsereRzContador(pdv_rz_contador obj, out int id)
        {
            bool executou = false;
            id = 0;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_rz_contador = GenerateID("PDV_RZ_CONTADOR", "ID_PDV_RZ_CONTADOR", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_RZ_CONTADOR " +
                                      " (ID_EMPRESA, ID_PDV_RZ, ID_PDV_RZ_CONTADOR, CRZ, CRZ_RESTANTE, CRO, COO_INICIO, COO_FINAL, CFC, CVC, GNF, GRG, NFC, CNC, CCF, CFD, CBP, CMV, CBC, NCN, CDC, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_RZ, @ID_PDV_RZ_CONTADOR, @CRZ, @CRZ_RESTANTE, @CRO, @COO_INICIO, @COO_FINAL, @CFC, @CVC, @GNF, @GRG, @NFC, @CNC, @CCF, @CFD, @CBP, @CMV, @CBC, @NCN, @CDC, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_RZ"] = obj.id_pdv_rz;
                    dbcmd.Parameters["@ID_PDV_RZ_CONTADOR"] = id_pdv_rz_contador;
                    // Each counter column is copied one-to-one from the entity property of the
                    // same lowercase name.
                    dbcmd.Parameters["@CRZ"] = obj.crz;
                    dbcmd.Parameters["@CRZ_RESTANTE"] = obj.crz_restante;
                    dbcmd.Parameters["@CRO"] = obj.cro;
                    dbcmd.Parameters["@COO_INICIO"] = obj.coo_inicio;
                    dbcmd.Parameters["@COO_FINAL"] = obj.coo_final;
                    dbcmd.Parameters["@CFC"] = obj.cfc;
                    dbcmd.Parameters["@CVC"] = obj.cvc;
                    dbcmd.Parameters["@GNF"] = obj.gnf;
                    dbcmd.Parameters["@GRG"] = obj.grg;
                    dbcmd.Parameters["@NFC"] = obj.nfc;
                    dbcmd.Parameters["@CNC"] = obj.cnc;
                    dbcmd.Parameters["@CCF"] = obj.ccf;
                    dbcmd.Parameters["@CFD"] = obj.cfd;
                    dbcmd.Parameters["@CBP"] = obj.cbp;
                    dbcmd.Parameters["@CMV"] = obj.cmv;
                    dbcmd.Parameters["@CBC"] = obj.cbc;
                    dbcmd.Parameters["@NCN"] = obj.ncn;
                    dbcmd.Parameters["@CDC"] = obj.cdc;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;

                    if (executou)
                    {
                        id = id_pdv_rz_contador;
                    }
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }


        /// <summary>
        /// Batch form of InsereRzCrg with the same rules: every item is tried, the result is the
        /// AND of all results, and an empty list yields true.
        /// </summary>
        public bool InsereRzCrg(List<pdv_rz_crg> objs)
        {
            bool executou = true;

            foreach (var obj in objs)
            {
                executou &= InsereRzCrg(obj);
            }

            return executou;
        }

        /// <summary>
        /// Runs the keyed overload and discards the generated key.
        /// </summary>
        public bool InsereRzCrg(pdv_rz_crg obj)
        {
            int idPdvRzCrg = 0;
            return InsereRzCrg(obj, out idPdvRzCrg);
        }
        /// <summary>
        /// Inserts one CER and NOME row under a reduction, linked by obj.id_pdv_rz. id is set only
        /// after a successful execute.
        /// </summary>
        public bool InsereRzCrg(pdv_rz_crg obj, out int id)
        {
            bool executou = false;
            id = 0;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_rz_crg = GenerateID("PDV_RZ_CRG", "ID_PDV_RZ_CRG", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_RZ_CRG " +
                                      " (ID_EMPRESA, ID_PDV_RZ, ID_PDV_RZ_CRG, CER, NOME, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_RZ, @ID_PDV_RZ_CRG, @CER, @NOME, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_RZ"] = obj.id_pdv_rz;
                    dbcmd.Parameters["@ID_PDV_RZ_CRG"] = id_pdv_rz_crg;
                    dbcmd.Parameters["@CER"] = obj.cer;
                    dbcmd.Parameters["@NOME"] = obj.nome;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;

                    if (executou)
                    {
                        id = id_pdv_rz_crg;
                    }
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }


        /// <summary>
        /// Batch form for totalizers. A failure turns the result false, but later items still run
        /// because &amp;= does not short-circuit.
        /// </summary>
        public bool InsereRzTotalizador(List<pdv_rz_totalizador> objs)
        {
            bool executou = true;

            foreach (var obj in objs)
            {
                executou &= InsereRzTotalizador(obj);
            }

            return executou;
        }

        /// <summary>
        /// Runs the keyed overload and discards the generated key.
        /// </summary>
        public bool InsereRzTotalizador(pdv_rz_totalizador obj)
        {
            int idPdvRzTot = 0;
            return InsereRzTotalizador(obj, out idPdvRzTot);
        }
        /// <summary>
        /// Inserts one partial-totalizer row with name, value, calculation base and code, linked by
        /// obj.id_pdv_rz. id is set only on success.
        /// </summary>
        public bool InsereRzTotalizador(pdv_rz_totalizador obj, out int id)
        {
            bool executou = false;
            id = 0;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_rz_totalizador = GenerateID("PDV_RZ_TOTALIZADOR", "ID_PDV_RZ_TOTALIZADOR", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_RZ_TOTALIZADOR " +
                                      " (ID_EMPRESA, ID_PDV_RZ, ID_PDV_RZ_TOTALIZADOR, NOME, VALOR, BASE_CALCULO, COD_TOT_PARCIAL, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_RZ, @ID_PDV_RZ_TOTALIZADOR, @NOME, @VALOR, @BASE_CALCULO, @COD_TOT_PARCIAL, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_RZ"] = obj.id_pdv_rz;
                    dbcmd.Parameters["@ID_PDV_RZ_TOTALIZADOR"] = id_pdv_rz_totalizador;
                    dbcmd.Parameters["@NOME"] = obj.nome;
                    dbcmd.Parameters["@VALOR"] = obj.valor;
                    dbcmd.Parameters["@BASE_CALCULO"] = obj.base_calculo;
                    dbcmd.Parameters["@COD_TOT_PARCIAL"] = obj.cod_tot_parcial;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;

                    if (executou)
                    {
                        id = id_pdv_rz_totalizador;
                    }
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }
        #endregion

        #region Suprimento e Sangria
        /// <summary>
        /// Inserts a cash withdrawal. The generated key is written into obj.id_pdv_sangria before
        /// the INSERT, so the caller's object carries it even when execution fails.
        /// InsereSangriaPgto lines need this same value in their id_pdv_sangria.
        /// </summary>
        public bool InsereSangria(ref pdv_sangria obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_sangria = GenerateID("PDV_SANGRIA", "ID_PDV_SANGRIA", Draberix.Database.enmTypeGenerator.Default);
                    // Written before execution, so a false return can still leave a key on obj
                    // that has no matching row.
                    obj.id_pdv_sangria = id_pdv_sangria;

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_SANGRIA " +
                                      " (ID_EMPRESA, ID_PDV_SANGRIA, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, DATA_MOVTO, VLR_TOTAL, DATAHORA_INSERCAO, DATAHORA_ALTERACAO, OBS) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_SANGRIA, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @DATA_MOVTO, @VLR_TOTAL, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO, @OBS)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    // The same local key feeds both the parameter and obj, so the two cannot
                    // differ.
                    dbcmd.Parameters["ID_PDV_SANGRIA"] = id_pdv_sangria;
                    dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto;
                    dbcmd.Parameters["VLR_TOTAL"] = obj.vlr_total;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    // OBS is the only free-text column of the withdrawal and is passed as given.
                    dbcmd.Parameters["OBS"] = obj.obs;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one payment-method line of a withdrawal. The parent key comes from
        /// obj.id_pdv_sangria. The line's own key is generated but never handed back.
        /// </summary>
        public bool InsereSangriaPgto(pdv_sangria_pgto obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_sangria_pgto = GenerateID("PDV_SANGRIA_PGTO", "ID_PDV_SANGRIA_PGTO"
, Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_SANGRIA_PGTO " +
                                      " (ID_EMPRESA, ID_PDV_SANGRIA, ID_PDV_SANGRIA_PGTO, ID_FORMA_PGTO, VALOR, DATAHORA_EMISSAO, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_SANGRIA, @ID_PDV_SANGRIA_PGTO, @ID_FORMA_PGTO, @VALOR, @DATAHORA_EMISSAO, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    // Only VALOR and the parent key tie this line to its withdrawal; VLR_TOTAL of
                    // the header is not checked against the lines here.
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_SANGRIA"] = obj.id_pdv_sangria;
                    dbcmd.Parameters["ID_PDV_SANGRIA_PGTO"] = id_pdv_sangria_pgto;
                    dbcmd.Parameters["ID_FORMA_PGTO"] = obj.id_forma_pgto;
                    dbcmd.Parameters["VALOR"] = obj.valor;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts a cash supply and returns its key only on success, so idSuprimento stays 0 after
        /// any failure. InsereSuprimentoPgto lines carry this key in id_pdv_suprimento.
        /// </summary>
        public bool InsereSuprimento(pdv_suprimento obj, out int idSuprimento)
        {
            bool executou = false;
            idSuprimento = 0;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_suprimento = GenerateID("PDV_SUPRIMENTO", "ID_PDV_SUPRIMENTO", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_SUPRIMENTO " +
                                      " (ID_EMPRESA, ID_PDV_SUPRIMENTO, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, DATA_MOVTO, VLR_TOTAL, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_SUPRIMENTO, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @DATA_MOVTO, @VLR_TOTAL, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_SUPRIMENTO"] = id_pdv_suprimento;
                    dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto;
                    dbcmd.Parameters["VLR_TOTAL"] = obj.vlr_total;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;

                    if (executou)
                    {
                        // Published only after the INSERT reports success.
                        idSuprimento = id_pdv_suprimento;
                    }
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one payment-method line of a supply. The parent key comes from
        /// obj.id_pdv_suprimento; the line's own key is generated and not returned.
        /// </summary>
        public bool InsereSuprimentoPgto(pdv_suprimento_pgto obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    int id_pdv_suprimento_pgto = GenerateID("PDV_SUPRIMENTO_PGTO", "ID_PDV_SUPRIMENTO_PGTO", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_SUPRIMENTO_PGTO " +
                                      " (ID_EMPRESA, ID_PDV_SUPRIMENTO, ID_PDV_SUPRIMENTO_PGTO, ID_FORMA_PGTO, VALOR, DATAHORA_EMISSAO, DATAHORA_INSERCAO, " +
                                      " DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_SUPRIMENTO, @ID_PDV_SUPRIMENTO_PGTO, @ID_FORMA_PGTO, @VALOR, @DATAHORA_EMISSAO, @DATAHORA_INSERCAO, " +
                                      " @DATAHORA_ALTERACAO)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_SUPRIMENTO"] = obj.id_pdv_suprimento;
                    dbcmd.Parameters["ID_PDV_SUPRIMENTO_PGTO"] = id_pdv_suprimento_pgto;
                    dbcmd.Parameters["ID_FORMA_PGTO"] = obj.id_forma_pgto;
                    dbcmd.Parameters["VALOR"] = obj.valor;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }
        #endregion

        #region Venda
        /// <summary>
        /// Inserts a sale header into PDV_VENDA_CF with up to three attempts. Every attempt draws a
        /// fresh key, so a sale saved on the second try has a different idVenda than the first try
        /// produced. The out value is the last key drawn, even when all three attempts fail.
        /// </summary>
        public bool InsereVendaCf(pdv_venda_cf obj, out int idVenda)
        {
            bool executou = false;
            idVenda = 0;
            // Keeps the latest exception from any attempt; it is reported once, after the loop.
            Exception ex = null;

            if (_dbcon != null)
            {
                // Attempts run with tentativa = 1, 2 and 3, and the loop ends early at the first
                // attempt whose result is above -1.
                for (int tentativa = 1; tentativa <= 3; tentativa++)
                {
                    try
                    {
                        // A new key is drawn on each pass, so keys from failed attempts are not
                        // reused.
                        int id_pdv_venda_cf = GenerateID("PDV_VENDA_CF", "ID_PDV_VENDA_CF", Draberix.Database.enmTypeGenerator.Default);
                        idVenda = id_pdv_venda_cf;

                        dbcmd = new DatabaseCommand(_dbcon)
                        {
                            CommandText = "INSERT INTO PDV_VENDA_CF " +
                                          " (ID_EMPRESA, ID_PDV_VENDA_CF, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, DATA_MOVTO, ID_CLIENTE, COO, NUM_SERIE_ECF, CCF, " +
                                          " CANCELADO, VLR_SUBTOTAL, VLR_DESCONTO, VLR_ACRESCIMO, VLR_DESCONTO_TOTAL, VLR_ACRESCIMO_TOTAL, VLR_TOTAL, VLR_BASE_ICMS, VLR_ICMS, " +
                                          " VLR_IPI, VLR_PIS, VLR_COFINS, VLR_TOTAL_TRIBUTOS, VLR_TOTAL_TRIBUTOS_FED, VLR_TOTAL_TRIBUTOS_EST, VLR_TOTAL_TRIBUTOS_MUN, " +
                                          " DOC_CLIENTE, NOME_CLIENTE, DATAHORA_INSERCAO, DATAHORA_ALTERACAO, ENCERRADO, IMPORTOUPEDIDO, MODELO_DOC, CHAVE_ACESSO, COD_COMANDA, TREINAMENTO) " +
                                          " VALUES" +
                                          "(@ID_EMPRESA, @ID_PDV_VENDA_CF, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO, @DATA_MOVTO, @ID_CLIENTE, @COO, @NUM_SERIE_ECF, @CCF, " +
                                          " @CANCELADO, @VLR_SUBTOTAL, @VLR_DESCONTO, @VLR_ACRESCIMO, @VLR_DESCONTO_TOTAL, @VLR_ACRESCIMO_TOTAL, @VLR_TOTAL, @VLR_BASE_ICMS, @VLR_ICMS, " +
                                          " @VLR_IPI, @VLR_PIS, @VLR_COFINS, @VLR_TOTAL_TRIBUTOS, @VLR_TOTAL_TRIBUTOS_FED, @VLR_TOTAL_TRIBUTOS_EST, @VLR_TOTAL_TRIBUTOS_MUN, " +
                                          " @DOC_CLIENTE, @NOME_CLIENTE, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO, @ENCERRADO, @IMPORTOUPEDIDO, @MODELO_DOC, @CHAVE_ACESSO, @COD_COMANDA, @TREINAMENTO) "
                        };

                        dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                        dbcmd.Parameters["ID_PDV_VENDA_CF"] = idVenda;
                        dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                        dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                        dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                        // DATA_MOVTO is passed as a culture-formatted short date string, as in
                        // InsereFechCaixa.
                        dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto.ToShortDateString();
                        dbcmd.Parameters["ID_CLIENTE"] = obj.id_cliente;
                        dbcmd.Parameters["COO"] = obj.coo;
                        dbcmd.Parameters["NUM_SERIE_ECF"] = obj.num_serie_ecf;
                        dbcmd.Parameters["CCF"] = obj.ccf;
                        dbcmd.Parameters["CANCELADO"] = obj.cancelado;
                        dbcmd.Parameters["VLR_SUBTOTAL"] = obj.vlr_subtotal;
                        dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                        dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                        dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                        dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                        dbcmd.Parameters["VLR_TOTAL"] = obj.vlr_total;
                        dbcmd.Parameters["VLR_BASE_ICMS"] = obj.vlr_base_icms;
                        dbcmd.Parameters["VLR_ICMS"] = obj.vlr_icms;
                        dbcmd.Parameters["VLR_IPI"] = obj.vlr_ipi;
                        dbcmd.Parameters["VLR_PIS"] = obj.vlr_pis;
                        dbcmd.Parameters["VLR_COFINS"] = obj.vlr_cofins;
                        dbcmd.Parameters["VLR_TOTAL_TRIBUTOS"] = obj.vlr_total_tributos;
                        dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_FED"] = obj.vlr_total_tributos_fed;
                        dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_EST"] = obj.vlr_total_tributos_est;
                        dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_MUN"] = obj.vlr_total_tributos_mun;
                        dbcmd.Parameters["DOC_CLIENTE"] = obj.doc_cliente;
                        dbcmd.Parameters["NOME_CLIENTE"] = obj.nome_cliente;
                        dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                        dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                        dbcmd.Parameters["ENCERRADO"] = obj.encerrado;
                        dbcmd.Parameters["IMPORTOUPEDIDO"] = obj.importoupedido;
                        dbcmd.Parameters["MODELO_DOC"] = obj.modelo_doc;
                        dbcmd.Parameters["CHAVE_ACESSO"] = obj.chave_acesso;
                        dbcmd.Parameters["COD_COMANDA"] = obj.cod_comanda;
                        dbcmd.Parameters["TREINAMENTO"] = obj.treinamento;

                        // A result of -1 without an exception also counts as a failed attempt and
                        // leads to the cleanup DELETE below.
                        executou = dbcmd.ExecuteNonQuery() > -1;
                    }
                    catch (Exception ex2)
                    {
                        // Overwrites any earlier stored exception, so only the latest failure is
                        // kept for the handler.
                        ex = ex2;
                    }

                    // After a success the loop exits before the cleanup step, so the inserted row
                    // is kept.
                    if (executou)
                        break;

                    // Removes any row stored under this attempt's key before the next try, and
                    // also after the third failure. When GenerateID itself threw, idVenda still
                    // holds the previous key (0 on the first attempt) and dbcmd is the command
                    // from an earlier call, or null.
                    try
                    {
                        // Any error from the cleanup, including a null dbcmd, is swallowed by the
                        // empty catch so the retry loop can continue.
                        dbcmd.ExecuteNonQuery("delete from PDV_VENDA_CF where ID_PDV_VENDA_CF = " + idVenda.ToString());
                    }
                    catch
                    {
                    }
                }

                // The stored exception reaches _trataErro whenever any attempt threw, including
                // when a later attempt succeeded and the method returns true.
                if (ex != null)
                {
                    _trataErro.Handle(ex);
                }
            }

            return executou;
        }

        /// <summary>
        /// Inserts the NFC-e data of a sale. No key is generated: the row is identified by
        /// obj.id_pdv_venda_cf, so InsereVendaCf must have produced that id first.
        /// </summary>
        public bool InsereVendaCfNFCe(pdv_venda_cf_nfce obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_NFCE " +
                                      " (ID_PDV_VENDA_CF, NUMERO, SERIE, CHAVE_ACESSO, PROTOCOLO_AUTORIZACAO, DATAHORA_AUTORIZACAO, AMBIENTE, VERSAO_APLIC_SEFAZ, QTDE_ITENS) " +
                                      " VALUES " +
                                      "(@ID_PDV_VENDA_CF, @NUMERO, @SERIE, @CHAVE_ACESSO, @PROTOCOLO_AUTORIZACAO, @DATAHORA_AUTORIZACAO, @AMBIENTE, @VERSAO_APLIC_SEFAZ, @QTDE_ITENS)"
                    };

                    dbcmd.Parameters["ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["NUMERO"] = obj.numero;
                    dbcmd.Parameters["SERIE"] = obj.serie;
                    dbcmd.Parameters["CHAVE_ACESSO"] = obj.chave_acesso;
                    dbcmd.Parameters["PROTOCOLO_AUTORIZACAO"] = obj.protocolo_autorizacao;
                    // DATAHORA_AUTORIZACAO passes through the ToShortDateTimeString extension, so
                    // the parameter holds a string, not a DateTime.
                    dbcmd.Parameters["DATAHORA_AUTORIZACAO"] = obj.datahora_autorizacao.ToShortDateTimeString();
                    dbcmd.Parameters["AMBIENTE"] = obj.ambiente;
                    dbcmd.Parameters["VERSAO_APLIC_SEFAZ"] = obj.versao_aplic_sefaz;
                    dbcmd.Parameters["QTDE_ITENS"] = obj.qtde_itens;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts the issuer data of a sale's NFC-e, identified only by obj.id_pdv_venda_cf; no
        /// key is generated.
        /// </summary>
        public bool InsereVendaCfNFCeEmitente(pdv_venda_cf_nfce_emitente obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_NFCE_EMITENTE " +
                                      " (ID_PDV_VENDA_CF, RAZAO_SOCIAL, CNPJ, IE, ENDERECO_COMPLETO) " +
                                      " VALUES " +
                                      "(@ID_PDV_VENDA_CF, @RAZAO_SOCIAL, @CNPJ, @IE, @ENDERECO_COMPLETO) "
                    };

                    dbcmd.Parameters["ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["RAZAO_SOCIAL"] = obj.razao_social;
                    dbcmd.Parameters["CNPJ"] = obj.cnpj;
                    dbcmd.Parameters["IE"] = obj.ie;
                    dbcmd.Parameters["ENDERECO_COMPLETO"] = obj.endereco_completo;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one sale item. The out parameter named idProduto receives the generated
        /// PDV_VENDA_CF_ITEM key, not a product id, and it is set before execution.
        /// InsereVendaCfItemTributacao and AtualizaVendaCfItem rely on that value as
        /// id_pdv_venda_cf_item.
        /// </summary>
        public bool InsereVendaCfItem(pdv_venda_cf_item obj, out int idProduto)
        {
            bool executou = false;
            idProduto = 0;
            try
            {
                if (_dbcon != null)
                {
                    idProduto = GenerateID("PDV_VENDA_CF_ITEM", "ID_PDV_VENDA_CF_ITEM", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_ITEM " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CF, ID_PDV_VENDA_CF_ITEM, ID_PRODUTO, DESCRICAO, " +
                                      " ID_EMBALAGEM, ID_VENDEDOR, UND, NUMERO_ITEM, COD_BARRA, COD_BARRA_EMBALAGEM, VLR_CUSTO, VLR_UNIT, QTDE, IAT, VLR_BRUTO" +
                                      ", VLR_DESCONTO, VLR_ACRESCIMO, VLR_DESCONTO_TOTAL, VLR_ACRESCIMO_TOTAL, VLR_LIQUIDO, VLR_LIQUIDO_TOTAL" +
                                      ", ID_GENERO, ID_GRUPO, ID_SUBGRUPO, COD_MONTAGEM, QTDE_DEVOLVIDA, PERC_COMISSAO, CANCELADO, IMPORTADO, DESCR_RECEITA, DESCR_NUM_SERIE" +
                                      ", DATAHORA_EMISSAO, " +
                                      " DATA_MOVTO, DATAHORA_INSERCAO, DATAHORA_ALTERACAO, COD_COMANDA, ID_EMBALAGEM_PAI, COD_PEDIDO, CARTAO_PROMOCAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CF, @ID_PDV_VENDA_CF_ITEM, @ID_PRODUTO, @DESCRICAO, " +
                                      " @ID_EMBALAGEM, @ID_VENDEDOR, @UND, @NUMERO_ITEM, @COD_BARRA, @COD_BARRA_EMBALAGEM, @VLR_CUSTO, @VLR_UNIT, @QTDE, @IAT, @VLR_BRUTO" +
                                      ", @VLR_DESCONTO, @VLR_ACRESCIMO, @VLR_DESCONTO_TOTAL, @VLR_ACRESCIMO_TOTAL, @VLR_LIQUIDO, @VLR_LIQUIDO_TOTAL" +
                                      ", @ID_GENERO, @ID_GRUPO, @ID_SUBGRUPO, @COD_MONTAGEM, @QTDE_DEVOLVIDA, @PERC_COMISSAO, @CANCELADO, @IMPORTADO, @DESCR_RECEITA, @DESCR_NUM_SERIE" +
                                      ", @DATAHORA_EMISSAO, " +
                                      " @DATA_MOVTO, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO, @COD_COMANDA, @ID_EMBALAGEM_PAI, @COD_PEDIDO,@CARTAO_PROMOCAO)"
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    // The parent sale key comes from obj, so InsereVendaCf's out value must be
                    // placed on the item first.
                    dbcmd.Parameters["ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["ID_PDV_VENDA_CF_ITEM"] = idProduto;
                    dbcmd.Parameters["ID_PRODUTO"] = obj.id_produto;
                    dbcmd.Parameters["DESCRICAO"] = obj.descricao;
                    dbcmd.Parameters["ID_EMBALAGEM"] = obj.id_embalagem;
                    dbcmd.Parameters["ID_VENDEDOR"] = obj.id_vendedor;
                    dbcmd.Parameters["UND"] = obj.und;
                    dbcmd.Parameters["NUMERO_ITEM"] = obj.numero_item;
                    dbcmd.Parameters["COD_BARRA"] = obj.cod_barra;
                    dbcmd.Parameters["COD_BARRA_EMBALAGEM"] = obj.cod_barra_embalagem;
                    dbcmd.Parameters["VLR_CUSTO"] = obj.vlr_custo;
                    dbcmd.Parameters["VLR_UNIT"] = obj.vlr_unit;
                    dbcmd.Parameters["QTDE"] = obj.qtde;
                    dbcmd.Parameters["IAT"] = obj.iat;
                    dbcmd.Parameters["VLR_BRUTO"] = obj.vlr_bruto;
                    dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                    dbcmd.Parameters["VLR_LIQUIDO"] = obj.vlr_liquido;
                    dbcmd.Parameters["VLR_LIQUIDO_TOTAL"] = obj.vlr_liquido_total;
                    dbcmd.Parameters["ID_GENERO"] = obj.id_genero;
                    dbcmd.Parameters["ID_GRUPO"] = obj.id_grupo;
                    dbcmd.Parameters["ID_SUBGRUPO"] = obj.id_subgrupo;
                    dbcmd.Parameters["COD_MONTAGEM"] = obj.cod_montagem;
                    dbcmd.Parameters["QTDE_DEVOLVIDA"] = obj.qtde_devolvida;
                    dbcmd.Parameters["PERC_COMISSAO"] = obj.perc_comissao;
                    dbcmd.Parameters["CANCELADO"] = obj.cancelado;
                    dbcmd.Parameters["IMPORTADO"] = obj.importado;
                    dbcmd.Parameters["DESCR_RECEITA"] = obj.descr_receita;
                    dbcmd.Parameters["DESCR_NUM_SERIE"] = obj.descr_num_serie;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    // Here DATA_MOVTO is passed as the entity value itself, not converted to a
                    // string as in the sale header.
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    // codComanda, codPedido and cartaoPromocao are camel-case properties mapped
                    // onto COD_COMANDA, COD_PEDIDO and CARTAO_PROMOCAO.
                    dbcmd.Parameters["COD_COMANDA"] = obj.codComanda;
                    dbcmd.Parameters["ID_EMBALAGEM_PAI"] = obj.id_embalagem_pai;
                    dbcmd.Parameters["COD_PEDIDO"] = obj.codPedido;
                    dbcmd.Parameters["CARTAO_PROMOCAO"] = obj.cartaoPromocao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts the tax breakdown of one sale item. No key is generated; the row is identified
        /// by obj.id_pdv_venda_cf_item, so the item must already exist.
        /// AtualizaVendaCfItemTributacao later finds the row through that same item key.
        /// </summary>
        public bool InsereVendaCfItemTributacao(pdv_venda_cf_item_tributacao obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_ITEM_TRIBUTACAO " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CF, ID_PDV_VENDA_CF_ITEM, COD_CFOP, VLR_TOTAL_TRIBUTOS, VLR_TOTAL_TRIBUTOS_FED, VLR_TOTAL_TRIBUTOS_EST, VLR_TOTAL_TRIBUTOS_MUN, " +
                                      " PERC_TOTAL_TRIBUTOS, COD_NCM, EXCECAO_TIPI, ID_PERFIL_FISCAL, id_perfil_icms, COD_ORIGEM_ICMS, COD_TRIBUTACAO, VLR_BASE_ICMS, ID_ALIQUOTA_ICMS, PERC_ALIQUOTA_ICMS, VLR_ICMS, COD_TOT_PARCIAL, ID_PERFIL_PIS, COD_CST_PIS" +
                                      ", VLR_BASE_PIS, ID_ALIQUOTA_PIS, PERC_ALIQUOTA_PIS, VLR_PIS, COD_NATUREZA_RECEITA_PIS, ID_PERFIL_COFINS, COD_CST_COFINS" +
                                      ", VLR_BASE_COFINS, ID_ALIQUOTA_COFINS, PERC_ALIQUOTA_COFINS, VLR_COFINS, COD_NATUREZA_RECEITA_COFINS, ID_PERFIL_ISS, VLR_BASE_ISS" +
                                      ", ID_ALIQUOTA_ISS, PERC_ALIQUOTA_ISS, VLR_ISS, ID_PERFIL_IPI, COD_CST_IPI, ID_ALIQUOTA_IPI, PERC_ALIQUOTA_IPI" +
                                      ", COD_CLASSE_ENQUADRAMENTO_IPI, COD_ENQUADRAMENTO_IPI, COD_SELO_CONTROLE_IPI, QTDE_SELO_CONTROLE_IPI, COD_TIPO_PRODUTO_SPED, VLR_IPI, VLR_BASE_IPI, " +
                                      " DATAHORA_INSERCAO, DATAHORA_ALTERACAO, COD_CEST) " +
                                      " VALUES " +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CF, @ID_PDV_VENDA_CF_ITEM, @COD_CFOP, @VLR_TOTAL_TRIBUTOS, @VLR_TOTAL_TRIBUTOS_FED, @VLR_TOTAL_TRIBUTOS_EST, @VLR_TOTAL_TRIBUTOS_MUN, " +
                                      " @PERC_TOTAL_TRIBUTOS, @COD_NCM, @EXCECAO_TIPI, @ID_PERFIL_FISCAL, @id_perfil_icms, @COD_ORIGEM_ICMS, @COD_TRIBUTACAO, @VLR_BASE_ICMS, @ID_ALIQUOTA_ICMS, @PERC_ALIQUOTA_ICMS, @VLR_ICMS, @COD_TOT_PARCIAL, @ID_PERFIL_PIS, @COD_CST_PIS" +
                                      ",@VLR_BASE_PIS, @ID_ALIQUOTA_PIS, @PERC_ALIQUOTA_PIS, @VLR_PIS, @COD_NATUREZA_RECEITA_PIS, @ID_PERFIL_COFINS, @COD_CST_COFINS" +
                                      ", @VLR_BASE_COFINS, @ID_ALIQUOTA_COFINS, @PERC_ALIQUOTA_COFINS, @VLR_COFINS, @COD_NATUREZA_RECEITA_COFINS, @ID_PERFIL_ISS, @VLR_BASE_ISS" +
                                      ", @ID_ALIQUOTA_ISS, @PERC_ALIQUOTA_ISS, @VLR_ISS, @ID_PERFIL_IPI, @COD_CST_IPI, @ID_ALIQUOTA_IPI, @PERC_ALIQUOTA_IPI" +
                                      ", @COD_CLASSE_ENQUADRAMENTO_IPI, @COD_ENQUADRAMENTO_IPI, @COD_SELO_CONTROLE_IPI, @QTDE_SELO_CONTROLE_IPI, @COD_TIPO_PRODUTO_SPED, @VLR_IPI, @VLR_BASE_IPI, " +
                                      " @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO,@COD_CEST)"
                    };
                    // Every value is copied from obj without any calculation; the totals, bases
                    // and rates must already be computed by the caller.
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["ID_PDV_VENDA_CF_ITEM"] = obj.id_pdv_venda_cf_item;
                    dbcmd.Parameters["COD_CFOP"] = obj.cod_cfop;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS"] = obj.vlr_total_tributos;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_FED"] = obj.vlr_total_tributos_fed;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_EST"] = obj.vlr_total_tributos_est;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_mun"] = obj.vlr_total_tributos_mun;
                    dbcmd.Parameters["PERC_TOTAL_TRIBUTOS"] = obj.perc_total_tributos;
                    dbcmd.Parameters["COD_NCM"] = obj.cod_ncm;
                    dbcmd.Parameters["EXCECAO_TIPI"] = obj.excecao_tipi;
                    dbcmd.Parameters["ID_PERFIL_FISCAL"] = obj.id_perfil_fiscal;
                    dbcmd.Parameters["ID_PERFIL_ICMS"] = obj.id_perfil_icms;
                    dbcmd.Parameters["COD_ORIGEM_ICMS"] = obj.cod_origem_icms;
                    dbcmd.Parameters["COD_TRIBUTACAO"] = obj.cod_tributacao;
                    dbcmd.Parameters["VLR_BASE_ICMS"] = obj.vlr_base_icms;
                    dbcmd.Parameters["ID_ALIQUOTA_ICMS"] = obj.id_aliquota_icms;
                    dbcmd.Parameters["PERC_ALIQUOTA_ICMS"] = obj.perc_aliquota_icms;
                    dbcmd.Parameters["VLR_ICMS"] = obj.vlr_icms;
                    dbcmd.Parameters["COD_TOT_PARCIAL"] = obj.cod_tot_parcial;
                    dbcmd.Parameters["ID_PERFIL_PIS"] = obj.id_perfil_pis;
                    dbcmd.Parameters["COD_CST_PIS"] = obj.cod_cst_pis;
                    dbcmd.Parameters["VLR_BASE_PIS"] = obj.vlr_base_pis;
                    dbcmd.Parameters["ID_ALIQUOTA_PIS"] = obj.id_aliquota_pis;
                    dbcmd.Parameters["PERC_ALIQUOTA_PIS"] = obj.perc_aliquota_pis;
                    dbcmd.Parameters["VLR_PIS"] = obj.vlr_pis;
                    dbcmd.Parameters["COD_NATUREZA_RECEITA_PIS"] = obj.cod_natureza_receita_pis;
                    dbcmd.Parameters["ID_PERFIL_COFINS"] = obj.id_perfil_cofins;
                    dbcmd.Parameters["COD_CST_COFINS"] = obj.cod_cst_cofins;
                    dbcmd.Parameters["VLR_BASE_COFINS"] = obj.vlr_base_cofins;
                    dbcmd.Parameters["ID_ALIQUOTA_COFINS"] = obj.id_aliquota_cofins;
                    dbcmd.Parameters["PERC_ALIQUOTA_COFINS"] = obj.perc_aliquota_cofins;
                    dbcmd.Parameters["VLR_COFINS"] = obj.vlr_cofins;
                    dbcmd.Parameters["COD_NATUREZA_RECEITA_COFINS"] = obj.cod_natureza_receita_cofins;
                    dbcmd.Parameters["ID_PERFIL_ISS"] = obj.id_perfil_iss;
                    dbcmd.Parameters["VLR_BASE_ISS"] = obj.vlr_base_iss;
                    dbcmd.Parameters["ID_ALIQUOTA_ISS"] = obj.id_aliquota_iss;
                    dbcmd.Parameters["PERC_ALIQUOTA_ISS"] = obj.perc_aliquota_iss;
                    dbcmd.Parameters["VLR_ISS"] = obj.vlr_iss;
                    dbcmd.Parameters["ID_PERFIL_IPI"] = obj.id_perfil_ipi;
                    dbcmd.Parameters["COD_CST_IPI"] = obj.cod_cst_ipi;
                    dbcmd.Parameters["ID_ALIQUOTA_IPI"] = obj.id_aliquota_ipi;
                    dbcmd.Parameters["PERC_ALIQUOTA_IPI"] = obj.perc_aliquota_ipi;
                    dbcmd.Parameters["COD_CLASSE_ENQUADRAMENTO_IPI"] = obj.cod_classe_enquadramento_ipi;
                    dbcmd.Parameters["COD_ENQUADRAMENTO_IPI"] = obj.cod_enquadramento_ipi;
                    dbcmd.Parameters["COD_SELO_CONTROLE_IPI"] = obj.cod_selo_controle_ipi;
                    dbcmd.Parameters["QTDE_SELO_CONTROLE_IPI"] = obj.qtde_selo_controle_ipi;
                    dbcmd.Parameters["COD_TIPO_PRODUTO_SPED"] = obj.cod_tipo_produto_sped;
                    dbcmd.Parameters["VLR_IPI"] = obj.vlr_ipi;
                    dbcmd.Parameters["VLR_BASE_IPI"] = obj.vlr_base_ipi;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    dbcmd.Parameters["COD_CEST"] = obj.codcest;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one payment of a sale and returns its key through idPdvVendaCfPgto.
        /// InsereVendaCfPgtoCond installments carry that key as id_pdv_venda_cf_pgto.
        /// </summary>
        public bool InsereVendaCfPgto(pdv_venda_cf_pgto obj, out int idPdvVendaCfPgto)
        {
            bool executou = false;
            idPdvVendaCfPgto = 0;
            try
            {
                if (_dbcon != null)
                {
                    // The key is drawn and placed in the out parameter before execution, so a
                    // failed insert still returns a nonzero key.
                    idPdvVendaCfPgto = GenerateID("PDV_VENDA_CF_PGTO", "ID_PDV_VENDA_CF_PGTO", Draberix.Database.enmTypeGenerator.Default); ;

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_PGTO " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CF, ID_PDV_VENDA_CF_PGTO, " +
                                      " ID_FORMA_PGTO, ID_COND_PGTO, ID_ADMINISTRADORA, CONTRA_VALE, " +
                                      " ID_FORNECEDOR, VLR_RECEBIDO, VLR_PAGO, VLR_TROCO, TEF_NSU_HOST, TEF_NSU_SITEF, TEF_DATAHORA_TRANSACAO, TEF_VLR_TAXA_EMBARQUE, TEF_VLR_TAXA_SERVICO, " +
                                      " TEF_VLR_SAQUE, TEF_BANDEIRA, TEF_TIPO_PGTO, TEF_DESCONTO_REDE_CIELO, DATAHORA_EMISSAO, DATAHORA_INSERCAO, "
                                      + " DATAHORA_ALTERACAO, TEF, TEF_REDE, PERC_TAXA_ADM, CNPJ, VLR_ACRESCIMO ) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CF, @ID_PDV_VENDA_CF_PGTO, " +
                                      " @ID_FORMA_PGTO, @ID_COND_PGTO, @ID_ADMINISTRADORA, @CONTRA_VALE, " +
                                      " @ID_FORNECEDOR, @VLR_RECEBIDO, @VLR_PAGO, @VLR_TROCO, @TEF_NSU_HOST, @TEF_NSU_SITEF, @TEF_DATAHORA_TRANSACAO, @TEF_VLR_TAXA_EMBARQUE, @TEF_VLR_TAXA_SERVICO, " +
                                      " @TEF_VLR_SAQUE, @TEF_BANDEIRA, @TEF_TIPO_PGTO, @TEF_DESCONTO_REDE_CIELO, @DATAHORA_EMISSAO, @DATAHORA_INSERCAO" +
                                      ", @DATAHORA_ALTERACAO, @TEF, @TEF_REDE, @PERC_TAXA_ADM, @CNPJ, @VLR_ACRESCIMO)"
                    };
                    dbcmd.Parameters["@ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["@ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["@ID_PDV_VENDA_CF_PGTO"] = idPdvVendaCfPgto;
                    dbcmd.Parameters["@ID_FORMA_PGTO"] = obj.id_forma_pgto;
                    dbcmd.Parameters["@ID_COND_PGTO"] = obj.id_cond_pgto;
                    dbcmd.Parameters["@ID_ADMINISTRADORA"] = obj.id_administradora;
                    dbcmd.Parameters["@ID_FORNECEDOR"] = obj.id_fornecedor;
                    dbcmd.Parameters["@VLR_RECEBIDO"] = obj.vlr_recebido;
                    dbcmd.Parameters["@VLR_PAGO"] = obj.vlr_pago;
                    dbcmd.Parameters["@VLR_TROCO"] = obj.vlr_troco;
                    dbcmd.Parameters["@CONTRA_VALE"] = obj.contra_vale;
                    dbcmd.Parameters["@VLR_ACRESCIMO"] = obj.vlr_acrescimo;

                    // TEF columns are filled only when tef_nsu_sitef is non-empty. Otherwise every
                    // TEF column is NULL and TEF is 0, whatever the other tef_ properties hold.
                    if (!string.IsNullOrEmpty(obj.tef_nsu_sitef))
                    {
                        dbcmd.Parameters["@TEF_NSU_HOST"] = obj.tef_nsu_host;
                        dbcmd.Parameters["@TEF_NSU_SITEF"] = obj.tef_nsu_sitef;
                        dbcmd.Parameters["@TEF_DATAHORA_TRANSACAO"] = obj.tef_datahora_transacao;
                        // Amounts are converted to strings with the comma swapped for a dot: under
                        // a culture that prints 12,50 the parameter becomes "12.50". The
                        // embarkation, service and withdrawal columns read the tef_vlr_acrescimo_
                        // properties.
                        dbcmd.Parameters["@TEF_VLR_TAXA_EMBARQUE"] = obj.tef_vlr_acrescimo_taxa.ToString().Replace(",", ".");
                        dbcmd.Parameters["@TEF_VLR_TAXA_SERVICO"] = obj.tef_vlr_acrescimo_servico.ToString().Replace(",", ".");
                        dbcmd.Parameters["@TEF_VLR_SAQUE"] = obj.tef_vlr_acrescimo_saque.ToString().Replace(",", ".");
                        dbcmd.Parameters["@TEF_BANDEIRA"] = obj.tef_bandeira;
                        dbcmd.Parameters["@TEF_REDE"] = obj.tef_rede;
                        dbcmd.Parameters["@TEF"] = obj.tef;
                        // Maps the free-text payment type to one letter. "Cartao Credito",
                        // lowercased, contains "credito" and gives "C"; "Debito" gives "D";
                        // anything else leaves NULL. Credit is tested first, so text containing
                        // both words gives "C". A null tef_tipo_pgto throws at ToLower, is caught
                        // below, and the method returns false.
                        string tef_tipo_pgto = null;
                        if (obj.tef_tipo_pgto.ToLower().Contains("credito"))
                            tef_tipo_pgto = "C";
                        else if (obj.tef_tipo_pgto.ToLower().Contains("debito"))
                            tef_tipo_pgto = "D";
                        dbcmd.Parameters["@TEF_TIPO_PGTO"] = tef_tipo_pgto;
                        dbcmd.Parameters["@TEF_DESCONTO_REDE_CIELO"] = obj.tef_desconto_rede_cielo;
                    }
                    else
                    {
                        // In the non-TEF branch all transaction columns are explicitly NULL so
                        // that no value from a previous call can carry over.
                        dbcmd.Parameters["@TEF_NSU_HOST"] = null;
                        dbcmd.Parameters["@TEF_NSU_SITEF"] = null;
                        dbcmd.Parameters["@TEF_DATAHORA_TRANSACAO"] = null;
                        dbcmd.Parameters["@TEF_VLR_TAXA_EMBARQUE"] = null;
                        dbcmd.Parameters["@TEF_VLR_TAXA_SERVICO"] = null;
                        dbcmd.Parameters["@TEF_VLR_SAQUE"] = null;
                        dbcmd.Parameters["@TEF_BANDEIRA"] = null;
                        dbcmd.Parameters["@TEF_REDE"] = null;
                        dbcmd.Parameters["@TEF_TIPO_PGTO"] = null;
                        dbcmd.Parameters["@TEF_DESCONTO_REDE_CIELO"] = null;
                        // TEF is 0 rather than NULL for payments without a transaction.
                        dbcmd.Parameters["@TEF"] = 0;
                    }
                    dbcmd.Parameters["@DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["@DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    dbcmd.Parameters["@PERC_TAXA_ADM"] = obj.perc_taxa_adm;
                    // The CNPJ column is filled from cnpj_fornecedor.
                    dbcmd.Parameters["@CNPJ"] = obj.cnpj_fornecedor;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one installment of a sale payment. The parent sale and payment keys come from
        /// obj; the generated installment key stays local and is not returned.
        /// </summary>
        public bool InsereVendaCfPgtoCond(pdv_venda_cf_pgto_cond obj)
        {
            bool executou = false;
            int idPdvVendaCfPgtoCond = 0;
            try
            {
                if (_dbcon != null)
                {
                    // Drawn even though the method has no out parameter; it only fills the row's
                    // own key column.
                    idPdvVendaCfPgtoCond = GenerateID("PDV_VENDA_CF_PGTO_COND", "ID_PDV_VENDA_CF_PGTO_COND", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CF_PGTO_COND " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CF,ID_PDV_VENDA_CF_PGTO, ID_PDV_VENDA_CF_PGTO_COND, NUM_PARCELA, VLR_PARCELA, DATA_VCTO, DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CF,@ID_PDV_VENDA_CF_PGTO, @ID_PDV_VENDA_CF_PGTO_COND, @NUM_PARCELA, @VLR_PARCELA, @DATA_VCTO, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO)"
                    };
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_VENDA_CF"] = obj.id_pdv_venda_cf;
                    dbcmd.Parameters["ID_PDV_VENDA_CF_PGTO"] = obj.id_pdv_venda_cf_pgto;
                    dbcmd.Parameters["ID_PDV_VENDA_CF_PGTO_COND"] = idPdvVendaCfPgtoCond;
                    dbcmd.Parameters["NUM_PARCELA"] = obj.num_parcela;
                    // VLR_PARCELA is sent as a dot-decimal string, for example 33,33 becomes
                    // "33.33", and DATA_VCTO as a culture-formatted short date string.
                    dbcmd.Parameters["VLR_PARCELA"] = obj.vlr_parcela.ToString().Replace(",", ".");
                    dbcmd.Parameters["DATA_VCTO"] = obj.data_vcto.ToShortDateString();
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts a PDV_VENDA_CNF header once, without the retry loop of InsereVendaCf. The key is
        /// returned through idCnf before execution.
        /// </summary>
        public bool InsereVendaCnf(pdv_venda_cnf obj, out int idCnf)
        {
            bool executou = false;
            idCnf = 0;
            try
            {
                if (_dbcon != null)
                {
                    idCnf = GenerateID("PDV_VENDA_CNF", "ID_PDV_VENDA_CNF", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CNF " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CNF, " +
                                      " ID_CLIENTE, COD_PDV, ID_OPERADOR_CAIXA, DATAHORA_EMISSAO, " +
                                      " DATA_MOVTO, COO, NUM_SERIE_ECF, GNF, " +
                                      " CON, CANCELADO, VLR_SUBTOTAL, VLR_DESCONTO, VLR_ACRESCIMO, VLR_DESCONTO_TOTAL, " +
                                      " VLR_ACRESCIMO_TOTAL, VLR_TOTAL, DOC_CLIENTE, NOME_CLIENTE, DATAHORA_INSERCAO, DATAHORA_ALTERACAO, ENCERRADO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CNF, " +
                                      " @ID_CLIENTE, @COD_PDV, @ID_OPERADOR_CAIXA, @DATAHORA_EMISSAO" +
                                      ", @DATA_MOVTO, @COO, @NUM_SERIE_ECF, @GNF" +
                                      ", @CON, @CANCELADO, @VLR_SUBTOTAL, @VLR_DESCONTO, @VLR_ACRESCIMO, @VLR_DESCONTO_TOTAL" +
                                      ", @VLR_ACRESCIMO_TOTAL, @VLR_TOTAL, @DOC_CLIENTE, @NOME_CLIENTE, @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO, @ENCERRADO) "
                    };
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    // Customer ids of 0 or below are stored as NULL, so a sale with id_cliente 0
                    // writes NULL rather than 0.
                    if (obj.id_cliente > 0)
                        dbcmd.Parameters["ID_CLIENTE"] = obj.id_cliente;
                    else
                        dbcmd.Parameters["ID_CLIENTE"] = null;
                    dbcmd.Parameters["COD_PDV"] = obj.cod_pdv;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF"] = idCnf;
                    dbcmd.Parameters["ID_OPERADOR_CAIXA"] = obj.id_operador_caixa;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    // DATA_MOVTO is sent as a short date string, like the CF header.
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto.ToShortDateString();
                    dbcmd.Parameters["COO"] = obj.coo;
                    dbcmd.Parameters["NUM_SERIE_ECF"] = obj.num_serie_ecf;
                    dbcmd.Parameters["GNF"] = obj.gnf;
                    dbcmd.Parameters["CON"] = obj.con;
                    dbcmd.Parameters["CANCELADO"] = obj.cancelado;
                    dbcmd.Parameters["VLR_SUBTOTAL"] = obj.vlr_subtotal;
                    dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                    dbcmd.Parameters["VLR_TOTAL"] = obj.vlr_total;
                    dbcmd.Parameters["DOC_CLIENTE"] = obj.doc_cliente;
                    dbcmd.Parameters["NOME_CLIENTE"] = obj.nome_cliente;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    dbcmd.Parameters["ENCERRADO"] = obj.encerrado;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one PDV_VENDA_CNF item linked by obj.id_pdv_venda_cnf. The item key is returned
        /// through iditemCnf before execution.
        /// </summary>
        public bool InsereVendaCnfItem(pdv_venda_cnf_item obj, out int iditemCnf)
        {
            bool executou = false;
            iditemCnf = 0;
            try
            {
                if (_dbcon != null)
                {
                    iditemCnf = GenerateID("PDV_VENDA_CNF_ITEM", "ID_PDV_VENDA_CNF_ITEM", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CNF_ITEM " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CNF, " +
                                      " ID_PDV_VENDA_CNF_ITEM, NUMERO_ITEM, TOTALIZADOR, DATAHORA_EMISSAO, " +
                                      " DATA_MOVTO, VLR_BRUTO, VLR_LIQUIDO, VLR_LIQUIDO_TOTAL, " +
                                      " DATAHORA_ALTERACAO, CANCELADO, VLR_DESCONTO, VLR_ACRESCIMO, VLR_DESCONTO_TOTAL, " +
                                      " VLR_ACRESCIMO_TOTAL, DATAHORA_INSERCAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CNF, " +
                                      " @ID_PDV_VENDA_CNF_ITEM, @NUMERO_ITEM, @TOTALIZADOR, @DATAHORA_EMISSAO, " +
                                      " @DATA_MOVTO, @VLR_BRUTO, @VLR_LIQUIDO, @VLR_LIQUIDO_TOTAL" +
                                      ", @DATAHORA_ALTERACAO, @CANCELADO, @VLR_DESCONTO, @VLR_ACRESCIMO, @VLR_DESCONTO_TOTAL" +
                                      ", @VLR_ACRESCIMO_TOTAL, @DATAHORA_INSERCAO) "
                    };
                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF"] = obj.id_pdv_venda_cnf;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF_ITEM"] = iditemCnf;
                    dbcmd.Parameters["NUMERO_ITEM"] = obj.numero_item;
                    // TOTALIZADOR comes from obj; this item table has no product column.
                    dbcmd.Parameters["TOTALIZADOR"] = obj.totalizador;
                    dbcmd.Parameters["CANCELADO"] = obj.cancelado;
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATA_MOVTO"] = obj.data_movto.ToShortDateString();
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["VLR_BRUTO"] = obj.vlr_bruto;
                    dbcmd.Parameters["VLR_LIQUIDO"] = obj.vlr_liquido;
                    dbcmd.Parameters["VLR_LIQUIDO_TOTAL"] = obj.vlr_liquido_total;
                    dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one payment of a PDV_VENDA_CNF sale with the same TEF gating as
        /// InsereVendaCfPgto. Here the three amounts come from tef_vlr_taxa_embarque,
        /// tef_vlr_taxa_servico and tef_vlr_saque.
        /// </summary>
        public bool InsereVendaCnfPgto(pdv_venda_cnf_pgto obj, out int idVendaPgtoCnf)
        {
            bool executou = false;
            idVendaPgtoCnf = 0;
            try
            {
                if (_dbcon != null)
                {
                    idVendaPgtoCnf = GenerateID("PDV_VENDA_CNF_PGTO", "ID_PDV_VENDA_CNF_PGTO", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CNF_PGTO " +
                                      " (ID_EMPRESA, ID_PDV_VENDA_CNF, PERC_TAXA_ADM, " +
                                      " ID_PDV_VENDA_CNF_PGTO, ID_FORMA_PGTO, ID_ADMINISTRADORA, ID_FORNECEDOR, CNPJ, VLR_RECEBIDO, VLR_PAGO, VLR_TROCO, TEF_NSU_HOST" +
                                      ", TEF_NSU_SITEF, TEF_DATAHORA_TRANSACAO, TEF_VLR_TAXA_EMBARQUE, TEF_VLR_TAXA_SERVICO, " +
                                      " TEF_VLR_SAQUE, TEF_BANDEIRA, TEF_TIPO_PGTO, TEF_DESCONTO_REDE_CIELO, DATAHORA_EMISSAO, DATAHORA_INSERCAO, "
                                      + " DATAHORA_ALTERACAO, TEF, TEF_REDE, VLR_ACRESCIMO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CNF, @PERC_TAXA_ADM, " +
                                      " @ID_PDV_VENDA_CNF_PGTO, @ID_FORMA_PGTO, @ID_ADMINISTRADORA, @ID_FORNECEDOR, @CNPJ, @VLR_RECEBIDO, @VLR_PAGO, @VLR_TROCO, @TEF_NSU_HOST" +
                                      ", @TEF_NSU_SITEF, @TEF_DATAHORA_TRANSACAO, @TEF_VLR_TAXA_EMBARQUE, @TEF_VLR_TAXA_SERVICO, " +
                                      " @TEF_VLR_SAQUE, @TEF_BANDEIRA, @TEF_TIPO_PGTO, @TEF_DESCONTO_REDE_CIELO, @DATAHORA_EMISSAO, @DATAHORA_INSERCAO" +
                                      ", @DATAHORA_ALTERACAO, @TEF, @TEF_REDE,@VLR_ACRESCIMO) "
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF"] = obj.id_pdv_venda_cnf;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF_PGTO"] = idVendaPgtoCnf;
                    dbcmd.Parameters["ID_FORMA_PGTO"] = obj.id_forma_pgto;
                    dbcmd.Parameters["ID_ADMINISTRADORA"] = obj.id_administradora;
                    dbcmd.Parameters["ID_FORNECEDOR"] = obj.id_fornecedor;
                    dbcmd.Parameters["CNPJ"] = obj.cnpj;
                    dbcmd.Parameters["PERC_TAXA_ADM"] = obj.perc_taxa_adm;
                    dbcmd.Parameters["VLR_RECEBIDO"] = obj.vlr_recebido;
                    dbcmd.Parameters["VLR_PAGO"] = obj.vlr_pago;
                    dbcmd.Parameters["VLR_TROCO"] = obj.vlr_troco;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;

                    // A blank tef_nsu_sitef sets every TEF column to NULL and TEF to 0, exactly as
                    // for CF payments.
                    if (!string.IsNullOrEmpty(obj.tef_nsu_sitef))
                    {
                        dbcmd.Parameters["@TEF_NSU_HOST"] = obj.tef_nsu_host;
                        dbcmd.Parameters["@TEF_NSU_SITEF"] = obj.tef_nsu_sitef;
                        dbcmd.Parameters["@TEF_DATAHORA_TRANSACAO"] = obj.tef_datahora_transacao;
                        // Same comma-to-dot conversion as the CF payment, so 1,5 is sent as "1.5".
                        dbcmd.Parameters["@TEF_VLR_TAXA_EMBARQUE"] = obj.tef_vlr_taxa_embarque.ToString().Replace(",", "."); ;
                        dbcmd.Parameters["@TEF_VLR_TAXA_SERVICO"] = obj.tef_vlr_taxa_servico.ToString().Replace(",", "."); ;
                        dbcmd.Parameters["@TEF_VLR_SAQUE"] = obj.tef_vlr_saque.ToString().Replace(",", "."); ;
                        dbcmd.Parameters["@TEF_BANDEIRA"] = obj.tef_bandeira;
                        dbcmd.Parameters["@TEF_REDE"] = obj.tef_rede;
                        dbcmd.Parameters["@TEF"] = obj.tef;
                        string tef_tipo_pgto = null;
                        // Same letter mapping as the CF payment: text containing credito gives C,
                        // text containing debito gives D, anything else gives NULL. Null text
                        // throws here and the method returns false.
                        if (obj.tef_tipo_pgto.ToLower().Contains("credito"))
                            tef_tipo_pgto = "C";
                        else if (obj.tef_tipo_pgto.ToLower().Contains("debito"))
                            tef_tipo_pgto = "D";
                        dbcmd.Parameters["@TEF_TIPO_PGTO"] = tef_tipo_pgto;
                        dbcmd.Parameters["@TEF_DESCONTO_REDE_CIELO"] = obj.tef_desconto_rede_cielo;
                    }
                    else
                    {
                        dbcmd.Parameters["@TEF_NSU_HOST"] = null;
                        dbcmd.Parameters["@TEF_NSU_SITEF"] = null;
                        dbcmd.Parameters["@TEF_DATAHORA_TRANSACAO"] = null;
                        dbcmd.Parameters["@TEF_VLR_TAXA_EMBARQUE"] = null;
                        dbcmd.Parameters["@TEF_VLR_TAXA_SERVICO"] = null;
                        dbcmd.Parameters["@TEF_VLR_SAQUE"] = null;
                        dbcmd.Parameters["@TEF_BANDEIRA"] = null;
                        dbcmd.Parameters["@TEF_REDE"] = null;
                        dbcmd.Parameters["@TEF_TIPO_PGTO"] = null;
                        dbcmd.Parameters["@TEF_DESCONTO_REDE_CIELO"] = null;
                        dbcmd.Parameters["@TEF"] = 0;
                    }


                    // These timestamp keys are given without the @ prefix, while the TEF keys
                    // above include it.
                    dbcmd.Parameters["DATAHORA_EMISSAO"] = obj.datahora_emissao;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one installment of a PDV_VENDA_CNF payment. Unlike InsereVendaCfPgtoCond,
        /// DATA_VCTO and VLR_PARCELA are passed as the entity values, not as strings.
        /// </summary>
        public bool InsereVendaCnfPgtoCond(pdv_venda_cnf_pgto_cond obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    // The installment key stays local; nothing is returned to the caller.
                    int idPdvPgtoCond = GenerateID("PDV_VENDA_CNF_PGTO_COND", "ID_PDV_VENDA_CNF_PGTO_COND", Draberix.Database.enmTypeGenerator.Default);

                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_VENDA_CNF_PGTO_COND " +
                                      "(ID_EMPRESA, ID_PDV_VENDA_CNF, ID_PDV_VENDA_CNF_PGTO, " +
                                      " ID_PDV_VENDA_CNF_PGTO_COND, NUM_PARCELA,DATA_VCTO, VLR_PARCELA, " +
                                      " DATAHORA_INSERCAO, DATAHORA_ALTERACAO) " +
                                      " VALUES" +
                                      "(@ID_EMPRESA, @ID_PDV_VENDA_CNF, @ID_PDV_VENDA_CNF_PGTO, " +
                                      " @ID_PDV_VENDA_CNF_PGTO_COND, @NUM_PARCELA, @DATA_VCTO, @VLR_PARCELA, " +
                                      " @DATAHORA_INSERCAO, @DATAHORA_ALTERACAO) "
                    };

                    dbcmd.Parameters["ID_EMPRESA"] = obj.id_empresa;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF"] = obj.id_pdv_venda_cnf;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF_PGTO"] = obj.id_pdv_venda_cnf_pgto;
                    dbcmd.Parameters["ID_PDV_VENDA_CNF_PGTO_COND"] = idPdvPgtoCond;
                    dbcmd.Parameters["NUM_PARCELA"] = obj.num_parcela;
                    dbcmd.Parameters["DATA_VCTO"] = obj.data_vcto;
                    dbcmd.Parameters["VLR_PARCELA"] = obj.vlr_parcela;
                    dbcmd.Parameters["DATAHORA_INSERCAO"] = obj.datahora_insercao;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts a PDV_NFCE row with number, series and status. The key comes from
        /// _dbcon.GetNextID, not from GeraID, so this method does not depend on the static delegate
        /// being assigned.
        /// </summary>
        public bool InserePdvNfce(pdv_nfce obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    int id = _dbcon.GetNextID("PDV_NFCE", "ID_PDV_NFCE");
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "INSERT INTO PDV_NFCE (ID_PDV_NFCE, NUMERO, " +
                                      " SERIE, STATUS) " +
                                      " VALUES (@ID_PDV_NFCE, @NUMERO, " +
                                      " @SERIE, @STATUS) "
                    };

                    dbcmd.Parameters["@ID_PDV_NFCE"] = id;
                    dbcmd.Parameters["@NUMERO"] = obj.numero;
                    dbcmd.Parameters["@SERIE"] = obj.serie;
                    dbcmd.Parameters["@STATUS"] = obj.status;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }
        #endregion

        /// <summary>
        /// Rewrites the totals, customer fields, COO, CCF and closed flag of an existing sale, with
        /// up to three attempts. Unlike InsereVendaCf, nothing runs between attempts. The WHERE key
        /// is appended to the SQL as the integer obj.id_pdv_venda_cf.
        /// </summary>
        public bool AtualizaVendaCf(pdv_venda_cf obj)
        {
            bool executou = false;
            Exception ex = null;

            if (_dbcon != null)
            {
                // The loop stops at the first attempt whose result is above -1. A result of 0
                // affected rows also counts as success.
                for (int tentativa = 1; tentativa <= 3; tentativa++)
                {

                    try
                    {
                        dbcmd = new DatabaseCommand(_dbcon)
                        {
                            CommandText = "UPDATE PDV_VENDA_CF SET " +
                                          " COO = @COO " +
                                          ", CCF = @CCF " +
                                          ", VLR_SUBTOTAL = @VLR_SUBTOTAL " +
                                          ", ID_CLIENTE = @ID_CLIENTE" +
                                          ", NOME_CLIENTE = @NOME_CLIENTE" +
                                          ", DOC_CLIENTE = @DOC_CLIENTE" +
                                          ", VLR_DESCONTO = @VLR_DESCONTO " +
                                          ", VLR_ACRESCIMO = @VLR_ACRESCIMO " +
                                          ", VLR_DESCONTO_TOTAL = @VLR_DESCONTO_TOTAL " +
                                          ", VLR_ACRESCIMO_TOTAL = @VLR_ACRESCIMO_TOTAL" +
                                          ", VLR_TOTAL = @VLR_TOTAL" +
                                          ", VLR_BASE_ICMS = @VLR_BASE_ICMS" +
                                          ", VLR_ICMS = @VLR_ICMS" +
                                          ", VLR_IPI = @VLR_IPI" +
                                          ", VLR_PIS = @VLR_PIS" +
                                          ", VLR_COFINS = @VLR_COFINS" +
                                          ", VLR_TOTAL_TRIBUTOS = @VLR_TOTAL_TRIBUTOS " +
                                          ", VLR_TOTAL_TRIBUTOS_FED = @VLR_TOTAL_TRIBUTOS_FED " +
                                          ", VLR_TOTAL_TRIBUTOS_EST = @VLR_TOTAL_TRIBUTOS_EST " +
                                          ", VLR_TOTAL_TRIBUTOS_MUN = @VLR_TOTAL_TRIBUTOS_MUN " +
                                          ", DATAHORA_ALTERACAO = @DATAHORA_ALTERACAO " +
                                          ", ENCERRADO = @ENCERRADO WHERE ID_PDV_VENDA_CF = " + obj.id_pdv_venda_cf.ToString()
                        };

                        dbcmd.Parameters["@COO"] = obj.coo;
                        dbcmd.Parameters["@CCF"] = obj.ccf;
                        dbcmd.Parameters["@VLR_SUBTOTAL"] = obj.vlr_subtotal;
                        // ID_CLIENTE is written as given, so 0 stays 0 here, while InsereVendaCnf
                        // turns non-positive ids into NULL.
                        dbcmd.Parameters["@ID_CLIENTE"] = obj.id_cliente;
                        dbcmd.Parameters["@NOME_CLIENTE"] = obj.nome_cliente;
                        dbcmd.Parameters["@DOC_CLIENTE"] = obj.doc_cliente;
                        dbcmd.Parameters["@VLR_DESCONTO"] = obj.vlr_desconto;
                        dbcmd.Parameters["@VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                        dbcmd.Parameters["@VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                        dbcmd.Parameters["@VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                        dbcmd.Parameters["@VLR_TOTAL"] = obj.vlr_total;
                        dbcmd.Parameters["@VLR_BASE_ICMS"] = obj.vlr_base_icms;
                        dbcmd.Parameters["@VLR_ICMS"] = obj.vlr_icms;
                        dbcmd.Parameters["@VLR_IPI"] = obj.vlr_ipi;
                        dbcmd.Parameters["@VLR_PIS"] = obj.vlr_pis;
                        dbcmd.Parameters["@VLR_COFINS"] = obj.vlr_cofins;
                        dbcmd.Parameters["@VLR_TOTAL_TRIBUTOS"] = obj.vlr_total_tributos;
                        dbcmd.Parameters["@VLR_TOTAL_TRIBUTOS_FED"] = obj.vlr_total_tributos_fed;
                        dbcmd.Parameters["@VLR_TOTAL_TRIBUTOS_EST"] = obj.vlr_total_tributos_est;
                        dbcmd.Parameters["@VLR_TOTAL_TRIBUTOS_MUN"] = obj.vlr_total_tributos_mun;
                        dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;
                        dbcmd.Parameters["@ENCERRADO"] = obj.encerrado;

                        executou = dbcmd.ExecuteNonQuery() > -1;
                    }
                    catch (Exception ex2)
                    {
                        // Only the latest exception is kept; earlier ones from previous attempts
                        // are replaced.
                        ex = ex2;
                    }

                    if (executou)
                        break;
                }

                // An exception from any attempt is reported after the loop, even when a later
                // attempt succeeded.
                if (ex != null)
                {
                    _trataErro.Handle(ex);
                }
            }

            return executou;
        }

        /// <summary>
        /// Updates the discount, surcharge and net values of one sale item, located by
        /// id_pdv_venda_cf_item appended to the SQL as an integer.
        /// </summary>
        public bool AtualizaVendaCfItem(pdv_venda_cf_item obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CF_ITEM SET " +
                                      " VLR_DESCONTO = @VLR_DESCONTO " +
                                      ", VLR_ACRESCIMO = @VLR_ACRESCIMO " +
                                      ", VLR_DESCONTO_TOTAL = @VLR_DESCONTO_TOTAL " +
                                      ", VLR_ACRESCIMO_TOTAL = @VLR_ACRESCIMO_TOTAL" +
                                      ", VLR_LIQUIDO = @VLR_LIQUIDO" +
                                      ", VLR_LIQUIDO_TOTAL = @VLR_LIQUIDO_TOTAL" +
                                      ", DATAHORA_ALTERACAO = @DATAHORA_ALTERACAO " +
                                      " WHERE ID_PDV_VENDA_CF_ITEM = " + obj.id_pdv_venda_cf_item.ToString()
                    };
                    dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                    dbcmd.Parameters["VLR_LIQUIDO"] = obj.vlr_liquido;
                    dbcmd.Parameters["VLR_LIQUIDO_TOTAL"] = obj.vlr_liquido_total;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;


                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Refreshes the tax totals and percentage of an item's tax row, found by its item key.
        /// Every tax row carrying that item key is updated.
        /// </summary>
        public bool AtualizaVendaCfItemTributacao(pdv_venda_cf_item_tributacao obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CF_ITEM_TRIBUTACAO SET " +
                                      " VLR_TOTAL_TRIBUTOS = @VLR_TOTAL_TRIBUTOS" +
                                      ", VLR_TOTAL_TRIBUTOS_FED = @VLR_TOTAL_TRIBUTOS_FED, VLR_TOTAL_TRIBUTOS_EST = @VLR_TOTAL_TRIBUTOS_EST, VLR_TOTAL_TRIBUTOS_MUN = @VLR_TOTAL_TRIBUTOS_MUN" +
                                      ", PERC_TOTAL_TRIBUTOS = @PERC_TOTAL_TRIBUTOS" +
                                      ", DATAHORA_ALTERACAO = @DATAHORA_ALTERACAO " +
                                      " WHERE ID_PDV_VENDA_CF_ITEM = " + obj.id_pdv_venda_cf_item.ToString()
                    };
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS"] = obj.vlr_total_tributos;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_FED"] = obj.vlr_total_tributos_fed;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_EST"] = obj.vlr_total_tributos_est;
                    dbcmd.Parameters["VLR_TOTAL_TRIBUTOS_MUN"] = obj.vlr_total_tributos_mun;
                    dbcmd.Parameters["PERC_TOTAL_TRIBUTOS"] = obj.perc_total_tributos;
                    // The modification time comes from the local clock, not from obj, so it
                    // reflects when this update ran.
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = DateTime.Now;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Updates totals and customer fields of a PDV_VENDA_CNF header found by id_pdv_venda_cnf.
        /// Unlike InsereVendaCnf, ID_CLIENTE is written as-is, so 0 stays 0.
        /// </summary>
        public bool AtualizaVendaCnf(pdv_venda_cnf obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CNF SET " +
                                      " VLR_SUBTOTAL = @VLR_SUBTOTAL, VLR_DESCONTO = @VLR_DESCONTO, VLR_ACRESCIMO = @VLR_ACRESCIMO" +
                                      ", VLR_DESCONTO_TOTAL = @VLR_DESCONTO_TOTAL, VLR_ACRESCIMO_TOTAL = @VLR_ACRESCIMO_TOTAL, VLR_TOTAL = @VLR_TOTAL" +
                                      ", ID_CLIENTE = @ID_CLIENTE, NOME_CLIENTE = @NOME_CLIENTE, DOC_CLIENTE = @DOC_CLIENTE, DATAHORA_ALTERACAO = @DATAHORA_ALTERACAO " +
                                      " WHERE ID_PDV_VENDA_CNF = " + obj.id_pdv_venda_cnf.ToString()
                    };
                    dbcmd.Parameters["@ID_CLIENTE"] = obj.id_cliente;
                    dbcmd.Parameters["@NOME_CLIENTE"] = obj.nome_cliente;
                    dbcmd.Parameters["@DOC_CLIENTE"] = obj.doc_cliente;
                    dbcmd.Parameters["@VLR_SUBTOTAL"] = obj.vlr_subtotal;
                    dbcmd.Parameters["@VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["@VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["@VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["@VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                    dbcmd.Parameters["@VLR_TOTAL"] = obj.vlr_total;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Updates the discount, surcharge and net values of one PDV_VENDA_CNF item by its key.
        /// </summary>
        public bool AtualizaVendaCnfItem(pdv_venda_cnf_item obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CNF_ITEM SET " +
                                      " VLR_DESCONTO = @VLR_DESCONTO, VLR_ACRESCIMO = @VLR_ACRESCIMO" +
                                      ", VLR_DESCONTO_TOTAL = @VLR_DESCONTO_TOTAL, VLR_ACRESCIMO_TOTAL = @VLR_ACRESCIMO_TOTAL" +
                                      ", VLR_LIQUIDO = @VLR_LIQUIDO, VLR_LIQUIDO_TOTAL = @VLR_LIQUIDO_TOTAL, DATAHORA_ALTERACAO = @DATAHORA_ALTERACAO " +
                                      " WHERE ID_PDV_VENDA_CNF_ITEM = " + obj.id_pdv_venda_cnf_item.ToString()
                    };
                    dbcmd.Parameters["VLR_DESCONTO"] = obj.vlr_desconto;
                    dbcmd.Parameters["VLR_ACRESCIMO"] = obj.vlr_acrescimo;
                    dbcmd.Parameters["VLR_DESCONTO_TOTAL"] = obj.vlr_desconto_total;
                    dbcmd.Parameters["VLR_ACRESCIMO_TOTAL"] = obj.vlr_acrescimo_total;
                    dbcmd.Parameters["VLR_LIQUIDO"] = obj.vlr_liquido;
                    dbcmd.Parameters["VLR_LIQUIDO_TOTAL"] = obj.vlr_liquido_total;
                    dbcmd.Parameters["DATAHORA_ALTERACAO"] = obj.datahora_alteracao;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Stores the ECF serial port and speed for one terminal. COD_PDV is bound as a parameter,
        /// and every CAD_PDV row with that code receives the values.
        /// </summary>
        public bool AtualizaCadPdvEcf(string codPdv, string porta, int velocidade)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE CAD_PDV SET "
                                      + " VELOCIDADE_ECF = @VELOCIDADE_ECF, PORTA_ECF = @PORTA_ECF "
                                      + " WHERE COD_PDV = @COD_PDV"
                    };

                    dbcmd.Parameters["@VELOCIDADE_ECF"] = velocidade;
                    dbcmd.Parameters["@PORTA_ECF"] = porta;
                    dbcmd.Parameters["@COD_PDV"] = codPdv;
                    dbcmd.Parameters["@DATAHORA_ALTERACAO"] = DateTime.Now;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Sets STATUS on every PDV_NFCE row matching the given NUMERO and SERIE; the key column is
        /// not used to find the row.
        /// </summary>
        public bool AtualizaPdvNfce(pdv_nfce obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    int id = _dbcon.GetNextID("PDV_NFCE", "ID_PDV_NFCE");
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_NFCE SET " +
                                      " STATUS = @STATUS WHERE " +
                                      " NUMERO = @NUMERO AND " +
                                      " SERIE = @SERIE"
                    };
                    dbcmd.Parameters["@NUMERO"] = obj.numero;
                    dbcmd.Parameters["@SERIE"] = obj.serie;
                    dbcmd.Parameters["@STATUS"] = obj.status;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Stores the authorization protocol and application version on every PDV_VENDA_CF_NFCE row
        /// carrying the given access key.
        /// </summary>
        public bool AtualizaVendaCfNFCeContingencia(string chaveAcesso, string protocolo_aut, string versaoAplic)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CF_NFCE "
                                      + " SET PROTOCOLO_AUTORIZACAO = @PROTOCOLO_AUTORIZACAO, VERSAO_APLIC_SEFAZ = @VERSAO_APLIC_SEFAZ "
                                      + "WHERE CHAVE_ACESSO = @CHAVE_ACESSO "
                    };

                    dbcmd.Parameters["CHAVE_ACESSO"] = chaveAcesso;
                    dbcmd.Parameters["PROTOCOLO_AUTORIZACAO"] = protocolo_aut;
                    dbcmd.Parameters["VERSAO_APLIC_SEFAZ"] = versaoAplic;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Updates the access key, protocol and authorization time on PDV_VENDA_CF_NFCE rows
        /// matched by NUMERO and SERIE, so every row sharing that pair changes together.
        /// </summary>
        public bool AtualizaVendaCfNFCe(pdv_venda_cf_nfce obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CF_NFCE "
                                      + " SET CHAVE_ACESSO = @CHAVE_ACESSO, "
                                      + " PROTOCOLO_AUTORIZACAO = @PROTOCOLO_AUTORIZACAO, DATAHORA_AUTORIZACAO = @DATAHORA_AUTORIZACAO"
                                      + " WHERE NUMERO = @NUMERO AND SERIE = @SERIE"
                    };

                    dbcmd.Parameters["NUMERO"] = obj.numero;
                    dbcmd.Parameters["SERIE"] = obj.serie;
                    dbcmd.Parameters["CHAVE_ACESSO"] = obj.chave_acesso;
                    dbcmd.Parameters["PROTOCOLO_AUTORIZACAO"] = obj.protocolo_autorizacao;
                    // The authorization time is sent as a string produced by
                    // ToShortDateTimeString, as in InsereVendaCfNFCe.
                    dbcmd.Parameters["DATAHORA_AUTORIZACAO"] = obj.datahora_autorizacao.ToShortDateTimeString();
                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Writes the same fields plus NUMERO and SERIE, but finds the row by id_pdv_venda_cf.
        /// Because the row is located by the sale key, its number and series can be replaced.
        /// </summary>
        public bool AtualizaVendaCfNFCeTreinamento(pdv_venda_cf_nfce obj)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PDV_VENDA_CF_NFCE "
                                      + " SET CHAVE_ACESSO = @CHAVE_ACESSO, "
                                      + " PROTOCOLO_AUTORIZACAO = @PROTOCOLO_AUTORIZACAO, DATAHORA_AUTORIZACAO = @DATAHORA_AUTORIZACAO, "
                                      + " NUMERO = @NUMERO, SERIE = @SERIE WHERE ID_PDV_VENDA_CF = " + obj.id_pdv_venda_cf.ToString()
                    };

                    dbcmd.Parameters["NUMERO"] = obj.numero;
                    dbcmd.Parameters["SERIE"] = obj.serie;
                    dbcmd.Parameters["CHAVE_ACESSO"] = obj.chave_acesso;
                    dbcmd.Parameters["PROTOCOLO_AUTORIZACAO"] = obj.protocolo_autorizacao;
                    dbcmd.Parameters["DATAHORA_AUTORIZACAO"] = obj.datahora_autorizacao.ToShortDateTimeString();

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Inserts one seller's share of a tip. The pdv argument is written to id_pdv_venda_cf and
        /// vendedor to cod_vendedor. The generated key is not returned.
        /// </summary>
        public bool InserirGorjeta(int pdv, int vendedor, decimal valorGorjeta)
        {
            bool executou = false;
            try
            {
                if (_dbcon != null)
                {
                    // The generator is called with lowercase table and column names, unlike every
                    // other call in the class.
                    int id_pdv_venda_vendedores_gorjeta = GenerateID("pdv_venda_vendedores_gorjeta", "id_pdv_venda_vendedores_gorjeta", Draberix.Database.enmTypeGenerator.Default);
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText =
                            @"insert into pdv_venda_vendedores_gorjeta
(id_pdv_venda_vendedores_gorjeta, id_pdv_venda_cf, cod_vendedor, vlr_gorjeta_rateado)
values
(@id_pdv_venda_vendedores_gorjeta, @id_pdv_venda_cf, @cod_vendedor, @vlr_gorjeta_rateado)"
                    };

                    dbcmd.Parameters["@id_pdv_venda_vendedores_gorjeta"] = id_pdv_venda_vendedores_gorjeta;
                    dbcmd.Parameters["@id_pdv_venda_cf"] = pdv;
                    dbcmd.Parameters["@cod_vendedor"] = vendedor;
                    dbcmd.Parameters["@vlr_gorjeta_rateado"] = valorGorjeta;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }
            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Records the serial number, date and starting COO of the last reduction. The UPDATE has
        /// no WHERE clause, so every PARAM_LOCAL row receives the same three values.
        /// </summary>
        public bool AtualizaDbUltimaZ(string nrSerieECF, DateTime dtUltimaZ, int cooIniUltimaZ)
        {
            bool executou = false;

            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PARAM_LOCAL " +
                                      "SET num_serie_ultima_z = @num_serie_ultima_z" +
                                      ", data_ultima_z = @data_ultima_z" +
                                      ", coo_inicial_ultima_z = @coo_inicial_ultima_z"
                    };

                    dbcmd.Parameters["@num_serie_ultima_z"] = nrSerieECF;
                    dbcmd.Parameters["@data_ultima_z"] = dtUltimaZ;
                    dbcmd.Parameters["@coo_inicial_ultima_z"] = cooIniUltimaZ;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }

            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }

        /// <summary>
        /// Sets DATA_ULTIMO_MAPA on every PARAM_LOCAL row; like AtualizaDbUltimaZ, the statement
        /// has no WHERE clause.
        /// </summary>
        public bool AtualizaDbUltimoMapa(DateTime dtUltimoMapa)
        {
            bool executou = false;

            try
            {
                if (_dbcon != null)
                {
                    dbcmd = new DatabaseCommand(_dbcon)
                    {
                        CommandText = "UPDATE PARAM_LOCAL SET DATA_ULTIMO_MAPA = @DATA_ULTIMO_MAPA"
                    };

                    dbcmd.Parameters["@DATA_ULTIMO_MAPA"] = dtUltimoMapa;

                    executou = dbcmd.ExecuteNonQuery() > -1;
                }

            }
            catch (Exception ex)
            {
                _trataErro.Handle(ex);
            }

            return executou;
        }
    }
}
