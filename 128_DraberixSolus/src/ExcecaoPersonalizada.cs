/*
 * Defines a custom exception type that adds only a parameterless constructor.
 */
using System;

namespace Draberix.Solus
{
    public class ExcecaoPersonalizada: Exception
    {
        /// <summary>
        /// Passes no message, so Message uses the base Exception default.
        /// </summary>
        public ExcecaoPersonalizada()
        {

        }
    }
}
