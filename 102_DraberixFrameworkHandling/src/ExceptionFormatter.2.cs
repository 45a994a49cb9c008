using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Draberix.Framework.Core;

namespace Draberix.Framework.Handling
{
    /// <summary>
    /// Class to centralize exception formating process.
    /// </summary>
    public static class ExceptionFormatter
    {
         /// <summary>
        /// Format the exception and its details into a variable.
        /// </summary>
        /// <param name="exception">Exception to be formated.</param>
        /// <returns>String with the formated exception.</returns>
        public static string FormatException(_Exception exception)
        {
            // Each section is added only when its value is present. An exception with no source,
            // message, target site or stack trace gives an empty string.
            string returnValue = "";
            var str = new StringBuilder();
            if (!string.IsNullOrEmpty(exception.Source))
                str.Append("Source: ").Append(exception.Source.AsString()).Append(Environment.NewLine);

            if (!string.IsNullOrEmpty(exception.Message))
                str.Append("Message: ").Append(exception.Message.AsString()).Append(Environment.NewLine);

            // TargetSite is null for an exception that was created but never thrown, so this check
            // guards the Name access.
            if (exception.TargetSite != null)
                str.Append("TargetSite: ").Append(exception.TargetSite.Name).Append(Environment.NewLine);

            if (!string.IsNullOrEmpty(exception.StackTrace))
                str.Append("StackTrace: ").Append(exception.StackTrace).Append(Environment.NewLine);

            returnValue = str.ToString();

            return returnValue;
        }
	}
}
