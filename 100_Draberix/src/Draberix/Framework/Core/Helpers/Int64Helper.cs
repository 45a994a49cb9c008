/*
 * BubbleSort sorts in place via GenericHelper. IsWithin, tagged DraberixTestMethod, checks an
 * inclusive range: IsWithin(0, 0, 10) is true and IsWithin(11, 0, 10) false. Minimum above maximum
 * throws ArgumentException.
 */
using System;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core.Helpers
{
    //http://msdn.microsoft.com/en-us/library/ms186125.aspx
    //http://stackoverflow.com/questions/1202960/why-doesnt-linq-to-sql-define-unsigned-integer-fields
    public class Int64Helper
    {
        public static long[] BubbleSort(long[] source)
        {
            return GenericHelper.BubbleSort<long>(source);
        }

        [DraberixTestMethod]
        public static Boolean IsWithin(Int64 self, Int64 minimum, Int64 maximum)
        {
            if (minimum > maximum)
                throw new ArgumentException("minimum must be of less value than maximum.");

            return ((self >= minimum) && (self <= maximum));
        }
    }
}
