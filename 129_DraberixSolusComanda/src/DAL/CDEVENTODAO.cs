using System.Collections.Generic;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    /// <summary>
    /// Public entry point for event queries.
    /// </summary>
    public class CDEVENTODAO
    {
        private CDEVENTODAL _CDEVENTODAL;

        public CDEVENTODAO(DBSOLUSContext dbsolus)
        {
            _CDEVENTODAL = new CDEVENTODAL(dbsolus);
        }

        /// <summary>
        /// Traz todos os Eventos
        /// </summary>
        /// <returns></returns>
        public List<CDEVENTO> Retrieve()
        {
            return _CDEVENTODAL.Retrieve();
        }

        /// <summary>
        /// Traz o Evento de acordo com o idEvento
        /// </summary>
        /// <param name="idEvento">idEvento</param>
        /// <returns></returns>
        public CDEVENTO RetrieveById(int idEvento)
        {
            return _CDEVENTODAL.RetrieveByIdEvento(idEvento);
        }
    }
}
