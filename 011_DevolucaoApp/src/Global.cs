/*
 * Holds the application-wide database connection and the helpers built on it, plus the routine
 * that runs an edit form in insert or update mode and returns its record code. Conecta must run
 * first: it creates Log and opens Db. Only when Db is connected does it initialise Sls and create
 * Dbu and SqlAss. CarregarParametros and the forms' queries rely on these.
 */
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Log_Events;
using Draberix.Models;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using System;
using System.Windows.Forms;

namespace DevolucaoApp
{
    public class Global
    {

        public static dbUtils Dbu { get; set; }

        public static DatabaseConnection Db { get; set; }

        public static Draberix.Solus.Param.Parametros Params { get; set; }


        public static SqlAssistant SqlAss { get; set; }

        public static Draberix.Log_Events.LogEvents Log { get; set; }

        /// <summary>
        /// A Code of 0 is treated as no selected record: the warning is shown and Code stays 0.
        /// Otherwise Code is overwritten with Run's result, so a cancelled edit also sets it to 0.
        /// </summary>
        public static void TelaDados(ref int Code, string xMsg_erro, mdlBaseEdit E)
        {
            if (Code != 0)
            {
                Code = Global.Run(Code, enmStatusForm.Update, E);
            }
            else
            {
                Msg.Warning(xMsg_erro);
            }
        }

        /// <summary>
        /// Insert mode always starts with code 0.
        /// </summary>
        public static int Run(mdlBaseEdit E)
        {
            return Global.Run(0, enmStatusForm.Insert, E);
        }
        /// <summary>
        /// Seeds the form's ID with aCod and sets its mode before Confirmed() runs it. The result
        /// is the form's ID after confirmation, and 0 stands both for a cancelled form and for any
        /// exception, which is swallowed without being logged.
        /// </summary>
        public static int Run(int aCod, enmStatusForm aTipo, mdlBaseEdit E)
        {
            try
            {
                int Result = 0;
                E.ID.CentralObject = aCod;
                E.StatusForm = aTipo;
                if (E.Confirmed())
                {
                    Result = E.ID.ToInt();
                }
                return Result;
            }
            catch
            {
                return 0;
            }
        }

        public static bool Conecta(string[] Args)
        {
            // Log is created before the try so that the catch can record a failed connection.
            Global.Log = new Draberix.Log_Events.LogEvents();
            try
            {
                // The argument count picks the constructor: 3, 4 or 5 values are passed
                // positionally, and any other count, including none or more than 5, uses the
                // parameterless one.
                int i = Args.Length;
                switch (i)
                {
                    case 5:
                        Global.Db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3], Args[4]);
                        break;
                    case 4:
                        Global.Db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3]);
                        break;
                    case 3:
                        Global.Db = new DatabaseConnection(Args[0], Args[1], Args[2]);
                        break;
                    default:
                        Global.Db = new DatabaseConnection();
                        break;
                }
            }
            catch (Exception ex)
            {
                Global.Log.Save(ex);
            }
            // Db stays null if the constructor threw, and the helpers are built only for a
            // connected database.
            if (Global.Db != null)
            {
                if (Global.Db.Status == enmDatabaseStatus.Connected)
                {
                    Draberix.Solus.Sls.Inicialize(Db);
                    Global.Dbu = new dbUtils(Global.Db);
                    Global.SqlAss = new SqlAssistant(Db);
                }
            }
            return Global.Db != null && Global.Db.Status == enmDatabaseStatus.Connected;
        }

        public static void CarregarParametros()
        {
            // Requires Db from a successful Conecta; only the Vendas group of parameters is
            // opened.
            Params = new Parametros(Db);
            Params.Vendas.Open();
        }


    }
}
