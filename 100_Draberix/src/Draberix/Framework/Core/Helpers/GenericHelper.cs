/*
 * Sorts an array in place and returns the same instance.
 */
using System;

namespace Draberix.Framework.Core.Helpers
{
    public class GenericHelper
    {
        public static T[] BubbleSort<T>(T[] source) where T : IComparable
        {
            // Each pass finds the smallest remaining element and swaps it into slot i: [3,1,2]
            // becomes [1,3,2], then [1,2,3]. Empty arrays skip the loop.
            for (int i = 0; i < (source.Length - 1); i++)
            {
                int lowestIndex = i;

                for (int j = (i + 1); j < source.Length; j++)
                {
                    if (source[j].CompareTo(source[lowestIndex]) < 0)
                    {
                        lowestIndex = j;
                    }
                }

                T temp = source[lowestIndex];
                source[lowestIndex] = source[i];
                source[i] = temp; ;
            }

            return source;
        }
    }
}
