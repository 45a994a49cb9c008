// Stand-in for ADOX (Microsoft ADO Ext. Catalog, a COM library). Create hands the work to the
// registered ADOX.Catalog COM class where Windows has one; elsewhere there is no Jet/ACE engine
// to create the database file and it fails.
using System;

namespace ADOX
{
    public class Catalog
    {
        public object Create(string activeConnection)
        {
            Type comType = Type.GetTypeFromProgID("ADOX.Catalog");
            if (comType == null)
                throw new PlatformNotSupportedException("ADOX.Catalog (Jet/ACE) is not registered on this machine.");
            object catalog = Activator.CreateInstance(comType);
            return comType.InvokeMember("Create", System.Reflection.BindingFlags.InvokeMethod, null, catalog, new object[] { activeConnection });
        }
    }
}
