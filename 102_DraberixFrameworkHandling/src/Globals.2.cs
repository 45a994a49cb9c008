using System;
using Draberix.Framework.Core;
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Class that holds all Draberix Handling global values.
    /// </summary>
    public static class Globals
    {
        private static ExceptionSetting settings;
        
        /// <summary>
        /// Gets or sets Exception settings.
        /// </summary>
        public static ExceptionSetting Settings
        {
            get
            {
                return settings;
            }
            set
            {
                settings = value;
            }
        }

        /// <summary>
        /// Static constructor.
        /// </summary>
        static Globals()
        {
            //Load an instance of ExceptionSetting with its properties
            settings = null;
            // Built once per application domain, on first access to Globals. Handlers and
            // ExceptionHandler copy from this instance when they are created.
            settings = new ExceptionSetting();
        }
    }
}
