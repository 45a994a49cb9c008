/*
 * Reads CMTCOMANDAVDA item rows and one PARAM_TOUCH setting through raw SQL on a DBSOLUSContext.
 * The item queries join each item to CDPRODUTOS by CODBARRA and, where present, to its seller and
 * collaborator. The date queries return only ID, CODCOMANDA and a DATAHORA built from DATA and
 * HORA. CMTCOMANDAVDADAO forwards to Retrieve and the two item-by-comanda methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;
using System.Data.SqlClient;
using Draberix.Functions;

namespace Draberix.Solus.Comanda.DAL
{
    internal class CMTCOMANDAVDADAL
    {
        private DBSOLUSContext _DBSOLUS;

        public CMTCOMANDAVDADAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        /// <summary>
        /// Traz todos os Itens
        /// </summary>
        /// <returns>lista de itens</returns>
        public List<CMTCOMANDAVDA> Retrieve()
        {
            // The inner join to CDPRODUTOS drops items with an unknown CODBARRA. The outer joins
            // keep items with no seller.
            string sql = " SELECT * from CMTCOMANDAVDA C" +
                        "  INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                        "   LEFT OUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR" +
                        "   LEFT OUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES ";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDA>(sql).ToList();
        }

        public List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            // Only rows matching both the comanda code and the exact status are returned, sorted
            // by DESCRNF.
            string sql =
                "SELECT C.*, " +
                "P.DESCRNF, P.UNIDADE, P.PRODAUX, CL.NOME, V.CODVENDEDOR " +
                        " FROM CMTCOMANDAVDA C" +
                        "  INNER JOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA" +
                        "   LEFT OUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR" +
                        "   LEFT OUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES" +
                        "  WHERE CODCOMANDA = " + codcomanda.ToString() + " AND STATUS = " + status.ToString() + " ORDER BY P.DESCRNF";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDA>(sql).ToList();
        }

        public List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUSandSenha
            (int codcomanda, List<int> status, int senha)
        {
            // The status list becomes the IN list; for example, [0, 2] gives "0, 2".
            string status_in = String.Join(", ", status);

            // A senha of -1 drops the SENHA condition, so every item of the comanda with those
            // statuses is returned. Any other value, such as 42, appends " and CM.SENHA = 42 ".
            string senha_in = senha == -1 ? "" : String.Format(" and CM.SENHA = {0} ", senha);

            string sql = "\tSELECT\tC.*" +
                ", P.DESCRNF, P.UNIDADE, P.PRODAUX, CL.NOME, V.CODVENDEDOR " +
                            "\tFROM\tCMTCOMANDAVDA C " +
                            "\tjoin\tCMTCOMANDAS as CM " +
                            "\tON\t\tCM.CODCOMANDA = C.CODCOMANDA " +
                            "\tINNER\tJOIN CDPRODUTOS P ON P.CODBARRA = C.CODBARRA " +
                            "\tLEFT\tOUTER JOIN CDVENDEDORES V ON C.CODVENDEDOR = V.CODVENDEDOR " +
                            "\tLEFT\tOUTER JOIN CDCOLABORADORES CL ON V.IDCDCOLABORADORES = CL.IDCDCOLABORADORES ";


            // The join to CMTCOMANDAS stays inner even without the SENHA filter, so items still
            // need a matching comanda row. Results follow C.ID.
            sql += String.Format("\tWHERE\tC.CODCOMANDA =  {0} AND C.STATUS in ({1}){2}", codcomanda, status_in, senha_in);
            sql += "\tORDER\tBY C.ID";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDA>(sql).ToList();
        }


        /// <summary>
        /// Traz a data e hora de todos os Itens
        /// </summary>
        /// <returns>lista de itens</returns>
        public List<CMTCOMANDAVDA> GetDataHoraComandas()
        {
            // DATA and HORA are each cast to DATETIME and added, putting the date part and the
            // time part into one DATAHORA value. Only ID, CODCOMANDA and DATAHORA come back from
            // this query.
            string sql = "SELECT ID" +
                            ", CODCOMANDA" +
                            ", (CAST(DATA as DATETIME) + CAST(" +
                            "HORA" +
                            " as DATETIME)) AS DATAHORA FROM " +
                        "CMTCOMANDAVDA ";

            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDA>(sql).ToList();
        }

        /// <summary>
        /// Retrieve by CODCOMANDA and STATUS
        /// </summary>
        /// <param name="codcomanda">CODCOMANDA</param>
        /// <param name="status">STATUS</param>
        /// <returns>CMTCOMANDAVDA</returns>
        public CMTCOMANDAVDA GetDataHoraComandaByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            // Sorted by ID descending so that FirstOrDefault below picks the matching item with
            // the highest ID.
            string sql = "SELECT ID" +
                                ", CODCOMANDA" +
                                ", (CAST(DATA as DATETIME) + CAST(" +
                                "HORA" +
                                " as DATETIME))  AS DATAHORA FROM " +
                            "CMTCOMANDAVDA " +
                            " WHERE " +
                            "STATUS = " + status.ToString() + "  AND " +
                            "CODCOMANDA = " + codcomanda.ToString() + " ORDER BY " +
                            "ID DESC";

            // All matching rows are loaded before the first is taken. No match gives null.
            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAVDA>(sql).ToList().FirstOrDefault();
        }


        /// <summary>
        /// Returns MINUTOS_OCIOSA from the first PARAM_TOUCH row. With no rows, or a null value,
        /// the result is 0.
        /// </summary>
        public int GetMinutosOciosidade()
        {
            int minutosOciosidade = 0;

            string sql = "SELECT MINUTOS_OCIOSA" +
                         " FROM PARAM_TOUCH";

            // The query has no WHERE or ORDER BY, so with several PARAM_TOUCH rows the one used
            // depends on database order.
            List<PARAM_TOUCH> l = _DBSOLUS.CreateQueryableObject<PARAM_TOUCH>(sql).ToList();

            PARAM_TOUCH param = l.FirstOrDefault();

            if (param != null)
            {
                minutosOciosidade = param.MINUTOS_OCIOSA.GetValueOrDefault();
            }

            return minutosOciosidade;
        }
    }
}
