/*
 * Loads the CDSUBGRUPOS rows that hold at least one qualifying product under an active group and
 * genre, with the public CDSUBGRUPOSDAO forwarding Retrieve to an internal DAL on the caller's
 * context.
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
    internal class CDSUBGRUPOSDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CDSUBGRUPOSDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<CDSUBGRUPOS> Retrieve()
        {
            // All three joins are inner, so a subgroup is returned only when its genre, its group
            // within that genre and at least one product carrying all three codes exist, and each
            // has INATIVO = 'N' and its PDA flag set to 'S'. DISTINCT folds the
            // one-row-per-product result, so two qualifying products in one subgroup still give
            // one row.
            string VSql = "SELECT DISTINCT SUBGRUPOS.* FROM CDSUBGRUPOS AS SUBGRUPOS "
                        + "INNER JOIN CDGENEROS AS GENEROS ON GENEROS.CODGENERO = SUBGRUPOS.CODGENERO "
                        + "INNER JOIN CDGRUPOS AS GRUPOS ON GRUPOS.CODGRUPO = SUBGRUPOS.CODGRUPO AND GRUPOS.CODGENERO = GENEROS.CODGENERO "
                        + "INNER JOIN CDPRODUTOS AS PRODUTOS ON PRODUTOS.CODSUBGRUPO = SUBGRUPOS.CODSUBGRUPO AND PRODUTOS.CODGENERO = GENEROS.CODGENERO AND PRODUTOS.CODGRUPO = GRUPOS.CODGRUPO "
                        + "WHERE SUBGRUPOS.INATIVO = 'N' AND SUBGRUPOS.USA_NO_PDA = 'S' "
                        + "AND PRODUTOS.INATIVO = 'N' AND PRODUTOS.USAPDA = 'S' "
                        + "AND GENEROS.INATIVO = 'N' AND GENEROS.USA_NO_PDA = 'S' "
                        + "AND GRUPOS.INATIVO = 'N' AND GRUPOS.USA_NO_PDA = 'S' "
                        + "ORDER BY SUBGRUPOS.DESCRICAO;";
            var lista = _DBSOLUS.CreateQueryableObject<CDSUBGRUPOS>(VSql).ToList();
            return lista;
        }
    }

    public class CDSUBGRUPOSDAO
    {
        private CDSUBGRUPOSDAL _CDSUBGRUPOSDAL;

        public CDSUBGRUPOSDAO(DBSOLUSContext dbsolus)
        {
            _CDSUBGRUPOSDAL = new CDSUBGRUPOSDAL(dbsolus);
        }

        public List<CDSUBGRUPOS> Retrieve()
        {
            return _CDSUBGRUPOSDAL.Retrieve();
        }

        public bool Update(CDSUBGRUPOS entity)
        {
            return false;
        }
    }
}
