using Draberix.Framework.Windows.Management.Properties;

namespace Draberix.Framework.Windows.Management
{
    public class Globals
    {
        private static ManagementSetting settings;
        public static ManagementSetting Settings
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
            settings = new ManagementSetting();
        }
    }
}
