namespace Draberix.Framework.Core
{
using Draberix.Framework.Core.Properties;

    /// <summary>
    /// This class contains global things to be shared between all classes
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Generics settings to use with the system
        /// </summary>
        private static CoreSetting settings;

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public static CoreSetting Settings { 
        
            // Never null unless a caller assigns null, because the static constructor always
            // creates one.
            get
            {
                return settings;
            }

            // Replacing the instance affects every class that reads Globals.Settings from then on.
            set
            {
                settings = value;
            }
        }
static Globals()
        {
            settings = null;
            // Runs once per application domain, before the first use of Globals.
            settings = new CoreSetting();
        }
    }
}
