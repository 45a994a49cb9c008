using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Handling;
using PDV.BL;
using System;
using System.Diagnostics;

namespace Draberix.Solus.SRV.Host
{
    /// <summary>
    /// Central place for the shared error handler and log used by the host controls. Both must be
    /// set up through DefinirTrataErro and DefinirLog before they do anything.
    /// </summary>
    class Global
    {
        #region Métodos e Funções para ajustes diversos
        /// <summary>
        /// Handler para janelas de erro.
        /// </summary>
        public static WindowExceptionHandler tratadorJanela { get; set; }

        /// <summary>
        /// Este handler é a base para todos os handles criados na aplicação. Ele que faz a configuração base de saída do erro.
        /// </summary>
        private static ExceptionHandler tratador { get; set; }

        public static LogWriter Log { get; set; }
        /// <summary>
        /// Trata o erro utilizando a classe de tratamento de erro na forma de janela. Todo uso de erro em janelas deve utilizar esta função.
        /// </summary>
        /// <param name="excecao"></param>
        public static void TratarErroW(Exception excecao)
        {
            // Before DefinirTrataErro has run, the handler is null and the error is dropped
            // without any output.
            if (tratadorJanela != null)
                tratadorJanela.Handle(excecao);
        }

        /// <summary>
        /// Trata o erro de acordo com o tipo de ação do erro setado no objeto tratador.
        /// </summary>
        /// <param name="excecao"></param>
        public static void TratarErro(Exception excecao)
        {
            // Same null rule as TratarErroW: errors raised before setup are lost.
            if (tratador != null)
                tratador.Handle(excecao);
        }

        /// <summary>
        /// Função padrão para definição do tratador de erro na aplicação.
        /// </summary>
        public static void DefinirTrataErro()
        {
            // If building the handler throws, nothing is assigned, so both handlers keep their
            // previous values, which are null on first use.
            try
            {
                // Both properties get the same WindowExceptionHandler instance, so TratarErro and
                // TratarErroW produce the same output. bsPdv receives it too, so its errors go to
                // the same place.
                tratador = tratadorJanela = DefineTrataErro();                
                bsPdv.TrataErro = tratador;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Função de criação do tratador de erro.
        /// </summary>
        /// <returns></returns>
        private static Draberix.Framework.Windows.Handling.WindowExceptionHandler DefineTrataErro()
        {
            var tratador = new Draberix.Framework.Windows.Handling.WindowExceptionHandler();
            var output = new Draberix.Framework.Handling.HandlerOutput();
            output.WriteInTextFile = true;
            // The text file is always written. The error window is only shown when no debugger is
            // attached.
            if (!Debugger.IsAttached)
            {
                output.WriteInWindows = true;
            }
            tratador.AddDraberixHandlerPolicies(output);
            tratador.Settings.POLICY = "Base";

            return tratador;
        }

        private static LogWriter DefineLog()
        {
            var log = new Draberix.Framework.Log.LogWriter();
            log.Settings.CREATE_LOG_BY_DATE = true;
            // The pieces are joined without a separator, so "Logs\" ends up inside the directory
            // only if the returned path ends with one.
            log.Settings.LOG_EVENT_FILE_DIRECTORY = DirectoryHelper.GetCurrentDirectoryPath() + @"Logs\";
            log.Settings.USE_DATABASE_TRACE = false;
            log.Settings.USE_TEXT_FILE_TRACE = true;
            // Only set when a debugger is attached; otherwise the library's own setting for
            // Windows log tracing applies.
            if (Debugger.IsAttached)
                log.Settings.USE_WIN_LOG_TRACE = false;
            log.Settings.USE_XML_FILE_TRACE = false;
            log.Settings.WRITE_LOG_ON_ERROR_ENTRY = true;
            log.Settings.WRITE_LOG_ON_FAILURE_ENTRY = true;
            log.Settings.WRITE_LOG_ON_INFO_ENTRY = true;
            log.Settings.WRITE_LOG_ON_SUCCESS_ENTRY = true;
            log.Settings.WRITE_LOG_ON_WARNING_ENTRY = true;
            return log;
        }

        /// <summary>
        /// Função padrão para definição do log na aplicação.
        /// </summary>
        public static void DefinirLog()
        {
            Log = DefineLog();
        }

        /// <summary>
        /// Registra um aviso que ira para o log dos xmls.
        /// </summary>
        /// <param name="msg"></param>
        public static void GravaLogAviso(string msg)
        {
            Global.GravaLog(TraceLogEventType.Warning, msg);
        }

        /// <summary>
        /// Registra uma informação que ira para o log dos xmls.
        /// </summary>
        /// <param name="msg"></param>
        public static void GravaLogInfo(string msg)
        {
            Global.GravaLog(TraceLogEventType.Information, msg);
        }

        /// <summary>
        /// Função que grava o log com a mensagem passada e insere um valor no log dos xmls.
        /// </summary>
        /// <param name="severity">Severidade do log</param>
        /// <param name="msg">Mensagem a ser registrada</param>
        private static void GravaLog(TraceLogEventType severity, string msg)
        {
            var logEntry = new AssemblyLogEntry();
            logEntry.Category = "Serviço DRABERIX Solus";
            logEntry.Date = DateTime.Now;
            logEntry.Message = msg;

            // Log stays null until DefinirLog runs, so calling this earlier throws
            // NullReferenceException.
            Log.Write(logEntry);
        }

        #endregion
    }
}
