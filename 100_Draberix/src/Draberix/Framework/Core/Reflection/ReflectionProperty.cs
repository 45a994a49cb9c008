/*
 * Attribute lookup for properties, mirroring the method and parameter helpers:
 * GetFirstCustomAttribute returns the first match from GetCustomAttributes, or null.
 */
using System;
using System.Reflection;
using System.Collections;

namespace Draberix.Framework.Core.Reflection
{
    public static class ReflectionProperty
    {
        #region GetFirstCustomAttribute
        public static object GetFirstCustomAttribute(PropertyInfo from, Type returnType)
        {
            object result = null;
            object[] objs = ReflectionProperty.GetCustomAttributes(from, returnType);
            if (objs != null && objs.Length > 0)
            {
                result = objs[0];
            }
            return result;
        }
        #endregion
        #region GetCustomAttributes
        /// <summary>
        /// Keeps only attributes whose runtime type equals returnType exactly, so subclasses of
        /// returnType are skipped. Inherited attributes are not searched, and the result is empty,
        /// not null, when none match.
        /// </summary>
        public static object[] GetCustomAttributes(PropertyInfo from, Type returnType)
        {
            ArrayList results = new ArrayList();
            object[] objList = from.GetCustomAttributes(false);
            for (int i = 0; i < objList.Length; i++)
            {
                if (objList[i].GetType() == returnType)
                    results.Add(objList[i]);
            }
            return results.ToArray();
        }
        #endregion
    }
}
