using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Draberix.Framework.Core
{
    /// <summary>
    /// Order sets the underlying values 0 and 1.
    /// </summary>
    public enum SerializeFormat { Binary, Soap }
}
