/*
 * Loads the CDGENEROS rows that own at least one usable group and product, exposed publicly
 * through CDGENEROSDAO, which builds its own internal DAL from the given context and forwards
 * Retrieve unchanged.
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
    internal class CDGENEROSDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CDGENEROSDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<CDGENEROS> Retrieve()
        {
            // DISTINCT is needed because the joins produce one row per qualifying product: a genre
            // with three such products across two groups gives three join rows but is returned
            // once. A genre lacking any group and product that pass all six flag tests drops out
            // of the inner joins.
            string VSql = @"SELECT DISTINCT GENEROS.* FROM CDGENEROS AS GENEROS " +
                " INNER JOIN CDGRUPOS AS GRUPOS ON GRUPOS.CODGENERO = GENEROS.CODGENERO " +
                " INNER JOIN CDPRODUTOS AS PRODUTOS ON PRODUTOS.CODGENERO = GENEROS.CODGENERO AND PRODUTOS.CODGRUPO = GRUPOS.CODGRUPO" +
                " WHERE GENEROS.INATIVO = 'N' AND GENEROS.USA_NO_PDA = 'S' " +
                " AND PRODUTOS.INATIVO = 'N' AND PRODUTOS.USAPDA = 'S' " +
                " AND GRUPOS.INATIVO = 'N' AND GRUPOS.USA_NO_PDA = 'S' " +
                " ORDER BY GENEROS.descricao; ";
            var lista = _DBSOLUS.CreateQueryableObject<CDGENEROS>(VSql).ToList();
            return lista;
        }
    }

    public class CDGENEROSDAO
    {
        private CDGENEROSDAL _CDGENEROSDAL;

        public CDGENEROSDAO(DBSOLUSContext dbsolus)
        {
            _CDGENEROSDAL = new CDGENEROSDAL(dbsolus);
        }

        public List<CDGENEROS> Retrieve()
        {
            return _CDGENEROSDAL.Retrieve();
        }
    }
}
