/*
 * Loads the CDGRUPOS rows that have at least one qualifying product under an active genre, exposed
 * through the public CDGRUPOSDAO, which wraps an internal DAL built on the same context.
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
    internal class CDGRUPOSDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CDGRUPOSDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<CDGRUPOS> Retrieve()
        {
            // Subgroups are left-joined, but the final WHERE term still depends on them: a product
            // with CODSUBGRUPO = 0 passes without one, while a product with CODSUBGRUPO = 5 passes
            // only if that subgroup row exists with INATIVO = 'N' and USA_NO_PDA = 'S', since a
            // missing row leaves those columns null and the comparison fails. DISTINCT folds the
            // one-row-per-product join back to one row per group.
            string VSql = "SELECT DISTINCT GRUPOS.* FROM CDGRUPOS AS GRUPOS "
                        + "INNER JOIN CDGENEROS AS GENEROS ON GENEROS.CODGENERO = GRUPOS.CODGENERO "
                        + "INNER JOIN CDPRODUTOS AS PRODUTOS ON PRODUTOS.CODGRUPO = GRUPOS.CODGRUPO AND PRODUTOS.CODGENERO = GENEROS.CODGENERO "
                        + "LEFT OUTER JOIN CDSUBGRUPOS AS SUBGRUPOS ON SUBGRUPOS.CODGENERO = GENEROS.CODGENERO AND SUBGRUPOS.CODGRUPO = GRUPOS.CODGRUPO AND SUBGRUPOS.CODSUBGRUPO = PRODUTOS.CODSUBGRUPO "
                        + "WHERE GRUPOS.INATIVO = 'N' AND GRUPOS.USA_NO_PDA = 'S' "
                        + "AND PRODUTOS.INATIVO = 'N' AND PRODUTOS.USAPDA = 'S' "
                        + "AND GENEROS.INATIVO = 'N' AND GENEROS.USA_NO_PDA = 'S' "
                        + "AND ((PRODUTOS.CODSUBGRUPO > 0 AND SUBGRUPOS.INATIVO = 'N' AND SUBGRUPOS.USA_NO_PDA = 'S') OR (PRODUTOS.CODSUBGRUPO = 0)) "
                        + "ORDER BY GRUPOS.GRUPO;";
            var lista = _DBSOLUS.CreateQueryableObject<CDGRUPOS>(VSql).ToList();
            return lista;
        }
    }

    public class CDGRUPOSDAO
    {
        private CDGRUPOSDAL _CDGRUPOSDAL;

        public CDGRUPOSDAO(DBSOLUSContext dbsolus)
        {
            _CDGRUPOSDAL = new CDGRUPOSDAL(dbsolus);
        }

        public List<CDGRUPOS> Retrieve()
        {
            return _CDGRUPOSDAL.Retrieve();
        }
    }
}
