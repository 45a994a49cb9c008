/*
 * Reflection helpers for methods. They filter a method's own custom attributes by exact type,
 * close generic methods over object, build a signature-like name from parameter names, locate the
 * calling method on the stack, and invoke a method with a target created on demand for instance
 * methods.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections;

namespace Draberix.Framework.Core.Reflection
{
    public static class ReflectionMethod
    {
        #region GetFirstCustomAttribute
        public static object GetFirstCustomAttribute(MethodInfo from, Type returnType)
        {
            object result = null;
            object[] objs = ReflectionMethod.GetCustomAttributes(from, returnType);
            if (objs != null && objs.Length > 0)
            {
                result = objs[0];
            }
            return result;
        }
        #endregion
        #region GetCustomAttributes
        /// <summary>
        /// Matches attributes by exact runtime type, so an attribute class derived from returnType
        /// is not returned, and inherited attributes are not searched. Returns an empty array, not
        /// null, when nothing matches.
        /// </summary>
        public static object[] GetCustomAttributes(MethodInfo from, Type returnType)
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
        #region MakeObjectMethod
        /// <summary>
        /// Every generic parameter is replaced with object, so Convert&lt;TIn, TOut&gt; becomes
        /// Convert&lt;object, object&gt;. MakeGenericMethod throws ArgumentException if a
        /// parameter's constraints reject object.
        /// </summary>
        public static MethodInfo MakeObjectMethod(MethodInfo method)
        {
            if (method.ContainsGenericParameters)
            {
                var lstGenericArguments = method.GetGenericArguments();
                Type[] objectTypes = new Type[lstGenericArguments.Length];
                for (int i = 0; i < lstGenericArguments.Length; i ++ )
                {
                    objectTypes[i] = typeof(object);
                }
                method = method.MakeGenericMethod(objectTypes);
            }
            return method;
        }
        #endregion
        #region GetReducedName
        /// <summary>
        /// Builds the name from parameter names, not types, for example IndexOf(item, index).
        /// Overloads that differ only in parameter types give the same string.
        /// </summary>
        public static string GetReducedName(MethodInfo from)
        {
            string reducedName = from.Name;
            ParameterInfo[] parameters = from.GetParameters();
            reducedName += "(";
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i > 0) reducedName += ", ";
                reducedName += parameters[i].Name;
            }
            reducedName += ")";
            return reducedName;
        }
        #endregion
        /// <summary>
        /// Same stack walk as ReflectionAssembly.GetCallerAssembly, but returns the method of the
        /// second frame outside this assembly rather than its assembly.
        /// </summary>
        public static MethodBase GetCallerMethod()
        {
            StackFrame[] stackFrames = new StackTrace().GetFrames();
            if (stackFrames == null) { return null; }
            int count = 0;
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            foreach (StackFrame stackFrame in stackFrames)
            {
                MethodBase method = stackFrame.GetMethod();
                if (method == null || method.DeclaringType == null) { continue; }
                Assembly methodAssembly = method.DeclaringType.Assembly;
                if (methodAssembly != executingAssembly)
                {
                    if (count > 0)
                    {
                        return method;
                    }
                    count++;
                }
            }
            return null;
        }

        public static object InvokeMethod(MethodInfo methodInfo, params object[] args)
        {
            return InvokeMethod(methodInfo.DeclaringType, methodInfo, args);
        }
        /// <summary>
        /// Static methods are invoked with a null target, while instance methods get their target
        /// from ReflectionType.TryCreateInstance on declaringType. Exceptions thrown inside the
        /// invoked method arrive wrapped in TargetInvocationException.
        /// </summary>
        public static object InvokeMethod(Type declaringType, MethodInfo methodInfo, params object[] args)
        {
            object createdObject = null ;
            object invokeResult = null ;
            if (!methodInfo.IsStatic)
            {
                createdObject = ReflectionType.TryCreateInstance(declaringType, null);
            }
            invokeResult = methodInfo.Invoke(createdObject, args);
            return invokeResult;
        }
    }
}
