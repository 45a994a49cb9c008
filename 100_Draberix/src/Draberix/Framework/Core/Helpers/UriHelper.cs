using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Framework.Core.Helpers
{
    //http://stackoverflow.com/questions/11006400/get-parameter-value-of-a-url-c-sharp
    public static class UriHelper
    {
        public static Dictionary<string, string> GetParameters(Uri self)
        {
            if (self.IsNull())
                throw new ArgumentException("Uri can't be null.");

            // The leading ? is skipped. A parameter without = gets an empty value, and for a repeated key
            // the first value is kept. Values are not URL-decoded.
            return string.IsNullOrEmpty(self.Query) ? new Dictionary<string, string>() : self.Query.Substring(1)
                .Split('&')
                .Select(p => p.Split(new[] { '=' }, 2))
                .GroupBy(p => p[0])
                .ToDictionary(g => g.Key, g => g.First().Length > 1 ? g.First()[1] : string.Empty);
        }
    }
}
