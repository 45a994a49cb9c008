using Draberix.Framework.Core;
using Draberix.Framework.Core.Helpers;

namespace System
{
    /// <summary>
    /// These extensions attach to object, so they appear on every type, and value types are boxed
    /// when they are called.
    /// </summary>
    public static class SystemObjectExtensions
    {
        #region Conversion

        /// <summary>
        /// Serializa un objeto a un array de bytes
        /// </summary>
        /// <param name="value">Objeto serializable que se desea convertir</param>
        /// <returns>Array de bytes que representa el objeto</returns>
        public static byte[] ToBytes(this object value)
        {
            // Which types can be serialized, and what happens for null, is decided by
            // ObjectHelper.ToBytes.
            return ObjectHelper.ToBytes(value);
        }
        
        /// <summary>
        /// Obtiene la representación en cadena del valor de un objeto especificado
        /// </summary>
        /// <param name="value">Valor object a serializar como cadena</param>
        /// <returns>Cadena que representa en la salida a value</returns>
        public static string AsString(this object value)
        {
            // Because this extends object, a call on a null reference still runs. What null yields
            // is decided by ConvertType.ToString.
            return ConvertType.ToString(value);
        }

        #endregion

        #region Object Helper

        /// <summary>
        /// Chequea si el objeto es null
        /// </summary>
        /// <param name="self">Objeto de tipo genérico</param>
        /// <returns>True si el objeto es null. De lo contrario false</returns>
        public static bool IsNull(this object self)
        {
            // Extension methods can be called on a null receiver, which is the only reason this
            // check works as x.IsNull().
            return ObjectHelper.IsNull(self);
        }

        public static bool IsNotNull(this object self)
        {
            return !ObjectHelper.IsNull(self);
        }

        /// <summary>
        /// Copia un objeto de un tipo a otro
        /// </summary>
        /// <param name="from">Objeto fuente a copiar</param>
        /// <param name="target">Objeto destino de la copia</param>
        public static void CopyInstance(this object from, object target)
        {
            // What gets copied from one object to the other, and how mismatched members are
            // treated, is decided by ObjectHelper.
            ObjectHelper.CopyInstance(from, target);
        }

        /// <summary>
        /// Determina si la referencia actual es compatible con el tipo del objeto especificado
        /// </summary>
        /// <param name="obj">Objeto específico a comparar</param>
        /// <param name="type">Tipo específico para la comparación</param>
        /// <returns>true si la referencia actual es compatible con el type; en caso contrario, false</returns>
        public static bool IsInstanceOfType(this object obj, Type type)
        {
            // The receiver and argument are swapped relative to Type.IsInstanceOfType, so
            // obj.IsInstanceOfType(t) reads naturally. A null type throws on this call, and a null
            // obj gives false.
            return type.IsInstanceOfType(obj);
        }

        /// <summary>
        /// Obtiene el tipo del Objeto actual
        /// </summary>
        /// <param name="obj">Objeto a obtener el tipo</param>
        /// <returns>Devuelve el tipo del Objeto actual</returns>
        public static Type GetDeclaredType(this object obj)
        {
            // This is distinct from GetType, which would always be chosen over an extension
            // method. What it returns for null is decided by ObjectHelper.
            return ObjectHelper.GetDeclaredType(obj);
        }

        #endregion

        #region Tipando Objetos

        /// <summary>
        /// Tipa el objeto de entrada al tipo indicado.
        /// </summary>
        /// <typeparam name="T">Tipo de datos al que se convertirá el objeto</typeparam>
        /// <param name="obj">Objeto de tipo System.Object a convertir</param>
        /// <param name="output">Parámetro de salida</param>
        /// <returns>Devuelve true en caso de conversión correcta, en caso contrario, false</returns>
        public static bool TryConvertTo<T>(this object obj, ref T output)
        {
            // The output is passed by ref rather than out, so the caller must initialise it first,
            // and it may keep its prior value on failure.
            return ConvertType.TryConvertTo(obj, ref output);
        }

        /// <summary>
        /// Tipa el objeto de entrada al tipo indicado.
        /// </summary>
        /// <param name="obj">Objeto de tipo System.Object a convertir</param>
        /// <param name="conversionType">Type al que se convertirá el objeto</param>
        /// <param name="output">Parámetro de salida</param>
        /// <returns>Devuelve true en caso de conversión correcta, en caso contrario, false</returns>
        public static bool TryConvertTo(this object obj, Type conversionType, ref object output)
        {
            // This is the non-generic form, for a target type known only at run time.
            return ConvertType.TryConvertTo(obj, conversionType, ref output);
        }

        /// <summary>
        /// Tipa el objeto de entrada al tipo indicado.
        /// </summary>
        /// <param name="obj">Objeto de tipo System.Object a convertir</param>
        /// <param name="conversionType">Tipo al que se convertirá el objeto</param>
        /// <returns>Objeto de tipo System.Object con tipo del type de entrada</returns>
        public static object ConvertTo(this object obj, Type conversionType)
        {
            // The failure behaviour of ConvertTo, unlike TryConvertTo, is decided by ConvertType.
            return ConvertType.ConvertTo(obj, conversionType);
        }
        
        /// <summary>
        /// Tipa el objeto de entrada al tipo indicado.
        /// </summary>
        /// <typeparam name="T">Tipo de datos al que se convertirá el objeto</typeparam>
        /// <param name="obj">Objeto de tipo System.Object a convertir</param>
        /// <returns>Devuelve un Tipo TyOutputpe de salida convertido.</returns>
        public static T ConvertTo<T>(this object obj)
        {
            // Generic form of ConvertTo, which returns the result already typed as T.
            return ConvertType.ConvertTo<T>(obj);
        }

        
        #endregion

        #region Búsqueda Secuencial

        /// <summary>
        /// Determina si el textos especificados de comparación son iguales y si es null los convierte en una cadena vacía
        /// </summary>
        /// <param name="self">Texto especificado para comparar</param>
        /// <param name="stringToCompare">Texto a comparar</param>
        /// <returns>Devuelte true si son iguales. De lo contrario false</returns>
        public static bool OrdinalEquals(this object self, object stringToCompare)
        {
            // Despite the object parameters, this compares as text. According to its summary, null
            // is treated as an empty string before the ordinal comparison.
            return ObjectHelper.OrdinalEquals(self, stringToCompare);
        } 

        #endregion
    }
}
