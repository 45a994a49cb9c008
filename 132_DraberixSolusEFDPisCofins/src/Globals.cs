using System;
using System.Collections.Generic;
using Draberix.Database;
using Draberix.Log_Events;
using Draberix.Solus.Entity.Contexts;
using Draberix.Solus.Param;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>
    /// The generator's shared state: the ERP connection and its helpers (set by GeradorSped), the DBSOLUS
    /// context the records read, the cached period queries, the period and the answers of the run.
    /// </summary>
    public static class Globals
    {
        public static DatabaseConnection db;
        public static dbUtils dbu;
        public static Parametros par;
        public static int CodLoJa;

        public static DBSOLUSContext DBSOLUS;
        public static QueryObjects DBSOLUSQueries = new QueryObjects();

        public static DateTime DtInicial;
        public static DateTime DtFinal;

        /// <summary>Layout version written in 0000 (COD_VER).</summary>
        public static int Versao = 6;
        public static int TipoEscrituracao;
        public static string NumeroRecibo;
        public static int IndicadorTipoAtividade;
        public static int? IndicadorTipoContribuicaoPeriodo;
        public static List<string> MesesDispensados = new List<string>();
        public static string InformacaoComplementar;
        public static bool ExcluirIcmsBasePisCofins;
        public static bool somenteReport;
        public static bool GerarRelatorios;

        public static LogEvents log = new LogEvents();

        public static void gravaLog(Exception ex)
        {
            log.Save(ex);
        }

        public static void gravaLog(string mensagem)
        {
            log.Save(mensagem);
        }
    }
}
