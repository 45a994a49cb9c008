using System;
using System.Runtime.InteropServices;

namespace Draberix.Framework.Core.Reflection
{
    /// <summary>
    /// Specifies the website for an assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    [ComVisible(true)]
    public sealed class AssemblyWebsiteAttribute : Attribute
    {
        /// <summary>
        /// Read by AssemblyData.Website. A null passed in is returned unchanged.
        /// </summary>
        private String _website;
        /// <summary>
        /// Initializes a new instance of the AssemblyWebsiteAttribute class with the specified website name.
        /// </summary>
        /// <param name="website">Website of assembly.</param>
        public AssemblyWebsiteAttribute(String website)
        {
            _website = website;
        }

        /// <summary>
        /// Gets the website information.
        /// </summary>
        public String Website
        {
            get { return _website; }
        }
    }
}
