using System;
using System.Collections.Generic;
using Draberix.Framework;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using Draberix.Framework.Core.Reflection;

namespace Draberix.Framework.Log.Formatters
{
    /// <summary>
    /// Reuses the text formatter without table alignment and with blank lines between groups, then
    /// joins the lines with Environment.NewLine. HeaderFooterChar stays null, so there is no
    /// header. The two trailing blank lines end up as trailing newlines.
    /// </summary>
    public class WindowsLogFormatter : LogFormatter
    {
        /// <summary>
        /// Retorna entrada de log formatada, para gravação no eventAppLog do windows.
        /// </summary>
        /// <param name="logEntry">Entrada de log, que será formatada.</param>
        /// <returns>Retorna conteúdo formatado de log, para envio para gravação no eventAppLog do windows.</returns>
        public string GetFormattedLogEntry(AssemblyLogEntry logEntry)
        {
            string strRetorno = string.Empty;

            try
            {
                TextFileLogFormatter formatter = new TextFileLogFormatter();
                formatter.SkipGroupWithNewLine = true;
                List<string> listTextFile = formatter.CreateTextFileContent(logEntry, false);

                strRetorno = listTextFile.Join(Environment.NewLine);
            }
            catch
            {
                throw;
            }

            return strRetorno;
        }
    }
}
