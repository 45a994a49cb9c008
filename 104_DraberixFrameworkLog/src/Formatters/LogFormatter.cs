/*
 * Holds no state and its constructor does nothing.
 */
using Draberix.Framework.Log;

namespace Draberix.Framework.Log.Formatters
{
    public class LogFormatter
    {
        public LogFormatter()
        { }
    }
}
