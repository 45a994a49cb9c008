/*
 * Holds the logging switches: one flag per severity saying whether such entries are written, one
 * flag per sink (database, text file, XML file, Windows log), a log directory, a date-grouping
 * flag and a timeout. The constructor fills them through TryLoad, so a failure in Load does not
 * escape construction; if Load stops part way, the properties it reached keep their new values and
 * the rest keep the field defaults of false, null and 0.
 */
using System;
using Draberix.Framework.Core;
using System.Reflection;
using Draberix.Framework.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Log.Properties
{
    [DraberixTestAssemblySetting()]
    public class LoggingSetting : ISetting
    {
        /// <summary>
        /// The properties do no validation; any value, including a negative timeout or a null
        /// directory, is stored as given.
        /// </summary>
        bool _CREATE_LOG_BY_DATE;
        [DraberixTestProperty(Description = "")]
        public bool CREATE_LOG_BY_DATE
        {
            get { return _CREATE_LOG_BY_DATE; }
            set { _CREATE_LOG_BY_DATE = value; }
        }

        bool _WRITE_LOG_ON_ERROR_ENTRY;
        [DraberixTestProperty(Description = "")]
        public bool WRITE_LOG_ON_ERROR_ENTRY
        {
            get { return _WRITE_LOG_ON_ERROR_ENTRY; }
            set { _WRITE_LOG_ON_ERROR_ENTRY = value; }
        }

        bool _WRITE_LOG_ON_INFO_ENTRY;
        [DraberixTestProperty(Description = "")]
        public bool WRITE_LOG_ON_INFO_ENTRY
        {
            get { return _WRITE_LOG_ON_INFO_ENTRY; }
            set { _WRITE_LOG_ON_INFO_ENTRY = value; }
        }

        bool _WRITE_LOG_ON_WARNING_ENTRY;
        [DraberixTestProperty(Description = "")]
        public bool WRITE_LOG_ON_WARNING_ENTRY
        {
            get { return _WRITE_LOG_ON_WARNING_ENTRY; }
            set { _WRITE_LOG_ON_WARNING_ENTRY = value; }
        }

        bool _WRITE_LOG_ON_SUCCESS_ENTRY;
        [DraberixTestProperty(Description = "")]
        public bool WRITE_LOG_ON_SUCCESS_ENTRY
        {
            get { return _WRITE_LOG_ON_SUCCESS_ENTRY; }
            set { _WRITE_LOG_ON_SUCCESS_ENTRY = value; }
        }

        bool _WRITE_LOG_ON_FAILURE_ENTRY;
        [DraberixTestProperty(Description = "")]
        public bool WRITE_LOG_ON_FAILURE_ENTRY
        {
            get { return _WRITE_LOG_ON_FAILURE_ENTRY; }
            set { _WRITE_LOG_ON_FAILURE_ENTRY = value; }
        }

        bool _USE_DATABASE_TRACE;
        [DraberixTestProperty(Description = "")]
        public bool USE_DATABASE_TRACE
        {
            get { return _USE_DATABASE_TRACE; }
            set { _USE_DATABASE_TRACE = value; }
        }

        bool _USE_TEXT_FILE_TRACE;
        [DraberixTestProperty(Description = "")]
        public bool USE_TEXT_FILE_TRACE
        {
            get { return _USE_TEXT_FILE_TRACE; }
            set { _USE_TEXT_FILE_TRACE = value; }
        }

        bool _USE_XML_FILE_TRACE;
        [DraberixTestProperty(Description = "")]
        public bool USE_XML_FILE_TRACE
        {
            get { return _USE_XML_FILE_TRACE; }
            set { _USE_XML_FILE_TRACE = value; }
        }

        bool _USE_WIN_LOG_TRACE;
        [DraberixTestProperty(Description = "")]
        public bool USE_WIN_LOG_TRACE
        {
            get { return _USE_WIN_LOG_TRACE; }
            set { _USE_WIN_LOG_TRACE = value; }
        }

        String _LOG_EVENT_FILE_DIRECTORY;
        [DraberixTestProperty(Description = "")]
        public string LOG_EVENT_FILE_DIRECTORY
        {
            get { return _LOG_EVENT_FILE_DIRECTORY; }
            set { _LOG_EVENT_FILE_DIRECTORY = value; }
        }

        /// <summary>
        /// Load sets 200, so 0 remains only when Load fails before its last step.
        /// </summary>
        int _TIMEOUT_ON_WRITE_LAST_EQUAL = 0;
        [DraberixTestProperty(Description = "")]
        public int TIMEOUT_ON_WRITE_LAST_EQUAL
        {
            get { return _TIMEOUT_ON_WRITE_LAST_EQUAL; }
            set { _TIMEOUT_ON_WRITE_LAST_EQUAL = value; }
        }

        public LoggingSetting()
        {
            this.TryLoad();
        }

        /// <summary>
        /// Any exception from Load is swallowed and reported only as false.
        /// </summary>
        public bool TryLoad()
        {
            try
            {
                this.Load();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Every severity is written but every sink is off, so a writer on unchanged defaults
        /// called through Write(entry) passes the filter yet asks the trace source for no sink.
        /// </summary>
        public void Load()
        {
            //LOG EVENT PROPERTIES
            this.CREATE_LOG_BY_DATE = true;
            this.WRITE_LOG_ON_ERROR_ENTRY = true;
            this.WRITE_LOG_ON_INFO_ENTRY = true;
            this.WRITE_LOG_ON_WARNING_ENTRY = true;
            this.WRITE_LOG_ON_SUCCESS_ENTRY = true;
            this.WRITE_LOG_ON_FAILURE_ENTRY = true;
            this.USE_DATABASE_TRACE = false;
            this.USE_TEXT_FILE_TRACE = false;
            this.USE_XML_FILE_TRACE = false;
            this.USE_WIN_LOG_TRACE = false;

            // The directory comes from the path of the assembly holding this code, through its
            // manifest module's fully qualified name, not from the process's current directory.
            Assembly execAssembly = Assembly.GetExecutingAssembly();
            String assemblyDirectory = null;

            if (String.IsNullOrEmpty(assemblyDirectory))
            {
                assemblyDirectory = DirectoryHelper.GetDirectoryPath(execAssembly.ManifestModule.FullyQualifiedName);
            }

            // The suffix is appended with no separator added, so a directory value such as C:\App\
            // yields C:\App\Logs\.
            this.LOG_EVENT_FILE_DIRECTORY = assemblyDirectory + @"Logs\";

            this.TIMEOUT_ON_WRITE_LAST_EQUAL = 200;
        }
        public bool TrySave()
        {
            return true;
        }
        public void Save()
        {
        }
    }
}
