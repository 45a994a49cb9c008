/*
 * Writes rows of lanc_fin_titulo_rateio and builds the in-memory list of splits kept in static
 * members of MdLancamento, so every instance shares one list. Insert and Update use parameterized
 * SQL and a server timestamp; they hand any exception to the ExceptionHandler and return false.
 * setRateios checks a new split against the running total and against MdLancamento.VlrTotalLiquido
 * and VlrTotalTaxa. It then looks up the cost-center and plan descriptions by id, stores the split
 * and reports through totalRateioJaLancado whether the list now sums exactly to VlrTotalLiquido.
 */
using System;
using Draberix.Framework.Handling;
using Draberix.Framework.Data;
namespace Draberix.Solus.GF
{
    /// <summary>
    /// Business Layer to handle LancFinTituloRateio data.
    /// </summary>
    public class BsLancFinTituloRateio
    {
        private DatabaseConnection db;//Contains the Database connection
        private Int32 idEmpresa;//Define the ID of the Company that the database represent.

        /// <summary>
        /// Receives exceptions from every method, with a custom message from setRateios and
        /// totalRateioJaLancado.
        /// </summary>
        private ExceptionHandler trataErro;
        public MdLancFinTituloRateio LancFinTituloRateio;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        /// <param name="Db">Database connection.</param>
        /// <param name="IdEmpresa">Define the ID of the Company that the database represent.</param>
        public BsLancFinTituloRateio(DatabaseConnection Db, ExceptionHandler trataErro, int IdEmpresa = -1)
        {
            this.db = Db;
            this.idEmpresa = IdEmpresa;
            this.trataErro = trataErro;
        }

        /// <summary>
        /// Perform an Insert SQL Script.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        public bool Insert(MdLancFinTituloRateio obj, out int? idGravacao)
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
"INSERT INTO lanc_fin_titulo_rateio " +
" (id_empresa, " +
" id_lanc_fin_titulo, id_centro_custo, id_plano_conta, " +
" vlr_rateio,  datahora_insercao, datahora_alteracao) " +
" VALUES (@id_empresa, " +
" @id_lanc_fin_titulo, @id_centro_custo, @id_plano_conta, " +
" @vlr_rateio,   @datahora_insercao, @datahora_alteracao) "
                    };
                    // The key column is not in the column list; the id returned through idGravacao
                    // is the one this call reports before the insert runs.
                    int idGravado = db.GetNextIdentID("lanc_fin_titulo_rateio");
                    DateTime dhAtual = db.GetDateTimeServer();

                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    command.Parameters["id_lanc_fin_titulo"] = obj.IdLancFinTitulo;
                    command.Parameters["id_centro_custo"] = obj.IdCentroCusto;
                    command.Parameters["id_plano_conta"] = obj.IdPlanoConta;
                    command.Parameters["vlr_rateio"] = obj.VlrRateio;
                    command.Parameters["datahora_insercao"] = dhAtual;
                    command.Parameters["datahora_alteracao"] = dhAtual;

                    // Any non-negative count is success, including 0 affected rows.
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
        public bool Update(MdLancFinTituloRateio obj, Boolean atualizaIdEmpresa = true)
        {
            bool ok = false;
            try
            {
                if (db != null)
                {
                    // When atualizaIdEmpresa is false the null conditional adds no text, so the
                    // SET list starts at id_lanc_fin_titulo.
                    DatabaseCommand command = new DatabaseCommand(db)
                    {
                        CommandText =
                 "UPDATE lanc_fin_titulo_rateio SET" +
                  (atualizaIdEmpresa ? " id_empresa = @id_empresa," : null) +
                 " id_lanc_fin_titulo = @id_lanc_fin_titulo, id_centro_custo = @id_centro_custo, id_plano_conta = @id_plano_conta, vlr_rateio = @vlr_rateio, " +
 " datahora_alteracao = @datahora_alteracao " +
 " WHERE id_lanc_fin_titulo_rateio = @id_lanc_fin_titulo_rateio "
                    };

                    DateTime dhAtual = db.GetDateTimeServer();

                    command.Parameters["id_empresa"] = obj.IdEmpresa;
                    command.Parameters["id_lanc_fin_titulo_rateio"] = obj.idLancFinTituloRateio;
                    command.Parameters["id_lanc_fin_titulo"] = obj.IdLancFinTitulo;
                    command.Parameters["id_centro_custo"] = obj.IdCentroCusto;
                    command.Parameters["id_plano_conta"] = obj.IdPlanoConta;
                    command.Parameters["vlr_rateio"] = obj.VlrRateio;
                    command.Parameters["datahora_alteracao"] = dhAtual;

                    ok = (command.ExecuteNonQuery() > -1);
                }
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
            }

            return ok;
        }

        /// <summary>
        /// Returns true only when the list then sums exactly to VlrTotalLiquido. A false result
        /// covers a rejected split, a thrown lookup and a split added without completing the total
        /// alike.
        /// </summary>
        public Boolean setRateios(int codCentroCusto, int codPlanoDeContas, decimal vlrRateio)
        {
            // The ceiling for the splits already added plus this one is net plus fee, but
            // completeness is checked against net alone. Example: with net 100 and fee 5, a split
            // of 105 is accepted, yet only a total of exactly 100 returns true.
            try
            {
                decimal totalJaLancado = 0;
                foreach (MdRateio rateio in MdLancamento.Rateios)
                    totalJaLancado += rateio.VlrRateio;
                //Verifica o total de rateio a ser lançado está dentro do total líquido.
                if (totalJaLancado + vlrRateio > MdLancamento.VlrTotalLiquido + MdLancamento.VlrTotalTaxa)
                {
                    // Rejected without touching the list: with net 100, fee 0 and 80 already
                    // split, a new 30 gives 110 and returns false.
                    return false;
                }
                //Verifica o se o total de rateio já não foi lançado.
                if (totalRateioJaLancado())
                {
                    // Once the existing splits already equal net, no further split is accepted,
                    // even one of 0.
                    return false;
                }

                // ObjRateios is replaced by a fresh object, so the previous split in the list is
                // not modified.
                MdLancamento.ObjRateios = new MdRateio();
                MdLancamento.ObjRateios.CodCentroCusto = codCentroCusto;
                MdLancamento.ObjRateios.CodPlanoDeContas = codPlanoDeContas;
                // The ids are stored as given; these queries only fill the two description fields.
                String strSql = "SELECT descricao FROM cad_centro_custo WHERE id_centro_custo = " + codCentroCusto.ToString();
                System.Data.DataSet ds = db.GetDataSet(strSql);
                string descricao = ds.GetCell<String>("descricao");
                MdLancamento.ObjRateios.DescricaoCentroCusto = descricao;
                strSql = "SELECT descricao FROM cad_plano_conta WHERE id_plano_conta = " + codPlanoDeContas.ToString();
                ds = db.GetDataSet(strSql);
                descricao = ds.GetCell<String>("descricao");
                MdLancamento.ObjRateios.DescricaoPlanoContas = descricao;
                MdLancamento.ObjRateios.VlrRateio = vlrRateio;
                // Percentage of net, not of net plus fee: a 50 split on net 200 gives 50 * 100 /
                // 200 = 25. Net 0 or below avoids the division and gives 0.
                if (MdLancamento.VlrTotalLiquido > 0)
                {
                    MdLancamento.ObjRateios.PercEmRelacaoAoTotal = (MdLancamento.ObjRateios.VlrRateio * 100) / MdLancamento.VlrTotalLiquido;
                }
                else
                {
                    MdLancamento.ObjRateios.PercEmRelacaoAoTotal = 0;
                }

                // The split is added only after both lookups succeed; an exception before this
                // line leaves the list unchanged.
                MdLancamento.Rateios.Add(MdLancamento.ObjRateios);
                // Rechecks the full list, now including the new split: 60 then 40 on net 100
                // returns false and then true.
                return totalRateioJaLancado();
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex, "Falha ao adicionar um rateio!");
                return false;
            }
        }
        /// <summary>
        /// Sums every split in MdLancamento.Rateios and compares the sum with VlrTotalLiquido by
        /// exact decimal equality, so 99.99 against 100 is false. An exception is handled and
        /// reported as false.
        /// </summary>
        private Boolean totalRateioJaLancado()
        {
            try
            {
                Decimal totalRateio;
                totalRateio = 0;
                for (int i = 0; i < MdLancamento.Rateios.Count; i++)
                {
                    totalRateio += MdLancamento.Rateios[i].VlrRateio;
                }
                return (totalRateio == MdLancamento.VlrTotalLiquido);
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex, "Falha ao verificar o total de rateio já lançado!");
                return false;
            }
        }

    }
}
