/*
 * Public wrapper over the internal CDCATEGORIADAL. It builds its own DAL on the given context and
 * forwards Retrieve, so code outside the assembly can read the active categories.
 */
using System.Collections.Generic;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    public class CDCATEGORIADAO
    {
        private CDCATEGORIADAL _CDCATEGORIADAL;

        public CDCATEGORIADAO(DBSOLUSContext dbsolus)
        {
            _CDCATEGORIADAL = new CDCATEGORIADAL(dbsolus);
        }

        /// <summary>
        /// Traz todas as categorias
        /// </summary>
        /// <returns></returns>
        public List<CDCATEGORIA> Retrieve()
        {
            return _CDCATEGORIADAL.Retrieve();
        }
    }
}
