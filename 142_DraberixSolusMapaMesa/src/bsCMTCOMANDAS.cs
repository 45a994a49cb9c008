/*
 * Builds lists of Mesas from queries issued through dtCMTCOMANDAS, with one method per view:
 * active, idle, cleaning, billing, in use, all and available. Each method clears and refills the
 * single lstMesas field and returns that same list object, so a list obtained earlier changes
 * whenever another method runs. Status values come straight from CMTCOMANDAS, except that
 * MostraTodasMesas rechecks status 1 against open sale rows in CMTCOMANDAVDA. The idle and
 * cleaning checks walk codes 1 to N, where N is a row count. For each code they take the newest
 * matching sale and compare its age in minutes with a PARAM_TOUCH parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Generic;
using Draberix.Database;
using System.Data;
using Draberix.Functions;
using Draberix.Class;
using System.Windows.Forms;

namespace Draberix.Solus.MapaMesa
{
    class bsCMTCOMANDAS
    {
        private DatabaseConnection Dados;
        /// <summary>
        /// Data-access object created in the constructor; every query in this class goes through
        /// it.
        /// </summary>
        private dtCMTCOMANDAS _dtComanda;
        /// <summary>
        /// Shared result list, cleared at the start of each listing method and filled in row order.
        /// </summary>
        private List<Mesas> lstMesas = new List<Mesas>();

        /// <summary>
        /// Wraps the given connection in a new dtCMTCOMANDAS.
        /// </summary>
        public bsCMTCOMANDAS(DatabaseConnection db)
        {
            this.dtComanda = new dtCMTCOMANDAS(db);

        }
        private dtCMTCOMANDAS dtComanda
        {
            get { return this._dtComanda; }
            set { this._dtComanda = value; }
        }
        /// <summary>
        /// Lists every command whose STATUS is not 1, in code order, copying code and status; list
        /// index i matches row i of the DataSet.
        /// </summary>
        public List<Mesas> MostraMesasAtivas()
        {
            this.lstMesas.Clear();
            DataSet ds = this.dtComanda.SelecionaMesasAtivas();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.lstMesas.Add(new Mesas());
                this.lstMesas[i].codComanda = ConvertValue.ToInt("CODCOMANDA", i, ds);
                this.lstMesas[i].status = ConvertValue.ToInt("STATUS", i, ds);
            }
            return lstMesas;
        }

        /// <summary>
        /// For each code from 1 to the number of CMTCOMANDAS rows, looks up its STATUS 1 sale rows,
        /// newest ID first, and adds the code when more than MINUTOS_OCIOSA minutes have passed
        /// since that sale's DATAHORA.
        /// </summary>
        public List<Mesas> MostraMesasOciosas()
        {

            this.lstMesas.Clear();
            DataSet dsTodasMesas = this.dtComanda.SelecionaCodComanda();
            // Index of the next list item, kept separately because skipped codes make the loop
            // counter differ from the list position.
            int itensListaMesas = 0;
            // ---------------------- conta horas das mesas ociosas
            
            for (int mesa = 1; mesa < dsTodasMesas.Tables[0].Rows.Count + 1; mesa++)
            {
                // Obter Data/Hora de inicio da comanda -------------
                DataSet dsDataHoraComandaOciosa = this.dtComanda.SelecionaDataHoraComandas(" WHERE STATUS = 1  AND CODCOMANDA = " + mesa + " ORDER BY ID DESC ");


                // -----------------parametro
                double ocio = this.dtComanda.ParametroMinutosOciosa();
                // Codes with no STATUS 1 sale row are skipped and never appear as idle.
                if (dsDataHoraComandaOciosa.Tables[0].Rows.Count > 0)
                {
                    // DATAHORA is the DATA and HORA columns joined by getDateTimeConcatenado
                    // inside the query.
                    DateTime dataHoraComandaLiberada = ConvertValue.ToDateTime("DATAHORA", dsDataHoraComandaOciosa);
                    DateTime dataHoraAtual = DateTime.Now;
                     // Starts at DateTime's default midnight, so adding the elapsed span and
                     // formatting HH:mm:ss shows the span as a clock time; 95 minutes gives
                     // 01:35:00.
                     DateTime tempoMesaOciosa = new DateTime();
 	                TimeSpan subtracao = (dataHoraAtual.Subtract(dataHoraComandaLiberada));
                    // Strictly greater, with fractional minutes: with a parameter of 30, an
                    // elapsed time of exactly 30 minutes is not idle, but 30.5 is.
                    if (subtracao.TotalMinutes > ocio)
                    {
                        lstMesas.Add(new Mesas());
                        lstMesas[itensListaMesas].codComanda = ConvertValue.ToInt(mesa);
                        tempoMesaOciosa = tempoMesaOciosa.Add(subtracao);

                        // The text begins with a CR LF line break and wraps the time in
                        // parentheses, for example "\r\n(01:35:00)".
                        lstMesas[itensListaMesas].tempoMesaOciosa = "\r\n(" + tempoMesaOciosa.ToString("HH:mm:ss") + ")";
                        itensListaMesas++;
                    }
                }
            }
            return this.lstMesas;
        }

        /// <summary>
        /// Walks codes 1 to the number of rows from SelecionaTodasComandas and keeps each code
        /// whose newest STATUS 2 sale is younger than TEMPO_LIMPEZA minutes. It returns nothing, so
        /// its result lives only in lstMesas.
        /// </summary>
        public void MesaLimpeza()
        {
            this.lstMesas.Clear();
            DataSet dsTodasMesas = this.dtComanda.SelecionaTodasComandas();
            double tempoLimpeza = this.dtComanda.ParametroTempoLimpeza();

            int c = 0;
            for (int numComanda = 1; numComanda < (dsTodasMesas.Tables[0].Rows.Count + 1); numComanda++)
            {
                // ORDER BY ID DESC puts the newest STATUS = 2 sale first.
                DataSet ds = this.dtComanda.SelecionaDataHoraComandas(" WHERE STATUS = 2 AND CODCOMANDA = " + numComanda + " ORDER BY ID DESC");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DateTime dtData = ConvertValue.ToDateTime("DATAHORA", ds);
                    TimeSpan datahora = (DateTime.Now.Subtract(dtData));
                    // Strictly less: with TEMPO_LIMPEZA 10, a sale closed 9.5 minutes ago is
                    // included, one closed exactly 10 minutes ago is not.
                    if (datahora.TotalMinutes < tempoLimpeza)
                    {
                        this.lstMesas.Add(new Mesas());
                        this.lstMesas[c].codComanda = ConvertValue.ToInt(numComanda);
                        c++;
                    }
                }
            }
        }
        /// <summary>
        /// Distinct codes whose STATUS is 3.
        /// </summary>
        public List<Mesas> MostraMesasEmCobranca()
        {
            DataSet ds = this.dtComanda.SelecionaCodComanda(" WHERE STATUS = 3");
            this.lstMesas.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.lstMesas.Add(new Mesas());
                this.lstMesas[i].codComanda = ConvertValue.ToInt("CODCOMANDA", i, ds);
            }
            return lstMesas;
        }

        /// <summary>
        /// Distinct codes of enabled (HABILITADO 'S') commands with STATUS 1 that also have a
        /// STATUS 1 sale row. The join and where fragments are appended as given, so each keeps its
        /// leading space.
        /// </summary>
        public List<Mesas> MostraMesasEmUso()
        {
            this.lstMesas.Clear();
            DataSet ds = this.dtComanda.SelecionaCodComanda(" INNER JOIN CMTCOMANDAVDA V ON V.CODCOMANDA=C.CODCOMANDA ", " WHERE C.STATUS=1 AND V.STATUS=1 AND C.HABILITADO='S'");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.lstMesas.Add(new Mesas());
                this.lstMesas[i].codComanda = ConvertValue.ToInt("CODCOMANDA", i, ds);
            }
            return lstMesas;
        }

        // Todas as mesas
        public List<Mesas> MostraTodasMesas()
        {
            this.lstMesas.Clear();
            DataSet ds = this.dtComanda.SelecionaTodasComandas();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.lstMesas.Add(new Mesas());
                this.lstMesas[i].codComanda = ConvertValue.ToInt("CODCOMANDA", i, ds);
                this.lstMesas[i].status = ConvertValue.ToInt("STATUS", i, ds);

                // Only status 1 is rechecked. ValidaMesaEmUso keeps it as 1 when an open sale
                // exists and otherwise turns it into 2, so that entry is reported like status 2;
                // other statuses pass through unchanged.
                if (this.lstMesas[i].status == 1)
                {
                    this.lstMesas[i].status = this.ValidaMesaEmUso(this.lstMesas[i].codComanda);
                }
            }
            return lstMesas;

        }

        /// <summary>
        /// The fragment follows "SELECT DISTINCT CODCOMANDA FROM CMTCOMANDAS". The result is the
        /// enabled codes with STATUS 0 or 2, plus STATUS 1 codes with no STATUS 1 sale row. UNION
        /// ALL keeps both parts' rows, so a code in both would appear twice.
        /// </summary>
        public List<Mesas> MostraMesasDisponiveis()
        {
            string whereTodasMesasDisponiveis = " WHERE (STATUS = 2 OR STATUS = 0) AND HABILITADO = 'S' " +
                                                " UNION ALL " +
                                                " SELECT CODCOMANDA FROM CMTCOMANDAS " +
                                                " WHERE CODCOMANDA  NOT IN (SELECT CODCOMANDA FROM CMTCOMANDAVDA WHERE STATUS=1) AND STATUS = 1 ";

            DataSet ds = this.dtComanda.SelecionaCodComanda(whereTodasMesasDisponiveis);

            this.lstMesas.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                this.lstMesas.Add(new Mesas());
                this.lstMesas[i].codComanda = ConvertValue.ToInt("CODCOMANDA", i, ds);
            }
            return lstMesas;

        }

        /// <summary>
        /// Runs the same join as MostraMesasEmUso restricted to one code. It returns 1 when at
        /// least one row matches and 2 otherwise.
        /// </summary>
        private int ValidaMesaEmUso(int codMesa)
        {
            DataSet ds = this.dtComanda.SelecionaCodComanda(" INNER JOIN CMTCOMANDAVDA V ON V.CODCOMANDA=C.CODCOMANDA ", " WHERE C.STATUS=1 AND V.STATUS=1 AND C.HABILITADO='S' AND V.CODCOMANDA = " + codMesa);
            // The Tables.Count check covers a DataSet that holds no table at all.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return 1;
            }
            else
            {
                return 2;
            }

        }
    }
}
