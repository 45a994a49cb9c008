using Draberix.Solus.Entity.ADO;
using Draberix.Solus.Entity.Interfaces;

namespace Draberix.Solus.Entity.Contexts
{
    /// <summary>
    /// Context class for the database: DBPDV
    /// </summary>
    internal sealed class DBPDVContext
    {
    }
    
    
    /// <summary>
    /// Entity objects class for the database: DBPDV
    /// </summary>
    internal sealed class DBPDVEntityObjects
    {
    }
}
