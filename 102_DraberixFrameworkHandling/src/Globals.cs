/*
 * Holds the process-wide ExceptionSetting, created with Load defaults by the static constructor.
 * The handler and ExceptionHandler constructors call CopyInstance on it, so setting it to null
 * makes them throw.
 */
using Draberix.Framework.Handling.Properties;

namespace Draberix.Framework.Handling
{
    public static class Globals
    {
        static ExceptionSetting settings = null;

        /// <summary>
        /// Contains functionalities for connection setting by configuration file.
        /// </summary>
        public static ExceptionSetting Settings
        {
            get { return Globals.settings; }
            set { Globals.settings = value; }
        }

        static Globals()
        {
            settings = null;
            settings = new ExceptionSetting();
        }

    }
}
