using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// These extensions live in namespace System, so they are visible wherever System is imported.
    /// Every member forwards to ConvertType, DecimalHelper or StringFormatter, and this class adds
    /// no logic of its own.
    /// </summary>
    public static class SystemDecimalExtensions
    {
        #region Converción

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Valor lógico (bool) del valor especificado</returns>
        public static bool ToBool(this decimal value)
        {
            // All conversion rules, including what counts as true and what gets thrown for values
            // out of range, belong to ConvertType. This wrapper only lets callers write
            // value.ToBool().
            return ConvertType.ToBool(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de carácter que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Carácter equivalente al valor especificado</returns>
        public static char ToChar(this decimal value)
        {
            // The mapping from a decimal to a character, and any failure for fractional or
            // out-of-range values, is decided by ConvertType.ToChar. Nothing is checked here.
            return ConvertType.ToChar(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado</returns>
        public static DateTime ToDateTime(this decimal value)
        {
            // How a number is read as a date is left to ConvertType.ToDateTime. Callers should not
            // assume any particular epoch or unit from this wrapper.
            return ConvertType.ToDateTime(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this decimal value)
        {
            // This is an identity-typed overload kept for symmetry with the other numeric
            // extension classes. Whether ConvertType changes the scale is decided there.
            return ConvertType.ToDecimal(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado redondeado a los decimales indicados.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this decimal value, int decimals)
        {
            // The decimals argument is passed straight through. Negative or very large counts are
            // neither checked nor clamped here.
            return ConvertType.ToDecimal(value, decimals);
        }

        /// <summary>
        /// Método encargado de devolver un valor decimal que representa el valor especificado redondeado a los decimales indicados.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>El valor decimal que representa el valor especificado</returns>
        public static decimal ToDecimal(this decimal value, int decimals, RoundingRule mode)
        {
            // The RoundingRule is forwarded unchanged, so the two-argument overload's rounding
            // behaviour is whatever ConvertType uses by default.
            return ConvertType.ToDecimal(value, decimals, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor doble que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>El valro doble que representa el valor especificado</returns>
        public static double ToDouble(this decimal value)
        {
            // Decimal to double can lose precision for values with many significant digits. This
            // conversion is governed by ConvertType.
            return ConvertType.ToDouble(value);
        }

        /// <summary>
        /// Devuelve un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado</returns>
        public static double ToDouble(this decimal value, int decimals)
        {
            // Rounding happens inside ConvertType. Because the result is a double, a value rounded
            // to a count of decimals may still not be exactly representable.
            return ConvertType.ToDouble(value, decimals);
        }

        /// <summary>
        /// Devuelve un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado</returns>
        public static double ToDouble(this decimal value, int decimals, RoundingRule mode)
        {
            // This is the same as the previous overload but with an explicit RoundingRule,
            // forwarded as given.
            return ConvertType.ToDouble(value, decimals, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 16 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado</returns>
        public static short ToInt16(this decimal value)
        {
            // Overflow handling for values outside the short range and the treatment of fractions
            // belong to ConvertType. This overload takes no RoundingRule.
            return ConvertType.ToInt16(value);
        }

        /// <summary>
        /// Devuelve un entero de 16 bits con signo (entero corto) que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado redondeado</returns>
        public static short ToInt16(this decimal value, RoundingRule mode)
        {
            // The chosen RoundingRule decides how a fractional value becomes a whole short.
            return ConvertType.ToInt16(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 32 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado redondeado</returns>
        public static int ToInt32(this decimal value)
        {
            // The return documentation says rounded, but no rule is given here. The rounding used
            // is whatever ConvertType.ToInt32 applies by default.
            return ConvertType.ToInt32(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 32 bits con signo que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado redondeado</returns>
        public static int ToInt32(this decimal value, RoundingRule mode)
        {
            // The fraction is resolved by the given RoundingRule before narrowing to int.
            return ConvertType.ToInt32(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 64 bits con signo que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Un entero de 64 bits con signo que representa el valor especificado redondeado</returns>
        public static long ToInt64(this decimal value)
        {
            // The default fraction handling for long is taken from ConvertType.ToInt64.
            return ConvertType.ToInt64(value);
        }

        /// <summary>
        /// Método encargado de devolver un valor de 64 bits con signo que representa el valor especificado redondeado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Un entero de 64 bits con signo que representa el valor especificado redondeado</returns>
        public static long ToInt64(this decimal value, RoundingRule mode)
        {
            // The explicit RoundingRule variant for long is forwarded unchanged.
            return ConvertType.ToInt64(value, mode);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <returns>Un número de punto flotante de precisión simple que representa el valor especificado</returns>
        public static float ToSingle(this decimal value)
        {
            // Decimal to float keeps only single precision, so digits beyond it are lost.
            return ConvertType.ToSingle(value);
        }

        /// <summary>
        /// Método encargado de devolver ela cadena con formato que representa el valor decimal especificado.
        /// </summary>
        /// <param name="value">Valor decimal a convertir</param>
        /// <returns>Cadena de texto que representa el valor decimal especificado</returns>
        public static string AsString(this decimal value)
        {
            // The name AsString avoids clashing with the ToString instance method, which would
            // always win over an extension method.
            return ConvertType.ToString(value);
        }

        #endregion

        #region Conversión Segura

        /// <summary>
        /// Método encargado de devolver un valor lógico (bool) del valor especificado.
        /// En caso de error se devuelve un valor predeterminado.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Valor lógico (bool) del valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static bool ToBooleanOrDefault(this decimal value, bool defaultValue)
        {
            // The OrDefault variants differ from the plain ones only in returning defaultValue
            // instead of failing. What counts as failure is defined by ConvertType.
            return ConvertType.ToBoolOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un carácter Unicode a UTF16, o un espacio en blanco si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">La cadena de texto a convertir</param>
        /// <returns>El carácter UTF16 equivalente a value o un valor  especificado por defecto en caso de error al convertir</returns>
        public static char ToCharOrDefault(this decimal value, char defaultValue)
        {
            // The summary speaks of a blank space, but what actually comes back on error is the
            // defaultValue that is passed in.
            return ConvertType.ToCharOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un valor de fecha y hora que representa el valor especificado o un valor predeterminado en caso de error.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Instancia de la clase DateTime que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static DateTime ToDateTimeOrDefault(this decimal value, DateTime defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned as is.
            return ConvertType.ToDateTimeOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión doble que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de punto flotante de precisión doble que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static double ToDoubleOrDefault(this decimal value, double defaultValue)
        {
            // On a failed conversion the caller's defaultValue is returned as is.
            return ConvertType.ToDoubleOrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado o el valor especificado en caso de error</returns>
        public static double ToDoubleOrDefault(this decimal value, int decimals, double defaultValue)
        {
            // The parameter order is value, decimals, then the fallback. Swapping an int literal
            // into the defaultValue slot will still compile through implicit conversion.
            return ConvertType.ToDoubleOrDefault(value, decimals, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión doble que representa el valor especificado redondeado a los decimales indicados como parámetro
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Número de punto flotante de precisión doble que representa el valor especificado redondeado o el valor especificado en caso de error</returns>
        public static double ToDoubleOrDefault(this decimal value, int decimals, RoundingRule mode, double defaultValue)
        {
            // The mode sits before defaultValue, matching the ConvertType signature.
            return ConvertType.ToDoubleOrDefault(value, decimals, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 16 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 16 bits con signo (entero corto) que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static short ToInt16OrDefault(this decimal value, short defaultValue)
        {
            // A value outside the short range is the typical case that yields defaultValue, as
            // decided by ConvertType.
            return ConvertType.ToInt16OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 16 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor a convertir</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 16 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static short ToInt16OrDefault(this decimal value, RoundingRule mode, short defaultValue)
        {
            // Rounding by mode comes first, and the default applies if the conversion fails.
            return ConvertType.ToInt16OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 32 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 32 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir</returns>
        public static int ToInt32OrDefault(this decimal value, int defaultValue)
        {
            // On a failed conversion the caller's int defaultValue is returned.
            return ConvertType.ToInt32OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 32 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor a convertir</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 32 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static int ToInt32OrDefault(this decimal value, RoundingRule mode, int defaultValue)
        {
            // Rounding uses the given mode, and the fallback is used on failure.
            return ConvertType.ToInt32OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 64 bits con signo que representa el valor especificado o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un entero de 64 bits con signo que representa a value o el valor especificado en caso de error</returns>
        public static long ToInt64OrDefault(this decimal value, long defaultValue)
        {
            // On a failed conversion the caller's long defaultValue is returned.
            return ConvertType.ToInt64OrDefault(value, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de 64 bits con signo que representa el valor especificado redondeado
        /// o el valor especificado por defecto en caso de error
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <param name="defaultValue">Valor a devolver por defecto, si ocurre un error al convertir</param>
        /// <returns>Un número de 64 bits con signo que representa el valor especificado redondeado o el valor especificado por defecto en caso de error</returns>
        public static long ToInt64OrDefault(this decimal value, RoundingRule mode, long defaultValue)
        {
            // Rounding uses the given mode, and the fallback is used on failure.
            return ConvertType.ToInt64OrDefault(value, mode, defaultValue);
        }

        /// <summary>
        /// Método encargado de devolver un número de punto flotante de precisión simple que representa el valor especificado
        /// o un valor predeterminado si ocurre un error al convertir.
        /// </summary>
        /// <param name="value">Valor numérico a convertir de tipo decimal</param>
        /// <param name="defaultValue">Valor que se retorna si ocurre un error al convertir</param>
        /// <returns>Un número de punto flotante de precisión simple que representa a value o el valor especificado en caso de error</returns>
        public static float ToSingleOrDefault(this decimal value, float defaultValue)
        {
            // On a failed conversion the caller's float defaultValue is returned.
            return ConvertType.ToSingleOrDefault(value, defaultValue);
        }

        #endregion

        #region Decimal Helper

        /// <summary>
        /// Trunca un número tantas veces como especifiquemos en el número de decimales que pasamos como argumento
        /// </summary>
        /// <param name="value">Valor decimal a truncar</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>El número truncado</returns>
        public static decimal Truncate(this decimal value, int decimals)
        {
            // Truncation drops digits beyond decimals without rounding, so for example 2.789
            // truncated to 2 decimals gives 2.78, assuming DecimalHelper does what its name says.
            return DecimalHelper.Truncate(value, decimals);
        }

        /// <summary>
        /// Devuelve la parte entera del número sin decimales
        /// </summary>
        /// <param name="value">Valor decimal a truncar</param>
        /// <returns>Número sin decimales</returns>
        public static decimal SubstractDecimalPart(this decimal value)
        {
            // This delegates to DecimalHelper. Whether the sign is kept for negative values is
            // decided there.
            return DecimalHelper.SubstractDecimalPart(value);
        }

        /// <summary>
        /// Comprueba que un número está dentro de un rango
        /// </summary>
        /// <param name="value">Valor de tipo decimal</param>
        /// <param name="minValue">Valor mínimo del rango</param>
        /// <param name="maxValue">Valor máximo del rango</param>
        /// <returns>True si value está dentro del rango</returns>
        public static bool IsInRange(this decimal value, decimal minValue, decimal maxValue)
        {
            // Whether the bounds are inclusive, and what happens when minValue is greater than
            // maxValue, is decided by DecimalHelper.IsInRange.
            return DecimalHelper.IsInRange(value, minValue, maxValue);
        }

        /// <summary>
        /// Devuelve un double utilizando 2 decimales y redondeando hacia arriba
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this decimal value)
        {
            // The digit count and rounding for this overload are StringFormatter's defaults. The
            // culture of the output text is decided there as well.
            return StringFormatter.ToDoubleFormat(value);
        }

        /// <summary>
        /// Devuelve un double utilizando los decimales indicados en el parámetro "decimals" y redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this decimal value, int decimals)
        {
            // The digit count is forwarded and the rounding is StringFormatter's default.
            return StringFormatter.ToDoubleFormat(value, decimals);
        }

        /// <summary>
        /// Devuelve un double utilizando los decimales indicados en el parámetro "decimals" y 
        /// redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDoubleFormat(this decimal value, int decimals, RoundingRule mode)
        {
            // The digit count and rounding rule are both forwarded as given.
            return StringFormatter.ToDoubleFormat(value, decimals, mode);
        }

        /// <summary>
        /// Devuelve un decimal utilizando 2 decimales y redondeando hacia arriba
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this decimal value)
        {
            // The default digit count and rounding come from StringFormatter.ToDecimalFormat.
            return StringFormatter.ToDecimalFormat(value);
        }

        /// <summary>
        /// Devuelve un decimal utilizando los decimales indicados en el parámetro "decimals" y redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this decimal value, int decimals)
        {
            // The digit count is forwarded and the rounding is StringFormatter's default.
            return StringFormatter.ToDecimalFormat(value, decimals);
        }

        /// <summary>
        /// Devuelve un decimal utilizando los decimales indicados en el parámetro "decimals" y 
        /// redondeando hacia arriba si redondeo = true
        /// </summary>
        /// <param name="value">Número a convertir de tipo decimal</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="mode">El modo de redondeo a usar</param>
        /// <returns>Cadena con formato que representa el valor double equivalente a value</returns>
        public static string ToDecimalFormat(this decimal value, int decimals, RoundingRule mode)
        {
            // The digit count and rounding rule are both forwarded as given.
            return StringFormatter.ToDecimalFormat(value, decimals, mode);
        }

        /// <summary>
        /// Devuelve un array de números decimal ordenados de menor a mayor (de principio a fin) respectivamente
        /// </summary>
        /// <param name="source">Valores de tipo decimal</param>
        /// <returns>Devuelve una representaciòn ordenada del array de decimal</returns>
        public static decimal[] BubbleSort(this decimal[] source)
        {
            // Whether source is sorted in place or copied, and how null is handled, is decided by
            // DecimalHelper.BubbleSort. Callers should not rely on either from this wrapper.
            return DecimalHelper.BubbleSort(source);
        }

        /// <summary>
        /// Devuelve el valor de aPercent% al que se le aplica su porcentaje
        /// </summary>
        /// <param name="aPercent">Valor que se va a calcular a aPercent%</param>
        /// <param name="aFinalValue">Valor que indica el porcentaje</param>
        /// <returns>El valor de aPercent% al que se le aplica su porcentaje</returns>
        public static decimal CalcValue(this decimal aPercent, decimal aFinalValue)
        {
            // The receiver is the percentage. For example, 10m.CalcValue(250m) is meant to give
            // 10% of 250, which is 25, if DecimalHelper applies percent/100 × value.
            return DecimalHelper.CalcValue(aPercent, aFinalValue);
        }

        /// <summary>
        /// Devuelve el valor de aPercent% al que se le aplica su porcentaje
        /// </summary>
        /// <param name="aPercent">Valor que se va a calcular a aPercent%</param>
        /// <param name="aFinalValue">Valor que indica el porcentaje</param>
        /// <param name="decimals">Número de decimales de salida</param>
        /// <param name="rule">El modo de redondeo a usar</param>
        /// <returns>El valor de aPercent% al que se le aplica su porcentaje redondeado a decimals</returns>
        public static decimal CalcValue(this decimal aPercent, decimal aFinalValue, int decimals, RoundingRule rule)
        {
            // This is the same calculation with its result rounded to decimals using the given
            // rule.
            return DecimalHelper.CalcValue(aPercent, aFinalValue, decimals, rule);
        }

        /// <summary>
        /// Devuelve el porcentaje que representa aValue respecto aFinalValue
        /// </summary>
        /// <param name="aValue">Valor que se va a calcular qué procentaje representa en aFinalValue</param>
        /// <param name="aFinalValue">Valor al que se le quiere saber el procentaje aValue</param>
        /// <returns>El porcentaje que representa aValue respecto aFinalValue</returns>
        public static decimal CalcPercent(this decimal aValue, decimal aFinalValue)
        {
            // The inverse of CalcValue. For example, 25m.CalcPercent(200m) is meant to give 12.5.
            // The result when aFinalValue is zero is decided by DecimalHelper.
            return DecimalHelper.CalcPercent(aValue, aFinalValue);
        }

        #endregion

    }
}
