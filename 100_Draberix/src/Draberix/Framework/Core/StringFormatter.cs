using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;

using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.Core
{
    [DraberixTestClass]
    public static class StringFormatter
    {
        /// <summary>
        /// This is the start of every fixed-point format, to which FillToRight adds one '0' per
        /// decimal place.
        /// </summary>
        private const string initial_decimal_format = "0.";

        /// <summary>
        /// Verifica se há algum conteúdo dos caractere indicados presente na string passada.
        /// </summary>
        /// <param name="value">String a ser verificada.</param>
        /// <param name="characters">Caracteres a serem procurados.</param>
        /// <returns>TRUE caso algum caractere seja encontrado; FALSE caso contrário.</returns>
        [DraberixTestMethod()]
        public static bool ContainsAny(string value, char[] characters)
        {
            return ContainsAny(value, characters, Globals.Settings.FORMAT_IGNORE_CASE_SENSITIVE);
        }

        /// <summary>
        /// Verifica se há algum conteúdo dos caractere indicados presente na string passada.
        /// </summary>
        /// <param name="value">String a ser verificada.</param>
        /// <param name="characters">Caracteres a serem procurados.</param>
        /// <param name="ignoreCase">Deve levar em consideração Maíusculas e Minúsculas?</param>
        /// <returns>TRUE caso algum caractere seja encontrado; FALSE caso contrário.</returns>
        [DraberixTestMethod()]
        public static bool ContainsAny(string value, char[] characters, bool ignoreCase)
        {
            // The characters are turned into one-character strings so that both overloads share
            // the same search. A null array throws here.
            string[] literals = characters.ToStringArray();
            
            return ContainsAny(value, literals, ignoreCase);
        }

        /// <summary>
        /// Verifica se há algum conteúdo dos caractere indicados presente na string passada.
        /// </summary>
        /// <param name="value">String a ser verificada.</param>
        /// <param name="literals">Caracteres a serem procurados.</param>
        /// <returns>TRUE caso algum caractere seja encontrado; FALSE caso contrário.</returns>
        [DraberixTestMethod()]
        public static bool ContainsAny(string value, string[] literals)
        {
            return ContainsAny(value, literals, Globals.Settings.FORMAT_IGNORE_CASE_SENSITIVE);
        }

        /// <summary>
        /// Verifica se há algum conteúdo dos caractere indicados presente na string passada.
        /// </summary>
        /// <param name="value">String a ser verificada.</param>
        /// <param name="literals">Caracteres a serem procurados.</param>
        /// <param name="ignoreCase">Deve levar em consideração Maíusculas e Minúsculas?</param>
        /// <returns>TRUE caso algum caractere seja encontrado; FALSE caso contrário.</returns>
        [DraberixTestMethod()]
        public static bool ContainsAny(string value, string[] literals, bool ignoreCase)
        {
            // A null or empty value always gives false without looking at literals, so a null
            // literals array only throws when value has text.
            if (!string.IsNullOrEmpty(value))
            {
                if (ignoreCase)
                {
                    // Both sides are lowered with the current culture before the search, so the
                    // match can depend on the thread culture. The literals array is replaced with
                    // a lowered copy, not changed in place.
                    value = value.ToLower();
                    literals = literals.ToLower().ToArray();
                }
                // An empty literal matches any non-empty value, because string.Contains returns
                // true for an empty string. A null literal makes Contains throw.
                foreach (string literal in literals)
                {
                    if (value.Contains(literal))
                        return true;
                }
            }
            return false;
        }

        public static string FillRL(string value, char padding, int totalWidth)
        {
            if (value == null) value = string.Empty;
            value = value.TrimStart();
            if (totalWidth < 0) totalWidth = 0;
            // Overlong input is cut on the right after the leading spaces are removed, so the
            // alignment steps below never see a string longer than totalWidth.
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else if (padding == '\0')
            {
                return value;
            }
            else
            {
                // The value is first centred with spaces to totalWidth, and the FillToLeft and
                // FillToRight calls then run at that same width. Because the string already has
                // that width, it is neither padded nor cut, but FillToLeft's TrimStart and
                // FillToRight's TrimEnd strip the centring spaces from both sides.
                value = value.Align(HorizontalAlignment.Center, totalWidth);
                value = FillToLeft(value, padding, totalWidth);
                value = FillToRight(value, padding, totalWidth);
                return value;
            }
        }

        /// <summary>
        /// Preenche a string para que fique do tamanho do maior conteúdo.
        /// </summary>
        /// <param name="value">String a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <returns>String preenchida com o caractere selecionado.</returns>
        [DraberixTestMethod()]
        public static string Fill(string value, char paddingChar)
        {
            return Fill(value, paddingChar, Globals.Settings.FORMAT_STRING_PADDING_ALIGNMENT);
        }

        [DraberixTestMethod()]
        public static string Fill(string value, char paddingChar, FillingAlignment alignment)
        {
            if (value == null) value = string.Empty;
            return Fill(value, paddingChar, value.Length, alignment);
        }

        /// <summary>
        /// Preenche uma string de acordo com o tamanho mínimo indicado.
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <returns>String com o tamanho mínimo indicado a esquerda da string original, caso string seja maior que totalWidth, o mesmo é truncado.</returns>
        [DraberixTestMethod()]
        public static string Fill(string value, char paddingChar, int totalWidth)
        {
            return Fill(value, paddingChar, totalWidth, Globals.Settings.FORMAT_STRING_PADDING_ALIGNMENT);
        }

        /// <summary>
        /// Preenche uma string de acordo com o tamanho mínimo indicado.
        /// </summary>
        /// <param name="value">String a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <param name="alignment">Lado do preenchimento.</param>
        /// <returns>String com o tamanho mínimo indicado a esquerda da string original, caso string seja maior que totalWidth, o mesmo é truncado.</returns>
        [DraberixTestMethod()]
        public static string Fill(string value, char paddingChar, int totalWidth, FillingAlignment alignment)
        {
            switch (alignment)
            {
                case FillingAlignment.ToLeft: return FillToLeft(value, paddingChar, totalWidth);
                // Centre filling ignores totalWidth. It only replaces the inner spaces of the
                // value and keeps the outer spaces as they were.
                case FillingAlignment.ToCenter: return FillToCenter(value, paddingChar);
                case FillingAlignment.ToRight: return FillToRight(value, paddingChar, totalWidth);
                default: return FillRL(value, paddingChar, totalWidth);
            }
        }

        /// <summary>
        /// Preenche uma string de acordo com o tamanho mínimo indicado, utilizando o caractere padrão definido na <see cref="Settings"/> correspondente.
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <returns>String com o tamanho mínimo indicado utilizando o caractere padrão, à esquerda da string original; caso string seja maior que totalWidth; a mesma é truncada.</returns>
        [DraberixTestMethod()]
        public static string Fill(string value, int totalWidth)
        {
            return Fill(value, totalWidth, Globals.Settings.FORMAT_STRING_PADDING_ALIGNMENT);
        }

        /// <summary>
        /// Preenche uma string de acordo com o tamanho mínimo indicado, utilizando o caractere padrão definido na <see cref="Settings"/> correspondente.
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <param name="alignment">Lado do preenchimento.</param>
        /// <returns>String com o tamanho mínimo indicado utilizando o caractere padrão, à esquerda da string original; caso string seja maior que totalWidth; a mesma é truncada.</returns>
        [DraberixTestMethod()]
        public static string Fill(string value, int totalWidth, FillingAlignment alignment)
        {
            return Fill(value, Globals.Settings.FORMAT_PADDING_FILL_CHARACTER, totalWidth, alignment);
        }

        /// <summary>
        /// Preenche os espaços em branco a esquerda e direita de string de acordo com o tamanho mínimo indicado
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <returns>String com espaço em branco a esquerda e direita da string original.</returns>
        [DraberixTestMethod()]
        public static string FillToCenter(string value, char paddingChar)
        {
            if (value == null) value = string.Empty;
            if (paddingChar == '\0')
            {
                return value;
            }
            else
            {
                // The leading and trailing spaces are counted separately so that they can be put
                // back unchanged after the inner spaces are swapped for the padding character. A
                // value made only of spaces is counted on both sides, so its length doubles.
                string spaceLeft = string.Empty, spaceRigth = string.Empty;
                // Conta espaços em branco a esquerda
                foreach (char c in value)
                {
                    if (c == ' ')
                    {
                        spaceLeft += " ";
                    }
                    else
                    {
                        break;
                    }
                }
                // Conta espaços em branco a direita
                foreach (char c in value.Reverse())
                {
                    if (c == ' ')
                    {
                        spaceRigth += " ";
                    }
                    else
                    {
                        break;
                    }
                }

                value = value.Trim();
                // Replace runs after Trim, so only spaces between the first and last non-space
                // characters become paddingChar.
                value = value.Replace(' ', paddingChar);

                value = value.Insert(0, spaceLeft);
                value = value.Insert(value.Length, spaceRigth);

                return value;
            }
        }

        /// <summary>
        /// Preenche os espaços em branco a esquerda de string de acordo com o tamanho mínimo indicado
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <returns>String com o tamanho mínimo indicado a esquerda da string original.</returns>
        [DraberixTestMethod()]
        public static string FillToLeft(string value, char paddingChar)
        {
            if (value == null) value = string.Empty;
            return FillToLeft(value, paddingChar, value.Length);
        }

        /// <summary>
        /// Preenche os espaços em branco a esquerda de string de acordo com o tamanho mínimo indicado
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <returns>String com o tamanho mínimo indicado a esquerda da string original, caso string seja maior que totalWidth, o mesmo é truncado.</returns>
        [DraberixTestMethod()]
        public static string FillToLeft(string value, char paddingChar, int totalWidth)
        {
            if (value == null) value = string.Empty;
            value = value.TrimStart();
            if (totalWidth < 0) totalWidth = 0;
            // The string is cut from the right, so when it is too long its leftmost characters are
            // kept, even though the padding goes on the left.
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else if (paddingChar == '\0')
            {
                return value;
            }
            else
            {
                // PadLeft never shortens the string, and the length check above guarantees
                // totalWidth is at least the trimmed length here.
                return value.PadLeft(totalWidth, paddingChar);
            }
        }

        /// <summary>
        /// Preenche os espaços em branco a direita de string de acordo com o tamanho mínimo indicado
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <returns>String com o tamanho mínimo indicado a direita da string original.</returns>
        [DraberixTestMethod()]
        public static string FillToRight(string value, char paddingChar)
        {
            if (value == null) value = string.Empty;
            return FillToRight(value, paddingChar, value.Length);
        }

        /// <summary>
        /// Preenche os espaços em branco a direita de string de acordo com o tamanho mínimo indicado
        /// </summary>
        /// <param name="value">string a ser preenchida.</param>
        /// <param name="paddingChar">Caractere a ser utilizado no preenchimento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <returns>String com o tamanho mínimo indicado a direita da string original, caso string seja maior que totalWidth, o mesmo é truncado.</returns>
        [DraberixTestMethod()]
        public static string FillToRight(string value, char paddingChar, int totalWidth)
        {
            if (value == null) value = string.Empty;
            // Only trailing spaces are removed before padding, so leading spaces of the value
            // count toward totalWidth.
            value = value.TrimEnd();
            if (totalWidth < 0) totalWidth = 0;
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else if (paddingChar == '\0')
            {
                return value;
            }
            else
            {
                return value.PadRight(totalWidth, paddingChar);
            }
        }

        [DraberixTestMethod()]
        public static string Align(string value)
        {
            return Align(value, Globals.Settings.STRING_HORIZONTAL_ALIGNMENT);
        }

        [DraberixTestMethod()]
        public static string Align(string value, HorizontalAlignment alignment)
        {
            if (value == null) value = string.Empty;
            return Align(value, alignment, value.Length);
        }

        [DraberixTestMethod()]
        public static string Align(string value, HorizontalAlignment alignment, int totalWidth)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Right:
                    return AlignToRight(value, totalWidth);
                case HorizontalAlignment.Center:
                    return AlignToCenter(value, totalWidth);
                default:
                    return AlignToLeft(value, totalWidth);
            }
        }

        /// <summary>
        /// Centraliza a string a partir do tamanho da maior string, preenchendo a outra string com espaço em branco a esquerda e a direita.
        /// </summary>
        /// <param name="value">String de referência para alinhamento.</param>
        /// <returns>String com o tamanho da referência, centralizada com espaços em branco à esquerda e à direita.</returns>
        [DraberixTestMethod()]
        public static string AlignToCenter(string value)
        {
            if (value == null) value = string.Empty;
            return AlignToCenter(value, value.Length);
        }

        /// <summary>
        /// Centraliza a string a partir do tamanho indicado, preenchendo a outra string com espaço em branco a esquerda e a direita.
        /// </summary>
        /// <param name="value">String de referência para alinhamento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string.</param>
        /// <returns>String com o tamanho indicado, centralizada com espaços em branco à esquerda e à direita, caso string seja maior que totalWidth, o mesmo é truncado.</returns>
        [DraberixTestMethod()]
        public static string AlignToCenter(string value, int totalWidth)
        {
            if (value == null) value = string.Empty;
            char padding = ' ';

            if (totalWidth < 0) totalWidth = 0;
            // The length check runs before the Trim, so a value that is only too long because of
            // surrounding spaces is cut as it is, spaces included, and is not centred.
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else
            {
                value = value.Trim();
                if (totalWidth < 0) totalWidth = 0;
                // Left pad is half the free width, rounded down, and the right pad takes the rest.
                // Example: "ab" at width 7 pads left to length 2 + 5/2 = 4, giving "  ab   ", so
                // an odd remainder puts the extra space on the right.
                return value.PadLeft((value.Length + ((totalWidth - value.Length) / 2)), padding).PadRight(totalWidth, padding);
            }
        }

        /// <summary>
        /// recebe uma string value que retornara alinhada a esquerda no maior tamanho de string
        /// </summary>
        /// <param name="value">O valor da string</param>
        /// <returns>String alinhada a esquerda utilizando o seu tamanho como valor minimo</returns>
        [DraberixTestMethod()]
        public static string AlignToLeft(string value)
        {
            if (value == null) value = string.Empty;
            return AlignToLeft(value, value.Length);
        }

        /// <summary>
        /// recebe uma string value e um tamanho total width, uma string que retornara alinhada a esquerda ao tamanho indicado
        /// </summary>
        /// <param name="value">O valor da string</param>
        /// <param name="totalWidth">O tamanho de retorno da string</param>
        /// <returns>String Alinhada a esquerda baseado no total com indicado</returns>
        [DraberixTestMethod()]
        public static string AlignToLeft(string value, int totalWidth)
        {
            if (value == null) value = string.Empty;
            char padding = ' ';
            if (totalWidth < 0) totalWidth = 0;
            value = value.Trim();
            // The value is trimmed before the length check, so surrounding spaces never cause a
            // cut.
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else return value.PadRight(totalWidth, padding);
        }

        /// <summary>
        /// Alinha a string a direita a partir da maior string, preenchendo com espaços em branco nas demais
        /// </summary>
        /// <param name="value">string a ser comparada o alinhamento.</param>
        /// <returns>String com o tamanho do maior, alinhada a direita, preenchida com caractere que mantém a string a direita e complementa a o tamanho da string com espaços em branco a esquerda.</returns>
        [DraberixTestMethod()]
        public static string AlignToRight(string value)
        {
            if (value == null) value = string.Empty;
            return AlignToRight(value, value.Length);
        }

        /// <summary>
        /// Alinha a string a direita a partir do tamanho do argumento especificado, preenchendo com espaços em branco nas demais
        /// </summary>
        /// <param name="value">string a ser comparada o alinhamento.</param>
        /// <param name="totalWidth">Tamanho mínimo da string de retorno.</param>
        /// <returns>String com o tamanho indicado, alinhada a direita, incluindo caracteres de preenchimento a esquerda, preenchida com caractere que mantém a string a direita e complementa a o tamanho da string com espaços em branco a esquerda, caso a string seja maior que o tamanho indicado, a mesma é truncada.</returns>
        [DraberixTestMethod()]
        public static string AlignToRight(string value, int totalWidth)
        {
            #region Alinhamento Direita
            char padding = ' ';
            if (value == null) value = string.Empty;
            if (totalWidth < 0) totalWidth = 0;
            value = value.Trim();
            if (value.Length > totalWidth)
                return value.Substring(0, totalWidth);
            else
            {
                // The trimmed value is padded on the left up to totalWidth.
                value = value.PadLeft(totalWidth, padding);
                return value;
            }
            #endregion
        }

        /// <summary>
        /// recebe uma string value e um tamanho total length, uma string que retornara a esquerda ao tamanho indicado
        /// </summary>
        /// <param name="value">O valor da string</param>
        /// <param name="length">O tamanho de retorno da string</param>
        /// <returns>Pedaço (length) da string value mais a esquerda da string.</returns>
        [DraberixTestMethod()]
        public static string GetLeft(string value, int length)
        {
            #region Método GetLeft
            if (String.IsNullOrEmpty(value))
                return "";
            else
            {
                // A negative length is treated as zero, so the result is empty and Substring never
                // gets a negative count.
                length = Math.Max(length, 0);

                if (value.Length > length)
                {
                    return value.Substring(0, length);
                }
                else
                {
                    return value;
                }
            }
            #endregion
        }

        /// <summary>
        /// recebe uma string value e um tamanho total length, uma string que retornara a direita ao tamanho indicado
        /// </summary>
        /// <param name="value">O valor da string</param>
        /// <param name="length">O tamanho de retorno da string</param>
        /// <returns>Pedaço (length) da string value mais a direita da string.</returns>
        [DraberixTestMethod()]
        public static string GetRight(string value, int length)
        {
            #region Método GetRight
            if (value == null) value = string.Empty;
            length = Math.Max(length, 0);

            if (value.Length > length)
            {
                // Takes the last length characters. A negative length is raised to zero first,
                // which gives an empty string.
                return value.Substring(value.Length - length, length);
            }
            else
            {
                return value;
            }
            #endregion
        }

        /// <summary>
        /// trunca uma string value e um tamanho total length, de posse do tamanho apenas será utilizado a esquerda no retorno
        /// </summary>
        /// <param name="value">A String a ser truncada</param>
        /// <param name="maxLength">O tamanho da String a ser retornada</param>
        /// <returns>a String truncada pelo tamanho informado</returns>
        [DraberixTestMethod()]
        public static string Truncate(string value, int maxLength)
        {
            return Truncate(value, maxLength, "");
        }

        /// <summary>
        /// trunca uma string value e um tamanho total length, de posse do tamanho será utilizado o sufixo informado no final da string truncada
        /// </summary>
        /// <param name="value">O valor a ser truncado</param>
        /// <param name="maxLength">O tamanho de retorno da string a ser truncado</param>
        /// <param name="suffix">O valor a ser adicionado a string truncada</param>
        /// <returns>a string truncada pelo tamanho informado mais o sufixo informado</returns>
        [DraberixTestMethod()]
        public static string Truncate(string value, int maxLength, string suffix)
        {
            #region Método Truncate
            if (String.IsNullOrEmpty(value))
                return String.Empty;
            else if (maxLength <= 0)
                return String.Empty;
            else if (maxLength <= suffix.Length)
                return suffix.Substring(0, maxLength);
            else if (value.Length <= maxLength)
                return value;
            else
            {
                string ret = value;
                // The cut keeps room for the suffix, so the result is exactly maxLength long.
                // Example: ("abcdefgh", 5, "..") gives "abc..".
                int tamCorte = maxLength - suffix.Length;

                ret = value.Substring(0, tamCorte);
                ret += suffix;

                return ret;
            }
            #endregion
        }

        /// <summary>
        /// Com base em uma string value recebida, é gerado uma nova string truncando o conteúdo de acordo 
        /// com o tamanho passado, mantendo o conteúdo do lado direito da string
        ///     Ex.: ("0123456", 5) => retorna "0...6"
        /// </summary>
        /// <param name="value">O valor a ser truncado</param>
        /// <param name="maxLength">O tamanho de retorno da string a ser truncado</param>
        /// <returns>a string truncada pelo tamanho informado mantendo o valor do lado direito da string</returns>
        [DraberixTestMethod()]
        public static string InnerTruncate(string value, int maxLength)
        {
            if (value == null) value = string.Empty;
            if (maxLength <= 0)
                return String.Empty;
            else if (value.Length <= maxLength)
                return value;
            else if (maxLength <= "...".Length)
                return "...".Substring(0, maxLength);
            else
            {
                // The right part gets half of the room left after the three dots, rounded down,
                // and the left part takes the rest. Example: ("0123456", 6) leaves 3 characters,
                // right = 1 and left = 2, giving "01...6".
                int tamDireita = (maxLength - 3) / 2;
                string right = value.Substring(value.Length - tamDireita, tamDireita);
                string left = value.Substring(0, maxLength - 3 - right.Length);
                return string.Format("{0}...{1}", left, right);
            }
        }

        /// <summary>
        /// Replaces a text into another.
        /// </summary>
        /// <param name="value">String a ser considerada como base na operação.</param>
        /// <param name="oldValues">Valores antigos que serão substituidos pelo novo valor (Caso esteja em branco, todos os outros valores serão removidos).</param>
        /// <returns>String com o novo valor.</returns>
        [DraberixTestMethod()]
        public static string Replace(string value, string[] oldValues)
        {
            return Replace(value, "", oldValues);
        }

        /// <summary>
        /// Replaces a text into another.
        /// </summary>
        /// <param name="value">String a ser considerada como base na operação.</param>
        /// <param name="newValue">Valor a ser concatenado com o valor original.</param>
        /// <param name="oldValues">Valores antigos que serão substituidos pelo novo valor (Caso esteja em branco, todos os outros valores serão removidos).</param>
        /// <returns>String com o novo valor.</returns>
        [DraberixTestMethod()]
        public static string Replace(string value, string newValue, string[] oldValues)
        {
            if (String.IsNullOrEmpty(value))
                return "";
            StringBuilder builder = new StringBuilder(value);

            // Substituindo os elementos passados

            if (!String.IsNullOrEmpty(value))
            {
                // A null oldValues throws here when value is not empty.
                for (int index = 0; index < oldValues.Length; index++)
                {
                    if (!String.IsNullOrEmpty(oldValues[index]))
                    {
                        // Each old value is replaced in turn on the text already changed by
                        // earlier entries, so the order of oldValues matters when the replacements
                        // overlap. Null or empty entries are skipped because StringBuilder.Replace
                        // rejects an empty old value.
                        builder.Replace(oldValues[index], newValue);
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Transforma uma string formatada em Asc em uma string Html.
        /// </summary>
        /// <param name="value">String a ser transformada.</param>
        /// <returns>String em código Html.</returns>
        [DraberixTestMethod()]
        public static string ReplaceExtendedAsciiToHtml(string value)
        {
            StringBuilder builder = new StringBuilder();
            if (!String.IsNullOrEmpty(value))
            {
                foreach (char c in value)
                {
                    // Any UTF-16 code unit above 127 becomes a decimal numeric entity. A surrogate
                    // pair becomes two separate entities, one for each half.
                    if (c > 127)
                        builder.Append(String.Format("&#{0};", (int)c));
                    else
                        builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Transforma uma string formatada em Asc em uma string Html.
        /// </summary>
        /// <param name="value">String a ser transformada.</param>
        /// <returns>String em código Html.</returns>
        [DraberixTestMethod()]
        public static string ReplaceOtherCharactersAsciiToHtml(string value)
        {
            StringBuilder builder = new StringBuilder();
            if (!String.IsNullOrEmpty(value))
            {
                foreach (char c in value)
                {
                    // The three ranges cover ASCII space and punctuation between the digits and
                    // the letters. Letters, digits, control characters and characters above '`'
                    // pass through unchanged.
                    if ((c >= ' ' && c <= '/') || (c >= ':' && c <= '@') || (c >= '[' && c <= '`'))
                        builder.Append(String.Format("&#{0};", (int)c));
                    else
                        builder.Append(c);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Transforma uma string formatada caracteres acentuados em uma string Html.
        /// </summary>
        /// <param name="value">String a ser transformada.</param>
        /// <returns>String em código Html.</returns>
        [DraberixTestMethod()]
        public static string ReplaceAccentedCharactersAsciiToHtml(string value)
        {
            StringBuilder builder = new StringBuilder();
            if (!String.IsNullOrEmpty(value))
            {
                foreach (char c in value)
                {
                    string strC = null;
                    // Only the Portuguese accented letters listed here become named entities, and
                    // every other character is copied as it is.
                    switch (c)
                    {
                        case 'á': strC = "&aacute;"; break;
                        case 'Á': strC = "&Aacute;"; break;
                        case 'ã': strC = "&atilde;"; break;
                        case 'Ã': strC = "&Atilde;"; break;
                        case 'â': strC = "&acirc;"; break;
                        case 'Â': strC = "&Acirc;"; break;
                        case 'à': strC = "&agrave;"; break;
                        case 'À': strC = "&Agrave;"; break;
                        case 'é': strC = "&eacute;"; break;
                        case 'É': strC = "&Eacute;"; break;
                        case 'ê': strC = "&ecirc;"; break;
                        case 'Ê': strC = "&Ecirc;"; break;
                        case 'í': strC = "&iacute;"; break;
                        case 'Í': strC = "&Iacute;"; break;
                        case 'ó': strC = "&oacute;"; break;
                        case 'Ó': strC = "&Oacute;"; break;
                        case 'õ': strC = "&otilde;"; break;
                        case 'Õ': strC = "&Otilde;"; break;
                        case 'ô': strC = "&ocirc;"; break;
                        case 'Ô': strC = "&Ocirc;"; break;
                        case 'ú': strC = "&uacute;"; break;
                        case 'Ú': strC = "&Uacute;"; break;
                        case 'ç': strC = "&ccedil;"; break;
                        case 'Ç': strC = "&Ccedil;"; break;
                        default:
                            strC = c.ToString();
                            break;
                    }
                    builder.Append(strC);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Inverte os valores contidos em uma string.
        /// </summary>
        /// <param name="value">String a ser invertida.</param>
        /// <returns>String invertida.</returns>
        [DraberixTestMethod()]
        public static string Reverse(string value)
        {
            if (String.IsNullOrEmpty(value))
                return "";
            else
            {
                // The reversal works on UTF-16 code units, so surrogate pairs and combining marks
                // come out in the wrong order.
                char[] arrChar = value.ToCharArray();
                Array.Reverse(arrChar);

                return new string(arrChar);
            }
        }

        [DraberixTestMethod()]
        public static string LeftOf(string value, string literal)
        {
            if (String.IsNullOrEmpty(value))
                return "";
            else
            {
                // Only the first occurrence counts, and the search is culture-sensitive because
                // IndexOf(string) is called without a comparison type. A literal that is not found
                // returns the whole value.
                if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(literal))
                {
                    int index = value.IndexOf(literal);
                    if (index >= 0)
                        return value.Substring(0, index);
                }
                return value;
            }
        }

        [DraberixTestMethod()]
        public static string LeftOf(string value, char character)
        {
            return LeftOf(value, character.ToString());
        }

        /// <summary>
        /// Recebe o valor da direita de uma string separada por um determinado caractere.
        /// </summary>
        /// <param name="value">String a ser verificada</param>
        /// <param name="literal">Valor a ser verificado</param>
        /// <returns>Retorna o valor da direita da string</returns>
        [DraberixTestMethod()]
        public static string RightOf(string value, string literal)
        {
            if (String.IsNullOrEmpty(value))
                value = "";

            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(literal))
            {
                int index = value.IndexOf(literal);

                if (index == -1)
                    return value;
                else
                    return value.Substring(index + literal.Length);
            }
            else return value;
        }

        /// <summary>
        /// Recebe o valor da direita de uma string separada por um determinado caractere.
        /// </summary>
        /// <param name="value">String a ser verificada</param>
        /// <param name="character">Valor a ser verificado</param>
        /// <returns>Retorna o valor da direita da string</returns>
        [DraberixTestMethod()]
        public static string RightOf(string value, char character)
        {
            return RightOf(value, character.ToString());
        }

        [DraberixTestMethod()]
        public static string Strip(string value, string strippedValue)
        {
            return Replace(value, String.Empty, new string[] { strippedValue });
        }

        [DraberixTestMethod()]
        public static string Strip(string value, params string[] strippedValues)
        {
            return Replace(value, String.Empty, strippedValues);
        }

        /// <summary>
        /// Transforma valor numérico para uma string no formato da cultura atual (CurrentCulture).
        /// </summary>
        /// <param name="value">Valor numérico a ser transformado.</param>
        /// <returns>Um valor em string no formato da cultura atual.</returns>
        [DraberixTestMethod()]
        public static string ToDecimalCultureFormat(decimal value)
        {
            // The UI culture is used here, not CurrentCulture, so numbers follow the display
            // language setting.
            return ToDecimalCultureFormat(value, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Transforma valor numérico para uma string no formato da cultura atual (CurrentCulture).
        /// </summary>
        /// <param name="value">Valor numérico a ser transformado.</param>
        /// <returns>Um valor em string no formato da cultura atual.</returns>
        [DraberixTestMethod()]
        public static string ToDecimalCultureFormat(decimal value, IFormatProvider provider)
        {
            return value.ToString(provider);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(decimal value)
        {
            return ToDoubleFormat(value, Globals.Settings.DOUBLE_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(double value)
        {
            return ToDoubleFormat(value, Globals.Settings.DOUBLE_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(string value)
        {
            return ToDecimalFormat(value, Globals.Settings.DOUBLE_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(decimal value, int decimals)
        {
            return ToDoubleFormat(value, decimals, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(decimal value, int decimals, RoundingRule mode)
        {
            var convTo = ConvertType.ToDouble(value, decimals, mode);
            // This builds a custom format such as "0.00" for 2 decimals, which means a leading
            // zero and exactly that many fixed places. With 0 decimals the format is "0.", which
            // shows no decimal places. A negative count leaves the width unchanged, so it also
            // gives "0.".
            string format = FillToRight(initial_decimal_format, '0', initial_decimal_format.Length + decimals);
            // The custom format uses the current culture's decimal separator.
            string retValue = convTo.ToString(format);

            return retValue;
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(string value, int decimals)
        {
            double convTo = ConvertType.ToDouble(value, decimals);
            // The string has already been rounded with the default rule when it was converted, and
            // formatting rounds it again with the configured rule at the same number of places.
            return ToDoubleFormat(convTo, decimals);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(string value, int decimals, RoundingRule mode)
        {
            double convTo = ConvertType.ToDouble(value, decimals, mode);
            // The mode given here only affects the conversion, and the second rounding during
            // formatting uses the configured global rule.
            return ToDoubleFormat(convTo, decimals);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(double value, int decimals)
        {
            return ToDoubleFormat(value, decimals, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDoubleFormat(double value, int decimals, RoundingRule mode)
        {
            var convTo = ConvertType.ToDouble(value, decimals, mode);
            string format = FillToRight(initial_decimal_format, '0', initial_decimal_format.Length + decimals);
            string retValue = convTo.ToString(format);

            return retValue;
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(decimal value)
        {
            return ToDecimalFormat(value, Globals.Settings.REAL_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(double value)
        {
            return ToDecimalFormat(value, Globals.Settings.REAL_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(string value)
        {
            return ToDecimalFormat(value, Globals.Settings.REAL_DEC_PLACES, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(decimal value, int decimals)
        {
            return ToDecimalFormat(value, decimals, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(decimal value, int decimals, RoundingRule mode)
        {
            var convTo = ConvertType.ToDecimal(value, decimals, mode);
            string format = FillToRight(initial_decimal_format, '0', initial_decimal_format.Length + decimals);
            string retValue = convTo.ToString(format);

            return retValue;
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(string value, int decimals)
        {
            decimal convTo = ConvertType.ToDecimal(value, decimals);
            return ToDecimalFormat(convTo, decimals);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(string value, int decimals, RoundingRule mode)
        {
            // This parses through double and not decimal, so very long or very precise inputs can
            // lose digits before they are formatted as decimal.
            double convTo = ConvertType.ToDouble(value, decimals, mode);
            return ToDecimalFormat(convTo, decimals);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(double value, int decimals)
        {
            return ToDecimalFormat(value, decimals, Globals.Settings.ROUND_RULE);
        }

        [DraberixTestMethod()]
        public static string ToDecimalFormat(double value, int decimals, RoundingRule mode)
        {
            var convTo = ConvertType.ToDecimal(value, decimals, mode);
            string format = FillToRight(initial_decimal_format, '0', initial_decimal_format.Length + decimals);
            string retValue = convTo.ToString(format);

            return retValue;
        }

        #region Array to String

        /// <summary>
        /// Junta alguma lista com a string passada como separador.
        /// </summary>
        /// <param name="source">Lista a ter os valores concatenados.</param>
        /// <param name="separator">String utilizada como separador da lista.</param>
        /// <returns>String com os itens separados pelo separador.</returns>
        [DraberixTestMethod()]
        public static string Join(IList<string> source, string separator)
        {
            if (source == null)
                source = new string[0];
            // A null list gives an empty string. Null items are written as empty text between
            // separators.
            return string.Join(separator, source.ToArray());
        }

        /// <summary>
        /// Junta alguma lista com a string ',' como separador.
        /// </summary>
        /// <param name="source">Lista a ter os valores concatenados.</param>
        /// <returns>String com os itens separados pelo separador.</returns>
        [DraberixTestMethod()]
        public static string Join(IList<string> source)
        {
            return Join(source, ",");
        }

        #endregion Array to String

        #region Array of String

        [DraberixTestMethod()]
        public static string[] Copy(string[] sourceArray, int startIndex)
        {
            if (sourceArray == null)
                return new string[0];
            return Copy(sourceArray, startIndex, sourceArray.Length);
        }

        [DraberixTestMethod()]
        public static string[] Copy(string[] sourceArray, int startIndex, int length)
        {
            if (sourceArray == null)
                return new string[0];

            ArrayList retorn = new ArrayList();
            // length acts as an end index, not as a count of items. Copying from startIndex 2 with
            // length 5 takes the items at indexes 2, 3 and 4. A negative startIndex makes the
            // array access throw.
            for (; startIndex < length && startIndex < sourceArray.Length; startIndex++)
            {
                retorn.Add(sourceArray[startIndex]);
            }
            return (string[])retorn.ToArray(typeof(System.String));
        }

        [DraberixTestMethod()]
        public static string[] Copy(System.Collections.Specialized.StringCollection sourceArray, int startIndex)
        {
            if (sourceArray == null)
                return new string[0];
            return Copy(sourceArray, startIndex, sourceArray.Count);
        }

        [DraberixTestMethod()]
        public static string[] Copy(System.Collections.Specialized.StringCollection sourceArray, int startIndex, int length)
        {
            if (sourceArray == null)
                return new string[0];

            ArrayList retorn = new ArrayList();
            // As with the array overload, length is an end index, and the loop also stops at the
            // collection's Count. A null element throws on ToString.
            for (; startIndex < length && startIndex < sourceArray.Count; startIndex++)
            {
                retorn.Add(sourceArray[startIndex].ToString());
            }
            return (string[])retorn.ToArray(typeof(System.String));
        }

        [DraberixTestMethod()]
        public static StringCollection ToStringCollection(string[] sourceArray, int startIndex)
        {
            // A null sourceArray throws here on Length, before Copy's null check can run.
            return ToStringCollection(sourceArray, startIndex, sourceArray.Length);
        }

        [DraberixTestMethod()]
        public static StringCollection ToStringCollection(string[] sourceArray, int startIndex, int length)
        {
            string[] array = Copy(sourceArray, startIndex, length);

            StringCollection retorn = new StringCollection();
            retorn.AddRange(array);
            return retorn;
        }

        #endregion Array of String

        /// <summary>
        /// retorna um array de string com todos os itens em maiusculo
        /// </summary>
        /// <param name="element">contém o array de string a ser transformado em maiusculo</param>
        /// <returns>array de string com os itens em maiusculo</returns>
        [DraberixTestMethod()]
        public static IList<string> ToUpper(IList<string> element)
        {
            if (element != null)
            {
                // The list is changed in place and the same instance is returned, so callers that
                // pass in the list see it uppercased. Null entries are left null.
                for (int index = 0; index < element.Count; index++)
                {
                    string elemento = element[index];
                    if (elemento != null)
                    {
                        element[index] = elemento.ToUpper();
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// retorna um array de string com todos os itens em minuscula
        /// </summary>
        /// <param name="element">contém o array de string a ser transformado em minuscula</param>
        /// <returns>array de string com os itens em minuscula</returns>
        [DraberixTestMethod()]
        public static IList<string> ToLower(IList<string> element)
        {
            if (element != null)
            {
                // The list is changed in place, and the same reference is returned for chaining.
                for (int index = 0; index < element.Count; index++)
                {
                    string elemento = element[index];
                    if (elemento != null)
                    {
                        element[index] = elemento.ToLower();
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// retorna um array de string com todos os itens em maiusculo
        /// </summary>
        /// <param name="element">contém o array de string a ser transformado em maiusculo</param>
        /// <returns>array de string com os itens em maiusculo</returns>
        [DraberixTestMethod()]
        public static string[] ToUpper(string[] element)
        {
            if (element != null)
            {
                // The array is changed in place, so the caller's array is changed too, and a null
                // array comes back as null.
                for (int index = 0; index < element.Length; index++)
                {
                    string elemento = element[index];
                    if (elemento != null)
                    {
                        element[index] = elemento.ToUpper();
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// retorna um array de string com todos os itens em minuscula
        /// </summary>
        /// <param name="element">contém o array de string a ser transformado em minuscula</param>
        /// <returns>array de string com os itens em minuscula</returns>
        [DraberixTestMethod()]
        public static string[] ToLower(string[] element)
        {
            if (element != null)
            {
                // The array is changed in place and returned as the same reference. Null items are
                // skipped.
                for (int index = 0; index < element.Length; index++)
                {
                    string elemento = element[index];
                    if (elemento != null)
                    {
                        element[index] = elemento.ToLower();
                    }
                }
            }
            return element;
        }

        [DraberixTestMethod()]
        public static string BreakLines(string value, int maxLineLength)
        {
            StringBuilder sb = new StringBuilder();

            // A null value makes value.Length throw, and the catch then rebuilds the builder from
            // the null value, so the result is an empty string.
            try
            {
                int maxWidth = maxLineLength;
                int totalChars = 0;

                // A break is only inserted at a space once the line has reached maxLineLength, so
                // a word longer than the limit keeps running until the next space. The space
                // itself is kept at the start of the new line.
                for (int index = 0; index < value.Length; index++)
                {
                    if (totalChars >= maxWidth)
                    {
                        if (value[index] == ' ')
                        {
                            sb.Append(Environment.NewLine);
                            totalChars = 0;
                        }
                    }

                    sb.Append(value[index]);
                    totalChars++;
                }
            }
            catch
            {
                sb = new StringBuilder(value);
            }

            return sb.ToString();
        }

        [DraberixTestMethod()]
        public static List<string> GetLines(string value, int maxLineLength)
        {
            List<string> lines = new List<string>();

            // A null value or a zero maxLineLength throws here. In that case the list comes back
            // as whatever was collected before the throw, which may be empty.
            try
            {
                // Integer division gives the number of full chunks. Example: length 10 with
                // maxLineLength 4 gives 2 chunks, "0123" and "4567", and the remainder 10 - 8 = 2
                // adds "89".
                int partLength = value.Length / maxLineLength;
                if (partLength > 0)
                {
                    for (int i = 0; i < partLength; i++)
                    {
                        int pos = (i == 0) ? 0 : i * maxLineLength;
                        lines.Add(value.Substring(pos, maxLineLength));
                    }
                    int remainderPart = (value.Length) - (partLength * maxLineLength);
                    if (remainderPart > 0)
                    {
                        lines.Add(value.Substring((value.Length - remainderPart)));
                    }
                }
                else
                {
                    // A value shorter than maxLineLength comes back as a single line without being
                    // split.
                    return new List<string> { value };
                }
            }
            catch
            {
                new List<string>();
            }

            return lines;
        }
    }
}
