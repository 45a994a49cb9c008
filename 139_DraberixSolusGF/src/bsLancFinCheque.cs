/*
 * Reads, inserts and updates rows of lanc_fin_cheque, mapping them to MdLancFinCheque and its
 * nested Cheque and Conta objects. All three methods work through the DatabaseConnection and
 * ExceptionHandler passed to the constructor. Each catches exceptions and hands them to the
 * handler, so a caller sees failure only as a false result or as data that did not change. Open
 * fills the public LancFinCheque instance, while Insert and Update write the object passed in.
 * Insert generates the key itself and reports it through an out parameter.
 */
using System;
using System.Linq;
using Draberix.Framework.Handling;
using Draberix.Framework.Data;
namespace Draberix.Solus.GF
{
    /// <summary>
    /// Business Layer to handle LancFinCheque data.
    /// </summary>
    public class BsLancFinCheque
    {
        private DatabaseConnection db;//Contains the Database connection
        /// <summary>
        /// Used only by Open's company filter; with the default -1, the filtered query matches only
        /// rows whose id_empresa is -1.
        /// </summary>
        private Int32 idEmpresa;//Define the ID of the Company that the database represent.		
        /// <summary>
        /// Receives every exception caught by Open, Insert and Update; none is rethrown here.
        /// </summary>
        private ExceptionHandler trataErro;
        public int idxForma;
        public int idxParcela;
        /// <summary>
        /// Created with the instance and overwritten property by property by each Open that finds a
        /// row.
        /// </summary>
        public MdLancFinCheque LancFinCheque = new MdLancFinCheque();
        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="Db">Database connection.</param>
        /// <param name="IdEmpresa">Define the ID of the Company that the database represent.</param>
        public BsLancFinCheque(DatabaseConnection Db, ExceptionHandler trataErro, int IdEmpresa = -1)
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
                string strSql = " Select * from lanc_fin_cheque where id_lanc_fin_cheque = " + ID.ToString();
                // With visualizaOutraEmpresa true the company clause is dropped, so a row with
                // that id is loaded whatever its id_empresa.
                if (!visualizaOutraEmpresa)
                {
                    strSql += " and id_empresa = " + this.idEmpresa.ToString();
                }
                System.Data.DataSet ds = db.GetDataSet(strSql);
                // When no row matches, LancFinCheque keeps whatever it already held.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    LancFinCheque.IdEmpresa = ds.GetCell<Int32>("id_empresa");
                    LancFinCheque.IdLancFinCheque = ds.GetCell<Int32>("id_lanc_fin_cheque");
                    LancFinCheque.IdLancFinTitulo = ds.GetCell<Int32>("id_lanc_fin_titulo");
                    LancFinCheque.Cheque.Conta.CodBanco = ds.GetCell<String>("cod_banco");
                    LancFinCheque.Cheque.Conta.CodAgencia = ds.GetCell<String>("cod_agencia");
                    LancFinCheque.Cheque.Conta.CodConta = ds.GetCell<String>("cod_conta");
                    LancFinCheque.Cheque.NumCheque = ds.GetCell<String>("cod_cheque");
                    LancFinCheque.DhInsercao = ds.GetCell<DateTime>("datahora_insercao");
                    LancFinCheque.DhAlteracao = ds.GetCell<DateTime>("datahora_alteracao");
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
        public bool Insert(MdLancFinCheque obj, out int? idGravacao)
        {
            // ok starts false and idGravacao null, so a null db or a caught exception returns
            // false with no id.
            bool ok = false;
            idGravacao = null;
            try
            {
                if (db != null)
                {
                    DatabaseCommand command = new DatabaseCommand(db)
                    {

                        CommandText =
"INSERT INTO lanc_fin_cheque " +
" (id_empresa, id_lanc_fin_cheque, id_lanc_fin_titulo, " +
" cod_banco, cod_agencia, cod_conta, " +
" cod_cheque, datahora_insercao, datahora_alteracao) " +
" VALUES(@id_empresa, @id_lanc_fin_cheque, @id_lanc_fin_titulo, " +
" @cod_banco, @cod_agencia, @cod_conta, " +
" @cod_cheque, @datahora_insercao, @datahora_alteracao) "
                    };
                    // The key is taken from GetNextID before the insert and written explicitly
                    // into id_lanc_fin_cheque.
                    int idGravado = db.GetNextID("lanc_fin_cheque", "id_lanc_fin_cheque");
                    // One server timestamp fills both insertion and alteration times, so a new row
                    // has them equal.
                    DateTime dhAtual = db.GetDateTimeServer();

                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    command.Parameters["id_lanc_fin_titulo"] = obj.IdLancFinTitulo;
                    command.Parameters["id_lanc_fin_cheque"] = idGravado;
                    command.Parameters["cod_banco"] = obj.Cheque.Conta.CodBanco;
                    command.Parameters["cod_agencia"] = obj.Cheque.Conta.CodAgencia;
                    command.Parameters["cod_conta"] = obj.Cheque.Conta.CodConta;
                    command.Parameters["cod_cheque"] = obj.Cheque.NumCheque;
                    command.Parameters["datahora_insercao"] = dhAtual;
                    command.Parameters["datahora_alteracao"] = dhAtual;

                    // Any non-negative count is taken as success, so an insert reporting 0
                    // affected rows still returns true and sets idGravacao.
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
        public bool Update(MdLancFinCheque obj, Boolean atualizaIdEmpresa = true)
        {
            bool ok = false;
            try
            {
                if (db != null)
                {
                    // With atualizaIdEmpresa false the conditional yields null, which concatenates
                    // as empty text. The statement then reads 'SET id_lanc_fin_titulo = ...' and
                    // id_empresa stays as stored.
                    DatabaseCommand command = new DatabaseCommand(db)
                    {
                        CommandText =
                 "UPDATE lanc_fin_cheque SET" +
                  (atualizaIdEmpresa ? " id_empresa = @id_empresa," : null) +
                 " id_lanc_fin_titulo = @id_lanc_fin_titulo, " +
 " cod_banco = @cod_banco, cod_agencia = @cod_agencia, cod_conta = @cod_conta, " +
 " cod_cheque = @cod_cheque, datahora_alteracao = @datahora_alteracao " +
 " WHERE id_lanc_fin_cheque = @id_lanc_fin_cheque "
                    };

                    // datahora_insercao is absent from the SET list, so only the alteration time
                    // takes this server value.
                    DateTime dhAtual = db.GetDateTimeServer();

                    command.Parameters["id_lanc_fin_cheque"] = obj.IdLancFinCheque;
                    // Assigned even when the id_empresa clause is left out of the statement.
                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    command.Parameters["id_lanc_fin_titulo"] = obj.IdLancFinTitulo;
                    command.Parameters["cod_banco"] = obj.Cheque.Conta.CodBanco;
                    command.Parameters["cod_agencia"] = obj.Cheque.Conta.CodAgencia;
                    command.Parameters["cod_conta"] = obj.Cheque.Conta.CodConta;
                    command.Parameters["cod_cheque"] = obj.Cheque.NumCheque;
                    command.Parameters["datahora_alteracao"] = dhAtual;

                    // Same rule as Insert: an id that matches no row affects 0 rows and still
                    // returns true.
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
