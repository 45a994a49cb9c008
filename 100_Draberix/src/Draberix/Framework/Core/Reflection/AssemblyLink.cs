/*
 * Serializable container pairing a list of AssemblyData with a list of XML documents. Both lists
 * start empty, so callers can add without null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Draberix.Framework.Core.Reflection
{
    /// <summary>
    /// Represents a link of assemblies with documentation
    /// </summary>
    [Serializable]
    public class AssemblyLink
    {
        public List<AssemblyData> Assemblies {get;set;}
        public List<XmlDocument> XmlAssemblyComments { get; set; }

        public AssemblyLink()
        {
            Assemblies = new List<AssemblyData>();
            XmlAssemblyComments = new List<XmlDocument>();
        }
    }
}
