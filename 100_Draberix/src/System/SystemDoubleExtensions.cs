using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// This is the double counterpart of SystemDecimalExtensions, with the same shape and the same
    /// delegation to ConvertType, DoubleHelper and StringFormatter.
    /// </summary>
    public static class SystemDoubleExtensions
    {
        #region Conversión

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Valor lógico (bool) del valor especificado</returns>
        public static bool ToBool(this double value)
        {
            // Whether NaN or infinity count as true or throw is decided by ConvertType.
            return ConvertType.ToBool(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de carácter que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Carácter equivalente al valor especificado</returns>
        public static char ToChar(this double value)
        {
            // The handling of fractional, negative or NaN values is left to ConvertType.ToChar.
            return ConvertType.ToChar(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado</returns>
        public static DateTime ToDateTime(this double value)
        {
            // How a double is read as a date is decided entirely by ConvertType.ToDateTime.
            return ConvertType.ToDateTime(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this double value)
        {
            // Doubles beyond the decimal range, and NaN or infinity, cannot become decimal. The
            // outcome for them is ConvertType's.
            return ConvertType.ToDecimal(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado redondeado a los decimales indicados.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this double value, int decimals)
        {
            // Rounding is done by ConvertType. The binary representation of a double can put a
            // value just below a rounding midpoint.
            return ConvertType.ToDecimal(value, decimals);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado redondeado a los decimales indicados.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this double value, int decimals, RoundingRule mode)
        {
            // The explicit RoundingRule is forwarded unchanged.
            return ConvertType.ToDecimal(value, decimals, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor doble que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>El valro doble que representa el valor especificado</returns>
        public static double ToDouble(this double value)
        {
            // This is an identity-typed overload kept for symmetry across the numeric extension
            // classes.
            return ConvertType.ToDouble(value);
        }

        /// <summary>
        /// Devuelve un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado</returns>
        public static double ToDouble(this double value, int decimals)
        {
            // Rounding a double to a count of decimals can still yield a value with no exact
            // binary representation.
            return ConvertType.ToDouble(value, decimals);
        }

        /// <summary>
        /// Devuelve un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado</returns>
        public static double ToDouble(this double value, int decimals, RoundingRule mode)
        {
            // The explicit RoundingRule variant is forwarded unchanged.
            return ConvertType.ToDouble(value, decimals, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 16 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado</returns>
        public static short ToInt16(this double value)
        {
            // Out-of-range values, NaN and the treatment of fractions are governed by ConvertType.
            return ConvertType.ToInt16(value);
        }

        /// <summary>
        /// Devuelve un entero de 16 bits con signo (entero corto) que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado redondeado</returns>
        public static short ToInt16(this double value, RoundingRule mode)
        {
            // The fraction is resolved by mode before narrowing to short.
            return ConvertType.ToInt16(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 32 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado redondeado</returns>
        public static int ToInt32(this double value)
        {
            // The default fraction handling for int is taken from ConvertType.ToInt32.
            return ConvertType.ToInt32(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 32 bits con signo que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado redondeado</returns>
        public static int ToInt32(this double value, RoundingRule mode)
        {
            // The fraction is resolved by mode before narrowing to int.
            return ConvertType.ToInt32(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 64 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Un entero de 64 bits con signo que representa el valor especificado redondeado</returns>
        public static long ToInt64(this double value)
        {
            // The default fraction handling for long is taken from ConvertType.ToInt64.
            return ConvertType.ToInt64(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 64 bits con signo que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 64 bits con signo que representa el valor especificado redondeado</returns>
        public static long ToInt64(this double value, RoundingRule mode)
        {
            // The fraction is resolved by mode before narrowing to long.
            return ConvertType.ToInt64(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver el formato de cadena que representa el valor double especificado.
        /// </summary>
        /// <param name="value">Valor double a convertir</param>
        /// <returns>Cadena de texto que representa el valor double especificado</returns>
        public static string AsString(this double value)
        {
            // The name AsString avoids the instance ToString, which would always be chosen over an
            // extension method.
            return ConvertType.ToString(value);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <returns>Un número de punto flotante de precisión simple que representa el valor especificado</returns>
        public static float ToSingle(this double value)
        {
            // Double to float narrows and can overflow to infinity or lose digits.
            return ConvertType.ToSingle(value);
        }

        #endregion 

        #region Conversión Segura

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// En caso de error se devuelve un valor predeterminado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Valor lógico (bool) del valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static bool ToBooleanOrDefault(this double value, bool defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToBoolOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un carácter Unicode a UTF16, o un espacio en blanco si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">La cadena de texto a convertir</param>
        /// <returns>El carácter UTF16 equivalente a value o un valor  especificado por defecto en caso de error al convertir</returns>
        public static char ToCharOrDefault(this double value, char defaultValue)
        {
            // What actually comes back on error is the passed-in defaultValue, not a blank space.
            return ConvertType.ToCharOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado o un valor predeterminado en caso de error.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static DateTime ToDateTimeOrDefault(this double value, DateTime defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned.
            return ConvertType.ToDateTimeOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número decimal de un valor double
        /// o un valor especificado por defecto en caso de error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipode double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>El valor decimal que representa a value o el valor especificado en caso de error</returns>
        public static decimal ToDecimalOrDefault(this double value, decimal defaultValue)
        {
            // This exists only on double because decimal cannot hold every double, for example NaN
            // or very large magnitudes.
            return ConvertType.ToDecimalOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número decimal de un valor double redondeado
        /// o un valor especificado por defecto en caso de error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipode double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>El valor decimal que representa a value o el valor especificado en caso de error</returns>
        public static decimal ToDecimalOrDefault(this double value, int decimals, decimal defaultValue)
        {
            // The order is decimals, then the fallback value.
            return ConvertType.ToDecimalOrDefault(value, decimals, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número decimal de un valor double redondeado
        /// o un valor especificado por defecto en caso de error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipode double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>El valor decimal que representa a value o el valor especificado en caso de error</returns>
        public static decimal ToDecimalOrDefault(this double value, int decimals, RoundingRule mode, decimal defaultValue)
        {
            // The mode comes before the fallback value.
            return ConvertType.ToDecimalOrDefault(value, decimals, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 16 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static short ToInt16OrDefault(this double value, short defaultValue)
        {
            // On a failed conversion the caller's short defaultValue is returned.
            return ConvertType.ToInt16OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 16 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 16 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static short ToInt16OrDefault(this double value, RoundingRule mode, short defaultValue)
        {
            // Rounding uses the given mode, and the fallback is used on failure.
            return ConvertType.ToInt16OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 32 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static int ToInt32OrDefault(this double value, int defaultValue)
        {
            // On a failed conversion the caller's int defaultValue is returned.
            return ConvertType.ToInt32OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 32 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 32 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static int ToInt32OrDefault(this double value, RoundingRule mode, int defaultValue)
        {
            // Rounding uses the given mode, and the fallback is used on failure.
            return ConvertType.ToInt32OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 64 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 64 bits con signo que representa a value o el valor especificado en caso de error</returns>
        public static long ToInt64OrDefault(this double value, long defaultValue)
        {
            // On a failed conversion the caller's long defaultValue is returned.
            return ConvertType.ToInt64OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 64 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 64 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static long ToInt64OrDefault(this double value, RoundingRule mode, long defaultValue)
        {
            // Rounding uses the given mode, and the fallback is used on failure.
            return ConvertType.ToInt64OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado
        /// o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo double</param>
        /// <param name="defaultValue">Valor que se retorna si ocurre un error al convertir</param>
        /// <returns>Un número de punto flotante de precisión simple que representa a value o el valor especificado en caso de error</returns>
        public static float ToSingleOrDefault(this double value, float defaultValue)
        {
            // On a failed conversion the caller's float defaultValue is returned.
            return ConvertType.ToSingleOrDefault(value, defaultValue);
        }

        #endregion

        #region Double Helper

        /// <summary>
        /// Trunca un número tantas veces como especifiquemos en el número de decimales que pasamos como argumento
        /// </summary>
        /// <param name="value">Valor double a truncar</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>El número truncado</returns>
        public static double Truncate(this double value, int decimals)
        {
            // Truncation is done in binary floating point, so a value like 2.3 may come out
            // slightly below the expected digits.
            return DoubleHelper.Truncate(value, decimals);
        }

        /// <summary>
        /// Devuelve la parte entera del número sin decimales
        /// </summary>
        /// <param name="value">Valor double a truncar</param>
        /// <returns>Número sin decimales</returns>
        public static double SubstractDecimalPart(this double value)
        {
            // The handling of the sign, NaN and infinity is decided by DoubleHelper.
            return DoubleHelper.SubstractDecimalPart(value);
        }

        /// <summary>
        /// Comprueba que un número está dentro de un rango
        /// </summary>
        /// <param name="value">Valor de tipo double</param>
        /// <param name="minValue">Valor mínimo del rango</param>
        /// <param name="maxValue">Valor máximo del rango</param>
        /// <returns>True si value está dentro del rango</returns>
        public static bool IsInRange(this double value, double minValue, double maxValue)
        {
            // Whether the bounds are inclusive, and how NaN is treated, is decided by
            // DoubleHelper.IsInRange.
            return DoubleHelper.IsInRange(value, minValue, maxValue);
        }

        /// <summary>
        /// Devuelve un double utilizando 2 decimales y redondeando hacia arriba
        /// </summary>
        /// <param name="value">Número a convertir de tipo double </param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this double value)
        {
            // The default digit count and rounding come from StringFormatter.
            return StringFormatter.ToDoubleFormat(value);
        }

        /// <summary>
        /// Devuelve un double utilizando los decimales indicados en el parámetro "decimals" y redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this double value, int decimals)
        {
            // The digit count is forwarded and the rounding is StringFormatter's default.
            return StringFormatter.ToDoubleFormat(value, decimals);
        }

        /// <summary>
        /// Devuelve un double utilizando los decimales indicados en el parámetro "decimals" y 
        /// redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this double value, int decimals, RoundingRule mode)
        {
            // The digit count and rounding rule are both forwarded as given.
            return StringFormatter.ToDoubleFormat(value, decimals, mode);
        }

        /// <summary>
        /// Devuelve un decimal utilizando 2 decimales y redondeando hacia arriba
        /// </summary>
        /// <param name="value">Número a convertir de tipo double</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this double value)
        {
            // The default digit count and rounding come from StringFormatter.ToDecimalFormat.
            return StringFormatter.ToDecimalFormat(value);
        }

        /// <summary>
        /// Devuelve un decimal utilizando los decimales indicados en el parámetro "decimals" y redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this double value, int decimals)
        {
            // The digit count is forwarded and the rounding is StringFormatter's default.
            return StringFormatter.ToDecimalFormat(value, decimals);
        }

        /// <summary>
        /// Devuelve un decimal utilizando los decimales indicados en el parámetro "decimals" y 
        /// redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo double</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this double value, int decimals, RoundingRule mode)
        {
            // The digit count and rounding rule are both forwarded as given.
            return StringFormatter.ToDecimalFormat(value, decimals, mode);
        }

        /// <summary>
        /// Devuelve un array de números double ordenados de menor a mayor (de principio a fin) respectivamente
        /// </summary>
        /// <param name="source">Valores de tipo double</param>
        /// <returns>Devuelve una representaciòn ordenada del array de double</returns>
        public static double[] BubbleSort(this double[] source)
        {
            // Whether sorting happens in place or on a copy, and how null is handled, is decided
            // by DoubleHelper.BubbleSort.
            return DoubleHelper.BubbleSort(source);
        }

        /// <summary>
        /// Devuelve el valor de aPercent% al que se le aplica su porcentaje
        /// </summary>
        /// <param name="aPercent">Valor que se va a calcular a aPercent%</param>
        /// <param name="aFinalValue">Valor que indica el porcentaje</param>
        /// <returns>El valor de aPercent% al que se le aplica su porcentaje</returns>
        public static double CalcValue(this double aPercent, double aFinalValue)
        {
            // The receiver is the percentage, as in the decimal version, but computed in double
            // arithmetic.
            return DoubleHelper.CalcValue(aPercent, aFinalValue);
        }

        /// <summary>
        /// Devuelve el valor de aPercent% al que se le aplica su porcentaje
        /// </summary>
        /// <param name="aPercent">Valor que se va a calcular a aPercent%</param>
        /// <param name="aFinalValue">Valor que indica el porcentaje</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="rule">El modo de redondeo a usar</param>
        /// <returns>El valor de aPercent% al que se le aplica su porcentaje redondeado a decimals</returns>
        public static double CalcValue(this double aPercent, double aFinalValue, int decimals, RoundingRule rule)
        {
            // The result is rounded to decimals using rule.
            return DoubleHelper.CalcValue(aPercent, aFinalValue, decimals, rule);
        }

        /// <summary>
        /// Devuelve el porcentaje que representa aValue respecto aFinalValue
        /// </summary>
        /// <param name="aValue">Valor que se va a calcular qué procentaje representa en aFinalValue</param>
        /// <param name="aFinalValue">Valor al que se le quiere saber el procentaje aValue</param>
        /// <returns>El porcentaje que representa aValue respecto aFinalValue</returns>
        public static double CalcPercent(this double aValue, double aFinalValue)
        {
            // The result when aFinalValue is zero is decided by DoubleHelper and may be infinity
            // or NaN rather than an exception.
            return DoubleHelper.CalcPercent(aValue, aFinalValue);
        }

        #endregion

    }
}
