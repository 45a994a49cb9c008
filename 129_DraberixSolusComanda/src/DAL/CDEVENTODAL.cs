/*
 * Reads CDEVENTO rows with raw SQL through a DBSOLUSContext. It returns either all events sorted
 * by descricao or a single event looked up by its IDEVENTO.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CDEVENTODAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDEVENTODAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        /// <summary>
        /// Traz todos os Eventos
        /// </summary>
        /// <returns></returns>
        public List<CDEVENTO> Retrieve()
        {
            // Unlike the category query, this one has no INATIVO filter, so inactive events are
            // included.
            string sql = "select * from CDEVENTO" +
                        " order by " +
                        "descricao";

            return _DBSOLUS.CreateQueryableObject<CDEVENTO>(sql).ToList();
        }

        /// <summary>
        /// Traz o Evento de acordo com o idEvento
        /// </summary>
        /// <param name="idEvento">idEvento</param>
        /// <returns></returns>
        public CDEVENTO RetrieveByIdEvento(int idEvento)
        {
            string sql = "select * from " +
                    "CDEVENTO" +
                            " where " +
                            "IDEVENTO = " + idEvento.ToString();

            CDEVENTO evento = _DBSOLUS.CreateQueryableObject<CDEVENTO>(sql).FirstOrDefault();
            // Returns null when no row comes back. The extra IDEVENTO comparison also turns a row
            // with a different id into null; for example, asking for 7 returns only a record whose
            // IDEVENTO is 7.
            return evento != null && evento.IDEVENTO == idEvento ? evento : null;
        }
    }
}
