using System.Collections.Generic;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    /// <summary>
    /// Public entry point for event to category price settings.
    /// </summary>
    public class CDEVENTO_CATEGORIADAO
    {
        private CDEVENTO_CATEGORIADAL _CDEVENTO_CATEGORIADAL;

        public CDEVENTO_CATEGORIADAO(DBSOLUSContext dbsolus)
        {
            _CDEVENTO_CATEGORIADAL = new CDEVENTO_CATEGORIADAL(dbsolus);
        }

        /// <summary>
        /// Traz todos os EVENTO_CATEGORIA
        /// </summary>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveAll()
        {
            return _CDEVENTO_CATEGORIADAL.RetrieveAll();
        }

        /// <summary>
        /// Traz os EVENTO_CATEGORIA de acordo com o IDEVENTO
        /// </summary>
        /// <param name="idEvento"></param>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveByIdEvento(int idEvento)
        {
            return _CDEVENTO_CATEGORIADAL.RetrieveByIdEvento(idEvento);
        }

        /// <summary>
        /// Traz os EVENTO_CATEGORIA de acordo com o IDCATEGORIA
        /// </summary>
        /// <param name="idCategoria"></param>
        /// <returns></returns>
        public List<CDEVENTO_CATEGORIA> RetrieveByIdCategoria(int idCategoria)
        {
            return _CDEVENTO_CATEGORIADAL.RetrieveByIdCategoria(idCategoria);
        }

        /// <summary>
        /// Traz o registro de EVENTO_CATEGORIA de acordo com o IDEVENTO_CATEGORIA
        /// </summary>
        /// <param name="idEventoCategoria">idEventoCategoria</param>
        /// <returns>EVENTO_CATEGORIA</returns>
        public CDEVENTO_CATEGORIA RetrieveOne(int idEventoCategoria)
        {
            return _CDEVENTO_CATEGORIADAL.RetrieveOne(idEventoCategoria);
        }

        /// <summary>
        /// Traz o registro de EVENTO_CATEGORIA de acordo com o IDEVENTO e o IDCATEGORIA
        /// </summary>
        /// <param name="idEvento">idEvento</param>
        /// <param name="IdCategoria">IdCategoria</param>
        /// <returns>EVENTO_CATEGORIA</returns>
        public CDEVENTO_CATEGORIA RetrieveOne(int idEvento, int IdCategoria)
        {
            return _CDEVENTO_CATEGORIADAL.RetrieveOne(idEvento,IdCategoria);
        }
    }
}
