/*
 * BubbleSort sorts in place via GenericHelper. IsWithin checks an inclusive range and throws
 * ArgumentException only when minimum exceeds maximum, so equal bounds are allowed.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    public class Int16Helper
    {
        public static short[] BubbleSort(short[] source)
        {
            return GenericHelper.BubbleSort<short>(source);
        }

        public static Boolean IsWithin(Int16 self, Int16 minimum, Int16 maximum)
        {
            if (minimum > maximum)
                throw new ArgumentException("minimum must be of less value than maximum.");

            return ((self >= minimum) && (self <= maximum));
        }
    }
}
