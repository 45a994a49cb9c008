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

            // The leading ? is skipped. A parameter without = throws, and a repeated key throws in
            // ToDictionary. Values are not URL-decoded.
            return string.IsNullOrEmpty(self.Query) ? new Dictionary<string, string>() : self.Query.Substring(1)
                .Split('&')
                .ToDictionary(p => p.Split('=')[0], p => p.Split('=')[1]);
        }
    }
}
