/*
 * Provides extension helpers that turn values into NUL-terminated ASCII byte arrays and back, turn
 * digit strings into decimals by inserting a comma two places from the right, and search string
 * lists ignoring case. Each helper wraps its work in a try block and returns a fallback on
 * failure: an empty array, an empty string, 0, false or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Draberix.Automacao.TEF.SoftwareExpress
{
    public static class MetodoExtensao
    {
        /// <summary>
        /// Converte qualquer valor para Array de Bytes.
        /// </summary>
        public static Byte[] ToArrayByte(this Object valor)
        {
            Byte[] retorno;

            // Starts as an empty array, so a caught exception returns zero bytes.
            retorno = new Byte[0];

            try
            {
                // The concatenation uses ToString under the current culture and treats null as
                // empty, so null yields a single zero byte. Characters outside ASCII become '?'.
                // For example, "123" gives the bytes 49, 50, 51, 0.
                retorno = Encoding.ASCII.GetBytes(valor + "\0");
            }
            catch (Exception erro)
            {
            }

            return retorno;
        }

        public static string ByteToString(this Byte[] valor)
        {
            var retorno = string.Empty;

            try
            {
                // Decodes the whole array, turns every NUL into a space and trims. Zero padding at
                // the ends disappears, but NULs between text remain as spaces. A null array falls
                // into the catch and gives an empty string.
                retorno = Encoding.ASCII.GetString(valor).Replace('\0', ' ').Trim();
            }
            catch (Exception erro)
            {
            }

            return retorno;
        }

        public static decimal StringToDecimal(this string valor)
        {
            decimal retorno = 0M;
            // Read before the try, so a null string raises to the caller instead of returning 0.
            int tamanho = valor.Length;

            try 
            {
                if (tamanho > 0)
                {
                    if (tamanho == 1)
                    {
                        // A single digit gets ",0" in front, so "5" becomes ",05" before
                        // ToDecimal.
                        retorno = valor.Insert(0, ",0").ToDecimal();
                    }
                    else 
                    {
                        // Puts the comma before the last two characters: "1234" becomes "12,34"
                        // and "12" becomes ",12".
                        tamanho = tamanho - 2;
                        retorno = valor.Insert(tamanho, ",").ToDecimal();
                    }
                }
            }
            catch(Exception erro)
            {
            }

            return retorno;
        }

        public static bool FindEquals(this List<string> lista, string item)
        {
            var retorno = false;

            try
            {
                // Both sides are upper-cased, so "abc" matches "ABC". A null element or null item
                // throws inside the lambda, and the result stays false.
                if (lista.FindIndex(x => x.ToUpper().Equals(item.ToUpper())) != -1)
                    retorno = true;
            }
            catch(Exception erro)
            {
            }

            return retorno;
        }

        public static bool FindContains(this List<string> lista, string item)
        {
            var retorno = false;

            try
            {
                // An empty item is contained in every non-null element, so it matches as soon as
                // one is reached.
                if (lista.FindIndex(x => x.ToUpper().Contains(item.ToUpper())) != -1)
                    retorno = true;
            }
            catch (Exception erro)
            {
            }

            return retorno;
        }

        public static int FindIndexEquals(this List<string> lista, string item)
        {
            var retorno = -1;

            try
            {
                // Gives the first matching index, or -1 when nothing matches or the search throws.
                retorno = lista.FindIndex(x => x.ToUpper().Equals(item.ToUpper()));
            }
            catch (Exception erro)
            {
            }

            return retorno;
        }

        public static int FindIndexContains(this List<string> lista, string item)
        {
            var retorno = -1;

            try
            {
                retorno = lista.FindIndex(x => x.ToUpper().Contains(item.ToUpper()));
            }
            catch (Exception erro)
            {
            }

            return retorno;
        }
    }
}
