using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// This is the short counterpart. It has no rounding overloads because short has no fraction to
    /// round.
    /// </summary>
    public static class SystemInt16Extensions
    {
        #region Conversión

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Valor lógico (bool) del valor especificado</returns>
        public static bool ToBool(this short value)
        {
            // The rule for which value counts as true belongs to ConvertType.ToBool.
            return ConvertType.ToBool(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de carácter que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Carácter equivalente al valor especificado</returns>
        public static char ToChar(this short value)
        {
            // A negative short has no char equivalent, and the outcome for it is ConvertType's.
            return ConvertType.ToChar(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado</returns>
        public static DateTime ToDateTime(this short value)
        {
            // How a short is read as a date is decided by ConvertType.ToDateTime.
            return ConvertType.ToDateTime(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this short value)
        {
            // Every short fits in a decimal, so this widening cannot lose value.
            return ConvertType.ToDecimal(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor doble que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>El valro doble que representa el valor especificado</returns>
        public static double ToDouble(this short value)
        {
            // Every short is exactly representable as a double.
            return ConvertType.ToDouble(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 32 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado redondeado</returns>
        public static int ToInt32(this short value)
        {
            // This is a widening conversion that always fits, despite the return documentation
            // mentioning rounding.
            return ConvertType.ToInt32(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 64 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Un entero de 64 bits con signo que representa el valor especificado redondeado</returns>
        public static long ToInt64(this short value)
        {
            // This is a widening conversion that always fits in a long.
            return ConvertType.ToInt64(value);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <returns>Un número de punto flotante de precisión simple que representa el valor especificado</returns>
        public static float ToSingle(this short value)
        {
            // Every short is exactly representable as a float.
            return ConvertType.ToSingle(value);
        }

        /// <summary>
        /// Método encargado de devolver el formato de cadena que representa el valor short especificado.
        /// </summary>
        /// <param name="value">Valor short (int16) a convertir</param>
        /// <returns>Cadena de texto que representa el valor short especificado</returns>
        public static string AsString(this short value)
        {
            // The name AsString avoids the instance ToString, which would always be chosen over an
            // extension method.
            return ConvertType.ToString(value);
        }

        #endregion

        #region Conversión Segura

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// En caso de error se devuelve un valor predeterminado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Valor lógico (bool) del valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static bool ToBooleanOrDefault(this short value, bool defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToBoolOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un carácter Unicode a UTF16, o un espacio en blanco si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <param name="defaultValue">La cadena de texto a convertir</param>
        /// <returns>El carácter UTF16 equivalente a value o un valor  especificado por defecto en caso de error al convertir</returns>
        public static char ToCharOrDefault(this short value, char defaultValue)
        {
            // What comes back on error is the passed-in defaultValue.
            return ConvertType.ToCharOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado o un valor predeterminado en caso de error.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static DateTime ToDateTimeOrDefault(this short value, DateTime defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToDateTimeOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión doble que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de punto flotante de precisión doble que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static double ToDoubleOrDefault(this short value, double defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToDoubleOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado
        /// o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo short (int16)</param>
        /// <param name="defaultValue">Valor que se retorna si ocurre un error al convertir</param>
        /// <returns>Un número de punto flotante de precisión simple que representa a value o el valor especificado en caso de error</returns>
        public static float ToSingleOrDefault(this short value, float defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToSingleOrDefault(value, defaultValue);
        }

        #endregion

        #region Int16 Helper

        /// <summary>
        /// Devuelve un array de números short (int16) ordenados de menor a mayor (de principio a fin) respectivamente
        /// </summary>
        /// <param name="source">Valores de tipo short (int16)</param>
        /// <returns>Devuelve una representaciòn ordenada del array de short (int16)</returns>
        public static short[] BubbleSort(this short[] source)
        {
            // Whether sorting happens in place or on a copy, and how null is handled, is decided
            // by Int16Helper.BubbleSort.
            return Int16Helper.BubbleSort(source);
        }

        /// <summary>
        /// Comprueba si el valor especificado recae entre los parámetros mínimo y máximo 
        /// </summary>
        /// <param name="self">Valor count del tipo Int16</param>
        /// <param name="minimum">Valor mínimo que puede contener el número</param>
        /// <param name="maximum">Valor máximo que puede contener el número</param>
        /// <returns>True si el valor specificado recae entre los parámetros mínimo y máximo. De lo contrario false</returns>
        public static bool IsWithin(this short self, short minimum, short maximum)
        {
            // This is named IsWithin rather than IsInRange, unlike the decimal and double classes.
            // Whether the bounds are inclusive is decided by Int16Helper.
            return Int16Helper.IsWithin(self, minimum, maximum);
        }

        #endregion
    }
}
