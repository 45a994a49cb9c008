/*
 * Builds a multi-line text report of an exception seen through the COM-visible _Exception
 * interface, with one labelled line each for Source, Message, the TargetSite method name and
 * StackTrace. Each part is skipped when it is null or empty, so an exception with none of them
 * yields an empty string.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Draberix.Framework.Handling
{
    public static class ExceptionFormatter
    {
        public static string FormatException(_Exception exception)
        {
            string formatedException = "";
            StringBuilder strMessage = new StringBuilder();

            if (!string.IsNullOrEmpty(exception.Source))
                strMessage.Append("Source: ").Append(exception.Source.AsString()).Append(Environment.NewLine);

            if (!string.IsNullOrEmpty(exception.Message))
                strMessage.Append("Message: ").Append(exception.Message.AsString()).Append(Environment.NewLine);

            if (exception.TargetSite != null)
                strMessage.Append("TargetSite: ").Append(exception.TargetSite.Name).Append(Environment.NewLine);

            if (!string.IsNullOrEmpty(exception.StackTrace))
                strMessage.Append("StackTrace: ").Append(exception.StackTrace).Append(Environment.NewLine);

            formatedException = strMessage.ToString();

            return formatedException;
        }
    }
}
