using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Draberix.Framework.Core
{
    /// <summary>
    /// Order sets the underlying values 0 and 1. Xml and HUMAN_READABLE are the names XmlFileHelper and
    /// IOSetting use for the XML (Soap) format.
    /// </summary>
    public enum SerializeFormat { Binary, Soap, Xml = Soap, HUMAN_READABLE = Soap }
}
