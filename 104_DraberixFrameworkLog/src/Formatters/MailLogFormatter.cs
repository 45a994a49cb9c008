using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Draberix.Framework;
using Draberix.Framework.Core;
using Draberix.Framework.Core.Reflection;

namespace Draberix.Framework.Log.Formatters
{
    /// <summary>
    /// Builds the HTML mail body for an entry: one table row per property, with its Description and
    /// its InitialValue, sorted by Description.
    /// </summary>
    class MailLogFormatter : LogFormatter
    {
        /// <summary>
        /// Retorna entrada de log formatada, para envio de e-mail.
        /// </summary>
        /// <param name="logEntry">Entrada de log, que será formatada.</param>
        /// <returns>Retorna conteúdo formatado de log, para envio por email.</returns>
        public string GetFormattedLogEntry(AssemblyLogEntry logEntry)
        {
            string strRetorno = string.Empty;

            try
            {
                string mailSubject = string.Empty;
                // The date text goes through ToNumericString and is appended straight after
                // EntryName with no separator. The result is used only as the HTML title.
                string stringDate = logEntry.Date.ToShortDateTimeString().ToNumericString();

                mailSubject = logEntry.EntryName + stringDate;

                Collection<DraberixPropertyAttribute> entryPropCollection = Globals.GetPropertyCollection(logEntry);
                // Rows are ordered by Description rather than in the order GetPropertyCollection
                // returns them. This makes two mails for the same entry type list their fields
                // identically.
                entryPropCollection = new Collection<DraberixPropertyAttribute>(entryPropCollection.OrderBy(tp => tp.Description).ToList());
               
                StringBuilder stbText = new StringBuilder();

                // Formantação do email, para HTML
                stbText.Append("<html>");
                stbText.Append("<head>");
                stbText.Append("<style type=\"text/css\">");
                stbText.Append("body{font-family:Arial, Helvetica, sans-serif; font-size:small;}");
                stbText.Append("table{ border-width:0px; }");
                stbText.Append("td{border-color:black; border-width:1px; border-style:solid; padding:3px 8px 3px 8px;}");
                stbText.Append("</style>");
                stbText.Append("</head>");

                // Título do "navegador"
                stbText.Append("<title>");
                stbText.Append(mailSubject);
                stbText.Append("</title>");

                stbText.Append("<body>");
                stbText.Append("<table>");

                for (int p = 0; p < entryPropCollection.Count(); p++)
                {
                    stbText.Append("<tr>"); // nova linha
                    stbText.Append("<td>"); // nome do campo
                    stbText.Append(entryPropCollection[p].Description);
                    stbText.Append("</td>");

                    stbText.Append("<td>"); // valor do campo
                    // Values are written as ConvertType.ToString returns them, HTML-encoded so
                    // any markup inside a value is shown as text.
                    stbText.Append(System.Net.WebUtility.HtmlEncode(ConvertType.ToString(entryPropCollection[p].InitialValue)));
                    stbText.Append("</td></tr>");
                }

                stbText.Append("</table>");
                stbText.Append("</body>");
                stbText.Append("</html>");
                strRetorno = stbText.ToString();
            }
            catch
            {
                throw;
            }
            return strRetorno;
        }
    }
}
