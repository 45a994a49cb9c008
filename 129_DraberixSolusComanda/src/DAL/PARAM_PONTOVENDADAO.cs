/*
 * Public entry point for the point-of-sale origin list. It creates the internal
 * PARAM_PONTOVENDADAL over the given context and returns its Retrieve result unchanged,
 * placeholder row included.
 */
using System.Collections.Generic;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    public class PARAM_PONTOVENDADAO
    {
        private PARAM_PONTOVENDADAL _PARAM_PONTOVENDADAL;

        public PARAM_PONTOVENDADAO(DBSOLUSContext dbsolus)
        {
            _PARAM_PONTOVENDADAL = new PARAM_PONTOVENDADAL(dbsolus);
        }

        /// <summary>
        /// Traz todos os registros da tabela PARAM_PONTOVENDA
        /// </summary>
        /// <returns></returns>
        public List<PARAM_PONTOVENDA> Retrieve()
        {
            return _PARAM_PONTOVENDADAL.Retrieve();
        }
    }
}
