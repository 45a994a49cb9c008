// Stand-in for Microsoft.Web.Administration (IIS ServerManager). There is no IIS on this machine:
// the server has no sites, so there are no applications to remove and nothing to commit.
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public class Application
    {
        public string Path { get; set; }
    }

    public class ApplicationCollection : List<Application>
    {
        public Application this[string path]
        {
            get { return Find(a => string.Equals(a.Path, path, System.StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class Site
    {
        public Site()
        {
            Applications = new ApplicationCollection();
        }

        public string Name { get; set; }
        public ApplicationCollection Applications { get; private set; }
    }

    public class ServerManager
    {
        public ServerManager()
        {
            Sites = new List<Site>();
        }

        public List<Site> Sites { get; private set; }

        public void CommitChanges()
        {
        }
    }
}
