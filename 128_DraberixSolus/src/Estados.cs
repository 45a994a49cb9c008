/*
 * Reads the states of a country from CDESTADOS joined with CDPAISES through Global.Dados.db and
 * returns them as a DataSet, a list of CDESTADOS structs, or an array of abbreviations; it also
 * looks up company and client states. MontarListaEstados and GetArrayOfEstados both build on
 * GetDataSetEstados. Most methods catch exceptions, log them through Global.logEv and return their
 * starting value: an empty DataSet, list or array, an empty string, or true. For country 35,
 * marked Brasil, the abbreviation array falls back to the names of enmEstadosBrasil when the table
 * holds fewer than 13 states for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;

namespace Draberix.Solus
{
    /// <summary>
    /// Serves only as a holder for static methods and nested types; no instance state is ever kept.
    /// </summary>
    public struct Estados
    {
        /// <summary>
        /// Being a struct, default(CDESTADOS) has zero ids and null strings; that default is used
        /// both as the optional blank first list entry and as the "not found" result of
        /// GetObjetoEstadoEmpresa.
        /// </summary>
        public struct CDESTADOS
        {
            private int idEstado;
            private int idPais;
            private string descrEstado;
            private string sigla;
            private string codIbge;
            private string descPais;

            public int IDESTADO {
                get { return idEstado; }
                set { idEstado = value; }
            }

            public int IDPAIS {
                get { return idPais; }
                set { idPais = value; }
            }

            public string ESTADO {
                get { return descrEstado; }
                set { descrEstado = value; }
            }
            
            public string SIGLA {
                get { return sigla; }
                set { sigla = value; }
            }

            public string CODIBGE {
                get { return codIbge; }
                set { codIbge = value; }
            }

            public string PAIS {
                get { return descPais; }
                set { descPais = value; }
            }

            /// <summary>
            /// Parameters follow the column order ConverteListaEstados reads: IDESTADO, IDPAIS,
            /// ESTADO, SIGLA, CODIBGE, PAIS.
            /// </summary>
            public CDESTADOS(int _idEstado, int _idPais, string _descUF, string _sigla, string _codIbge, string _descPais)
            {
                idEstado = _idEstado;
                idPais = _idPais;
                descrEstado = _descUF;
                sigla = _sigla;
                codIbge = _codIbge;
                descPais = _descPais;
            }
        }

        /// <summary>
        /// Returns true without checking when the whole table has 13 rows or fewer, and also when
        /// any query throws (the error is logged); only with more than 13 rows does it count
        /// matches on country and abbreviation.
        /// </summary>
        public static bool ExisteEstado(string estado, int idPais)
        {
            bool existe = true;
            try
            {
                string sql = ("SELECT COUNT(*) FROM CDESTADOS");
                if ((Global.Dados.db.SQL(sql).ToInt() > 13))
                {
                    // The whole statement is uppercased after quoting, so "sp" is matched as 'SP'.
                    sql = ("SELECT COUNT(*) FROM CDESTADOS WHERE IDPAIS = " + idPais + " AND SIGLA = " + Global.Dados.dbu.QuotedStr(estado)).ToUpper();
                    existe = Global.Dados.db.SQL(sql).ToInt() > 0;
                }
            }
            catch (Exception E)
            {
                Global.logEv.Save("Erro ao consultar banco de dados! \nSrc:" + E.Source, E);
            }
            return existe;
        }

        public static DataSet GetDataSetEstados(int idPais)
        {
            DataSet dstEstados = new DataSet();
            try
            {
                // Uppercased like ExisteEstado; the alias PAIS supplies the country name that
                // ConverteListaEstados reads into each struct.
                string sql = ("SELECT E.*, P.NOME AS PAIS FROM CDESTADOS E INNER JOIN CDPAISES P ON E.IDPAIS = P.IDPAISES WHERE E.IDPAIS = " + idPais).ToUpper();
                dstEstados = Global.Dados.db.AsDataset(sql);
            }
            catch (Exception E)
            {
                Global.logEv.Save(E);
            }
            return dstEstados;
        }

        private static List<CDESTADOS> MontarListaEstados(int idPais, bool adicionaLinhaVazia)
        {
            List<CDESTADOS> lstEstados = new List<CDESTADOS>();
            try
            {
                // With no database connection it returns an empty list without querying.
                if (Global.Dados.db != null)
                {
                    DataSet dstEstados = GetDataSetEstados(idPais);
                    lstEstados = ConverteListaEstados(dstEstados, adicionaLinhaVazia);
                }
            }
            catch (Exception E)
            {
                Global.logEv.Save("Erro ao montar a lista dos estados cadastrados! \nSrc: " + E.Source, E);
            }
            return lstEstados;
        }

        public static List<CDESTADOS> ConverteListaEstados(DataSet dstEstados, bool adicionaLinhaVazia)
        {
            List<CDESTADOS> lstEstados = new List<CDESTADOS>();
            if (dstEstados != null)
            {
                if (dstEstados.Tables.Count > 0 && dstEstados.Tables[0].Rows.Count > 0)
                {
                    // Starting at -1 inserts one default struct ahead of the rows: 27 rows with
                    // adicionaLinhaVazia true give 28 entries, the first blank. A null or empty
                    // DataSet yields an empty list even when the blank line is requested.
                    int i = (adicionaLinhaVazia ? -1 : 0);
                    for (; i < dstEstados.Tables[0].Rows.Count; i++)
                    {
                        if (i == -1)
                        {
                            lstEstados.Add(new CDESTADOS());
                        }
                        else
                        {
                            lstEstados.Add(new CDESTADOS(
                                //0
                                ConvertValue.ToInt("IDESTADO", i, dstEstados),
                                //1
                                ConvertValue.ToInt("IDPAIS", i, dstEstados),
                                //2
                                ConvertValue.ToString("ESTADO", i, dstEstados),
                                //3
                                ConvertValue.ToString("SIGLA", i, dstEstados),
                                //4
                                ConvertValue.ToString("CODIBGE", i, dstEstados),
                                //5
                                ConvertValue.ToString("PAIS", i, dstEstados)));
                        }
                    }
                }
            }
            return lstEstados;
        }

        public static string GetEstadoEmpresa(int codEmpresa)
        {
            string estado = "";
            try
            {
                // codEmpresa is concatenated as a number; on failure the result stays "".
                estado = Global.Dados.db.SQL("SELECT ESTADO FROM EMPRESA WHERE CODLOJA = " + codEmpresa).ToString();
            }
            catch (Exception E)
            {
                Global.logEv.Save(E);
            }
            return estado;
        }

        public static string[] GetArrayOfEstados(int idPais)
        {
            string[] estados = new string[0];
            try
            {
                DataSet dstEstados = GetDataSetEstados(idPais);
                if (dstEstados != null)
                {
                    if (dstEstados.Tables.Count > 0 && dstEstados.Tables[0].Rows.Count > 0)
                    {
                        estados = new string[dstEstados.Tables[0].Rows.Count];
                        for (int i = 0; i < dstEstados.Tables[0].Rows.Count; i++)
                        {
                            estados.SetValue(ConvertValue.ToString("SIGLA", i, dstEstados), i);
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Global.logEv.Save("Erro ao criar array de estados! \nSrc: " + E.Source, E);
            }

            try
            {
                // Fewer than 13 abbreviations for country 35, including zero after a failed query,
                // replaces the array with the 27 enum names. Enum.GetNames orders them by value,
                // so the array starts "RO", "AC", "AM" and ends with "DF".
                if ((estados.Length < 13) && (idPais == 35)/*Brasil*/)
                {
                    estados = Enum.GetNames(typeof(enmEstadosBrasil));
                }
            }
            catch (Exception E)
            {
                Global.logEv.Save("Erro ao criar array de estados do Brasil! \nSrc: " + E.Source, E);
            }
            return estados;
        }

        /// <summary>
        /// Has 27 members with explicit values; GetObjetoEstadoEmpresa casts SP to int to get 35 as
        /// a country id.
        /// </summary>
        public enum enmEstadosBrasil
        {
            AC = 12, AL = 27, AM = 13, AP = 16, BA = 29, CE = 23, DF = 53, ES = 32, GO = 52, MA = 21, MG = 31, MS = 50,
            MT = 51, PA = 15, PB = 25, PE = 26, PI = 22, PR = 41, RJ = 33, RN = 24, RO = 11, RR = 14, RS = 43, SC = 42,
            SE = 28, SP = 35, TO = 17
        }

        private static CDESTADOS GetObjetoEstadoEmpresa(int codEmpresa)
        {
            CDESTADOS estado = new CDESTADOS();
            try
            {
                string sigla = GetEstadoEmpresa(codEmpresa);
                if (!string.IsNullOrEmpty(sigla))
                {
                    // (int)enmEstadosBrasil.SP evaluates to 35, the same country id used as Brasil
                    // below, so only that country's states are searched.
                    int idestado = Global.Dados.db.SQL("SELECT IDESTADO FROM CDESTADOS WHERE IDPAIS = " + ((int)enmEstadosBrasil.SP) + " AND " +
                        "SIGLA = " + Global.Dados.dbu.QuotedStr(sigla.ToUpper())).ToInt();
                    // Returns the first Brazil entry whose SIGLA equals the company's abbreviation
                    // and whose IDESTADO equals the id just queried; if none matches, the default
                    // struct is returned.
                    foreach (CDESTADOS e in GetListaEstados(35)) //Brasil
                    {
                        if ((e.SIGLA == sigla) && (e.IDESTADO == idestado))
                        {
                            return e;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Global.logEv.Save(E);
            }
            return estado;
        }

        public static List<CDESTADOS> GetListaEstados(int idPais)
        {
            return MontarListaEstados(idPais, false);
        }

        /// <summary>
        /// Same as the one-argument overload, but can put a blank entry first, for example for an
        /// optional selection.
        /// </summary>
        public static List<CDESTADOS> GetListaEstados(int idPais, bool adicionaEmptyLine)
        {
            return MontarListaEstados(idPais, adicionaEmptyLine);
        }

        public static DataSet GetEstadosCliente(int codCliente)
        {
            DataSet dstEstados = new DataSet();
            try
            {
                // Returns the three state columns of the client row; an error leaves the empty
                // DataSet created above.
                dstEstados = Global.Dados.db.AsDataset("SELECT ESTADO,ESTADOCOBR,ESTADOENTRG FROM CDCLIENTES WHERE CODCLI = " + codCliente.ToString());
            }
            catch (Exception E)
            {
                Global.logEv.Save("Erro ao recuperar dados do cadastro de clientes! \nSrc: " + E.Source, E);
            }
            return dstEstados;
        }
    }
}
