/*
 * Returns the first attribute of type T found through ReflectionType.GetCustomAttributes on the
 * argument's runtime type, or null when the argument is null or carries none.
 */
using Draberix.Framework.Core.Reflection;
using System.Linq.Expressions;

namespace Draberix.Framework.Core.TestTools {
    public static class DraberixTest {
        #region 方法
        #region GetFirstDraberixTestAttribute
        public static T GetFirstDraberixTestAttribute<T>(object parameter) where T : class, new() {
            T r = null;
            if (parameter != null) {
                var atributs = (T[])ReflectionType.GetCustomAttributes(parameter.GetType(), typeof(T));
                if (atributs.Length > 0) {
                    r = atributs[0];
                }
            }
            return r;
        }
        #endregion
        #endregion
    }
}
