/*
 * Lists the active vendors together with the NOME of their linked CDCOLABORADORES row, sorted by
 * that name; CDVENDEDORESDAO is the public wrapper that forwards to an internal DAL built on the
 * caller's context.
 */
using Draberix.Database;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;
using Draberix.Functions;
using Draberix.Database.BaseObjects;
using Draberix.Database.Attributes;
using Draberix.Database.Exceptions;
using Draberix.Solus.Entity.Entities;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CDVENDEDORESDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CDVENDEDORESDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<CDVENDEDORES> Retrieve()
        {
            // The inner join drops vendors with no matching colaborador, and codvendedor > 0
            // excludes code 0 and any negative codes even when the row is active.
            return _DBSOLUS.CreateQueryableObject<CDVENDEDORES>(" select v.*, c.NOME from CDVENDEDORES v " +
                " inner join CDCOLABORADORES c " +
                " on v.idcdcolaboradores = c.idcdcolaboradores " +
                " where v.inativo = 'N' and v.codvendedor > 0 order by c.NOME").ToList();
        }
    }

    public class CDVENDEDORESDAO
    {
        private CDVENDEDORESDAL _CDVENDEDORESDAL;

        public CDVENDEDORESDAO(DBSOLUSContext dbsolus)
        {
            _CDVENDEDORESDAL = new CDVENDEDORESDAL(dbsolus);
        }
        public List<CDVENDEDORES> Retrieve()
        {
            return _CDVENDEDORESDAL.Retrieve();
        }
    }
}
