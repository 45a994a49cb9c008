/*
 * Resolves enum values by name with fallbacks. GetFirst supplies the first name, or the zero value
 * for an enum with no members, and the other two methods fall back to it when a name lookup fails.
 */
using System;

namespace Draberix.Framework.Core.Helpers
{
    public static class EnumHelper
    {
        public static object GetFirst(Type enumType)
        {
            object retorno = null;

            // Enum.GetNames returns names sorted by underlying value, so "first" means lowest
            // value, not declaration order.
            string[] values = Enum.GetNames(enumType);
            if (values.Length > 0)
                retorno = Enum.Parse(enumType, values[0]);
            else
                retorno = Activator.CreateInstance(enumType);

            return retorno;

        }
        public static object GetFirstFound(Type enumType, string value)
        {
            object retorno = GetFirst(enumType);

            // IsDefined matches names case-sensitively, and a null value throws
            // ArgumentNullException.
            if (Enum.IsDefined(enumType, value))
                retorno = Enum.Parse(enumType, value);

            return retorno;

        }
        public static object GetFirstOrDefault(Type enumType, string value, object defaultValue)
        {
            object retorno = null;

            if (defaultValue == null)
                defaultValue = "";

            // A null default is replaced so IsDefined doesn't throw on null. Its replacement names
            // no member, so GetFirst is used.
            if (Enum.IsDefined(enumType, defaultValue))
                retorno = Enum.Parse(enumType, defaultValue.AsString());
            else
                retorno = GetFirst(enumType);

            // value overrides the default whenever it names a member.
            if (Enum.IsDefined(enumType, value))
                retorno = Enum.Parse(enumType, value);

            return retorno;
        }
    }
}
