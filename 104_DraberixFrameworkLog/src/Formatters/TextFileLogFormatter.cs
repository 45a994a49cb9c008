using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Core;
using Draberix.Framework;
using Draberix.Framework.Core.Reflection;
using System.Collections.ObjectModel;

namespace Draberix.Framework.Log.Formatters
{
    /// <summary>
    /// Classe responsável por formatar a entrada do log, para um arquivo texto.
    /// Herda a classe 'LogFormatter' que foi construida a fim de encapsular os metodos 
    /// em comum, dos outros 'formatadores' de logs.
    /// </summary>
    public class TextFileLogFormatter : LogFormatter
    {
        #region Properties
        /// <summary>
        /// Marcado para fazer a separação entre itens no cabeçalho e rodapé, do log
        /// </summary>
        private string headerFooterChar;

        /// <summary>
        /// Quando 'true', indica que o log formatado deverá usar uma nova linha(em branco), ao alternar 
        /// para novo grupo de descrição
        /// </summary>
        private bool skipGroupWithNewLine;

        /// <summary>
        /// Marcado para fazer a separação entre itens no cabeçalho e rodapé, do log
        /// </summary>
        public string HeaderFooterChar
        {
            get { return headerFooterChar; }
            set { headerFooterChar = value; }
        }

        /// <summary>
        /// Quando 'true', indica que o log formatado deverá usar uma nova linha(em branco), ao alternar 
        /// para novo grupo de descrição
        /// </summary>
        public bool SkipGroupWithNewLine
        {
            get { return skipGroupWithNewLine; }
            set { skipGroupWithNewLine = value; }
        }
        #endregion

        /// <summary>
        /// Construtor Default
        /// </summary>
        public TextFileLogFormatter()
        {
        }

        /// <summary>
        /// Cria o conteúdo de uma arquivo texto, tendo por base a entrada de log informada.
        /// </summary>
        /// <param name="logEntry">Entrada de log, que será formatada.</param>
        /// <param name="useTableFormat">Quando 'true', alinha os valores em forma de tabela.</param>
        /// <returns></returns>
        public List<string> CreateTextFileContent(AssemblyLogEntry logEntry, bool useTableFormat)
        {
            // Returns one string per output line. The lines are an optional header, then one
            // "description: value" line per row of the entry's DataTable, then two trailing blank
            // lines. The table must have the columns "description", "value" and "groupname".
            List<string> listRetorno = new List<string>();

            try
            {
                // obtém o conteúdo do log
                DataTable dataTableLog = logEntry.GetDataTableInstance();

                // lista com as propriedades da entrada do log
                Collection<DraberixPropertyAttribute> entryPropCollection = Globals.GetPropertyCollection(logEntry);

                // variando 25 para que em uma sequencia de logs, não pareçam com o tamanho diferente
                // dos campos de descrição e valor
                int lenghtWordPresentation = 25;

                // In table mode the label width starts at 25. A Description longer than the
                // current width raises it to that length plus 3. A later Description must exceed
                // the new width to raise it again, e.g. lengths 30 then 32 give a width of 33.
                // Either way, the width ends up at least as long as every Description.
                if (useTableFormat)
                {
                    foreach (DraberixPropertyAttribute mapper in entryPropCollection)
                    {
                        if (mapper.Description.Length > lenghtWordPresentation)
                            lenghtWordPresentation = mapper.Description.Length + 3;
                    }
                }

                // When HeaderFooterChar is null, no header line is written.
                if (HeaderFooterChar != null)
                    listRetorno.Add(HeaderFooterChar); // cabeçalho

                // Starts empty, so the first row with a non-empty group counts as a group change.
                string groupOld = "";

                /*
                 * Todas as colunas, contém o campo 'groupname', que faz a separação entre os blocos de informação
                 * e serve para informar o nome do grupo que será mostrado no log. Também pode ser chamado de descrição
                 * 
                 * Todas as colunas, contém o campo 'value', que faz a separação entre os valores dos blocos de informação
                 *  
                 * Todas as colunas, contém o campo 'description', que faz a separação entre as descrições dos valores
                 * dos blocos de informação
                 */
                int intLoop;
                for (intLoop = 0; intLoop < dataTableLog.Rows.Count; intLoop++)
                {
                    // processa a descrição final para linha
                    string description = dataTableLog.Rows[intLoop]["description"].ConvertTo<string>();

                    // processa o valor final para linha
                    string value = dataTableLog.Rows[intLoop]["value"].ConvertTo<string>();

                    // separador de grupos, para ser mostrado na descrição
                    string group = dataTableLog.Rows[intLoop]["groupname"].ConvertTo<string>();

                    if (SkipGroupWithNewLine)
                    {
                        if (!groupOld.Equals(group, StringComparison.OrdinalIgnoreCase))
                        {
                            groupOld = group;

                            bool isValidToAdd = true;
                            // A blank separator is never the first line and never follows another
                            // blank line. This keeps the first group from opening with a blank
                            // line, and keeps an empty group name from producing doubled blanks.
                            if (listRetorno.Count > 0)
                            {
                                if (string.IsNullOrEmpty(listRetorno[listRetorno.Count - 1]))
                                    isValidToAdd = false; // já foi adicionado para só uma nova linha, ignora
                            }
                            else
                            {
                                isValidToAdd = false;
                            }

                            if (isValidToAdd)
                                listRetorno.Add(""); // nova linha
                        }
                    }

                    // The ": " is added before padding, so the padded width includes the
                    // separator.
                    description += ": ";

                    // Environment.NewLine sequences in a value become '\0', so one row stays on
                    // one output line. A lone '\n' that does not match Environment.NewLine is left
                    // as is.
                    value = value.Replace(Environment.NewLine, '\0'.ToString()).Trim();

                    string line = null;
                    if (useTableFormat)
                    {
                        // conteúdo da linha para ser adicionada
                        line = description.FillToRight(' ', lenghtWordPresentation);
                    }
                    else
                    {
                        line = description;
                    }

                    line += value;

                    listRetorno.Add(line); // descrição + valor
                }

                // duas linhas de separação
                listRetorno.Add("");
                // The two blank lines separate consecutive entries when several are appended to
                // the same file.
                listRetorno.Add("");
            }
            catch
            {
                throw;
            }
            return listRetorno;
        }
    }
}
