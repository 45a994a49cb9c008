/*
 * Reads, inserts and updates rows of lanc_fin_conta through the constructor's DatabaseConnection,
 * mapping them to MdLancFinConta. Bank, agency, account and id_conta_corrente go on its Conta
 * object, and the check number goes on its Cheque object. Open writes into the public LancFinConta
 * field, while Insert and Update write the object passed in. Each method catches exceptions and
 * passes them to the ExceptionHandler, so failure reaches the caller only as a false result or
 * unchanged data. The key column is left out of the INSERT, and Insert reports the id obtained
 * from GetNextIdentID beforehand.
 */
using System;
using System.Linq;
using Draberix.Framework.Handling;
using Draberix.Framework.Data;
namespace Draberix.Solus.GF
{
    /// <summary>
    /// Business Layer to handle LancFinConta data.
    /// </summary>
    public class BsLancFinConta
    {
        private DatabaseConnection db;//Contains the Database connection
        /// <summary>
        /// Only Open reads this, for its company filter; the default -1 matches only rows stored
        /// with id_empresa -1.
        /// </summary>
        private Int32 idEmpresa;//Define the ID of the Company that the database represent.		
        /// <summary>
        /// Receives every exception caught by Open, Insert and Update; none is rethrown.
        /// </summary>
        private ExceptionHandler trataErro;
        /// <summary>
        /// Not created by this class: Open writes into its members, so a caller must assign it
        /// before calling Open.
        /// </summary>
        public MdLancFinConta LancFinConta;
        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="Db">Database connection.</param>
        /// <param name="IdEmpresa">Define the ID of the Company that the database represent.</param>
        public BsLancFinConta(DatabaseConnection Db, ExceptionHandler trataErro, int IdEmpresa = -1)
        {
            this.db = Db;
            this.idEmpresa = IdEmpresa;
            this.trataErro = trataErro;
        }

        /// <summary>
        /// Load all values based on a ID.		
        /// </summary>
        public void Open(int ID, bool visualizaOutraEmpresa = false)
        {
            try
            {
                string strSql = " Select * from lanc_fin_conta where id_lanc_fin_conta = " + ID.ToString();
                // Passing visualizaOutraEmpresa true drops the company clause, so the row loads
                // whatever its id_empresa.
                if (!visualizaOutraEmpresa)
                {
                    strSql += " and id_empresa = " + this.idEmpresa.ToString();
                }
                System.Data.DataSet ds = db.GetDataSet(strSql);
                // No matching row leaves LancFinConta unchanged.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    LancFinConta.IdEmpresa = ds.GetCell<Int32>("id_empresa");
                    LancFinConta.IdLancFinConta = ds.GetCell<Int32>("id_lanc_fin_conta");
                    LancFinConta.Conta.CodBanco = ds.GetCell<String>("cod_banco");
                    LancFinConta.Conta.CodAgencia = ds.GetCell<String>("cod_agencia");
                    LancFinConta.Conta.CodConta = ds.GetCell<String>("cod_conta");
                    // id_conta_corrente lands on Conta.IdConta, next to the three text codes
                    // above.
                    LancFinConta.Conta.IdConta = ds.GetCell<Int32>("id_conta_corrente");
                    LancFinConta.CodForma = ds.GetCell<Int32>("id_forma_pgto");
                    LancFinConta.DtMovto = ds.GetCell<DateTime>("data_movto");
                    LancFinConta.TipoTrans = ds.GetCell<String>("tipo_pgto");
                    // Only the check number is kept on Cheque; the bank details for the row go to
                    // Conta.
                    LancFinConta.Cheque.NumCheque = ds.GetCell<String>("cod_cheque");
                    LancFinConta.Baixado = ds.GetCell<Boolean>("baixado");
                    LancFinConta.Historico = ds.GetCell<String>("historico");
                    LancFinConta.VlrTotal = ds.GetCell<decimal>("vlr_total");
                    LancFinConta.DhInsercao = ds.GetCell<DateTime>("datahora_insercao");
                    LancFinConta.DhAlteracao = ds.GetCell<DateTime>("datahora_alteracao");
                }

            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
            }
        }

        /// <summary>
        /// Perform an Insert SQL Script.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        public bool Insert(MdLancFinConta obj, out int? idGravacao)
        {
            bool ok = false;
            // Starts null and is set only after a successful execute, so a null db or caught
            // exception returns false with no id.
            idGravacao = null;
            try
            {
                if (db != null)
                {
                    DatabaseCommand command = new DatabaseCommand(db)
                    {

                        CommandText =
"INSERT INTO lanc_fin_conta " +
" (id_empresa, " +
" cod_banco, cod_agencia, cod_conta, " +
" id_conta_corrente, id_forma_pgto, data_movto, " +
" tipo_pgto, cod_cheque, baixado, " +
" historico, vlr_total, " +
" datahora_insercao, datahora_alteracao) " +
" VALUES (@id_empresa, " +
" @cod_banco, @cod_agencia, @cod_conta, " +
" @id_conta_corrente, @id_forma_pgto, @data_movto, " +
" @tipo_pgto, @cod_cheque, @baixado, " +
" @historico, @vlr_total, " +
" @datahora_insercao, @datahora_alteracao) "
                    };
                    // id_lanc_fin_conta is not in the column list; this call obtains, before the
                    // row is written, the id that is handed back through idGravacao.
                    int idGravado = db.GetNextIdentID("lanc_fin_conta");
                    // One server timestamp fills both insertion and alteration times.
                    DateTime dhAtual = db.GetDateTimeServer();

                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    command.Parameters["cod_banco"] = obj.Conta.CodBanco;
                    command.Parameters["cod_agencia"] = obj.Conta.CodAgencia;
                    command.Parameters["cod_conta"] = obj.Conta.CodConta;
                    command.Parameters["id_conta_corrente"] = obj.Conta.IdConta;
                    command.Parameters["id_forma_pgto"] = obj.CodForma;
                    // DtMovto is written as given; only the audit timestamps come from the server.
                    command.Parameters["data_movto"] = obj.DtMovto;
                    command.Parameters["tipo_pgto"] = obj.TipoTrans;
                    command.Parameters["cod_cheque"] = obj.Cheque.NumCheque;
                    command.Parameters["baixado"] = obj.Baixado;
                    command.Parameters["historico"] = obj.Historico;
                    command.Parameters["vlr_total"] = obj.VlrTotal;
                    command.Parameters["datahora_insercao"] = dhAtual;
                    command.Parameters["datahora_alteracao"] = dhAtual;


                    // Any non-negative count is success, so 0 affected rows still returns true and
                    // reports the id.
                    ok = (command.ExecuteNonQuery() > -1);
                    if (ok)
                    {
                        idGravacao = idGravado;
                    }
                }
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
            }
            return ok;
        }

        /// <summary>
        /// Perform an Update SQL Script.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        public bool Update(MdLancFinConta obj, Boolean atualizaIdEmpresa = true)
        {
            bool ok = false;
            try
            {
                if (db != null)
                {
                    // With atualizaIdEmpresa false the conditional adds nothing, so the SET list
                    // starts at cod_banco and id_empresa keeps its stored value.
                    DatabaseCommand command = new DatabaseCommand(db)
                    {
                        CommandText =
                 "UPDATE lanc_fin_conta SET" +
                  (atualizaIdEmpresa ? " id_empresa = @id_empresa," : null) +
                 " cod_banco = @cod_banco, cod_agencia = @cod_agencia, cod_conta = @cod_conta, " +
 " id_conta_corrente = @id_conta_corrente, id_forma_pgto = @id_forma_pgto, data_movto = @data_movto, " +
 " tipo_pgto = @tipo_pgto, cod_cheque = @cod_cheque, baixado = @baixado, " +
 " historico = @historico, vlr_total = @vlr_total, " +
 " datahora_alteracao = @datahora_alteracao " +
 " WHERE id_lanc_fin_conta = @id_lanc_fin_conta "
                    };

                    // datahora_insercao is not in the SET list, so only the alteration time
                    // changes.
                    DateTime dhAtual = db.GetDateTimeServer();

                    // Selects the row to change; the key itself is never rewritten.
                    command.Parameters["id_lanc_fin_conta"] = obj.IdLancFinConta;
                    // Filled even when the statement omits the id_empresa clause.
                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    // Here the bank, agency and account codes are taken from obj.Conta,
                    // as is id_conta_corrente.
                    command.Parameters["cod_banco"] = obj.Conta.CodBanco;
                    command.Parameters["cod_agencia"] = obj.Conta.CodAgencia;
                    command.Parameters["cod_conta"] = obj.Conta.CodConta;
                    command.Parameters["id_conta_corrente"] = obj.Conta.IdConta;
                    command.Parameters["id_forma_pgto"] = obj.CodForma;
                    command.Parameters["data_movto"] = obj.DtMovto;
                    command.Parameters["tipo_pgto"] = obj.TipoTrans;
                    // Cheque is read on update too, so obj.Cheque as well as obj.Conta must be
                    // non-null.
                    command.Parameters["cod_cheque"] = obj.Cheque.NumCheque;
                    command.Parameters["baixado"] = obj.Baixado;
                    command.Parameters["historico"] = obj.Historico;
                    command.Parameters["vlr_total"] = obj.VlrTotal;
                    command.Parameters["datahora_alteracao"] = dhAtual;

                    // An id matching no row affects 0 rows and still returns true.
                    ok = (command.ExecuteNonQuery() > -1);
                }
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
            }

            return ok;
        }
    }
}
