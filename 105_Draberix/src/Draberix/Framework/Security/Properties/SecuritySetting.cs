/*
 * Satisfies ISetting without storing anything: both Try methods always report success, and Load
 * and Save do nothing.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Security.Properties
{
    [DraberixTestAssemblySetting]
    public class SecuritySetting : ISetting
    {
        public bool TryLoad()
        {
            return true;
        }

        public void Load()
        {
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
