using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Windows.Management.Properties
{
    [DraberixTestAssemblySetting]
    public class ManagementSetting : ISetting
    {
        public ManagementSetting()
        {
            Load();
        }

        public bool TryLoad()
        {
            Load();
            return true;
        }

        /// <summary>
        /// Keys are opened writable, as WindowsRegistry writes values through the key it opens.
        /// </summary>
        public void Load()
        {
            REGISTRY_ENABLED_KEY_WRITE_ACCESS = true;
        }

        public bool TrySave()
        {
            return true;
        }

        public void Save()
        {
        }

        [DraberixTestProperty]
        public bool REGISTRY_ENABLED_KEY_WRITE_ACCESS { get; set; }
    }
}
