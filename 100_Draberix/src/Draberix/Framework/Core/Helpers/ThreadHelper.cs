/*
 * Blocks the calling thread for a whole number of seconds.
 */
using System.Threading;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    /// <summary>
    /// ThreadHelper Class
    /// </summary>
    public static class ThreadHelper
    {
        /// <summary>
        /// Sleeping
        /// </summary>
        [DraberixTestMethod]
        public static void Sleeping(int seconds)
        {
            // Seconds become milliseconds, so 3 gives 3000.
            Thread.Sleep(seconds * 1000);
        }
    }
}
