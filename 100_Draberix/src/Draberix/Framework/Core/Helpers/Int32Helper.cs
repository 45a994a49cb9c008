/*
 * BubbleSort sorts in place via GenericHelper. IsWithin tests an inclusive range, so IsWithin(5,
 * 1, 5) is true, and it throws when minimum exceeds maximum.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    public class Int32Helper
    {
        public static int[] BubbleSort(int[] source)
        {
            return GenericHelper.BubbleSort<int>(source);
        }

        public static Boolean IsWithin(Int32 self, Int32 minimum, Int32 maximum)
        {
            if (minimum > maximum)
                throw new ArgumentException("minimum must be of less value than maximum.");

            return ((self >= minimum) && (self <= maximum));
        }
    }
}
