using System;

namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// Lenient conversions that return a default instead of throwing.
    /// </summary>
    public static class Conversao
    {
        public static int Int(Object valor)
        {
            try
            {
                return Convert.ToInt32(valor);
            }
            catch
            {
                return 0;
            }
        }

        public static String String(Object valor)
        {
            try
            {
                return Convert.ToString(valor);
            }
            catch
            {
                return "";
            }
        }

        public static decimal Decimal(Object valor)
        {
            try
            {
                return Convert.ToDecimal(valor);
            }
            catch
            {
                return 0.00m;
            }
        }

        /// <summary>
        /// A boolean is returned as it is. Any other non-empty value is true only for "S" (any case),
        /// so "true" or "1" return false; an
        /// empty string is passed to Convert.ToBoolean, which fails and yields false.
        /// </summary>
        public static Boolean Bool(Object valor)
        {
            if (valor is bool)
                return (bool)valor;

            try
            {
                String str = String(valor);
                if (str != "")
                {
                    if (str.ToUpper() == "S")
                        return true;
                    else
                        return false;
                }
                else
                    return Convert.ToBoolean(valor);

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unparsable input returns the current time rather than an error value, so bad dates pass
        /// silently.
        /// </summary>
        public static DateTime Datetime(Object valor)
        {
            try
            {
                return Convert.ToDateTime(valor);
            }
            catch
            {
                return DateTime.Now;
            }
        }
    }
}
