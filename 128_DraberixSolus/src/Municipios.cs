/*
 * Reads municipality and state data from CDMUNICIPIOS and CDESTADOS, and company location from
 * EMPRESA, through the shared Global.Dados connection. The data comes back as the CDMUNICIPIOS
 * struct, lists of it, DataSets or plain strings. GetDataSetMunicipios runs the query for one
 * state abbreviation, MontarListaMunicipios turns its rows into structs, and both
 * GetListaMunicipios overloads call MontarListaMunicipios. Every method that queries catches its
 * own errors, mostly logging them through Global.logEv, and returns a fallback value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Solus
{
    public struct Municipios
    {
        /// <summary>
        /// Holds one municipality row joined with its state. The parameterless default has zero IDs
        /// and codes, INATIVO false and null strings. The methods below use that default both for
        /// "not found" and for the blank list entry.
        /// </summary>
        public struct CDMUNICIPIOS
        {
            private int idMunicipio;

            private int codIbge;

            private bool inativo;

            private string descrMunicipio;

            private int idEstado;

            private string descrEstado;

            private string siglaEstado;

            public int IDMUNICIPIO
            {
                get { return idMunicipio; }
                set { idMunicipio = value; }
            }

            public int CODIBGE
            {
                get { return codIbge; }
                set { codIbge = value; }
            }

            public bool INATIVO
            {
                get { return inativo; }
                set { inativo = value; }
            }

            public string MUNICIPIO
            {
                get { return descrMunicipio; }
                set { descrMunicipio = value; }
            }

            public int IDESTADO
            {
                get { return idEstado; }
                set { idEstado = value; }
            }

            public string ESTADO
            {
                get { return descrEstado; }
                set { descrEstado = value; }
            }

            public string SIGLA
            {
                get { return siglaEstado; }
                set { siglaEstado = value; }
            }


            /// <summary>
            /// Copies each argument into its field in parameter order; _codIbje feeds CODIBGE.
            /// </summary>
            public CDMUNICIPIOS(int _idMunicipio, int _codIbje, bool _inativo, string _descrMunicipio, int _idEstado, string _descrEstado, string _siglaEstado)
            {
                this.idMunicipio = _idMunicipio;
                this.codIbge = _codIbje;
                this.inativo = _inativo;
                this.descrMunicipio = _descrMunicipio;
                this.idEstado = _idEstado;
                this.descrEstado = _descrEstado;
                this.siglaEstado = _siglaEstado;
            }
        }

        /// <summary>
        /// Looks up one municipality by ID, joined to its state. The returned IDMUNICIPIO is the
        /// argument itself, and INATIVO is always false because the query does not select that
        /// column. With no row or any error, the error is swallowed without logging and the default
        /// struct comes back, so an unknown ID yields IDMUNICIPIO 0.
        /// </summary>
        public static Municipios.CDMUNICIPIOS GetMunicipioByID(int idMunicipio)
        {
            Municipios.CDMUNICIPIOS structMuns = new Municipios.CDMUNICIPIOS();
            try
            {
                System.Data.DataSet dsMun = Global.Dados.db.AsDataset(" SELECT M.IDMUNICIPIO,M.CODIBGE,M.MUNICIPIO,M.IDESTADO,E.SIGLA, E.ESTADO FROM CDMUNICIPIOS M " + 
                                                                        " INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO " + 
                                                                        " WHERE M.IDMUNICIPIO = " + idMunicipio.ToString());
                if ((dsMun.Tables.Count > 0) && (dsMun.Tables[0].Rows.Count > 0))
                {
                    // These ConvertValue overloads take no row index, unlike the ones used in
                    // MontarListaMunicipios.
                    structMuns = new Municipios.CDMUNICIPIOS( idMunicipio , 
                                                              Draberix.Class.ConvertValue.ToInt("CODIBGE", dsMun), 
                                                              false, 
                                                              Draberix.Class.ConvertValue.ToString("MUNICIPIO", dsMun), 
                                                              Draberix.Class.ConvertValue.ToInt("IDESTADO", dsMun), 
                                                              Draberix.Class.ConvertValue.ToString("ESTADO", dsMun), 
                                                              Draberix.Class.ConvertValue.ToString("SIGLA", dsMun));
                }
            }
            catch
            { 
            }

            return structMuns;
        }

        public static System.Data.DataSet GetDataSetMunicipios(string siglaEstado)
        {
            // On any error the failure is logged and this new DataSet, which has no tables, is
            // returned. MontarListaMunicipios treats that the same as no rows.
            System.Data.DataSet dsMuns = new System.Data.DataSet();

            try
            {
                // ToUpper is applied to the whole statement, including the quoted abbreviation, so
                // "sp" and "SP" produce the same query.
                string strSQL = (" SELECT M.IDMUNICIPIO,M.CODIBGE,M.MUNICIPIO,M.IDESTADO,E.SIGLA, E.ESTADO FROM CDMUNICIPIOS M " +
                                " INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO " +
                                " WHERE E.SIGLA = " + Global.Dados.dbu.QuotedStr(siglaEstado) + " ORDER BY M.IDESTADO ").ToUpper();

                dsMuns = Global.Dados.db.AsDataset(strSQL);
            }
            catch (System.Exception ex)
            { 
                Global.logEv.Save("Erro ao montar o DataSet de municípios! \nSrc: " + ex.Source, ex);
            }            

            return dsMuns;
        }

        /// <summary>
        /// The result defaults to true. The specific lookup runs only when CDMUNICIPIOS holds more
        /// than 2783 rows, and any error also leaves true. A skipped or failed check therefore
        /// reports the municipality as existing.
        /// </summary>
        public static bool ExisteMunicipioNoEstado(string municipio, string siglaEstado)
        {
            bool m_retorno = true;
            try
            {
                string strRegs = " SELECT COUNT(*) FROM CDMUNICIPIOS ";
                int regs = Global.Dados.db.SQL(strRegs).ToInt();
                if (regs > 2783)
                {
                    // The whole statement is uppercased, so both municipio and siglaEstado are
                    // sent to the database in uppercase.
                    string strSQL = (" SELECT COUNT(*) FROM CDMUNICIPIOS M " + 
                                        " INNER JOIN CDESTADOS E ON M.IDESTADO = E.IDESTADO " + 
                                        " WHERE E.SIGLA = " + Global.Dados.dbu.QuotedStr(siglaEstado) + 
                                        " AND M.MUNICIPIO = " + Global.Dados.dbu.QuotedStr(municipio)).ToUpper();

                    m_retorno = (Global.Dados.db.SQL(strSQL).ToInt() > 0);
                }
            }
            catch(System.Exception ex)
            {
                Global.logEv.Save("Erro ao recuperar dados do banco de dados! \nSrc:" + ex.Source, ex);
            }            
            
            return m_retorno;
        }

        /// <summary>
        /// Builds the struct list from GetDataSetMunicipios. With adicionaLinhaVazia the loop
        /// starts at -1 to put one default struct first; for example, 3 rows give 4 entries with
        /// the blank one at index 0. No connection, no rows or an error give an empty list, without
        /// the blank entry even when it was requested.
        /// </summary>
        private static System.Collections.Generic.List<Municipios.CDMUNICIPIOS> MontarListaMunicipios(string siglaEstado, bool adicionaLinhaVazia)
        {
            System.Collections.Generic.List<Municipios.CDMUNICIPIOS> lista = new System.Collections.Generic.List<CDMUNICIPIOS>();

            try
            {
                if (Global.Dados.db != null)
                {
                    System.Data.DataSet dsMun = GetDataSetMunicipios(siglaEstado);

                    if ((dsMun != null) && (dsMun.Tables.Count > 0) && (dsMun.Tables[0].Rows.Count > 0))
                    {
                        int p = (adicionaLinhaVazia ? -1 : 0);

                        for (int i = p; i < dsMun.Tables[0].Rows.Count; i++)
                        {
                            if (i == -1)
                            {
                                lista.Add(new Municipios.CDMUNICIPIOS());
                            }
                            else
                            {
                                lista.Add(new Municipios.CDMUNICIPIOS(Draberix.Class.ConvertValue.ToInt("IDMUNICIPIO", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToInt("CODIBGE", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToBool("INATIVO", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToString("MUNICIPIO", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToInt("IDESTADO", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToString("ESTADO", i, dsMun),
                                                                      Draberix.Class.ConvertValue.ToString("SIGLA", i, dsMun)));
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                Global.logEv.Save("Erro ao montar a lista dos municípios cadastrados! \nSrc: " + ex.Source, ex);
            }

            return lista;
        }

        /// <summary>
        /// Returns the CIDADE text of the EMPRESA row whose CODLOJA is codEmpresa. If the query
        /// throws, the error is logged and an empty string is returned.
        /// </summary>
        public static string GetMunicipioEmpresa(int codEmpresa)
        {
            string municipio = "";

            try
            {
                municipio = Global.Dados.db.SQL("SELECT CIDADE FROM EMPRESA WHERE CODLOJA = " + codEmpresa.ToString()).ToString();
            }
            catch (System.Exception ex)
            {
                Global.logEv.Save("Erro ao retornar o município da empresa! \nSrc: " + ex.Source, ex);
            }

            return municipio;
        }

        /// <summary>
        /// Returns a 1x2 array with ESTADO at [0,0] and CIDADE at [0,1]. When no row is found or an
        /// error is logged, both cells stay null, as in the freshly allocated array.
        /// </summary>
        public static string[,] GetEstadoMuncipioEmpresa(int codEmpresa)
        {
            string[,] m_retorno = new string[1, 2];
            try
            {
                System.Data.DataSet dsRegistros = Global.Dados.db.AsDataset("SELECT ESTADO,CIDADE FROM EMPRESA WHERE CODLOJA = " + codEmpresa.ToString());
                if(dsRegistros != null)
                {
                    if((dsRegistros.Tables.Count > 0) && (dsRegistros.Tables[0].Rows.Count > 0) )
                    {
                        m_retorno = new string[ ,] { { Draberix.Class.ConvertValue.ToString("ESTADO", dsRegistros), Draberix.Class.ConvertValue.ToString("CIDADE", dsRegistros)} };
                    }
                }
            }
            catch(System.Exception ex)
            {
                Global.logEv.Save("Erro ao retornar o município da empresa! \nSrc: " + ex.Source, ex);
            }
            
            return m_retorno;
        }

        /// <summary>
        /// Same as the overload below with no blank first entry.
        /// </summary>
        public static System.Collections.Generic.List<CDMUNICIPIOS> GetListaMunicipios(string siglaEstado)
        {
            return MontarListaMunicipios(siglaEstado, false);
        }

        public static System.Collections.Generic.List<CDMUNICIPIOS> GetListaMunicipios(string siglaEstado, bool adicionaEmptyLine)
        {
            return MontarListaMunicipios(siglaEstado, adicionaEmptyLine);
        }
    }
}
