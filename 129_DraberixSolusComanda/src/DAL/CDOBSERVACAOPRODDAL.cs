/*
 * Returns every CDOBSERVACAOPROD row, unfiltered and ordered by DESCRICAO; unlike the other DAL
 * classes here, this DAL is itself public, and the DAO just builds one from the given context and
 * forwards Retrieve.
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
    public class CDOBSERVACAOPRODDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CDOBSERVACAOPRODDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }
        public List<CDOBSERVACAOPROD> Retrieve()
        {
            // There is no WHERE clause, so no row is filtered out, and each call rereads the whole
            // table.
            string VSql = "select * from CDOBSERVACAOPROD order by DESCRICAO";
            var lista = _DBSOLUS.CreateQueryableObject<CDOBSERVACAOPROD>(VSql).ToList();


            return lista;
        }
    }

    public class CDOBSERVACAOPRODDAO
    {
        private CDOBSERVACAOPRODDAL _CDOBSERVACAOPRODDAL;

        public CDOBSERVACAOPRODDAO(DBSOLUSContext dbsolus)
        {
            _CDOBSERVACAOPRODDAL = new CDOBSERVACAOPRODDAL(dbsolus);
        }

        public List<CDOBSERVACAOPROD> Retrieve()
        {
            return _CDOBSERVACAOPRODDAL.Retrieve();
        }
    }
}
