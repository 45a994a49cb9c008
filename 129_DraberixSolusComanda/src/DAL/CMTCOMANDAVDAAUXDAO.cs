/*
 * Reads CMTCOMANDAVDAAUX item rows with raw SQL, joining each item to its CDPRODUTOS row by
 * CODBARRA and, where present, to its seller and that seller's collaborator record. Unlike the
 * other DAO classes here, it queries the context directly rather than through a separate DAL
 * class. Items can be read all at once, by comanda and a single status, or by comanda, a set of
 * statuses and the SENHA held in CMTCOMANDAS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;
using System.Data.SqlClient;
using Draberix.Functions;
using Draberix.Solus.Entity;

namespace Draberix.Solus.Comanda.DAL
{
    public class CMTCOMANDAVDAAUXDAO
    {
        private DBSOLUSContext _DBSOLUS;

        public CMTCOMANDAVDAAUXDAO(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        public List<CMTCOMANDAVDAAUX> Retrieve()
        {
            // The inner join drops items with no CDPRODUTOS match. The outer joins keep items that
            // have no seller or collaborator, leaving those columns null.
            string sql = " SELECT * from CMTCOMANDAVDAAUX C" +
                        "  INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                        "   LEFT OUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR" +
                        "   LEFT OUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES ";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDAAUX>(sql).ToList();
        }

        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            // Returns only the item columns plus DESCRNF, UNIDADE, PRODAUX, NOME and CODVENDEDOR,
            // sorted by product description.
            string sql =
                    "SELECT C.*" +
                ", P.DESCRNF, P.UNIDADE, P.PRODAUX, CL.NOME, V.CODVENDEDOR " +
                        " FROM CMTCOMANDAVDAAUX C" +
                        "  INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                        "   LEFT OUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR" +
                        "   LEFT OUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES" +
                        "  WHERE CODCOMANDA = " + codcomanda.ToString() + " AND STATUS = " + status.ToString() + " ORDER BY P.DESCRNF";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDAAUX>(sql).ToList();
        }

        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresByCODCOMANDAandSTATUSandSenha
            (int codcomanda, List<int> status, int senha)
        {
            // The statuses become a comma-separated list for the IN clause; for example, [1, 3]
            // gives "1, 3".
            string status_in = String.Join(", ", status);

            string sql = "\tSELECT\tC.*" +
                ", P.DESCRNF, P.UNIDADE, P.PRODAUX, CL.NOME, V.CODVENDEDOR " +
                            "\tFROM\tCMTCOMANDAVDAAUX C " +
                            "\tjoin\tCMTCOMANDAS as CM " +
                            "\tON\t\tCM.CODCOMANDA = C.CODCOMANDA " +
                            "\tINNER\tJOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                            "\tLEFT\tOUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR " +
                            "\tLEFT\tOUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES ";

            // SENHA is always compared here, so unlike the CMTCOMANDAVDA version a value of -1 is
            // matched literally. The inner join to CMTCOMANDAS also drops items without a comanda
            // row. Results are ordered by C.ID.
            sql += String.Format("\tWHERE\tC.CODCOMANDA =  {0} AND C.STATUS in ( {1} ) and CM.SENHA = {2} ", codcomanda, status_in, senha);
            sql += "\tORDER\tBY C.ID";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDAAUX>(sql).ToList();
        }
    }
}
