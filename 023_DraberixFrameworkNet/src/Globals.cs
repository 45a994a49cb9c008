/*
 * Exposes one process-wide NetSetting instance, created in the static constructor and replaceable
 * through Settings.
 */
using Draberix.Framework.Net.Properties;

namespace Draberix.Framework.Net
{
    public static class Globals
    {
        private static NetSetting settings = null;

        public static NetSetting Settings { get { return settings; } set { settings = value; } }

        static Globals()
        {
            settings = null;
            settings = new NetSetting();
        }
    }
}
