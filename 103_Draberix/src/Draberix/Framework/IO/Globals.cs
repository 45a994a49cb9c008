using Draberix.Framework.IO.Properties;

namespace Draberix.Framework.IO
{
    /// <summary>
    /// Shared IO settings, read by XmlFileHelper, FileHelper and the parts that copy them.
    /// </summary>
    public class Globals
    {
        private static IOSetting settings;
        public static IOSetting Settings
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
            settings = new IOSetting();
        }
    }
}
