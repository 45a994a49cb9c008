/*
 * Holds one process-wide SecuritySetting. The static constructor fills it before first use, and
 * the public setter replaces it for every later reader without locking.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Security.Properties;

namespace Draberix.Framework.Security
{
    public class Globals
    {
        private static SecuritySetting settings;
        public static SecuritySetting Settings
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

        static Globals()
        {
            settings = null;
            settings = new SecuritySetting();
        }
    }
}
