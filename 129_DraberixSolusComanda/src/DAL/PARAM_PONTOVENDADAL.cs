/*
 * Builds the list of active MOBCOM point-of-sale origins from PARAM_PONTOVENDA, with one extra
 * placeholder entry added by the query itself.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;

namespace Draberix.Solus.Comanda.DAL
{
    internal class PARAM_PONTOVENDADAL
    {
        private DBSOLUSContext _DBSOLUS;

        public PARAM_PONTOVENDADAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<PARAM_PONTOVENDA> Retrieve()
        {
            // The first SELECT makes a fixed row with id -1 and description "(Selecione a
            // origem)", and UNION ALL appends the real rows. The final ORDER BY applies to the
            // whole union, so the placeholder is sorted by description with the others rather than
            // pinned first.
            string sql =
                "SELECT '-1' AS IDPARAM_PONTOVENDA, 'MOBCOM' AS PONTOVENDA, '-1' AS IDCDORIGEM, " +
                    "'-1' AS IDENTIFICADORPV, '(Selecione a origem)' AS DESCRICAO, 'N' AS INATIVO" +
                    " UNION ALL " +
                "SELECT IDPARAM_PONTOVENDA, PONTOVENDA, IDCDORIGEM, IDENTIFICADORPV, DESCRICAO, INATIVO" +
                " FROM PARAM_PONTOVENDA " +
                "WHERE PONTOVENDA = 'MOBCOM' AND INATIVO = 'N' " +
                "ORDER BY DESCRICAO";

            return _DBSOLUS.CreateQueryableObject<PARAM_PONTOVENDA>(sql).ToList();
        }
    }
}
