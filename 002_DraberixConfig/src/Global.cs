/*
 * Holds process-wide state for the configuration program: the database bundle assigned at startup,
 * a logger, parameters from Config.xml, and helpers that open an edit form and report database
 * errors. Db stays null until startup assigns it, so the db property and logDb depend on that
 * having happened first.
 */
using System;
using Draberix.Params;
using Draberix.Log_Events;
using Draberix.Class;

namespace Draberix.Config
{
	public static class Global
	{
		/// <summary>
		/// Assigned once by Main, after the command-line arguments are known; reading db before
		/// that throws because Db is null.
		/// </summary>
		public static _Db Db = null;
        public static Draberix.Database.DatabaseConnection db { get { return Db.Dados; } }
        public static Log_Events.LogEvents log = new Log_Events.LogEvents();
        /// <summary>
        /// Built during type initialization from the folder the executable was started from, so the
        /// file is always looked up next to the program.
        /// </summary>
        public static Param Reg = new Param(System.Windows.Forms.Application.StartupPath + @"\Config.xml");
        public static String msgErrorDataAccess = "Não foi possível gravar as alterações no banco!\rConsulte o log de erro para maiores detalhes!";
        public static bool exibirNFCe = true;

        /// <summary>
        /// Insert shortcut: code 0 with Insert status, so the result is the new record's ID if the
        /// form is confirmed.
        /// </summary>
        public static int Run (Draberix.Models.mdlBaseEdit E)
        {
            return Run (0, Draberix.Models.enmStatusForm.Insert, E);
        }

        /// <summary>
        /// Loads the code into the form's ID, sets the mode and shows it through Confirmed. The
        /// result is the ID after confirmation, 0 when the user does not confirm, and 0 on any
        /// exception, so callers cannot tell a cancel from a failure.
        /// </summary>
        public static int Run (int aCod, Draberix.Models.enmStatusForm aTipo, Draberix.Models.mdlBaseEdit E)
		{
			try
			{
				int ret = 0;

				E.ID.CentralObject = aCod;
				E.StatusForm = aTipo;
				if (E.Confirmed ())
				{
					ret = E.ID.ToInt();
				}

				return ret;
			}
			catch
			{
				return 0;
			}
		}

        /// <summary>
        /// Code is both input and output. For example, Code 15 opens record 15 for editing and then
        /// becomes its ID, or 0 if the edit is not confirmed. Code 0 opens nothing and shows
        /// xMsg_erro instead.
        /// </summary>
        public static void TelaDados (ref int Code, String xMsg_erro, Draberix.Models.mdlBaseEdit E)
        {
            if (Code != 0)
                Code = Run (Code, Draberix.Models.enmStatusForm.Edit, E);
            else
                Draberix.Dialog.Msg.Warning (xMsg_erro);
        }

        #region LOG_DB

        public static void logDb ()
        {
            try
            {
                // If Db is null, reading Db.Dados throws; the catch below then logs the exception
                // instead of the SQL text.
                log.Save ("Erro no SQL: " + Db.Dados.LastSql);
            }
            catch (Exception e)
            {
                log.Save ("Banco não acessível", e);
            }
        }

        public static void showDataAccessError()
        {
            Draberix.Dialog.Msg.Warning(msgErrorDataAccess);
        }

        #endregion
    }
}
