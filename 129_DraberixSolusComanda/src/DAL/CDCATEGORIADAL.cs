/*
 * Reads the active rows of CDCATEGORIA with a raw SQL query on the shared DBSOLUSContext and
 * returns them as a list of CDCATEGORIA entities.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CDCATEGORIADAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDCATEGORIADAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        /// <summary>
        /// Traz todos as categorias
        /// </summary>
        /// <returns></returns>
        public List<CDCATEGORIA> Retrieve()
        {
            // Only rows whose INATIVO flag is 'N' are kept, sorted by descricao. An empty or fully
            // inactive table gives an empty list.
            string sql = "select * from CDCATEGORIA" +
                         " where INATIVO" +
                         " = 'N' " + "order by descricao";

            return _DBSOLUS.CreateQueryableObject<CDCATEGORIA>(sql).ToList();
        }
    }
}
