/*
 * Looks up registration data in the database: company and user logins, IBGE codes, internal ids,
 * BACEN country codes and state or city names. Each method builds a SQL string with values wrapped
 * by dbu.QuotedStr, runs it through db, and turns any exception into a default result (null, 0 or
 * false) instead of throwing. After Disconnect the null members make every query throw, so every
 * method returns those defaults.
 */
namespace DRABERIX.NFe2
{
    public class DbNFekcms : Dados
    {
        public DbNFekcms(Draberix.Database.DatabaseConnection adb)
            : base(adb)
        {
        }

        /// <summary>
        /// The password goes through Crypto before the comparison, so the stored value must be in
        /// that same form; the id found is passed to bsCDEMPRESAS.Open, and a failure in the lookup
        /// or in Open returns null.
        /// </summary>
        public bsCDEMPRESAS EmpresaCadastrada(string CNPJ, string Senha)
        {
            try
            {
                var empresa = new bsCDEMPRESAS(db, sa);
                var idempresa = db.SQL(string.Format("select idempresa from cdempresas where cnpj = {0} and senha = {1}",
                    dbu.QuotedStr(CNPJ), dbu.QuotedStr(Draberix.Security.Criptografy.Crypto(Senha)))).ToInt();

                empresa.Open(idempresa);
                return empresa;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Upper-cases the user name and encrypts the password, then counts matching rows in param;
        /// a nonzero count means true, and an error gives false.
        /// </summary>
        public bool IsLoginDraberix(string Usuario, string Senha)
        {
            try
            {
                return db.SQL(string.Format("select count(*) from param where usuario = {0} and senha = {1}",
                    dbu.QuotedStr(Usuario.ToUpper()), dbu.QuotedStr(Draberix.Security.Criptografy.Crypto(Senha)))).ToInt() != 0;
            }
            catch
            {
                return false;
            }
        }

        public string getCodIBGE_Estado(string Sigla)
        {
            try
            {
                return db.SQL(" select codibge " +
                              " from cdestados " +
                              " where sigla = " + dbu.QuotedStr(Sigla)).ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The city name and the state sigla must both match through the join on idestado, so a
        /// name shared by cities in different states resolves to the one in SiglaUF.
        /// </summary>
        public string getCodIBGE_Municipio(string Cidade, string SiglaUF)
        {
            try
            {
                return db.SQL(
                    string.Format(" select m.codibge " +
                                  " from cdmunicipios m " +
                                  " inner join cdestados e on e.idestado = m.idestado " +
                                  " where m.municipio = {0} " +
                                  " and e.sigla = {1}",
                        dbu.QuotedStr(Cidade), dbu.QuotedStr(SiglaUF))).ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same join and filter as getCodIBGE_Municipio, but returns idmunicipio as an
        /// int, or 0 on error.
        /// </summary>
        public int getIdMunicipio(string Cidade, string SiglaUF)
        {
            try
            {
                return db.SQL(
                    string.Format(" select m.idmunicipio " +
                                  " from cdmunicipios m " +
                                  " inner join cdestados e on e.idestado = m.idestado " +
                                  " where m.municipio = {0} " +
                                  " and e.sigla = {1}",
                        dbu.QuotedStr(Cidade), dbu.QuotedStr(SiglaUF))).ToInt();
            }
            catch
            {
                return 0;
            }
        }

        public int getIdEstado(string SiglaUF)
        {
            try
            {
                var sql = "SELECT IDESTADO FROM CDESTADOS WHERE SIGLA = " + dbu.QuotedStr(SiglaUF);
                var res = db.SQL(sql).ToInt();
                return res;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Finds the country by its name in cdpaises and returns codbacen as text, or null on
        /// error.
        /// </summary>
        public string getCodBacen(string Pais)
        {
            try
            {
                return db.SQL(" select codbacen " +
                              " from cdpaises " +
                              " where pais = " + dbu.QuotedStr(Pais)).ToString();

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// idMunicipio is passed as a quoted literal, and the sigla comes from the state joined to
        /// that city.
        /// </summary>
        public string getSiglaEstado(string idMunicipio)
        {
            try
            {
                return db.SQL(" select e.sigla from cdmunicipios c " +
                              "   inner join cdestados e on c.idestado = e.idestado where idmunicipio = " + dbu.QuotedStr(idMunicipio))
                    .ToString();
            }
            catch
            {
                return null;
            }
        }

        public string getMunicipio(string idMunicipio)
        {
            try
            {
                return db.SQL(" select municipio from cdmunicipios where idmunicipio = " + dbu.QuotedStr(idMunicipio)).ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Both outputs start as null and are filled only when the dataset has a table with rows.
        /// True means the query ran even if no city matched, and false means it threw, so callers
        /// must also test the outputs for null.
        /// </summary>
        public bool getMunicipioByCodIBGE(string codIbge, out string nomeMunicipio, out string codMunicipio)
        {
            nomeMunicipio = null;
            codMunicipio = null;
            try
            {
                var ds = db.AsDataset(" select municipio, idmunicipio from cdmunicipios where codibge = " + dbu.QuotedStr(codIbge));
                if (ds.Tables.Count > 0)
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        codMunicipio = Draberix.Class.ConvertValue.ToString("idmunicipio", ds);
                        nomeMunicipio = Draberix.Class.ConvertValue.ToString("municipio", ds);
                    }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
