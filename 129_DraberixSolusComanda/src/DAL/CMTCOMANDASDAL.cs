/*
 * Reads CMTCOMANDAS rows and writes links into CMT_MESAS_COMANDAS. Whether a comanda counts as in
 * use or available depends on its STATUS, its CMTCOMANDAVDA sale rows and whether its code appears
 * as COD_MESA in the link table, so links added by AdicionarComandaAMesa change later in-use and
 * availability results. CMTCOMANDASDAO exposes only Retrieve and the single lookup.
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
    internal class CMTCOMANDASDAL
    {
        private DBSOLUSContext _DBSOLUS;
        public CMTCOMANDASDAL(DBSOLUSContext dbsolus)
        {
            _DBSOLUS = dbsolus;
        }

        /// <summary>
        /// A codcomanda of 0 adds no filter; any other value appends an equality test on
        /// CODCOMANDA. DISTINCT keeps one CODCOMANDA per comanda however many sale rows it has.
        /// </summary>
        private List<CMTCOMANDAS> GetComandasEmUso(int codcomanda = 0)
        {
            string _codcomanda = codcomanda == 0 ? "" : $"AND C.CODCOMANDA = {codcomanda}";
            // Enabled STATUS 1 comandas qualify if their code is a COD_MESA in the link table, or
            // otherwise if they have a STATUS 1 sale row; having no sale row excludes them either
            // way.
            var comandas = _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>(" SELECT DISTINCT C.CODCOMANDA " +
                "   FROM CMTCOMANDAS C INNER JOIN CMTCOMANDAVDA V ON V.CODCOMANDA=C.CODCOMANDA " +
                "   left join CMT_MESAS_COMANDAS as mc on mc.COD_MESA = c.CODCOMANDA " +
                "  WHERE C.STATUS=1 AND C.HABILITADO='S' " +
                "  AND (isnull(mc.COD_MESA, 0) <> 0 or (V.STATUS=1 and isnull(mc.COD_MESA, 0) = 0)) " +
                "  " + _codcomanda + " ORDER BY C.CODCOMANDA").ToList();

            return comandas;
        }

        public List<CMTCOMANDAS> Retrieve()
        {
            string VSql = "SELECT * FROM CMTCOMANDAS " +
                            "WHERE (STATUS = 0 OR STATUS = 1 OR STATUS = 2 OR STATUS = 3) " +
                            " ORDER BY CODCOMANDA";
            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>(VSql).ToList();
        }

        public CMTCOMANDAS GetCMTCOMANDASByCODCOMANDA(int codcomanda)
        {
            string VSql = "SELECT * FROM CMTCOMANDAS " +
                            "WHERE (STATUS = 0 OR STATUS = 1 OR STATUS = 2 OR STATUS = 3) " +
                            "AND HABILITADO = 'S' AND CODCOMANDA = " + codcomanda.ToString() +
                            " ORDER BY CODCOMANDA";

            // A comanda that is not HABILITADO or has a STATUS outside 0 to 3 yields null.
            var list = _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>(VSql).ToList();
            return list.FirstOrDefault();
        }

        public List<CMTCOMANDAS> GetCodComandasDisponiveis()
        {
            // Enabled comandas with STATUS 0 or 2, plus STATUS 1 comandas that are not a COD_MESA
            // and have no STATUS 1 sale row, sorted by the first column.
            string VSql0 = "(SELECT DISTINCT CODCOMANDA FROM CMTCOMANDAS WHERE (STATUS = 2 OR STATUS = 0) AND HABILITADO = 'S' " +
                           " UNION ALL " +
                           " SELECT CODCOMANDA FROM CMTCOMANDAS as c " +
                           "   left join CMT_MESAS_COMANDAS as mc on mc.COD_MESA = c.CODCOMANDA " +
                           " WHERE isnull(mc.COD_MESA, 0) = 0 " +
                           " AND CODCOMANDA NOT IN (SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE STATUS=1) AND STATUS = 1) ORDER BY 1";
            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>(VSql0).ToList();
        }

        public List<CMTCOMANDAS> GetCodComandasEmCobranca()
        {
            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>("SELECT DISTINCT CODCOMANDA FROM CMTCOMANDAS WHERE STATUS = 3 ORDER BY CODCOMANDA").ToList();
        }

        public List<CMTCOMANDAS> GetCodComandasEmUso()
        {
            return GetComandasEmUso();
        }

        public int GetStatusComandaEmUsoByCODCOMANDA(int codcomanda)
        {
            // 1 - comanda em uso, 2 - comanda livre
            var comandasEmUso = GetComandasEmUso(codcomanda);
            // Passing 0 leaves the query unfiltered, so the result is 1 whenever any comanda is in
            // use.
            if (comandasEmUso.Count > 0)
                return 1;
            else
                return 2;
        }

        public List<CMTCOMANDAS> GetComandasVinculasByCodigoMesa(int mesa)
        {
            return _DBSOLUS.CreateQueryableObject<CMTCOMANDAS>("select * from CMTCOMANDAS as c " +
                $"join CMT_MESAS_COMANDAS as m on m.COD_COMANDA = c.CODCOMANDA where m.COD_MESA = {mesa}").ToList();
        }
        /// <summary>
        /// Makes no existence check, so a repeated pair is inserted again; afterwards codMesa can
        /// count as in use and drops out of the second availability branch.
        /// </summary>
        public void AdicionarComandaAMesa(int codMesa, int codComanda)
        {
            _DBSOLUS.ExecuteNonQuery($"insert into CMT_MESAS_COMANDAS (COD_MESA, COD_COMANDA) values ({codMesa}, {codComanda})");
        }
    }

    public class CMTCOMANDASDAO
    {
        private CMTCOMANDASDAL _CMTCOMANDASDAL;

        public CMTCOMANDASDAO(DBSOLUSContext dbsolus)
        {
            _CMTCOMANDASDAL = new CMTCOMANDASDAL(dbsolus);
        }

        public List<CMTCOMANDAS> Retrieve()
        {
            return _CMTCOMANDASDAL.Retrieve();
        }
        public CMTCOMANDAS GetCMTCOMANDASByCODCOMANDA(int codcomanda)
        {
            return _CMTCOMANDASDAL.GetCMTCOMANDASByCODCOMANDA(codcomanda);
        }
    }
}
