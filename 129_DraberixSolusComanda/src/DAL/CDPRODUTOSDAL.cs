/*
 * Loads PDA-enabled products with a selling price that a live promotion can override, checked
 * against a caller-supplied date; the public CDPRODUTOSDAO forwards that date unchanged to an
 * internal DAL on the same context.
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
    internal class CDPRODUTOSDAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CDPRODUTOSDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
            
        }
        /// <summary>
        /// CurrentDate is placed into the SQL text exactly as given, so it must already be an
        /// expression the database can compare with DATADE and DATAATE.
        /// </summary>
        public List<CDPRODUTOS> Retrieve(string CurrentDate)
        {
            // A positive promotion price replaces PRECOVEND: with PRECOVEND 10 and a live
            // promotion at 8 the row shows 8, but with no match R.PRECOPROMO is null, the test
            // fails and 10 stays. A promotion is live when DATADE is on or before the date and
            // DATAATE on or after it, or when PROMO_SEM_VENC = 'S' with DATAATE null. Products
            // with no CDUNIDADES row for their UNIDADE are dropped.
            string VSql = " select P.CODBARRA, P.CODFAMILIA, P.CODGENERO, P.CODGRUPO, P.CODIMP_REMOTA, P.CODLOJA, " +
                " P.CODPROD, P.CODSUBGRUPO, P.CODTIPOPRODUTO, P.DESCRICAO, P.DESCRNF, P.EMBALAGEM, " +
                " P.ESTOATU, P.GRADE, P.IMPRIME, P.INATIVO, P.OBS, P.PESAVEL, P.PRECOCUSTO, P.PRECOENTR, " +
                " CASE WHEN R.PRECOPROMO > 0 THEN R.PRECOPROMO ELSE P.PRECOVEND END AS PRECOVEND, P.PRODAUX, " +
                " P.PROMOCAO, P.QTDEMBAL, P.QTDEMBALCPR, P.SEPARA_UNIDADES, P.UNDCOMPRA, P.UNIDADE, P.USAPDA, P.VALORWEB, U.PERMFRACIONAR, P.PRODGERAAUX, P.PUBLICAWEB " +
                " from CDPRODUTOS P " +
                " inner join CDUNIDADES U on U.UNIDADE = P.UNIDADE " +
                " inner join CDGENEROS GN on GN.CODGENERO = P.CODGENERO and GN.USA_NO_PDA = 'S' and GN.INATIVO = 'N' " +
                " inner join CDGRUPOS GR on GR.CODGRUPO = P.CODGRUPO and GR.CODGENERO = GN.CODGENERO and GR.USA_NO_PDA = 'S' AND GR.INATIVO = 'N' " +
                " LEFT OUTER join CDSUBGRUPOS SGR on SGR.CODSUBGRUPO = P.CODSUBGRUPO and SGR.CODGENERO = GN.CODGENERO and SGR.CODGRUPO = GR.CODGRUPO " +
                " AND SGR.USA_NO_PDA = 'S' AND SGR.INATIVO = 'N' " +
                " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = P.CODBARRA AND (STATUS = 'AB' OR STATUS IS NULL) " +
                " AND R.DATADE <= " + CurrentDate + " AND (R.DATAATE >= " + CurrentDate + " OR ((R.PROMO_SEM_VENC = 'S' AND R.DATAATE IS NULL))) " +
                " where P.INATIVO = 'N' and P.USAPDA = 'S' " +
                " AND ((P.CODSUBGRUPO > 0 AND SGR.USA_NO_PDA='S' AND SGR.INATIVO='N') OR (P.CODSUBGRUPO = 0 )) " +
                " order by DESCRNF";
           return _DBSOLUS.CreateQueryableObject<CDPRODUTOS>(VSql).ToList();
        }

    }

    public class CDPRODUTOSDAO
    {
        private CDPRODUTOSDAL _CDPRODUTOSDAL;

        public CDPRODUTOSDAO(DBSOLUSContext dbsolus)
        {
            _CDPRODUTOSDAL = new CDPRODUTOSDAL(dbsolus);
        }

        public List<CDPRODUTOS> Retrieve(string CurrentDate)
        {
            return _CDPRODUTOSDAL.Retrieve(CurrentDate);
        }
    }
}
