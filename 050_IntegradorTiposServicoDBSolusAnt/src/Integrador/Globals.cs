/*
 * Holds the process-wide log writer, reusable log entry and exception handler that the integrator
 * shares, configured on first use of the class from the assembly holding IIntegrador. It also
 * checks a database's script version, read from PARAM_ADMIN and sometimes PARAM_GERAL, against a
 * required minimum obtained through FileHelper.
 */
using System;
using Draberix.Framework.Handling;
using Draberix.Framework.Data;
using System.Reflection;
using Draberix.Framework.Log;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace Integrador
{
    static public class Globals
    {
        public static ExceptionHandler _handler = null;
        public static AssemblyLogEntry _logEntry = null;
        public static LogWriter _log = null;

        /// <summary>
        /// Runs once, before the first member access, so Log and Handle can rely on _log, _logEntry
        /// and _handler being set; ParamIntegrador(Assembly) can later replace them by calling
        /// DefinirTratamentoExcecao again.
        /// </summary>
        static Globals()
        {
            Assembly assemblyCurrent = typeof(IIntegrador).Assembly;
			DefinirTratamentoExcecao(assemblyCurrent);
        }

		/// <summary>
		/// Utilizado na escrita do log.
		/// </summary>
		/// <param name="message"></param>
		public static void Log(string message)
		{
			// One shared entry is reused for every message: its text is overwritten, then written.
			_logEntry.Message = message;
			_log.Write(_logEntry);
		}

        /// <summary>
        /// Utilizado no tratamento de excessoes.
        /// </summary>
        /// <param name="exception"></param>
        public static void Handle(Exception exception)
        {
            _handler.Handle(exception);
        }

		public static int RetornaVersaoScriptBanco(DatabaseConnection db)
		{
			int vl = 0;
			try
			{
				vl = db.GetDataSet("SELECT LASTUPDATE_DB FROM PARAM_ADMIN").GetCell<int>();

				// Only when PARAM_ADMIN reports exactly 610 is PARAM_GERAL read too, keeping the
				// larger value; for example 610 and 615 yield 615, while 600 returns 600 with no
				// second query.
				if (vl == 610)
				{
					int vlr = db.GetDataSet("SELECT LASTUPDATE_DB FROM PARAM_GERAL").GetCell<int>();

					if (vlr > vl)
						vl = vlr;
				}
			}
			catch
			{
				// A failure in either query yields 0, which passes the check below only if the
				// required minimum is 0 or less.
				return 0;
			}

			return vl;
		}

		public static bool VerificarRequisitoBanco(DatabaseConnection db, out string msg)
		{
			bool check = false;
			msg = "";

			int vl = RetornaVersaoScriptBanco(db);
			int vlOld = FileHelper.ReadLine("LastUpdateSQL").ToInt32();

			check = vl >= vlOld;

			if (!check)
			{
				string msgTemp = string.Format("O banco {0} deve estar com versão de script {1} ou superior.", db.DatabaseName,  vlOld);
				msg = msgTemp;
			}

			return check;
		}

		public static void DefinirTratamentoExcecao(Assembly ass)
		{
			string logEventFileDirectory = null;

			if (string.IsNullOrEmpty(logEventFileDirectory))
			{
				logEventFileDirectory = DirectoryHelper.GetCurrentDirectoryPath();
			}
			
			//Cria os objetos de log
			_log = new LogWriter();
            _log.Settings.LOG_EVENT_FILE_DIRECTORY = logEventFileDirectory + @"Logs\";
            _log.Settings.CREATE_LOG_BY_DATE = true;
            _log.Settings.USE_DATABASE_TRACE = false;
            _log.Settings.WRITE_LOG_ON_INFO_ENTRY = true;
            _log.Settings.USE_TEXT_FILE_TRACE = true;


			//Monta o log
			_logEntry = new AssemblyLogEntry(ass);

			HandlerOutput output = new HandlerOutput();
			output.WriteInTextFile = true;
			_handler = new ExceptionHandler();
			_handler.AddDraberixHandlerPolicies(output, null);
			_handler.Settings.Load();
			_handler.Settings.POLICY = "Base";
			_handler.Settings.LOG_FILE_DIRECTORY = _log.Settings.LOG_EVENT_FILE_DIRECTORY;
			if (_handler.Settings.ENTRY_ASSEMBLY == null)
				_handler.Settings.ENTRY_ASSEMBLY = ass;
		}
	}
}
