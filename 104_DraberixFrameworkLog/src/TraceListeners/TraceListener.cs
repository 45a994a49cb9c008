using Draberix.Framework;
using Draberix.Framework.IO;
using System;
using Draberix.Framework.Core;
using Draberix.Framework.Log.Formatters;
using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Net;
using System.Net.Mail;

namespace Draberix.Framework.Log.TraceListeners
{
    /// <summary>
    /// Base class for all listeners. It holds the settings and the last accepted entry, which is
    /// used to drop immediate repeats.
    /// </summary>
    public class TraceListener
    {
        /// <summary>
        /// Última entrada de log.
        /// </summary>
        private AssemblyLogEntry _lastLogEntry;

        /// <summary>
        /// Data/hora da última entrada do log.
        /// </summary>
        private DateTime? _lastLogDateTime;

        /// <summary>
        /// Última entrada de log.
        /// </summary>
        public AssemblyLogEntry LastLogEntry
        {
            get { return _lastLogEntry; }
            set { _lastLogEntry = value; }
        }

        /// <summary>
        /// Data/hora da última entrada do log.
        /// </summary>
        public DateTime? LastLogDateTime
        {
            get { return _lastLogDateTime; }
            set { _lastLogDateTime = value; }
        }

        /// <summary>
        /// Configurações disponíveis, através do web.config.
        /// </summary>
        protected Draberix.Framework.Log.Properties.LoggingSetting _settings = null;

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="settings">Configurações para utilização.</param>
        public TraceListener(Draberix.Framework.Log.Properties.LoggingSetting settings)
        {
            _settings = settings;
            LastLogEntry = null;
            LastLogDateTime = null;
        }

        /// <summary>
        /// Efetua filtro dos parâmetros de configurações para ignorar logs 
        /// seguidos de repetições.
        /// </summary>
        protected AssemblyLogEntry GetNewestLogEntry(AssemblyLogEntry log)
        {
            // A null log returns null and leaves the state untouched. Otherwise the method returns
            // null when log equals LastLogEntry and that entry was accepted within the timeout. In
            // every other case it records log as the last entry and returns it.
            if (log != null)
            {
                if (this.LastLogDateTime != null)
                {
                    // obtém minuto inicial, de acordo com as regras de configuração para partir
                    DateTime minuteOn = DateTime.Now;
                    // TIMEOUT_ON_WRITE_LAST_EQUAL is read as milliseconds, e.g. 5000 means a
                    // repeat within 5 seconds is dropped.
                    DateTime dateTimeOn = minuteOn.Subtract(new TimeSpan(0, 0, 0, 0, _settings.TIMEOUT_ON_WRITE_LAST_EQUAL));

                    // A dropped repeat does not refresh LastLogDateTime, so the window counts from
                    // the last written copy. A steady stream of equal entries is therefore written
                    // about once per window.
                    if (log.EqualTo(LastLogEntry) && LastLogDateTime >= dateTimeOn)
                    {
                        // mesmo tópico, dentro do limite de tempo.
                        return null;
                    }
                }

                // grava o valor atual para utilização futura
                LastLogEntry = log;
                LastLogDateTime = DateTime.Now;
            }

            return log;
        }

        /// <summary>
        /// Retorna o nome do log formatado.
        /// </summary>
        protected string GetLogName(AssemblyLogEntry log)
        {
            // Both date strings follow the current culture before ToNumericString runs. The time
            // has only minute precision, so entries in the same minute produce the same name.
            string stringDate = log.Date.ToShortDateString().ToNumericString();
            string stringTime = log.Date.ToShortTimeString().ToNumericString();

            // "nome" do evento será o prefixo dos arquivos de log
            string strFileName = "log." + log.EntryName + ".";
            // Only the "log.<EntryName>." prefix is lowercased, e.g. EntryName "Erro" gives
            // "log.erro." followed by the date digits.
            strFileName = strFileName.ToLower();

            if (_settings.CREATE_LOG_BY_DATE)
                strFileName += stringDate;

            // para gerar um log independente, para cada entrada
            else
            {
                string name = stringDate + stringTime;
                strFileName += name;
            }

            return strFileName;
        }
    }
}
