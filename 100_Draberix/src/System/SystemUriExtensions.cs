using Draberix.Framework.Core.Helpers;
using System.Collections.Generic;

namespace System
{
    /// <summary>
    /// Extension class for the Uri class that adds many
    /// more methods to it and leaves it ready to use in any
    /// type of application.
    /// </summary>
    public static class SystemUriExtensions
    {
        /// <summary>
        /// Gets the list of parameters that built the URL.
        /// </summary>
        /// <param name="self">Object to apply the extension to.</param>
        public static Dictionary<string, string> GetParameters( this Uri self )
        {
            // Parameter names and values are returned as strings keyed by name. Duplicate handling
            // is up to UriHelper.
            return UriHelper.GetParameters( self );
        }
    }
}
